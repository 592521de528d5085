using System;
using System.Collections.Generic;
using System.Text;
using NordeVia.PatientServices;
using NordeVia;
using Module.Classes.ValueHolders;
using Module.Classes.ValueHolders.Audiogram;
using Module.Classes.Utils;
using System.Diagnostics;
using Module.Classes.ValueHolders.Impedance;
using Module.Classes.TransferObjects;


namespace Module.Classes.Services
{
    /// <summary>
    /// This class provides methods that expose CounselORS functionality.
    /// </summary>
    public class CEServices
    {
        /// <summary>
        /// The selveRen webservice URL
        /// </summary>
        private const string WEBSERVICE_URL = "/WebServices/PatientServicesWS.asmx";

        /// <summary>
        /// Tests the PMS configuration.
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        public static void testConfiguration(UserSetupVO pUserSetup)
        {
            // A search for a dummy patient is used purely as a credential and URL probe; any web
            // service or authentication error propagates to the caller.
            PatientServicesWS service = buildPatientServices(pUserSetup);
            PatientVO testPatient = new PatientVO();
            testPatient.firstName = "testname";
            testPatient.lastName = "testname";
            // The birthdate must be in the system date format the service expects, so it goes
            // through DateHelper rather than a raw DateTime.
            testPatient.birthdate = DateHelper.convertToSystemDateFormat(DateTime.Now);

            service.executePatientSearch(testPatient, pUserSetup.userID, pUserSetup.password);
        }

        /// <summary>
        /// Builds the patient services.
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        /// <returns></returns>
        public static PatientServicesWS buildPatientServices(UserSetupVO pUserSetup)
        {
            PatientServicesWS service = new PatientServicesWS();
            // siteURL is concatenated as-is, so it must not end with a slash or the service path
            // gets a double slash.
            service.Url = pUserSetup.siteURL + WEBSERVICE_URL;

            //// data validation ////
            if (String.IsNullOrEmpty(pUserSetup.userID) || String.IsNullOrEmpty(pUserSetup.password))
            {
                throw new Exception("Invalid SelveRen Credentials");
            }

            return service;
        }

