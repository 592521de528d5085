/*
 * Static helpers that turn audiogram threshold data into field strings. A decimal intensity
 * becomes text with at most two decimals, unless it equals AudiogramConverter's no-value sentinel.
 * A no-response flag or a mask value other than that sentinel becomes a fixed marker. The results
 * of the decimal and flag helpers pass through escapeValue before they are returned.
 */
using System;

namespace Module.Classes.Utils {
    public class AudiogramConverterHF {
        public const string HEARFORM_THRESHOLD_NO_VALUE = "";
        public const string HEARFORM_THRESHOLD_NO_RESPONSE = "NR";
        public const string HEARFORM_THRESHOLD_MASKING = "Masking";

        /// <summary>
        /// A null or empty input becomes the literal text NULL, and anything else comes back
        /// unchanged, so the result is never null.
        /// </summary>
        public static string retrieveNumberHF(string pValue) {
            String value = "NULL";

            if (!String.IsNullOrEmpty(pValue)) {
                value = pValue;
            }
            return value;
        }

        /// <summary>
        /// Unlike the decimal and flag helpers, this passes the string through without escaping it.
        /// </summary>
        public static string retrieveDataPointHF(string pValue) {
            return pValue;
        }

        public static string retrieveDataPointHF(decimal pIntensity) {
            return retrieveDataPointHF(pIntensity, false);
        }

        /// <summary>
        /// No-response takes precedence, so when pIsNR is true the intensity is ignored. Otherwise
        /// an intensity equal to the sentinel leaves the value empty, 40m gives "40" and 12.5m
        /// gives "12.5".
        /// </summary>
        public static string retrieveDataPointHF(decimal pIntensity, bool pIsNR) {
            String lValue = "";

            if (pIsNR) {
                lValue = HEARFORM_THRESHOLD_NO_RESPONSE;
            }
            else if (pIntensity != AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE) {
                lValue = pIntensity.ToString("0.##");
            }
            return FileMakerDataServices.FileMakerDataService.escapeValue(lValue);
        }

        /// <summary>
        /// Only whether the mask differs from the sentinel matters, and the mask level itself is
        /// not written.
        /// </summary>
        public static string retrieveMaskingHF(decimal pMask) {
            String lValue = string.Empty;
            if (pMask != AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE) {
                lValue = HEARFORM_THRESHOLD_MASKING;
            }
            return FileMakerDataServices.FileMakerDataService.escapeValue(lValue);
        }

        public static string retrieveNoResponseHF(bool pIsNR) {
            String lValue = string.Empty;

            if (pIsNR) {
                lValue = HEARFORM_THRESHOLD_NO_RESPONSE;
            }
            return FileMakerDataServices.FileMakerDataService.escapeValue(lValue);
        }
    }
}
