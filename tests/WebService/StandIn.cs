extern alias standin;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests.WebService
{
    /// <summary>
    /// Starts the web service stand-in with its seed data on a free loopback port.
    /// </summary>
    static class StandIn
    {
        /// <returns>The server; pSiteURL is its address, http://127.0.0.1:port.</returns>
        public static standin::WebServiceStandIn.SoapServer start(out string pSiteURL)
        {
            int port = freePort();
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml");
            pSiteURL = "http://127.0.0.1:" + port;
            return standin::WebServiceStandIn.Program.start(port, standin::WebServiceStandIn.SeedData.load(seed));
        }

        /// <returns>A loopback port nothing listens on (also for the SQL Server stand-in).</returns>
        public static int freePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
