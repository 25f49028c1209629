// The client program's part: Host.exe HOST PORT USER PASSWORD
using System;

class Host {
    static void Main(string[] args) {
        // One client object serves both interfaces below; the args give HOST and PORT to
        // Set_Appserver, then USER and PASSWORD to the login.
        using (KNmAdMenBD.KNmAdMen server = new KNmAdMenBD.KNmAdMen()) {
            KNmAdMenBD.IKNmAdMen application = server;
            Midas.IAppServer provider = server;
            application.Set_Appserver(args[0], args[1]);
            object dataOut;
            string error;
            // Prints the login code, 0 for an accepted user and 1 for a refusal in the tests, then
            // the error text.
            Console.WriteLine(application.ProgramLogin(new object[] { args[2], args[3] }, out dataOut, out error) + " " + error);
            Console.WriteLine(application.BuscarFechaServidor());
            Console.WriteLine(provider.AS_GetProviderNames());
        }
    }
}
