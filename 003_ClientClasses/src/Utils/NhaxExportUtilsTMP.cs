/*
 * Turns a set of patients into one binary export blob made of length-prefixed, typed sections. The
 * root section holds a signature and the file offsets of the later sections. Each patient gets a
 * section holding that patient's sessions and actions as UTF-16 XML, followed by a patient
 * directory with each patient's record offset, a user section of distinct initials and an empty
 * misc section. buildPatientNhaxBytes sets the order of work: the patient sections must be built
 * first, because their byte lengths feed both the directory's record offsets and the root's
 * section offsets. Every section passes through buildSectionData, which may compress the payload,
 * and combineByteArrays joins the pieces.
 */
using System;
using System.Collections;
using System.Text;
using SelveRen.Noah.Classes.ValueHolders;
using SelveRen.Noah.GPDP.Classes.Utils;
using Himsa.Noah.BusinessAPI;
using Action = Himsa.Noah.BusinessAPI.Action;

namespace Client.Classes.Utils {
  /// <summary>
  /// All members are static and keep no state between calls; each call builds fresh byte arrays.
  /// </summary>
  public class NhaxExportUtilsTMP {
    /// <summary>
    /// The quoted separators make the dashes, T and colons literal, so the output does not follow
    /// the current culture's date and time separators; the pattern has no fractional seconds and no
    /// time zone.
    /// </summary>
    public const string EXPORT_DTM_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";
    
    /// <summary>
    /// pFastViewActions lists the action IDs whose fast view data is fetched and embedded; null or
    /// empty embeds none. pIsCompressed applies to every section except the root, which is always
    /// written uncompressed so that its size stays fixed.
    /// </summary>
    public static byte[] buildPatientNhaxBytes(CEContextVO pContext, Patient[] pPatients, int[] pFastViewActions, bool pIsCompressed) {
      byte[] miscSection       = buildMiscSectionBytes(pPatients, pIsCompressed);
      byte[] userSection       = buildUserSectionBytes(pPatients, pIsCompressed);
      int[] patientSectionLengths;
      // The out lengths are the full byte size of each patient's section, header and any
      // compression included, in the same order as pPatients.
      byte[] patientSection    = buildPatientSectionBytes(pContext, pPatients, pFastViewActions, pIsCompressed, out patientSectionLengths);
      // This must run after the patient sections, since each PatientRecordOffset is a running sum
      // of those lengths.
      byte[] patientDirectory  = buildPatientDirectoryBytes(pPatients, patientSectionLengths, pIsCompressed);
      //buildRootSectionBytes must come after buildPatientSectionBytes, since it expects the section sizes
      byte[] rootSection       = buildRootSectionBytes(patientDirectory, patientSection, userSection, false);
      // The file order is root, patient sections, directory, user, misc. The offsets computed in
      // buildRootSectionBytes and buildPatientDirectoryBytes assume exactly this order, so
      // reordering the concatenation breaks them.
      byte[] nehcFile          = combineByteArrays(rootSection, combineByteArrays(patientSection, combineByteArrays(patientDirectory, combineByteArrays(userSection, miscSection))));
      return nehcFile;
    }

    /// <summary>
    /// The payload is the signature followed by the offsets of the directory, user and misc
    /// sections, each an 8-byte long counted from the start of the file.
    /// </summary>
    private static byte[] buildRootSectionBytes(byte[] pPatientDirectoryBytes, byte[] pPatientSectionBytes, byte[] pUserSectionBytes, bool pIsCompressed) {
      //Construct root section
      int     SECTION_TYPE_ROOT      = (int)BlobReader.NHAxFileSections.ROOTSECTION;
      //8 byte Signature followed by three 8 byte section offsets
      byte[]  signatureData          = BitConverter.GetBytes(BlobReader.MagicNumber);
      // 40 is the root section's own size when the signature is 8 bytes: 4-byte length + 4-byte
      // type + 8 + 3×8 offsets, with no size field because pIsCompressed is passed false. Patient
      // sections follow the root directly, so with 1000 bytes of patient sections the directory
      // sits at 1040.
      long    patientDirectoryOffset = 40L + pPatientSectionBytes.Length;
      byte[]  patientDirectoryOffsetData = BitConverter.GetBytes(patientDirectoryOffset);
      byte[]  sectionData            = combineByteArrays(signatureData, patientDirectoryOffsetData);
      // Continuing the example, a 300-byte directory puts the user section at 1340, and a 200-byte
      // user section puts misc at 1540.
      long    userOffset             = patientDirectoryOffset + pPatientDirectoryBytes.Length;
      byte[]  userOffsetData         = BitConverter.GetBytes(userOffset);
      sectionData                    = combineByteArrays(sectionData, userOffsetData);
      byte[]  miscOffsetData         = BitConverter.GetBytes(userOffset + pUserSectionBytes.Length);
      sectionData                    = combineByteArrays(sectionData, miscOffsetData);

      //Get array of root section data
      byte[] rootSection             = buildSectionData(Convert.ToUInt32(SECTION_TYPE_ROOT), sectionData, pIsCompressed);
      return rootSection;
    }

