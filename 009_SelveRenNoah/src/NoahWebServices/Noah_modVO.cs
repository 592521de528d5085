/*
 * Plain data holders for XML web-service payloads. Each class derives from BaseVO and has only
 * public auto-properties, so XmlSerializer writes every property as a child element under the
 * XmlType namespace. The types have no methods, no shared state and no required call order. Byte
 * arrays are sent as base64 text, and the nullable ints can be sent as explicit nil elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SelveRen.Noah.NoahWebServices
{
    /// <summary>
    /// Serializable only opts the type into runtime (formatter) serialization. XmlSerializer
    /// ignores it and relies on the public settable properties and the XmlType attribute.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahUnboundActionVO : BaseVO
    {
        /// <summary>
        /// XML element names are case-sensitive, so ActionGUID and actionGUID serialize as two
        /// separate elements. Each carries its own value.
        /// </summary>
        public Guid ActionGUID { get; set; }

        public int id { get; set; }

        public int companyID { get; set; }

        public Guid actionGUID { get; set; }

        public int versionNo { get; set; }

        /// <summary>
        /// DateTime is written as xs:dateTime. Whether an offset or Z suffix appears depends on the
        /// value's Kind, so a Local and a Utc value with the same digits produce different text.
        /// </summary>
        public DateTime createDtm { get; set; }

        public DateTime modifyDtm { get; set; }

        public int userID { get; set; }

        public string userInitials { get; set; }

        public int moduleID { get; set; }

        /// <summary>
        /// Int16 maps to xs:short, so these codes must fall in -32768 to 32767. A larger number in
        /// incoming XML fails deserialization.
        /// </summary>
        public System.Int16 devTypeCode { get; set; }

        public System.Int16 dataTypeCode { get; set; }

        public System.Int16 dataFmtCodeStd  { get; set; }

        public System.Int16 dataFmtCodePriv { get; set; }

        public string description { get; set; }

        /// <summary>
        /// base64Binary makes XmlSerializer encode the array as base64 text. For example, bytes 1,
        /// 2, 3 become AQID, and every 3 bytes become 4 characters. A null array has its element
        /// omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] publicData { get; set; }

        [System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] privateData { get; set; }

        public bool removed { get; set; }

        public bool hidden { get; set; }

        public DateTime actionGroupDtm { get; set; }

        public bool isArchived { get; set; }

        /// <summary>
        /// These two flags travel beside the blobs as plain booleans. Nothing in this class
        /// compresses or expands publicData or privateData.
        /// </summary>
        public bool compressedPublicBlob { get; set; }

        public bool compressedPrivateBlob { get; set; }

    }

    //Preference
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahPreferenceVO : BaseVO
    {
        public int id { get; set; }

        public int companyID { get; set; }

        [System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] preference { get; set; }

    }

    //Patient Setup
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahPatientSetupVO : BaseVO
    {
        public int patientID { get; set; }
        
        public int manufacturerID { get; set; }

        public int moduleID { get; set; }

        [System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] setupData { get; set; }

    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahMobileAppVO : BaseVO
    {
        public int companyID { get; set; }

        public int moduleID { get; set; }

        public string version { get; set; }

        public string name { get; set; }

        public int appType { get; set; }

        public int acceptState { get; set; }

        public string activeRequirements { get; set; }

        public string pendingRequirements { get; set; }
    }

    //Manufacturer VO
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahManufacturerSetupVO : BaseVO
    {
        public int companyID { get; set; }

        public int manufacturerID { get; set; }

        public string key { get; set; }

        [System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] setupData { get; set; }

    }


    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahFastViewVO : BaseVO
    {
        public int id { get; set; }

        public int actionID { get; set; }

        public DateTime createDtm { get; set; }

        public DateTime modifyDtm { get; set; }

        public int format { get; set; }

        public int version { get; set; }

        [System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] data { get; set; }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahDashboardAlertVO : BaseVO
    {
        public int companyID { get; set; }

        public int patientID { get; set; }

        /// <summary>
        /// The GUIDs here are strings rather than Guid, so their text is passed through without any
        /// format check on serialization.
        /// </summary>
        public string alertGUID { get; set; }

        /// <summary>
        /// With IsNullable set, a null value is written as an empty element carrying
        /// xsi:nil="true". On the way back in, that element reads as null rather than 0.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Nullable<int> notificationActionID { get; set; }

        public string category { get; set; }
        
        public string description { get; set; }

        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Nullable<int> actionID { get; set; }

        public string url { get; set; }

        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Nullable<int> moduleID { get; set; }

        public string moduleParameter { get; set; }

        public string groupGUID { get; set; }

        /// <summary>
        /// Unlike the nullable moduleID above, appModuleID is always written and reads back as 0
        /// when the element is absent.
        /// </summary>
        public int appModuleID { get; set; }

        public DateTime receivedDtm { get; set; }

        public DateTime lastModifiedDtm { get; set; }

        public int priority { get; set; }

        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Nullable<int> assigneeUserID { get; set; }

        /// <summary>
        /// Defaults to false, so an alert is unread unless the payload sets it.
        /// </summary>
        public bool isRead { get; set; }

        public string iconURL { get; set; }

    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class NoahAppPermissionVO : BaseVO
    {
        public int id { get; set; }

        public int companyID { get; set; }
        
        public string name { get; set; }

        public int type { get; set; }

        public bool isDefault { get; set; }

        public bool isReadOnly { get; set; }
        
        public bool isRequired { get; set; }

        /// <summary>
        /// Both lengths default to 0 when not supplied.
        /// </summary>
        public int minLength { get; set; }

        public int maxLength { get; set; }
    }
}
