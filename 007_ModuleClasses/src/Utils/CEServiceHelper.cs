using System;
using System.Reflection;
using NordeVia.PatientServices;

namespace Module.Classes.Utils
{
    /// <summary>
    /// Helpers for the SelveRen (cloud) patient services.
    /// </summary>
    public class CEServiceHelper
    {
        /// <summary>
        /// An ear profile with nothing measured: every level (thresholds, masking, MCL, UCL) is
        /// SELVEREN_THRESHOLD_NO_VALUE, no point is a no-response and the speech and
        /// tympanometry texts are unset (null).
        /// </summary>
        public static AudiogramProfVO buildDefaultAudiogram()
        {
            AudiogramProfVO audiogram = new AudiogramProfVO();
            foreach (PropertyInfo property in typeof(AudiogramProfVO).GetProperties())
            {
                if (property.PropertyType == typeof(Decimal) && property.CanWrite)
                {
                    property.SetValue(audiogram, AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, null);
                }
            }
            return audiogram;
        }
    }
}
