/*
 * Serializable, XML-mapped record of an email address, a day count and an optional sent timestamp.
 */
using System;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class VisitStatusNotificationVO
    {
        public string email { get; set; }
        /// <summary>
        /// A plain int, so it is always written and reads 0 when absent.
        /// </summary>
        public int startDays { get; set; }
        /// <summary>
        /// A null timestamp is written as a nil element rather than being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public DateTime? sentDtm { get; set; }
    }
}