        /// <summary>
        /// Builds the patient description.
        /// </summary>
        /// <param name="pPatient">The patient.</param>
        /// <param name="pDateFormat">The date format.</param>
        /// <returns></returns>
        public static String buildPatientDescription(PatientVO pPatient, String pDateFormat)
        {
            StringBuilder builder = new StringBuilder();
            // Patient number and middle name are only added when they contain non-whitespace,
            // avoiding stray " - " or double spaces.
            if (!String.IsNullOrEmpty(pPatient.patientNbr) && pPatient.patientNbr.Trim().Length > 0)
            {
                builder.Append(pPatient.patientNbr + " - ");
            }
            builder.Append(pPatient.firstName);
            builder.Append(" ");
            if (!String.IsNullOrEmpty(pPatient.middleName) && pPatient.middleName.Trim().Length > 0)
            {
                builder.Append(pPatient.middleName);
                builder.Append(" ");
            }
            builder.Append(pPatient.lastName);
            // Birthdate is shown in brackets, e.g. "123 - Ann Lee [birthdate]", formatted with the
            // given pattern or the default user format when pDateFormat is null.
            if (!String.IsNullOrEmpty(pPatient.birthdate) && pPatient.birthdate.Trim().Length > 0)
            {
                builder.Append(" [");
                if (pDateFormat != null)
                {
                    builder.Append(DateHelper.convertToUserDateFormat(pPatient.birthdate, pDateFormat));
                }
                else
                {
                    builder.Append(DateHelper.convertToUserDateFormat(pPatient.birthdate));
                }
                builder.Append("]");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Builds the patient description.
        /// </summary>
        /// <param name="pPatient">The patient.</param>
        /// <returns></returns>
        public static String buildPatientDescription(PatientVO pPatient)
        {
            return buildPatientDescription(pPatient, null);
        }

        /// <summary>
        /// Redirects to visit page.
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        /// <param name="pPageURL">The page URL.</param>
        public static void redirectToSitePage(UserSetupVO pUserSetup, String pPageURL)
        {
            Uri pageUri;
            // Only absolute http or https URLs are opened, because Process.Start would otherwise
            // launch whatever the concatenated string names.
            if (!Uri.TryCreate(pUserSetup.siteURL + pPageURL, UriKind.Absolute, out pageUri)
                || (pageUri.Scheme != Uri.UriSchemeHttp && pageUri.Scheme != Uri.UriSchemeHttps))
            {
                throw new Exception("Invalid SelveRen page URL");
            }
            Process.Start(pageUri.AbsoluteUri);
        }

        /// <summary>
        /// Check existence of patient.
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        /// <param name="pPatient">The patient to search for.</param>
        /// <returns>True if there is at least one close match</returns>
        public static Boolean isDuplicatePatient(UserSetupVO pUserSetup, PatientVO pPatient)
        {
            PatientServicesWS service = buildPatientServices(pUserSetup);
            PatientVO searchPatient = new PatientVO();
            searchPatient.firstName = pPatient.firstName;
            searchPatient.lastName = pPatient.lastName;
            // Matches on first and last name only, so any patient sharing both names counts as a
            // duplicate regardless of birthdate.
            return service.executePatientSearch(searchPatient, pUserSetup.userID, pUserSetup.password).Length > 0;
        }

        /// <summary>
        /// Adds a patient
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        /// <param name="pClinicID">The clinic ID</param>
        /// <param name="pPatient">The patient.</param>
        /// <param name="pNoahPatient">The underlying Noah patient</param>
        /// <param name="pModuleAPI">The Noah module API implementation</param>
        /// <param name="pIsNoahSync">if true sync the patients with configured PMS</param>
        public static void addPatient(UserSetupVO pUserSetup, int pClinicID, PatientVO pPatient, Himsa.Noah.Modules.Patient pNoahPatient, Himsa.Noah.Modules.ModuleAPI pModuleAPI, Boolean pIsNoahSync)
        {
            PatientServicesWS service = buildPatientServices(pUserSetup);
            PatientVO addPatient = new PatientVO();
            addPatient.firstName = pPatient.firstName;
            addPatient.middleName = pPatient.middleName;
            addPatient.lastName = pPatient.lastName;
            addPatient.birthdate = pPatient.birthdate;
            addPatient.patientNbr = StringHelper.trim(pNoahPatient.SSNumber);
            addPatient.title = StringHelper.trim(pNoahPatient.Title);
            addPatient.email = StringHelper.trim(pNoahPatient.Email);
            // Noah gender 1 maps to "M", 2 to "F"; any other value is sent as null.
            addPatient.gender = getGenderValue(pNoahPatient.Gender);

            if (pIsNoahSync)
            {
                // The reference ID links the PMS patient back to the Noah patient and is only set
                // when Noah synchronisation is enabled.
                addPatient.referenceID = UserSetupHelper.buildPatientReferenceID(pModuleAPI, pNoahPatient);
            }


            service.addPatientWithClinic(addPatient, pClinicID, pUserSetup.userID, pUserSetup.password);
        }

        /// <summary>
        /// Converts Noah gender to the PMS value
        /// </summary>
        /// <param name="pGender">The Noah gender</param>
        /// <returns>The gender code</returns>
        private static String getGenderValue(short pGender)
        {
            String mappedGender = null;
            if (pGender == 1)
            {
                mappedGender = "M";
            }
            else if (pGender == 2)
            {
                mappedGender = "F";
            }
            return mappedGender;
        }

        /// <summary>
        /// Exports the visit.
        /// </summary>
        /// <param name="pUserSetup">The user setup information.</param>
        /// <param name="pPatient">The patient.</param>
        /// <param name="pExistingVisit">The existing visit, if any</param>
        /// <param name="pActionGroup">The source action data.</param>
        /// <param name="pClinicID">The clinic ID</param>
        public static void exportVisit(UserSetupVO pUserSetup, NordeVia.PatientServices.PatientVO pPatient, VisitVO pExistingVisit, ActionGroupVO pActionGroup, int pClinicID)
        {
            VisitVO visit = null;

            //// get the visit data from the action data ////
            visit = AudiogramConverter.convertActionToVisit(pActionGroup.audiogram, pActionGroup.leftImpedance, pActionGroup.rightImpedance);
            // Built from the same action group as the visit so the service can associate the visit
            // with these Noah actions.
            int noahApplicationID = buildActionApplicationID(pActionGroup.audiogram, pActionGroup.leftImpedance, pActionGroup.rightImpedance);

            //// if we are updating an existing visit, keep its id ////
            if (pExistingVisit != null)
            {
                // Reusing the existing id makes the service update that visit instead of creating
                // a new one.
                visit.id = pExistingVisit.id;
            }

            visit.patient = pPatient;
            visit.clinic = new ClinicVO();
            visit.clinic.id = pClinicID;

            //// save the visit, and get the URL to call ////
            String visitDate = visit.visitDtm.ToString("yyyyMMdd");
            // The service returns a site-relative page path, which redirectToSitePage prefixes
            // with siteURL.
            String viewURL = buildPatientServices(pUserSetup).addPatientVisitWithDate(noahApplicationID, visit, visitDate, pUserSetup.userID, pUserSetup.password);

            //// redirect to the view visit page ////
            redirectToSitePage(pUserSetup, viewURL);
        }

        /// <summary>
        /// Imports the visit.
        /// </summary>
        /// <param name="pModuleAPI">The module API.</param>
        /// <param name="pUserSetup">The user setup.</param>
        /// <param name="pVisit">The existing visit.</param>
        /// <param name="pAudiometer">The audiometer in use.</param>
        public static void importVisit(Himsa.Noah.Modules.ModuleAPI pModuleAPI, UserSetupVO pUserSetup, VisitVO pVisit, AudiometerVO pAudiometer)
        {
            ActionGroupVO actionData = VisitConverter.convertVisitToAction(pVisit, pAudiometer);

            //// no point in adding incomplete actions ////
            if (actionData.audiogram != null)
            {
                //// save the actions off without making them actual - the user will have to click update ////
                foreach (Himsa.Noah.Modules.Action p in actionData.actions)
                {
                    if (p != null)
                    {
                        // Stored as non-current actions so they appear as unconfirmed until the
                        // user accepts them in Noah; null entries are skipped.
                        pModuleAPI.CurrentPatient.AddNonCurrentAction(p.ActionGroup, p);
                    }
                }
            }
        }

        /// <summary>
        /// This method builds a Noah "Application ID" based on the IDs of the tables used to hold this data.
        /// </summary>
        /// <param name="pAudiogram">The audiogram.</param>
        /// <param name="pImpedanceLeft">The left impedance.</param>
        /// <param name="pImpedanceRight">The right impedance.</param>
        /// <returns></returns>
        private static int buildActionApplicationID(ActionVO pAudiogram, ActionVO pImpedanceLeft, ActionVO pImpedanceRight)
        {
            String idTxt = String.Empty;
            // The three ActionVO arguments must be non-null, though their inner action may be null
            // and is then skipped.
            if (pAudiogram.action != null)
            {
                idTxt += pAudiogram.action.Id.ToString();
            }

            if (pImpedanceLeft.action != null)
            {
                idTxt += pImpedanceLeft.action.Id.ToString();
            }

            if (pImpedanceRight.action != null)
            {
                idTxt += pImpedanceRight.action.Id.ToString();
            }

            // Keeps the last nine digits so the value fits in Int32; e.g. ids 12345, 678 and 9012
            // give "123456789012", trimmed to "456789012".
            if (idTxt.Length > 9)
            {
                idTxt = idTxt.Substring(idTxt.Length - 9);
            }

            // Throws a FormatException when none of the three actions is present, because the
            // empty string is not a number.
            return System.Convert.ToInt32(idTxt);
        }



        /// <summary>
        /// Retrieves the audiometer (or a default audiometer if none was found).
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        /// <param name="pVisit">The visit.</param>
        /// <returns>The audiometer</returns>
        public static AudiometerVO retrieveAudiometer(UserSetupVO pUserSetup, VisitVO pVisit)
        {
            AudiometerVO retVal = null;
            if (pVisit.audiometer != null && pVisit.audiometer.Length > 0)
            {
                retVal = buildPatientServices(pUserSetup).retrieveAudiometerByName(pVisit.audiometer, pUserSetup.userID, pUserSetup.password);
            }
            // Falls back to an audiometer with 120 dB air and 75 dB bone conduction limits when
            // the visit names none or the service finds no match.
            if (retVal == null)
            {
                retVal = new AudiometerVO();
                retVal.acMaxLevel = new Decimal(120);
                retVal.bcMaxLevel = new Decimal(75);
            }
            return retVal;
        }

        /// <summary>
        /// Retrieves the user.
        /// </summary>
        /// <param name="pUserSetup">The user setup.</param>
        /// <returns>The user</returns>
        public static UserVO retrieveUser(UserSetupVO pUserSetup)
        {
            return buildPatientServices(pUserSetup).retrieveUser(pUserSetup.userID, pUserSetup.password);
        }

        /// <summary>
        /// Gets the clinics from the Pms system
        /// </summary>
        /// <param name="pUserSetup">The user setup</param>
        /// <returns>The clinics</returns>
        public static List<ClinicVO> getClinics(UserSetupVO pUserSetup)
        {
            List<ClinicVO> retVal = new List<ClinicVO>();
            ClinicVO[] tempClinics = buildPatientServices(pUserSetup).retrieveClinics(pUserSetup.userID, pUserSetup.password);

            // AddRange throws if the service returns a null array.
            retVal.AddRange(tempClinics);

            return retVal;
        }

        /// <summary>
        /// Gets the patient from the Pms system (if import is available)
        /// </summary>
        /// <param name="pModuleAPI">The Noah module API</param>
        /// <param name="pUserSetup">The user setup</param>
        /// <param name="pPatientCriteria">The search criteria</param>
        /// <param name="pIsNoahSync">if true sync the patients with configured PMS</param>
        /// <param name="pIsCEBS">if true this is a CEBS build</param>
        /// <returns>The potential import matches</returns>
        public static List<PatientVO> getPatients(Himsa.Noah.Modules.ModuleAPI pModuleAPI, UserSetupVO pUserSetup, PatientVO pPatientCriteria, Boolean pIsNoahSync, Boolean pIsCEBS)
        {
            List<PatientVO> retVal = new List<PatientVO>();
            PatientServicesWS service = buildPatientServices(pUserSetup);
            PatientVO matched = null;
            // A CEBS build matches on the Noah patient id directly; otherwise, with Noah
            // synchronisation, it matches on the reference ID built from the current patient.
            if (pIsCEBS)
            {
                matched = service.retrievePatientByID(pModuleAPI.CurrentPatient.Id, pUserSetup.userID, pUserSetup.password);
            }
            else if (pIsNoahSync)
            {
                matched = service.retrievePatient(UserSetupHelper.buildPatientReferenceID(pModuleAPI, pModuleAPI.CurrentPatient), pUserSetup.userID, pUserSetup.password);
            }

            // An exact match returns only that one patient; a free search with the criteria runs
            // only when no direct match was found.
            if (matched != null)
            {
                retVal.Add(matched);
            }
            else
            {
                PatientVO[] matches = service.executePatientSearch(pPatientCriteria, pUserSetup.userID, pUserSetup.password);
                if (matches != null)
                {
                    retVal.AddRange(matches);
                }
            }
            return retVal;
        }
    }
}
