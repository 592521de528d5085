/*
 * Saves and loads per-user settings as XML bytes in the host's user setup data.
 * generateUserSetupXML flattens a UserSetupVO into a Setup document, encrypting both password
 * fields through EncryptionHelper, and setUserSetup stores the UTF-8 bytes on a User. getUserSetup
 * reverses this: it fills each field from its element or from a fallback, and it decrypts the
 * passwords. When no setup data exists, or the data decodes to an empty string,
 * setUserSetupDefaults fills a fresh object instead. Errors in both directions are shown in a
 * message box rather than thrown.
 */
using Himsa.Noah.Modules;
using Module.Classes.ValueHolders;
using System;
using System.Windows.Forms;
using System.Xml;

namespace Module.Classes.Utils {
    public class UserSetupHelper {
        public static void setUserSetup(User pUser, UserSetupVO pUserSetup) {
            try {
                String _xml = generateUserSetupXML(pUserSetup);
                byte[] _data = System.Text.Encoding.UTF8.GetBytes(_xml);
                pUser.SetSetupData(_data);
            }
            catch (Exception pException) {
                // The exception is swallowed after the message box, so callers cannot tell that
                // the save failed.
                MessageBox.Show("Unable to set user data: " + pException.Message);
            }
        }

        /// <summary>
        /// Always returns a new UserSetupVO and never null. After a parse, cast or decryption error
        /// it holds only the fields that were set before the failure.
        /// </summary>
        public static UserSetupVO getUserSetup(ModuleAPI pModuleAPI) {
            UserSetupVO _returnValue = new UserSetupVO();

            try {
                Object _obj = pModuleAPI.CurrentUser.GetSetupData();
                if (_obj != null) {
                    // The cast throws if the stored object is not a byte array, and the catch
                    // below reports it.
                    byte[] _data = (Byte[])_obj;
                    String _xml = System.Text.Encoding.UTF8.GetString(_data);
                    if (!String.IsNullOrEmpty(_xml)) {
                        // Load data
                        XmlDocument _document = new XmlDocument();
                        _document.LoadXml(_xml);

                        // The third argument is the fallback given to XmlHelper.getElementValue.
                        // Each non-null fallback here matches the value setUserSetupDefaults
                        // assigns.
                        _returnValue.siteURL = XmlHelper.getElementValue(_document, "SiteURL", "https://www.portal.example");
                        _returnValue.userID = XmlHelper.getElementValue(_document, "UserID", null);
                        // decrypt turns a null or empty lookup result into String.Empty, so the
                        // password is then empty, not null.
                        _returnValue.password = EncryptionHelper.decrypt(XmlHelper.getElementValue(_document, "Password", null));
                        _returnValue.clinicID = XmlHelper.getElementValue(_document, "ClinicID", null);
                        _returnValue.ixdaviaParentCo = XmlHelper.getElementValue(_document, "IxdaviaParentCo", null);

                        // Convert.ToBoolean accepts True or False in any letter case and throws
                        // FormatException on other text, which the catch reports.
                        _returnValue.hearFormUserSetup.enabled = System.Convert.ToBoolean(XmlHelper.getElementValue(_document, "HFEnabled", Boolean.FalseString));
                        _returnValue.hearFormUserSetup.hearFormVersion = XmlHelper.getElementValue(_document, "HFVersion", "HearForm 11");
                        _returnValue.hearFormUserSetup.fileMakerVersion = XmlHelper.getElementValue(_document, "HFFileMakerVersion", "FileMaker Pro 11");
                        _returnValue.hearFormUserSetup.serverAddress = XmlHelper.getElementValue(_document, "HFServerAddress", null);
                        _returnValue.hearFormUserSetup.serverPort = XmlHelper.getElementValue(_document, "HFServerPort", "2399");
                        _returnValue.hearFormUserSetup.datasource = XmlHelper.getElementValue(_document, "HFDatasource", "HearForm");
                        _returnValue.hearFormUserSetup.databaseID = XmlHelper.getElementValue(_document, "HFDatabaseID", "Admin");
                        // The fallback goes through decrypt, so it must be Base64 ciphertext
                        // produced by encrypt with the same key.
                        _returnValue.hearFormUserSetup.databasePwd = EncryptionHelper.decrypt(XmlHelper.getElementValue(_document, "HFDatabasePwd", "ENCRYPTED_DEFAULT_DB_PASSWORD"));

                        // This URL is fixed here and never read from the XML, and
                        // generateUserSetupXML does not write it.
                        _returnValue.ixmeTiaUserSetup.webServiceURL = "https://noahdata.clinic.example:8816/WebServices/ws/NoahWebService";
                        _returnValue.ixmeTiaUserSetup.clinician = XmlHelper.getElementValue(_document, "SHClinician", "");
                        _returnValue.ixmeTiaUserSetup.clinic = XmlHelper.getElementValue(_document, "SHClinic", "");
                    }
                    else {
                        // Reached when the bytes decode to an empty string, for example a
                        // zero-length array.
                        setUserSetupDefaults(_returnValue);
                    }
                }
                else {
                    setUserSetupDefaults(_returnValue);
                }

            }
            catch (Exception pException) {
                MessageBox.Show("Unable to retrieve user data: " + pException.Message);
            }

            return _returnValue;
        }

