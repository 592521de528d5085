using SelveRen.Noah.NoahWebServices;
using SelveRen.Noah.Classes.Utils;
using SelveRen.Noah.Classes.ValueHolders;
using Module.Classes.Utils;

using System.Collections.Generic;
using System;
using System.Collections;

namespace SelveRen.Noah.Classes.Services
{
	/// <summary>
	/// Provides a logic for querying data and working with 
	/// SelveRen NOAH service.
	/// </summary>
	/// <example title="using NOAH webservice">
	/// <![CDATA[
	/// CEContextVO context = CEDataServices.decryptContextToken(Request.Params["cntToken"]);
	/// int actsCount = CEDataServices.getActionCountByModule(context, 0x70001);
	/// ]]>
	/// </example>
	public class CEDataServices
	{
		/// <summary>
		/// Used with encrypted tokens.
		/// </summary>
		public static readonly string TOKEN_DELIMITER = "|`|";

		private static readonly char[] padding = {'='};

		/// <summary>
		/// Each cache key is a prefix followed by an ID. Every prefix must stay unique so that keys
		/// for different kinds of data never collide in the shared cache.
		/// </summary>
		private static readonly string CACHE_PATIENT = "PATIENT_";
		/// <summary>
		/// User setup keys append "_" and the module ID. The clear method must build exactly the
		/// same string, or stale entries stay in the cache.
		/// </summary>
		private static readonly string CACHE_USERSETUP = "USERSETUP_";
		/// <summary>
		/// Patient setup keys also append "_" and the manufacturer ID. For example, patient 12 and
		/// manufacturer 7 give "PATIENTSETUP_12_7".
		/// </summary>
		private static readonly string CACHE_PATIENTSETUP = "PATIENTSETUP_";
		private static readonly string CACHE_MANUFACTURERSETUP = "MANUFACTURERSETUP_";
		private static readonly string CACHE_DASHBOARDALERT = "DASHBOARDALERT_";
		private static readonly string CACHE_DASHBOARDALERT_ARCHIVE = "DASHBOARDALERTARCHIVE_";

		/// <summary>
		/// Creates a preconfigured Noah Business System Webservice
		/// </summary>
		/// <param name="pContext">Current context</param>
		/// <returns>Webservice object</returns>
		public static NoahBusinessSystemWS buildNoahWebService(CEContextVO pContext)
		{
            // A new proxy is built for every call, so no connection state is shared between calls
            // or threads through this class.
            NoahBusinessSystemWS ws = new NoahBusinessSystemWS();
			// The proxy timeout is in milliseconds. 1000000 ms is 1000 seconds, about 16.7
			// minutes, which leaves room for large blob transfers.
			ws.Timeout = 1000000;
			ws.Url = pContext.siteDomain + "/WebServices/NoahBusinessSystemWS.asmx";

			return ws;
        }

		/// <summary>
		/// Decrypts context from URL parameter.
		/// </summary>
		/// <param name="pToken">Encrypted context</param>
		/// <returns>Non-crypted context or null if no value was encrypted.</returns>
		public static CEContextVO decryptContextToken(string pToken)
		{
			CEContextVO result = null;
			pToken = decodeToken(pToken);
			// An empty or null decrypted string means nothing usable was encrypted. In that case
			// the method returns null rather than throwing.
			string ddata = EncryptionHelper.decrypt(pToken);
			if(!string.IsNullOrEmpty(ddata))
			{
				// RemoveEmptyEntries drops empty fields. A token with any empty field therefore
				// yields fewer than five parts and the method returns null. A field that itself
				// contains the delimiter yields more than five parts, which also gives null.
				string[] data = ddata.Split(new string[] {TOKEN_DELIMITER}, StringSplitOptions.RemoveEmptyEntries);
				// Field order is fixed: site domain, user ID, user name, password, patient ID. Any
				// other field count is treated as an unusable token, and the result stays null.
				if(data.Length == 5)
				{
					result = new CEContextVO();
					result.siteDomain = data[0];
					// Convert.ToInt32 throws FormatException or OverflowException for a
					// non-numeric or out-of-range field. Nothing here catches it, so the exception
					// reaches the caller instead of producing a null result.
					result.userID = Convert.ToInt32(data[1]);
					result.userName = data[2];
					result.userPassword = data[3];
					result.patientID = Convert.ToInt32(data[4]);
				}
			}
			return result;
		}

		/// <summary>
		/// Convert a c#_ c#- token into a c#/ c#+ token
		/// </summary>
		/// <param name="pToken">Encoded Encrypted context</param>
		/// <returns>Decoded string</returns>
		public static string decodeToken(string pToken)
		{
			// The token arrives in the URL-safe Base64 alphabet, and this maps it back to the
			// standard one. For example, "ab-_" becomes "ab+/".
			string returnVal = pToken.Replace('_', '/').Replace('-', '+');
			// Base64 text must be a multiple of 4 characters long, so the trailing padding is put
			// back here. A remainder of 2 gets "==" and a remainder of 3 gets "=". For example,
			// "abc+/x" has 6 characters, 6 % 4 = 2, and it becomes "abc+/x==". A remainder of 0
			// needs no padding. A remainder of 1 can never be valid Base64, so it is returned
			// unchanged.
			switch (returnVal.Length % 4)
			{
				case 2:
					returnVal += "==";
					break;
				case 3:
					returnVal += "=";
					break;
			}
			return returnVal;
		}

		/// <summary>
		/// Converts Database null or object to int. 
		/// </summary>
		/// <param name="o">Object to convert.</param>
		/// <param name="defaultValue">Returned in case of o == DBNull.</param>
		/// <returns>Converted value or defaultValue in case or DBNull.</returns>
		public static int getDataAsInt(object o, int defaultValue)
		{
			// Both null and DBNull count as "no value" and give defaultValue.
			if(o!=null && o!=DBNull.Value)
			{
				// A boxed Int16 cannot be unboxed straight to int, so it is unboxed as Int16 first
				// and then widened.
				if(o.GetType() == typeof(Int16))
				{
					return (Int16)o;
				}
				else if(o.GetType() == typeof(decimal))
				{
					// Decimals are converted through their text form. A value with fraction
					// digits, such as 5.5 or 5.00, makes int.Parse throw FormatException.
					return int.Parse(o.ToString());
				}
				else
				{
					// Only a boxed int unboxes here. Any other type, such as long or byte, throws
					// InvalidCastException.
					return (int)o;
				}
			}
			else 
				return defaultValue;
			
		}

		/// <summary>
		/// Tests if DateTime is Nullable and adjusts value to Local time
		/// </summary>
		/// <param name="pDateTime"></param>
		/// <returns>Nullable DateTime with Local time </returns>
		private static DateTime? adjustDateTime(DateTime? pDateTime)
		{
			DateTime? result = pDateTime;
			// A null value passes through unchanged. A non-null value goes through the same Kind
			// rule as the non-nullable overload.
			if(pDateTime != null)
			    result = adjustDateTime(pDateTime.Value);
			
			return result;
		}
		

		/// <summary>
		/// Tests if DateTime is Unspecified and changes Kind to Local time
		/// </summary>
		/// <param name="pDateTime"></param>
		/// <returns>DateTime with Local time </returns>
		private static DateTime adjustDateTime(DateTime pDateTime)
		{
			DateTime result = pDateTime;
			// An Unspecified value is relabelled as Local without shifting the clock value, so the
			// XML serializer writes it with the local offset. Values that are already Local or Utc
			// are left as they are.
			if(pDateTime.Kind == DateTimeKind.Unspecified)
				result = 
					DateTime.SpecifyKind(pDateTime, DateTimeKind.Local);

			return result;
		}

		private static bool isSameByteArray(byte[] a1, byte[] a2)
		{
			// The arrays are compared element by element, not by reference. Two nulls count as
			// equal, and null against any array counts as different.
			return StructuralComparisons.StructuralEqualityComparer.Equals(a1, a2);
		}

		#region privateData Action wrapper methods

