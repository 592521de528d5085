using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Module")]
[assembly: AssemblyProduct("SelveRen Synergy")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("4.5.7.0")]

// log4net reads its appenders (the "FileAppender" LogHelper looks up) from the app.config.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
