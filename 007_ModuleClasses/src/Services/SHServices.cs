/*
 * Connects the local audiogram model to a remote patient web service: it searches patients and
 * turns each returned audiogram into a visit with left and right ear profiles, lists clinicians
 * and clinics, and sends a recorded visit back as an update. Every call builds fresh connection
 * parameters from the user setup's web service URL, so no state is kept between calls. Incoming
 * data flows through getPatients, buildPatient and buildVisits, then, for each frequency, through
 * getAudiogramPoint and the small parsers getThresholdValue, getDataPointMaskLevel, getBoolean and
 * getString, which map empty service text to sentinel values or empty strings. Outgoing data goes
 * through exportVisit, which relies on AudiogramConverter to build the visit.
 */
using System;
using System.Collections.Generic;
using NordeVia;
using NordeVia.PatientServices;
using Module.Classes.Utils;
using Module.Classes.ValueHolders;
using MineTec;
using MineTec.Clinicians;
using MineTec.Clinics;
using MineTec.Patients;

namespace Module.Classes.Services
{
    public class SHServices
    {
        /// <summary>
        /// Checks that the web service answers by running a patient search with fixed dummy
        /// criteria and discarding the result. There is no try/catch here, so success means no
        /// exception, and any failure from the search reaches the caller.
        /// </summary>
        public static void testConnection(UserSetupVO pUserSetup)
        {
            // The last argument is false here but true in getPatients; apart from the criteria,
            // that flag is the only difference between the two searches.
            IxmeTiaDataService.executePatientSearch(buildConnectionParams(pUserSetup), "11221112121", "Test", "User", string.Empty, false);
        }

        /// <summary>
        /// Only the server URL is copied from the setup, and a new parameter object is built for
        /// every request, so a changed setup takes effect on the next call. A null pUserSetup or
        /// ixmeTiaUserSetup throws here.
        /// </summary>
        private static IxmeTiaWsParams buildConnectionParams(UserSetupVO pUserSetup)
        {
            return new IxmeTiaWsParams { serverURL = pUserSetup.ixmeTiaUserSetup.webServiceURL };
        }

        /// <summary>
        /// Searches by number, first name, last name and birth date taken from pPatientCriteria and
        /// returns one PatientVO per match, each with its visits filled in.
        /// </summary>
        public static List<NordeVia.PatientServices.PatientVO> getPatients(UserSetupVO pUserSetup, NordeVia.PatientServices.PatientVO pPatientCriteria)
        {
            List<NordeVia.PatientServices.PatientVO> patientListVO = new List<NordeVia.PatientServices.PatientVO>();
            // Criteria fields are passed through as given, so null or empty members are left to
            // the service to interpret.
            MineTec.Patients.PatientInformation patientInfo = IxmeTiaDataService.executePatientSearch(buildConnectionParams(pUserSetup), pPatientCriteria.patientNbr, pPatientCriteria.firstName, pPatientCriteria.lastName, pPatientCriteria.birthdate, true);

            // Guarding both the result and its Items keeps the method from throwing when the
            // search comes back empty in either form; the caller then gets an empty list rather
            // than null.
            if ( (patientInfo != null) && (patientInfo.Items != null) )
            {
                foreach(PatientInformationPatientVO patientItem in patientInfo.Items)
                {
                    // Identity fields and visits are built separately; the visits come from the
                    // audiogram array on the same service item.
                    NordeVia.PatientServices.PatientVO patientVO = buildPatient(patientItem);
                    patientVO.visits = buildVisits(patientItem);
                    patientListVO.Add(patientVO);
                }
            }

            return patientListVO;
        }

        /// <summary>
        /// Copies only the five identity fields; every other PatientVO member, visits included, is
        /// left at its default for the caller to fill.
        /// </summary>
        private static NordeVia.PatientServices.PatientVO buildPatient(PatientInformationPatientVO pPatient)
        {
            NordeVia.PatientServices.PatientVO patientVO = new NordeVia.PatientServices.PatientVO
            {
                patientNbr = pPatient.PatientNbr,
                firstName = pPatient.FirstName,
                middleName = pPatient.MiddleName,
                lastName = pPatient.LastName,
                birthdate = pPatient.DateOfBirth
            };

            return patientVO;
        }