        /// <summary>
        /// Sets only the fields that have fixed defaults. userID, password, clinicID,
        /// ixdaviaParentCo, serverAddress, clinician and clinic keep whatever the new UserSetupVO
        /// started with.
        /// </summary>
        private static void setUserSetupDefaults(UserSetupVO pUserSetup) {
            pUserSetup.siteURL = "https://www.portal.example";

            pUserSetup.hearFormUserSetup.enabled = false;
            pUserSetup.hearFormUserSetup.hearFormVersion = "HearForm 11";
            pUserSetup.hearFormUserSetup.fileMakerVersion = "FileMaker Pro 11";
            pUserSetup.hearFormUserSetup.serverPort = "2399";
            pUserSetup.hearFormUserSetup.datasource = "HearForm";
            pUserSetup.hearFormUserSetup.databaseID = "Admin";
            pUserSetup.hearFormUserSetup.databasePwd = EncryptionHelper.decrypt("ENCRYPTED_DEFAULT_DB_PASSWORD");

            pUserSetup.ixmeTiaUserSetup.webServiceURL = "https://noahdata.clinic.example:8816/WebServices/ws/NoahWebService";
        }

        /// <summary>
        /// Produces the element names that getUserSetup reads. encrypt returns a null or empty
        /// password unchanged, and decrypt later turns it into an empty string.
        /// </summary>
        public static String generateUserSetupXML(UserSetupVO pUserSetup) {
            XmlDocument _document = new XmlDocument();
            _document.LoadXml("<Setup/>");

            XmlHelper.addElementToDocument(_document, "SiteURL", pUserSetup.siteURL);
            XmlHelper.addElementToDocument(_document, "UserID", pUserSetup.userID);
            XmlHelper.addElementToDocument(_document, "Password", EncryptionHelper.encrypt(pUserSetup.password));
            XmlHelper.addElementToDocument(_document, "ClinicID", pUserSetup.clinicID);
            XmlHelper.addElementToDocument(_document, "IxdaviaParentCo", pUserSetup.ixdaviaParentCo);

			// bool.ToString writes True or False, which Convert.ToBoolean reads back in
			// getUserSetup.
			XmlHelper.addElementToDocument(_document, "HFEnabled", pUserSetup.hearFormUserSetup.enabled.ToString());
            XmlHelper.addElementToDocument(_document, "HFVersion", pUserSetup.hearFormUserSetup.hearFormVersion); 
            XmlHelper.addElementToDocument(_document, "HFFileMakerVersion", pUserSetup.hearFormUserSetup.fileMakerVersion); 
            XmlHelper.addElementToDocument(_document, "HFServerAddress", pUserSetup.hearFormUserSetup.serverAddress);
            XmlHelper.addElementToDocument(_document, "HFServerPort", pUserSetup.hearFormUserSetup.serverPort); 
            XmlHelper.addElementToDocument(_document, "HFDatasource", pUserSetup.hearFormUserSetup.datasource); 
            XmlHelper.addElementToDocument(_document, "HFDatabaseID", pUserSetup.hearFormUserSetup.databaseID); 
            XmlHelper.addElementToDocument(_document, "HFDatabasePwd", EncryptionHelper.encrypt(pUserSetup.hearFormUserSetup.databasePwd));

            XmlHelper.addElementToDocument(_document, "SHClinician", pUserSetup.ixmeTiaUserSetup.clinician);
            XmlHelper.addElementToDocument(_document, "SHClinic", pUserSetup.ixmeTiaUserSetup.clinic);

            _document.PreserveWhitespace = false;

            return _document.OuterXml;
        }

        public static String buildPatientReferenceID(ModuleAPI pModule, Patient pPatient)
        {
           // Reloads and parses the whole setup on every call. A parent company ABC and patient Id
           // 42 give ABC-42, and a null ixdaviaParentCo concatenates as empty, giving -42.
           return getUserSetup(pModule).ixdaviaParentCo + "-" + pPatient.Id;
        }  
    }
}
