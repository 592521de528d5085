/*
 * Holds one open registry handle and reads and writes values through Imports. Keys come from
 * LocalMachine.OpenSubKey or CreateSubKey. Close releases the handle and zeroes it, so later calls
 * to Close do nothing. GetValue maps the registry value type to a .NET type, or returns the given
 * default.
 */
using System;
using System.Runtime.CompilerServices;

namespace Registry
{
    public class RegistryKey : IDisposable
    {
        /// <summary>
        /// Zero means closed; every method passes it straight to the API.
        /// </summary>
        public UInt32 m_KeyHandle;

        private const UInt32 REG_SZ = 1;
        private const UInt32 REG_EXPAND_SZ = 2;
        private const UInt32 REG_BINARY = 3;
        private const UInt32 REG_DWORD = 4;

        public void Dispose()
        {
            InternalDispose(true);
        }

        private void InternalDispose(bool disposing)
        {
            if (disposing)
                GC.SuppressFinalize(this);
            // Close runs whether or not disposing is true; repeating it has no effect because the
            // handle is already zeroed.
            Close();
        }

        public RegistryKey CreateSubKey(String key)
        {
            UInt32 handle;
            if (Imports.RegCreateKey(m_KeyHandle, key, out handle) != 0)
                return null;
            RegistryKey result = new RegistryKey();
            result.m_KeyHandle = handle;
            return result;
        }

        /// <summary>
        /// Strings (REG_SZ, REG_EXPAND_SZ) come back as string, REG_DWORD as int, REG_BINARY as
        /// byte[]; a missing value or any other type gives def.
        /// </summary>
        public Object GetValue(String name, Object def)
        {
            UInt32 type = 0;
            Int32 size = 0;
            // The first query, with null data, returns the needed size. If the value grows before
            // the second query, that query fails and def is returned.
            if (Imports.RegQueryValueEx(m_KeyHandle, name, 0, ref type, null, ref size) != 0)
                return def;
            byte[] data = new byte[size];
            if (Imports.RegQueryValueEx(m_KeyHandle, name, 0, ref type, data, ref size) != 0)
                return def;
            switch (type)
            {
                case REG_SZ:
                case REG_EXPAND_SZ:
                    // size counts bytes including the terminating null, which TrimEnd removes; for
                    // example, "ab" is 6 bytes.
                    return System.Text.Encoding.Unicode.GetString(data, 0, size).TrimEnd('\0');
                case REG_DWORD:
                    // A REG_DWORD is four bytes, which BitConverter reads in the machine's byte
                    // order.
                    return BitConverter.ToInt32(data, 0);
                case REG_BINARY:
                    return data;
                default:
                    return def;
            }
        }

        public void SetValue(String name, String val)
        {
            // The length is in bytes and includes the terminator: "ab" gives (2+1)*2 = 6.
            Imports.RegSetValueEx(m_KeyHandle, name, 0, REG_SZ, val, (val.Length + 1) * 2);
        }

        public void SetValue(String name, int val)
        {
            Imports.RegSetValueEx(m_KeyHandle, name, 0, REG_DWORD, ref val, 4);
        }

        public void Close()
        {
            if (m_KeyHandle != 0)
            {
                Imports.RegCloseKey(m_KeyHandle);
                m_KeyHandle = 0;
            }
        }
    }
}
