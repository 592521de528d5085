/*
 * Reads and writes patient and audiogram records in a remote database by sending SQL text to a
 * FileMakerRemoteObject proxy, which returns a DataTable for queries and runs inserts through
 * executeUpdate. Every public method follows the same path: it builds the remoting URL from the
 * user setup, builds the ODBC parameters with buildConnectionParams, builds the SQL, and makes one
 * or more calls on the proxy. The user setup's database edition and version strings decide both
 * how queries filter and how the audiogram columns are read and written. The private get* helpers
 * turn each DataRow cell into a string, decimal or flag, and they swallow their own exceptions so
 * that one bad cell cannot stop a whole record.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

using NordeVia.PatientServices;

using Module.Classes.ValueHolders;
using Module.Classes.Utils;

using FileMakerDataServices;

namespace Module.Classes.Services
{
    /// <summary>
    /// Holds no state. Every method is static and takes what it needs from the UserSetupVO passed
    /// in, so calls can come in any order and there is no connection to open or close.
    /// </summary>
    public class HFServices
    {

        /// <summary>
        /// Runs a fixed query on the Patients table and throws away the result. The caller learns
        /// of success only because no exception is thrown: an unreachable server, wrong credentials
        /// or a bad data source all surface as exceptions from execute.
        /// </summary>
        public static void testConnection(UserSetupVO pUserSetup)
        {
			// Only the server address comes from the setup. The scheme, the port 8680 and the
			// object name are fixed, so they must match whatever the remote host publishes.
			string remoteLocation 	= "tcp://" + pUserSetup.hearFormUserSetup.serverAddress + ":8680/FileMakerRemoteObject.rem";

            // The filter on a fixed surname keeps the result small. Only whether the query runs
            // matters here, not what it returns.
            string sql = "Select \"NameLast\", \"NameFirst\", \"DateOfBirth\" From \"Patients\" Where \"NameLast\" = 'ABCD' Order By \"NameLast\", \"NameFirst\"";
            FileMakerOdbcParams connectionParams = buildConnectionParams(pUserSetup);
            // Activator.GetObject only builds a client proxy for the URL and does not contact the
            // server. A wrong address therefore fails on the execute call below, not here.
            FileMakerRemoteObject remoteObject = (FileMakerRemoteObject)Activator.GetObject(
                                                                        typeof(FileMakerDataServices.FileMakerRemoteObject),
                                                                        remoteLocation);

            // The DataTable returned is dropped on purpose. Any failure reaches the caller as an
            // exception.
            remoteObject.execute(connectionParams, sql);
        }

        /// <summary>
        /// Copies the HearForm part of the user setup into a new FileMakerOdbcParams. The version
        /// is picked by matching the setup's text exactly. getPatients, isFMServerAdvanced and the
        /// other public methods all call this, so a change here changes every query.
        /// </summary>
        private static FileMakerOdbcParams buildConnectionParams(UserSetupVO pUserSetup)
        {

            FileMakerOdbcParams connectionParams = new FileMakerOdbcParams();
            // The match is exact and case-sensitive. A setup string that matches none of the six
            // cases leaves version unset by this method, and isFMServerAdvanced then counts it as
            // not a Server Advanced edition.
            if (pUserSetup.hearFormUserSetup.fileMakerVersion == "FileMaker Pro 9")
            {
                connectionParams.version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_9;
            }
            else if (pUserSetup.hearFormUserSetup.fileMakerVersion == "FileMaker Pro 10")
            {
                connectionParams.version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_10;
            }
            else if (pUserSetup.hearFormUserSetup.fileMakerVersion == "FileMaker Pro 11")
            {
                connectionParams.version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_11;
            }
            else if (pUserSetup.hearFormUserSetup.fileMakerVersion == "FileMaker Server Advanced 9")
            {
                connectionParams.version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_9;
            }
            else if (pUserSetup.hearFormUserSetup.fileMakerVersion == "FileMaker Server Advanced 10")
            {
                connectionParams.version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_10;
            }
            else if (pUserSetup.hearFormUserSetup.fileMakerVersion == "FileMaker Server Advanced 11")
            {
                connectionParams.version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_11;
            }
            // The ODBC host is always "localhost", while the remoting URL uses the configured
            // server address. These two addresses are set separately, so changing one does not
            // change the other.
            connectionParams.host = "localhost";
            // Port, user ID, password and data source come straight from the setup without checks.
            // Empty values are passed on, and whether they work is decided on the remote side.
            connectionParams.port = pUserSetup.hearFormUserSetup.serverPort;
            connectionParams.userID = pUserSetup.hearFormUserSetup.databaseID;
            connectionParams.password = pUserSetup.hearFormUserSetup.databasePwd;
            connectionParams.dataSource = pUserSetup.hearFormUserSetup.datasource;

            return connectionParams;
        }

        /// <summary>
        /// Searches Patients with the criteria and returns one PatientVO per row, in the order the
        /// query sorts them. When pLoadVisits is true, it runs a second query for each patient to
        /// attach their audiograms. Otherwise each patient gets an empty visits array. A failed
        /// query or bad patient key throws and returns no partial list.
        /// </summary>
        public static List<PatientVO> getPatients(UserSetupVO pUserSetup, PatientVO pPatientCriteria, bool pLoadVisits)
        {
            List<PatientVO> patients = new List<PatientVO>();

			// Same URL pattern as the other public methods. All of them reach the remote object on
			// the same port and path.
			string remoteLocation 	= "tcp://" + pUserSetup.hearFormUserSetup.serverAddress + ":8680/FileMakerRemoteObject.rem";

            string sqlPatients = string.Empty;

            // Server Advanced editions get exact, case-sensitive matches. The other editions get
            // case-insensitive substring matches. This decides how forgiving the search is.
            if (isFMServerAdvanced(pUserSetup))
            {
                // "Where 1=1" is always true. It lets each optional filter below begin with AND,
                // whichever filters end up present.
                sqlPatients = "Select \"Key\", \"NameLast\", \"NameFirst\", \"NameMiddle\", \"DateOfBirth\" From \"Patients\" Where 1=1";

                // Each name filter is added only when its criterion is non-empty, so blank
                // criteria widen the search instead of matching blank names.
                if (!string.IsNullOrEmpty(pPatientCriteria.lastName))
                {
                    sqlPatients += " AND \"NameLast\" = '" + FileMakerDataService.escapeValue(pPatientCriteria.lastName) + "'";
                }
                if (!string.IsNullOrEmpty(pPatientCriteria.middleName))
                {
                    sqlPatients += "   AND \"NameMiddle\" = '" + FileMakerDataService.escapeValue(pPatientCriteria.middleName) + "'";
                }
                if (!string.IsNullOrEmpty(pPatientCriteria.firstName))
                {
                    sqlPatients += "   AND \"NameFirst\" = '" + FileMakerDataService.escapeValue(pPatientCriteria.firstName) + "'";
                }
                // The birthdate filter is skipped when DateHelper.isValidDate rejects the text, so
                // a malformed date is ignored rather than failing the search.
                if (DateHelper.isValidDate(pPatientCriteria.birthdate))
                {
                    // DateTime.Parse reads the text in the current culture. The result depends on
                    // the machine's date format as well as on what isValidDate accepted.
                    DateTime dBirthdate = DateTime.Parse(pPatientCriteria.birthdate);
                    // The date is matched through three separate numeric columns instead of a date
                    // literal. For example, 9 March 1975 adds DateOfBirthYear = 1975,
                    // DateOfBirthMonth = 3 and DateOfBirthDay = 9, with no quotes around the
                    // numbers.
                    sqlPatients += "   AND \"DateOfBirthYear\" = " + dBirthdate.Year.ToString();
                    sqlPatients += "   AND \"DateOfBirthMonth\" = " + dBirthdate.Month.ToString();
                    sqlPatients += "   AND \"DateOfBirthDay\" = " + dBirthdate.Day.ToString();
                }

                // Sorting is on the raw names, so in this branch upper and lower case may order
                // differently.
                sqlPatients += " Order By \"NameLast\", \"NameFirst\"";

            }
            else
            {
                // This branch has no "1=1". The last-name LIKE below is always present and serves
                // as the first condition.
                sqlPatients = "Select \"Key\", \"NameLast\", \"NameFirst\", \"NameMiddle\", \"DateOfBirth\" From \"Patients\"";

                // UPPER on both sides makes the match case-insensitive. The % wildcards on both
                // ends match the text anywhere in the name, so "mit" matches "Smith".
                sqlPatients += " Where UPPER(\"NameLast\") LIKE UPPER('%" + FileMakerDataService.escapeValue(pPatientCriteria.lastName) + "%')";

                // Only the middle name is optional here. The first-name filter below is added even
                // when that criterion is empty, unlike in the exact-match branch.
                if (!string.IsNullOrEmpty(pPatientCriteria.middleName))
                {
                    sqlPatients += "   AND UPPER(\"NameMiddle\") LIKE UPPER('%" + FileMakerDataService.escapeValue(pPatientCriteria.middleName) + "%')";
                }
                sqlPatients += "   AND UPPER(\"NameFirst\") LIKE UPPER('%" + FileMakerDataService.escapeValue(pPatientCriteria.firstName) + "%')";


                // Same three-column birthdate filter as in the exact-match branch, with the same
                // culture-dependent parse.
                if (DateHelper.isValidDate(pPatientCriteria.birthdate))
                {
                    DateTime dBirthdate = DateTime.Parse(pPatientCriteria.birthdate);
                    sqlPatients += "   AND \"DateOfBirthYear\" = " + dBirthdate.Year.ToString();
                    sqlPatients += "   AND \"DateOfBirthMonth\" = " + dBirthdate.Month.ToString();
                    sqlPatients += "   AND \"DateOfBirthDay\" = " + dBirthdate.Day.ToString();
                }

                // Sorting on UPPER keeps the order case-insensitive, matching the case-insensitive
                // filter above.
                sqlPatients += " Order By UPPER(\"NameLast\"), UPPER(\"NameFirst\")";
            }

            // The same params and proxy serve the patient query and every visit query below.
            FileMakerOdbcParams connectionParams = buildConnectionParams(pUserSetup);
            // A single proxy is built once and reused inside the loop, so each visit lookup does
            // not create another one.
            FileMakerRemoteObject remoteObject = (FileMakerRemoteObject)Activator.GetObject(
                                                                        typeof(FileMakerDataServices.FileMakerRemoteObject),
                                                                        remoteLocation);

            // If this throws, nothing is returned. The exception reaches the caller.
            DataTable patientTable = remoteObject.execute(connectionParams, sqlPatients);

            // Reassigned on each pass. Each pass creates a new PatientVO, so patients in the list
            // never share an object.
            PatientVO newPatient = null;
            foreach (DataRow row in patientTable.Rows)
            {
                // buildPatient reads only Key, the three name columns and DateOfBirth from the
                // row.
                newPatient = buildPatient(row);

                // With visits requested, each patient row costs one more query, so a search that
                // returns N patients makes N + 1 calls.
                if (pLoadVisits)
                {
                    // The selected columns must include every name that buildVisits reads from the
                    // row. A column dropped here makes the matching DataRow lookup fail, and that
                    // visit is logged and skipped.
                    StringBuilder sql = new StringBuilder("Select ");
                    sql.Append("\"Key\", \"KeyAudiogramNumber\",\"DateOfTest\",\"OfficeAssigned\",\"ClinicianFullName\",");

                    // Left air conduction: for each of ten frequencies from 250 to 8000, a
                    // threshold, a masking flag and a no-response flag, in that order.
                    sql.Append("\"L250\",\"MaskA250L\",\"NRA250L\",\"L500\",\"MaskA500L\",\"NRA500L\",\"L750\",\"MaskA750L\",\"NRA750L\",\"L1000\",\"MaskA1000L\",\"NRA1000L\",\"L1500\",\"MaskA1500L\",\"NRA1500L\",\"L2000\",\"MaskA2000L\",\"NRA2000L\",\"L3000\",\"MaskA3000L\",\"NRA3000L\",\"L4000\",\"MaskA4000L\",\"NRA4000L\",\"L6000\",\"MaskA6000L\",\"NRA6000L\",\"L8000\",\"MaskA8000L\",\"NRA8000L\",");

                    // Right air conduction, with the same ten frequencies and the same three
                    // columns per frequency as the left.
                    sql.Append("\"R250\",\"MaskA250R\",\"NRA250R\",\"R500\",\"MaskA500R\",\"NRA500R\",\"R750\",\"MaskA750R\",\"NRA750R\",\"R1000\",\"MaskA1000R\",\"NRA1000R\",\"R1500\",\"MaskA1500R\",\"NRA1500R\",\"R2000\",\"MaskA2000R\",\"NRA2000R\",\"R3000\",\"MaskA3000R\",\"NRA3000R\",\"R4000\",\"MaskA4000R\",\"NRA4000R\",\"R6000\",\"MaskA6000R\",\"NRA6000R\",\"R8000\",\"MaskA8000R\",\"NRA8000R\",");

                    // Bone conduction lists nine frequencies and has no 8000 column. That is why
                    // buildVisits sets the eighth bone no-response flag to false instead of
                    // reading it.
                    sql.Append("\"LBone250\",\"MaskB250L\",\"NRB250L\",\"LBone500\",\"MaskB500L\",\"NRB500L\",\"LBone750\",\"MaskB750L\",\"NRB750L\",\"LBone1000\",\"MaskB1000L\",\"NRB1000L\",\"LBone1500\",\"MaskB1500L\",\"NRB1500L\",\"LBone2000\",\"MaskB2000L\",\"NRB2000L\",\"LBone3000\",\"MaskB3000L\",\"NRB3000L\",\"LBone4000\",\"MaskB4000L\",\"NRB4000L\",\"LBone6000\",\"MaskB6000L\",\"NRB6000L\",");

                    sql.Append("\"RBone250\",\"MaskB250R\",\"NRB250R\",\"RBone500\",\"MaskB500R\",\"NRB500R\",\"RBone750\",\"MaskB750R\",\"NRB750R\",\"RBone1000\",\"MaskB1000R\",\"NRB1000R\",\"RBone1500\",\"MaskB1500R\",\"NRB1500R\",\"RBone2000\",\"MaskB2000R\",\"NRB2000R\",\"RBone3000\",\"MaskB3000R\",\"NRB3000R\",\"RBone4000\",\"MaskB4000R\",\"NRB4000R\",\"RBone6000\",\"MaskB6000R\",\"NRB6000R\",");

                    // Speech and discrimination columns for the left ear. buildVisits reads them
                    // with getHFValueStr, so any column type is kept as text.
                    sql.Append("\"LSRT\",\"LSRTMask\",\"LMCL\",\"LLDL\",\"LDISP\",\"LDIS\",\"LDISPMask\",\"LDISPNoise\",\"LDISNoise\",\"LDISPNoiseNoise\",");

                    // Right-ear counterparts of the speech columns above, read the same way.
                    sql.Append("\"RSRT\",\"RSRTMask\",\"RMCL\",\"RLDL\",\"RDISP\",\"RDIS\",\"RDISPMask\",\"RDISPNoise\",\"RDISNoise\",\"RDISPNoiseNoise\",");

                    // The tympanometry columns are always selected, but buildVisits copies them
                    // only when the setup says "HearForm 8".
                    sql.Append("\"TympTypeLeft\",\"TympPPLeft\",\"TympSCLeft\",\"TympECVLeft\",\"TympGradientLeft\",");

                    // The trailing space before "From" matters because the next append begins
                    // without one.
                    sql.Append("\"TympPTF\",\"TympType\",\"TympPP\",\"TympSC\",\"TympECV\",\"TympGradient\" ");

                    // The Audiogram table is read with the same Key that Patients uses, so visits
                    // join to a patient by that key alone.
                    sql.Append("From \"Audiogram\" ");
                    // The type of the Key literal depends on the version. "HearForm 11" compares
                    // it as quoted text, and every other version compares it as a bare number.
                    if (pUserSetup.hearFormUserSetup.hearFormVersion == "HearForm 11")
                    {
                        // The patient number is escaped and quoted as a text literal.
                        sql.Append("Where \"Key\" = '" + FileMakerDataService.escapeValue(newPatient.patientNbr) + "' ");
                    }
                    else
                    {
                        // formatNumericKey normalises the key to an invariant-culture number. A
                        // key that does not parse as a number throws here and ends the whole
                        // getPatients call.
                        sql.Append("Where \"Key\" = " + formatNumericKey(newPatient.patientNbr) + " ");
                    }
                    // Newest test date first. Ties on the same date fall back to the higher
                    // audiogram number first, so buildVisits returns visits in that order.
                    sql.Append("Order By \"DateOfTest\" Desc, \"KeyAudiogramNumber\" Desc");

                    // Only the visit query is logged. The patient search query is not.
                    LogHelper.LOG.Debug("HFServices.getPatients: " + sql.ToString());
                    DataTable visitTable = remoteObject.execute(connectionParams, sql.ToString());
                    // buildVisits skips rows it cannot convert, so a patient can end up with fewer
                    // visits than the query returned rows.
                    newPatient.visits = buildVisits(pUserSetup, visitTable);
                }
                else
                {
                    // An empty array rather than null, so callers can always read visits.Length.
                    newPatient.visits = new VisitVO[0];
                }
                patients.Add(newPatient);
            }
            return patients;
        }

        /// <summary>
        /// Maps one Patients row to a PatientVO. Name fields never come back null, because
        /// getHFValue turns a missing or non-string cell into an empty string.
        /// </summary>
        private static PatientVO buildPatient(DataRow pRow)
        {
            PatientVO patient = new PatientVO();

            // Key is read with ToString rather than through a helper. A null in the database gives
            // DBNull, whose ToString is an empty string, and a numeric key gives its
            // culture-formatted digits.
            patient.patientNbr = pRow["Key"].ToString();
            patient.firstName = getHFValue(pRow, "NameFirst");
            patient.middleName = getHFValue(pRow, "NameMiddle");
            patient.lastName = getHFValue(pRow, "NameLast");
            // The date goes through two steps. getDateValue gives a short date in the current
            // culture, or an empty string, and DateHelper.convertToSystemDateFormat then reformats
            // it.
            patient.birthdate = DateHelper.convertToSystemDateFormat(getDateValue(pRow, "DateOfBirth"));

            return patient;
        }

        /// <summary>
        /// Turns each Audiogram row into a VisitVO and returns them in row order. Each row is
        /// converted inside its own try, so one failing row is logged and left out and the rest
        /// still come back. An empty table gives an empty array.
        /// </summary>
        private static VisitVO[] buildVisits(UserSetupVO pUserSetup, DataTable pTable)
        {
            List<VisitVO> visits = new List<VisitVO>();
            foreach (DataRow row in pTable.Rows)
            {
                // The try covers the whole row, so any failure drops the row: a DBNull test date,
                // a missing column, or a null profile object.
                try
                {
                    // Starts from the converter's default visit. The assignments below write
                    // straight into leftAudiogramProf and rightAudiogramProf, so both must already
                    // exist on the returned object.
                    VisitVO visit = AudiogramConverter.buildDefaultVisit(null, null, null);
                    // This is a direct cast. A null DateOfTest is DBNull, and the cast throws, so
                    // the row is skipped instead of getting a made-up date.
                    visit.visitDtm = (DateTime)row["DateOfTest"];

                    visit.clinic = new ClinicVO();
                    // "as string" gives null, not an exception, when the cell is DBNull or not
                    // text. Clinic description and clinician name can therefore be null.
                    visit.clinic.description = row["OfficeAssigned"] as string;

                    visit.user = new UserVO();
                    // The whole ClinicianFullName text goes into firstName. No split into first
                    // and last name is done.
                    visit.user.firstName = row["ClinicianFullName"] as string;

                    //Left
                    visit.leftAudiogramProf.ac1 = getHFThresholdValue(row, "L250");
                    // Air conduction thresholds map frequency to field: 250 to ac1, 500 to ac2,
                    // 750 to ac2_5, 1000 to ac3, 1500 to ac3_5, 2000 to ac4, 3000 to ac5, 4000 to
                    // ac6, 6000 to ac7, 8000 to ac8. "NR", empty or unparsable cells become the
                    // no-value sentinel.
                    visit.leftAudiogramProf.ac2 = getHFThresholdValue(row, "L500");
                    visit.leftAudiogramProf.ac2_5 = getHFThresholdValue(row, "L750");
                    visit.leftAudiogramProf.ac3 = getHFThresholdValue(row, "L1000");
                    visit.leftAudiogramProf.ac3_5 = getHFThresholdValue(row, "L1500");
                    visit.leftAudiogramProf.ac4 = getHFThresholdValue(row, "L2000");
                    visit.leftAudiogramProf.ac5 = getHFThresholdValue(row, "L3000");
                    visit.leftAudiogramProf.ac6 = getHFThresholdValue(row, "L4000");
                    visit.leftAudiogramProf.ac7 = getHFThresholdValue(row, "L6000");
                    visit.leftAudiogramProf.ac8 = getHFThresholdValue(row, "L8000");

                    // Masking flags use the same frequency-to-field mapping. Only the exact text
                    // "Masking" gives the true value, and anything else gives the no-value
                    // sentinel.
                    visit.leftAudiogramProf.ac1Masked = getHFThresholdMasking(row, "MaskA250L");
                    visit.leftAudiogramProf.ac2Masked = getHFThresholdMasking(row, "MaskA500L");
                    visit.leftAudiogramProf.ac25Masked = getHFThresholdMasking(row, "MaskA750L");
                    visit.leftAudiogramProf.ac3Masked = getHFThresholdMasking(row, "MaskA1000L");
                    visit.leftAudiogramProf.ac35Masked = getHFThresholdMasking(row, "MaskA1500L");
                    visit.leftAudiogramProf.ac4Masked = getHFThresholdMasking(row, "MaskA2000L");
                    visit.leftAudiogramProf.ac5Masked = getHFThresholdMasking(row, "MaskA3000L");
                    visit.leftAudiogramProf.ac6Masked = getHFThresholdMasking(row, "MaskA4000L");
                    visit.leftAudiogramProf.ac7Masked = getHFThresholdMasking(row, "MaskA6000L");
                    visit.leftAudiogramProf.ac8Masked = getHFThresholdMasking(row, "MaskA8000L");

                    // No-response flags are true only when the cell holds exactly "NR". A
                    // threshold cell holding "NR" sets its value to the sentinel but does not set
                    // this flag.
                    visit.leftAudiogramProf.isAC1NR = getHFThresholdNR(row, "NRA250L");
                    visit.leftAudiogramProf.isAC2NR = getHFThresholdNR(row, "NRA500L");
                    visit.leftAudiogramProf.isAC25NR = getHFThresholdNR(row, "NRA750L");
                    visit.leftAudiogramProf.isAC3NR = getHFThresholdNR(row, "NRA1000L");
                    visit.leftAudiogramProf.isAC35NR = getHFThresholdNR(row, "NRA1500L");
                    visit.leftAudiogramProf.isAC4NR = getHFThresholdNR(row, "NRA2000L");
                    visit.leftAudiogramProf.isAC5NR = getHFThresholdNR(row, "NRA3000L");
                    visit.leftAudiogramProf.isAC6NR = getHFThresholdNR(row, "NRA4000L");
                    visit.leftAudiogramProf.isAC7NR = getHFThresholdNR(row, "NRA6000L");
                    visit.leftAudiogramProf.isAC8NR = getHFThresholdNR(row, "NRA8000L");

                    // Bone conduction uses the same names from bc1 to bc7, but it stops at 6000,
                    // so nothing is read into an eighth bone field.
                    visit.leftAudiogramProf.bc1 = getHFThresholdValue(row, "LBone250");
                    visit.leftAudiogramProf.bc2 = getHFThresholdValue(row, "LBone500");
                    visit.leftAudiogramProf.bc2_5 = getHFThresholdValue(row, "LBone750");
                    visit.leftAudiogramProf.bc3 = getHFThresholdValue(row, "LBone1000");
                    visit.leftAudiogramProf.bc3_5 = getHFThresholdValue(row, "LBone1500");
                    visit.leftAudiogramProf.bc4 = getHFThresholdValue(row, "LBone2000");
                    visit.leftAudiogramProf.bc5 = getHFThresholdValue(row, "LBone3000");
                    visit.leftAudiogramProf.bc6 = getHFThresholdValue(row, "LBone4000");
                    visit.leftAudiogramProf.bc7 = getHFThresholdValue(row, "LBone6000");

                    // Bone masking flags for the same nine frequencies, read exactly like the air
                    // masking flags above.
                    visit.leftAudiogramProf.bc1Masked = getHFThresholdMasking(row, "MaskB250L");
                    visit.leftAudiogramProf.bc2Masked = getHFThresholdMasking(row, "MaskB500L");
                    visit.leftAudiogramProf.bc25Masked = getHFThresholdMasking(row, "MaskB750L");
                    visit.leftAudiogramProf.bc3Masked = getHFThresholdMasking(row, "MaskB1000L");
                    visit.leftAudiogramProf.bc35Masked = getHFThresholdMasking(row, "MaskB1500L");
                    visit.leftAudiogramProf.bc4Masked = getHFThresholdMasking(row, "MaskB2000L");
                    visit.leftAudiogramProf.bc5Masked = getHFThresholdMasking(row, "MaskB3000L");
                    visit.leftAudiogramProf.bc6Masked = getHFThresholdMasking(row, "MaskB4000L");
                    visit.leftAudiogramProf.bc7Masked = getHFThresholdMasking(row, "MaskB6000L");

                    // Bone no-response flags for the nine bone frequencies. Like the air flags,
                    // they come only from the NRB columns.
                    visit.leftAudiogramProf.isBC1NR = getHFThresholdNR(row, "NRB250L");
                    visit.leftAudiogramProf.isBC2NR = getHFThresholdNR(row, "NRB500L");
                    visit.leftAudiogramProf.isBC25NR = getHFThresholdNR(row, "NRB750L");
                    visit.leftAudiogramProf.isBC3NR = getHFThresholdNR(row, "NRB1000L");
                    visit.leftAudiogramProf.isBC35NR = getHFThresholdNR(row, "NRB1500L");
                    visit.leftAudiogramProf.isBC4NR = getHFThresholdNR(row, "NRB2000L");
                    visit.leftAudiogramProf.isBC5NR = getHFThresholdNR(row, "NRB3000L");
                    visit.leftAudiogramProf.isBC6NR = getHFThresholdNR(row, "NRB4000L");
                    visit.leftAudiogramProf.isBC7NR = getHFThresholdNR(row, "NRB6000L");
                    // There is no 8000 bone column, so the flag is set to false here rather than
                    // left as the default visit had it.
                    visit.leftAudiogramProf.isBC8NR = false;

                    // Speech results are kept as text. getHFValueStr turns DBNull into an empty
                    // string and formats numbers in the current culture.
                    visit.leftAudiogramProf.srt = getHFValueStr(row, "LSRT");
                    visit.leftAudiogramProf.masking = getHFValueStr(row, "LSRTMask");
                    visit.leftAudiogramProf.mcl = getHFValueStr(row, "LMCL");
                    visit.leftAudiogramProf.ucl = getHFValueStr(row, "LLDL");
                
                    // The LDIS* columns fill two sets of percent, stimulus and mask, called 1 and
                    // 2. The columns with "Noise" in their names go to set 2.
                    visit.leftAudiogramProf.percent1 = getHFValueStr(row, "LDISP");
                    visit.leftAudiogramProf.stimulus1 = getHFValueStr(row, "LDIS");
                    visit.leftAudiogramProf.mask1 = getHFValueStr(row, "LDISPMask");
                    visit.leftAudiogramProf.percent2 = getHFValueStr(row, "LDISPNoise");
                    visit.leftAudiogramProf.stimulus2 = getHFValueStr(row, "LDISNoise");
                    visit.leftAudiogramProf.mask2 = getHFValueStr(row, "LDISPNoiseNoise");
                                                                        

                    //Right
                    visit.rightAudiogramProf.ac1 = getHFThresholdValue(row, "R250");
                    // The right ear repeats the left-ear mapping field for field, reading the
                    // R-prefixed and R-suffixed columns.
                    visit.rightAudiogramProf.ac2 = getHFThresholdValue(row, "R500");
                    visit.rightAudiogramProf.ac2_5 = getHFThresholdValue(row, "R750");
                    visit.rightAudiogramProf.ac3 = getHFThresholdValue(row, "R1000");
                    visit.rightAudiogramProf.ac3_5 = getHFThresholdValue(row, "R1500");
                    visit.rightAudiogramProf.ac4 = getHFThresholdValue(row, "R2000");
                    visit.rightAudiogramProf.ac5 = getHFThresholdValue(row, "R3000");
                    visit.rightAudiogramProf.ac6 = getHFThresholdValue(row, "R4000");
                    visit.rightAudiogramProf.ac7 = getHFThresholdValue(row, "R6000");
                    visit.rightAudiogramProf.ac8 = getHFThresholdValue(row, "R8000");

                    visit.rightAudiogramProf.ac1Masked = getHFThresholdMasking(row, "MaskA250R");
                    visit.rightAudiogramProf.ac2Masked = getHFThresholdMasking(row, "MaskA500R");
                    visit.rightAudiogramProf.ac25Masked = getHFThresholdMasking(row, "MaskA750R");
                    visit.rightAudiogramProf.ac3Masked = getHFThresholdMasking(row, "MaskA1000R");
                    visit.rightAudiogramProf.ac35Masked = getHFThresholdMasking(row, "MaskA1500R");
                    visit.rightAudiogramProf.ac4Masked = getHFThresholdMasking(row, "MaskA2000R");
                    visit.rightAudiogramProf.ac5Masked = getHFThresholdMasking(row, "MaskA3000R");
                    visit.rightAudiogramProf.ac6Masked = getHFThresholdMasking(row, "MaskA4000R");
                    visit.rightAudiogramProf.ac7Masked = getHFThresholdMasking(row, "MaskA6000R");
                    visit.rightAudiogramProf.ac8Masked = getHFThresholdMasking(row, "MaskA8000R");

                    visit.rightAudiogramProf.isAC1NR = getHFThresholdNR(row, "NRA250R");
                    visit.rightAudiogramProf.isAC2NR = getHFThresholdNR(row, "NRA500R");
                    visit.rightAudiogramProf.isAC25NR = getHFThresholdNR(row, "NRA750R");
                    visit.rightAudiogramProf.isAC3NR = getHFThresholdNR(row, "NRA1000R");
                    visit.rightAudiogramProf.isAC35NR = getHFThresholdNR(row, "NRA1500R");
                    visit.rightAudiogramProf.isAC4NR = getHFThresholdNR(row, "NRA2000R");
                    visit.rightAudiogramProf.isAC5NR = getHFThresholdNR(row, "NRA3000R");
                    visit.rightAudiogramProf.isAC6NR = getHFThresholdNR(row, "NRA4000R");
                    visit.rightAudiogramProf.isAC7NR = getHFThresholdNR(row, "NRA6000R");
                    visit.rightAudiogramProf.isAC8NR = getHFThresholdNR(row, "NRA8000R");

                    // Right bone conduction, nine frequencies up to 6000, the same as the left
                    // side.
                    visit.rightAudiogramProf.bc1 = getHFThresholdValue(row, "RBone250");
                    visit.rightAudiogramProf.bc2 = getHFThresholdValue(row, "RBone500");
                    visit.rightAudiogramProf.bc2_5 = getHFThresholdValue(row, "RBone750");
                    visit.rightAudiogramProf.bc3 = getHFThresholdValue(row, "RBone1000");
                    visit.rightAudiogramProf.bc3_5 = getHFThresholdValue(row, "RBone1500");
                    visit.rightAudiogramProf.bc4 = getHFThresholdValue(row, "RBone2000");
                    visit.rightAudiogramProf.bc5 = getHFThresholdValue(row, "RBone3000");
                    visit.rightAudiogramProf.bc6 = getHFThresholdValue(row, "RBone4000");
                    visit.rightAudiogramProf.bc7 = getHFThresholdValue(row, "RBone6000");

                    // Right bone masking flags, read exactly like the left.
                    visit.rightAudiogramProf.bc1Masked = getHFThresholdMasking(row, "MaskB250R");
                    visit.rightAudiogramProf.bc2Masked = getHFThresholdMasking(row, "MaskB500R");
                    visit.rightAudiogramProf.bc25Masked = getHFThresholdMasking(row, "MaskB750R");
                    visit.rightAudiogramProf.bc3Masked = getHFThresholdMasking(row, "MaskB1000R");
                    visit.rightAudiogramProf.bc35Masked = getHFThresholdMasking(row, "MaskB1500R");
                    visit.rightAudiogramProf.bc4Masked = getHFThresholdMasking(row, "MaskB2000R");
                    visit.rightAudiogramProf.bc5Masked = getHFThresholdMasking(row, "MaskB3000R");
                    visit.rightAudiogramProf.bc6Masked = getHFThresholdMasking(row, "MaskB4000R");
                    visit.rightAudiogramProf.bc7Masked = getHFThresholdMasking(row, "MaskB6000R");

                    // Right bone no-response flags, read only from the NRB columns, like the left.
                    visit.rightAudiogramProf.isBC1NR = getHFThresholdNR(row, "NRB250R");
                    visit.rightAudiogramProf.isBC2NR = getHFThresholdNR(row, "NRB500R");
                    visit.rightAudiogramProf.isBC25NR = getHFThresholdNR(row, "NRB750R");
                    visit.rightAudiogramProf.isBC3NR = getHFThresholdNR(row, "NRB1000R");
                    visit.rightAudiogramProf.isBC35NR = getHFThresholdNR(row, "NRB1500R");
                    visit.rightAudiogramProf.isBC4NR = getHFThresholdNR(row, "NRB2000R");
                    visit.rightAudiogramProf.isBC5NR = getHFThresholdNR(row, "NRB3000R");
                    visit.rightAudiogramProf.isBC6NR = getHFThresholdNR(row, "NRB4000R");
                    visit.rightAudiogramProf.isBC7NR = getHFThresholdNR(row, "NRB6000R");
                    // Set explicitly for the same reason as on the left: no 8000 bone column
                    // exists.
                    visit.rightAudiogramProf.isBC8NR = false;

                    // Right-ear speech values, kept as text just like the left.
                    visit.rightAudiogramProf.srt = getHFValueStr(row, "RSRT");
                    visit.rightAudiogramProf.masking = getHFValueStr(row, "RSRTMask");
                    visit.rightAudiogramProf.mcl = getHFValueStr(row, "RMCL");
                    visit.rightAudiogramProf.ucl = getHFValueStr(row, "RLDL");
                
                    // Right-ear discrimination sets, mapped the same way as the left-ear ones.
                    visit.rightAudiogramProf.percent1 = getHFValueStr(row, "RDISP");
                    visit.rightAudiogramProf.stimulus1 = getHFValueStr(row, "RDIS");
                    visit.rightAudiogramProf.mask1 = getHFValueStr(row, "RDISPMask");
                    visit.rightAudiogramProf.percent2 = getHFValueStr(row, "RDISPNoise");
                    visit.rightAudiogramProf.stimulus2 = getHFValueStr(row, "RDISNoise");
                    visit.rightAudiogramProf.mask2 = getHFValueStr(row, "RDISPNoiseNoise");
                                                                        

                    // Only "HearForm 8" copies tympanometry from the row. For any other version
                    // these fields keep whatever buildDefaultVisit gave them, even though the
                    // columns were selected.
                    if (pUserSetup.hearFormUserSetup.hearFormVersion == "HearForm 8")
                    {
                        // Columns without a side in their name fill the right ear, and the
                        // "Left"-suffixed ones fill the left. A non-text cell gives null through
                        // "as string".
                        visit.leftAudiogramProf.tympanometryType = row["TympTypeLeft"] as string;
                        visit.leftAudiogramProf.pressure = row["TympPPLeft"] as string;
                        visit.leftAudiogramProf.compliance = row["TympSCLeft"] as string;
                        visit.leftAudiogramProf.ecv = row["TympECVLeft"] as string;
                        visit.leftAudiogramProf.gradient = row["TympGradientLeft"] as string;

                        // The probe tone is a single value for the visit, not a per-ear value.
                        visit.probeTone = row["TympPTF"] as string;

                        visit.rightAudiogramProf.tympanometryType = row["TympType"] as string;
                        visit.rightAudiogramProf.pressure = row["TympPP"] as string;
                        visit.rightAudiogramProf.compliance = row["TympSC"] as string;
                        visit.rightAudiogramProf.ecv = row["TympECV"] as string;
                        visit.rightAudiogramProf.gradient = row["TympGradient"] as string;
                    }
                    // Added only after every assignment succeeded, so a row never appears
                    // half-filled.
                    visits.Add(visit);
                }
                catch (Exception ex)
                {
                    // The error is logged and the loop moves on. The caller cannot tell from the
                    // result that a row was dropped.
                    LogHelper.LOG.Error("HFServices.buildVisits", ex);
                }
            }

            // Returns a new array copied from the list. Changing it does not affect any state held
            // here.
            return visits.ToArray();
        }

        /// <summary>
        /// Reads a text cell. It returns an empty string when the cell is DBNull or not a string,
        /// and also when the column name is not in the row.
        /// </summary>
        private static string getHFValue(DataRow pRow, string pColumn)
        {
            string value = string.Empty;

            try
            {
                // "as string" does not convert, so a numeric column would come back empty here.
                // getHFValueStr is the helper that converts.
                value = pRow[pColumn] as string;
                if (value == null)
                {
                    value = string.Empty;
                }
            }
            catch (Exception e)
            {
                // A missing column makes the DataRow indexer throw, and the exception is turned
                // into an empty string.
                value = string.Empty;
            }

            return value;
        }

        /// <summary>
        /// Like getHFValue, but it converts any cell type with ToString. Numbers and dates come
        /// back as text formatted in the current culture.
        /// </summary>
        private static string getHFValueStr(DataRow pRow, string pColumn)
        {
            string value = string.Empty;

            try
            {
                // A DataRow cell for a database null is DBNull.Value, not null, so the null check
                // below rarely fires. DBNull's ToString gives an empty string anyway.
                object cellValue = pRow[pColumn];
                if (cellValue == null)
                {
                    value = string.Empty;
                }
                else
                {
                    // For example, a decimal 45 becomes "45", and a DBNull becomes "".
                    value = cellValue.ToString();
                }
            }
            catch (Exception e)
            {
                // A missing column gives an empty string rather than an exception.
                value = string.Empty;
            }

            return value;
        }

        /// <summary>
        /// Parses a threshold cell into a decimal. The no-value sentinel stands for empty, "NR",
        /// non-text and unparsable cells, so callers cannot tell those cases apart from the value
        /// alone.
        /// </summary>
        private static decimal getHFThresholdValue(DataRow pRow, string pColumn)
        {
            // The sentinel is the starting value, so every path that does not parse returns it.
            decimal value = AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;

            try
            {
                // A numeric column type gives null here through "as string", and so the sentinel,
                // even when the cell holds a number.
                string strValue = pRow[pColumn] as string;

                // "NR" is matched exactly and case-sensitively. "nr" would reach
                // Convert.ToDecimal, throw, and still end up as the sentinel.
                if (strValue != null && strValue != "NR")
                {
                    // Convert.ToDecimal(string) uses the current culture. "25" gives 25 and "-5"
                    // gives -5, but "2.5" depends on the culture's decimal separator. An empty
                    // string throws and is caught below.
                    value = Convert.ToDecimal(strValue);
                }
            }
            catch (Exception e)
            {
                // A format error or a missing column falls back to the sentinel.
                value = AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;
            }

            return value;
        }

        /// <summary>
        /// Maps a masking cell to one of two converter constants. The exact text "Masking" gives
        /// the true value, and any other text, a null or a missing column gives the no-value
        /// sentinel.
        /// </summary>
        private static decimal getHFThresholdMasking(DataRow pRow, string pColumn)
        {
            decimal value = AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;

            try
            {

                string val = pRow[pColumn] as string;
                // The comparison is exact and case-sensitive, so "masking" or " Masking" count as
                // not masked.
                if (!string.IsNullOrEmpty(val) && val == "Masking")
                {
                    value = AudiogramConverter.SELVEREN_THRESHOLD_TRUE_VALUE;
                }
            }
            catch (Exception e)
            {
                // Even on an exception, the result stays the no-value sentinel and not a separate
                // error value.
                value = AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE;
            }

            return value;
        }

        /// <summary>
        /// Returns true only when the cell holds exactly "NR". Null, other text, non-text cells and
        /// missing columns all give false.
        /// </summary>
        private static bool getHFThresholdNR(DataRow pRow, string pColumn)
        {
            bool value = false;

            try
            {
                string strValue = pRow[pColumn] as string;
                if (strValue != null)
                {
                    // An ordinal, case-sensitive comparison, the same rule getHFThresholdValue
                    // uses to skip parsing.
                    value = (strValue == "NR");
                }
            }
            catch (Exception e)
            {
                value = false;
            }

            return value;
        }

        /// <summary>
        /// Formats a date cell as a short date string in the current culture. A null, DBNull, a
        /// value that cannot be converted or a missing column gives an empty string.
        /// </summary>
        private static string getDateValue(DataRow pRow, string pColumn)
        {
            string value = string.Empty;

            try
            {
                object val = pRow[pColumn];
                // Both null and DBNull.Value are checked, because a database null reaches a
                // DataRow as DBNull.
                if (val != null && val != DBNull.Value)
                {
                    // The cell is read a second time instead of reusing val. Convert.ToDateTime
                    // accepts a DateTime cell directly and parses a string cell in the current
                    // culture.
                    value = Convert.ToDateTime(pRow[pColumn]).ToShortDateString();
                }
            }
            catch (Exception e)
            {
                // Any conversion failure becomes an empty string, which buildPatient passes on to
                // the date-format helper.
                value = string.Empty;
            }

            return value;
        }

        /// <summary>
        /// True only for the three Server Advanced versions that buildConnectionParams maps. It
        /// builds a full parameter object just to read its version, so it follows the same
        /// exact-string matching.
        /// </summary>
        private static bool isFMServerAdvanced(UserSetupVO pUserSetup)
        {
            bool isFMServerAdvanced = false;
            // Reusing buildConnectionParams keeps the edition test and the ODBC version from
            // drifting apart.
            FileMakerOdbcParams connectionParams = buildConnectionParams(pUserSetup);
            if (connectionParams.version == FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_9 ||
                connectionParams.version == FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_10 ||
                connectionParams.version == FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_11)
            {
                isFMServerAdvanced = true;
            }
            return isFMServerAdvanced;
        }

        /// <summary>
        /// Inserts one Patients row from the PatientVO and returns nothing. Any failure on the
        /// remote side comes back as an exception from executeUpdate.
        /// </summary>
        public static void addPatient(UserSetupVO pUserSetup, PatientVO pPatient)
        {
			string remoteLocation 	= "tcp://" + pUserSetup.hearFormUserSetup.serverAddress + ":8680/FileMakerRemoteObject.rem";

            // DateHelper.getSystemDate turns the stored birthdate text back into a DateTime.
            // Whatever it does with bad input happens before any SQL is built.
            DateTime dateOfBirth = DateHelper.getSystemDate(pPatient.birthdate);
            // DateTime.Now is local time, so the created and modified dates follow the client
            // machine's clock and time zone.
            DateTime today = DateTime.Now;

            // Key is not in the column list, so this insert does not set a patient number.
            string sql = "Insert Into Patients(\"NameLast\",\"NameFirst\",\"NameMiddle\",\"DateOfBirth\",\"DateCreated\",\"DateModified\")";

            // Dates are written as yyyy/MM/dd with the invariant culture, so "/" stays a slash
            // whatever the machine's settings. For example, 9 March 1975 becomes
            // DATEVAL('1975/03/09'). DateCreated and DateModified both get today's date.
            sql += " Values('" + FileMakerDataService.escapeValue(pPatient.lastName) + "','" + FileMakerDataService.escapeValue(pPatient.firstName) + "','" + FileMakerDataService.escapeValue(pPatient.middleName) + "',DATEVAL('" + FileMakerDataService.escapeValue(dateOfBirth.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)) + "'),DATEVAL('" + FileMakerDataService.escapeValue(today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)) + "'),DATEVAL('" + FileMakerDataService.escapeValue(today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)) + "'))";

            FileMakerOdbcParams connectionParams = buildConnectionParams(pUserSetup);
            FileMakerRemoteObject remoteObject = (FileMakerRemoteObject)Activator.GetObject(
                                                                        typeof(FileMakerDataServices.FileMakerRemoteObject),
                                                                        remoteLocation);

            // executeUpdate is used because the insert returns no rows. The caller gets no key or
            // row count back.
            remoteObject.executeUpdate(connectionParams, sql);

        }

        /// <summary>
        /// Converts the action group into a VisitVO and inserts it into Audiogram as one row for
        /// the patient. "HearForm 11" gets a layout with separate no-response columns. Every other
        /// version folds no-response into the threshold value and leaves out the no-response
        /// columns. In each branch the value list must stay in the same order and count as its
        /// column list.
        /// </summary>
        public static void exportVisit(UserSetupVO pUserSetup, PatientVO pPatient, ActionGroupVO pActionGroup)
        {
            // The audiogram and both impedance parts of the action group are passed together, so
            // the visit holds thresholds and tympanometry in one object.
            VisitVO visit = AudiogramConverter.convertActionToVisit(pActionGroup.audiogram, pActionGroup.leftImpedance, pActionGroup.rightImpedance);
            string remoteLocation = "tcp://" + pUserSetup.hearFormUserSetup.serverAddress + ":8680/FileMakerRemoteObject.rem";

            // The StringBuilder is filled by exactly one of the two branches. Only the connection
            // and execute steps after them are shared.
            StringBuilder sql = new StringBuilder();

            //Hearform 11
            if (pUserSetup.hearFormUserSetup.hearFormVersion == "HearForm 11")
            {
                // HearForm 11 layout: 149 columns, matched by 149 values below. Adding or moving a
                // column means making the same change in the value section.
                sql.Append("Insert Into \"Audiogram\"");
                // AudiogramBackground and AudiogramBackgroundHome exist only in this layout. The
                // value section fills both with 'None'.
                sql.Append("(\"Key\",\"AudiogramBackground\",\"AudiogramBackgroundHome\",\"DateOfTest\"");
                // Air conduction for each ear repeats value, masking and no-response for the ten
                // frequencies, so each ear takes 30 columns.
                sql.Append(",\"L250\",\"MaskA250L\",\"NRA250L\",\"L500\",\"MaskA500L\",\"NRA500L\",\"L750\",\"MaskA750L\",\"NRA750L\",\"L1000\",\"MaskA1000L\",\"NRA1000L\",\"L1500\",\"MaskA1500L\",\"NRA1500L\",\"L2000\",\"MaskA2000L\",\"NRA2000L\",\"L3000\",\"MaskA3000L\",\"NRA3000L\",\"L4000\",\"MaskA4000L\",\"NRA4000L\",\"L6000\",\"MaskA6000L\",\"NRA6000L\",\"L8000\",\"MaskA8000L\",\"NRA8000L\"");
                sql.Append(",\"R250\",\"MaskA250R\",\"NRA250R\",\"R500\",\"MaskA500R\",\"NRA500R\",\"R750\",\"MaskA750R\",\"NRA750R\",\"R1000\",\"MaskA1000R\",\"NRA1000R\",\"R1500\",\"MaskA1500R\",\"NRA1500R\",\"R2000\",\"MaskA2000R\",\"NRA2000R\",\"R3000\",\"MaskA3000R\",\"NRA3000R\",\"R4000\",\"MaskA4000R\",\"NRA4000R\",\"R6000\",\"MaskA6000R\",\"NRA6000R\",\"R8000\",\"MaskA8000R\",\"NRA8000R\"");
                // Bone conduction has nine frequencies per ear, stopping at 6000, so each ear
                // takes 27 columns.
                sql.Append(",\"LBone250\",\"MaskB250L\",\"NRB250L\",\"LBone500\",\"MaskB500L\",\"NRB500L\",\"LBone750\",\"MaskB750L\",\"NRB750L\",\"LBone1000\",\"MaskB1000L\",\"NRB1000L\",\"LBone1500\",\"MaskB1500L\",\"NRB1500L\",\"LBone2000\",\"MaskB2000L\",\"NRB2000L\",\"LBone3000\",\"MaskB3000L\",\"NRB3000L\",\"LBone4000\",\"MaskB4000L\",\"NRB4000L\",\"LBone6000\",\"MaskB6000L\",\"NRB6000L\"");
                sql.Append(",\"RBone250\",\"MaskB250R\",\"NRB250R\",\"RBone500\",\"MaskB500R\",\"NRB500R\",\"RBone750\",\"MaskB750R\",\"NRB750R\",\"RBone1000\",\"MaskB1000R\",\"NRB1000R\",\"RBone1500\",\"MaskB1500R\",\"NRB1500R\",\"RBone2000\",\"MaskB2000R\",\"NRB2000R\",\"RBone3000\",\"MaskB3000R\",\"NRB3000R\",\"RBone4000\",\"MaskB4000R\",\"NRB4000R\",\"RBone6000\",\"MaskB6000R\",\"NRB6000R\"");
                // Speech columns: four values and then six discrimination values per ear. The
                // value section quotes the first four and writes the last six as bare numbers.
                sql.Append(",\"LSRT\",\"LSRTMask\",\"LMCL\",\"LLDL\",\"LDISP\",\"LDIS\",\"LDISPMask\",\"LDISPNoise\",\"LDISNoise\",\"LDISPNoiseNoise\"");
                sql.Append(",\"RSRT\",\"RSRTMask\",\"RMCL\",\"RLDL\",\"RDISP\",\"RDIS\",\"RDISPMask\",\"RDISPNoise\",\"RDISNoise\",\"RDISPNoiseNoise\"");
                // Tympanometry comes last: five left values, then the probe tone, then the six
                // right-side columns starting with TympType.
                sql.Append(",\"TympTypeLeft\",\"TympPPLeft\",\"TympSCLeft\",\"TympECVLeft\",\"TympGradientLeft\"");
                sql.Append(",\"TympPTF\",\"TympType\",\"TympPP\",\"TympSC\",\"TympECV\",\"TympGradient\"");
                sql.Append(")");

                // The values below follow the column order exactly. Each group of three appends
                // data point, masking and no-response for one frequency.
                sql.Append(" Values(");
                // The patient number is quoted as text for this version, the same way getPatients
                // quotes it when reading.
                sql.Append("'" + FileMakerDataService.escapeValue(pPatient.patientNbr) + "','None','None'");
                // buildDateOfTest is called here and again in the other branch. It is formatted
                // with the invariant culture in the same yyyy/MM/dd shape that addPatient uses.
                sql.Append(",DATEVAL('" + buildDateOfTest(pActionGroup).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "')");

                // The one-argument retrieveDataPointHF writes only the threshold. The no-response
                // flag gets its own value through retrieveNoResponseHF on the next appends.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac1) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac1Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC1NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac2) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac2Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC2NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac2_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac25Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC25NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac3) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac3Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC3NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac3_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac35Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC35NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac4) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac4Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC4NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac5Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC5NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac6) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac6Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC6NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac7) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac7Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC7NR) + "'");

                // The left air block ends at ac8, 8000. The eighth air frequency has a value,
                // masking and no-response here, unlike bone.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac8) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac8Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isAC8NR) + "'");

                // The right air conduction block follows the same ten-frequency, three-value
                // pattern as the left.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac1) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac1Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC1NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac2) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac2Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC2NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac2_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac25Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC25NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac3) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac3Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC3NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac3_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac35Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC35NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac4) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac4Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC4NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac5Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC5NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac6) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac6Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC6NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac7) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac7Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC7NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac8) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac8Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isAC8NR) + "'");

                // Bone values start after both air blocks, left first, matching the column list.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc1) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc1Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC1NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc2) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc2Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC2NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc2_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc25Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC25NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc3) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc3Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC3NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc3_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc35Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC35NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc4) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc4Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC4NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc5Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC5NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc6) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc6Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC6NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc7) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc7Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.leftAudiogramProf.isBC7NR) + "'");

                // Right bone conduction, nine frequencies, with the same three values per
                // frequency as the left.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc1) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc1Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC1NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc2) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc2Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC2NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc2_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc25Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC25NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc3) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc3Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC3NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc3_5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc35Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC35NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc4) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc4Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC4NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc5) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc5Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC5NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc6) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc6Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC6NR) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc7) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc7Masked) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveNoResponseHF(visit.rightAudiogramProf.isBC7NR) + "'");

                // In this layout the speech threshold, masking, MCL and UCL values are written as
                // escaped quoted text.
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.srt) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.masking) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.mcl) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.ucl) + "'");

                // Discrimination values go through retrieveNumberHF and are appended without
                // quotes, so whatever it returns is written into the SQL exactly as given.
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.percent1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.stimulus1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.mask1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.percent2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.stimulus2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.mask2));

                // The right-ear speech values follow the same quoted-then-bare-number pattern as
                // the left.
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.srt) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.masking) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.mcl) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.ucl) + "'");
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.percent1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.stimulus1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.mask1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.percent2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.stimulus2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.mask2));

                // Tympanometry is written as quoted text for HearForm 11, in the order: left five,
                // probe tone, right five.
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.tympanometryType) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.pressure) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.compliance) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.ecv) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.gradient) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.probeTone) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.tympanometryType) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.pressure) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.compliance) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.ecv) + "'");
                sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.gradient) + "'");
                // Closes the Values list after the 149th value.
                sql.Append(")");
            }
            else
            {
                // Layout for every version other than HearForm 11: 109 columns, with no
                // no-response or background columns, matched by 109 values below.
                sql.Append("Insert Into \"Audiogram\"");
                // Only Key and DateOfTest come before the threshold columns here. There are no
                // background columns.
                sql.Append("(\"Key\",\"DateOfTest\"");
                sql.Append(",\"L250\",\"MaskA250L\",\"L500\",\"MaskA500L\",\"L750\",\"MaskA750L\",\"L1000\",\"MaskA1000L\",\"L1500\",\"MaskA1500L\",\"L2000\",\"MaskA2000L\",\"L3000\",\"MaskA3000L\",\"L4000\",\"MaskA4000L\",\"L6000\",\"MaskA6000L\",\"L8000\",\"MaskA8000L\"");
                sql.Append(",\"R250\",\"MaskA250R\",\"R500\",\"MaskA500R\",\"R750\",\"MaskA750R\",\"R1000\",\"MaskA1000R\",\"R1500\",\"MaskA1500R\",\"R2000\",\"MaskA2000R\",\"R3000\",\"MaskA3000R\",\"R4000\",\"MaskA4000R\",\"R6000\",\"MaskA6000R\",\"R8000\",\"MaskA8000R\"");
                sql.Append(",\"LBone250\",\"MaskB250L\",\"LBone500\",\"MaskB500L\",\"LBone750\",\"MaskB750L\",\"LBone1000\",\"MaskB1000L\",\"LBone1500\",\"MaskB1500L\",\"LBone2000\",\"MaskB2000L\",\"LBone3000\",\"MaskB3000L\",\"LBone4000\",\"MaskB4000L\",\"LBone6000\",\"MaskB6000L\"");
                sql.Append(",\"RBone250\",\"MaskB250R\",\"RBone500\",\"MaskB500R\",\"RBone750\",\"MaskB750R\",\"RBone1000\",\"MaskB1000R\",\"RBone1500\",\"MaskB1500R\",\"RBone2000\",\"MaskB2000R\",\"RBone3000\",\"MaskB3000R\",\"RBone4000\",\"MaskB4000R\",\"RBone6000\",\"MaskB6000R\"");
                sql.Append(",\"LSRT\",\"LSRTMask\",\"LMCL\",\"LLDL\",\"LDISP\",\"LDIS\",\"LDISPMask\",\"LDISPNoise\",\"LDISNoise\",\"LDISPNoiseNoise\"");
                sql.Append(",\"RSRT\",\"RSRTMask\",\"RMCL\",\"RLDL\",\"RDISP\",\"RDIS\",\"RDISPMask\",\"RDISPNoise\",\"RDISNoise\",\"RDISPNoiseNoise\"");
                sql.Append(",\"TympTypeLeft\",\"TympPPLeft\",\"TympSCLeft\",\"TympECVLeft\",\"TympGradientLeft\"");
                sql.Append(",\"TympPTF\",\"TympType\",\"TympPP\",\"TympSC\",\"TympECV\",\"TympGradient\"");
                sql.Append(")");

                sql.Append(" Values(");
                // The key is a bare normalised number here, not a quoted string. A patient number
                // that does not parse throws before anything is sent.
                sql.Append(formatNumericKey(pPatient.patientNbr));
                sql.Append(",DATEVAL('" + buildDateOfTest(pActionGroup).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "')");

                // The two-argument retrieveDataPointHF gets the threshold and its no-response
                // flag, so both go into the one column this layout has per frequency.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac1, visit.leftAudiogramProf.isAC1NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac1Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac2, visit.leftAudiogramProf.isAC2NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac2Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac2_5, visit.leftAudiogramProf.isAC25NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac25Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac3, visit.leftAudiogramProf.isAC3NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac3Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac3_5, visit.leftAudiogramProf.isAC35NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac35Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac4, visit.leftAudiogramProf.isAC4NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac4Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac5, visit.leftAudiogramProf.isAC5NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac5Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac6, visit.leftAudiogramProf.isAC6NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac6Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac7, visit.leftAudiogramProf.isAC7NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac7Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.ac8, visit.leftAudiogramProf.isAC8NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.ac8Masked) + "'");

                // The right air block has the same threshold-plus-masking pairs as the left.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac1, visit.rightAudiogramProf.isAC1NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac1Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac2, visit.rightAudiogramProf.isAC2NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac2Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac2_5, visit.rightAudiogramProf.isAC25NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac25Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac3, visit.rightAudiogramProf.isAC3NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac3Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac3_5, visit.rightAudiogramProf.isAC35NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac35Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac4, visit.rightAudiogramProf.isAC4NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac4Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac5, visit.rightAudiogramProf.isAC5NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac5Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac6, visit.rightAudiogramProf.isAC6NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac6Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac7, visit.rightAudiogramProf.isAC7NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac7Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.ac8, visit.rightAudiogramProf.isAC8NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.ac8Masked) + "'");


                // Bone conduction pairs per frequency, nine per ear, left then right, as in the
                // column list.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc1, visit.leftAudiogramProf.isBC1NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc1Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc2, visit.leftAudiogramProf.isBC2NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc2Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc2_5, visit.leftAudiogramProf.isBC25NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc25Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc3, visit.leftAudiogramProf.isBC3NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc3Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc3_5, visit.leftAudiogramProf.isBC35NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc35Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc4, visit.leftAudiogramProf.isBC4NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc4Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc5, visit.leftAudiogramProf.isBC5NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc5Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc6, visit.leftAudiogramProf.isBC6NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc6Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.leftAudiogramProf.bc7, visit.leftAudiogramProf.isBC7NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.leftAudiogramProf.bc7Masked) + "'");

                // The right bone block has the same nine threshold-plus-masking pairs.
                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc1, visit.rightAudiogramProf.isBC1NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc1Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc2, visit.rightAudiogramProf.isBC2NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc2Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc2_5, visit.rightAudiogramProf.isBC25NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc25Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc3, visit.rightAudiogramProf.isBC3NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc3Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc3_5, visit.rightAudiogramProf.isBC35NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc35Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc4, visit.rightAudiogramProf.isBC4NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc4Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc5, visit.rightAudiogramProf.isBC5NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc5Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc6, visit.rightAudiogramProf.isBC6NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc6Masked) + "'");

                sql.Append(",'" + AudiogramConverterHF.retrieveDataPointHF(visit.rightAudiogramProf.bc7, visit.rightAudiogramProf.isBC7NR) + "'");
                sql.Append(",'" + AudiogramConverterHF.retrieveMaskingHF(visit.rightAudiogramProf.bc7Masked) + "'");

                // In this layout all speech values, including SRT, masking, MCL and UCL, go in as
                // bare numbers, unlike the quoted text that HearForm 11 uses.
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.srt));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.masking));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.mcl));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.ucl));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.percent1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.stimulus1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.mask1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.percent2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.stimulus2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.mask2));

                // The right-ear speech block uses the same bare-number rule as the left.
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.srt));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.masking));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.mcl));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.ucl));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.percent1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.stimulus1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.mask1));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.percent2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.stimulus2));
                sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.mask2));

                // Among the non-11 versions, only "HearForm 10" writes tympanometry as numbers.
                // All others, including "HearForm 8", quote it as text.
                if (pUserSetup.hearFormUserSetup.hearFormVersion == "HearForm 10")
                {
                    // The tympanometry type stays quoted text even in the numeric layout.
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.tympanometryType) + "'");
                    // Pressure, compliance, ECV and gradient are bare numbers here.
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.pressure));
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.compliance));
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.ecv));
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.leftAudiogramProf.gradient));
                    // Any " Hz" in the retrieveNumberHF result is removed before appending, so a
                    // result of "1000 Hz" is written as 1000.
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.probeTone).Replace(" Hz", ""));
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.tympanometryType) + "'");
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.pressure));
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.compliance));
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.ecv));
                    sql.Append("," + AudiogramConverterHF.retrieveNumberHF(visit.rightAudiogramProf.gradient));
                }
                else
                {
                    // Every value in this set is quoted, matching how buildVisits reads these
                    // columns as text for HearForm 8.
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.tympanometryType) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.pressure) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.compliance) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.ecv) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.leftAudiogramProf.gradient) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.probeTone) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.tympanometryType) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.pressure) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.compliance) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.ecv) + "'");
                    sql.Append(",'" + FileMakerDataService.escapeValue(visit.rightAudiogramProf.gradient) + "'");
                }
                // Closes the Values list for the 109-column layout.
                sql.Append(")");
            }


            // The connection is set up only after the SQL is complete. A failure while building
            // the SQL sends nothing to the server.
            FileMakerOdbcParams connectionParams = buildConnectionParams(pUserSetup);
            FileMakerRemoteObject remoteObject = (FileMakerRemoteObject)Activator.GetObject(
                                                                        typeof(FileMakerDataServices.FileMakerRemoteObject),
                                                                        remoteLocation);

            // The whole insert text is logged at debug level before it is sent.
            LogHelper.LOG.Debug("HFServices.exportVisit: " + sql.ToString());

            // A single insert per call. Calling exportVisit twice for the same action group
            // inserts two rows.
            remoteObject.executeUpdate(connectionParams, sql.ToString());
        }

        /// <summary>
        /// Normalises a numeric key to invariant-culture digits for use as a bare SQL number. For
        /// example, " 007 " becomes "7" and "1E2" becomes "100". Text that is not a number throws
        /// FormatException, and null throws ArgumentNullException. Neither is caught here.
        /// </summary>
        private static string formatNumericKey(string pKey)
        {
            // NumberStyles.Float allows surrounding white space, a leading sign, a decimal point
            // and an exponent, but not thousands separators. The invariant culture makes "." the
            // only decimal separator.
            decimal key = decimal.Parse(pKey, NumberStyles.Float, CultureInfo.InvariantCulture);
            // Decimal keeps its scale, so "12.0" comes back as "12.0", not "12".
            return key.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Delegates to the converter with the same three parts of the action group that
        /// convertActionToVisit uses, so the test date and the visit come from the same data.
        /// </summary>
        private static DateTime buildDateOfTest(ActionGroupVO pActionGroup)
        {
            return AudiogramConverter.buildCreateDate(pActionGroup.audiogram, pActionGroup.leftImpedance, pActionGroup.rightImpedance);
        }

        /// <summary>
        /// Returns true when any Patients row has exactly this last and first name. Middle name and
        /// birthdate are not compared, so two different people with the same name count as
        /// duplicates.
        /// </summary>
        public static bool isDuplicatePatient(UserSetupVO pUserSetup, string pFirstName, string pLastName)
        {
			string remoteLocation 	= "tcp://" + pUserSetup.hearFormUserSetup.serverAddress + ":8680/FileMakerRemoteObject.rem";

            string sqlPatients = "Select \"NameLast\", \"NameFirst\" From \"Patients\"";

            // The match is exact equality, with no UPPER, so case and trailing spaces count as
            // differences.
            sqlPatients += " Where \"NameLast\" = '" + FileMakerDataService.escapeValue(pLastName) + "'";
            sqlPatients += "   AND \"NameFirst\" = '" + FileMakerDataService.escapeValue(pFirstName) + "'";

            sqlPatients += " Order By \"NameLast\", \"NameFirst\"";

            FileMakerOdbcParams connectionParams = buildConnectionParams(pUserSetup);
            FileMakerRemoteObject remoteObject = (FileMakerRemoteObject)Activator.GetObject(
                                                                        typeof(FileMakerDataServices.FileMakerRemoteObject),
                                                                        remoteLocation);

            LogHelper.LOG.Debug("HFServices.isDuplicatePatient: " + sqlPatients);

            DataTable patientTable = remoteObject.execute(connectionParams, sqlPatients);

            // Only the row count is used. The selected columns exist just to give the query
            // something to return.
            return patientTable.Rows.Count > 0;
        }

        /// <summary>
        /// Returns fixed maximum levels without contacting the database. Every call gives a new
        /// AudiometerVO with the same two values.
        /// </summary>
        public static AudiometerVO retrieveAudiometer()
        {
            AudiometerVO retVal = new AudiometerVO();

            // The two limits are constants set here. The user setup and the remote server are not
            // consulted.
            retVal.acMaxLevel = 120;
            retVal.bcMaxLevel = 75;

            return retVal;
        }

    }
}