		/// <summary>
		/// Get NoahActionVO based on optimized web service getSessions and getActions
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">The action identifier</param>
		/// <param name="pPatientID">The patient identifier</param>
		/// <returns>matching NoahActionVO or null when not found</returns>
		public static NoahActionVO getAction(CEContextVO pContext, int pID, int pPatientID)
		{
			NoahActionVO result = null;

			// The search goes through the cached patient, so it makes no extra service call when
			// the patient is already cached. It returns null when the patient or the action is not
			// found.
			NoahSessionVO[] sessions = CEDataServices.getSessions(pContext, pPatientID);
			if (sessions != null)
			{
				foreach (NoahSessionVO session in sessions)
				{
					foreach (NoahActionVO action in session.actions)
					{
						if (action.id == pID)
						{
							result = action;
							// The first action with a matching ID wins. The outer break below
							// stops the scan of the remaining sessions.
							break;
						}
					}

					if (result != null)
					{
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Get NoahActionVO based on optimized web service getSessions and getActions
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionGUID">The action unique GUID</param>
		/// <param name="pPatientID">The patient identifier</param>
		/// <returns>matching NoahActionVO or null when not found</returns>
		public static NoahActionVO getAction(CEContextVO pContext, Guid pActionGUID, int pPatientID)
		{
			NoahActionVO result = null;

			// This overload does the same cached scan as the ID lookup, but matches on the action
			// GUID.
			NoahSessionVO[] sessions = CEDataServices.getSessions(pContext, pPatientID);
			if (sessions != null)
			{
				foreach (NoahSessionVO session in sessions)
				{
					foreach (NoahActionVO action in session.actions)
					{
						if (action.actionGUID == pActionGUID)
						{
							result = action;
							break;
						}
					}

					if (result != null)
					{
						break;
					}
				}
			}

			return result;
		}

		
		
		/// <summary>
		/// Gets the specified action data from the service
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">The unique ID of the action</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <returns>A populated NoahActionVO</returns>
		public static NoahActionVO getActionData(CEContextVO pContext, int pID, int pPatientID)
		{
			return 	buildNoahWebService(pContext).
				getActionData(pContext.userName, pContext.userPassword, pID, pPatientID);
		}

		/// <summary>
		/// Get Actions from session
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">The patient identifier</param>
		/// <param name="pSessionID">The session identifier</param>
		/// <returns>matching NoahActionVO list or null when not found</returns>
		public static NoahActionVO[] getActions(CEContextVO pContext, int pPatientID, int pSessionID)
		{
			NoahActionVO[] result = null;

            // The session comes from the cached patient. A null result means the patient or the
            // session was not found, not that the session is empty.
            NoahSessionVO session = CEDataServices.getSession(pContext, pSessionID, pPatientID);
			if (session != null)
			{
				result = session.actions;
			}

			return result;
		}


        /// <summary>
		/// Gets a list of IDs of fast view enabled actions.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <returns>An array of IDs</returns>
        public static int[] getFastViewActions(CEContextVO pContext, int pPatientID)
        {
            return buildNoahWebService(pContext).getFastViewActions(pContext.userName, pContext.userPassword, pPatientID);
        }

		/// <summary>
		/// Gets all actions belonging to a module that any user can see 
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">The module ID for the actions</param>
		/// <returns>A list of NoahActionVO</returns>
		public static NoahActionVO[] getActionsByModule(CEContextVO pContext, int pModuleID)
		{
            return buildNoahWebService(pContext).
                getActionsByModule(pContext.userName, pContext.userPassword, pModuleID);
		}

		/// <summary>
		/// Gets the number of actions belonging to a module that any user can see 
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">The module ID for the actions</param>
		/// <returns>The number of actions</returns>
		public static int getActionCountByModule(CEContextVO pContext, int pModuleID)
		{
            return buildNoahWebService(pContext).getActionCountByModule(pContext.userName, pContext.userPassword, pModuleID);
		}

		/// <summary>
		/// Gets all the actions updated between a start and end time
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPage">The page of results to get</param>
		/// <param name="pPageSize">The number of results per page</param>
		/// <param name="pStartDtm">The start of the update date range</param>
		/// <param name="pEndDtm">The end of the update date range, leave empty for all time after start</param>
		/// <param name="pDataTypes">A numeric list of data types to get actions for. Leave null to get all actions regardless of type</param>
		/// <returns>A list of actions that match the search criteria</returns>
		public static NoahActionVO[] getActionsUpdated(CEContextVO pContext, DateTime pStartDtm, DateTime? pEndDtm, int[] pDataTypes, int pPage, int pPageSize)
		{
            // Both dates pass through adjustDateTime, so Unspecified values are sent as local
            // time.
            return buildNoahWebService(pContext).getActionsUpdated(pContext.userName, pContext.userPassword,
                adjustDateTime(pStartDtm), adjustDateTime(pEndDtm), pDataTypes, pPage, pPageSize);
		}

        /// <summary>
        /// Gets a list of actions using various parameters to filter out actions.
        /// </summary>
        /// <param name="pContext">Context for the call</param>
        /// <param name="pPatientID">The PatientID to get actions for</param>
        /// <param name="pActionGroup">If not null this action group is used to filter the actions.</param>
        /// <param name="pDataTypes">If not null, this list of data type codes are joined in an OR to select the return list</param>
        /// <param name="pModules">If not null, this list of module IDs are joined in an OR to select the return list</param>
        /// <param name="pOnlyLatest">If true only the latest version of each action is returned</param>
        /// <returns>A list of matching actions</returns>
        public static NoahActionVO[] getActionsByFilter(CEContextVO pContext, int pPatientID, DateTime? pActionGroup, int[] pDataTypes, int[] pModules, bool pOnlyLatest)
        {
            return buildNoahWebService(pContext).getActionsByFilter(pContext.userName, pContext.userPassword, pPatientID, pActionGroup, pDataTypes, pModules, pOnlyLatest);
        }

		#region Information Update putAction and deleteAction actions
		/// <summary>
		/// Saves an action to the database. If the ID is 0, a new action is inserted, otherwise the action is updated
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID"> ID of the patient that this action belongs to.</param>
		/// <param name="pID">The ID of the action</param>
		/// <param name="pSessionID">Maps to the Session table's ID.</param>
		/// <param name="pActionGroup">This field is used to group actions together that are part of a group. Normally it is the create date of the action.</param>
		/// <param name="pCreateDtm">Create DTM of the original action</param>
		/// <param name="pCompressedPrivateBlob">If true, private data (pPrivateData) is gzip'ed</param>
		/// <param name="pCompressedPublicBlob">If true, public data (pPublicData) is gzip'ed</param>
		/// <param name="pDataFmtCodePriv">The DataFMT code describing the format of the private data.</param>
		/// <param name="pDataFmtCodeStd">The DataFMT code describing the format of the public data.</param>
		/// <param name="pDataTypeCode">The DataTypeCode of the action data.</param>
		/// <param name="pDescription">Description of the action.</param>
		/// <param name="pDevTypeCode">The code of the device type.</param>
		/// <param name="pHidden">If true the action should no longer be seen by the normal Noah methods</param>
		/// <param name="pIsArchived">If this action has been archived</param>
		/// <param name="pModifyDtm">Last modify date of the action used to find out what has changed</param>
		/// <param name="pModuleID">The module ID of the action</param>
		/// <param name="pPrivateData">Private data for the action. Can be gzip'ed.</param>
		/// <param name="pPublicData">Public data for the action. Can be gzip'ed.</param>
		/// <param name="pRemoved">Set to true and the public data blob will be deleted from server.</param>
		/// <param name="pUserID">The ID of the user creating the action.</param>
		/// <param name="pUserInitials">The initials of the user creating the action.</param>
		/// <param name="pGUID">GUID for the action</param>
        /// <returns>The ID of the putted action</returns>
		public static int putAction(CEContextVO pContext, int pPatientID, int pID, int pSessionID, DateTime pActionGroup, bool pCompressedPrivateBlob, 
			bool pCompressedPublicBlob, DateTime pCreateDtm, short pDataFmtCodePriv, short pDataFmtCodeStd, short pDataTypeCode, 
			string pDescription, short pDevTypeCode, bool pHidden, bool pIsArchived, DateTime pModifyDtm, int pModuleID, byte[] pPrivateData, 
			byte[] pPublicData, bool pRemoved, int pUserID, string pUserInitials, Guid pGUID)
		{
            // The GUID is sent as a string in its default hyphenated form.
            int retval = buildNoahWebService(pContext).putActionV2(pContext.userName, pContext.userPassword, 
                pPatientID, pID, pSessionID, pActionGroup, pCompressedPrivateBlob, pCompressedPublicBlob, pCreateDtm, 
                pDataFmtCodePriv, pDataFmtCodeStd, pDataTypeCode, pDescription, pDevTypeCode, pHidden, pIsArchived, pModifyDtm, 
                pModuleID, pPrivateData, pPublicData, pRemoved, pUserID, pUserInitials, pGUID.ToString());

            // Sessions and actions are cached inside the patient entry, so that entry is dropped
            // after the write. If the service call throws, this line is not reached and the cache
            // is left as it was.
            clearPatientCache(pPatientID);
            return retval;
		}

		/// <summary>
		/// Deletes an action from the database
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pID">The ID of the action</param>
		/// <returns>Nothing</returns>
		public static void deleteAction(CEContextVO pContext, int pID, int pPatientID)
		{
			buildNoahWebService(pContext).
				deleteAction(pContext.userName, pContext.userPassword, pID, pPatientID);

			// The cache is cleared after the delete so that later getAction and getSessions calls
			// do not return the removed action.
			clearPatientCache(pPatientID);
		}
		#endregion

		#region Information Update method For Action Visit


		/// <summary>
		/// Stores an action visit with its already serialised XML.
		/// </summary>
		public static void addActionVisit(CEContextVO pContext, int pPatientID,
			DateTime pCreateDate, string pActionDescription, string pXML)
		{
            buildNoahWebService(pContext).addActionVisit(pContext.userName, pContext.userPassword, 
                pPatientID, pCreateDate, pActionDescription, pXML);
		}
		#endregion


		#region archive Action Information

		/// <summary>
		/// Gets the archives associated with an action
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID">The ID of the action these archives are associated with</param>
		/// <returns>An array of NoahActionVO's that describe the action archives</returns>
		public static NoahActionVO[] getActionArchives(CEContextVO pContext, int pPatientID, int pActionID)
		{
            return buildNoahWebService(pContext).getActionArchives(pContext.userName, pContext.userPassword, pPatientID, pActionID);
		}

		/// <summary>
		/// Gets the number of archives associated with an action
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID">The ID of the action these archives are associated with</param>
		/// <returns>The number of archives</returns>
		public static int getActionArchiveCount(CEContextVO pContext, int pPatientID, int pActionID)
		{
			return buildNoahWebService(pContext).getActionArchiveCount(pContext.userName, pContext.userPassword, pPatientID, pActionID);
		}

		/// <summary>
		/// Creates an archived version
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID">The ID of the action than is archived</param>
		/// <returns>Nothing</returns>
	    public static void putActionArchive(CEContextVO pContext, int pPatientID, int pActionID)
		{
            buildNoahWebService(pContext).
                putActionArchive(pContext.userName, pContext.userPassword, pPatientID, pActionID);
        }

		/// <summary>
		/// Deletes this Actions archives.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID">The ID of the action</param>
		/// <returns>Nothing</returns>
		public static void deleteActionArchives(CEContextVO pContext, int pPatientID, int pActionID)
		{
			buildNoahWebService(pContext).deleteActionArchives(pContext.userName, pContext.userPassword, pPatientID, pActionID);
		}
		#endregion

		#region action references
		/// <summary>
		/// Gets the action references/links from an action.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID">The action that is linked</param>
		/// <returns>An array of row references</returns>
		public static int[] getActionReferences(CEContextVO pContext, int pPatientID, int pActionID)
		{
			// The references are read from the cached patient data, not from a dedicated service
			// call. An action that is not found has none.
			NoahActionVO action = getAction(pContext, pActionID, pPatientID);
			return action == null ? null : action.references;
		}

		
		/// <summary>
		/// Gets the actions that referenced the passed in action
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID">The action that is linked</param>
		/// <returns>An array of row references</returns>
		public static int[] getActionReferencedBy(CEContextVO pContext, int pPatientID, int pActionID)
		{
			return buildNoahWebService(pContext).getActionReferencedBy(pContext.userName, pContext.userPassword, pPatientID, pActionID);
		}

		/// <summary>
		/// Inserts/Updates the Action references(or links)
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID"></param>
		/// <param name="pReferenceIDs">Target ActionIDs for the references.
		/// Target ActionIDs must exist.</param>
		/// <returns>Nothing</returns>
		/// <remarks>If the input list is not provided
		/// the Action references remain unchanged. If the list is empty 
		/// the Action references are deleted. 
		///  </remarks>
		public static void putActionReferences(CEContextVO pContext, int pPatientID, int pActionID, int[] pReferenceIDs)
		{
		    // A null list leaves the references untouched. An empty list deletes them all. Any
		    // other list is sent as the new set.
		    if (pReferenceIDs != null)
		    {
                NoahBusinessSystemWS ws = buildNoahWebService(pContext);
                if (pReferenceIDs.Length == 0)
                {
                    ws.deleteActionReferences(pContext.userName, pContext.userPassword, pPatientID, pActionID);
                }
                else
                {
                    ws.putActionReferences(pContext.userName, pContext.userPassword, pPatientID, pActionID,
                        pReferenceIDs);
                }
            }
            // The patient cache is cleared even when the list is null, so the next read always
            // goes back to the service.
            clearPatientCache(pPatientID);
		}

		/// <summary>
		/// Deletes all action references
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pActionID"></param>
		/// <returns>Nothing</returns>
		public static void deleteActionReferences(CEContextVO pContext, int pPatientID, int pActionID)
		{
			buildNoahWebService(pContext).deleteActionReferences(pContext.userName, pContext.userPassword, pPatientID, pActionID);
			// References are held in the cached actions, so the patient entry must be dropped
			// after the delete.
			clearPatientCache(pPatientID);
		}
		#endregion
		
		#endregion

		#region Application permission
		/// <summary>
		/// Returns the list of application permissions registered
		/// in the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <returns>List of applications</returns>
		public static NoahAppPermissionVO[] getAppPermissions(CEContextVO pContext)
		{
			return buildNoahWebService(pContext).
				getAppPermissions(pContext.userName, pContext.userPassword);
		}

		/// <summary>
		/// Registers application permissions in the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPermissions">New permissions to the system</param>
		/// <returns>Nothing.</returns>
		public static void putAppPermissions(CEContextVO pContext, NoahAppPermissionVO[] pPermissions)
		{
			buildNoahWebService(pContext).putAppPermissions(pContext.userName, pContext.userPassword, pPermissions);
		}

		/// <summary>
		/// Deletes application permissions from the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pIDs">Permission to remove from the system</param>
		/// <returns>Nothing.</returns>
		public static void deleteAppPermissions(CEContextVO pContext, int[] pIDs)
		{
			buildNoahWebService(pContext).deleteAppPermissions(pContext.userName, pContext.userPassword, pIDs);
		}
		#endregion


		#region dashboard alert methods

		/// <summary>
		/// Get the dashboard alerts for a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">The patient identifier</param>
		/// <returns>a NoahDashboardAlertVO[]</returns>
		public static NoahDashboardAlertVO[] getDashboardAlerts(CEContextVO pContext, int pPatientID)
		{
			// Alerts are cached per patient. A null answer from the service cannot be told apart
			// from a cache miss, so it is fetched again on every call.
			string key = CACHE_DASHBOARDALERT + pPatientID.ToString();
			
			NoahDashboardAlertVO[] result = (NoahDashboardAlertVO[])CacheHelper.getItem(key);
			if (result == null)
			{
				result = buildNoahWebService(pContext).getDashboardAlerts(pContext.userName, pContext.userPassword, pPatientID);
				CacheHelper.setItem(key, result);
			}

			return result;
		}

		/// <summary>
		/// Gets the specified dashboard alert from the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">The PatientID for the alert</param>
		/// <param name="pAlertGUID">The ID of the alert to obtain</param>
		/// <returns>NoahDashboardAlertVO of the alert</returns>
		public static NoahDashboardAlertVO getDashboardAlertByGUID(CEContextVO pContext, int pPatientID, string pAlertGUID)
		{
			return buildNoahWebService(pContext).
				getDashboardAlertByGUID(pContext.userName, pContext.userPassword, pPatientID, pAlertGUID);
		}

		/// <summary>
		/// Adds a new alert to the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pAlert">NoahDashboardAlertVO to be inserted to the system</param>
		/// <returns>Nothing.</returns>
		public static void putDashboardAlert(CEContextVO pContext, NoahDashboardAlertVO pAlert)
		{
			buildNoahWebService(pContext).putDashboardAlert(pContext.userName, pContext.userPassword, pAlert);
			// The cache entry is keyed by the alert's own patientID. That ID must match the
			// patient that later reads are made for.
			clearDashboardAlertCache(pAlert.patientID);
		}

		/// <summary>
		/// Deletes an alert for a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">PatientId for the alert</param>
		/// <param name="pAlertGUID">The GUID for the alert</param>
		/// <returns>Nothing</returns>
		public static void deleteDashboardAlert(CEContextVO pContext, int pPatientID, string pAlertGUID)
		{
			buildNoahWebService(pContext).
				deleteDashboardAlert(pContext.userName, pContext.userPassword, pPatientID, pAlertGUID);
			// Only the live alert list is dropped here. The archive list has its own key and its
			// own clear method.
			clearDashboardAlertCache(pPatientID);
		}

		/// <summary>
		/// Gets dropped from the cache after any dashboard alert
		/// manipulation
		/// </summary>
		/// <param name="pPatientID"> ID of the patient</param>
		public static void clearDashboardAlertCache(int pPatientID)
		{
			CacheHelper.removeItem(CEDataServices.CACHE_DASHBOARDALERT + pPatientID.ToString());
		}

		/// <summary>
		/// Get the dashboard alerts archives for a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">The patient identifier</param>
		/// <returns>a NoahDashboardAlertVO[]</returns>
		public static NoahDashboardAlertVO[] getDashboardAlertArchives(CEContextVO pContext, int pPatientID)
		{
			// Archived alerts use a separate prefix, so clearing live alerts never touches this
			// list.
			string key = CACHE_DASHBOARDALERT_ARCHIVE + pPatientID.ToString();

			NoahDashboardAlertVO[] result = (NoahDashboardAlertVO[])CacheHelper.getItem(key);
			if (result == null)
			{
				result = buildNoahWebService(pContext).getDashboardAlertArchives(pContext.userName, pContext.userPassword, pPatientID);
				CacheHelper.setItem(key, result);
			}

			return result;
		}

		/// <summary>
		///Gets an archived alert from the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">The PatientID for the alert</param>
		/// <param name="pAlertGUID">The ID of the alert to obtain</param>
		/// <returns>NoahDashboardAlertVO of the alert archive</returns>
		public static NoahDashboardAlertVO getDashboardAlertArchiveByGUID(CEContextVO pContext, int pPatientID, string pAlertGUID)
		{
			return buildNoahWebService(pContext).
				getDashboardAlertArchiveByGUID(pContext.userName, pContext.userPassword, pPatientID, pAlertGUID);
		}

		/// <summary>
		/// Adds a new archived alert to the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pAlert">NoahDashboardAlertVO to be inserted to the system</param>
		/// <returns>Nothing.</returns>
		public static void putDashboardAlertArchive(CEContextVO pContext, NoahDashboardAlertVO pAlert)
		{
			buildNoahWebService(pContext).putDashboardAlertArchive(pContext.userName, pContext.userPassword, pAlert);
			// The entry is keyed by the alert's patientID, just as for live alerts.
			clearDashboardAlertArchiveCache(pAlert.patientID);
		}

		/// <summary>
		/// Deletes an archived alert for a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">PatientId for the alert</param>
		/// <param name="pAlertGUID">The GUID for the alert</param>
		/// <returns>Nothing</returns>
		public static void deleteDashboardAlertArchive(CEContextVO pContext, int pPatientID, string pAlertGUID)
		{
			buildNoahWebService(pContext).
				deleteDashboardAlertArchive(pContext.userName, pContext.userPassword, pPatientID, pAlertGUID);
			clearDashboardAlertArchiveCache(pPatientID);
		}

		/// <summary>
		/// Gets dropped from the cache after any dashboard alert archive
		/// manipulation
		/// </summary>
		/// <param name="pPatientID"> ID of the patient</param>
		public static void clearDashboardAlertArchiveCache(int pPatientID)
		{
			CacheHelper.removeItem(CEDataServices.CACHE_DASHBOARDALERT_ARCHIVE + pPatientID.ToString());
		}
		#endregion


        /// <summary>
        /// Gets specified fast view from database.
        /// </summary>
        /// <param name="pContext">Context for the call</param>
        /// <param name="pActionID">ID of the action</param>
        /// <returns>Fast view vo or null</returns>
        public static NoahFastViewVO getFastView(CEContextVO pContext, int pActionID)
        {
            // The patient is taken from the context, not from a parameter, so the context must
            // belong to the action's patient.
            return buildNoahWebService(pContext).getFastView(pContext.userName, pContext.userPassword, pActionID, pContext.patientID);
        }

        /// <summary>
        /// Puts new fast view to database.
        /// </summary>
        /// <param name="pContext">Context for the call.</param>
        /// <param name="pActionID">ID of the action.</param>
        /// <param name="pCreateDtm">Create dtm.</param>
        /// <param name="pModifyDtm">Modify dtm.</param>
        /// <param name="pFormat">Format of data.</param>
        /// <param name="pVersion">Version of original data.</param>
        /// <param name="pViewData">Byte array containing fast view.</param>
        public static void putFastView(CEContextVO pContext, int pActionID,
            DateTime pCreateDtm, DateTime pModifyDtm,
            Int32 pFormat, Int32 pVersion, byte[] pViewData)
        {
            buildNoahWebService(pContext).
                putFastView(pContext.userName, pContext.userPassword, 
                pActionID, pContext.patientID, pCreateDtm,
                pModifyDtm, pFormat, pVersion, pViewData);
        }

        /// <summary>
        /// Deletes fast view from database.
        /// </summary>
        /// <param name="pContext">Context for the call.</param>
        /// <param name="pActionID">ID of the action.</param>
        public static void deleteFastView(CEContextVO pContext, int pActionID)
        {
            buildNoahWebService(pContext).
                deleteFastView(pContext.userName, pContext.userPassword, pActionID, pContext.patientID);
        }


		#region manufacturerSetup

		/// <summary>
		/// Gets all the general settings for a manufacturer.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pManufacturerID">The ID that is assigned to the manufacturer</param>
		/// <returns>an array of settings</returns>
		public static NoahManufacturerSetupVO[] getManufacturerSetup(CEContextVO pContext, int pManufacturerID)
		{
			// Manufacturer settings are cached per manufacturer ID. They stay cached until one of
			// the put or delete methods below clears them.
			string key = CACHE_MANUFACTURERSETUP + pManufacturerID.ToString();

			NoahManufacturerSetupVO[] result = (NoahManufacturerSetupVO[])CacheHelper.getItem(key);
			if (result == null)
			{
				result = buildNoahWebService(pContext).getManufacturerSetup(pContext.userName, pContext.userPassword, pManufacturerID);
				CacheHelper.setItem(key, result);
			}

			return result;
		}

		/// <summary>
		/// Filter settings for specific manufacturer by various keys
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pManufacturerID">The ID that is assigned to the manufacturer</param>
		/// <param name="pKeys">Keys specifying settings to be obtained</param>
		/// <returns>matching settings for manufacturer by keys</returns>
		public static NoahManufacturerSetupVO[] getManufacturerSetupByKey(CEContextVO pContext, int pManufacturerID, string[] pKeys)
		{
			NoahManufacturerSetupVO[] manufacturerSetup = CEDataServices.getManufacturerSetup(pContext, pManufacturerID);

			List<NoahManufacturerSetupVO> filteredManufacturerSetup = new List<NoahManufacturerSetupVO>();

			// The filter runs over the cached list, so it makes no extra service call once the
			// manufacturer is cached.
			foreach (NoahManufacturerSetupVO setting in manufacturerSetup)
			{
				foreach (string key in pKeys)
				{
					// Keys are matched case-insensitively through ToUpper. A null key in either
					// list throws NullReferenceException.
					if (setting.key.ToUpper() == key.ToUpper())
					{
						filteredManufacturerSetup.Add(setting);
						// The break adds each setting at most once, even when pKeys repeats a key.
						// Results keep the order of the manufacturer setup, not the order of
						// pKeys.
						break;
					}
				}
			}

			return filteredManufacturerSetup.ToArray();
		}

		/// <summary>
		/// Insert or update manufacturer setup
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pSetups">Manufacturers setup</param>
		/// <returns>Nothing.</returns>
		public static void putManufacturerSetup(CEContextVO pContext, NoahManufacturerSetupVO[] pSetups)
		{
			// An empty array makes no service call and clears nothing. A null array throws
			// NullReferenceException.
			if (pSetups.Length != 0)
			{
				buildNoahWebService(pContext).
					putManufacturerSetup(pContext.userName, pContext.userPassword, pSetups);

				// Only the first setting's manufacturer is cleared. A batch therefore has to hold
				// settings for a single manufacturer, or other manufacturers keep stale entries.
				clearManufacturerSetupCache(pSetups[0].manufacturerID);
			}
		}

		/// <summary>
		/// Deletes manufacturer setting
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pManufacturerID">Manufacturer ID</param>
		/// <param name="pKey">Key for the setting that should be removed</param>
		/// <returns>Nothing</returns>
		public static void deleteManufacturerSetup(CEContextVO pContext, int pManufacturerID, string pKey)
		{
			buildNoahWebService(pContext).
				deleteManufacturerSetup(pContext.userName, pContext.userPassword, pManufacturerID, pKey);

			// The whole cached list for the manufacturer is dropped, not just the one key.
			clearManufacturerSetupCache(pManufacturerID);
		}

		/// <summary>
		/// Gets dropped from the cache after any manufacturer setup
		/// manipulation
		/// </summary>
		/// <param name="pManufacturerID"> ID of the manufacturer</param>
		public static void clearManufacturerSetupCache(int pManufacturerID)
		{
			CacheHelper.removeItem(CEDataServices.CACHE_MANUFACTURERSETUP + pManufacturerID.ToString());
		}
		#endregion 

		#region Mobile apps

		/// <summary>
		/// Gets all the mobile apps from the system	
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <returns>Mobile apps</returns>
		public static NoahMobileAppVO[] getMobileApps(CEContextVO pContext)
		{
			return buildNoahWebService(pContext).
				getMobileApps(pContext.userName, pContext.userPassword);
		}

		/// <summary>
		/// Puts mobile app into the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">Module ID for the mobile appplication</param>
		/// <param name="pVersion">Apps version</param>
		/// <param name="pName">Apps name</param>
		/// <param name="pAppType">MobileAppTypeCode</param>
		/// <param name="pAcceptState">Accept state of the version</param>
		/// <param name="pActiveRequirments">Requirements of the active version</param>
		/// <param name="pPendingRequirements">Requirements of the pending version</param>
		public static void putMobileApp(CEContextVO pContext, int pModuleID, string pVersion, string pName
			, int pAppType, int pAcceptState, string pActiveRequirments, string pPendingRequirements)
		{
			buildNoahWebService(pContext).
				putMobileAppV2(pContext.userName, pContext.userPassword, pModuleID, pVersion, pName,
				pAppType, pAcceptState, pActiveRequirments, pPendingRequirements);
		}

		/// <summary>
		/// Removes mobile app from the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">Module ID specifying the app that should be removed</param>
		/// <returns>Nothing.</returns>
		public static void deleteMobileApp(CEContextVO pContext, int pModuleID)
		{
			buildNoahWebService(pContext).deleteMobileApp(pContext.userName, pContext.userPassword, pModuleID);
		}

		/// <summary>
		/// Gets the mobile app permissions 
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">Module ID for the mobile application</param>
		/// <returns>list of permissions</returns>
		public static int[] getMobileAppPermissions(CEContextVO pContext, int pModuleID)
		{
			return buildNoahWebService(pContext).
				getMobileAppPermissions(pContext.userName, pContext.userPassword, pModuleID);
		}

		/// <summary>
		/// Registers permission 
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">Module ID for the mobile application</param>
		/// <param name="pPermissionIDs">permissions to be added</param>
		/// <returns>Nothing.</returns>
		public static void putMobileAppPermissions(CEContextVO pContext, int pModuleID, int[] pPermissionIDs)
		{
			buildNoahWebService(pContext).
				putMobileAppPermissions(pContext.userName, pContext.userPassword, pModuleID, pPermissionIDs);
		}

		/// <summary>
		/// Removes permissions
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pModuleID">Module ID for the mobile application</param>
		/// <param name="pPermissionIDs">List of permissions to be removed</param>
		/// <returns>Nothing.</returns>
		public static void deleteMobileAppPermissions(CEContextVO pContext, int pModuleID, int[] pPermissionIDs)
		{
			buildNoahWebService(pContext).
				deleteMobileAppPermissions(pContext.userName, pContext.userPassword, pModuleID, pPermissionIDs);
		}



		#endregion
		#region Patient methods

		/// <summary>
		/// Gets all the patients on the system. 
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <returns>a NoahPatientVO of all patients in the system</returns>
		public static NoahPatientVO[] getPatients(CEContextVO pContext)
		{
            return buildNoahWebService(pContext).
                getPatients(pContext.userName, pContext.userPassword);
		}

        /// <summary>
        /// Gets update patients.
        /// </summary>
        /// <param name="pContext"></param>
        /// <returns></returns>
	    public static int[] getUpdatePatients(CEContextVO pContext)
	    {
            // The patient ID sent is the one from the context, not one passed in as a parameter.
            return buildNoahWebService(pContext).
                getUpdatePatients(pContext.userName, pContext.userPassword, pContext.patientID);
        }

		/// <summary>
		/// Get the patients matching the search phrase
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPage">The page of results to get</param>
		/// <param name="pPageSize">The number of results per page</param>
		/// <param name="pSearchText">the search phrase to use</param>
		/// <returns>a NoahPatientResultVO of all matching patients in the system</returns>
		public static NoahPatientResultVO getPatientsBySearch(CEContextVO pContext, string pSearchText, int pPage, int pPageSize)
		{
            return buildNoahWebService(pContext).
                getPatientsBySearch(pContext.userName, pContext.userPassword, pSearchText, pPage, pPageSize);
		}

		/// <summary>
		/// Gets all the patients in the system updated in the given date range
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pStartDate">The start of the update date range.</param>
		/// <param name="pEndDate">The end of the update date range, leave empty for all time after start</param>
		/// <param name="pPage">The page of results to get</param>
		/// <param name="pPageSize">The number of results per page</param>
		/// <returns>A page of matching patient search results</returns>
		public static NoahPatientResultVO getPatientsUpdated(CEContextVO pContext, DateTime pStartDate, DateTime? pEndDate, int pPage, int pPageSize)
		{
            // Both dates pass through adjustDateTime, so Unspecified values are sent as local
            // time.
            return buildNoahWebService(pContext).
                getPatientsUpdated(pContext.userName, pContext.userPassword, 
                adjustDateTime(pStartDate), adjustDateTime(pEndDate), 
                pPage, pPageSize);
		}


		/// <summary>
		/// Gets the specified patients from the database
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <returns>a NoahPatientVO</returns>
		public static NoahPatientVO getPatientByID(CEContextVO pContext, int pPatientID)
		{
			// This is the single patient cache entry. Sessions and actions are read from it, and
			// every session or action write clears it.
			string key = CACHE_PATIENT + pPatientID.ToString();
			
			NoahPatientVO result = (NoahPatientVO)CacheHelper.getItem(key);
			if(result == null)
			{
				result = buildNoahWebService(pContext).
					getPatientByID(pContext.userName, pContext.userPassword, pPatientID);
				// A null result is stored under the key but still fails the null check above, so
				// it is fetched again each time.
				CacheHelper.setItem(key, result);
			}

			return result;
		}

		/// <summary>
		/// Gets the specified patients from the database
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientGUID"></param>
		/// <returns>a NoahPatientVO</returns>
		public static NoahPatientVO getPatientByGUID(CEContextVO pContext, string pPatientGUID)
		{
			return buildNoahWebService(pContext).
				getPatientByGUID(pContext.userName, pContext.userPassword, pPatientGUID);
		}

		/// <summary>
		/// Inserts or updates patient information on the system
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pDeviceSerialNbrs">A comma separated string of device serial nbrs for this patient.</param>
		/// <returns>Nothing</returns>
		public static void putPatient(CEContextVO pContext, int pPatientID, string pDeviceSerialNbrs)
		{
			buildNoahWebService(pContext).
				putPatient(pContext.userName, pContext.userPassword, pPatientID, pDeviceSerialNbrs);

			clearPatientCache(pPatientID);
		}

		/// <summary>
		/// Removes the cached patient.
		/// </summary>
		/// <param name="pPatientID"> ID of the patient</param>
		public static void clearPatientCache(int pPatientID)
		{
			CacheHelper.removeItem(CEDataServices.CACHE_PATIENT + pPatientID.ToString());
		}

		/// <summary>
		/// Get the patients matching the identifier
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pManufacturerID">The manufacturer ID for this identifier</param>
		/// <param name="pIdentification">the identification string used</param>
		/// <returns>list of patientIDs, matching this identifier</returns>
		public static int[] getPatientsByIdentity(CEContextVO pContext, int pManufacturerID, string pIdentification)
		{
			return buildNoahWebService(pContext).
				getPatientsByIdentity(pContext.userName, pContext.userPassword, pManufacturerID, pIdentification);
		}

		/// <summary>
		/// Inserts a new patient identification
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pManufacturerID">ManufactuerID associated with this identifier</param>
		/// <param name="pIdentification">Patient's identifier</param>
		/// <returns>Nothing</returns>
		public static void putPatientIdentification(CEContextVO pContext, int pPatientID, int pManufacturerID, string pIdentification)
		{
			 buildNoahWebService(pContext).
				putPatientIdentification(pContext.userName, pContext.userPassword, pPatientID, pManufacturerID, pIdentification);
		}


		/// <summary>
		/// deletes a patient identification
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pManufacturerID">ManufactuerID associated with this identifier</param>
		/// <param name="pIdentification">Patient's identifier</param>
		/// <returns>Nothing</returns>
		public static void deletePatientIdentification(CEContextVO pContext, int pPatientID, int pManufacturerID, string pIdentification)
		{
			buildNoahWebService(pContext).
				deletePatientIdentification(pContext.userName, pContext.userPassword, pPatientID, pManufacturerID, pIdentification);

		}
		#endregion

		#region Patient Setup methods


		/// <summary>
		/// Gets all the Patient setting for a patient and manufacturer
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">The ID of the patient</param>
		/// <param name="pManufacturerID">The ID of the manufacturer</param>
		/// <returns>an array of settings</returns>
		public static NoahPatientSetupVO[] getPatientSetupByPatientManufacturer(CEContextVO pContext, int pPatientID, int pManufacturerID)
		{
			// The key covers every module of one manufacturer for the patient. For example,
			// modules 0x70001 and 0x70002 share "PATIENTSETUP_12_7".
			string key = CACHE_PATIENTSETUP +
				pPatientID.ToString() + "_" + pManufacturerID.ToString();

			NoahPatientSetupVO[] result = (NoahPatientSetupVO[])CacheHelper.getItem(key);
			if (result == null)
			{
				result =
					buildNoahWebService(pContext).
					getPatientSetupByPatientManufacturer(pContext.userName, pContext.userPassword,
					pPatientID, pManufacturerID);
				CacheHelper.setItem(key, result);
			}

			return result;
		}

		/// <summary>
		/// Returns the setup of one module, or null when the patient has none for that module.
		/// </summary>
		public static NoahPatientSetupVO getPatientSetup(CEContextVO pContext, int pPatientID, int pModuleID)
		{
			NoahPatientSetupVO result = null;

			// The manufacturer is the module ID's upper 16 bits. For example, 0x70001 >> 16 = 7,
			// so the lookup reuses the cached list for patient and manufacturer 7.
			int manufacturerID = pModuleID >> 16;
			NoahPatientSetupVO[] patientSetups = getPatientSetupByPatientManufacturer(pContext, pPatientID, manufacturerID);
			// A null array from the service would throw here. The loop takes the first setup whose
			// moduleID matches exactly.
			foreach (NoahPatientSetupVO patientSetup in patientSetups)
			{
				if (patientSetup.moduleID == pModuleID)
				{
					result = patientSetup;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the patient setup data for specific manufacturer
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pManufacturerID">Manufacturer ID for the requested setup</param>
		/// <returns>Settings</returns>
		public static NoahPatientSetupVO[] getPatientSetupByManufacturer(CEContextVO pContext, int pManufacturerID)
		{
			return
				buildNoahWebService(pContext).
				getPatientSetupByManufacturer(pContext.userName, pContext.userPassword,
				pManufacturerID);
		}
		/// <summary>
		/// Sets the specified patients setup data
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pModuleID">ID of the module</param>
		/// <param name="pSetupData">Setup data stream</param>
		/// <returns>Nothing</returns>
		public static void putPatientSetup(CEContextVO pContext, int pPatientID, int pModuleID, byte[] pSetupData)
		{

			// The current value comes from the cache, so an unchanged setup costs no write and no
			// cache clear.
			NoahPatientSetupVO patientSetup = getPatientSetup(pContext, pPatientID, pModuleID);

			// The service is only written when there is no setup yet or the bytes differ.
			if (patientSetup == null || !isSameByteArray(patientSetup.setupData, pSetupData))
			{
				
				buildNoahWebService(pContext).
					putPatientSetup(pContext.userName, pContext.userPassword,
					pPatientID, pModuleID, pSetupData);
				// This drops the cached list for the whole manufacturer, because every module of
				// that manufacturer shares one entry.
				clearPatientSetupCache(pPatientID, pModuleID);
			}
		}

		/// <summary>
		/// Removes patients setup data
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pModuleID">ID of the module</param>
		/// <returns>Nothing</returns>
		public static void deletePatientSetup(CEContextVO pContext, int pPatientID, int pModuleID)
		{
			 buildNoahWebService(pContext).
				deletePatientSetup(pContext.userName, pContext.userPassword, pPatientID, pModuleID);

			 clearPatientSetupCache(pPatientID, pModuleID);
		}

		/// <summary>
		/// Removes data from cache
		/// </summary>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pModuleID">ID of the module</param>
		public static void clearPatientSetupCache(int pPatientID, int pModuleID)
		{
			// The manufacturer must be derived with the same shift as in getPatientSetup so the
			// removed key matches the stored one. For example, module 0x70001 clears
			// "PATIENTSETUP_<patient>_7".
			int manufacturerID = pModuleID >> 16;
			CacheHelper.removeItem(CEDataServices.CACHE_PATIENTSETUP +
				pPatientID.ToString() + "_" + manufacturerID.ToString());
		}
		#endregion

		#region Preference methods
		/// <summary>
		/// Gets the specified preference from the database, the settings are dependant on the application.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">The unique row ID</param>
		/// <returns>a NoahPreferenceVO</returns>
		public static NoahPreferenceVO getPreference(CEContextVO pContext, int pID)
		{
			return buildNoahWebService(pContext).
				getPreference(pContext.userName, pContext.userPassword, pID);
		}

		/// <summary>
		/// Inserts or updates preferences in the database for the user
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">The PreferenceID</param>
		/// <param name="pPreference">The sequence of bytes describing the preferences</param>
		/// <param name="pAllowUpdate">If true an existing preference may be updated</param>
		/// <returns>Nothing</returns>
		public static void putPreference(CEContextVO pContext, int pID, byte[] pPreference, bool pAllowUpdate)
		{
			buildNoahWebService(pContext).
				putPreference(pContext.userName, pContext.userPassword, pID, pPreference, pAllowUpdate);
		}
		#endregion

		#region Session methods
		/// <summary>
		/// Gets the specified session from the database
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pID">the ID of the session</param>
		/// <returns>a NoahSessionVO</returns>
		public static NoahSessionVO getSession(CEContextVO pContext, int pID, int pPatientID)
		{
            NoahSessionVO result = null;

            // Sessions come from the cached patient entry, and the first one with a matching ID is
            // returned.
            NoahSessionVO[] sessions = CEDataServices.getSessions(pContext, pPatientID);
            if (sessions != null)
            {
                foreach (NoahSessionVO session in sessions)
                {
                    if (session.id == pID)
                    {
                        result = session;
                        break;
                    }
                }
            }

            return result;
		}

		/// <summary>
		/// Gets all sessions for patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <returns>an array of NoahSessionVO</returns>
		public static NoahSessionVO[] getSessions(CEContextVO pContext, int pPatientID)
		{
            NoahSessionVO[] result = null;

            // Sessions are not cached on their own. They are whatever the cached patient carries,
            // and null when the patient is not found.
            NoahPatientVO patient = CEDataServices.getPatientByID(pContext, pPatientID);
            if (patient != null)
            {
                result = patient.sessions;
            }

			return result;
		}

		/// <summary>
		/// Insert a new session row or update an exisitng session for a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pID">The ID of the session. 0 = INSERT</param>
		/// <param name="pCreateDtm">The creation date/time of the session</param>
        /// <returns>the id of the session after putting it into database</returns>
		public static int putSession(CEContextVO pContext, int pID, int pPatientID, DateTime pCreateDtm)
		{
            int retval = buildNoahWebService(pContext).
                putSession(pContext.userName, pContext.userPassword, pID, pPatientID, pCreateDtm);

            // The patient entry holds the session list, so it is dropped after an insert or
            // update.
            clearPatientCache(pPatientID);

            return retval;
		}

		/// <summary>
		/// Deletes a session corresponding to this patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pID">The id of the session</param>
		/// <returns>Nothing</returns>
		public static void deleteSession(CEContextVO pContext, int pID, int pPatientID)
		{
			buildNoahWebService(pContext).
				deleteSession(pContext.userName, pContext.userPassword, pID, pPatientID);

			// The cache is cleared after the delete so the removed session disappears from later
			// reads.
			clearPatientCache(pPatientID);
		}

		#endregion

		#region Unbound action methods

		/// <summary>
		/// Gets the specified unbound action
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">ID of the action</param>
		/// <returns>A populated NoahUnboundActionVO</returns>
		public static NoahUnboundActionVO getUnboundAction(CEContextVO pContext, int pID)
		{
			return buildNoahWebService(pContext).getUnboundAction(pContext.userName, pContext.userPassword, pID);
		}

		/// <summary>
		/// Gets the specified unbound action data
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">ID of the action</param>
		/// <returns>A populated NoahUnboundActionVO</returns>
		public static NoahUnboundActionVO getUnboundActionData(CEContextVO pContext, int pID)
		{
			return buildNoahWebService(pContext).
				getUnboundActionData(pContext.userName, pContext.userPassword, pID);
		}

		/// <summary>
		/// Gets all the actions not bound to a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <returns>Array of NoahUnboundActionVO</returns>
		public static NoahUnboundActionVO[] getUnboundActions(CEContextVO pContext)
		{
			return buildNoahWebService(pContext).getUnboundActions(pContext.userName, pContext.userPassword);
		}

		/// <summary>
		/// Gets the IDs of all the unbound actions updated between a start and end time
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pStartDtm">The start of the update date range</param>
		/// <param name="pEndDtm">The end of the update date range, leave empty for all time after start</param>
		/// <returns>A list of action IDs that match the search criteria</returns>
		public static int[] getUnboundActionIDs(CEContextVO pContext, DateTime pStartDtm, DateTime? pEndDtm)
		{
            return buildNoahWebService(pContext).
                getUnboundActionsIDs(pContext.userName, pContext.userPassword, 
                pStartDtm, pEndDtm);
		}

		#region Information Update putAction and deleteAction actions
		/// <summary>
		/// Saves an action that does not belong to a patient to the database. If the ID is 0, a new action is inserted,
		/// otherwise the action is updated
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pPatientID">ID of the patient</param>
		/// <param name="pID">The ID of the action</param>
		/// <param name="pVersionNo">The version number of the action</param>
		/// <param name="pActionGroup">The action group, usually the same as createDtm</param>
		/// <param name="pCreateDtm">Create DTM of the original action</param>
		/// <param name="pCompressedPrivateBlob">If true, private data (pPrivateData) is gzip'ed</param>
		/// <param name="pCompressedPublicBlob">If true, public data (pPublicData) is gzip'ed</param>
		/// <param name="pDataFmtCodePriv">The DataFMT code describing the format of the private data.</param>
		/// <param name="pDataFmtCodeStd">The DataFMT code describing the format of the public data.</param>
		/// <param name="pDataTypeCode">The DataTypeCode of the action data.</param>
		/// <param name="pDescription">Description of the action.</param>
		/// <param name="pDevTypeCode">The code of the device type.</param>
		/// <param name="pHidden">If true the action should no longer be seen by the normal Noah methods</param>
		/// <param name="pIsArchived">If this action has been archived</param>
		/// <param name="pModifyDtm">Last modify date of the action used to find out what has changed</param>
		/// <param name="pModuleID">The module ID of the action</param>
		/// <param name="pPrivateData">Private data for the action. Can be gzip'ed.</param>
		/// <param name="pPublicData">Public data for the action. Can be gzip'ed.</param>
		/// <param name="pRemoved">Set to true and the public data blob will be deleted from server.</param>
		/// <param name="pUserID">The ID of the user creating the action.</param>
		/// <param name="pUserInitials">The initials of the user creating the action.</param>
		/// <param name="pGUID">GUID for the action</param>
        /// <returns>The ID of the putted action</returns>
		public static int putUnboundAction(CEContextVO pContext, int pPatientID, int pID, int pVersionNo, 
			DateTime pActionGroup, bool pCompressedPrivateBlob, bool pCompressedPublicBlob, DateTime pCreateDtm, 
			Int16 pDataFmtCodePriv, Int16 pDataFmtCodeStd, Int16 pDataTypeCode, string pDescription, Int16 
			pDevTypeCode, bool pHidden, bool pIsArchived, DateTime pModifyDtm, int pModuleID, byte[] pPrivateData, 
			byte[] pPublicData, bool pRemoved, int pUserID, string pUserInitials, Guid pGUID)
		{
			return buildNoahWebService(pContext).
                putUnboundActionV2(pContext.userName, pContext.userPassword, pID, pVersionNo, pActionGroup, pCompressedPrivateBlob, pCompressedPublicBlob, pCreateDtm, pDataFmtCodePriv, pDataFmtCodeStd, pDataTypeCode, pDescription, pDevTypeCode, pHidden, pIsArchived, pModifyDtm, pModuleID, pPrivateData, pPublicData, pRemoved, pUserID, pUserInitials, pGUID.ToString());
		}

		/// <summary>
		/// Deletes an action that was not bound to a patient
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pID">The ID of the action to be deleted</param>
		/// <returns>Nothing</returns>
		public static void deleteUnboundAction(CEContextVO pContext, int pID)
		{
			buildNoahWebService(pContext).
				deleteUnboundAction(pContext.userName, pContext.userPassword, pID);
		}
		

		#endregion

		#region archive unboundAction Information

		/// <summary>
		/// Gets the archives associated with an action
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID">The ID of the action these archives are associated with</param>
		/// <returns>An array of NoahUnboundActionVO's that describe the action archives</returns>
		public static NoahUnboundActionVO[] getUnboundActionArchives(CEContextVO pContext, int pActionID)
		{
			return buildNoahWebService(pContext).
				getUnboundActionArchives(pContext.userName, pContext.userPassword, pActionID);
		}

		/// <summary>
		/// Gets the number of archives associated with an action
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID">The ID of the action these archives are associated with</param>
		/// <returns>The number of archives</returns>
		public static int getUnboundActionArchiveCount(CEContextVO pContext, int pActionID)
		{
			return buildNoahWebService(pContext).
				getUnboundActionArchiveCount(pContext.userName, pContext.userPassword, pActionID);
		}

		/// <summary>
		/// Creates an archived version
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID">The ID of the action than is archived</param>
		/// <returns>Nothing</returns>
		public static void putUnboundActionArchive(CEContextVO pContext, int pActionID)
		{
			buildNoahWebService(pContext).
				putUnboundActionArchive(pContext.userName, pContext.userPassword, pActionID);
		}


		/// <summary>
		/// Deletes this Actions archives.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID">The ID of the action</param>
		/// <returns>Nothing</returns>
		public static void deleteUnboundActionArchives(CEContextVO pContext, int pActionID)
		{
			buildNoahWebService(pContext).
				deleteUnboundActionArchives(pContext.userName, pContext.userPassword, pActionID);
		}


		/// <summary>
		/// Deletes all action references
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID"></param>
		/// <returns>Nothing</returns>
		public static void deleteUnboundActionReferences(CEContextVO pContext, int pActionID)
		{
			buildNoahWebService(pContext).
				deleteUnboundActionReferences(pContext.userName, pContext.userPassword, pActionID);
		}
		#endregion

		#region action references
		/// <summary>
		/// Inserts/Updates the Action references(or links)
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID"></param>
		/// <param name="pReferenceIDs">Target ActionIDs for the references.
		/// Target ActionIDs must exist.</param>
		/// <returns>Nothing</returns>
		/// <remarks>If the input list is not provided
		/// the Action references remain unchanged. If the list is empty 
		/// the Action references are deleted. 
		///  </remarks>
		public static void putUnboundActionReferences(CEContextVO pContext, int pActionID, int[] pReferenceIDs)
		{
			// This follows the same rule as for patient actions: null leaves the references
			// unchanged and an empty list deletes them. Unbound actions are not cached, so no
			// cache is cleared.
			if (pReferenceIDs != null)
			{
                NoahBusinessSystemWS ws = buildNoahWebService(pContext);
                if (pReferenceIDs.Length == 0)
                {
                    ws.deleteUnboundActionReferences(pContext.userName, pContext.userPassword, pActionID);
                }
                else
                {
                    ws.putUnboundActionReferences(pContext.userName, pContext.userPassword, pActionID, pReferenceIDs);
                }
			}
		}

		/// <summary>
		/// Gets the action references/links from an action.
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pActionID">The action that is linked</param>
		/// <returns>An array of row references</returns>
		public static int[] getUnboundActionReferences(CEContextVO pContext, int pActionID)
		{
			return buildNoahWebService(pContext).
				getUnboundActionReferences(pContext.userName, pContext.userPassword, pActionID);
		}
		#endregion
		#endregion

		#region User methods
		/// <summary>
		/// Gets the specified user
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserName">The username</param>
		/// <param name="pPassword">The user's password</param>
		/// <returns>a NoahUserVO</returns>
		public static NoahUserVO getUser(CEContextVO pContext, string pUserName, string pPassword)
		{
			// This uses the given credentials, not the ones in the context. The context only
			// supplies the site address.
			return buildNoahWebService(pContext).
				getUser(pUserName, pPassword);
		}

		/// <summary>
		/// Gets the specified user by ID
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserID">THe specified userID</param>
		/// <returns>a NoahUserVO</returns>
		public static NoahUserVO getUserByID(CEContextVO pContext, int pUserID)
		{
			return buildNoahWebService(pContext).
				getUserByID(pContext.userName, pContext.userPassword, pUserID);
		}

		/// <summary>
		/// Gets the specified user using the email address as the key
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserEmail">the email address of the userto get</param>
		/// <returns>a NoahUserVO</returns>
		public static NoahUserVO getUserByName(CEContextVO pContext, string pUserEmail)
		{
			return buildNoahWebService(pContext).
				getUserByName(pContext.userName, pContext.userPassword, pUserEmail);
		}

		/// <summary>
		/// Gets the all user records from through the database
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <returns>A list of users</returns>
		public static NoahUserVO[] getUsers(CEContextVO pContext)
		{
			return buildNoahWebService(pContext).
				getUsers(pContext.userName, pContext.userPassword);
		}

		/// <summary>
		/// Gets the specified auth user by ID
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserID">the userID for the user</param>
		/// <returns>a NoahUserVO</returns>
		public static NoahUserVO getAuthUserByID(CEContextVO pContext, int pUserID)
		{
			// No credentials are sent. The context only supplies the site address.
			return buildNoahWebService(pContext).
				getAuthUserByID(pUserID);
		}

		/// <summary>
		/// Gets the specified user's setup data for specific module
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserID">ID of the user</param>
		/// <param name="pModuleID">ID of the module</param>
		/// <returns>Setup data</returns>
		public static NoahUserSetupVO getUserSetup(CEContextVO pContext, int pUserID, int pModuleID)
		{
		  	// User setup is cached per user and module. For example, user 3 and module 0x70001
		  	// give "USERSETUP_3_458753".
		  	string key = CACHE_USERSETUP +
				pUserID.ToString() + "_" + pModuleID.ToString();

			NoahUserSetupVO result = (NoahUserSetupVO)CacheHelper.getItem(key);
			if (result == null)
			{
				result =
					buildNoahWebService(pContext).
					getUserSetup(pContext.userName, pContext.userPassword,
					pUserID, pModuleID);
				CacheHelper.setItem(key, result);
			}

			return result;
		}

		/// <summary>
		/// Sets the specified user setup data for specific module
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserID">ID of the user</param>
		/// <param name="pModuleID">ID of the module</param>
		/// <param name="pSetupData">Stream of setup data</param>
		/// <returns>Nothing</returns>
		public static void putUserSetup(CEContextVO pContext, int pUserID, int pModuleID, byte[] pSetupData)
		{
			// The current value is read through the cache, so an unchanged setup costs no write.
			NoahUserSetupVO userSetup = getUserSetup(pContext, pUserID, pModuleID);

			// The service is only written when there is no setup yet or the bytes differ.
			if (userSetup == null || !isSameByteArray(userSetup.setupData, pSetupData))
			{
				buildNoahWebService(pContext).
					putUserSetup(pContext.userName, pContext.userPassword,
					pUserID, pModuleID, pSetupData);
				clearUserSetupCache(pUserID, pModuleID);
			}
		}

		/// <summary>
		/// Deletes the specified user setup data for specific module
		/// </summary>
		/// <param name="pContext">Context for the call</param>
		/// <param name="pUserID">ID of the user</param>
		/// <param name="pModuleID">ID of the module</param>
		/// <returns>Nothing</returns>
		public static void deleteUserSetup(CEContextVO pContext, int pUserID, int pModuleID)
		{
			buildNoahWebService(pContext).
				deleteUserSetup(pContext.userName, pContext.userPassword, pUserID, pModuleID);
			
			// The key matches getUserSetup, so this clears only that module's entry.
			clearUserSetupCache(pUserID, pModuleID);
		}

		/// <summary>
		/// Removes user setup data from cache
		/// </summary>
		/// <param name="pUserID">ID of the user</param>
		/// <param name="pModuleID">ID of the module</param>
		public static void clearUserSetupCache(int pUserID, int pModuleID)
		{
			CacheHelper.removeItem(CEDataServices.CACHE_USERSETUP +
				pUserID.ToString() + "_" + pModuleID.ToString());
		}
		#endregion


		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is user not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the user was not found</returns>
		public static bool isUserNotFoundException(Exception pException)
		{
			// The service puts its error code in the message, and "NNUE:" may appear anywhere in
			// it. Null exceptions and null messages give false.
			return (pException != null && pException.Message != null && pException.Message.Contains("NNUE:"));
		}
		
		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is patient not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the patient was not found</returns>
		public static bool isPatientNotFoundException(Exception pException)
		{
			// The code is matched anywhere in the message, including the colon. Null exceptions
			// and null messages give false.
			return (pException != null && pException.Message != null && pException.Message.Contains("NNPE:"));
		}

		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is session not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the session was not found</returns>
		public static bool isSessionNotFoundException(Exception pException)
		{
			return (pException != null && pException.Message != null && pException.Message.Contains("NNSE:"));
		}

		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is action not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the action was not found</returns>
		public static bool isActionNotFoundException(Exception pException)
		{
			return (pException != null && pException.Message != null && pException.Message.Contains("NNAE:"));
		}

		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is action reference not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the action reference was not found</returns>
		public static bool isActionReferenceNotFoundException(Exception pException)
		{
			// The colon keeps codes apart. "NNARE:" does not contain "NNAE:", so a missing
			// reference is not taken for a missing action.
			return (pException != null && pException.Message != null && pException.Message.Contains("NNARE:"));
		}
		
		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is unbound action not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the unbound action was not found</returns>
		public static bool isUnboundActionNotFoundException(Exception pException)
		{
			// "NNUAE:" is not contained in "NNUARE:", so a missing unbound action and a missing
			// unbound reference are told apart.
			return (pException != null && pException.Message != null && pException.Message.Contains("NNUAE:"));
		}

		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is unbound action reference not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the unbound action reference was not found</returns>
		public static bool isUnboundActionReferenceNotFoundException(Exception pException)
		{
			return (pException != null && pException.Message != null && pException.Message.Contains("NNUARE:"));
		}

		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is preference not found exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the preference was not found</returns>
		public static bool isPreferenceNotFoundException(Exception pException)
		{
			return (pException != null && pException.Message != null && pException.Message.Contains("NNPFE:"));
		}

		/// <summary>
		/// Convenience methods for handling exceptions - tests to see if exception is preference existing exception
		/// </summary>
		/// <param name="pException">An exception generated by a failed WebMethod call, therein the exception message is the error code of the failure</param>
		/// <returns>true if the error was caused because the preference already exists</returns>
		public static bool isPreferenceExistingException(Exception pException)
		{
			// This checks a separate code, "NEPFE:", for a preference that already exists, rather
			// than one that was not found.
			return (pException != null && pException.Message != null && pException.Message.Contains("NEPFE:"));
		}
	}
}
