// Stand-in for the SQL Server 2000 of a NOAH 3 installation: starts the TDS server (see README).
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public const int DEFAULT_PORT = 1433;

        /// <summary>
        /// mono SqlServerStandIn.exe [port] [seed file]; serves 127.0.0.1,port until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : DEFAULT_PORT;
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "databases.xml");
            new TdsServer(port, SeedData.load(seed)).start();
            Console.WriteLine("SQL Server stand-in at 127.0.0.1," + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
