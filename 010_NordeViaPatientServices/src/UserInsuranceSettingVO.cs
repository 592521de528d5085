/*
 * Serializable, XML-mapped group of two IdentifierVO references and one string; members left null
 * are omitted from the XML.
 */
using System;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class UserInsuranceSettingVO
    {
        public IdentifierVO billingProvider { get; set; }
        public IdentifierVO groupProvider { get; set; }
        public string australiaMedicareNumber { get; set; }                   
    }
}
