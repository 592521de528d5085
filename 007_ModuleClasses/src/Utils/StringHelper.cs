using System;
using System.Text;

namespace Module.Classes.Utils
{
    /// <summary>
    /// Helper class containing string methods.
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// Trims the specified string.
        /// </summary>
        /// <param name="pValue">The string to be trimmed.</param>
        /// <returns>The trimmed string.</returns>
        public static String trim(String pValue)
        {
            // Null and empty both give an empty string, never null.
            String _returnValue = String.Empty;
            if (!String.IsNullOrEmpty(pValue))
            {
                _returnValue = pValue.Trim();
            }
            return _returnValue;
        }

        /// <summary>
        /// A null pValue throws ArgumentNullException.
        /// </summary>
        public static byte[] getBytes(String pValue) {
            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(pValue);            
        }

    }
}