        /// <summary>
        /// Turns each audiogram on the patient into one VisitVO, keeping the service order. A null
        /// or empty audiogram array gives an empty array, so callers never get null.
        /// </summary>
        private static VisitVO[] buildVisits(PatientInformationPatientVO pPatient)
        {
            VisitVO[] visitListVO = null;
            // Write index into visitListVO; it ends equal to the array length because exactly one
            // visit is stored per audiogram.
            var counter = 0;
            
            if ((pPatient.AudiogramVO != null) && (pPatient.AudiogramVO.Length > 0))
            {
                // Sized from the same array the loop walks, so every slot is filled exactly once.
                visitListVO = new VisitVO[pPatient.AudiogramVO.Length];

                foreach(PatientInformationPatientVOAudiogramVO audiogramItem in pPatient.AudiogramVO)
                {
                    var visitVO = new VisitVO();
                    // The audiogram number becomes the visit id through Convert.ToInt32; a value
                    // that does not convert, or is outside Int32 range, throws and aborts the
                    // whole patient list.
                    visitVO.id = Convert.ToInt32(audiogramItem.AudiogramNbr);
                    // The service date first goes through DateHelper.convertToUserDateFormat and
                    // is then parsed by Convert.ToDateTime, which reads strings in the current
                    // culture, so the two steps have to agree on the format.
                    var userDate = DateHelper.convertToUserDateFormat(audiogramItem.AudiogramDate);
                    visitVO.visitDtm = Convert.ToDateTime(userDate);
                    // Clinic and clinician arrive as plain text: the clinic goes into description
                    // and the clinician into firstName, the same fields exportVisit fills when
                    // sending.
                    visitVO.clinic = new NordeVia.PatientServices.ClinicVO();
                    visitVO.clinic.description = audiogramItem.Clinic;
                    visitVO.user = new NordeVia.PatientServices.UserVO();
                    visitVO.user.firstName = audiogramItem.Clinician;

                    // Reused for every frequency below; each lookup overwrites it.
                    MineTec.Patients.PointVO audiogramPoint = null;

                    // Both profiles start from the default audiogram, so any field not set below
                    // keeps its default value.
                    visitVO.leftAudiogramProf = CEServiceHelper.buildDefaultAudiogram();
                    visitVO.rightAudiogramProf = CEServiceHelper.buildDefaultAudiogram();

                    #region Left Ear AC
                    //250
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "250");
                    // Each frequency block follows the same three steps: the threshold from
                    // HearingLevel, masking from IsMasked and MaskedLevel, and the no-response
                    // flag from IsNR. getAudiogramPoint returns null for an absent frequency and
                    // the result is used without a check, so each point array is expected to hold
                    // every frequency listed here.
                    visitVO.leftAudiogramProf.ac1 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac1Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC1NR = getBoolean(audiogramPoint.IsNR);

                    //500
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "500");
                    visitVO.leftAudiogramProf.ac2 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac2Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC2NR = getBoolean(audiogramPoint.IsNR);

                    //750
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "750");
                    // Frequencies between the numbered slots take a _5 suffix, with 750 going to
                    // ac2_5 and 1500 to ac3_5. Their masked and NR members drop the underscore, as
                    // in ac25Masked and isAC25NR.
                    visitVO.leftAudiogramProf.ac2_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac25Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC25NR = getBoolean(audiogramPoint.IsNR);

                    //1000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "1000");
                    visitVO.leftAudiogramProf.ac3 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac3Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC3NR = getBoolean(audiogramPoint.IsNR);

                    //1500
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "1500");
                    visitVO.leftAudiogramProf.ac3_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac35Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC35NR = getBoolean(audiogramPoint.IsNR);

                    //2000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "2000");
                    // From 2000 upward the numbering runs ac4 to ac8 for 2000, 3000, 4000, 6000
                    // and 8000.
                    visitVO.leftAudiogramProf.ac4 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac4Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC4NR = getBoolean(audiogramPoint.IsNR);

                    //3000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "3000");
                    visitVO.leftAudiogramProf.ac5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac5Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC5NR = getBoolean(audiogramPoint.IsNR);

                    //4000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "4000");
                    visitVO.leftAudiogramProf.ac6 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac6Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC6NR = getBoolean(audiogramPoint.IsNR);

                    //6000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "6000");
                    visitVO.leftAudiogramProf.ac7 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac7Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC7NR = getBoolean(audiogramPoint.IsNR);

                    //8000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsL, "8000");
                    // 8000 fills the last slot, ac8; only these ten frequencies are looked up, so
                    // any other points in the array are not read.
                    visitVO.leftAudiogramProf.ac8 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.ac8Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isAC8NR = getBoolean(audiogramPoint.IsNR);
                    #endregion

