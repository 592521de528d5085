namespace MineTec.Patients
{
    using System.Xml.Serialization;

    /// <summary>
    /// The patients report of the IxmeTia service: a PatientInformation document of PatientVO
    /// elements, each with its audiograms. The service also takes one back as a patient update.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlRoot("PatientInformation", Namespace = "", IsNullable = false)]
    public class PatientInformation
    {
        [XmlElement("PatientVO", typeof(PatientInformationPatientVO))]
        public object[] Items { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class PatientInformationPatientVO
    {
        public string PatientNbr { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string DateOfBirth { get; set; }

        [XmlElement("AudiogramVO")]
        public PatientInformationPatientVOAudiogramVO[] AudiogramVO { get; set; }
    }

    /// <summary>
    /// One audiogram: tone points per ear, then speech (dB and percent) and tympanometry per ear.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class PatientInformationPatientVOAudiogramVO
    {
        public string AudiogramNbr { get; set; }

        public string AudiogramDate { get; set; }

        public string Clinic { get; set; }

        public string Clinician { get; set; }

        [XmlArrayItem("PointVO", IsNullable = false)]
        public PointVO[] AirConductionPointsL { get; set; }

        [XmlArrayItem("PointVO", IsNullable = false)]
        public PointVO[] AirConductionPointsR { get; set; }

        [XmlArrayItem("PointVO", IsNullable = false)]
        public PointVO[] BoneConductionPointsL { get; set; }

        [XmlArrayItem("PointVO", IsNullable = false)]
        public PointVO[] BoneConductionPointsR { get; set; }

        public string SrtLeft { get; set; }

        public string MclLeft { get; set; }

        public string UclLeft { get; set; }

        public string WrDbL { get; set; }

        public string WrPercentL { get; set; }

        public string WrMaskedLevelL { get; set; }

        public string SrtRight { get; set; }

        public string MclRight { get; set; }

        public string UclRight { get; set; }

        public string WrDbR { get; set; }

        public string WrPercentR { get; set; }

        public string WrMaskedLevelR { get; set; }

        public string TympTypeL { get; set; }

        public string TympPeakPressureL { get; set; }

        public string TympEarCanalL { get; set; }

        public string TympStaticCompL { get; set; }

        public string TympTypeR { get; set; }

        public string TympPeakPressureR { get; set; }

        public string TympEarCanalR { get; set; }

        public string TympStaticCompR { get; set; }
    }

    /// <summary>
    /// One tone threshold. Flags are "Y" or "N"; an empty level is no value.
    /// </summary>
    [System.SerializableAttribute()]
    public class PointVO
    {
        public string Frequency { get; set; }

        public string HearingLevel { get; set; }

        public string IsMasked { get; set; }

        public string MaskedLevel { get; set; }

        public string IsNR { get; set; }
    }
}
