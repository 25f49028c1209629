/*
 * Builds a client proxy for contract T over net.tcp with no security.
 */
namespace KactusDiscovery {
    // Opens the channel of contract T to the application server.
    public class ServiceWrapper<T> {
        public T Channel { get; private set; }

        public ServiceWrapper(string host, string port) {
            System.ServiceModel.ChannelFactory<T> factory = new System.ServiceModel.ChannelFactory<T>(
                new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None),
                "net.tcp://" + host + ":" + port + "/" + typeof(T).Name);
            this.Channel = factory.CreateChannel();
        }
    }
}
