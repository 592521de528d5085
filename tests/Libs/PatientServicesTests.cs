using System;
using System.Linq;
using System.Xml.Linq;
using NordeVia.PatientServices;
using Xunit;

namespace Tests.Libs
{
    public class PatientServicesWSTests
    {
        static readonly XNamespace Tempuri = "http://tempuri.org/";

        [Fact]
        public void PatientSearchSendsCriteriaAndCredentialsAndReadsThePatients()
        {
            string reply = "<executePatientSearchResponse xmlns=\"http://tempuri.org/\"><executePatientSearchResult>"
                + "<PatientVO><id>7</id><firstName>Ann</firstName><lastName>Lee</lastName><patientNbr>P-17</patientNbr></PatientVO>"
                + "<PatientVO><id>8</id><firstName>Bo</firstName><lastName>Lee</lastName></PatientVO>"
                + "</executePatientSearchResult></executePatientSearchResponse>";
            using (var server = new LoopbackSoap(reply))
            {
                var service = new PatientServicesWS { Url = server.Url };
                var found = service.executePatientSearch(new PatientVO { lastName = "Lee" }, "anna", "s3cret");

                Assert.Equal("\"http://tempuri.org/executePatientSearch\"", server.SoapAction);
                var request = XDocument.Parse(server.Body).Descendants(Tempuri + "executePatientSearch").Single();
                Assert.Equal("Lee", request.Element(Tempuri + "patient").Element(Tempuri + "lastName").Value);
                Assert.Equal("anna", request.Element(Tempuri + "userID").Value);
                Assert.Equal("s3cret", request.Element(Tempuri + "password").Value);
                Assert.Equal(new[] { "7 Ann P-17", "8 Bo " }, found.Select(p => p.id + " " + p.firstName + " " + p.patientNbr));
            }
        }

        [Fact]
        public void VisitGoesOutWithBothAudiogramsAndGivesThePageURL()
        {
            var visit = new VisitVO
            {
                id = 41,
                visitDtm = new DateTime(2024, 5, 2),
                leftAudiogramProf = new AudiogramProfVO { ac1 = 35, isAC1NR = true, srt = "30" },
                rightAudiogramProf = new AudiogramProfVO { bc2_5 = -100000, tympanometryType = "A" }
            };
            string reply = "<addPatientVisitWithDateResponse xmlns=\"http://tempuri.org/\"><addPatientVisitWithDateResult>/Visit.aspx?id=41</addPatientVisitWithDateResult></addPatientVisitWithDateResponse>";
            using (var server = new LoopbackSoap(reply))
            {
                string url = new PatientServicesWS { Url = server.Url }.addPatientVisitWithDate(123, visit, "20240502", "anna", "s3cret");

                Assert.Equal("/Visit.aspx?id=41", url);
                var request = XDocument.Parse(server.Body).Descendants(Tempuri + "addPatientVisitWithDate").Single();
                Assert.Equal("123", request.Element(Tempuri + "noahApplicationID").Value);
                Assert.Equal("20240502", request.Element(Tempuri + "visitDate").Value);
                var sent = request.Element(Tempuri + "visit");
                Assert.Equal("41", sent.Element(Tempuri + "id").Value);
                var left = sent.Element(Tempuri + "leftAudiogramProf");
                var right = sent.Element(Tempuri + "rightAudiogramProf");
                Assert.Equal(new[] { "35", "true", "30" }, new[] { left.Element(Tempuri + "ac1").Value, left.Element(Tempuri + "isAC1NR").Value, left.Element(Tempuri + "srt").Value });
                Assert.Equal(new[] { "-100000", "A" }, new[] { right.Element(Tempuri + "bc2_5").Value, right.Element(Tempuri + "tympanometryType").Value });
            }
        }
    }
}
