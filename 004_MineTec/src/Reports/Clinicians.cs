namespace MineTec.Clinicians
{
    using System.Xml.Serialization;

    /// <summary>
    /// The clinicians report of the IxmeTia service: a PatientInformation document of ClinicianVO
    /// elements.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlRoot("PatientInformation", Namespace = "", IsNullable = false)]
    public class PatientInformation
    {
        [XmlElement("ClinicianVO", typeof(PatientInformationClinicianVO))]
        public object[] Items { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class PatientInformationClinicianVO
    {
        public string Name { get; set; }

        /// <summary>Lists show a clinician by name.</summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
