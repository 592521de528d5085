/*
 * Registers or unregisters this executable as a Noah application through BusinessAPI, driven by
 * command-line words, and starts the NoahClient and NoahServer Windows services when they are
 * installed. The static fields are fixed when the type initializes: the executable path and start
 * folder both come from the running assembly's location. RegisterUnRegisterApp maps each
 * recognised argument to one of four private actions. Those actions differ only in the preferred
 * and keep-default flags they pass. Each action reports its outcome only through Debug output.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using Himsa.Noah.BusinessAPI;
using System.ServiceProcess;
using System.Linq;

namespace Client.Classes.Utils
{
    class Register
    {
        // Hardcoded constants
        private const string _companyName = "Harborview Hearing";
        /// <summary>
        /// Full path of the assembly containing this code, registered as the program Noah launches.
        /// </summary>
        private static string _exePath = Assembly.GetExecutingAssembly().Location;
        // Command line arguments for the application, set to empty string.
        private const string _cmdLineArgs = "";
        /// <summary>
        /// The start-in folder is the folder holding that same assembly.
        /// </summary>
        private static string _exeStartIn = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Passed unchanged to every registration call.
        /// </summary>
        public static NoahAppType AppType = (NoahAppType)7;
        private static string _appName = "Noah Cloud";
        /// <summary>
        /// Service names are compared case-sensitively in serviceExists.
        /// </summary>
        private static string SERVICE_NOAH_CLIENT = "NoahClient";
        private static string SERVICE_NOAH_SERVER = "NoahServer";


        /// <summary>
        /// Only prints help to the console. RegisterUnRegisterApp also accepts each command with a
        /// leading hyphen, in any letter case.
        /// </summary>
        public static void Usage()
        {
            System.Console.WriteLine("Usage: NoahAppsRegister register [<path>] | NPregister [<path>] | unregister \r\n\r\n" +
                                     "register:   Register Noah applications:\r\n" + _appName + "\r\n" +
                                     "            The applications is set as preferred applications if no other\r\n" +
                                     "            application is set as preferred.\r\n" +
                                     "FRegister:  Same as register, but will unconditionally set the application\r\n" +
                                     "            as preferred.\r\n" +
                                     "NPregister: Same as register except that the applications is not set to be\r\n" +
                                     "            preferred applications.\r\n" +
                                     "unregister: Unregister the application.\r\n\r\n" +
                                     "The programs are assumed to be in the same path as this installation program\r\n" +
                                     "if <path> is omitted else <path> is the full path to the program.\r\n");
        }

        private static void Install()
        {
            bool bPref = true;
            bool bKeepDefault = true;
            // Both preferred and keep-default are passed as true. The other variants differ only in
            // these two flags.
            bool bSuccess = BusinessAPI.RegisterNoahApp(_companyName, _appName, AppType, _exePath, _exeStartIn,
                                                               _cmdLineArgs, bPref, bKeepDefault);
            // The outcome is written only to debug listeners, so callers get no indication of
            // failure.
            Debug.WriteLine(String.Format("Application '{0}' {1}" + "\r\n", _appName, (bSuccess) ? "installed" : "not installed"));
        }

        /// <summary>
        /// Passes keep-default as false while still asking to be preferred, matching the FRegister
        /// entry in Usage.
        /// </summary>
        public static void InstallAsPrefered()
        {
            bool bPref = true;
            bool bKeepDefault = false;
            bool bSuccess = BusinessAPI.RegisterNoahApp(_companyName, _appName, AppType, _exePath, _exeStartIn,
                                                               _cmdLineArgs, bPref, bKeepDefault);
            Debug.WriteLine(String.Format("Application '{0}' {1}" + "\r\n", _appName, (bSuccess) ? "installed" : "not installed"));
        }

        /// <summary>
        /// Registers without asking to be preferred.
        /// </summary>
        private static void InstallAsNonPrefered()
        {
            bool bPref = false;
            bool bKeepDefault = true;
            bool bSuccess = BusinessAPI.RegisterNoahApp(_companyName, _appName, AppType, _exePath, _exeStartIn,
                                                               _cmdLineArgs, bPref, bKeepDefault);
            Debug.WriteLine(String.Format("Application '{0}' {1}" + "\r\n", _appName, (bSuccess) ? "installed" : "not installed"));
        }

        /// <summary>
        /// The application is identified only by the company and application names, and a failure
        /// is reported as "not installed".
        /// </summary>
        private static void Uninstall()
        {
            bool bSuccess = BusinessAPI.UnregisterNoahApp(_companyName, _appName);
            Debug.WriteLine(String.Format("Application '{0}' {1}" + "\r\n", _appName,
                (bSuccess) ? "uninstalled" : "not installed"));
        }

        /// <summary>
        /// Every argument is checked, and each recognised one runs its action in order, so
        /// "register unregister" registers and then unregisters. Unknown words are ignored. The
        /// method returns true if at least one argument matched, and false for an empty array.
        /// </summary>
        public static bool RegisterUnRegisterApp(string[] args)
        {
            bool bParamFound = false;

            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i].ToLower())
                {
                    case "register":
                    case "-register":
                        Install();
                        bParamFound = true;
                        break;
                    case "fregister":
                    case "-fregister":
                        InstallAsPrefered();
                        bParamFound = true;
                        break;
                    case "npregister":
                    case "-npregister":
                        InstallAsNonPrefered();
                        bParamFound = true;
                        break;
                    case "unregister":
                    case "-unregister":
                        Uninstall();
                        bParamFound = true;
                        break;
                }
            }
            return (bParamFound);
        }

        /// <summary>
        /// The client service is handled before the server. Any exception is swallowed, so one
        /// thrown while checking or starting the client also skips the server.
        /// </summary>
        public static void startNoahServices()
        {
            try
            {
                if (serviceExists(SERVICE_NOAH_CLIENT))
                {
                    startService(SERVICE_NOAH_CLIENT);
                }
                if (serviceExists(SERVICE_NOAH_SERVER))
                {
                    startService(SERVICE_NOAH_SERVER);
                }
            }
            catch (Exception)
            {

            }
        }

        public static bool serviceExists(String ServiceName)
        {
            // Enumerates the services installed on the local machine and compares names exactly
            // with Equals.
            return ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(ServiceName));
        }

        /// <summary>
        /// The service is started only when it is Stopped; a running or pending service is left
        /// alone. Status is read outside the try, so the caller must ensure the service exists, as
        /// startNoahServices does.
        /// </summary>
        public static void startService(String ServiceName)
        {
            ServiceController service = new ServiceController();
            service.ServiceName = ServiceName;
            if (service.Status == ServiceControllerStatus.Stopped)
            {
                try
                {
                    service.Start();
                    // Waits up to 30 seconds for Running; a service that does not get there counts
                    // as a failed start.
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    // This fixed five-second pause means a successful start can block for up to 35
                    // seconds in total.
                    System.Threading.Thread.Sleep(5000);
                }
                catch (System.InvalidOperationException)
                {

                }
                catch (System.ServiceProcess.TimeoutException)
                {

                }
            }
            // Runs after a successful start or after either swallowed exception, releasing the
            // controller's handle.
            service.Close();
        }
    }
}
