/*
 * Each of the seven top-level arrays holds curves of one kind, and every curve pairs one
 * AudMeasurementConditions_Type with its points. Tone curves (thresholds, MCL, UCL) carry arrays
 * of TonePoints_Type. Speech discrimination and reception curves carry arrays of
 * SpeechScorePoint_Type, while speech MCL and UCL carry a single point. XmlSerializer maps the
 * classes to elements and writes each enum as the text of its member name, so renaming a member
 * changes the XML that is read and written.
 */
using System;
using System.Xml.Serialization;

namespace Module.Classes.ValueHolders.Audiogram
{
    // The HIMSA audiogram (Noah data type 1, format 500) as XML: read by XmlHelper.deserializeAudiogram
    // for the export (AudiogramConverter), written by XmlHelper.serializeAudiogram for the import
    // (VisitConverter). Element names are the member names, in the namespace below.

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    [XmlRoot(Namespace = HIMSAAudiometricStandard.NAMESPACE, IsNullable = false)]
    public class HIMSAAudiometricStandard
    {
        /// <summary>
        /// Every type and enum below takes this namespace through its attributes, so the XML only
        /// matches when its elements carry exactly this namespace.
        /// </summary>
        public const string NAMESPACE = "http://www.himsa.com/Measurement/Audiogram";

        /// <summary>
        /// XmlElement on an array writes each item as a repeated sibling element directly under the
        /// root, with no wrapper element; when no such element is present the array may be null, so
        /// readers must check before looping.
        /// </summary>
        [XmlElement("ToneThresholdAudiogram")]
        public HIMSAAudiometricStandardToneThresholdAudiogram[] ToneThresholdAudiogram;

        [XmlElement("MostComfortableLevel")]
        public HIMSAAudiometricStandardMostComfortableLevel[] MostComfortableLevel;

        [XmlElement("UncomfortableLevel")]
        public HIMSAAudiometricStandardUncomfortableLevel[] UncomfortableLevel;

        [XmlElement("SpeechDiscriminationAudiogram")]
        public HIMSAAudiometricStandardSpeechDiscriminationAudiogram[] SpeechDiscriminationAudiogram;

        [XmlElement("SpeechReceptionThresholdAudiogram")]
        public HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram[] SpeechReceptionThresholdAudiogram;

        [XmlElement("SpeechMostComfortableLevel")]
        public HIMSAAudiometricStandardSpeechMostComfortableLevel[] SpeechMostComfortableLevel;

        [XmlElement("SpeechUncomfortableLevel")]
        public HIMSAAudiometricStandardSpeechUncomfortableLevel[] SpeechUncomfortableLevel;
    }

