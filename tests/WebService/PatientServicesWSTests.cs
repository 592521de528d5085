/*
 * Calls the generated PatientServicesWS proxy against a local SOAP server and checks searches,
 * additions, user data and login refusal. Each test starts its own server from the seed data on a
 * free port. The constructor points the proxy's Url at that server, and Dispose stops it, so every
 * test begins from the same seed. Every call passes the user and password constants, which must
 * match a seeded login.
 */
extern alias standin;
using System;
using System.IO;
using System.Web.Services.Protocols;
using NordeVia.PatientServices;
using Xunit;

namespace Tests.WebService
{
    /// <summary>
    /// The project's PatientServicesWS proxy against the web service stand-in, started on a free
    /// loopback port with the seed data for each test.
    /// </summary>
    public class PatientServicesWSTests : IDisposable
    {
        /// <summary>
        /// Must match the seeded login; every call sends these two values.
        /// </summary>
        private const string USER = "anna.berg@clinic.test";
        private const string PASSWORD = "Hear2026";

        private readonly standin::WebServiceStandIn.SoapServer server;
        private readonly PatientServicesWS service = new PatientServicesWS();

        public PatientServicesWSTests()
        {
            string siteURL;
            this.server = StandIn.start(out siteURL);
            // The proxy's Url is the asmx path on the port this test's server was given.
            this.service.Url = siteURL + "/WebServices/PatientServicesWS.asmx";
        }

        public void Dispose()
        {
            this.server.stop();
        }

        [Fact]
        public void SearchFindsSeededPatientWithVisitValuesAndNoOtherBirthdate()
        {
            PatientVO criteria = new PatientVO();
            // A lowercase, partial first name still finds the seeded patient.
            criteria.firstName = "marg";
            criteria.lastName = "Hill";
            // Birthdates are MM/dd/yyyy strings; the same search with another birthdate, below,
            // returns nothing.
            criteria.birthdate = "03/14/1948";
            PatientVO[] found = this.service.executePatientSearch(criteria, USER, PASSWORD);

            Assert.Single(found);
            VisitVO visit = Assert.Single(found[0].visits);
            // Each visit carries its patient, whose ID matches the patient found.
            Assert.Equal(found[0].id, visit.patient.id);
            Assert.Equal(45m, visit.leftAudiogramProf.ac4);
            Assert.Equal(40m, visit.rightAudiogramProf.ac6Masked);
            Assert.Equal("As", visit.rightAudiogramProf.tympanometryType);
            Assert.Equal("0.70", visit.leftAudiogramProf.compliance);

            criteria.birthdate = "01/01/2000";
            Assert.Empty(this.service.executePatientSearch(criteria, USER, PASSWORD));
        }

        [Fact]
        public void AddedPatientAndVisitAreFoundAndAnExistingVisitIsReplaced()
        {
            PatientVO patient = new PatientVO();
            patient.firstName = "Tom";
            patient.lastName = "Reed";
            patient.birthdate = "06/01/1955";
            patient.referenceID = "ACME-7";
            // Clinic 2 is one of the two seeded clinics; the patient is then fetched back by its
            // reference ID.
            this.service.addPatientWithClinic(patient, 2, USER, PASSWORD);
            PatientVO added = this.service.retrievePatient("ACME-7", USER, PASSWORD);
            Assert.Equal("Reed", added.lastName);

            VisitVO visit = new VisitVO();
            visit.patient = added;
            visit.clinic = new ClinicVO();
            visit.clinic.id = 2;
            visit.leftAudiogramProf = new AudiogramProfVO();
            visit.leftAudiogramProf.ac3 = 35m;
            // The first argument is the action ID, which comes back as the string noahActionID.
            // The date is a yyyyMMdd string. The returned URL equals what buildPatientVisitURL
            // gives for the saved visit.
            string url = this.service.addPatientVisitWithDate(1234, visit, "20261201", USER, PASSWORD);

            VisitVO saved = Assert.Single(this.service.retrievePatientByID(added.id, USER, PASSWORD).visits);
            Assert.Equal(new DateTime(2026, 12, 1), saved.visitDtm.Date);
            Assert.Equal(35m, saved.leftAudiogramProf.ac3);
            Assert.Equal("1234", saved.noahActionID);
            Assert.Equal(url, this.service.buildPatientVisitURL(added.id, saved.id, USER, PASSWORD));

            saved.leftAudiogramProf.ac3 = 40m;
            // Saving again with the same action ID replaces the existing visit, so the patient
            // still has one visit, now with the new value.
            this.service.addPatientVisitWithDate(1234, saved, "20261202", USER, PASSWORD);
            saved = Assert.Single(this.service.retrievePatientByID(added.id, USER, PASSWORD).visits);
            Assert.Equal(40m, saved.leftAudiogramProf.ac3);
        }

        [Fact]
        public void UserClinicsAndAudiometerComeFromTheStore()
        {
            Assert.Equal("Anna", this.service.retrieveUser(USER, PASSWORD).firstName);
            // The seed holds clinics 1 and 2, returned in that order.
            Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(this.service.retrieveClinics(USER, PASSWORD), clinic => clinic.id));
            Assert.Equal(110m, this.service.retrieveAudiometerByName("AC40", USER, PASSWORD).acMaxLevel);
            // An unknown audiometer name gives null, not a SoapException.
            Assert.Null(this.service.retrieveAudiometerByName("Other", USER, PASSWORD));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // A wrong password fails with a SoapException whose message is checked below, rather
            // than returning an empty result.
            SoapException error = Assert.Throws<SoapException>(() => this.service.retrieveClinics(USER, "wrong"));
            Assert.Equal("Invalid user ID or password", error.Message);
        }
    }
}
