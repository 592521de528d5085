/*
 * Reports whether two helper programs are registered by reading the default value of their shell
 * open command registry keys; a null or empty value means the program is not present.
 */
using System;
using Module.Classes.Utils;
using Client.Classes.Utils;

namespace Module.Classes.Services
{
    public class IxdaviaServices
    {
        public static Boolean isNoahSync()
        {
            return !String.IsNullOrEmpty(RegistryHelper.getRegistryValue(@"SOFTWARE\Classes\Applications\IxdaviaNOAHSync.exe\shell\open\command", string.Empty, null));
        }

        public static Boolean isCEBS()
        {
            return !String.IsNullOrEmpty(RegistryHelper.getRegistryValue(@"SOFTWARE\Classes\ceurl\shell\open\command", string.Empty, null));
        }
    }
}
