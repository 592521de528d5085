/*
 * Defines the data shapes for patient queries and patient records. Noah4Patient maps every field
 * to a short XML element name through XmlElement, so XmlSerializer writes FirstName as <FN>,
 * BirthDate as <BD>, and so on. Renaming a C# field leaves the XML unchanged, while changing an
 * ElementName does change it. Noah4GetPatients describes a request with columns, sort columns, one
 * search, an ID filter and paging values. Noah4PatientComment carries a comment as raw bytes
 * tagged with an int Format.
 */
using System;
using System.Xml.Serialization;

namespace SelveRen.Noah.Database
{
    [System.Serializable]
    public class Noah4Patient
    {
        /// <summary>
        /// The ElementName values are the serialized tags. If one changes, XML written earlier
        /// under the old tag no longer fills this field, and the field keeps its default on read.
        /// </summary>
        [XmlElement(ElementName = "ID")]
        public int ID;
        [XmlElement(ElementName = "AP")]
        public Int16 ActivePatient;
        [XmlElement(ElementName = "PG")]
        public Guid PatientGUID;
        [XmlElement(ElementName = "CN")]
        public string PatientNo;
        [XmlElement(ElementName = "FN")]
        public string FirstName;
        [XmlElement(ElementName = "LN")]
        public string LastName;
        [XmlElement(ElementName = "MN")]
        public string MiddleName;
        [XmlElement(ElementName = "GE")]
        public Int16 Gender;
        [XmlElement(ElementName = "BD")]
        public DateTime BirthDate;
        [XmlElement(ElementName = "A1")]
        public string Address1;
        [XmlElement(ElementName = "A2")]
        public string Address2;
        [XmlElement(ElementName = "A3")]
        public string Address3;
        [XmlElement(ElementName = "CD")]
        public DateTime CreateDate;
        [XmlElement(ElementName = "UI")]
        public int UserID;
        [XmlElement(ElementName = "SA")]
        public string Salutation; 
        [XmlElement(ElementName = "ZI")]
        public string Zip;
        [XmlElement(ElementName = "CY")]
        public string City;
        [XmlElement(ElementName = "CB")]
        public string CreatedBy;
        [XmlElement(ElementName = "TI")]
        public string Title;
        [XmlElement(ElementName = "PV")]
        public string Province;
        [XmlElement(ElementName = "CO")]
        public string Country;
        [XmlElement(ElementName = "PF")]
        public string HomePhone;
        [XmlElement(ElementName = "WP")]
        public string WorkPhone;
        [XmlElement(ElementName = "SS")]
        public string SSNumber;
        [XmlElement(ElementName = "EM")]
        public string EMail;
        [XmlElement(ElementName = "INS1")]
        public string Insurance1;
        [XmlElement(ElementName = "INS2")]
        public string Insurance2;
        [XmlElement(ElementName = "REFAL")]
        public string Referral;
        [XmlElement(ElementName = "PHY")]
        public string Physician;
        [XmlElement(ElementName = "MP")]
        public string MobilePhone; 
        [XmlElement(ElementName = "O1")]
        public string Other1;
        [XmlElement(ElementName = "O2")]
        public string Other2;
    }
    [System.Serializable]
    public class SortColumn
    {
        public string Column;
        public bool SortDesc;
    }
    [System.Serializable]
    public class SearchColumn
    {
        public string Column;
        public string SearchString;
    }
    [System.Serializable]
    public class Noah4GetPatients
    {
        public string[] Columns;
        /// <summary>
        /// An array, so several sort columns can be given, unlike Search, which holds a single
        /// column and string.
        /// </summary>
        public SortColumn[] SortColumns;
        public SearchColumn Search;
        public int[] InIDs;
        public int PageSize;
        public int Page;
    }
    [System.Serializable]
    public class Noah4PatientComment
    {
        public int PatientID;
        public int Format;
        public byte[] Comment;
    }
}