    /// <summary>Tone thresholds measured under one set of conditions (one curve).</summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardToneThresholdAudiogram
    {
        /// <summary>
        /// The conditions say which ear and transducer the curve belongs to, and whether it was
        /// measured aided or unaided.
        /// </summary>
        public AudMeasurementConditions_Type AudMeasurementConditions;

        [XmlElement("TonePoints")]
        public TonePoints_Type[] TonePoints;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardMostComfortableLevel
    {
        public AudMeasurementConditions_Type AudMeasurementConditions;

        [XmlElement("TonePoints")]
        public TonePoints_Type[] TonePoints;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardUncomfortableLevel
    {
        public AudMeasurementConditions_Type AudMeasurementConditions;

        [XmlElement("TonePoints")]
        public TonePoints_Type[] TonePoints;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardSpeechDiscriminationAudiogram
    {
        public AudMeasurementConditions_Type AudMeasurementConditions;

        [XmlElement("SpeechDiscriminationPoints")]
        public SpeechScorePoint_Type[] SpeechDiscriminationPoints;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram
    {
        public AudMeasurementConditions_Type AudMeasurementConditions;

        [XmlElement("SpeechReceptionPoints")]
        public SpeechScorePoint_Type[] SpeechReceptionPoints;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardSpeechMostComfortableLevel
    {
        public AudMeasurementConditions_Type AudMeasurementConditions;

        /// <summary>
        /// A single element rather than an array: one speech most comfortable level per set of
        /// conditions.
        /// </summary>
        public SpeechScorePoint_Type SpeechMostComfortablePoint;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class HIMSAAudiometricStandardSpeechUncomfortableLevel
    {
        public AudMeasurementConditions_Type AudMeasurementConditions;

        public SpeechScorePoint_Type SpeechUncomfortablePoint;
    }

    /// <summary>Where the stimulus and the masking went and how the patient was fitted.</summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class AudMeasurementConditions_Type
    {
        /// <summary>
        /// SignalOutput_Type here is this namespace's enum of transducer and side, not the
        /// impedance enum of the same name.
        /// </summary>
        public SignalOutput_Type StimulusSignalOutput;

        public SignalOutput_Type MaskingSignalOutput;

        public HearingInstrumentCondition_Type HearingInstrument_1_Condition;

        public SpeechThreshold_Type SpeechThresholdType;
    }

    /// <summary>One tone: frequency in Hz, level in dB HL, masking level when masked.</summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class TonePoints_Type
    {
        /// <summary>
        /// Kept as text, so the frequency is written and read exactly as it appears in the XML,
        /// with no number parsing.
        /// </summary>
        public string StimulusFrequency;

        /// <summary>
        /// A decimal without a Specified flag is always written; when the element is missing on
        /// read it stays 0.
        /// </summary>
        public decimal StimulusLevel;

        public string MaskingFrequency;

        public decimal MaskingLevel;

        /// <summary>
        /// XmlSerializer's Specified convention: MaskingLevel is written only when this is true,
        /// and it is set to true on read when the element is present. Set it together with
        /// MaskingLevel, or the masking is silently dropped from the XML.
        /// </summary>
        [XmlIgnore]
        public bool MaskingLevelSpecified;

        /// <summary>
        /// Tells a heard threshold apart from a no-response point at StimulusLevel or a point that
        /// was not measured. StimulusLevel alone does not carry this.
        /// </summary>
        public PointStatus_Type TonePointStatus;
    }

    /// <summary>One speech result: presentation level, score in percent, masking level.</summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public class SpeechScorePoint_Type
    {
        public decimal StimulusLevel;

        /// <summary>
        /// The score in percent, for example 88 for 88 percent of words correct.
        /// </summary>
        public decimal ScorePercent;

        public decimal MaskingLevel;

        /// <summary>
        /// Same Specified convention as on tone points: leave it false for unmasked speech results.
        /// </summary>
        [XmlIgnore]
        public bool MaskingLevelSpecified;
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public enum SignalOutput_Type
    {
        /// <summary>
        /// The enum's default value. A condition object created without setting its outputs
        /// serializes with this value.
        /// </summary>
        NoSignalOutput,
        AirConductorLeft,
        AirConductorRight,
        AirConductorBinaural,
        InsertPhoneLeft,
        InsertPhoneRight,
        InsertPhoneBinaural,
        BoneConductorLeft,
        BoneConductorRight,
        BoneConductorBinaural,
        FreeFieldLeft,
        FreeFieldRight,
        FreeFieldBinaural,
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public enum HearingInstrumentCondition_Type
    {
        /// <summary>
        /// Defaults to UnAided when the field is left unset.
        /// </summary>
        UnAided,
        Aided,
        Mixed,
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public enum SpeechThreshold_Type
    {
        SRT,
        SAT,
        SDT,
        DST,
    }

    /// <summary>Heard (a threshold), no response at the level given, or not measured.</summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.NAMESPACE)]
    public enum PointStatus_Type
    {
        /// <summary>
        /// The enum's default value, so a new point counts as heard unless its status is set.
        /// </summary>
        Heard,
        NoResponse,
        CouldNotTest,
        DidNotTest,
    }
}
