/*
 * Serializable, XML-mapped holder of a type string and an optional integer id.
 */
using System;
using System.Web;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class SprintCapTelUserVO
    {
        public string type { get; set; }
        /// <summary>
        /// IsNullable makes a null id serialize as a nil element instead of being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public Nullable<int> id { get; set; }        
        public SprintCapTelUserVO()
        {
        }
    }
}
