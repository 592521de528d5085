namespace MineTec.Clinics
{
    using System.Xml.Serialization;

    /// <summary>
    /// The clinics report of the IxmeTia service: a PatientInformation document of ClinicVO
    /// elements.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlRoot("PatientInformation", Namespace = "", IsNullable = false)]
    public class PatientInformation
    {
        [XmlElement("ClinicVO", typeof(PatientInformationClinicVO))]
        public object[] Items { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class PatientInformationClinicVO
    {
        public string Name { get; set; }

        public string Code { get; set; }

        /// <summary>Lists show a clinic by name.</summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
