using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using NordeVia.PatientServices;
using MineTec.IxmeTiaServices;
using MineTec.Patients;

namespace MineTec
{
    /// <summary>
    /// The IxmeTia OMS calls of the module: patient, clinician and clinic searches and the patient
    /// update. Each posts a SOAP body to the NoahWebService at the server URL through
    /// IxmeTiaSoapUtils and reads the report of the reply into the report classes.
    /// TK_NOAH_GET_PATIENTS searches patients; TK_NOAH_BEWS answers the other messages, with a
    /// report in its data for the update.
    /// </summary>
    public class IxmeTiaDataService
    {
        /// <summary>
        /// Every operation of the NoahWebService takes the one SOAPAction its bindings declare.
        /// </summary>
        private static readonly string SOAP_ACTION = ((SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(
            typeof(TK_NOAH_BEWSSoapBinding).GetMethod("TK_NOAH_BEWS"), typeof(SoapDocumentMethodAttribute))).Action;

        private const string MESSAGE_CLINICIANS = "CLINICIANS";
        private const string MESSAGE_CLINICS = "CLINICS";
        private const string MESSAGE_PATIENT_UPDATE = "PATIENT_UPDATE";

        private const string STATUS_OK = "OK";

        /// <summary>
        /// Audiogram dates go out month first, as the module's audiogram dates are written.
        /// </summary>
        private const string DATE_FORMAT = "MM/dd/yyyy";

        /// <summary>
        /// The no-value and masked-without-level sentinels of the audiogram profile, written to the
        /// service as an empty level.
        /// </summary>
        private const decimal NO_VALUE = -100000M;
        private const decimal MASKED_NO_LEVEL = 100000M;

        private static readonly string[] FREQUENCIES = { "250", "500", "750", "1000", "1500", "2000", "3000", "4000", "6000", "8000" };

        /// <summary>
        /// With pRaiseServiceError a reply whose T_Status is not OK throws with the service's
        /// message; without it any reply counts, as a connection test needs. No report gives null.
        /// </summary>
        public static PatientInformation executePatientSearch(IxmeTiaWsParams pParams, string pPatientNbr, string pFirstName, string pLastName, string pDateOfBirth, bool pRaiseServiceError)
        {
            string body = "<typ:TK_NOAH_GET_PATIENTS>"
                + buildElement("T_PatientNumber", pPatientNbr)
                + buildElement("T_PatientFirstName", pFirstName)
                + buildElement("T_PatientLastName", pLastName)
                + buildElement("T_PatientDOB", pDateOfBirth)
                + "</typ:TK_NOAH_GET_PATIENTS>";
            string response = IxmeTiaSoapUtils.sendWebRequest(pParams.serverURL, SOAP_ACTION, body);

            string status = IxmeTiaSoapUtils.retrieveResponseElement(response, "<T_Status>");
            if (pRaiseServiceError && status != STATUS_OK)
            {
                string message = IxmeTiaSoapUtils.retrieveResponseElement(response, "<T_UserMessage>")
                    ?? IxmeTiaSoapUtils.retrieveResponseElement(response, "<T_Error>")
                    ?? status;
                throw new Exception("IxmeTia patient search failed: " + message);
            }
            return readReport<PatientInformation>(response);
        }

        public static MineTec.Clinicians.PatientInformation executeClinicianSearch(IxmeTiaWsParams pParams)
        {
            return readReport<MineTec.Clinicians.PatientInformation>(sendMessage(pParams, MESSAGE_CLINICIANS, string.Empty));
        }

        public static MineTec.Clinics.PatientInformation executeClinicSearch(IxmeTiaWsParams pParams)
        {
            return readReport<MineTec.Clinics.PatientInformation>(sendMessage(pParams, MESSAGE_CLINICS, string.Empty));
        }

        /// <summary>
        /// Sends the visit's patient with the visit as one audiogram, in the shape the patient
        /// search reads: clinic description as Clinic, the user's first name as Clinician.
        /// </summary>
        public static void executePatientUpdate(IxmeTiaWsParams pParams, VisitVO pVisit)
        {
            PatientInformationPatientVO patient = new PatientInformationPatientVO
            {
                PatientNbr = pVisit.patient.patientNbr,
                FirstName = pVisit.patient.firstName,
                MiddleName = pVisit.patient.middleName,
                LastName = pVisit.patient.lastName,
                DateOfBirth = pVisit.patient.birthdate,
                AudiogramVO = new PatientInformationPatientVOAudiogramVO[] { buildAudiogram(pVisit) }
            };
            PatientInformation report = new PatientInformation { Items = new object[] { patient } };

            sendMessage(pParams, MESSAGE_PATIENT_UPDATE, serializeReport(report));
        }

        private static PatientInformationPatientVOAudiogramVO buildAudiogram(VisitVO pVisit)
        {
            AudiogramProfVO left = pVisit.leftAudiogramProf;
            AudiogramProfVO right = pVisit.rightAudiogramProf;
            return new PatientInformationPatientVOAudiogramVO
            {
                AudiogramNbr = pVisit.id.ToString(),
                AudiogramDate = pVisit.visitDtm.ToString(DATE_FORMAT, CultureInfo.InvariantCulture),
                Clinic = pVisit.clinic.description,
                Clinician = pVisit.user.firstName,
                AirConductionPointsL = buildAirConductionPoints(left),
                AirConductionPointsR = buildAirConductionPoints(right),
                BoneConductionPointsL = buildBoneConductionPoints(left),
                BoneConductionPointsR = buildBoneConductionPoints(right),
                SrtLeft = left.srt,
                MclLeft = left.mcl,
                UclLeft = left.ucl,
                WrDbL = left.stimulus1,
                WrPercentL = left.percent1,
                WrMaskedLevelL = left.mask1,
                SrtRight = right.srt,
                MclRight = right.mcl,
                UclRight = right.ucl,
                WrDbR = right.stimulus1,
                WrPercentR = right.percent1,
                WrMaskedLevelR = right.mask1,
                TympTypeL = left.tympanometryType,
                TympPeakPressureL = left.pressure,
                TympEarCanalL = left.ecv,
                TympStaticCompL = left.compliance,
                TympTypeR = right.tympanometryType,
                TympPeakPressureR = right.pressure,
                TympEarCanalR = right.ecv,
                TympStaticCompR = right.compliance
            };
        }

        private static PointVO[] buildAirConductionPoints(AudiogramProfVO p)
        {
            return buildPoints(
                new decimal[] { p.ac1, p.ac2, p.ac2_5, p.ac3, p.ac3_5, p.ac4, p.ac5, p.ac6, p.ac7, p.ac8 },
                new decimal[] { p.ac1Masked, p.ac2Masked, p.ac25Masked, p.ac3Masked, p.ac35Masked, p.ac4Masked, p.ac5Masked, p.ac6Masked, p.ac7Masked, p.ac8Masked },
                new bool[] { p.isAC1NR, p.isAC2NR, p.isAC25NR, p.isAC3NR, p.isAC35NR, p.isAC4NR, p.isAC5NR, p.isAC6NR, p.isAC7NR, p.isAC8NR });
        }

        private static PointVO[] buildBoneConductionPoints(AudiogramProfVO p)
        {
            return buildPoints(
                new decimal[] { p.bc1, p.bc2, p.bc2_5, p.bc3, p.bc3_5, p.bc4, p.bc5, p.bc6, p.bc7, p.bc8 },
                new decimal[] { p.bc1Masked, p.bc2Masked, p.bc25Masked, p.bc3Masked, p.bc35Masked, p.bc4Masked, p.bc5Masked, p.bc6Masked, p.bc7Masked, p.bc8Masked },
                new bool[] { p.isBC1NR, p.isBC2NR, p.isBC25NR, p.isBC3NR, p.isBC35NR, p.isBC4NR, p.isBC5NR, p.isBC6NR, p.isBC7NR, p.isBC8NR });
        }

        /// <summary>
        /// One point per frequency. A mask level other than NO_VALUE marks the point masked;
        /// MASKED_NO_LEVEL sends it masked with an empty level.
        /// </summary>
        private static PointVO[] buildPoints(decimal[] pLevels, decimal[] pMaskLevels, bool[] pNoResponse)
        {
            PointVO[] points = new PointVO[FREQUENCIES.Length];
            for (int i = 0; i < points.Length; i++)
            {
                bool masked = pMaskLevels[i] != NO_VALUE;
                points[i] = new PointVO
                {
                    Frequency = FREQUENCIES[i],
                    HearingLevel = pLevels[i] == NO_VALUE ? string.Empty : pLevels[i].ToString(CultureInfo.InvariantCulture),
                    IsMasked = masked ? "Y" : "N",
                    MaskedLevel = (!masked || pMaskLevels[i] == MASKED_NO_LEVEL) ? string.Empty : pMaskLevels[i].ToString(CultureInfo.InvariantCulture),
                    IsNR = pNoResponse[i] ? "Y" : "N"
                };
            }
            return points;
        }

        private static string sendMessage(IxmeTiaWsParams pParams, string pMessageID, string pData)
        {
            string body = "<typ:TK_NOAH_BEWS>"
                + buildElement("NoahLocation", null)
                + buildElement("NoahUser", null)
                + buildElement("BusinessSystemUser", null)
                + buildElement("MessageID", pMessageID)
                + buildElement("data", pData)
                + "</typ:TK_NOAH_BEWS>";
            return IxmeTiaSoapUtils.sendWebRequest(pParams.serverURL, SOAP_ACTION, body);
        }

        /// <summary>
        /// sendWebRequest inserts the body as is, so each value is escaped here.
        /// </summary>
        private static string buildElement(string pName, string pValue)
        {
            return "<" + pName + ">" + SecurityElement.Escape(pValue ?? string.Empty) + "</" + pName + ">";
        }

        /// <summary>
        /// The reply's reports hold the report document escaped, split over report_el elements.
        /// </summary>
        private static T readReport<T>(string pResponseXML) where T : class
        {
            T report = null;
            string reports = IxmeTiaSoapUtils.retrieveResponseElement(pResponseXML, "<reports>");
            if (!string.IsNullOrEmpty(reports))
            {
                string reportXML = IxmeTiaSoapUtils.cleanReportElements(reports);
                report = (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(reportXML));
            }
            return report;
        }

        private static string serializeReport(object pReport)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            StringWriter writer = new StringWriter();
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(pReport.GetType()).Serialize(xmlWriter, pReport, namespaces);
            }
            return writer.ToString();
        }
    }
}
