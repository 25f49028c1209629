namespace KactusDiscovery {
    // Opens the channel of contract T to the application server: valueA is its host name, valueB its port.
    public class ServiceWrapper<T> {
        public T Channel { get; private set; }

        public ServiceWrapper(string valueA, string valueB) {
            System.ServiceModel.ChannelFactory<T> factory = new System.ServiceModel.ChannelFactory<T>(
                new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None),
                "net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name);
            this.Channel = factory.CreateChannel();
        }
    }
}
