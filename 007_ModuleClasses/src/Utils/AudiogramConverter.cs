/*
 * Turns one audiogram action and up to two tympanometry actions into a single VisitVO that holds a
 * left and a right ear profile plus visit-level speech and probe fields. convertActionToVisit
 * first builds a default visit, whose date comes from buildCreateDate. It then decodes each
 * action's public data to XML text and has XmlHelper deserialize it. Next it walks the measurement
 * lists and routes each entry, by signal output and aided condition, to a build method that writes
 * fixed frequency or slot fields. Shared helpers turn raw levels into decimals or strings, and
 * out-of-range values become SELVEREN_THRESHOLD_NO_VALUE or an empty string.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Text;
using NordeVia;
using NordeVia.PatientServices;
using Module.Classes.ValueHolders;
using Module.Classes.ValueHolders.Audiogram;
using Module.Classes.ValueHolders.Impedance;
using Module.Classes.TransferObjects;
using SignalOutput_Type = Module.Classes.ValueHolders.Audiogram.SignalOutput_Type;


namespace Module.Classes.Utils
{
    /// <summary>
    /// A set of static converters with no mutable state, only constants. Each call works solely on
    /// the VisitVO and profiles passed in. Results from several measurements are merged either by
    /// overwriting or by the first-fill rules inside the build methods.
    /// </summary>
    public class AudiogramConverter
    {

        public const Int32 AUDIOGRAM_DATA_FORMAT_VERSION = 200;
        /// <summary>
        /// Serves two purposes: it is the lower format bound in convertAudiogramAction, and it is
        /// the divisor passed to getTympValue for compliance, ear canal volume and non-dekapascal
        /// gradients.
        /// </summary>
        public const Int32 TYMPANOMETRY_DATA_FORMAT_VERSION = 100;
        public const Int16 AUDIOGRAM_DATA_TYPE = 1;
        public const Int16 TYMPANOMETRY_DATA_TYPE_LEFT = 15;
        public const Int16 TYMPANOMETRY_DATA_TYPE_RIGHT = 16;
        /// <summary>
        /// buildDataPoint returns this marker for a level outside -1200..1200, and
        /// getDataPointMaskLevel returns it when no masking is given. buildSpeechDataPoint and
        /// buildAcousticReflexDataPoint compare against it and return an empty string instead.
        /// </summary>
        public const Decimal SELVEREN_THRESHOLD_NO_VALUE = -100000;
        public const Decimal SELVEREN_THRESHOLD_TRUE_VALUE = 100000;
        public const Int16 NOAH_THRESHOLD_NO_VALUE = short.MinValue + 1;
        public const string DATE_FORMAT = "MM/dd/yyyy";
        public const Int32 NOAH_AUD_MODULE_ID = 65538;


        /// <summary>
        /// None of the three wrapper objects may be null, because .action is read on each without a
        /// check. Any .action may be null, and its section is then skipped. Left tympanometry
        /// writes the left profile and visit.probeTone, and right tympanometry writes the right
        /// profile and visit.probeTone. The audiogram action can feed either profile or the visit
        /// itself, depending on each measurement's signal output.
        /// </summary>
        public static VisitVO convertActionToVisit(ActionVO pAudiogramAction, ActionVO pTympLeftAction, ActionVO pTympRightAction)
        {
            // Building the default first means both profiles exist before any build method writes
            // into them. The visit date is also set even when every action is null.
            VisitVO visit = buildDefaultVisit(pAudiogramAction, pTympLeftAction, pTympRightAction);

            // Convert the Audiogram HIMSA data type
            if (pAudiogramAction.action != null)
            {
                // Returns null when the format falls outside the handled ranges, the conversion
                // fails or the XML is empty.
                HIMSAAudiometricStandard audiogram = convertAudiogramAction(pAudiogramAction.action);

                // When this is null, the visit keeps only its default profiles plus whatever the
                // tympanometry blocks below add.
                if (audiogram != null)
                {
                    // Convert the different types of Threshold Audiogram measurements
                    if (audiogram.ToneThresholdAudiogram != null)
                    {
                        // Entries are handled in list order. When two entries hit the same ear and
                        // frequency, the later valid point overwrites the earlier one.
                        foreach (HIMSAAudiometricStandardToneThresholdAudiogram point in audiogram.ToneThresholdAudiogram)
                        {
                            // The stimulus output selects both the ear and the field family.
                            // Insert phones are treated like air conduction on the same side.
                            SignalOutput_Type thresholdSection = point.AudMeasurementConditions.StimulusSignalOutput;
                            switch (thresholdSection)
                            {
                                case SignalOutput_Type.AirConductorLeft:
                                case SignalOutput_Type.InsertPhoneLeft:
                                    // Air and insert thresholds share the ac fields. If both exist
                                    // for one ear and frequency, the entry later in the list wins.
                                    buildAirConductionPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.AirConductorRight:
                                case SignalOutput_Type.InsertPhoneRight:
                                    buildAirConductionPoints(visit.rightAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.BoneConductorLeft:
                                    // Bone thresholds fill the bc fields, including their mask
                                    // levels and NR flags.
                                    buildBoneConductionPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.BoneConductorRight:
                                    buildBoneConductionPoints(visit.rightAudiogramProf, point);
                                    break;
                                // Binaural bone thresholds are stored only on the left profile, in
                                // its separate binauralbc fields. The right profile gets nothing
                                // from this case.
                                case SignalOutput_Type.BoneConductorBinaural:
                                    buildBoneConductionBinauralPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.FreeFieldLeft:
                                    // Only the first hearing instrument's condition is checked.
                                    // Mixed counts as unaided here, and every other value goes to
                                    // the aided fields.
                                    HearingInstrumentCondition_Type tune = point.AudMeasurementConditions.HearingInstrument_1_Condition;

                                    if (tune == HearingInstrumentCondition_Type.UnAided || tune == HearingInstrumentCondition_Type.Mixed)
                                    {
                                        buildSoundFieldUnaidedPoints(visit.leftAudiogramProf, point, false);
                                    }
                                    else
                                    {
                                        buildSoundFieldAidedPoints(visit.leftAudiogramProf, point, false);
                                    }
                                    break;
                                case SignalOutput_Type.FreeFieldRight:
                                    tune = point.AudMeasurementConditions.HearingInstrument_1_Condition;

                                    if (tune == HearingInstrumentCondition_Type.UnAided || tune == HearingInstrumentCondition_Type.Mixed)
                                    {
                                        buildSoundFieldUnaidedPoints(visit.rightAudiogramProf, point, false);
                                    }
                                    else
                                    {
                                        buildSoundFieldAidedPoints(visit.rightAudiogramProf, point, false);
                                    }
                                    break;
                                // A binaural free-field point is written to both profiles with the
                                // binaural flag set, so both ears show the same sound-field
                                // values.
                                case SignalOutput_Type.FreeFieldBinaural:
                                    tune = point.AudMeasurementConditions.HearingInstrument_1_Condition;

                                    if (tune == HearingInstrumentCondition_Type.UnAided || tune == HearingInstrumentCondition_Type.Mixed)
                                    {
                                        buildSoundFieldUnaidedPoints(visit.leftAudiogramProf, point, true);
                                        buildSoundFieldUnaidedPoints(visit.rightAudiogramProf,point,true);
                                    }
                                    else
                                    {
                                        buildSoundFieldAidedPoints(visit.leftAudiogramProf, point, true);
                                        buildSoundFieldAidedPoints(visit.rightAudiogramProf, point, true);
                                    }
                                    break;
                                // Outputs not listed here, such as binaural air or insert phones,
                                // are not stored for tone thresholds.
                                default:
                                    break;
                            }
                        }
                    }

                    // Convert the different types of Most Comfortable Level Audiogram measurements
                    if (audiogram.MostComfortableLevel != null)
                    {
                        // MCL entries are routed by side only. Bone-conductor and binaural outputs
                        // fall to the default branch and are dropped.
                        foreach (HIMSAAudiometricStandardMostComfortableLevel point in audiogram.MostComfortableLevel)
                        {
                            SignalOutput_Type mclSection = point.AudMeasurementConditions.StimulusSignalOutput;
                            switch (mclSection)
                            {
                                case SignalOutput_Type.AirConductorLeft:
                                case SignalOutput_Type.FreeFieldLeft:
                                case SignalOutput_Type.InsertPhoneLeft:
                                    buildMostComfortableLevelPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.AirConductorRight:
                                case SignalOutput_Type.FreeFieldRight:
                                case SignalOutput_Type.InsertPhoneRight:
                                    buildMostComfortableLevelPoints(visit.rightAudiogramProf, point);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Convert the different types of Uncomfortable Level Audiogram measurements
                    if (audiogram.UncomfortableLevel != null)
                    {
                        // Uses the same side routing as the MCL loop. Any output not listed, bone
                        // conduction included, is ignored.
                        foreach (HIMSAAudiometricStandardUncomfortableLevel point in audiogram.UncomfortableLevel)
                        {
                            SignalOutput_Type uclSection = point.AudMeasurementConditions.StimulusSignalOutput;
                            switch (uclSection)
                            {
                                case SignalOutput_Type.AirConductorLeft:
                                case SignalOutput_Type.FreeFieldLeft:
                                case SignalOutput_Type.InsertPhoneLeft:
                                    buildUncomfortableLevelPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.AirConductorRight:
                                case SignalOutput_Type.FreeFieldRight:
                                case SignalOutput_Type.InsertPhoneRight:
                                    buildUncomfortableLevelPoints(visit.rightAudiogramProf, point);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Convert the different types of Speech Audiogram measurements
                    if (audiogram.SpeechDiscriminationAudiogram != null)
                    {
                        // Each discrimination entry is either an SDT, handled by the ear test
                        // below, or a word-recognition run routed by its stimulus and masking
                        // outputs.
                        foreach (HIMSAAudiometricStandardSpeechDiscriminationAudiogram point in audiogram.SpeechDiscriminationAudiogram)
                        {
                            // SDT results go to the sat field of the right profile when measured
                            // on the right ear, else of the left, and they skip the ear switch.
                            if (point.AudMeasurementConditions.SpeechThresholdType == SpeechThreshold_Type.SDT)
                            {
                                SignalOutput_Type sdtSection = point.AudMeasurementConditions.StimulusSignalOutput;
                                // Example: FreeFieldRight and AirConductorBinaural are not in this
                                // list, so an SDT measured with either lands on the left profile.
                                bool isRight = sdtSection == SignalOutput_Type.AirConductorRight || sdtSection == SignalOutput_Type.BoneConductorRight || sdtSection == SignalOutput_Type.InsertPhoneRight;
                                buildSpeechSDTPoints(isRight ? visit.rightAudiogramProf : visit.leftAudiogramProf, point);
                            }
                            else
                            {

                                SignalOutput_Type wrSection = point.AudMeasurementConditions.StimulusSignalOutput;
                                switch (wrSection)
                                {
                                    case SignalOutput_Type.AirConductorLeft:
                                    case SignalOutput_Type.InsertPhoneLeft:
                                        // A left stimulus with right-side masking goes to
                                        // buildSpeechWRPoints. Anything else, including no
                                        // masking, goes to buildSpeechWRNPoints. Both fill the
                                        // same stimulus, mask and percent slots on the left
                                        // profile.
                                        SignalOutput_Type maskLeftSection = point.AudMeasurementConditions.MaskingSignalOutput;
                                        if (maskLeftSection == SignalOutput_Type.AirConductorRight || maskLeftSection == SignalOutput_Type.InsertPhoneRight)
                                        {
                                            buildSpeechWRPoints(visit.leftAudiogramProf, point);
                                        }
                                        else
                                        {
                                            buildSpeechWRNPoints(visit.leftAudiogramProf, point);
                                        }
                                        break;
                                    case SignalOutput_Type.FreeFieldLeft:
                                        // Only UnAided counts as unaided here, unlike the tone
                                        // free-field branches where Mixed does too. A Mixed
                                        // condition therefore goes to the aided stimulus4 and
                                        // percent4 fields.
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            // Free-field word recognition is visit-wide. The left,
                                            // right and binaural free-field cases all write the
                                            // same fields on both profiles.
                                            buildSpeechWRFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechWRFFAPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.AirConductorRight:
                                    case SignalOutput_Type.InsertPhoneRight:
                                        SignalOutput_Type maskRightSection = point.AudMeasurementConditions.MaskingSignalOutput;
                                        // Mirrors the left case: a right stimulus with left-side
                                        // masking selects WR and anything else selects WRN, both
                                        // on the right profile.
                                        if (maskRightSection == SignalOutput_Type.AirConductorLeft || maskRightSection == SignalOutput_Type.InsertPhoneLeft)
                                        {
                                            buildSpeechWRPoints(visit.rightAudiogramProf, point);
                                        }
                                        else
                                        {
                                            buildSpeechWRNPoints(visit.rightAudiogramProf, point);
                                        }
                                        break;
                                    case SignalOutput_Type.FreeFieldRight:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechWRFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechWRFFAPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.AirConductorBinaural:
                                    case SignalOutput_Type.InsertPhoneBinaural:
                                        // Binaural headphone runs are stored on the visit's
                                        // wordRecognition fields rather than on an ear profile.
                                        // The masking check picks WR or WRN, which fill the same
                                        // slots.
                                        if (point.AudMeasurementConditions.MaskingSignalOutput == SignalOutput_Type.NoSignalOutput)
                                        {
                                            buildSpeechWRPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechWRNPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.FreeFieldBinaural:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechWRFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechWRFFAPoints(visit, point);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // Entries in the reception list are split by threshold type. SAT and DST go to
                    // the sat-style fields, every other type goes to the srt-style fields, and
                    // both use the same ear routing.
                    if (audiogram.SpeechReceptionThresholdAudiogram != null)
                    {
                        foreach (HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram point in audiogram.SpeechReceptionThresholdAudiogram)
                        {
                            SpeechThreshold_Type type = point.AudMeasurementConditions.SpeechThresholdType;
                            // DST is grouped with SAT, so a DST result never reaches an srt field.
                            if (type == SpeechThreshold_Type.SAT || type == SpeechThreshold_Type.DST)
                            {

                                SignalOutput_Type srtSection = point.AudMeasurementConditions.StimulusSignalOutput;
                                // Unlike the tone MCL and UCL routing, bone-conductor outputs are
                                // accepted here and share the fields used for air and insert
                                // entries.
                                switch (srtSection)
                                {
                                    case SignalOutput_Type.AirConductorLeft:
                                    case SignalOutput_Type.BoneConductorLeft:
                                    case SignalOutput_Type.InsertPhoneLeft:
                                        // Bone, air and insert results share the profile's sat
                                        // field, so whichever matching entry comes last wins.
                                        buildSpeechSATPoints(visit.leftAudiogramProf, point);
                                        break;
                                    case SignalOutput_Type.FreeFieldLeft:
                                        // The aided test checks only UnAided, so Mixed goes to the
                                        // aided fields.
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            // Free-field entries for left, right and binaural land
                                            // on the same visit-level field, so they overwrite
                                            // each other in list order.
                                            buildSpeechSATFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechSATFFAPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.AirConductorRight:
                                    case SignalOutput_Type.BoneConductorRight:
                                    case SignalOutput_Type.InsertPhoneRight:
                                        buildSpeechSATPoints(visit.rightAudiogramProf, point);
                                        break;
                                    case SignalOutput_Type.FreeFieldRight:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechSATFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechSATFFAPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.AirConductorBinaural:
                                    case SignalOutput_Type.BoneConductorBinaural:
                                    case SignalOutput_Type.InsertPhoneBinaural:
                                        // Binaural air, bone and insert outputs write
                                        // visit.speechAudiometrySAT, not either profile.
                                        buildSpeechSATPoints(visit, point);
                                        break;
                                    case SignalOutput_Type.FreeFieldBinaural:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechSATFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechSATFFAPoints(visit, point);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // Uses the same routing as the SAT branch above, but targets srt,
                                // soundFieldSRT, soundFieldAidedSRT and speechAudiometrySRT.
                                SignalOutput_Type srtSection = point.AudMeasurementConditions.StimulusSignalOutput;
                                switch (srtSection)
                                {
                                    case SignalOutput_Type.AirConductorLeft:
                                    case SignalOutput_Type.BoneConductorLeft:
                                    case SignalOutput_Type.InsertPhoneLeft:
                                        // Of the SRT builders, only this per-ear one also copies a
                                        // masking level, into the profile's masking field.
                                        buildSpeechSRTPoints(visit.leftAudiogramProf, point);
                                        break;
                                    case SignalOutput_Type.FreeFieldLeft:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechSRTFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechSRTFFAPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.AirConductorRight:
                                    case SignalOutput_Type.BoneConductorRight:
                                    case SignalOutput_Type.InsertPhoneRight:
                                        buildSpeechSRTPoints(visit.rightAudiogramProf, point);
                                        break;
                                    case SignalOutput_Type.FreeFieldRight:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechSRTFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechSRTFFAPoints(visit, point);
                                        }
                                        break;
                                    case SignalOutput_Type.AirConductorBinaural:
                                    case SignalOutput_Type.BoneConductorBinaural:
                                    case SignalOutput_Type.InsertPhoneBinaural:
                                        buildSpeechSRTPoints(visit, point);
                                        break;
                                    case SignalOutput_Type.FreeFieldBinaural:
                                        if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                        {
                                            buildSpeechSRTFFUPoints(visit, point);
                                        }
                                        else
                                        {
                                            buildSpeechSRTFFAPoints(visit, point);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // Convert the different types of Speech MCL Audiogram measurements
                    if (audiogram.SpeechMostComfortableLevel != null)
                    {
                        // Each speech MCL entry carries one point, so every matching entry
                        // overwrites the field it targets.
                        foreach (HIMSAAudiometricStandardSpeechMostComfortableLevel point in audiogram.SpeechMostComfortableLevel)
                        {
                            SignalOutput_Type mclSection = point.AudMeasurementConditions.StimulusSignalOutput;
                            switch (mclSection)
                            {
                                case SignalOutput_Type.AirConductorLeft:
                                case SignalOutput_Type.BoneConductorLeft:
                                case SignalOutput_Type.InsertPhoneLeft:
                                    buildSpeechMCLPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.FreeFieldLeft:
                                    if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                    {
                                        buildSpeechMCLFFUPoints(visit, point);
                                    }
                                    else
                                    {
                                        buildSpeechMCLFFAPoints(visit, point);
                                    }
                                    break;
                                case SignalOutput_Type.AirConductorRight:
                                case SignalOutput_Type.BoneConductorRight:
                                case SignalOutput_Type.InsertPhoneRight:
                                    buildSpeechMCLPoints(visit.rightAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.FreeFieldRight:
                                    if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                    {
                                        buildSpeechMCLFFUPoints(visit, point);
                                    }
                                    else
                                    {
                                        buildSpeechMCLFFAPoints(visit, point);
                                    }
                                    break;
                                case SignalOutput_Type.AirConductorBinaural:
                                case SignalOutput_Type.BoneConductorBinaural:
                                case SignalOutput_Type.InsertPhoneBinaural:
                                    buildSpeechMCLPoints(visit, point);
                                    break;
                                case SignalOutput_Type.FreeFieldBinaural:
                                    if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                    {
                                        buildSpeechMCLFFUPoints(visit, point);
                                    }
                                    else
                                    {
                                        buildSpeechMCLFFAPoints(visit, point);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Convert the different types of Speech UCL Audiogram measurements
                    if (audiogram.SpeechUncomfortableLevel != null)
                    {
                        // Uses the same routing as speech MCL, but targets the ucl fields.
                        foreach (HIMSAAudiometricStandardSpeechUncomfortableLevel point in audiogram.SpeechUncomfortableLevel)
                        {
                            SignalOutput_Type uclSection = point.AudMeasurementConditions.StimulusSignalOutput;
                            switch (uclSection)
                            {
                                case SignalOutput_Type.AirConductorLeft:
                                case SignalOutput_Type.BoneConductorLeft:
                                case SignalOutput_Type.InsertPhoneLeft:
                                    buildSpeechUCLPoints(visit.leftAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.FreeFieldLeft:
                                    if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                    {
                                        buildSpeechUCLFFUPoints(visit, point);
                                    }
                                    else
                                    {
                                        buildSpeechUCLFFAPoints(visit, point);
                                    }
                                    break;
                                case SignalOutput_Type.AirConductorRight:
                                case SignalOutput_Type.BoneConductorRight:
                                case SignalOutput_Type.InsertPhoneRight:
                                    buildSpeechUCLPoints(visit.rightAudiogramProf, point);
                                    break;
                                case SignalOutput_Type.FreeFieldRight:
                                    if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                    {
                                        buildSpeechUCLFFUPoints(visit, point);
                                    }
                                    else
                                    {
                                        buildSpeechUCLFFAPoints(visit, point);
                                    }
                                    break;
                                case SignalOutput_Type.AirConductorBinaural:
                                case SignalOutput_Type.BoneConductorBinaural:
                                case SignalOutput_Type.InsertPhoneBinaural:
                                    buildSpeechUCLPoints(visit, point);
                                    break;
                                case SignalOutput_Type.FreeFieldBinaural:
                                    if (point.AudMeasurementConditions.HearingInstrument_1_Condition == HearingInstrumentCondition_Type.UnAided)
                                    {
                                        buildSpeechUCLFFUPoints(visit, point);
                                    }
                                    else
                                    {
                                        buildSpeechUCLFFAPoints(visit, point);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }

            }


            // Convert the data values
            if (pTympLeftAction.action != null)
            {
                // Null when the action has no public data or no XML can be produced; all left-ear
                // tympanometry and reflex output is then skipped.
                AcousticImpedanceCompleteMeasurement impedanceLeft = convertImpedanceAction(pTympLeftAction.action);

                if (impedanceLeft != null)
                {
                    // Convert the different tymp measurements
                    buildTympanometryPoints(visit, visit.leftAudiogramProf, impedanceLeft);

                    // Convert the different types of Acoustic Reflex Impedance measurements
                    if (impedanceLeft.ReflexTest != null)
                    {
                        // The reflex build methods use first-present rules, so list order decides
                        // which level is kept when several tests share a frequency.
                        foreach (ReflexTest_Type point in impedanceLeft.ReflexTest)
                        {
                            Module.Classes.ValueHolders.Impedance.SignalOutput_Type reflexSection = point.ImpedanceMeasurementCondition.SignalOutput;
                            // Only Ipsilateral and Contralateral outputs are mapped, and any other
                            // output is ignored. Within each, a Decay test type selects the decay
                            // fields and every other test type selects the threshold fields.
                            if (reflexSection == Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Ipsilateral)
                            {
                                if (point.ImpedanceMeasurementCondition.TestType == Module.Classes.ValueHolders.Impedance.ReflexTestType_Type.Decay)
                                {
                                    buildImpedanceIARDecayPoints(visit.leftAudiogramProf, point);
                                }
                                else
                                {
                                    // Non-decay tests apply the present and absent rules per
                                    // frequency inside the called method.
                                    buildImpedanceIARPoints(visit.leftAudiogramProf, point);
                                }
                            }
                            else if (reflexSection == Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Contralateral)
                            {
                                if (point.ImpedanceMeasurementCondition.TestType == Module.Classes.ValueHolders.Impedance.ReflexTestType_Type.Decay)
                                {
                                    buildImpedanceCARDecayPoints(visit.leftAudiogramProf, point);
                                }
                                else
                                {
                                    buildImpedanceCARPoints(visit.leftAudiogramProf, point);
                                }
                            }
                        }
                    }
                }
            }

            if (pTympRightAction.action != null)
            {
                // Mirrors the left block, writing to the right profile. The right test's probe
                // tone overwrites one set by the left, because both write visit.probeTone.
                AcousticImpedanceCompleteMeasurement impedanceRight = convertImpedanceAction(pTympRightAction.action);

                if (impedanceRight != null)
                {
                    // Convert the different tymp measurements
                    buildTympanometryPoints(visit, visit.rightAudiogramProf, impedanceRight);

                    // Convert the different types of Acoustic Reflex Impedance measurements
                    if (impedanceRight.ReflexTest != null)
                    {
                        foreach (ReflexTest_Type point in impedanceRight.ReflexTest)
                        {
                            Module.Classes.ValueHolders.Impedance.SignalOutput_Type reflexSection = point.ImpedanceMeasurementCondition.SignalOutput;
                            if (reflexSection == Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Ipsilateral)
                            {
                                if (point.ImpedanceMeasurementCondition.TestType == Module.Classes.ValueHolders.Impedance.ReflexTestType_Type.Decay)
                                {
                                    buildImpedanceIARDecayPoints(visit.rightAudiogramProf, point);
                                }
                                else
                                {
                                    buildImpedanceIARPoints(visit.rightAudiogramProf, point);
                                }
                            }
                            else if (reflexSection == Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Contralateral)
                            {
                                if (point.ImpedanceMeasurementCondition.TestType == Module.Classes.ValueHolders.Impedance.ReflexTestType_Type.Decay)
                                {
                                    buildImpedanceCARDecayPoints(visit.rightAudiogramProf, point);
                                }
                                else
                                {
                                    buildImpedanceCARPoints(visit.rightAudiogramProf, point);
                                }
                            }
                        }
                    }
                }
            }

            return visit;
        }

        /// <summary>
        /// Turns an action into the deserialized audiogram by using the action's ConvertData to
        /// reach VisitConverter.HIMSA_XML_DATA_FORMAT. The public data is then read as UTF-8 text.
        /// </summary>
        private static HIMSAAudiometricStandard convertAudiogramAction(Himsa.Noah.Modules.Action pAudiogramAction)
        {
            HIMSAAudiometricStandard audiogram = null;
            String xmlData = null;

            // Formats 100 through 299 are converted to format 500 when public data is present.
            // Formats above 500 are also converted down to 500, and 500 is read directly. Formats
            // below 100 or between 300 and 499, or a conversion that gives null, produce no XML,
            // and the method returns null.
            if (pAudiogramAction.DataType.Format >= TYMPANOMETRY_DATA_FORMAT_VERSION && pAudiogramAction.DataType.Format <= 299)
            {
                // In this branch the raw public data is read only to check that it is non-empty. A
                // missing or empty payload leaves xmlData null, and the method returns null.
                byte[] data = pAudiogramAction.GetPublicData();
                if (data != null && data.Length > 0)
                {
                    // ConvertData asks the action to produce the XML format. A null result leaves
                    // xmlData null.
                    Himsa.Noah.Modules.Action xmlAction = pAudiogramAction.ConvertData(VisitConverter.HIMSA_XML_DATA_FORMAT);
                    if (xmlAction != null)
                    {
                        xmlData = Encoding.UTF8.GetString(xmlAction.GetPublicData());
                    }
                }
            }
            else if (pAudiogramAction.DataType.Format >= VisitConverter.HIMSA_XML_DATA_FORMAT)
            {
                if (pAudiogramAction.DataType.Format > VisitConverter.HIMSA_XML_DATA_FORMAT)
                {
                    // get the XML data from the latest format
                    pAudiogramAction = pAudiogramAction.ConvertData(VisitConverter.HIMSA_XML_DATA_FORMAT);
                }
                // Catches a ConvertData call that returned null, since the parameter was
                // reassigned above; GetPublicData is then not called.
                if (pAudiogramAction != null)
                {
                    xmlData = Encoding.UTF8.GetString(pAudiogramAction.GetPublicData());
                }
            }
            // Null or empty text skips deserialization and returns null.
            if (!String.IsNullOrEmpty(xmlData))
            {
                // Example: carriage returns, line feeds and tabs are control characters to
                // char.IsControl, so a multi-line payload comes out as one line. Text inside
                // elements loses those characters too.
                xmlData = string.Join("", xmlData.Where(c => !char.IsControl(c))); // Clean strings with Control characters
                // The whole cleaned XML goes to the debug log before parsing.
                LogHelper.LOG.Debug("AudiogramConverter.convertAudiogramAction: " + xmlData);
                // Deserialization is left to XmlHelper, and whatever it returns, null included,
                // becomes the result.
                audiogram = XmlHelper.deserializeAudiogram(xmlData);
            }
            return audiogram;
        }

        /// <summary>
        /// Decodes impedance the same way, except that it reads the public data first and skips
        /// conversion when the action is already in the XML format. Unlike the audiogram path,
        /// there is no format range check and no control-character cleanup.
        /// </summary>
        private static AcousticImpedanceCompleteMeasurement convertImpedanceAction(Himsa.Noah.Modules.Action pImpedanceAction)
        {
            AcousticImpedanceCompleteMeasurement impedance = null;
            String xmlData = null;

            // A null action gives a null result here, whereas convertAudiogramAction reads its
            // argument's DataType without a check.
            if (pImpedanceAction != null)
            {
                byte[] data = pImpedanceAction.GetPublicData();
                if (data != null && data.Length > 0)
                {
                    // Any other format, lower or higher, is passed to ConvertData. A null result
                    // leaves xmlData null.
                    if (pImpedanceAction.DataType.Format != VisitConverter.HIMSA_XML_DATA_FORMAT)
                    {
                        // get the XML data from the latest format (which for Impedance is the same as for the audiogram)
                        Himsa.Noah.Modules.Action xmlAction = pImpedanceAction.ConvertData(VisitConverter.HIMSA_XML_DATA_FORMAT);
                        if (xmlAction != null)
                        {
                            xmlData = Encoding.UTF8.GetString(xmlAction.GetPublicData());
                        }
                    }
                    else
                    {
                        // The action is already in the XML format, so the bytes read above are
                        // decoded directly without a second GetPublicData call.
                        xmlData = Encoding.UTF8.GetString(data);
                    }

                    if (!String.IsNullOrEmpty(xmlData))
                    {
                        LogHelper.LOG.Debug("AudiogramConverter.convertImpedanceAction: " + xmlData);
                        impedance = XmlHelper.deserializeImpedance(xmlData);
                    }
                }
            }
            return impedance;
        }

        /// <summary>
        /// Takes the date from the first non-null action in the order audiogram, left, right. A
        /// later action's date is used only when the earlier ones are missing.
        /// </summary>
        public static DateTime buildCreateDate(ActionVO pAudiogram, ActionVO pImpedanceLeft, ActionVO pImpedanceRight)
        {
            // Falls back to the current local time when all three actions are missing.
            DateTime createDate = DateTime.Now;
            if (pAudiogram != null && pAudiogram.action != null)
            {
                // A description carrying the '[Visit Date: ' tag takes precedence over the
                // action's own CreateDate.
                if (pAudiogram.action.Description != null && pAudiogram.action.Description.IndexOf("[Visit Date: ") >= 0)
                {
                    createDate = getVisitDate(pAudiogram);
                }
                else
                {
                    // ToLocalTime treats a DateTime of Unspecified kind as UTC before shifting it.
                    createDate = pAudiogram.action.CreateDate.ToLocalTime();
                }
            }
            else if (pImpedanceLeft != null && pImpedanceLeft.action != null)
            {
                if (pImpedanceLeft.action.Description != null && pImpedanceLeft.action.Description.IndexOf("[Visit Date: ") >= 0)
                {
                    createDate = getVisitDate(pImpedanceLeft);
                }
                else
                {
                    createDate = pImpedanceLeft.action.CreateDate.ToLocalTime();
                }
            }
            else if (pImpedanceRight != null && pImpedanceRight.action != null)
            {
                if (pImpedanceRight.action.Description != null && pImpedanceRight.action.Description.IndexOf("[Visit Date: ") >= 0)
                {
                    createDate = getVisitDate(pImpedanceRight);
                }
                else
                {
                    createDate = pImpedanceRight.action.CreateDate.ToLocalTime();
                }
            }

            return createDate;
        }

        /// <summary>
        /// Needs a ']' after the tag. Without one, IndexOf returns -1, the length goes negative and
        /// Substring throws.
        /// </summary>
        private static DateTime getVisitDate(ActionVO pAction)
        {
            // 13 is the length of '[Visit Date: ', so dateStart points at the first character
            // after the tag's trailing space.
            int dateStart = pAction.action.Description.IndexOf("[Visit Date: ") + 13;
            int dateEnd = pAction.action.Description.IndexOf("]", dateStart);

            // Only the text between the tag and the next ']' is parsed, by DateHelper.getUserDate.
            return DateHelper.getUserDate(pAction.action.Description.Substring(dateStart, dateEnd - dateStart));
        }

        /// <summary>
        /// Both profiles start from CEServiceHelper.buildDefaultAudiogram, so any field that no
        /// measurement touches keeps the value that helper assigns.
        /// </summary>
        public static VisitVO buildDefaultVisit(ActionVO pAudiogram, ActionVO pImpedanceLeft, ActionVO pImpedanceRight)
        {
            VisitVO defaultVisit = new VisitVO();
            defaultVisit.visitDtm = buildCreateDate(pAudiogram, pImpedanceLeft, pImpedanceRight);
            defaultVisit.leftAudiogramProf = CEServiceHelper.buildDefaultAudiogram();
            defaultVisit.rightAudiogramProf = CEServiceHelper.buildDefaultAudiogram();

            return defaultVisit;
        }

        /// <summary>
        /// Fills the air-conduction level, mask level and no-response flag for each of ten
        /// frequencies. The frequency is matched as an exact string: '250' maps to ac1 and '750' to
        /// ac2_5, while '125' or '250.0' is skipped.
        /// </summary>
        private static void buildAirConductionPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardToneThresholdAudiogram pToneThresholdAudiogram)
        {
            foreach (TonePoints_Type toneThreshold in pToneThresholdAudiogram.TonePoints)
            {
                // CouldNotTest and DidNotTest points are skipped, so they cannot overwrite a real
                // value from another entry at the same frequency.
                if (isDataPointValid(toneThreshold))
                {
                    switch (toneThreshold.StimulusFrequency)
                    {
                        case "250":
                            // A no-response point still stores its level, and the NR flag beside
                            // it marks the point.
                            pAudiogram.ac1 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac1Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC1NR = isDataPointNR(toneThreshold);
                            break;
                        case "500":
                            pAudiogram.ac2 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac2Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC2NR = isDataPointNR(toneThreshold);
                            break;
                        case "750":
                            pAudiogram.ac2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac25Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC25NR = isDataPointNR(toneThreshold);
                            break;
                        case "1000":
                            pAudiogram.ac3 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac3Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC3NR = isDataPointNR(toneThreshold);
                            break;
                        case "1500":
                            pAudiogram.ac3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac35Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC35NR = isDataPointNR(toneThreshold);
                            break;
                        case "2000":
                            pAudiogram.ac4 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac4Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC4NR = isDataPointNR(toneThreshold);
                            break;
                        case "3000":
                            pAudiogram.ac5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac5Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC5NR = isDataPointNR(toneThreshold);
                            break;
                        case "4000":
                            pAudiogram.ac6 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac6Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC6NR = isDataPointNR(toneThreshold);
                            break;
                        case "6000":
                            pAudiogram.ac7 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac7Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC7NR = isDataPointNR(toneThreshold);
                            break;
                        case "8000":
                            pAudiogram.ac8 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.ac8Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isAC8NR = isDataPointNR(toneThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same frequency table as buildAirConductionPoints, writing the bc fields and
        /// their mask and NR companions.
        /// </summary>
        private static void buildBoneConductionPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardToneThresholdAudiogram pToneThresholdAudiogram)
        {
            foreach (TonePoints_Type toneThreshold in pToneThresholdAudiogram.TonePoints)
            {
                if (isDataPointValid(toneThreshold))
                {
                    switch (toneThreshold.StimulusFrequency)
                    {
                        case "250":
                            pAudiogram.bc1 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc1Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC1NR = isDataPointNR(toneThreshold);
                            break;
                        case "500":
                            pAudiogram.bc2 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc2Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC2NR = isDataPointNR(toneThreshold);
                            break;
                        case "750":
                            pAudiogram.bc2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc25Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC25NR = isDataPointNR(toneThreshold);
                            break;
                        case "1000":
                            pAudiogram.bc3 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc3Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC3NR = isDataPointNR(toneThreshold);
                            break;
                        case "1500":
                            pAudiogram.bc3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc35Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC35NR = isDataPointNR(toneThreshold);
                            break;
                        case "2000":
                            pAudiogram.bc4 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc4Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC4NR = isDataPointNR(toneThreshold);
                            break;
                        case "3000":
                            pAudiogram.bc5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc5Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC5NR = isDataPointNR(toneThreshold);
                            break;
                        case "4000":
                            pAudiogram.bc6 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc6Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC6NR = isDataPointNR(toneThreshold);
                            break;
                        case "6000":
                            pAudiogram.bc7 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc7Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC7NR = isDataPointNR(toneThreshold);
                            break;
                        case "8000":
                            pAudiogram.bc8 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.bc8Masked = getDataPointMaskLevel(toneThreshold);
                            pAudiogram.isBC8NR = isDataPointNR(toneThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The binaural bone fields have no mask field, so any masking on these points is dropped.
        /// </summary>
        private static void buildBoneConductionBinauralPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardToneThresholdAudiogram pToneThresholdAudiogram)
        {
            foreach (TonePoints_Type toneThreshold in pToneThresholdAudiogram.TonePoints)
            {
                if (isDataPointValid(toneThreshold))
                {
                    switch (toneThreshold.StimulusFrequency)
                    {
                        case "250":
                            pAudiogram.binauralbc1 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc1nr = isDataPointNR(toneThreshold);
                            break;
                        case "500":
                            pAudiogram.binauralbc2 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc2nr = isDataPointNR(toneThreshold);
                            break;
                        case "750":
                            pAudiogram.binauralbc2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc2_5nr = isDataPointNR(toneThreshold);
                            break;
                        case "1000":
                            pAudiogram.binauralbc3 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc3nr = isDataPointNR(toneThreshold);
                            break;
                        case "1500":
                            pAudiogram.binauralbc3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc3_5nr = isDataPointNR(toneThreshold);
                            break;
                        case "2000":
                            pAudiogram.binauralbc4 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc4nr = isDataPointNR(toneThreshold);
                            break;
                        case "3000":
                            pAudiogram.binauralbc5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc5nr = isDataPointNR(toneThreshold);
                            break;
                        case "4000":
                            pAudiogram.binauralbc6 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc6nr = isDataPointNR(toneThreshold);
                            break;
                        case "6000":
                            pAudiogram.binauralbc7 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc7nr = isDataPointNR(toneThreshold);
                            break;
                        case "8000":
                            pAudiogram.binauralbc8 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.binauralbc8nr = isDataPointNR(toneThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The binaural flag is set only when at least one valid point exists. A binaural entry
        /// with only untested points leaves binauralSFA unchanged.
        /// </summary>
        public static void buildSoundFieldAidedPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardToneThresholdAudiogram pToneThresholdAudiogram, Boolean pIsBinaural)
        {
            foreach (TonePoints_Type toneThreshold in pToneThresholdAudiogram.TonePoints)
            {
                if (isDataPointValid(toneThreshold))
                {
                    // Nothing here clears the flag. Once true, it stays true for the profile even
                    // if a later non-binaural entry writes the same fields.
                    if (pIsBinaural)
                        pAudiogram.binauralSFA = true;
                    switch (toneThreshold.StimulusFrequency)
                    {
                        case "250":
                            pAudiogram.sfa1 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa1NR = isDataPointNR(toneThreshold);
                            break;
                        case "500":
                            pAudiogram.sfa2 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa2NR = isDataPointNR(toneThreshold);
                            break;
                        case "750":
                            pAudiogram.sfa2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa25NR = isDataPointNR(toneThreshold);
                            break;
                        case "1000":
                            pAudiogram.sfa3 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa3NR = isDataPointNR(toneThreshold);
                            break;
                        case "1500":
                            pAudiogram.sfa3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa35NR = isDataPointNR(toneThreshold);
                            break;
                        case "2000":
                            pAudiogram.sfa4 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa4NR = isDataPointNR(toneThreshold);
                            break;
                        case "3000":
                            pAudiogram.sfa5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa5NR = isDataPointNR(toneThreshold);
                            break;
                        case "4000":
                            pAudiogram.sfa6 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa6NR = isDataPointNR(toneThreshold);
                            break;
                        case "6000":
                            pAudiogram.sfa7 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa7NR = isDataPointNR(toneThreshold);
                            break;
                        case "8000":
                            pAudiogram.sfa8 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfa8NR = isDataPointNR(toneThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The unaided counterpart of buildSoundFieldAidedPoints, writing the sfu fields and
        /// binauralSFU.
        /// </summary>
        public static void buildSoundFieldUnaidedPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardToneThresholdAudiogram pToneThresholdAudiogram, Boolean pIsBinaural)
        {
            foreach (TonePoints_Type toneThreshold in pToneThresholdAudiogram.TonePoints)
            {
                if (isDataPointValid(toneThreshold))
                {
                    if (pIsBinaural)
                        pAudiogram.binauralSFU = true;
                    switch (toneThreshold.StimulusFrequency)
                    {
                        case "250":
                            pAudiogram.sfu1 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu1NR = isDataPointNR(toneThreshold);
                            break;
                        case "500":
                            pAudiogram.sfu2 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu2NR = isDataPointNR(toneThreshold);
                            break;
                        case "750":
                            pAudiogram.sfu2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu25NR = isDataPointNR(toneThreshold);
                            break;
                        case "1000":
                            pAudiogram.sfu3 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu3NR = isDataPointNR(toneThreshold);
                            break;
                        case "1500":
                            pAudiogram.sfu3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu35NR = isDataPointNR(toneThreshold);
                            break;
                        case "2000":
                            pAudiogram.sfu4 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu4NR = isDataPointNR(toneThreshold);
                            break;
                        case "3000":
                            pAudiogram.sfu5 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu5NR = isDataPointNR(toneThreshold);
                            break;
                        case "4000":
                            pAudiogram.sfu6 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu6NR = isDataPointNR(toneThreshold);
                            break;
                        case "6000":
                            pAudiogram.sfu7 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu7NR = isDataPointNR(toneThreshold);
                            break;
                        case "8000":
                            pAudiogram.sfu8 = buildDataPoint(toneThreshold.StimulusLevel);
                            pAudiogram.sfu8NR = isDataPointNR(toneThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the threshold builders, this makes no status check, so a point marked
        /// CouldNotTest or NoResponse still writes its level. An out-of-range level becomes
        /// SELVEREN_THRESHOLD_NO_VALUE.
        /// </summary>
        public static void buildMostComfortableLevelPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardMostComfortableLevel pMCLAudiogram)
        {
            foreach (TonePoints_Type toneThreshold in pMCLAudiogram.TonePoints)
            {
                // A frequency string not in the table is skipped.
                switch (toneThreshold.StimulusFrequency)
                {
                    case "250":
                        pAudiogram.mcl1 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "500":
                        pAudiogram.mcl2 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "750":
                        pAudiogram.mcl2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "1000":
                        pAudiogram.mcl3 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "1500":
                        pAudiogram.mcl3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "2000":
                        pAudiogram.mcl4 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "3000":
                        pAudiogram.mcl5 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "4000":
                        pAudiogram.mcl6 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "6000":
                        pAudiogram.mcl7 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "8000":
                        pAudiogram.mcl8 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The uncomfortable-level twin of buildMostComfortableLevelPoints, with the same table and
        /// likewise no status check.
        /// </summary>
        public static void buildUncomfortableLevelPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardUncomfortableLevel pUCLAudiogram)
        {
            foreach (TonePoints_Type toneThreshold in pUCLAudiogram.TonePoints)
            {
                switch (toneThreshold.StimulusFrequency)
                {
                    case "250":
                        pAudiogram.ucl1 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "500":
                        pAudiogram.ucl2 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "750":
                        pAudiogram.ucl2_5 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "1000":
                        pAudiogram.ucl3 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "1500":
                        pAudiogram.ucl3_5 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "2000":
                        pAudiogram.ucl4 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "3000":
                        pAudiogram.ucl5 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "4000":
                        pAudiogram.ucl6 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "6000":
                        pAudiogram.ucl7 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    case "8000":
                        pAudiogram.ucl8 = buildDataPoint(toneThreshold.StimulusLevel);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each discrimination point goes through addSpeechWRPoint, which keeps at most two results
        /// per profile.
        /// </summary>
        public static void buildSpeechWRPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type wordRec in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                addSpeechWRPoint(pAudiogram, wordRec);
            }
        }

        /// <summary>
        /// Has the same body as buildSpeechWRPoints, so the masked and unmasked cases end in the
        /// same profile slots.
        /// </summary>
        public static void buildSpeechWRNPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type wordRec in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                addSpeechWRPoint(pAudiogram, wordRec);
            }
        }

        /// <summary>
        /// Fills slot 1 if its stimulus is empty, else slot 2 if that is empty, else drops the
        /// point. Example: points at 40, 50 and 60 give stimulus1 '40' and stimulus2 '50', and the
        /// 60 result is lost. An out-of-range stimulus gives an empty string, so that slot stays
        /// open for the next point.
        /// </summary>
        private static void addSpeechWRPoint(AudiogramProfVO pAudiogram, SpeechScorePoint_Type pWordRec)
        {
            if (String.IsNullOrEmpty(pAudiogram.stimulus1))
            {
                pAudiogram.stimulus1 = buildSpeechDataPoint(pWordRec.StimulusLevel);
                // The mask field is left alone when no masking level is specified, so it keeps
                // whatever value it had.
                if (pWordRec.MaskingLevelSpecified)
                {
                    pAudiogram.mask1 = buildSpeechDataPoint(pWordRec.MaskingLevel);
                }
                // ScorePercent goes through the same -1200..1200 check and integer conversion as
                // levels.
                pAudiogram.percent1 = buildSpeechDataPoint(pWordRec.ScorePercent);
            }
            else if (String.IsNullOrEmpty(pAudiogram.stimulus2))
            {
                pAudiogram.stimulus2 = buildSpeechDataPoint(pWordRec.StimulusLevel);
                if (pWordRec.MaskingLevelSpecified)
                {
                    pAudiogram.mask2 = buildSpeechDataPoint(pWordRec.MaskingLevel);
                }
                pAudiogram.percent2 = buildSpeechDataPoint(pWordRec.ScorePercent);
            }
        }
        /// <summary>
        /// Unaided free-field word recognition. Unlike the per-ear version, every point is written,
        /// so the last point is what remains.
        /// </summary>
        public static void buildSpeechWRFFUPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type wordRec in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                addSpeechWRFPoint(pVisit, wordRec, true);
            }
        }

        public static void buildSpeechWRFFAPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type wordRec in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                addSpeechWRFPoint(pVisit, wordRec, false);
            }
        }

        /// <summary>
        /// Writes the same strings to both profiles: unaided results into stimulus3 and percent3,
        /// aided results into stimulus4 and percent4. No mask is stored and no slot check is made.
        /// </summary>
        private static void addSpeechWRFPoint(VisitVO pVisit, SpeechScorePoint_Type pWordRec, Boolean pIsUnAided)
        {
            if (pIsUnAided)
            {
                // The chained assignment builds one string and stores it in both profiles.
                pVisit.leftAudiogramProf.stimulus3 = pVisit.rightAudiogramProf.stimulus3 = buildSpeechDataPoint(pWordRec.StimulusLevel);
                pVisit.leftAudiogramProf.percent3 = pVisit.rightAudiogramProf.percent3 = buildSpeechDataPoint(pWordRec.ScorePercent);
            }
            else
            {
                pVisit.leftAudiogramProf.stimulus4 = pVisit.rightAudiogramProf.stimulus4 = buildSpeechDataPoint(pWordRec.StimulusLevel);
                pVisit.leftAudiogramProf.percent4 = pVisit.rightAudiogramProf.percent4 = buildSpeechDataPoint(pWordRec.ScorePercent);
            }
        }

        /// <summary>
        /// The visit-level overload used for binaural headphone runs. It does the same two-slot
        /// fill as the profile version, but on the wordRecognition fields.
        /// </summary>
        public static void buildSpeechWRPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type wordRec in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                addSpeechWRPoint(pVisit, wordRec);
            }
        }

        public static void buildSpeechWRNPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type wordRec in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                addSpeechWRPoint(pVisit, wordRec);
            }
        }

        /// <summary>
        /// Example: with wordRecognitionStimulus1 already '45', a point at 55 with 88 percent fills
        /// wordRecognitionStimulus2 '55' and wordRecognitionPercent2 '88'.
        /// </summary>
        private static void addSpeechWRPoint(VisitVO pVisit, SpeechScorePoint_Type pWordRec)
        {
            if (String.IsNullOrEmpty(pVisit.wordRecognitionStimulus1))
            {
                pVisit.wordRecognitionStimulus1 = buildSpeechDataPoint(pWordRec.StimulusLevel);
                if (pWordRec.MaskingLevelSpecified)
                {
                    pVisit.wordRecognitionMask1 = buildSpeechDataPoint(pWordRec.MaskingLevel);
                }
                pVisit.wordRecognitionPercent1 = buildSpeechDataPoint(pWordRec.ScorePercent);
            }
            else if (String.IsNullOrEmpty(pVisit.wordRecognitionStimulus2))
            {
                pVisit.wordRecognitionStimulus2 = buildSpeechDataPoint(pWordRec.StimulusLevel);
                if (pWordRec.MaskingLevelSpecified)
                {
                    pVisit.wordRecognitionMask2 = buildSpeechDataPoint(pWordRec.MaskingLevel);
                }
                pVisit.wordRecognitionPercent2 = buildSpeechDataPoint(pWordRec.ScorePercent);
            }
        }
        /// <summary>
        /// Takes only the first reception point, because the break ends the loop after one pass. An
        /// empty list leaves srt and masking unchanged.
        /// </summary>
        public static void buildSpeechSRTPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                // An out-of-range level becomes an empty string, which still overwrites srt.
                pAudiogram.srt = buildSpeechDataPoint(recTest.StimulusLevel);
                if (recTest.MaskingLevelSpecified)
                {
                    // masking is set only when this first point specifies a masking level.
                    pAudiogram.masking = buildSpeechDataPoint(recTest.MaskingLevel);
                } break;
            }
        }
        /// <summary>
        /// For binaural reception thresholds, the first point's level goes to speechAudiometrySRT,
        /// without masking.
        /// </summary>
        public static void buildSpeechSRTPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                pVisit.speechAudiometrySRT = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }

        /// <summary>
        /// The first point's level goes to soundFieldSRT, and later points are ignored.
        /// </summary>
        public static void buildSpeechSRTFFUPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                pVisit.soundFieldSRT = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// The first point's level goes to soundFieldAidedSRT, and later points are ignored.
        /// </summary>
        public static void buildSpeechSRTFFAPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                pVisit.soundFieldAidedSRT = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// An SDT takes the first discrimination point's level into sat. A later SAT or DST entry
        /// from the reception list can overwrite it, because that loop runs after the
        /// discrimination loop.
        /// </summary>
        public static void buildSpeechSDTPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechDiscriminationAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechDiscriminationPoints)
            {
                pAudiogram.sat = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// Writes the first reception point's level into the profile's sat field.
        /// </summary>
        public static void buildSpeechSATPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                // DST results also arrive here, because the routing above groups them with SAT.
                pAudiogram.sat = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// The first point's level goes to soundFieldSAT.
        /// </summary>
        public static void buildSpeechSATFFUPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                pVisit.soundFieldSAT = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// The first point's level goes to soundFieldAidedSAT.
        /// </summary>
        public static void buildSpeechSATFFAPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                pVisit.soundFieldAidedSAT = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// For binaural outputs, the first point's level goes to speechAudiometrySAT.
        /// </summary>
        public static void buildSpeechSATPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram pSpeechAudiogram)
        {
            foreach (SpeechScorePoint_Type recTest in pSpeechAudiogram.SpeechReceptionPoints)
            {
                pVisit.speechAudiometrySAT = buildSpeechDataPoint(recTest.StimulusLevel);
                break;
            }
        }
        /// <summary>
        /// Uses the single SpeechMostComfortablePoint. A null entry or null point leaves mcl
        /// unchanged.
        /// </summary>
        public static void buildSpeechMCLPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechMostComfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechMostComfortablePoint != null)
            {
                // An out-of-range level gives an empty string, which is still written.
                pAudiogram.mcl = buildSpeechDataPoint(pSpeechAudiogram.SpeechMostComfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Writes the unaided free-field MCL to the visit's soundFieldMCL under the same null
        /// checks.
        /// </summary>
        public static void buildSpeechMCLFFUPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechMostComfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechMostComfortablePoint != null)
            {
                pVisit.soundFieldMCL = buildSpeechDataPoint(pSpeechAudiogram.SpeechMostComfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Writes the aided free-field MCL to soundFieldAidedMCL.
        /// </summary>
        public static void buildSpeechMCLFFAPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechMostComfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechMostComfortablePoint != null)
            {
                pVisit.soundFieldAidedMCL = buildSpeechDataPoint(pSpeechAudiogram.SpeechMostComfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Writes the binaural MCL to speechAudiometryMCL.
        /// </summary>
        public static void buildSpeechMCLPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechMostComfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechMostComfortablePoint != null)
            {
                pVisit.speechAudiometryMCL = buildSpeechDataPoint(pSpeechAudiogram.SpeechMostComfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Uses the single SpeechUncomfortablePoint. A null entry or null point leaves ucl
        /// unchanged.
        /// </summary>
        public static void buildSpeechUCLPoints(AudiogramProfVO pAudiogram, HIMSAAudiometricStandardSpeechUncomfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechUncomfortablePoint != null)
            {
                pAudiogram.ucl = buildSpeechDataPoint(pSpeechAudiogram.SpeechUncomfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Writes the unaided free-field UCL to soundFieldUCL.
        /// </summary>
        public static void buildSpeechUCLFFUPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechUncomfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechUncomfortablePoint != null)
            {
                pVisit.soundFieldUCL = buildSpeechDataPoint(pSpeechAudiogram.SpeechUncomfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Writes the aided free-field UCL to soundFieldAidedUCL.
        /// </summary>
        public static void buildSpeechUCLFFAPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechUncomfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechUncomfortablePoint != null)
            {
                pVisit.soundFieldAidedUCL = buildSpeechDataPoint(pSpeechAudiogram.SpeechUncomfortablePoint.StimulusLevel);
            }
        }
        /// <summary>
        /// Writes the binaural UCL to speechAudiometryUCL.
        /// </summary>
        public static void buildSpeechUCLPoints(VisitVO pVisit, HIMSAAudiometricStandardSpeechUncomfortableLevel pSpeechAudiogram)
        {
            if (pSpeechAudiogram != null && pSpeechAudiogram.SpeechUncomfortablePoint != null)
            {
                pVisit.speechAudiometryUCL = buildSpeechDataPoint(pSpeechAudiogram.SpeechUncomfortablePoint.StimulusLevel);
            }
        }

        /// <summary>
        /// Reads only TympanogramTest[0]. Further tests are ignored, and the array must hold at
        /// least one entry or the index throws. The probe tone goes to the visit and the other
        /// values go to the ear profile, each written only when its source part is present.
        /// </summary>
        public static void buildTympanometryPoints(VisitVO pVisit, AudiogramProfVO pAudiogram, AcousticImpedanceCompleteMeasurement pImpedance)
        {
            if (pImpedance.TympanogramTest != null)
            {
                // Tymp Type - probably an enum
                if (pImpedance.TympanogramTest[0].ResultSpecified)
                {
                    // getTympType returns an empty string for results outside its listed types,
                    // and that empty string still overwrites tympanometryType.
                    pAudiogram.tympanometryType = getTympType(pImpedance.TympanogramTest[0].Result);
                }

                // Probe Tone - string
                if (pImpedance.TympanogramTest[0].MeasurementCondition != null && pImpedance.TympanogramTest[0].MeasurementCondition.ProbeFrequency != null)
                {
                    // visit.probeTone is shared. With both ears present, the right ear, processed
                    // second, sets the final value.
                    pVisit.probeTone = getTympProbeFrequency(pImpedance.TympanogramTest[0].MeasurementCondition.ProbeFrequency);
                }

                // Pressure (initial pressure) - string
                if (pImpedance.TympanogramTest[0].Pressure != null)
                {
                    // Pressure is copied as text, with no scaling.
                    pAudiogram.pressure = pImpedance.TympanogramTest[0].Pressure;
                }

                // Compliance - decimal with 1 leading digits - can be either 1cc or 2cc or 3cc
                if (pImpedance.TympanogramTest[0].MaximumCompliance != null && pImpedance.TympanogramTest[0].MaximumCompliance.ComplianceValue != null)
                {
                    // ArgumentCompliance2 is tried first. If it is empty or unparsable, compliance
                    // is simply ArgumentCompliance1 divided by 100. Otherwise the two arguments
                    // form a complex number whose magnitude is kept. Example: Arg1 '30' and Arg2
                    // '40' give 0.30 and 0.40, whose magnitude of 0.5 is stored as '0.5'.
                    String floatValue = getTympValue(pImpedance.TympanogramTest[0].MaximumCompliance.ComplianceValue.ArgumentCompliance2, TYMPANOMETRY_DATA_FORMAT_VERSION, true);
                    if (String.IsNullOrEmpty(floatValue))
                    {
                        // This path keeps getTympValue's '0.0#' format, so '250' becomes '2.5' and
                        // '300' becomes '3.0'.
                        pAudiogram.compliance = getTympValue(pImpedance.TympanogramTest[0].MaximumCompliance.ComplianceValue.ArgumentCompliance1, TYMPANOMETRY_DATA_FORMAT_VERSION, true);
                    }
                    else
                    {
                        double imagValue = Convert.ToDouble(floatValue);
                        // With no ArgumentCompliance1, the Arg2 value alone is rounded and stored.
                        if (!String.IsNullOrEmpty(pImpedance.TympanogramTest[0].MaximumCompliance.ComplianceValue.ArgumentCompliance1))
                        {
                            double realValue = Convert.ToDouble(getTympValue(pImpedance.TympanogramTest[0].MaximumCompliance.ComplianceValue.ArgumentCompliance1, TYMPANOMETRY_DATA_FORMAT_VERSION, true));
                            Complex currComp = new Complex(realValue, imagValue);
                            // imagValue is reused to hold the magnitude, the square root of real
                            // squared plus imaginary squared.
                            imagValue = currComp.Magnitude;
                        }
                        // Math.Round uses banker's rounding by default, so an exact 0.25 rounds to
                        // 0.2.
                        imagValue = Math.Round(imagValue, 1);
                        // A result that rounds to zero is not written, which leaves compliance as
                        // it was. Example: a magnitude of 0.04 rounds to 0 and is skipped.
                        if (imagValue != 0)
                        {
                            // The '0.#' format drops a trailing zero, so 1.0 is written as '1'.
                            pAudiogram.compliance = imagValue.ToString("0.#");
                        }
                    }
                }

                // Length (Ear Canal Volume) - decimal with 2 leading digits and no decimals - calculated from vector
                if (pImpedance.TympanogramTest[0].CanalVolume != null && pImpedance.TympanogramTest[0].CanalVolume.ComplianceValue != null)
                {
                    // Uses the same Arg2-then-Arg1 scheme as compliance.
                    String floatValue = getTympValue(pImpedance.TympanogramTest[0].CanalVolume.ComplianceValue.ArgumentCompliance2, TYMPANOMETRY_DATA_FORMAT_VERSION, true);
                    if (String.IsNullOrEmpty(floatValue))
                    {
                        pAudiogram.ecv = getTympValue(pImpedance.TympanogramTest[0].CanalVolume.ComplianceValue.ArgumentCompliance1, TYMPANOMETRY_DATA_FORMAT_VERSION, true);
                    }
                    else
                    {
                        double imagValue = Convert.ToDouble(floatValue);
                        if (!String.IsNullOrEmpty(pImpedance.TympanogramTest[0].CanalVolume.ComplianceValue.ArgumentCompliance1))
                        {
                            string realValues = getTympValue(pImpedance.TympanogramTest[0].CanalVolume.ComplianceValue.ArgumentCompliance1, TYMPANOMETRY_DATA_FORMAT_VERSION, true);
                            // If ArgumentCompliance1 cannot be parsed, getTympValue returns empty,
                            // and the Arg2 value is then used alone.
                            if (!String.IsNullOrEmpty(realValues))
                            {
                                double realValue = Convert.ToDouble(realValues);
                                Complex currComp = new Complex(realValue, imagValue);
                                imagValue = currComp.Magnitude;
                            }
                        }
                        imagValue = Math.Round(imagValue, 1);
                        // Unlike compliance, no zero check is made here, so a rounded 0 is stored
                        // as '0'.
                        pAudiogram.ecv = imagValue.ToString("0.#");
                    }
                }

                // Gradient - if it's decaPascals, we send through decimal with at most two digits, no trailing 0s.  Otherwise no decimals
                if (pImpedance.TympanogramTest[0].Gradient != null && pImpedance.TympanogramTest[0].Gradient.GradientValue != null)
                {
                    // In dekapascals the values are used unscaled, and any other unit divides them
                    // by 100. Example: Arg1 '85' with no Arg2 gives '85' in dekapascals and '0.85'
                    // otherwise.
                    bool decaPascals = pImpedance.TympanogramTest[0].Gradient.GradientUnit == Unit_Type.DekaPascal;
                    int multiplier = TYMPANOMETRY_DATA_FORMAT_VERSION;
                    if (decaPascals)
                    {
                        multiplier = 1;
                    }
                    // Gradient uses the '0.##' format, which drops trailing zeros: with a divisor
                    // of 100, '150' becomes '1.5'.
                    String floatValue = getTympValue(pImpedance.TympanogramTest[0].Gradient.GradientValue.ArgumentCompliance2, multiplier, false);
                    if (String.IsNullOrEmpty(floatValue))
                    {
                        pAudiogram.gradient = getTympValue(pImpedance.TympanogramTest[0].Gradient.GradientValue.ArgumentCompliance1, multiplier, false);
                    }
                    else
                    {
                        double imagValue = Convert.ToDouble(floatValue);
                        if (!String.IsNullOrEmpty(pImpedance.TympanogramTest[0].Gradient.GradientValue.ArgumentCompliance1))
                        {
                            // The true flag here affects only formatting, and that formatting is
                            // discarded once the string is parsed back into a double.
                            double realValue = Convert.ToDouble(getTympValue(pImpedance.TympanogramTest[0].Gradient.GradientValue.ArgumentCompliance1, multiplier, true));
                            Complex currComp = new Complex(realValue, imagValue);
                            imagValue = currComp.Magnitude;
                        }
                        // The complex path rounds to one decimal and formats with '0.#', unlike
                        // the up to two decimals of the single-argument path.
                        imagValue = Math.Round(imagValue, 1);
                        if (imagValue != 0)
                        {
                            pAudiogram.gradient = imagValue.ToString("0.#");
                        }
                    }
                }

                // Compliance Curve - we send the serialized XML.
                if (pImpedance.TympanogramTest[0].ComplianceCurve != null)
                {
                    // XmlHelper re-serializes the curve as XML, and the profile stores it as text.
                    pAudiogram.complianceCurve = XmlHelper.serializeImpedanceComplianceCurve(pImpedance.TympanogramTest[0].ComplianceCurve);
                }
            }
        }

        /// <summary>
        /// Maps contralateral reflexes at 500, 1000, 2000 and 4000 Hz to contralateral1 to 4, and
        /// drops other frequencies. An empty result or '1' counts as present and stores the signal
        /// level, while any other result marks 'Abs'. A present level replaces an earlier 'Abs' but
        /// never an earlier level. Example: results '0' then '1' at 90 give 'Abs' then '90'; '1' at
        /// 90 then '1' at 95 keeps '90'.
        /// </summary>
        public static void buildImpedanceCARPoints(AudiogramProfVO pAudiogram, ReflexTest_Type pReflexTest)
        {
            switch (pReflexTest.ImpedanceMeasurementCondition.Frequency)
            {
                case "500":
                    // If the level is out of range, buildAcousticReflexDataPoint returns empty.
                    // The slot is then empty, even if it held 'Abs', and a later test can fill it.
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral1) || pAudiogram.contralateral1 == "Abs")
                        {
                            pAudiogram.contralateral1 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        // 'Abs' is written only into an empty slot, so an absence never hides a
                        // level found earlier.
                        if (String.IsNullOrEmpty(pAudiogram.contralateral1))
                        {
                            pAudiogram.contralateral1 = "Abs";
                        }
                    }
                    break;
                case "1000":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral2) || pAudiogram.contralateral2 == "Abs")
                        {
                            pAudiogram.contralateral2 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral2))
                        {
                            pAudiogram.contralateral2 = "Abs";
                        }
                    }
                    break;
                case "2000":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral3) || pAudiogram.contralateral3 == "Abs")
                        {
                            pAudiogram.contralateral3 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral3))
                        {
                            pAudiogram.contralateral3 = "Abs";
                        }
                    }
                    break;
                case "4000":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral4) || pAudiogram.contralateral4 == "Abs")
                        {
                            pAudiogram.contralateral4 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.contralateral4))
                        {
                            pAudiogram.contralateral4 = "Abs";
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Decay is mapped only at 500 and 1000 Hz. The first test that yields a non-empty value
        /// wins: 'Neg' for result '0', 'Pos' for any other non-empty result.
        /// </summary>
        public static void buildImpedanceCARDecayPoints(AudiogramProfVO pAudiogram, ReflexTest_Type pReflexTest)
        {
            switch (pReflexTest.ImpedanceMeasurementCondition.Frequency)
            {
                case "500":
                    if (String.IsNullOrEmpty(pAudiogram.contralateralDecay1))
                    {
                        pAudiogram.contralateralDecay1 = buildAcousticReflexDecayDataPoint(pReflexTest.ResultOfReflexTest);
                    }
                    break;
                case "1000":
                    if (String.IsNullOrEmpty(pAudiogram.contralateralDecay2))
                    {
                        pAudiogram.contralateralDecay2 = buildAcousticReflexDecayDataPoint(pReflexTest.ResultOfReflexTest);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The ipsilateral twin of buildImpedanceCARPoints, applying the same present and absent
        /// rules to ipsilateral1 to 4.
        /// </summary>
        public static void buildImpedanceIARPoints(AudiogramProfVO pAudiogram, ReflexTest_Type pReflexTest)
        {
            switch (pReflexTest.ImpedanceMeasurementCondition.Frequency)
            {
                case "500":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral1) || pAudiogram.ipsilateral1 == "Abs")
                        {
                            pAudiogram.ipsilateral1 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral1))
                        {
                            pAudiogram.ipsilateral1 = "Abs";
                        }
                    }
                    break;
                case "1000":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral2) || pAudiogram.ipsilateral2 == "Abs")
                        {
                            pAudiogram.ipsilateral2 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral2))
                        {
                            pAudiogram.ipsilateral2 = "Abs";
                        }
                    }
                    break;
                case "2000":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral3) || pAudiogram.ipsilateral3 == "Abs")
                        {
                            pAudiogram.ipsilateral3 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral3))
                        {
                            pAudiogram.ipsilateral3 = "Abs";
                        }
                    }
                    break;
                case "4000":
                    if (String.IsNullOrEmpty(pReflexTest.ResultOfReflexTest) || pReflexTest.ResultOfReflexTest == "1")
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral4) || pAudiogram.ipsilateral4 == "Abs")
                        {
                            pAudiogram.ipsilateral4 = buildAcousticReflexDataPoint(pReflexTest.ImpedanceMeasurementCondition.SignalLevel);
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(pAudiogram.ipsilateral4))
                        {
                            pAudiogram.ipsilateral4 = "Abs";
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The ipsilateral twin of buildImpedanceCARDecayPoints, writing ipsilateralDecay1 and
        /// ipsilateralDecay2.
        /// </summary>
        public static void buildImpedanceIARDecayPoints(AudiogramProfVO pAudiogram, ReflexTest_Type pReflexTest)
        {
            switch (pReflexTest.ImpedanceMeasurementCondition.Frequency)
            {
                case "500":
                    if (String.IsNullOrEmpty(pAudiogram.ipsilateralDecay1))
                    {
                        pAudiogram.ipsilateralDecay1 = buildAcousticReflexDecayDataPoint(pReflexTest.ResultOfReflexTest);
                    }
                    break;
                case "1000":
                    if (String.IsNullOrEmpty(pAudiogram.ipsilateralDecay2))
                    {
                        pAudiogram.ipsilateralDecay2 = buildAcousticReflexDecayDataPoint(pReflexTest.ResultOfReflexTest);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps the tympanogram result to its display text. AD and AS gain bracketed suffixes, and
        /// any value not listed yields an empty string.
        /// </summary>
        private static string getTympType(TympanogramResult_Type pTympType)
        {
            string tympType = String.Empty;
            if (pTympType == TympanogramResult_Type.A)
            {
                tympType = "A";
            }
            else if (pTympType == TympanogramResult_Type.AD)
            {
                tympType = "A[d]";
            }
            else if (pTympType == TympanogramResult_Type.AS)
            {
                tympType = "A[s]";
            }
            else if (pTympType == TympanogramResult_Type.B)
            {
                tympType = "B";
            }
            else if (pTympType == TympanogramResult_Type.C)
            {
                tympType = "C";
            }
            else if (pTympType == TympanogramResult_Type.D)
            {
                tympType = "D";
            }
            else if (pTympType == TympanogramResult_Type.E)
            {
                tympType = "E";
            }

            return tympType;
        }

        /// <summary>
        /// Normalizes the probe frequency text. Example: '226 hz' becomes '226 HZ', then '226 ',
        /// then '226', and finally '226 Hz'. The caller checks for null first, because ToUpper
        /// would throw on it.
        /// </summary>
        private static string getTympProbeFrequency(string pProbeFrequency)
        {
            return pProbeFrequency.ToUpper().Replace("HZ", "").Replace(" ", "") + " Hz";
        }

        /// <summary>
        /// Parses the text as a decimal, divides it by pMultiplier unless it is zero, and formats
        /// the result. Example: '250' with 100 and pAlwaysShowDecimal gives 2.5 as '2.5', and '300'
        /// gives '3.0'; with the flag off, '300' gives '3'. Empty, null or unparsable input returns
        /// an empty string.
        /// </summary>
        private static string getTympValue(string pValue, int pMultiplier, bool pAlwaysShowDecimal)
        {
            string tympValue = string.Empty;

            if (!String.IsNullOrEmpty(pValue))
            {
                // Any exception, whether from format, overflow or division, is swallowed and gives
                // an empty string.
                try
                {
                    // Convert.ToDecimal parses with the current culture, so the decimal separator
                    // in the source text must match that culture.
                    Decimal number = Convert.ToDecimal(pValue);

                    if (number != 0)
                    {
                        number = number / pMultiplier;
                    }
                    if (pAlwaysShowDecimal)
                    {
                        tympValue = number.ToString("0.0#");
                    }
                    else
                    {
                        tympValue = number.ToString("0.##");
                    }
                }
                catch (Exception) { tympValue = string.Empty; }
            }

            return tympValue;
        }

        /// <summary>
        /// Empty input stays empty, so the caller's empty-slot check lets a later test fill the
        /// slot. '0' gives 'Neg' and anything else gives 'Pos'.
        /// </summary>
        private static string buildAcousticReflexDecayDataPoint(string pValue)
        {
            string reflexValue = string.Empty;

            if (!String.IsNullOrEmpty(pValue))
            {
                if (pValue == "0")
                {
                    reflexValue = "Neg";
                }
                else
                {
                    reflexValue = "Pos";
                }
            }

            return reflexValue;
        }

        /// <summary>
        /// Returns the level as a decimal for the ear profile. SELVEREN_THRESHOLD_NO_VALUE is the
        /// marker the service reads as "no value".
        /// </summary>
        private static decimal buildDataPoint(decimal pIntensity)
        {

            Decimal dataIntensity = SELVEREN_THRESHOLD_NO_VALUE;
            // Both bounds are inclusive: 1200 passes, while 1200.5 and -1300 become the marker.
            if (pIntensity >= -1200 && pIntensity <= 1200)
            {
                dataIntensity = pIntensity;
            }
            return dataIntensity;
        }

        /// <summary>
        /// Returns the level as an integer string, or an empty string when it is outside
        /// -1200..1200. Convert.ToInt32 rounds halves to the even integer, so 42.5 gives '42' and
        /// 43.5 gives '44'.
        /// </summary>
        private static String buildSpeechDataPoint(decimal pIntensity)
        {
            String dataIntensity = String.Empty;
            if (buildDataPoint(pIntensity) != SELVEREN_THRESHOLD_NO_VALUE)
            {
                dataIntensity = Convert.ToInt32(pIntensity).ToString();
            }
            return dataIntensity;
        }

        /// <summary>
        /// Does the same conversion as buildSpeechDataPoint, for reflex levels. An empty result
        /// leaves a reflex slot open for a later test.
        /// </summary>
        private static String buildAcousticReflexDataPoint(decimal pIntensity)
        {
            String dataIntensity = String.Empty;
            if (buildDataPoint(pIntensity) != SELVEREN_THRESHOLD_NO_VALUE)
            {
                dataIntensity = Convert.ToInt32(pIntensity).ToString();
            }
            return dataIntensity;
        }

        /// <summary>
        /// Masking counts only when the level is flagged as specified and a masking frequency is
        /// given. Otherwise the mask field gets SELVEREN_THRESHOLD_NO_VALUE, which also overwrites
        /// a mask stored by an earlier entry at that frequency. A given level is stored without the
        /// range check that buildDataPoint applies.
        /// </summary>
        private static decimal getDataPointMaskLevel(TonePoints_Type pDataPoint)
        {
            decimal maskIntensity = SELVEREN_THRESHOLD_NO_VALUE;
            if (pDataPoint.MaskingLevelSpecified && !string.IsNullOrEmpty(pDataPoint.MaskingFrequency))
            {
                maskIntensity = pDataPoint.MaskingLevel;
            }
            return maskIntensity;
        }

        /// <summary>
        /// Every status other than the two untested ones is accepted, NoResponse included.
        /// </summary>
        private static bool isDataPointValid(TonePoints_Type pDataPoint)
        {
            return pDataPoint.TonePointStatus != PointStatus_Type.CouldNotTest && pDataPoint.TonePointStatus != PointStatus_Type.DidNotTest;
        }

        /// <summary>
        /// Feeds the NR flags. NoResponse points keep their level, because isDataPointValid accepts
        /// them.
        /// </summary>
        private static bool isDataPointNR(TonePoints_Type pDataPoint)
        {
            return pDataPoint.TonePointStatus == PointStatus_Type.NoResponse;
        }
    }
}
