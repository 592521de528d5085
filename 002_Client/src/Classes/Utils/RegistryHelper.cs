/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE. setRegistryValue first builds the whole
 * key path with createKeyPath and then opens the final key writable. getRegistryValue opens the
 * key read-only and returns the caller's default whenever the value cannot be obtained.
 */
using Microsoft.Win32;
using System;

namespace Client.Classes.Utils
{
    public class RegistryHelper
    {
        /// <summary>
        /// Writes pValue as a string value named pName, creating any missing keys along pKey first.
        /// Errors reach the caller.
        /// </summary>
        public static void setRegistryValue(String pKey, String pName, String pValue)
        {
            try
            {
                createKeyPath(pKey);
                RegistryKey rootKey = Registry.LocalMachine;
                using (RegistryKey rKey = rootKey.OpenSubKey(pKey, true))
                {
                    rKey.SetValue(pName, pValue);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Returns pDefaultValue when the key is missing (rKey is null, so the call throws and is
        /// caught), when the value is absent or empty, or when it is not a string, because the cast
        /// throws.
        /// </summary>
        public static String getRegistryValue(String pKey, String pName, String pDefaultValue)
        {

            String value = null;
            try
            {
                RegistryKey rootKey = Registry.LocalMachine;
                using (RegistryKey rKey = rootKey.OpenSubKey(pKey))
                {
                    value = (String)rKey.GetValue(pName);
                }
                if (String.IsNullOrEmpty(value))
                {
                    value = pDefaultValue;
                }
            }
            catch (Exception)
            {
                value = pDefaultValue;
            }

            return value;
        }

        private static void createKeyPath(String pKeyPath)
        {
            // Each backslash-separated segment is created under the previous one, which is then
            // closed. CreateSubKey also opens keys that already exist.
            String[] keyNames = pKeyPath.Split('\\');
            RegistryKey key = Registry.LocalMachine;
            foreach (String keyName in keyNames)
            {
                RegistryKey parentKey = key;
                key = key.CreateSubKey(keyName);
                parentKey.Close();
            }
            // Closes the deepest key, so "A\\B" leaves both A and B created and no handle open.
            key.Close();
        }

    }
}
