/*
 * Converts a practice system visit into Noah actions. Both ear profiles and the visit-level speech
 * fields go into an AudiogramLists collector, which becomes one HIMSAAudiometricStandard, is
 * serialized and is wrapped in an Action. Each ear profile separately becomes an
 * AcousticImpedanceCompleteMeasurement action. The builders skip slots and fields with no usable
 * value, so a curve or test appears only when it has data. An empty collector, or an ear with no
 * tympanogram or reflex data, yields a null action. The only shared state is the read-only
 * frequency tables, and all methods are static.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NordeVia.PatientServices;
using Module.Classes.Utils;
using Module.Classes.ValueHolders;
using Module.Classes.ValueHolders.Audiogram;
using Module.Classes.ValueHolders.Impedance;
using SignalOutput_Type = Module.Classes.ValueHolders.Audiogram.SignalOutput_Type;
using Action = Himsa.Noah.Modules.Action;

namespace Module.Classes.TransferObjects
{
    /// <summary>
    /// The import direction of AudiogramConverter: a practice system visit becomes the Noah
    /// actions of one action group, an audiogram and a left and right impedance measurement, each
    /// as HIMSA XML (data format 500). Every value AudiogramConverter reads from a HIMSA action is
    /// written where it reads it, so an imported visit exports to the same values.
    /// </summary>
    public class VisitConverter
    {
        /// <summary>
        /// buildAction passes this as the data format of every action built here.
        /// </summary>
        public const Int32 HIMSA_XML_DATA_FORMAT = 500;

        /// <summary>
        /// The frequencies (Hz) of the numbered ear profile slots 1, 2, 2_5, 3, 3_5, 4, 5, 6, 7, 8.
        /// </summary>
        private static readonly string[] FREQUENCIES = { "250", "500", "750", "1000", "1500", "2000", "3000", "4000", "6000", "8000" };

        /// <summary>
        /// The reflex slots 1 to 4 and the decay slots 1 and 2.
        /// </summary>
        private static readonly string[] REFLEX_FREQUENCIES = { "500", "1000", "2000", "4000" };

        /// <summary>
        /// audiogram is null when the visit holds no audiometric value, and then nothing is worth
        /// importing. actions holds the audiogram and the left and right impedance actions, null
        /// where the visit has no such data. Each description carries the visit date as
        /// "[Visit Date: ...]", which AudiogramConverter.buildCreateDate reads back.
        /// </summary>
        public static ActionGroupVO convertVisitToAction(VisitVO pVisit, AudiometerVO pAudiometer)
        {
            ActionGroupVO group = new ActionGroupVO();
            // The leading space lets the suffix be appended straight to each label, giving for
            // example "Audiogram [Visit Date: ...]" in the user's date format.
            string visitDate = " [Visit Date: " + DateHelper.convertToUserDateFormat(pVisit.visitDtm) + "]";
            HIMSAAudiometricStandard audiogram = buildAudiogram(pVisit, pAudiometer);
            Action audiogramAction = null;
            if (audiogram != null)
            {
                // Every action uses the visit time as its action group date, so the three actions
                // of one visit share it.
                audiogramAction = buildAction(AudiogramConverter.AUDIOGRAM_DATA_TYPE, XmlHelper.serializeAudiogram(audiogram), "Audiogram" + visitDate, pVisit.visitDtm);
                group.audiogram = new ActionVO(audiogramAction);
            }
            else
            {
                group.audiogram = null;
            }
            // Each impedance action is null when its ear profile is missing or holds no
            // tympanogram or reflex data.
            Action leftAction = buildImpedanceAction(pVisit, pVisit.leftAudiogramProf, AudiogramConverter.TYMPANOMETRY_DATA_TYPE_LEFT, "Impedance Left" + visitDate);
            Action rightAction = buildImpedanceAction(pVisit, pVisit.rightAudiogramProf, AudiogramConverter.TYMPANOMETRY_DATA_TYPE_RIGHT, "Impedance Right" + visitDate);
            // The ActionVO wrappers are created even around a null action.
            group.leftImpedance = new ActionVO(leftAction);
            group.rightImpedance = new ActionVO(rightAction);
            group.description = "Audiogram" + visitDate;
            // The list always gets three entries in the order audiogram, left, right, and any of
            // them may be null.
            group.actions.Add(audiogramAction);
            group.actions.Add(leftAction);
            group.actions.Add(rightAction);
            return group;
        }

        /// <summary>
        /// The XML text is stored as its UTF-8 bytes in the action's payload.
        /// </summary>
        private static Action buildAction(short pDataType, string pXml, string pDescription, DateTime pActionGroup)
        {
            return new Action(pDataType, HIMSA_XML_DATA_FORMAT, pDescription, pActionGroup, Encoding.UTF8.GetBytes(pXml));
        }

        #region Audiogram

        private static HIMSAAudiometricStandard buildAudiogram(VisitVO pVisit, AudiometerVO pAudiometer)
        {
            // The order of the calls below sets the order of the entries in each serialized array:
            // left ear, then right ear, then the visit-level results.
            AudiogramLists lists = new AudiogramLists();
            AudiogramProfVO left = pVisit.leftAudiogramProf;
            AudiogramProfVO right = pVisit.rightAudiogramProf;
            // Without a left profile, binaural bone conduction and the binaural free-field word
            // recognition results are not written, even when a right profile exists.
            if (left != null)
            {
                addEar(lists, left, SignalOutput_Type.AirConductorLeft, SignalOutput_Type.BoneConductorLeft, SignalOutput_Type.FreeFieldLeft, SignalOutput_Type.AirConductorRight, pAudiometer);
                // Binaural bone conduction and binaural or both-ear sound field results stand in
                // both profiles (or the left one alone); they are read from the left one.
                addToneCurve(lists.tones, SignalOutput_Type.BoneConductorBinaural, HearingInstrumentCondition_Type.UnAided, buildTonePoints(
                    new decimal[] { left.binauralbc1, left.binauralbc2, left.binauralbc2_5, left.binauralbc3, left.binauralbc3_5, left.binauralbc4, left.binauralbc5, left.binauralbc6, left.binauralbc7, left.binauralbc8 }, null,
                    new bool[] { left.binauralbc1nr, left.binauralbc2nr, left.binauralbc2_5nr, left.binauralbc3nr, left.binauralbc3_5nr, left.binauralbc4nr, left.binauralbc5nr, left.binauralbc6nr, left.binauralbc7nr, left.binauralbc8nr },
                    pAudiometer.bcMaxLevel), SignalOutput_Type.NoSignalOutput);
                // Slots 3 and 4 of the left profile are unaided and aided binaural sound field
                // word recognition. Neither has a masking field.
                addSpeechDiscrimination(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.UnAided, left.stimulus3, left.percent3, null, SignalOutput_Type.NoSignalOutput);
                addSpeechDiscrimination(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.Aided, left.stimulus4, left.percent4, null, SignalOutput_Type.NoSignalOutput);
            }
            if (right != null)
            {
                // For the right ear, masking is credited to the left air conductor.
                addEar(lists, right, SignalOutput_Type.AirConductorRight, SignalOutput_Type.BoneConductorRight, SignalOutput_Type.FreeFieldRight, SignalOutput_Type.AirConductorLeft, pAudiometer);
            }

            // Visit level speech results: binaural under headphones and in the sound field.
            addSpeechReception(lists, SignalOutput_Type.AirConductorBinaural, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SRT, pVisit.speechAudiometrySRT, null, SignalOutput_Type.NoSignalOutput);
            // The visit-level fields carry no masking, so these tests always have NoSignalOutput
            // as their masking output.
            addSpeechReception(lists, SignalOutput_Type.AirConductorBinaural, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SAT, pVisit.speechAudiometrySAT, null, SignalOutput_Type.NoSignalOutput);
            addSpeechLevels(lists, SignalOutput_Type.AirConductorBinaural, HearingInstrumentCondition_Type.UnAided, pVisit.speechAudiometryMCL, pVisit.speechAudiometryUCL);
            addSpeechReception(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SRT, pVisit.soundFieldSRT, null, SignalOutput_Type.NoSignalOutput);
            addSpeechReception(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SAT, pVisit.soundFieldSAT, null, SignalOutput_Type.NoSignalOutput);
            addSpeechLevels(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.UnAided, pVisit.soundFieldMCL, pVisit.soundFieldUCL);
            addSpeechReception(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.Aided, SpeechThreshold_Type.SRT, pVisit.soundFieldAidedSRT, null, SignalOutput_Type.NoSignalOutput);
            addSpeechReception(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.Aided, SpeechThreshold_Type.SAT, pVisit.soundFieldAidedSAT, null, SignalOutput_Type.NoSignalOutput);
            addSpeechLevels(lists, SignalOutput_Type.FreeFieldBinaural, HearingInstrumentCondition_Type.Aided, pVisit.soundFieldAidedMCL, pVisit.soundFieldAidedUCL);
            // A word recognition mask level is kept in the point, but the masking output passed
            // here is NoSignalOutput.
            addSpeechDiscrimination(lists, SignalOutput_Type.AirConductorBinaural, HearingInstrumentCondition_Type.UnAided, pVisit.wordRecognitionStimulus1, pVisit.wordRecognitionPercent1, pVisit.wordRecognitionMask1, SignalOutput_Type.NoSignalOutput);
            addSpeechDiscrimination(lists, SignalOutput_Type.AirConductorBinaural, HearingInstrumentCondition_Type.UnAided, pVisit.wordRecognitionStimulus2, pVisit.wordRecognitionPercent2, pVisit.wordRecognitionMask2, SignalOutput_Type.NoSignalOutput);

            // With no curve or test at all, convertVisitToAction produces no audiogram action.
            if (lists.isEmpty())
            {
                return null;
            }
            HIMSAAudiometricStandard audiogram = new HIMSAAudiometricStandard();
            // ToArray gives an empty array, not null, for a section with no entries.
            audiogram.ToneThresholdAudiogram = lists.tones.ToArray();
            audiogram.MostComfortableLevel = lists.mcl.ToArray();
            audiogram.UncomfortableLevel = lists.ucl.ToArray();
            audiogram.SpeechDiscriminationAudiogram = lists.wordRecognition.ToArray();
            audiogram.SpeechReceptionThresholdAudiogram = lists.speechReception.ToArray();
            audiogram.SpeechMostComfortableLevel = lists.speechMCL.ToArray();
            audiogram.SpeechUncomfortableLevel = lists.speechUCL.ToArray();
            return audiogram;
        }

        /// <summary>
        /// One ear's curves and speech results. Masking goes to the other ear's headphone.
        /// </summary>
        private static void addEar(AudiogramLists pLists, AudiogramProfVO p, SignalOutput_Type pAir, SignalOutput_Type pBone, SignalOutput_Type pFreeField, SignalOutput_Type pOtherAir, AudiometerVO pAudiometer)
        {
            // Each array lists the ten slots in FREQUENCIES order, so index 3 (ac3) is 1000 Hz.
            TonePoints_Type[] air = buildTonePoints(
                new decimal[] { p.ac1, p.ac2, p.ac2_5, p.ac3, p.ac3_5, p.ac4, p.ac5, p.ac6, p.ac7, p.ac8 },
                new decimal[] { p.ac1Masked, p.ac2Masked, p.ac25Masked, p.ac3Masked, p.ac35Masked, p.ac4Masked, p.ac5Masked, p.ac6Masked, p.ac7Masked, p.ac8Masked },
                new bool[] { p.isAC1NR, p.isAC2NR, p.isAC25NR, p.isAC3NR, p.isAC35NR, p.isAC4NR, p.isAC5NR, p.isAC6NR, p.isAC7NR, p.isAC8NR },
                pAudiometer.acMaxLevel);
            // If any air point carries a masking level, the whole curve names the other ear's air
            // conductor as masking output. For example, left air masked at 1000 Hz gives
            // AirConductorRight.
            addToneCurve(pLists.tones, pAir, HearingInstrumentCondition_Type.UnAided, air, isMasked(air) ? pOtherAir : SignalOutput_Type.NoSignalOutput);
            TonePoints_Type[] bone = buildTonePoints(
                new decimal[] { p.bc1, p.bc2, p.bc2_5, p.bc3, p.bc3_5, p.bc4, p.bc5, p.bc6, p.bc7, p.bc8 },
                new decimal[] { p.bc1Masked, p.bc2Masked, p.bc25Masked, p.bc3Masked, p.bc35Masked, p.bc4Masked, p.bc5Masked, p.bc6Masked, p.bc7Masked, p.bc8Masked },
                new bool[] { p.isBC1NR, p.isBC2NR, p.isBC25NR, p.isBC3NR, p.isBC35NR, p.isBC4NR, p.isBC5NR, p.isBC6NR, p.isBC7NR, p.isBC8NR },
                pAudiometer.bcMaxLevel);
            // Bone conduction masking is also credited to the other ear's headphone, not to a bone
            // conductor.
            addToneCurve(pLists.tones, pBone, HearingInstrumentCondition_Type.UnAided, bone, isMasked(bone) ? pOtherAir : SignalOutput_Type.NoSignalOutput);

            // A binaural sound field result stands in both profiles; it is written once, from the
            // left profile, as binaural.
            bool isRight = pAir == SignalOutput_Type.AirConductorRight;
            // A right profile flagged binaural is skipped, and a flagged left profile writes
            // FreeFieldBinaural instead of FreeFieldLeft. If the right profile is flagged but the
            // left is missing, that curve is not written.
            if (!(p.binauralSFU && isRight))
            {
                addToneCurve(pLists.tones, p.binauralSFU ? SignalOutput_Type.FreeFieldBinaural : pFreeField, HearingInstrumentCondition_Type.UnAided, buildTonePoints(
                    new decimal[] { p.sfu1, p.sfu2, p.sfu2_5, p.sfu3, p.sfu3_5, p.sfu4, p.sfu5, p.sfu6, p.sfu7, p.sfu8 }, null,
                    new bool[] { p.sfu1NR, p.sfu2NR, p.sfu25NR, p.sfu3NR, p.sfu35NR, p.sfu4NR, p.sfu5NR, p.sfu6NR, p.sfu7NR, p.sfu8NR },
                    pAudiometer.acMaxLevel), SignalOutput_Type.NoSignalOutput);
            }
            // The aided sound field follows the same binaural rule, with its own flag.
            if (!(p.binauralSFA && isRight))
            {
                addToneCurve(pLists.tones, p.binauralSFA ? SignalOutput_Type.FreeFieldBinaural : pFreeField, HearingInstrumentCondition_Type.Aided, buildTonePoints(
                    new decimal[] { p.sfa1, p.sfa2, p.sfa2_5, p.sfa3, p.sfa3_5, p.sfa4, p.sfa5, p.sfa6, p.sfa7, p.sfa8 }, null,
                    new bool[] { p.sfa1NR, p.sfa2NR, p.sfa25NR, p.sfa3NR, p.sfa35NR, p.sfa4NR, p.sfa5NR, p.sfa6NR, p.sfa7NR, p.sfa8NR },
                    pAudiometer.acMaxLevel), SignalOutput_Type.NoSignalOutput);
            }

            // MCL and UCL tone slots have no masking and no no-response flags, so only slots
            // holding a level produce points. The maximum level of 0 is then never used.
            TonePoints_Type[] mcl = buildTonePoints(new decimal[] { p.mcl1, p.mcl2, p.mcl2_5, p.mcl3, p.mcl3_5, p.mcl4, p.mcl5, p.mcl6, p.mcl7, p.mcl8 }, null, null, 0);
            if (mcl.Length > 0)
            {
                HIMSAAudiometricStandardMostComfortableLevel curve = new HIMSAAudiometricStandardMostComfortableLevel();
                // Like every non-speech curve in this file, the conditions carry SRT as the speech
                // threshold type.
                curve.AudMeasurementConditions = buildConditions(pAir, SignalOutput_Type.NoSignalOutput, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SRT);
                curve.TonePoints = mcl;
                pLists.mcl.Add(curve);
            }
            TonePoints_Type[] ucl = buildTonePoints(new decimal[] { p.ucl1, p.ucl2, p.ucl2_5, p.ucl3, p.ucl3_5, p.ucl4, p.ucl5, p.ucl6, p.ucl7, p.ucl8 }, null, null, 0);
            if (ucl.Length > 0)
            {
                HIMSAAudiometricStandardUncomfortableLevel curve = new HIMSAAudiometricStandardUncomfortableLevel();
                curve.AudMeasurementConditions = buildConditions(pAir, SignalOutput_Type.NoSignalOutput, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SRT);
                curve.TonePoints = ucl;
                pLists.ucl.Add(curve);
            }

            // Only the SRT takes the profile's masking field; the SAT is always unmasked.
            addSpeechReception(pLists, pAir, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SRT, p.srt, p.masking, pOtherAir);
            addSpeechReception(pLists, pAir, HearingInstrumentCondition_Type.UnAided, SpeechThreshold_Type.SAT, p.sat, null, pOtherAir);
            addSpeechDiscrimination(pLists, pAir, HearingInstrumentCondition_Type.UnAided, p.stimulus1, p.percent1, p.mask1, pOtherAir);
            addSpeechDiscrimination(pLists, pAir, HearingInstrumentCondition_Type.UnAided, p.stimulus2, p.percent2, p.mask2, pOtherAir);
            // These are the profile's speech MCL and UCL text fields, apart from the tone slots
            // mcl1 to ucl8 above.
            addSpeechLevels(pLists, pAir, HearingInstrumentCondition_Type.UnAided, p.mcl, p.ucl);
        }

        /// <summary>
        /// The measured points of one curve. A slot with no value is left out unless it is a no
        /// response, which is recorded at the level given or else at the audiometer's maximum.
        /// A masking level is kept when it is a level (not the "no value" or "masked" markers).
        /// </summary>
        private static TonePoints_Type[] buildTonePoints(decimal[] pLevels, decimal[] pMasking, bool[] pNoResponse, decimal pMaxLevel)
        {
            List<TonePoints_Type> points = new List<TonePoints_Type>();
            // Every level array, and any masking or no-response array, needs at least
            // FREQUENCIES.Length (ten) entries; every caller passes ten.
            for (int i = 0; i < FREQUENCIES.Length; i++)
            {
                bool noResponse = pNoResponse != null && pNoResponse[i];
                bool hasLevel = pLevels[i] != AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;
                // A slot holding SELVEREN_THRESHOLD_NO_VALUE and not flagged as no response is
                // left out entirely.
                if (!hasLevel && !noResponse)
                {
                    continue;
                }
                TonePoints_Type point = new TonePoints_Type();
                point.StimulusFrequency = FREQUENCIES[i];
                // Suppose ac2 holds NO_VALUE, isAC2NR is true and the maximum is 120. The point is
                // then 500 Hz, level 120, NoResponse. A level that is present is kept even for a
                // no response.
                point.StimulusLevel = hasLevel ? pLevels[i] : pMaxLevel;
                point.TonePointStatus = noResponse ? PointStatus_Type.NoResponse : PointStatus_Type.Heard;
                // The masking value is ignored when it holds either marker value. Only a real
                // level sets MaskingLevelSpecified, which isMasked then tests.
                if (pMasking != null && pMasking[i] != AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE && pMasking[i] != AudiogramConverter.SELVEREN_THRESHOLD_TRUE_VALUE)
                {
                    point.MaskingFrequency = FREQUENCIES[i];
                    point.MaskingLevel = pMasking[i];
                    point.MaskingLevelSpecified = true;
                }
                points.Add(point);
            }
            return points.ToArray();
        }

        private static bool isMasked(TonePoints_Type[] pPoints)
        {
            // A single masked point is enough to make the curve count as masked.
            return Array.Exists(pPoints, p => p.MaskingLevelSpecified);
        }

        private static void addToneCurve(List<HIMSAAudiometricStandardToneThresholdAudiogram> pCurves, SignalOutput_Type pOutput, HearingInstrumentCondition_Type pCondition, TonePoints_Type[] pPoints, SignalOutput_Type pMaskingOutput)
        {
            // An all-empty curve adds nothing, so no curve with zero points is written.
            if (pPoints.Length > 0)
            {
                HIMSAAudiometricStandardToneThresholdAudiogram curve = new HIMSAAudiometricStandardToneThresholdAudiogram();
                curve.AudMeasurementConditions = buildConditions(pOutput, pMaskingOutput, pCondition, SpeechThreshold_Type.SRT);
                curve.TonePoints = pPoints;
                pCurves.Add(curve);
            }
        }

        private static AudMeasurementConditions_Type buildConditions(SignalOutput_Type pOutput, SignalOutput_Type pMaskingOutput, HearingInstrumentCondition_Type pCondition, SpeechThreshold_Type pSpeechType)
        {
            AudMeasurementConditions_Type conditions = new AudMeasurementConditions_Type();
            conditions.StimulusSignalOutput = pOutput;
            conditions.MaskingSignalOutput = pMaskingOutput;
            conditions.HearingInstrument_1_Condition = pCondition;
            conditions.SpeechThresholdType = pSpeechType;
            return conditions;
        }

        /// <summary>
        /// A speech result from the profile's text fields; null when the level is empty or no
        /// number.
        /// </summary>
        private static SpeechScorePoint_Type buildSpeechPoint(string pStimulus, string pPercent, string pMask)
        {
            // Only the stimulus level is required; the percent and mask are optional. For example,
            // stimulus "45", percent "" and mask "30" give level 45, no score, and masking 30
            // specified.
            decimal value;
            if (!parseLevel(pStimulus, out value))
            {
                return null;
            }
            SpeechScorePoint_Type point = new SpeechScorePoint_Type();
            point.StimulusLevel = value;
            if (parseLevel(pPercent, out value))
            {
                point.ScorePercent = value;
            }
            if (parseLevel(pMask, out value))
            {
                point.MaskingLevel = value;
                point.MaskingLevelSpecified = true;
            }
            return point;
        }

        private static bool parseLevel(string pValue, out decimal pLevel)
        {
            // TryParse is skipped for null or empty input, and the out parameter has to be
            // assigned on that path too. A failed parse also leaves 0.
            pLevel = 0;
            // Parsing uses the current culture with NumberStyles.Number, which allows surrounding
            // whitespace, a sign, thousands separators and a decimal point. So "12,5" reads as
            // 12.5 under a comma-decimal culture, while text such as "Abs" fails.
            return !String.IsNullOrEmpty(pValue) && Decimal.TryParse(pValue.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out pLevel);
        }

        private static void addSpeechReception(AudiogramLists pLists, SignalOutput_Type pOutput, HearingInstrumentCondition_Type pCondition, SpeechThreshold_Type pType, string pLevel, string pMask, SignalOutput_Type pMaskingOutput)
        {
            SpeechScorePoint_Type point = buildSpeechPoint(pLevel, null, pMask);
            if (point != null)
            {
                HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram test = new HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram();
                // The masking output is named only when the mask parsed; otherwise it is
                // NoSignalOutput.
                test.AudMeasurementConditions = buildConditions(pOutput, point.MaskingLevelSpecified ? pMaskingOutput : SignalOutput_Type.NoSignalOutput, pCondition, pType);
                // Each test holds exactly one point.
                test.SpeechReceptionPoints = new SpeechScorePoint_Type[] { point };
                pLists.speechReception.Add(test);
            }
        }

        private static void addSpeechDiscrimination(AudiogramLists pLists, SignalOutput_Type pOutput, HearingInstrumentCondition_Type pCondition, string pLevel, string pPercent, string pMask, SignalOutput_Type pMaskingOutput)
        {
            SpeechScorePoint_Type point = buildSpeechPoint(pLevel, pPercent, pMask);
            if (point != null)
            {
                HIMSAAudiometricStandardSpeechDiscriminationAudiogram test = new HIMSAAudiometricStandardSpeechDiscriminationAudiogram();
                // Discrimination tests also carry SRT as their speech threshold type.
                test.AudMeasurementConditions = buildConditions(pOutput, point.MaskingLevelSpecified ? pMaskingOutput : SignalOutput_Type.NoSignalOutput, pCondition, SpeechThreshold_Type.SRT);
                test.SpeechDiscriminationPoints = new SpeechScorePoint_Type[] { point };
                pLists.wordRecognition.Add(test);
            }
        }

        /// <summary>
        /// Speech most comfortable and uncomfortable levels.
        /// </summary>
        private static void addSpeechLevels(AudiogramLists pLists, SignalOutput_Type pOutput, HearingInstrumentCondition_Type pCondition, string pMCL, string pUCL)
        {
            // MCL and UCL are parsed independently, so either one can be written without the
            // other.
            SpeechScorePoint_Type point = buildSpeechPoint(pMCL, null, null);
            if (point != null)
            {
                HIMSAAudiometricStandardSpeechMostComfortableLevel level = new HIMSAAudiometricStandardSpeechMostComfortableLevel();
                level.AudMeasurementConditions = buildConditions(pOutput, SignalOutput_Type.NoSignalOutput, pCondition, SpeechThreshold_Type.SRT);
                level.SpeechMostComfortablePoint = point;
                pLists.speechMCL.Add(level);
            }
            point = buildSpeechPoint(pUCL, null, null);
            if (point != null)
            {
                HIMSAAudiometricStandardSpeechUncomfortableLevel level = new HIMSAAudiometricStandardSpeechUncomfortableLevel();
                level.AudMeasurementConditions = buildConditions(pOutput, SignalOutput_Type.NoSignalOutput, pCondition, SpeechThreshold_Type.SRT);
                level.SpeechUncomfortablePoint = point;
                pLists.speechUCL.Add(level);
            }
        }

        /// <summary>
        /// One list per HIMSA audiogram section, filled in call order and turned into arrays by
        /// buildAudiogram.
        /// </summary>
        private class AudiogramLists
        {
            public List<HIMSAAudiometricStandardToneThresholdAudiogram> tones = new List<HIMSAAudiometricStandardToneThresholdAudiogram>();
            public List<HIMSAAudiometricStandardMostComfortableLevel> mcl = new List<HIMSAAudiometricStandardMostComfortableLevel>();
            public List<HIMSAAudiometricStandardUncomfortableLevel> ucl = new List<HIMSAAudiometricStandardUncomfortableLevel>();
            public List<HIMSAAudiometricStandardSpeechDiscriminationAudiogram> wordRecognition = new List<HIMSAAudiometricStandardSpeechDiscriminationAudiogram>();
            public List<HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram> speechReception = new List<HIMSAAudiometricStandardSpeechReceptionThresholdAudiogram>();
            public List<HIMSAAudiometricStandardSpeechMostComfortableLevel> speechMCL = new List<HIMSAAudiometricStandardSpeechMostComfortableLevel>();
            public List<HIMSAAudiometricStandardSpeechUncomfortableLevel> speechUCL = new List<HIMSAAudiometricStandardSpeechUncomfortableLevel>();

            public bool isEmpty()
            {
                // The sum is zero only when every section is empty.
                return tones.Count + mcl.Count + ucl.Count + wordRecognition.Count + speechReception.Count + speechMCL.Count + speechUCL.Count == 0;
            }
        }

        #endregion

        #region Impedance

        /// <summary>
        /// One ear's tympanogram and acoustic reflexes; null when the profile holds none.
        /// </summary>
        private static Action buildImpedanceAction(VisitVO pVisit, AudiogramProfVO pProfile, short pDataType, string pDescription)
        {
            // A missing profile gives no impedance action for that ear.
            if (pProfile == null)
            {
                return null;
            }
            AcousticImpedanceCompleteMeasurement impedance = new AcousticImpedanceCompleteMeasurement();
            // The probe tone is a visit field, so both ears get the same one.
            TympanogramTest_Type tympanogram = buildTympanogram(pVisit.probeTone, pProfile);
            if (tympanogram != null)
            {
                impedance.TympanogramTest = new TympanogramTest_Type[] { tympanogram };
            }
            List<ReflexTest_Type> reflexes = new List<ReflexTest_Type>();
            // These arrays are index-aligned with REFLEX_FREQUENCIES: slot 1 is 500 Hz and slot 4
            // is 4000 Hz.
            string[] contralateral = { pProfile.contralateral1, pProfile.contralateral2, pProfile.contralateral3, pProfile.contralateral4 };
            string[] ipsilateral = { pProfile.ipsilateral1, pProfile.ipsilateral2, pProfile.ipsilateral3, pProfile.ipsilateral4 };
            string[] contralateralDecay = { pProfile.contralateralDecay1, pProfile.contralateralDecay2 };
            string[] ipsilateralDecay = { pProfile.ipsilateralDecay1, pProfile.ipsilateralDecay2 };
            // For each frequency, the contralateral reflex is added before the ipsilateral one.
            for (int i = 0; i < REFLEX_FREQUENCIES.Length; i++)
            {
                addReflex(reflexes, Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Contralateral, REFLEX_FREQUENCIES[i], contralateral[i]);
                addReflex(reflexes, Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Ipsilateral, REFLEX_FREQUENCIES[i], ipsilateral[i]);
            }
            // The two decay slots take the first two reflex frequencies, 500 and 1000 Hz.
            for (int i = 0; i < contralateralDecay.Length; i++)
            {
                addReflexDecay(reflexes, Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Contralateral, REFLEX_FREQUENCIES[i], contralateralDecay[i]);
                addReflexDecay(reflexes, Module.Classes.ValueHolders.Impedance.SignalOutput_Type.Ipsilateral, REFLEX_FREQUENCIES[i], ipsilateralDecay[i]);
            }
            // With no tympanogram and no reflex, the ear yields no action.
            if (tympanogram == null && reflexes.Count == 0)
            {
                return null;
            }
            // ReflexTest stays unset when there are no reflexes, rather than being an empty array.
            if (reflexes.Count > 0)
            {
                impedance.ReflexTest = reflexes.ToArray();
            }
            return buildAction(pDataType, XmlHelper.serializeImpedance(impedance), pDescription, pVisit.visitDtm);
        }

        /// <summary>
        /// Compliance and ear canal volume (ml) are written in hundredths, as AudiogramConverter
        /// divides them by TYMPANOMETRY_DATA_FORMAT_VERSION; the gradient in daPa as it is.
        /// </summary>
        private static TympanogramTest_Type buildTympanogram(string pProbeTone, AudiogramProfVO pProfile)
        {
            TympanogramTest_Type test = new TympanogramTest_Type();
            // This becomes true when a type or a pressure is found. The numeric fields count on
            // their own in the check below.
            bool measured = false;
            TympanogramResult_Type result;
            // "A[d]" and "A[s]" are the types AD and AS.
            if (!String.IsNullOrEmpty(pProfile.tympanometryType)
                && Enum.TryParse(pProfile.tympanometryType.Replace("[", "").Replace("]", "").ToUpper(), out result))
            {
                test.Result = result;
                test.ResultSpecified = true;
                measured = true;
            }
            // The pressure is copied as text, without parsing.
            if (!String.IsNullOrEmpty(pProfile.pressure))
            {
                test.Pressure = pProfile.pressure;
                measured = true;
            }
            test.MaximumCompliance = buildCompliance(pProfile.compliance);
            test.CanalVolume = buildCompliance(pProfile.ecv);
            decimal gradient;
            // The gradient is kept only when it parses, and it is written back with the current
            // culture's format.
            if (parseLevel(pProfile.gradient, out gradient))
            {
                test.Gradient = new Gradient_Type();
                test.Gradient.GradientUnit = Unit_Type.DekaPascal;
                test.Gradient.GradientValue = new ComplianceValue_Type();
                test.Gradient.GradientValue.ArgumentCompliance1 = gradient.ToString(CultureInfo.CurrentCulture);
            }
            // A non-null curve returned by deserializeImpedanceComplianceCurve counts as
            // tympanogram data.
            test.ComplianceCurve = XmlHelper.deserializeImpedanceComplianceCurve(pProfile.complianceCurve);
            // If no field produced a value, the ear has no tympanogram.
            if (!(measured || test.MaximumCompliance != null || test.CanalVolume != null || test.Gradient != null || test.ComplianceCurve != null))
            {
                return null;
            }
            // The probe tone is attached only to a tympanogram that has data of its own.
            if (!String.IsNullOrEmpty(pProbeTone))
            {
                test.MeasurementCondition = new TympanogramMeasurementCondition_Type();
                test.MeasurementCondition.ProbeFrequency = pProbeTone;
            }
            return test;
        }

        private static Compliance_Type buildCompliance(string pValue)
        {
            decimal value;
            // Text that does not parse leaves the compliance out, as null.
            if (!parseLevel(pValue, out value))
            {
                return null;
            }
            Compliance_Type compliance = new Compliance_Type();
            compliance.ComplianceValue = new ComplianceValue_Type();
            // Decimal.Round rounds half to even, so with a factor of 100, "0.85" gives "85" and
            // "0.845" gives "84".
            compliance.ComplianceValue.ArgumentCompliance1 = Decimal.Round(value * AudiogramConverter.TYMPANOMETRY_DATA_FORMAT_VERSION).ToString("0");
            return compliance;
        }

        /// <summary>
        /// A reflex threshold: a level is a present reflex ("1") at that level, "Abs" an absent
        /// one ("0").
        /// </summary>
        private static void addReflex(List<ReflexTest_Type> pReflexes, Module.Classes.ValueHolders.Impedance.SignalOutput_Type pOutput, string pFrequency, string pValue)
        {
            decimal level;
            // A parsed level is a present reflex at that level. Only the exact text "Abs" is an
            // absent reflex at level 0; anything else, including "abs" or an empty value, is
            // dropped.
            if (parseLevel(pValue, out level))
            {
                pReflexes.Add(buildReflex(pOutput, ReflexTestType_Type.Threshold, pFrequency, level, "1"));
            }
            else if (pValue == "Abs")
            {
                pReflexes.Add(buildReflex(pOutput, ReflexTestType_Type.Threshold, pFrequency, 0, "0"));
            }
        }

        /// <summary>
        /// A reflex decay: "Neg" is "0", "Pos" is "1".
        /// </summary>
        private static void addReflexDecay(List<ReflexTest_Type> pReflexes, Module.Classes.ValueHolders.Impedance.SignalOutput_Type pOutput, string pFrequency, string pValue)
        {
            // The comparison is exact and case-sensitive. Decays always carry level 0, and any
            // other text adds no decay.
            if (pValue == "Neg" || pValue == "Pos")
            {
                pReflexes.Add(buildReflex(pOutput, ReflexTestType_Type.Decay, pFrequency, 0, pValue == "Neg" ? "0" : "1"));
            }
        }

        private static ReflexTest_Type buildReflex(Module.Classes.ValueHolders.Impedance.SignalOutput_Type pOutput, ReflexTestType_Type pType, string pFrequency, decimal pLevel, string pResult)
        {
            // Output, test type, frequency and level form the measurement condition, and pResult
            // is the result text.
            ReflexTest_Type reflex = new ReflexTest_Type();
            reflex.ImpedanceMeasurementCondition = new ReflexMeasurementCondition_Type();
            reflex.ImpedanceMeasurementCondition.SignalOutput = pOutput;
            reflex.ImpedanceMeasurementCondition.TestType = pType;
            reflex.ImpedanceMeasurementCondition.Frequency = pFrequency;
            reflex.ImpedanceMeasurementCondition.SignalLevel = pLevel;
            reflex.ResultOfReflexTest = pResult;
            return reflex;
        }

        #endregion
    }
}
