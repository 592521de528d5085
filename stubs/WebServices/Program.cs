// Stand-in for the SelveRen cloud web services: starts the SOAP server (see README).
using System;
using System.IO;
using System.Threading;

namespace WebServiceStandIn
{
    public static class Program
    {
        public const int DEFAULT_PORT = 8085;

        /// <summary>
        /// mono WebServiceStandIn.exe [port] [seed file]; serves http://127.0.0.1:port/WebServices/...
        /// until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : DEFAULT_PORT;
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml");
            SoapServer server = start(port, SeedData.load(seed));
            Console.WriteLine("Web service stand-in at http://127.0.0.1:" + port + "/WebServices/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts the server with every service: PatientServicesWS on the given store,
        /// NoahBusinessSystemWS on the Noah store file (NOAH_STORE).
        /// </summary>
        public static SoapServer start(int pPort, SeedData pStore)
        {
            SoapServer server = new SoapServer(pPort);
            server.addService("/WebServices/PatientServicesWS.asmx", new PatientServicesWS(pStore));
            server.addService("/WebServices/NoahBusinessSystemWS.asmx", new NoahBusinessSystemWS());
            server.start();
            return server;
        }
    }
}
