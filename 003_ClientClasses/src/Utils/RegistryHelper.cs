using System;
using Microsoft.Win32;

namespace Client.Classes.Utils
{
	/// <summary>
	/// All paths are relative to HKEY_LOCAL_MACHINE, so writing needs rights to that hive.
	/// </summary>
	public class RegistryHelper
	{
		/// <summary>
		/// Sets the registry value.  Create the key if it doesn't exist.
		/// </summary>
		/// <param name="pKey">The p key.</param>
		/// <param name="pName">Name of the p.</param>
		/// <param name="pValue">The p value.</param>
		public static void setRegistryValue(string pKey, string pName, string pValue)
		{
			try
			{
				// The key chain is created first so that the writable OpenSubKey below finds the
				// key.
				createKeyPath(pKey);

				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(pKey, true))
				{
					key.SetValue(pName, pValue);
				}
			}
			catch (Exception err)
			{
				throw err;
			}
		}


		/// <summary>
		/// Gets the registry value.
		/// </summary>
		/// <param name="pKey">The p key.</param>
		/// <param name="pName">Name of the p.</param>
		/// <param name="pDefaultValue">The p default value.</param>
		/// <returns></returns>
		public static string getRegistryValue(string pKey, string pName, string pDefaultValue)
		{
			string retVal = null;

			try
			{
				// A missing key, a missing value, a non-string value or an empty string all return
				// pDefaultValue.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(pKey))
				{
					retVal = (string)key.GetValue(pName);
				}

				if (string.IsNullOrEmpty(retVal))
				{
					retVal = pDefaultValue;
				}
			}
			catch (Exception)
			{
				retVal = pDefaultValue;
			}

			return retVal;
		}


		/// <summary>
		/// Creates the key path.
		/// </summary>
		/// <param name="pKeyPath">The p key path.</param>
		private static void createKeyPath(string pKeyPath)
		{
			// Each segment is created or opened under the previous one, which is then closed. For
			// example, "A\\B" ensures A and then A\B.
			string[] keys = pKeyPath.Split('\\');

			RegistryKey key = Registry.LocalMachine;

			foreach(string subKeyName in keys)
			{
				RegistryKey parentKey = key;
				key = key.CreateSubKey(subKeyName);
				parentKey.Close();
			}
			key.Close();
		}
	}
}
