using System;
using System.Runtime.CompilerServices;

namespace Registry
{
    public class RegistryKey : IDisposable
    {
        /// <summary>
        /// This is the raw handle from the imports; it must be closed once, through Close or
        /// Dispose.
        /// </summary>
        public UInt32 m_KeyHandle;

        public void Dispose()
        {
        }

        private void InternalDispose(bool disposing) {}

        public RegistryKey CreateSubKey(String key)
        {
            return null;
        }

        public Object GetValue(String name, Object def)
        {
            return null;
        }

        public void SetValue(String name, String val)
        {
        }

        /// <summary>
        /// The int overload stores a 4-byte value, not a string.
        /// </summary>
        public void SetValue(String name, int val)
        {
        }

        public void Close()
        {
        }
    }
}