    /// <summary>
    /// pPatientSectionLengths must be parallel to pPatients; a shorter array throws
    /// IndexOutOfRangeException inside the loop.
    /// </summary>
    private static byte[] buildPatientDirectoryBytes(Patient[] pPatients, int[] pPatientSectionLengths, bool pIsCompressed) {
      uint    SECTION_TYPE_DIRECTORY = (uint)BlobReader.NHAxFileSections.PATIENTDIRECTORY;
      string  patXML                 = @"<?xml version=""1.0"" encoding=""utf-16""?><Patients>";
      int i = 0;
      //Patient records start right after the root section
      int patientSectionOffset       = 40;
      foreach (Patient pat in pPatients) {
        // The fixed attributes appear for every patient. The numbers passed to encodeXmlValue are
        // per-field maximum lengths, with 0 meaning unlimited. A null text field yields an empty
        // attribute, because concatenating a null string adds nothing.
        patXML += @"<Patient " +
            "ActivePatient=\"" + pat.ActivePatient.ToString() + "\" " +
            "PatientNo=\"" + encodeXmlValue(pat.PatientNo, 20) + "\" " +
            "PatientGUID=\"" + encodeXmlValue(pat.PatientGUID.ToString(), 0) + "\" " +
            "CreateDate=\"" + encodeXmlValue(pat.CreateDate.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
            "UserInitials=\"" + encodeXmlValue(pat.CreatedBy, 3) + "\" " +
            "BirthDate =\"" + encodeXmlValue(pat.BirthDate.ToString("yyyy-MM-dd"), 0) + "\" " +
            "FirstName=\"" + encodeXmlValue(pat.FirstName, 30) + "\" " +
            "LastName=\"" + encodeXmlValue(pat.LastName, 30) + "\" " +
            "Gender=\"" + encodeXmlValue(pat.Gender.ToString(), 1) + "\" " + 
            "PatientRecordOffset=\"" + encodeXmlValue(patientSectionOffset.ToString(), 0) + "\"";
        //Only add these values if they are not empty, to save space
        if (!string.IsNullOrEmpty(pat.Salutation))    //Salutation
          patXML += @" Salutation=""" + encodeXmlValue(pat.Salutation, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Title))         //Title
          patXML += @" Title=""" + encodeXmlValue(pat.Title, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.MiddleName))    //MiddleName
          patXML += @" MiddleName=""" + encodeXmlValue(pat.MiddleName, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Address1))      //ADDRESS1
          patXML += @" Address1=""" + encodeXmlValue(pat.Address1, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Address2))      //ADDRESS2
          patXML += @" Address2=""" + encodeXmlValue(pat.Address2, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Address3))      //Address3
          patXML += @" Address3=""" + encodeXmlValue(pat.Address3, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Province))   //Province
          patXML += @" Province=""" + encodeXmlValue(pat.Province, 30) + "\"";
        // The ZipCode property is written under the attribute name Zip, and the telephone
        // properties below are written as HomePhone, WorkPhone and MobilePhone.
        if (!string.IsNullOrEmpty(pat.ZipCode))       //zipCode
          patXML += @" Zip=""" + encodeXmlValue(pat.ZipCode, 20) + "\"";
        if (!string.IsNullOrEmpty(pat.City))          //CITY
          patXML += @" City=""" + encodeXmlValue(pat.City, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Country))       //CORP
          patXML += @" Country=""" + encodeXmlValue(pat.Country, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.HomeTelephone)) //HPHONE
          patXML += @" HomePhone=""" + encodeXmlValue(pat.HomeTelephone, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.WorkTelephone)) //WPHONE
          patXML += @" WorkPhone=""" + encodeXmlValue(pat.WorkTelephone, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.SSNumber))      //SSNO
          patXML += @" SSNumber=""" + encodeXmlValue(pat.SSNumber, 20) + "\"";
        if (!string.IsNullOrEmpty(pat.EMail))         //eMail
          patXML += @" EMail=""" + encodeXmlValue(pat.EMail, 50) + "\"";
        if (!string.IsNullOrEmpty(pat.Insurance1))    //IN1
          patXML += @" Insurance1=""" + encodeXmlValue(pat.Insurance1, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Insurance2))    //IN2
          patXML += @" Insurance2=""" + encodeXmlValue(pat.Insurance2, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Referral))      //REF
          patXML += @" Referral=""" + encodeXmlValue(pat.Referral, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Physician))     //PH
          patXML += @" Physician=""" + encodeXmlValue(pat.Physician, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.MobileTelephone)) //mphone
          patXML += @" MobilePhone=""" + encodeXmlValue(pat.MobileTelephone, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Other1))        //Oth1
          patXML += @" Other1=""" + encodeXmlValue(pat.Other1, 30) + "\"";
        if (!string.IsNullOrEmpty(pat.Other2))        //Oth2
          patXML += @" Other2=""" + encodeXmlValue(pat.Other2, 30) + "\"";
        // The element is self-closing because directory entries carry no sessions, unlike the
        // patient section XML.
        patXML += @"/>";
        // This moves to the next patient's start. With section lengths 500 and 700, the first
        // patient is recorded at 40 and the second at 540.
        patientSectionOffset += pPatientSectionLengths[i++];
      }
      patXML                         += @"</Patients>";
      // Encoding.Unicode is UTF-16 little-endian, matching the declaration, and GetBytes writes no
      // byte order mark.
      byte[]  patDirectoryData       = Encoding.Unicode.GetBytes(patXML);
      //Get patient directory section
      byte[]  patDirectorySection    = buildSectionData(SECTION_TYPE_DIRECTORY, patDirectoryData, pIsCompressed);
      return patDirectorySection;
    }

    /// <summary>
    /// Each patient becomes a separate section, and the sections are concatenated in the order of
    /// pPatients.
    /// </summary>
    private static byte[] buildPatientSectionBytes(CEContextVO pContext, Patient[] pPatients, int[] pFastViewActions, bool pIsCompressed, out int[] pSectionLengths) {
      uint    SECTION_TYPE_PATIENT   = (uint)BlobReader.NHAxFileSections.PATIENTSECTION;
      //Create patient data
      pSectionLengths                = new int[pPatients.Length];
      byte[]  patientSection         = new byte[0];
      byte[]  patData                = null;
      byte[]  patSectionData         = null;
      string  patXML                 = null;
      int i = 0;
      foreach (Patient pat in pPatients) {
        patXML                         = buildPatientSectionXML(pContext, pat, pFastViewActions);
        patData                        = Encoding.Unicode.GetBytes(patXML);
        patSectionData                 = buildSectionData(SECTION_TYPE_PATIENT, patData, pIsCompressed);
        // Each append copies everything gathered so far into a new array.
        patientSection                 = combineByteArrays(patientSection, patSectionData);
        // The stored length is the complete section, including the header and any
        // uncompressed-size field, which is what the directory offsets need.
        pSectionLengths[i++]           = patSectionData.Length;
      }
      return patientSection;
    }

    /// <summary>
    /// Writes the same demographic attributes as the directory entry, minus PatientRecordOffset,
    /// and nests the sessions inside. Unlike the directory and user sections, this XML has no
    /// declaration line.
    /// </summary>
    private static string buildPatientSectionXML(CEContextVO pContext, Patient pPatient, int[] pFastViewActions) {
      string patXML = @"<Patient " +
        "ActivePatient=\"" + pPatient.ActivePatient.ToString() + "\" " +
        "PatientNo=\"" + encodeXmlValue(pPatient.PatientNo, 20) + "\" " +
        "PatientGUID=\"" + encodeXmlValue(pPatient.PatientGUID.ToString(), 0) + "\" " +
        "CreateDate=\"" + encodeXmlValue(pPatient.CreateDate.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
        "UserInitials=\"" + encodeXmlValue(pPatient.CreatedBy, 3) + "\" " +
        "BirthDate =\"" + encodeXmlValue(pPatient.BirthDate.ToString("yyyy-MM-dd"), 0) + "\" " +
        "FirstName=\"" + encodeXmlValue(pPatient.FirstName, 30) + "\" " +
        "LastName=\"" + encodeXmlValue(pPatient.LastName, 30) + "\" " +
        "Gender=\"" + encodeXmlValue(pPatient.Gender.ToString(), 1) + "\"";
      //Only add these values if they are not empty, to save space
      if (!string.IsNullOrEmpty(pPatient.Salutation))    //Salutation
        patXML += @" Salutation=""" + encodeXmlValue(pPatient.Salutation, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Title))         //Title
        patXML += @" Title=""" + encodeXmlValue(pPatient.Title, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.MiddleName))    //MiddleName
        patXML += @" MiddleName=""" + encodeXmlValue(pPatient.MiddleName, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Address1))      //ADDRESS1
        patXML += @" Address1=""" + encodeXmlValue(pPatient.Address1, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Address2))      //ADDRESS2
        patXML += @" Address2=""" + encodeXmlValue(pPatient.Address2, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Address3))      //Address3
        patXML += @" Address3=""" + encodeXmlValue(pPatient.Address3, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Province))   //Province
        patXML += @" Province=""" + encodeXmlValue(pPatient.Province, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.ZipCode))       //zipCode
        patXML += @" Zip=""" + encodeXmlValue(pPatient.ZipCode, 20) + "\"";
      if (!string.IsNullOrEmpty(pPatient.City))          //CITY
        patXML += @" City=""" + encodeXmlValue(pPatient.City, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Country))       //CORP
        patXML += @" Country=""" + encodeXmlValue(pPatient.Country, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.HomeTelephone)) //HPHONE
        patXML += @" HomePhone=""" + encodeXmlValue(pPatient.HomeTelephone, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.WorkTelephone)) //WPHONE
        patXML += @" WorkPhone=""" + encodeXmlValue(pPatient.WorkTelephone, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.SSNumber))      //SSNO
        patXML += @" SSNumber=""" + encodeXmlValue(pPatient.SSNumber, 20) + "\"";
      if (!string.IsNullOrEmpty(pPatient.EMail))         //eMail
        patXML += @" EMail=""" + encodeXmlValue(pPatient.EMail, 50) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Insurance1))    //IN1
        patXML += @" Insurance1=""" + encodeXmlValue(pPatient.Insurance1, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Insurance2))    //IN2
        patXML += @" Insurance2=""" + encodeXmlValue(pPatient.Insurance2, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Referral))      //REF
        patXML += @" Referral=""" + encodeXmlValue(pPatient.Referral, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Physician))     //PH
        patXML += @" Physician=""" + encodeXmlValue(pPatient.Physician, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.MobileTelephone)) //mphone
        patXML += @" MobilePhone=""" + encodeXmlValue(pPatient.MobileTelephone, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Other1))        //Oth1
        patXML += @" Other1=""" + encodeXmlValue(pPatient.Other1, 30) + "\"";
      if (!string.IsNullOrEmpty(pPatient.Other2))        //Oth2
        patXML += @" Other2=""" + encodeXmlValue(pPatient.Other2, 30) + "\"";
      // The start tag is closed only here, so the optional attributes above land inside it.
      patXML += @"><Sessions>";
      // Sessions follow the enumeration order of the collection; an empty collection still gives
      // an empty Sessions element.
      foreach (Session s in pPatient.Sessions) {
        patXML += buildPatientSectionSessionXML(pContext, s, pFastViewActions);
      }
      patXML += @"</Sessions>";
      patXML += @"</Patient>";
      return patXML;
    }

    private static string buildPatientSectionSessionXML(CEContextVO pContext, Session pSession, int[] pFastViewActions) {
      // Session dates keep only the date part, while patient and action CreateDate values use
      // EXPORT_DTM_FORMAT.
      string sessionXML = @"<Session " +
          "CreateDate=\"" + encodeXmlValue(pSession.CreateDate.ToString("yyyy-MM-dd"), 0) + "\">";
      foreach (Action action in pSession.Actions) {
        sessionXML += buildPatientSectionSessionActionXML(pContext, action, pFastViewActions);
      }
      sessionXML += @"</Session>";
      return sessionXML;
    }

    /// <summary>
    /// Writes one action: its metadata as attributes, then public and private data, the IDs of
    /// referenced actions and, for listed actions, embedded fast view data.
    /// </summary>
    private static string buildPatientSectionSessionActionXML(CEContextVO pContext, Action pAction, int[] pFastViewActions) {
      // Hidden and Removed are lowercased so that True and False appear as true and false;
      // IsArchived is always written as false.
      string actionXML = @"<Action " +
        "UniqueId=\"" + pAction.ID.ToString() + "\" " +
        "ActionGUID=\"" + encodeXmlValue(pAction.ActionGUID.ToString(), 0) + "\" " +
        "UserInitials=\"" + encodeXmlValue(pAction.UserInitials, 3) + "\" " +
        "ModuleId=\"" + encodeXmlValue(pAction.ModuleID.ToString(), 0) + "\" " +
        "CreateDate=\"" + encodeXmlValue(pAction.CreateDate.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
        "LastModifiedDate=\"" + encodeXmlValue(pAction.LastModifiedDate.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
        "DevTypeCode=\"" + encodeXmlValue(pAction.DeviceType.ToString(), 0) + "\" " +
        "Description=\"" + encodeXmlValue(pAction.Description, 64) + "\" " +
        "DataTypeCode=\"" + encodeXmlValue(pAction.DataType.Code.ToString(), 0) + "\" " +
        "DataFmtCodeStd=\"" + encodeXmlValue(pAction.DataType.Format.ToString(), 0) + "\" " +
        "DataFmtCodePriv=\"" + encodeXmlValue(pAction.DataType.FormatExt.ToString(), 0) + "\" " +
        "Hidden=\"" + encodeXmlValue(pAction.Hidden.ToString().ToLower(), 0) + "\" " +
        "Removed=\"" + encodeXmlValue(pAction.Removed.ToString().ToLower(), 0) + "\" " +
        "ActionGroup=\"" + encodeXmlValue(pAction.ActionGroup.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
        "IsArchived=\"false\">";

      actionXML += @"<PublicData>";
      // Null and zero-length payloads both give an empty element. Otherwise the bytes are
      // Base64-encoded, so binary data stays valid XML text.
      if (pAction.PublicData != null && pAction.PublicData.Length > 0) {
        actionXML += Convert.ToBase64String(pAction.PublicData);
      }
      actionXML += @"</PublicData>";
      actionXML += @"<PrivateData>";
      if (pAction.PrivateData != null && pAction.PrivateData.Length > 0) {
        actionXML += Convert.ToBase64String(pAction.PrivateData);
      }
      actionXML += @"</PrivateData>";
      //Add in uniueids of referenced actions
      try {
        // Any exception while reading the referenced actions is swallowed, so the action is still
        // exported. References appended before the failure stay, and the rest are dropped.
        Actions refActs = pAction.ReferencedActions;
        if (refActs != null)
          foreach (Action refAct in refActs) {
            // References carry the numeric ID, the same value written as UniqueId on the
            // referenced action.
            actionXML += @"<UniqueIDRef>" + refAct.ID.ToString() + @"</UniqueIDRef>";
          }
      } catch (Exception) {
      }

      //Add in fast view data
      if (isFastViewAction(pAction.ID, pFastViewActions)) {
        // Fast view data is fetched per action through the services layer, so each listed action
        // costs one call.
        SelveRen.Noah.NoahWebServices.NoahFastViewVO fv = SelveRen.Noah.Classes.Services.CEDataServices.getFastView(pContext, pAction.ID);
        if (fv != null && fv.data.Length > 0) {
          // The stored fast view bytes are decompressed before Base64 encoding, so the export
          // carries the raw data whatever pIsCompressed is.
          byte[] fvData                 = CompressionUtils.Decompress(fv.data);
          string fvXML                  = @"<FastView " +
                                            "CreateDate=\"" + encodeXmlValue(fv.createDtm.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
                                            "LastModifiedDate=\"" + encodeXmlValue(fv.modifyDtm.ToString(EXPORT_DTM_FORMAT), 0) + "\" " +
                                            "Format=\"" + fv.format.ToString() + "\" " +
                                            "Version=\"" + fv.version.ToString() + "\">" +
                                            "<Data>" + Convert.ToBase64String(fvData) + "</Data></FastView>";
          actionXML                    += fvXML;
        }
      }
      actionXML += @"</Action>";
      return actionXML;
    }

    /// <summary>
    /// Returns true only when pActionID appears in pFastViewActions, found by a linear scan; a null
    /// or empty list gives false.
    /// </summary>
    public static bool isFastViewAction(int pActionID, int[] pFastViewActions) {
      bool isFast = false;
      if (pFastViewActions != null && pFastViewActions.Length > 0)
        foreach (int actID in pFastViewActions) {
          if (actID == pActionID) {
            isFast = true;
            break;
          }
        }
      return isFast;
    }

    /// <summary>
    /// Each distinct user is written once: patient creators first, then action users, compared
    /// case-insensitively through upper-cased keys. With CreatedBy "abc" and a later action by
    /// "ABC", only "abc" is written.
    /// </summary>
    private static byte[] buildUserSectionBytes(Patient[] pPatients, bool pIsCompressed) {
      uint    SECTION_TYPE_USER      = (uint)BlobReader.NHAxFileSections.USERSECTION;
      string  usrXML                 = @"<?xml version=""1.0"" encoding=""utf-16""?><Users>";
      //Create hashtable to temporarily keep the users in since a user could exist for both patients in the nhax file
      Hashtable users = new Hashtable();
      foreach (Patient pat in pPatients) {
        // CreatedBy must be non-null, since ToUpper is called on it without a check. Action
        // initials, by contrast, are skipped when null or empty.
        if (!users.ContainsKey(pat.CreatedBy.ToUpper())) {
          // Initials, Name and UserName all get the same value, cut to 3 characters. The key is
          // the full upper-cased string, so two values that differ only after the third character
          // each get an entry with the same truncated initials.
          usrXML += @"<User><Initials>" + encodeXmlValue(pat.CreatedBy, 3) + "</Initials>" +
            "<Name>" + encodeXmlValue(pat.CreatedBy, 3) + "</Name>" +
            "<UserName>" + encodeXmlValue(pat.CreatedBy, 3) + "</UserName></User>";
          users.Add(pat.CreatedBy.ToUpper(), null);
        }
        //Sometimes more than one user checks in an action during a patient session
        foreach (Session s in pat.Sessions) {
          foreach (Action action in s.Actions) {
            if (!string.IsNullOrEmpty(action.UserInitials))
              if (!users.ContainsKey(action.UserInitials.ToUpper())) {
                usrXML += @"<User><Initials>" + encodeXmlValue(action.UserInitials, 3) + "</Initials>" +
                  "<Name>" + encodeXmlValue(action.UserInitials, 3) + "</Name>" +
                  "<UserName>" + encodeXmlValue(action.UserInitials, 3) + "</UserName></User>";
                users.Add(action.UserInitials.ToUpper(), null);
              }
          }
        }
      }
      usrXML                         += @"</Users>";
      byte[]  usrData                = Encoding.Unicode.GetBytes(usrXML);
      //Get user section
      byte[]  userSection            = buildSectionData(SECTION_TYPE_USER, usrData, pIsCompressed);
      return userSection;
    }

    /// <summary>
    /// The payload is always empty, so buildSectionData never compresses it, and the section is 8
    /// bytes: length 8 followed by the type.
    /// </summary>
    private static byte[] buildMiscSectionBytes(Patient[] pPatients, bool pIsCompressed) {
      int     SECTION_TYPE_MISC      = (int)BlobReader.NHAxFileSections.MISCSECTION;
      byte[]  miscData               = new byte[0];
      //Get misc section
      byte[]  miscSection            = buildSectionData(Convert.ToUInt32(SECTION_TYPE_MISC), miscData, pIsCompressed);
      return miscSection;
    }
    
    /// <summary>
    /// Writes the section as length, type, an optional uncompressed size, then the data, where the
    /// length counts the whole section including its own 4 bytes. Uncompressed, a 100-byte payload
    /// gives length 108. Compressed to 60 bytes, it gives 72, the type gets its top bit set and 100
    /// is stored after the type. Empty payloads are never compressed.
    /// </summary>
    private static byte[] buildSectionData(uint pSectionType, byte[] pSectionData, bool pIsCompressed) {
      int uncompressedSize           = pSectionData.Length;
      int sectionLengthSize          = 4 + 4 + pSectionData.Length;
      if (pIsCompressed && pSectionData.Length > 0) {
        pSectionData = CompressionUtils.Compress(pSectionData);
        sectionLengthSize            = 4 + 4 + 4 + pSectionData.Length;
        // The top bit marks a compressed section, while the low bits keep the section type.
        pSectionType                |= 0x80000000;
      }
      // BitConverter writes in the machine's byte order, which is little-endian on common
      // platforms.
      byte[]  sectionBuildData       = BitConverter.GetBytes(sectionLengthSize);
      byte[]  sectionTypeData        = BitConverter.GetBytes(pSectionType);
      sectionBuildData               = combineByteArrays(sectionBuildData, sectionTypeData);

      if (pIsCompressed && pSectionData.Length > 0) {
        byte[]  uncompressSizeData     = BitConverter.GetBytes(uncompressedSize);
        sectionBuildData               = combineByteArrays(sectionBuildData, uncompressSizeData);
      }
      sectionBuildData               = combineByteArrays(sectionBuildData, pSectionData);
      return sectionBuildData;
    }

    /// <summary>
    /// Returns a new array holding pByteArray1 followed by pByteArray2; neither input is changed,
    /// and a null input throws.
    /// </summary>
    private static byte[] combineByteArrays(byte[] pByteArray1, byte[] pByteArray2) {
      byte[]  fullData               = new byte[pByteArray1.Length + pByteArray2.Length];
      Buffer.BlockCopy(pByteArray1, 0, fullData, 0, pByteArray1.Length);
      Buffer.BlockCopy(pByteArray2, 0, fullData, pByteArray1.Length, pByteArray2.Length);
      return fullData;
    }

    /// <summary>
    /// Escapes the five XML special characters; a value longer than pMaxSize characters loses them
    /// and is truncated to pMaxSize; pMaxSize 0 means no limit. Null or empty values are returned
    /// as they are.
    /// </summary>
    private static string encodeXmlValue(string pValue, int pMaxSize) {
      //Replace invalid XML characters with acceptable ones
      string encVal = pValue;
      // The length test below uses the original value, so a value exactly at the limit keeps its
      // escapes and can exceed it: "A&B" with limit 3 becomes "A&amp;B", 7 characters.
      if (!string.IsNullOrEmpty(encVal)) {
        // The ampersand is replaced first, so the ampersands added by the later replacements are
        // not escaped again.
        encVal                       = encVal.Replace("&", "&amp;");
        encVal                       = encVal.Replace("<", "&lt;");
        encVal                       = encVal.Replace(">", "&gt;");
        encVal                       = encVal.Replace("'", "&#39;");
        encVal                       = encVal.Replace("\"", "&quot;");
        //Substring after the invalid characters are replaced if pValue is longer than max length
        if (pMaxSize > 0 && pValue.Length > pMaxSize) {
          //Remove any escaped characters so that cutting the value cannot leave a partial escape sequence
          encVal                     = encVal.Replace("&amp;", string.Empty);
          encVal                     = encVal.Replace("&lt;", string.Empty);
          encVal                     = encVal.Replace("&gt;", string.Empty);
          encVal                     = encVal.Replace("&#39;", string.Empty);
          encVal                     = encVal.Replace("&quot;", string.Empty);
          // After the escapes are stripped, the value may already fit. A 31-character value with
          // two '<' under limit 30 drops to 29 characters and is not cut.
          if (encVal.Length > pMaxSize)
            encVal                   = encVal.Substring(0, pMaxSize);
        }
      }
      return encVal;
    }
  }
}
