// Stand-in for the SelveRen web service PatientServicesWS (/WebServices/PatientServicesWS.asmx).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Services;
using NordeVia.PatientServices;

namespace WebServiceStandIn
{
    /// <summary>
    /// The operations the Module calls, each on the in-memory store. Every operation first checks
    /// the user ID (the user's email) and password.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    public class PatientServicesWS
    {
        /// <summary>
        /// Site-relative page of a visit; the Module prefixes it with the site URL.
        /// </summary>
        public const string VISIT_PAGE = "/Patients/Visit.aspx?patientID={0}&visitID={1}";

        private readonly SeedData store;

        public PatientServicesWS(SeedData pStore)
        {
            this.store = pStore;
            foreach (PatientVO patient in this.store.patients)
            {
                foreach (VisitVO visit in patient.visits)
                {
                    visit.patient = buildPatientReference(patient);
                    visit.patientID = patient.id;
                }
            }
        }

        /// <summary>
        /// Patients matching every given criterion: first and last name (start, any case), birthdate,
        /// patient number and email. Blank criteria match all.
        /// </summary>
        public PatientVO[] executePatientSearch(PatientVO patient, string userID, string password)
        {
            authenticate(userID, password);
            List<PatientVO> matches = new List<PatientVO>();
            foreach (PatientVO candidate in this.store.patients)
            {
                if (startsWith(candidate.firstName, patient.firstName) && startsWith(candidate.lastName, patient.lastName)
                    && isSameDate(candidate.birthdate, patient.birthdate)
                    && isSame(candidate.patientNbr, patient.patientNbr) && isSame(candidate.email, patient.email))
                {
                    matches.Add(candidate);
                }
            }
            return matches.ToArray();
        }

        public void addPatientWithClinic(PatientVO patient, int clinicID, string userID, string password)
        {
            authenticate(userID, password);
            findClinic(clinicID);
            int id = 0;
            foreach (PatientVO existing in this.store.patients)
            {
                id = Math.Max(id, existing.id);
            }
            patient.id = id + 1;
            patient.guid = Guid.NewGuid().ToString();
            patient.PortalClinicID = clinicID;
            patient.createdDtm = DateTime.Now;
            patient.visits = new VisitVO[0];
            this.store.patients = append(this.store.patients, patient);
        }

        /// <summary>
        /// Saves the visit of the visit's patient on the given date (yyyyMMdd): a visit with a known
        /// id is replaced, any other is added. Returns the visit's page.
        /// </summary>
        public string addPatientVisitWithDate(int noahApplicationID, VisitVO visit, string visitDate, string userID, string password)
        {
            authenticate(userID, password);
            PatientVO patient = findPatient(visit.patient == null ? visit.patientID : visit.patient.id);
            visit.patient = buildPatientReference(patient);
            visit.patientID = patient.id;
            visit.clinic = findClinic(visit.clinic == null ? visit.ClinicID : visit.clinic.id);
            visit.ClinicID = visit.clinic.id;
            visit.visitDtm = DateTime.ParseExact(visitDate, "yyyyMMdd", CultureInfo.InvariantCulture).Add(visit.visitDtm.TimeOfDay);
            visit.noahActionID = noahApplicationID.ToString();
            visit.modifyID = userID;
            visit.modifyDtm = DateTime.Now;

            int index = Array.FindIndex(patient.visits, existing => visit.id != 0 && existing.id == visit.id);
            if (index >= 0)
            {
                patient.visits[index] = visit;
            }
            else
            {
                int id = 0;
                foreach (PatientVO existing in this.store.patients)
                {
                    foreach (VisitVO existingVisit in existing.visits)
                    {
                        id = Math.Max(id, existingVisit.id);
                    }
                }
                visit.id = id + 1;
                patient.visits = append(patient.visits, visit);
            }
            return String.Format(VISIT_PAGE, patient.id, visit.id);
        }

        /// <summary>
        /// The audiometer of that name, or null.
        /// </summary>
        public AudiometerVO retrieveAudiometerByName(string name, string userID, string password)
        {
            authenticate(userID, password);
            SeedData.Audiometer audiometer = Array.Find(this.store.audiometers, candidate => isSame(candidate.name, name) && !String.IsNullOrEmpty(name));
            return audiometer == null ? null : audiometer.levels;
        }

        public UserVO retrieveUser(string userID, string password)
        {
            return authenticate(userID, password);
        }

        public ClinicVO[] retrieveClinics(string userID, string password)
        {
            authenticate(userID, password);
            return this.store.clinics;
        }

        /// <summary>
        /// The patient with that id and its visits, or null.
        /// </summary>
        public PatientVO retrievePatientByID(int patientID, string userID, string password)
        {
            authenticate(userID, password);
            return Array.Find(this.store.patients, patient => patient.id == patientID);
        }

        /// <summary>
        /// The patient with that reference ID (the link to a Noah patient), or null.
        /// </summary>
        public PatientVO retrievePatient(string referenceID, string userID, string password)
        {
            authenticate(userID, password);
            return Array.Find(this.store.patients, patient => !String.IsNullOrEmpty(referenceID) && patient.referenceID == referenceID);
        }

        public string buildPatientVisitURL(int patientID, int visitID, string userID, string password)
        {
            authenticate(userID, password);
            PatientVO patient = findPatient(patientID);
            if (!Array.Exists(patient.visits, visit => visit.id == visitID))
            {
                throw new Exception("Unknown visit: " + visitID);
            }
            return String.Format(VISIT_PAGE, patientID, visitID);
        }

        private UserVO authenticate(string pUserID, string pPassword)
        {
            UserVO user = Array.Find(this.store.users, candidate => isSame(candidate.email, pUserID) && !String.IsNullOrEmpty(pUserID));
            if (user == null || user.password != pPassword)
            {
                throw new Exception("Invalid user ID or password");
            }
            return user;
        }

        private PatientVO findPatient(int pPatientID)
        {
            PatientVO patient = Array.Find(this.store.patients, candidate => candidate.id == pPatientID);
            if (patient == null)
            {
                throw new Exception("Unknown patient: " + pPatientID);
            }
            return patient;
        }

        private ClinicVO findClinic(int pClinicID)
        {
            ClinicVO clinic = Array.Find(this.store.clinics, candidate => candidate.id == pClinicID);
            if (clinic == null)
            {
                throw new Exception("Unknown clinic: " + pClinicID);
            }
            return clinic;
        }

        /// <summary>
        /// The patient as a visit names it: without its visits, so the XML has no loop.
        /// </summary>
        private static PatientVO buildPatientReference(PatientVO pPatient)
        {
            PatientVO reference = new PatientVO();
            reference.id = pPatient.id;
            reference.firstName = pPatient.firstName;
            reference.middleName = pPatient.middleName;
            reference.lastName = pPatient.lastName;
            reference.birthdate = pPatient.birthdate;
            reference.patientNbr = pPatient.patientNbr;
            return reference;
        }

        private static T[] append<T>(T[] pItems, T pItem)
        {
            List<T> items = new List<T>(pItems ?? new T[0]);
            items.Add(pItem);
            return items.ToArray();
        }

        private static bool startsWith(string pValue, string pCriterion)
        {
            return String.IsNullOrEmpty(pCriterion) || pCriterion.Trim().Length == 0
                || (pValue ?? String.Empty).StartsWith(pCriterion.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static bool isSame(string pValue, string pCriterion)
        {
            return String.IsNullOrEmpty(pCriterion) || pCriterion.Trim().Length == 0
                || String.Equals((pValue ?? String.Empty).Trim(), pCriterion.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static bool isSameDate(string pValue, string pCriterion)
        {
            DateTime value, criterion;
            if (DateTime.TryParse(pValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                && DateTime.TryParse(pCriterion, CultureInfo.InvariantCulture, DateTimeStyles.None, out criterion))
            {
                return value.Date == criterion.Date;
            }
            return isSame(pValue, pCriterion);
        }
    }
}
