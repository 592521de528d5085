/*
 * XML-mapped holder of two strings; with no constructor declared, the compiler's default one
 * serves XmlSerializer.
 */
using System;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class HamiltonCapTelUserVO
    {
        public string type { get; set; }
        public string id { get; set; }
    }
}
