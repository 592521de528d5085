/*
 * Serializable, XML-mapped holder for a single string named type, the same shape as the caption
 * user object.
 */
using System;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class ClearCaptionsUserVO
    {
        public string type { get; set; }
        public ClearCaptionsUserVO()
        {
        }
    }
}