                    #region Right Ear AC
                    //250
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "250");
                    // The right ear repeats the left-ear mapping slot for slot, reading from
                    // AirConductionPointsR.
                    visitVO.rightAudiogramProf.ac1 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac1Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC1NR = getBoolean(audiogramPoint.IsNR);

                    //500
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "500");
                    visitVO.rightAudiogramProf.ac2 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac2Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC2NR = getBoolean(audiogramPoint.IsNR);

                    //750
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "750");
                    visitVO.rightAudiogramProf.ac2_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac25Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC25NR = getBoolean(audiogramPoint.IsNR);

                    //1000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "1000");
                    visitVO.rightAudiogramProf.ac3 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac3Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC3NR = getBoolean(audiogramPoint.IsNR);

                    //1500
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "1500");
                    visitVO.rightAudiogramProf.ac3_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac35Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC35NR = getBoolean(audiogramPoint.IsNR);

                    //2000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "2000");
                    visitVO.rightAudiogramProf.ac4 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac4Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC4NR = getBoolean(audiogramPoint.IsNR);

                    //3000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "3000");
                    visitVO.rightAudiogramProf.ac5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac5Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC5NR = getBoolean(audiogramPoint.IsNR);

                    //4000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "4000");
                    visitVO.rightAudiogramProf.ac6 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac6Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC6NR = getBoolean(audiogramPoint.IsNR);

                    //6000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "6000");
                    visitVO.rightAudiogramProf.ac7 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac7Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC7NR = getBoolean(audiogramPoint.IsNR);

                    //8000
                    audiogramPoint = getAudiogramPoint(audiogramItem.AirConductionPointsR, "8000");
                    visitVO.rightAudiogramProf.ac8 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.ac8Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isAC8NR = getBoolean(audiogramPoint.IsNR);
                    #endregion

                    #region Left Ear BC
                    //250
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "250");
                    // Bone conduction fills the bc members with the same frequency-to-slot
                    // numbering as air conduction, including bc2_5 and bc3_5.
                    visitVO.leftAudiogramProf.bc1 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc1Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC1NR = getBoolean(audiogramPoint.IsNR);

                    //500
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "500");
                    visitVO.leftAudiogramProf.bc2 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc2Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC2NR = getBoolean(audiogramPoint.IsNR);

                    //750
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "750");
                    visitVO.leftAudiogramProf.bc2_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc25Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC25NR = getBoolean(audiogramPoint.IsNR);

                    //1000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "1000");
                    visitVO.leftAudiogramProf.bc3 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc3Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC3NR = getBoolean(audiogramPoint.IsNR);

                    //1500
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "1500");
                    visitVO.leftAudiogramProf.bc3_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc35Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC35NR = getBoolean(audiogramPoint.IsNR);

                    //2000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "2000");
                    visitVO.leftAudiogramProf.bc4 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc4Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC4NR = getBoolean(audiogramPoint.IsNR);

                    //3000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "3000");
                    visitVO.leftAudiogramProf.bc5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc5Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC5NR = getBoolean(audiogramPoint.IsNR);

                    //4000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "4000");
                    visitVO.leftAudiogramProf.bc6 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc6Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC6NR = getBoolean(audiogramPoint.IsNR);

                    //6000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "6000");
                    visitVO.leftAudiogramProf.bc7 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc7Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC7NR = getBoolean(audiogramPoint.IsNR);

                    //8000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsL, "8000");
                    visitVO.leftAudiogramProf.bc8 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.leftAudiogramProf.bc8Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.leftAudiogramProf.isBC8NR = getBoolean(audiogramPoint.IsNR);
                    #endregion

                    #region Right Ear BC
                    //250
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "250");
                    // Right-ear bone conduction, read from BoneConductionPointsR with the same
                    // numbering.
                    visitVO.rightAudiogramProf.bc1 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc1Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC1NR = getBoolean(audiogramPoint.IsNR);

                    //500
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "500");
                    visitVO.rightAudiogramProf.bc2 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc2Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC2NR = getBoolean(audiogramPoint.IsNR);

                    //750
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "750");
                    visitVO.rightAudiogramProf.bc2_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc25Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC25NR = getBoolean(audiogramPoint.IsNR);

                    //1000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "1000");
                    visitVO.rightAudiogramProf.bc3 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc3Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC3NR = getBoolean(audiogramPoint.IsNR);

                    //1500
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "1500");
                    visitVO.rightAudiogramProf.bc3_5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc35Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC35NR = getBoolean(audiogramPoint.IsNR);

                    //2000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "2000");
                    visitVO.rightAudiogramProf.bc4 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc4Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC4NR = getBoolean(audiogramPoint.IsNR);

                    //3000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "3000");
                    visitVO.rightAudiogramProf.bc5 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc5Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC5NR = getBoolean(audiogramPoint.IsNR);

                    //4000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "4000");
                    visitVO.rightAudiogramProf.bc6 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc6Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC6NR = getBoolean(audiogramPoint.IsNR);

                    //6000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "6000");
                    visitVO.rightAudiogramProf.bc7 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc7Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC7NR = getBoolean(audiogramPoint.IsNR);

                    //8000
                    audiogramPoint = getAudiogramPoint(audiogramItem.BoneConductionPointsR, "8000");
                    visitVO.rightAudiogramProf.bc8 = getThresholdValue(audiogramPoint.HearingLevel);
                    visitVO.rightAudiogramProf.bc8Masked = getDataPointMaskLevel(audiogramPoint.IsMasked, audiogramPoint.MaskedLevel);
                    visitVO.rightAudiogramProf.isBC8NR = getBoolean(audiogramPoint.IsNR);
                    #endregion

                    #region Speech
                    //Left Ear
                    visitVO.leftAudiogramProf.srt = getString(audiogramItem.SrtLeft);
                    // Speech values stay text: getString trims them and turns null, empty or a
                    // literal .00 into an empty string, so .00 is stored as blank rather than
                    // kept.
                    visitVO.leftAudiogramProf.mcl = getString(audiogramItem.MclLeft);
                    visitVO.leftAudiogramProf.ucl = getString(audiogramItem.UclLeft);
                    // The WrDbL, WrPercentL and WrMaskedLevelL values fill only the first set of
                    // stimulus, percent and mask members.
                    visitVO.leftAudiogramProf.stimulus1 = getString(audiogramItem.WrDbL);
                    visitVO.leftAudiogramProf.percent1 = getString(audiogramItem.WrPercentL);
                    visitVO.leftAudiogramProf.mask1 = getString(audiogramItem.WrMaskedLevelL);

                    //Right Ear
                    visitVO.rightAudiogramProf.srt = getString(audiogramItem.SrtRight);
                    visitVO.rightAudiogramProf.mcl = getString(audiogramItem.MclRight);
                    visitVO.rightAudiogramProf.ucl = getString(audiogramItem.UclRight);
                    visitVO.rightAudiogramProf.stimulus1 = getString(audiogramItem.WrDbR);
                    visitVO.rightAudiogramProf.percent1 = getString(audiogramItem.WrPercentR);
                    visitVO.rightAudiogramProf.mask1 = getString(audiogramItem.WrMaskedLevelR);
                    #endregion

                    #region Impedence
                    //Left Ear
                    visitVO.leftAudiogramProf.tympanometryType = getString(audiogramItem.TympTypeL);
                    // Tympanometry values are copied as trimmed text under the same getString rule
                    // as the speech values.
                    visitVO.leftAudiogramProf.pressure = getString(audiogramItem.TympPeakPressureL);
                    visitVO.leftAudiogramProf.ecv = getString(audiogramItem.TympEarCanalL);
                    visitVO.leftAudiogramProf.compliance = getString(audiogramItem.TympStaticCompL);

                    //Right Ear
                    visitVO.rightAudiogramProf.tympanometryType = getString(audiogramItem.TympTypeR);
                    visitVO.rightAudiogramProf.pressure = getString(audiogramItem.TympPeakPressureR);
                    visitVO.rightAudiogramProf.ecv = getString(audiogramItem.TympEarCanalR);
                    visitVO.rightAudiogramProf.compliance = getString(audiogramItem.TympStaticCompR);
                    #endregion

                    // Stores the finished visit and advances the index; the post-increment puts
                    // the first visit at slot 0.
                    visitListVO[counter++] = visitVO;
                }
            }
            else
            {
                // A zero-length array rather than null, so patientVO.visits can always be
                // enumerated.
                visitListVO = new VisitVO[0];
            }

            return visitListVO;
        }

        /// <summary>
        /// Linear search for the first point whose Frequency string equals pFrequency exactly,
        /// using case-sensitive ordinal comparison, so "1000" does not match " 1000" or "1000.0".
        /// Returns null when nothing matches; a null pPoints array or a null Frequency on a point
        /// throws.
        /// </summary>
        private static MineTec.Patients.PointVO getAudiogramPoint(MineTec.Patients.PointVO[] pPoints, string pFrequency)
        {
            MineTec.Patients.PointVO point = null;

            foreach(MineTec.Patients.PointVO pointItem in pPoints)
            {
                if (pointItem.Frequency.Equals(pFrequency))
                {
                    point = pointItem;
                    // Stops at the first match, so a repeated frequency later in the array is
                    // ignored.
                    break;
                }
            }

            return point;
        }

        /// <summary>
        /// Null or empty text gives AudiogramConverter's no-value sentinel. Any other text goes
        /// through Convert.ToDecimal in the current culture, so "15" becomes 15 and non-numeric
        /// text throws FormatException.
        /// </summary>
        private static decimal getThresholdValue(string pThresholdValue)
        {
            var thresholdValue = AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;

            if (!String.IsNullOrEmpty(pThresholdValue))
            {
                thresholdValue = Convert.ToDecimal(pThresholdValue);
            }

            return thresholdValue;
        }

        /// <summary>
        /// Returns the no-value sentinel when the point is not masked, the parsed level when it is
        /// masked with a numeric level, and the true-value sentinel when it is masked without a
        /// parsable level. For example, "Y" with "40" gives 40, "Y" with "" gives the true-value
        /// sentinel, and "N" gives the no-value sentinel whatever the level.
        /// </summary>
        private static decimal getDataPointMaskLevel(string pIsMasked, string pMaskLevel)
        {
            var maskLevel = AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;
            // The && short-circuits, so TryParse runs only for masked points. When TryParse fails
            // it has already set maskLevel to zero, and the next line replaces that zero.
            if ( (getBoolean(pIsMasked) == true) && (!Decimal.TryParse(pMaskLevel, out maskLevel)) )
            {
                maskLevel = AudiogramConverter.SELVEREN_THRESHOLD_TRUE_VALUE;
            }

            return maskLevel;
        }

        /// <summary>
        /// Only the exact string "Y" is true; null, empty, "y", "Yes" and every other value give
        /// false.
        /// </summary>
        private static Boolean getBoolean(string pValue)
        {
            var boolValue = false;

            if (!String.IsNullOrEmpty(pValue))
            {
                boolValue = pValue == "Y";
            }

            return boolValue;
        }

        /// <summary>
        /// Trims the value and blanks it when it is null, empty or exactly .00 after trimming. For
        /// example, " 20 " gives "20", " .00 " gives "", whitespace alone gives "", and "0.00" is
        /// kept as is.
        /// </summary>
        private static string getString(string pValue)
        {
            var returnString = String.Empty;
            if ( (!String.IsNullOrEmpty(pValue)) && (pValue.Trim() != ".00") )
            {
                returnString = pValue.Trim();
            }

            return returnString;
        }

        /// <summary>
        /// Returns the service's clinician result unchanged, using the same per-call connection
        /// parameters as every other request.
        /// </summary>
        public static MineTec.Clinicians.PatientInformation getClinicians(UserSetupVO pUserSetup)
        {
            return IxmeTiaDataService.executeClinicianSearch(buildConnectionParams(pUserSetup));
        }

        /// <summary>
        /// Same pattern as getClinicians, for the clinic list.
        /// </summary>
        public static MineTec.Clinics.PatientInformation getClinics(UserSetupVO pUserSetup)
        {
            return IxmeTiaDataService.executeClinicSearch(buildConnectionParams(pUserSetup));
        }

        /// <summary>
        /// Builds one visit from the recorded audiogram and both impedance results through
        /// AudiogramConverter, attaches the patient, the clinic Code and the clinician Name, and
        /// posts it as a patient update. Code goes into clinic.description and Name into
        /// user.firstName, the same fields buildVisits fills from incoming audiograms.
        /// </summary>
        public static void exportVisit(UserSetupVO pUserSetup, NordeVia.PatientServices.PatientVO pPatient, PatientInformationClinicianVO pClinician, PatientInformationClinicVO pClinic, ActionGroupVO pActionGroup)
        {
            VisitVO actionVisit = AudiogramConverter.convertActionToVisit(pActionGroup.audiogram, pActionGroup.leftImpedance, pActionGroup.rightImpedance);
            actionVisit.patient = pPatient;
            actionVisit.clinic = new NordeVia.PatientServices.ClinicVO();
            actionVisit.clinic.description = pClinic.Code;
            actionVisit.user = new NordeVia.PatientServices.UserVO();
            actionVisit.user.firstName = pClinician.Name;

            // Nothing is returned; the outcome of the update, including any exception, is left to
            // executePatientUpdate and the caller.
            IxmeTiaDataService.executePatientUpdate(buildConnectionParams(pUserSetup), actionVisit);
        }

        /// <summary>
        /// Returns a new AudiometerVO with fixed maximum air and bone conduction levels on every
        /// call; the values come from neither the user setup nor the service.
        /// </summary>
        public static AudiometerVO retrieveAudiometer()
        {
            AudiometerVO audiometerVO = new AudiometerVO
                {
                    acMaxLevel = 120,
                    bcMaxLevel = 75
                };
            return audiometerVO;
        }
    }
}
