/*
 * Tests IxmeTiaDataService calls against LoopbackSoap. Each test builds a canned SOAP reply,
 * points the service parameters at the loopback URL and runs one call. It then checks both the
 * request the server recorded and the objects the call returned. The reply helpers escape a report
 * XML string and wrap it in report_el elements, as the responses carry it. The update test closes
 * the loop: it deserializes the data element it sent with the same PatientInformation type the
 * search returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using System.Xml.Serialization;
using MineTec;
using MineTec.Patients;
using NordeVia.PatientServices;
using Xunit;

namespace Tests.Libs
{
    public class IxmeTiaDataServiceTests
    {
        /// <summary>
        /// SecurityElement.Escape turns &lt;, &gt;, &amp;, quotes and apostrophes into entities, so
        /// the report travels as text inside report_el rather than as child elements.
        /// </summary>
        static string Escaped(string xml)
        {
            return SecurityElement.Escape(xml);
        }

        // A TK_NOAH_GET_PATIENTS reply whose report is split over two report_el, as the service sends it.
        static string PatientsReply(string status, string userMessage, string report)
        {
            // The report is split at Length / 2, so the search can only parse it if the reader
            // joins the report_el pieces in order. For a 9-character report, Substring(0, 4) and
            // Substring(4) give halves of 4 and 5 characters.
            string half1 = report.Substring(0, report.Length / 2), half2 = report.Substring(report.Length / 2);
            return "<typ:TK_NOAH_GET_PATIENTSResponse xmlns:typ=\"http://www.northgate-is.com/proiv/webservices/types\">"
                + "<T_Status>" + status + "</T_Status><T_Error></T_Error><T_UserMessage>" + userMessage + "</T_UserMessage>"
                + "<reports><report><report_el>" + Escaped(half1) + "</report_el><report_el>" + Escaped(half2) + "</report_el></report></reports>"
                + "</typ:TK_NOAH_GET_PATIENTSResponse>";
        }

        /// <summary>
        /// Builds a one-piece reply in the response shape used by the clinician, clinic and update
        /// tests.
        /// </summary>
        static string BewsReply(string report)
        {
            return "<typ:TK_NOAH_BEWSResponse xmlns:typ=\"http://www.northgate-is.com/proiv/webservices/types\"><reports><report><report_el>"
                + Escaped(report) + "</report_el></report></reports></typ:TK_NOAH_BEWSResponse>";
        }

        /// <summary>
        /// One patient with one audiogram holding one air conduction point and two single fields,
        /// enough to check both nested lists and plain elements.
        /// </summary>
        const string PatientReport =
            "<PatientInformation><PatientVO><PatientNbr>P-17</PatientNbr><FirstName>Ann</FirstName><LastName>O'Neil</LastName><DateOfBirth>03/07/1950</DateOfBirth>"
            + "<AudiogramVO><AudiogramNbr>41</AudiogramNbr><AudiogramDate>05/02/2024</AudiogramDate><Clinic>C1</Clinic><Clinician>Dr Lee</Clinician>"
            + "<AirConductionPointsL><PointVO><Frequency>250</Frequency><HearingLevel>35</HearingLevel><IsMasked>Y</IsMasked><MaskedLevel>50</MaskedLevel><IsNR>N</IsNR></PointVO></AirConductionPointsL>"
            + "<SrtLeft>30</SrtLeft><TympTypeR>A</TympTypeR></AudiogramVO></PatientVO></PatientInformation>";

        [Fact]
        public void PatientSearchSendsTheCriteriaAndReadsTheReport()
        {
            using (var server = new LoopbackSoap(PatientsReply("OK", "", PatientReport)))
            {
                // The last name holds an apostrophe and an ampersand, so the request check below
                // sees them escaped as &apos; and &amp;. The final true asks for an error status
                // to throw.
                var result = IxmeTiaDataService.executePatientSearch(new IxmeTiaWsParams { serverURL = server.Url }, "P-17", "Ann", "O'Neil & Co", "03/07/1950", true);

                Assert.Contains("<typ:TK_NOAH_GET_PATIENTS><T_PatientNumber>P-17</T_PatientNumber><T_PatientFirstName>Ann</T_PatientFirstName>"
                    + "<T_PatientLastName>O&apos;Neil &amp; Co</T_PatientLastName><T_PatientDOB>03/07/1950</T_PatientDOB></typ:TK_NOAH_GET_PATIENTS>", server.Body);
                // Trimming quotes checks only that some SOAPAction value was sent, not its text.
                Assert.NotEmpty(server.SoapAction.Trim('"'));

                // Assert.Single returns the lone item, cast here to the patient type; a second
                // item would fail the test.
                var patient = (PatientInformationPatientVO)Assert.Single(result.Items);
                Assert.Equal("P-17", patient.PatientNbr);
                Assert.Equal("O'Neil", patient.LastName);
                var audiogram = Assert.Single(patient.AudiogramVO);
                Assert.Equal("41", audiogram.AudiogramNbr);
                Assert.Equal("Dr Lee", audiogram.Clinician);
                var point = Assert.Single(audiogram.AirConductionPointsL);
                Assert.Equal(new[] { "250", "35", "Y", "50", "N" }, new[] { point.Frequency, point.HearingLevel, point.IsMasked, point.MaskedLevel, point.IsNR });
                Assert.Equal("30", audiogram.SrtLeft);
                Assert.Equal("A", audiogram.TympTypeR);
            }
        }

        [Fact]
        public void ServiceErrorThrowsOnlyWhenAsked()
        {
            // The same ERROR reply with a user message is served to both calls, so only the last
            // argument differs between them.
            string reply = PatientsReply("ERROR", "No patient matches", "<PatientInformation/>");
            using (var server = new LoopbackSoap(reply))
            {
                var error = Assert.Throws<Exception>(() => IxmeTiaDataService.executePatientSearch(new IxmeTiaWsParams { serverURL = server.Url }, "1", "a", "b", "", true));
                Assert.Contains("No patient matches", error.Message);
            }
            // A connection test takes any answer.
            using (var server = new LoopbackSoap(reply))
            {
                // With false the error status is not raised, and the empty PatientInformation
                // report gives null Items.
                Assert.Null(IxmeTiaDataService.executePatientSearch(new IxmeTiaWsParams { serverURL = server.Url }, "1", "a", "b", "", false).Items);
            }
        }

        [Fact]
        public void ClinicianAndClinicSearchesReadTheirReports()
        {
            string clinicianMessage, clinicMessage;
            using (var server = new LoopbackSoap(BewsReply("<PatientInformation><ClinicianVO><Name>Dr Lee</Name></ClinicianVO><ClinicianVO><Name>Dr Roe</Name></ClinicianVO></PatientInformation>")))
            {
                var clinicians = IxmeTiaDataService.executeClinicianSearch(new IxmeTiaWsParams { serverURL = server.Url });
                Assert.Equal(new[] { "Dr Lee", "Dr Roe" }, clinicians.Items.Cast<MineTec.Clinicians.PatientInformationClinicianVO>().Select(c => c.Name));
                // Reads the MessageID out of the recorded request body; the final assertions show
                // the two searches send different IDs.
                clinicianMessage = IxmeTiaSoapUtils.retrieveResponseElement(server.Body, "<MessageID>");
            }
            using (var server = new LoopbackSoap(BewsReply("<PatientInformation><ClinicVO><Name>North</Name><Code>C1</Code></ClinicVO></PatientInformation>")))
            {
                var clinic = (MineTec.Clinics.PatientInformationClinicVO)Assert.Single(IxmeTiaDataService.executeClinicSearch(new IxmeTiaWsParams { serverURL = server.Url }).Items);
                Assert.Equal("North", clinic.Name);
                Assert.Equal("C1", clinic.Code);
                clinicMessage = IxmeTiaSoapUtils.retrieveResponseElement(server.Body, "<MessageID>");
            }
            Assert.NotNull(clinicianMessage);
            Assert.NotEqual(clinicianMessage, clinicMessage);
        }

        [Fact]
        public void PatientUpdateSendsTheVisitAsTheReportThePatientSearchReads()
        {
            // As the assertions show, ac1 lands in the first left air point and ac2 in the second.
            // isAC3NR lands in the point at index 3, and bc8 in the right bone point at index 9.
            var left = new AudiogramProfVO { ac1 = 35, ac1Masked = 50, ac2 = -100000, ac2Masked = 100000, isAC3NR = true, ac3Masked = -100000, srt = "30", tympanometryType = "A" };
            var right = new AudiogramProfVO { bc8 = 12.5M, bc8Masked = -100000 };
            var visit = new VisitVO
            {
                id = 41,
                visitDtm = new DateTime(2024, 5, 2),
                patient = new NordeVia.PatientServices.PatientVO { patientNbr = "P-17", firstName = "Ann", lastName = "O'Neil & Co" },
                clinic = new ClinicVO { description = "C1" },
                user = new UserVO { firstName = "Dr Lee" },
                leftAudiogramProf = left,
                rightAudiogramProf = right
            };
            // The reply is empty because only the sent request is examined.
            using (var server = new LoopbackSoap(BewsReply("")))
            {
                IxmeTiaDataService.executePatientUpdate(new IxmeTiaWsParams { serverURL = server.Url }, visit);

                // The data element carries the report as escaped text, so Value yields plain XML
                // for the same serializer type the search results use.
                string data = XDocument.Parse(server.Body).Descendants("data").Single().Value;
                var report = (PatientInformation)new XmlSerializer(typeof(PatientInformation)).Deserialize(new StringReader(data));
                var patient = (PatientInformationPatientVO)Assert.Single(report.Items);
                Assert.Equal("O'Neil & Co", patient.LastName);
                var audiogram = Assert.Single(patient.AudiogramVO);
                // SrtLeft comes from the left profile's srt and TympTypeL from its
                // tympanometryType; the visit date is written month first.
                Assert.Equal(new[] { "41", "05/02/2024", "C1", "Dr Lee", "30", "A" },
                    new[] { audiogram.AudiogramNbr, audiogram.AudiogramDate, audiogram.Clinic, audiogram.Clinician, audiogram.SrtLeft, audiogram.TympTypeL });
                Func<PointVO, string> show = p => string.Join(",", p.Frequency, p.HearingLevel, p.IsMasked, p.MaskedLevel, p.IsNR);
                // Ten left air points are sent although only three were set, so every frequency
                // slot is present.
                Assert.Equal(10, audiogram.AirConductionPointsL.Length);
                Assert.Equal("250,35,Y,50,N", show(audiogram.AirConductionPointsL[0]));
                Assert.Equal("500,,Y,,N", show(audiogram.AirConductionPointsL[1]));
                Assert.Equal("1000,0,N,,Y", show(audiogram.AirConductionPointsL[3]));
                Assert.Equal("8000,12.5,N,,N", show(audiogram.BoneConductionPointsR[9]));
            }
        }
    }
}
