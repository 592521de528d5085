using Client.Properties;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.ServiceProcess;
using System.Linq;
using Himsa.Noah.BusinessAPI;

namespace Client.Classes.Utils
{
	/// <summary>
	/// Class to supply sets of arguments to
	/// the NoahAppsInstaller.
	/// </summary>
	class Register
	{
		#region consts
		private const string _companyName	= "SelveRen";
		private const string _cmdLineArgs	= "";
		#endregion // consts

		#region private static fields
		static string _exePath = Assembly.GetExecutingAssembly().Location;
		static string _exeStartIn = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		static string _appName = "Noah Cloud";
		static string SERVICE_NOAH_CLIENT = "NoahClient";
		static string SERVICE_NOAH_SERVER = "NoahServer";
		/// <summary>
		/// Public so callers can change the registered type before any register switch runs.
		/// </summary>
		public static NoahAppType AppType = NoahAppType.NoahApp_NoahPlus_Client;
		#endregion // private static fields

		#region public static methods
		/// <summary>
		/// Show the general usage for this application.
		/// </summary>
		public static void Usage()
		{
			Console.WriteLine(
				"Usage: NoahAppsRegister register [<path>] | " + 
				"NPregister [<path>] | " +
				"unregister " +
				"\r\n" +
				"\r\n" +
				"register:   Register Noah applications:\r\n" +
				_appName + "\r\n" +
				"            The applications is set as preferred applications if no other\r\n" +
				"            application is set as preferred.\r\n" +
				
				"FRegister:  Same as register, but will unconditionally set the application\r\n" +
				"            as preferred.\r\n" +

				"NPregister: Same as register except that the applications is not set to be\r\n" +
				"            preferred applications.\r\n" +
				
				"unregister: Unregister the application.\r\n" +
				"\r\n" +
				"The programs are assumed to be in the same path as this installation program\r\n" +
				"if <path> is omitted else <path> is the full path to the program.\r\n"
				);
		}

		/// <summary>
		/// Register program(s) in general.
		/// </summary>
		private static void Install()
		{
			// keepCurrentDefault true means this app becomes preferred only if no other app is
			// preferred.
			bool isDefault = true;
			bool keepCurrentDefault = true;

			BusinessAPI.RegisterNoahApp(
				_companyName,
				_appName,
				Register.AppType,
				_exePath,
				_exeStartIn,
				_cmdLineArgs,
				isDefault,
				keepCurrentDefault
				);
		}

		/// <summary>
		/// Register program(s) killing any previously preferred program(s).
		/// </summary>
		public static void InstallAsPrefered()
		{
			bool isDefault = true;
			// keepCurrentDefault false replaces any app that is currently preferred.
			bool keepCurrentDefault = false;

			BusinessAPI.RegisterNoahApp(
				_companyName,
				_appName,
				Register.AppType,
				_exePath,
				_exeStartIn,
				_cmdLineArgs,
				isDefault,
				keepCurrentDefault
				);
		}

		/// <summary>
		/// Register program(s) without changing the preferred flag of current programs.
		/// </summary>
		private static void InstallAsNonPrefered()
		{
			bool isDefault = false;
			bool keepCurrentDefault = true;

			BusinessAPI.RegisterNoahApp(
				_companyName,
				_appName,
				Register.AppType,
				_exePath,
				_exeStartIn,
				_cmdLineArgs,
				isDefault,
				keepCurrentDefault
				);
		}

		/// <summary>
		/// Unregister program(s).
		/// </summary>
		private static void Uninstall()
		{
			BusinessAPI.UnregisterNoahApp(_companyName, _appName);
		}

		/// <summary>
		/// Register or Unregister the NoahApps.
		/// </summary>
		/// <param name="args"></param>
		public static bool RegisterUnRegisterApp(string[] args)
		{
			bool isRegisteredOrUnregistered = false;

			#region Register or UnRegister
			//
			// Loop to extract known commands
			//
			for (int i = 0; i < args.Length; i++)
			{
				// Matching ignores case and accepts an optional leading dash, and unknown
				// arguments are ignored. Every matching switch runs in the order given, so
				// "register unregister" registers and then unregisters. The method returns true if
				// at least one switch matched.
				switch (args[i].ToLower())
				{
					case "register":
					case "-register":
					{
						Register.Install();
						isRegisteredOrUnregistered = true;
					}
					break;
					case "fregister":
					case "-fregister":
					{
						InstallAsPrefered();
						isRegisteredOrUnregistered = true;
					}
					break;
					case "npregister":
					case "-npregister":
					{
						InstallAsNonPrefered();
						isRegisteredOrUnregistered = true;
					}
					break;
					case "unregister":
					case "-unregister":
					{
						Register.Uninstall();
						isRegisteredOrUnregistered = true;
					}
					break;
				}
			}
			#endregion // Register or UnRegister
			return isRegisteredOrUnregistered;
		}

		/// <summary>
		/// The client service is started before the server service. Any exception, including one
		/// from the service lookup, is swallowed, so the caller gets no signal.
		/// </summary>
		public static void startNoahServices()
		{
			try
			{
				if (serviceExists(SERVICE_NOAH_CLIENT)) startService(SERVICE_NOAH_CLIENT);
				if (serviceExists(SERVICE_NOAH_SERVER)) startService(SERVICE_NOAH_SERVER);
            }
			catch (Exception)
			{
				// ignore
			}
		}

		public static bool serviceExists(string ServiceName)
		{
			// The name comparison is ordinal and case-sensitive.
			return ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(ServiceName));
		}

		public static void startService(string ServiceName)
		{
			ServiceController sc = new ServiceController();
			sc.ServiceName = ServiceName;

			// Only a Stopped service is started. Other states, including StartPending, are left as
			// they are.
			if (sc.Status == ServiceControllerStatus.Stopped)
			{
				// Start the service if the current status is stopped.
				try
				{
					// Start the service, and wait until its status is "Running".
					sc.Start();
					// Waits up to 30 seconds; a service that is not Running by then counts as a
					// failed start.
					sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
					// sleep for 5 seconds to give server time to get setup
					Thread.Sleep(5000); // 5000 == 5 seconds
				}
				catch (InvalidOperationException)
				{
					// ignore
				}
				catch (System.ServiceProcess.TimeoutException)
				{
					// ignore
				}
			}
			sc.Close();
		}
		#endregion // public static methods
	}
}
