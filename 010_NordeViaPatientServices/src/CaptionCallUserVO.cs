/*
 * Serializable data object holding one string, type, that XmlSerializer reads and writes under a
 * fixed XML namespace.
 */
using System;
using System.Web;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class CaptionCallUserVO
    {
        public string type { get; set; }
        public CaptionCallUserVO()
        {
        }
    }
}
