/*
 * P/Invoke declarations for the advapi32 registry functions that the Registry namespace wraps.
 * Handles are passed as UInt32, and each call returns the Win32 status code, zero on success,
 * which the wrappers test directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Registry
{
    /// <summary>
    /// dll imports, donot call directly
    /// </summary>
    internal class Imports
    {
        /// <summary>
        /// RegCreateKey opens the key if it already exists.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegCreateKeyW", SetLastError = true)]
        public static extern int RegCreateKey(UInt32 hKey, [MarshalAs(UnmanagedType.LPWStr)] String keyName, out UInt32 keyHandle);

        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExW", SetLastError = true)]
        public static extern int RegOpenKeyEx(UInt32 hKey, [MarshalAs(UnmanagedType.LPWStr)] String lpSubKey, int ulOptions, int samDesired, ref uint phkResult);

        /// <summary>
        /// Called first with null lpData to learn the size through lpcbData, then again with a
        /// buffer of that size.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW", SetLastError = true)]
        public static extern int RegQueryValueEx(UInt32 hKey, [MarshalAs(UnmanagedType.LPWStr)] String lpValueName, int lpReserved, ref UInt32 lpType, byte[] lpData, ref Int32 lpcbData);

        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExW")]
        public static extern int RegSetValueEx(UInt32 hKey, [MarshalAs(UnmanagedType.LPWStr)] String valueName, int reserved, UInt32 type, byte[] data, int rawDataLength);

        /// <summary>
        /// The string is sent as UTF-16 with a terminator; rawDataLength is the byte count
        /// including that terminator.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExW")]
        public static extern int RegSetValueEx(UInt32 hKey, [MarshalAs(UnmanagedType.LPWStr)] String valueName, int reserved, UInt32 type, [MarshalAs(UnmanagedType.LPWStr)] String data, int rawDataLength);

        /// <summary>
        /// The int is passed by reference, so its four bytes are the value's data.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExW")]
        public static extern int RegSetValueEx(UInt32 hKey, [MarshalAs(UnmanagedType.LPWStr)] String valueName, int reserved, UInt32 type, ref Int32 data, int rawDataLength);

        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", SetLastError = true)]
        public static extern int RegCloseKey(UInt32 hKey);
    }
}
