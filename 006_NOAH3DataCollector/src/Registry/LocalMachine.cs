using System;
using System.Runtime.CompilerServices;

namespace Registry
{
    public class LocalMachine
    {
        public static RegistryKey OpenSubKey(String key)
        {
            return null;
        }

        /// <summary>
        /// The single-argument overload takes no write flag, so writes go through this one.
        /// </summary>
        public static RegistryKey OpenSubKey(String key, bool bWriteable)
        {
            return null;
        }
    }
}
