using System;
using System.Xml;
using System.Xml.Serialization;

namespace Module.Classes.ValueHolders.Impedance
{
    // The HIMSA impedance measurement (Noah data types 15 left and 16 right, format 500) as XML:
    // read by XmlHelper.deserializeImpedance for the export (AudiogramConverter), written by
    // XmlHelper.serializeImpedance for the import (VisitConverter). Element names are the member
    // names, in the namespace below.

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    [XmlRoot(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE, IsNullable = false)]
    public class AcousticImpedanceCompleteMeasurement
    {
        public const string NAMESPACE = "http://www.himsa.com/Measurement/Impedance";

        [XmlElement("TympanogramTest")]
        public TympanogramTest_Type[] TympanogramTest;

        [XmlElement("ReflexTest")]
        public ReflexTest_Type[] ReflexTest;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class TympanogramTest_Type
    {
        public TympanogramMeasurementCondition_Type MeasurementCondition;

        public TympanogramResult_Type Result;

        [XmlIgnore]
        public bool ResultSpecified;

        /// <summary>Pressure at the compliance peak, daPa.</summary>
        public string Pressure;

        public Compliance_Type MaximumCompliance;

        public Compliance_Type CanalVolume;

        public Gradient_Type Gradient;

        public ComplianceCurve_Type ComplianceCurve;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class TympanogramMeasurementCondition_Type
    {
        /// <summary>Probe tone, e.g. "226 Hz".</summary>
        public string ProbeFrequency;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class Compliance_Type
    {
        public ComplianceValue_Type ComplianceValue;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class Gradient_Type
    {
        public ComplianceValue_Type GradientValue;

        public Unit_Type GradientUnit;
    }

    /// <summary>
    /// A value as two components, in hundredths: the first the real part, the second the
    /// imaginary part (either may be absent).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class ComplianceValue_Type
    {
        public string ArgumentCompliance1;

        public string ArgumentCompliance2;
    }

    /// <summary>
    /// The measured curve, carried whole: the practice system stores it as XML
    /// (XmlHelper.serializeImpedanceComplianceCurve) and hands it back on import.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    [XmlRoot(Namespace = "")]
    public class ComplianceCurve_Type
    {
        [XmlAnyElement]
        public XmlElement[] Any;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class ReflexTest_Type
    {
        public ReflexMeasurementCondition_Type ImpedanceMeasurementCondition;

        /// <summary>
        /// Threshold test: "1" (or empty) reflex present, "0" absent. Decay test: "0" negative,
        /// "1" positive.
        /// </summary>
        public string ResultOfReflexTest;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public class ReflexMeasurementCondition_Type
    {
        public SignalOutput_Type SignalOutput;

        public ReflexTestType_Type TestType;

        /// <summary>Stimulus frequency in Hz, e.g. "1000".</summary>
        public string Frequency;

        /// <summary>Stimulus level in dB HL.</summary>
        public decimal SignalLevel;
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public enum SignalOutput_Type
    {
        Ipsilateral,
        Contralateral,
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public enum ReflexTestType_Type
    {
        Threshold,
        Decay,
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public enum TympanogramResult_Type
    {
        A,
        AD,
        AS,
        B,
        C,
        D,
        E,
    }

    [Serializable]
    [XmlType(Namespace = AcousticImpedanceCompleteMeasurement.NAMESPACE)]
    public enum Unit_Type
    {
        DekaPascal,
        Pascal,
        Milliliter,
        Millimho,
    }
}
