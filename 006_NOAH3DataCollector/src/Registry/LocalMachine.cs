/*
 * Opens subkeys of HKEY_LOCAL_MACHINE through the raw registry API and wraps the handle in a
 * RegistryKey. A key that fails to open gives null, and the caller must dispose the returned key
 * to close its handle.
 */
using System;
using System.Runtime.CompilerServices;

namespace Registry
{
    public class LocalMachine
    {
        private const UInt32 HKEY_LOCAL_MACHINE = 0x80000002;
        private const int KEY_READ = 0x20019;
        private const int KEY_ALL_ACCESS = 0xF003F;

        public static RegistryKey OpenSubKey(String key)
        {
            return OpenSubKey(key, false);
        }

        public static RegistryKey OpenSubKey(String key, bool bWriteable)
        {
            uint handle = 0;
            // Any non-zero status, such as a missing key or denied access, gives null.
            if (Imports.RegOpenKeyEx(HKEY_LOCAL_MACHINE, key, 0, bWriteable ? KEY_ALL_ACCESS : KEY_READ, ref handle) != 0)
                return null;
            RegistryKey result = new RegistryKey();
            result.m_KeyHandle = handle;
            return result;
        }
    }
}
