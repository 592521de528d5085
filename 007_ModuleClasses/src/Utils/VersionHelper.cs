/*
 * Reads the host's version string from the registry, trying the 32-bit key path first and then the
 * WOW6432Node path. It splits the string on dots and exposes the first part as an int and the
 * second part as a string.
 */
using System;
using Client.Classes.Utils;

namespace Module.Classes.Utils {
    public class VersionHelper {
        public const String NOAH_VERSION_32BIT_REGISTRY_PATH = "SOFTWARE\\HIMSA\\Installationinfo\\Noah\\v4";
        public const String NOAH_VERSION_64BIT_REGISTRY_PATH = "SOFTWARE\\WOW6432Node\\HIMSA\\Installationinfo\\Noah\\v4";

        public static String getNoahVersion() {
            // The second path is tried only when the first lookup gives null or empty. If both do,
            // the method returns whatever the second lookup gave.
            String _returnValue = RegistryHelper.getRegistryValue(NOAH_VERSION_32BIT_REGISTRY_PATH, "Version", null);
            
            if (String.IsNullOrEmpty(_returnValue)) {
                _returnValue = RegistryHelper.getRegistryValue(NOAH_VERSION_64BIT_REGISTRY_PATH, "Version", null);
            }
            return _returnValue;
        }

        public static int getNoahMajorVersion() {
            int _returnValue = 0;
            // TryParse leaves 0 on failure, so a missing version or a non-numeric first part gives
            // 0, while "4.12.3" gives 4.
            int.TryParse(getNoahVersionByIndex(0), out _returnValue);
            return _returnValue;
        }

        public static String getNoahMinorVersion() {
            return getNoahVersionByIndex(1);
        }

        /// <summary>
        /// Each call reads the registry again. An index past the last part gives String.Empty; for
        /// example, index 1 of "4" is empty.
        /// </summary>
        private static String getNoahVersionByIndex(int pIndex) {
            String _returnValue = String.Empty;
            String _version = getNoahVersion();

            if (!String.IsNullOrEmpty(_version)) {
                String[] _versionParts = _version.Split('.');
                if (_versionParts.Length > pIndex) {
                    _returnValue = _versionParts[pIndex];
                }
            }
            return _returnValue;
        }

        /// <summary>
        /// Prefixes a dot only to non-empty text, so null stays null and "2" becomes ".2".
        /// </summary>
        private static String addVersionInfo(String pVersionInfo) {
            if (!string.IsNullOrEmpty(pVersionInfo)) {
                pVersionInfo = "." + pVersionInfo;
            }
            return pVersionInfo;
        }
    }
}
