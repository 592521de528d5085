/*
 * Serializable, XML-mapped record of FTP connection details: server, root directory, credentials,
 * a type string and an optional settings ID.
 */
using System;

namespace NordeVia.PatientServices
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class FtpUserVO
    {
        /// <summary>
        /// A null ID is written as an empty nil element rather than being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public Nullable<int> partnerFtpSettingsID { get; set; }
        public string userID { get; set; }
        public string password { get; set; }
        public string server { get; set; }
        public string type { get; set; }
        public string rootDirectory { get; set; }
        public FtpUserVO()
        {
        }
    }
}
