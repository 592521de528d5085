/*
 * Serializable, XML-mapped pair of flags; both read false on a new instance or when their element
 * is missing.
 */
using System;
using System.Web;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class OnlineCalendarUserVO
    {
        public bool enabled { get; set; }
        public bool profilePictureEnabled { get; set; }
        public OnlineCalendarUserVO()
        {
        }
    }
}
