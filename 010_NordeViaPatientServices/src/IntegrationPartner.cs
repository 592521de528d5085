namespace NordeVia.PatientServices
{
    /// <summary>
    /// Contains integration partners capable of consuming
    /// messages via web services.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    public enum IntegrationPartner
    {

        /// <summary>
        /// None (indicates developers not implemented a client or
        /// application used)
        /// </summary>
        NONE,

        /// <summary>
        /// Ixdavia iScribe
        /// </summary>
        IXDAVIA
    }
}
