namespace SelveRen.Noah.NoahWebServices {
    
    /// <summary>
    /// SOAP 1.1 client of the NoahBusinessSystemWS web service (document/literal, namespace
    /// http://tempuri.org/). CEDataServices sets Url and Timeout and calls one web method per call.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NoahBusinessSystemWSSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseVO))]
    public partial class NoahBusinessSystemWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahActionVO getActionData(string userName, string password, int id, int patientID) {
            object[] results = this.Invoke("getActionData", new object[] {
                        userName, password, id, patientID});
            return ((NoahActionVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getFastViewActions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getFastViewActions(string userName, string password, int patientID) {
            object[] results = this.Invoke("getFastViewActions", new object[] {
                        userName, password, patientID});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionsByModule", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahActionVO[] getActionsByModule(string userName, string password, int moduleID) {
            object[] results = this.Invoke("getActionsByModule", new object[] {
                        userName, password, moduleID});
            return ((NoahActionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionCountByModule", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getActionCountByModule(string userName, string password, int moduleID) {
            object[] results = this.Invoke("getActionCountByModule", new object[] {
                        userName, password, moduleID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionsUpdated", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahActionVO[] getActionsUpdated(string userName, string password, System.DateTime startDtm, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDtm, int[] dataTypes, int page, int pageSize) {
            object[] results = this.Invoke("getActionsUpdated", new object[] {
                        userName, password, startDtm, endDtm, dataTypes, page, pageSize});
            return ((NoahActionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionsByFilter", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahActionVO[] getActionsByFilter(string userName, string password, int patientID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> actionGroup, int[] dataTypes, int[] modules, bool onlyLatest) {
            object[] results = this.Invoke("getActionsByFilter", new object[] {
                        userName, password, patientID, actionGroup, dataTypes, modules, onlyLatest});
            return ((NoahActionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putActionV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int putActionV2(string userName, string password, int patientID, int id, int sessionID, System.DateTime actionGroup, bool compressedPrivateBlob, bool compressedPublicBlob, System.DateTime createDtm, short dataFmtCodePriv, short dataFmtCodeStd, short dataTypeCode, string description, short devTypeCode, bool hidden, bool isArchived, System.DateTime modifyDtm, int moduleID, byte[] privateData, byte[] publicData, bool removed, int userID, string userInitials, string guid) {
            object[] results = this.Invoke("putActionV2", new object[] {
                        userName, password, patientID, id, sessionID, actionGroup, compressedPrivateBlob, compressedPublicBlob, createDtm, dataFmtCodePriv, dataFmtCodeStd, dataTypeCode, description, devTypeCode, hidden, isArchived, modifyDtm, moduleID, privateData, publicData, removed, userID, userInitials, guid});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteAction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteAction(string userName, string password, int id, int patientID) {
            this.Invoke("deleteAction", new object[] {
                        userName, password, id, patientID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/addActionVisit", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addActionVisit(string userName, string password, int patientID, System.DateTime createDate, string actionDescription, string xml) {
            this.Invoke("addActionVisit", new object[] {
                        userName, password, patientID, createDate, actionDescription, xml});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionArchives", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahActionVO[] getActionArchives(string userName, string password, int patientID, int actionID) {
            object[] results = this.Invoke("getActionArchives", new object[] {
                        userName, password, patientID, actionID});
            return ((NoahActionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionArchiveCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getActionArchiveCount(string userName, string password, int patientID, int actionID) {
            object[] results = this.Invoke("getActionArchiveCount", new object[] {
                        userName, password, patientID, actionID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putActionArchive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putActionArchive(string userName, string password, int patientID, int actionID) {
            this.Invoke("putActionArchive", new object[] {
                        userName, password, patientID, actionID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteActionArchives", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteActionArchives(string userName, string password, int patientID, int actionID) {
            this.Invoke("deleteActionArchives", new object[] {
                        userName, password, patientID, actionID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getActionReferencedBy", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getActionReferencedBy(string userName, string password, int patientID, int actionID) {
            object[] results = this.Invoke("getActionReferencedBy", new object[] {
                        userName, password, patientID, actionID});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteActionReferences", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteActionReferences(string userName, string password, int patientID, int actionID) {
            this.Invoke("deleteActionReferences", new object[] {
                        userName, password, patientID, actionID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putActionReferences", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putActionReferences(string userName, string password, int patientID, int actionID, int[] referenceIDs) {
            this.Invoke("putActionReferences", new object[] {
                        userName, password, patientID, actionID, referenceIDs});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAppPermissions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahAppPermissionVO[] getAppPermissions(string userName, string password) {
            object[] results = this.Invoke("getAppPermissions", new object[] {
                        userName, password});
            return ((NoahAppPermissionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putAppPermissions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putAppPermissions(string userName, string password, NoahAppPermissionVO[] permissions) {
            this.Invoke("putAppPermissions", new object[] {
                        userName, password, permissions});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteAppPermissions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteAppPermissions(string userName, string password, int[] ids) {
            this.Invoke("deleteAppPermissions", new object[] {
                        userName, password, ids});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getDashboardAlerts", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahDashboardAlertVO[] getDashboardAlerts(string userName, string password, int patientID) {
            object[] results = this.Invoke("getDashboardAlerts", new object[] {
                        userName, password, patientID});
            return ((NoahDashboardAlertVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getDashboardAlertByGUID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahDashboardAlertVO getDashboardAlertByGUID(string userName, string password, int patientID, string alertGUID) {
            object[] results = this.Invoke("getDashboardAlertByGUID", new object[] {
                        userName, password, patientID, alertGUID});
            return ((NoahDashboardAlertVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putDashboardAlert", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putDashboardAlert(string userName, string password, NoahDashboardAlertVO alert) {
            this.Invoke("putDashboardAlert", new object[] {
                        userName, password, alert});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteDashboardAlert", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteDashboardAlert(string userName, string password, int patientID, string alertGUID) {
            this.Invoke("deleteDashboardAlert", new object[] {
                        userName, password, patientID, alertGUID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getDashboardAlertArchives", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahDashboardAlertVO[] getDashboardAlertArchives(string userName, string password, int patientID) {
            object[] results = this.Invoke("getDashboardAlertArchives", new object[] {
                        userName, password, patientID});
            return ((NoahDashboardAlertVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getDashboardAlertArchiveByGUID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahDashboardAlertVO getDashboardAlertArchiveByGUID(string userName, string password, int patientID, string alertGUID) {
            object[] results = this.Invoke("getDashboardAlertArchiveByGUID", new object[] {
                        userName, password, patientID, alertGUID});
            return ((NoahDashboardAlertVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putDashboardAlertArchive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putDashboardAlertArchive(string userName, string password, NoahDashboardAlertVO alert) {
            this.Invoke("putDashboardAlertArchive", new object[] {
                        userName, password, alert});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteDashboardAlertArchive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteDashboardAlertArchive(string userName, string password, int patientID, string alertGUID) {
            this.Invoke("deleteDashboardAlertArchive", new object[] {
                        userName, password, patientID, alertGUID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getFastView", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahFastViewVO getFastView(string userName, string password, int actionID, int patientID) {
            object[] results = this.Invoke("getFastView", new object[] {
                        userName, password, actionID, patientID});
            return ((NoahFastViewVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putFastView", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putFastView(string userName, string password, int actionID, int patientID, System.DateTime createDtm, System.DateTime modifyDtm, int format, int version, byte[] viewData) {
            this.Invoke("putFastView", new object[] {
                        userName, password, actionID, patientID, createDtm, modifyDtm, format, version, viewData});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteFastView", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteFastView(string userName, string password, int actionID, int patientID) {
            this.Invoke("deleteFastView", new object[] {
                        userName, password, actionID, patientID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getManufacturerSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahManufacturerSetupVO[] getManufacturerSetup(string userName, string password, int manufacturerID) {
            object[] results = this.Invoke("getManufacturerSetup", new object[] {
                        userName, password, manufacturerID});
            return ((NoahManufacturerSetupVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putManufacturerSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putManufacturerSetup(string userName, string password, NoahManufacturerSetupVO[] setups) {
            this.Invoke("putManufacturerSetup", new object[] {
                        userName, password, setups});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteManufacturerSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteManufacturerSetup(string userName, string password, int manufacturerID, string key) {
            this.Invoke("deleteManufacturerSetup", new object[] {
                        userName, password, manufacturerID, key});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getMobileApps", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahMobileAppVO[] getMobileApps(string userName, string password) {
            object[] results = this.Invoke("getMobileApps", new object[] {
                        userName, password});
            return ((NoahMobileAppVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putMobileAppV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putMobileAppV2(string userName, string password, int moduleID, string version, string name, int appType, int acceptState, string activeRequirments, string pendingRequirements) {
            this.Invoke("putMobileAppV2", new object[] {
                        userName, password, moduleID, version, name, appType, acceptState, activeRequirments, pendingRequirements});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteMobileApp", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteMobileApp(string userName, string password, int moduleID) {
            this.Invoke("deleteMobileApp", new object[] {
                        userName, password, moduleID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getMobileAppPermissions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getMobileAppPermissions(string userName, string password, int moduleID) {
            object[] results = this.Invoke("getMobileAppPermissions", new object[] {
                        userName, password, moduleID});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putMobileAppPermissions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putMobileAppPermissions(string userName, string password, int moduleID, int[] permissionIDs) {
            this.Invoke("putMobileAppPermissions", new object[] {
                        userName, password, moduleID, permissionIDs});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteMobileAppPermissions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteMobileAppPermissions(string userName, string password, int moduleID, int[] permissionIDs) {
            this.Invoke("deleteMobileAppPermissions", new object[] {
                        userName, password, moduleID, permissionIDs});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatients", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientVO[] getPatients(string userName, string password) {
            object[] results = this.Invoke("getPatients", new object[] {
                        userName, password});
            return ((NoahPatientVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUpdatePatients", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getUpdatePatients(string userName, string password, int patientID) {
            object[] results = this.Invoke("getUpdatePatients", new object[] {
                        userName, password, patientID});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientsBySearch", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientResultVO getPatientsBySearch(string userName, string password, string searchText, int page, int pageSize) {
            object[] results = this.Invoke("getPatientsBySearch", new object[] {
                        userName, password, searchText, page, pageSize});
            return ((NoahPatientResultVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientsUpdated", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientResultVO getPatientsUpdated(string userName, string password, System.DateTime startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, int page, int pageSize) {
            object[] results = this.Invoke("getPatientsUpdated", new object[] {
                        userName, password, startDate, endDate, page, pageSize});
            return ((NoahPatientResultVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientVO getPatientByID(string userName, string password, int patientID) {
            object[] results = this.Invoke("getPatientByID", new object[] {
                        userName, password, patientID});
            return ((NoahPatientVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientByGUID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientVO getPatientByGUID(string userName, string password, string patientGUID) {
            object[] results = this.Invoke("getPatientByGUID", new object[] {
                        userName, password, patientGUID});
            return ((NoahPatientVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putPatient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putPatient(string userName, string password, int patientID, string deviceSerialNbrs) {
            this.Invoke("putPatient", new object[] {
                        userName, password, patientID, deviceSerialNbrs});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientsByIdentity", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getPatientsByIdentity(string userName, string password, int manufacturerID, string identification) {
            object[] results = this.Invoke("getPatientsByIdentity", new object[] {
                        userName, password, manufacturerID, identification});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putPatientIdentification", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putPatientIdentification(string userName, string password, int patientID, int manufacturerID, string identification) {
            this.Invoke("putPatientIdentification", new object[] {
                        userName, password, patientID, manufacturerID, identification});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deletePatientIdentification", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deletePatientIdentification(string userName, string password, int patientID, int manufacturerID, string identification) {
            this.Invoke("deletePatientIdentification", new object[] {
                        userName, password, patientID, manufacturerID, identification});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientSetupByPatientManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientSetupVO[] getPatientSetupByPatientManufacturer(string userName, string password, int patientID, int manufacturerID) {
            object[] results = this.Invoke("getPatientSetupByPatientManufacturer", new object[] {
                        userName, password, patientID, manufacturerID});
            return ((NoahPatientSetupVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPatientSetupByManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPatientSetupVO[] getPatientSetupByManufacturer(string userName, string password, int manufacturerID) {
            object[] results = this.Invoke("getPatientSetupByManufacturer", new object[] {
                        userName, password, manufacturerID});
            return ((NoahPatientSetupVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putPatientSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putPatientSetup(string userName, string password, int patientID, int moduleID, byte[] setupData) {
            this.Invoke("putPatientSetup", new object[] {
                        userName, password, patientID, moduleID, setupData});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deletePatientSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deletePatientSetup(string userName, string password, int patientID, int moduleID) {
            this.Invoke("deletePatientSetup", new object[] {
                        userName, password, patientID, moduleID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getPreference", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahPreferenceVO getPreference(string userName, string password, int id) {
            object[] results = this.Invoke("getPreference", new object[] {
                        userName, password, id});
            return ((NoahPreferenceVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putPreference", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putPreference(string userName, string password, int id, byte[] preference, bool allowUpdate) {
            this.Invoke("putPreference", new object[] {
                        userName, password, id, preference, allowUpdate});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putSession", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int putSession(string userName, string password, int id, int patientID, System.DateTime createDtm) {
            object[] results = this.Invoke("putSession", new object[] {
                        userName, password, id, patientID, createDtm});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteSession", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteSession(string userName, string password, int id, int patientID) {
            this.Invoke("deleteSession", new object[] {
                        userName, password, id, patientID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundAction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUnboundActionVO getUnboundAction(string userName, string password, int id) {
            object[] results = this.Invoke("getUnboundAction", new object[] {
                        userName, password, id});
            return ((NoahUnboundActionVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundActionData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUnboundActionVO getUnboundActionData(string userName, string password, int id) {
            object[] results = this.Invoke("getUnboundActionData", new object[] {
                        userName, password, id});
            return ((NoahUnboundActionVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundActions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUnboundActionVO[] getUnboundActions(string userName, string password) {
            object[] results = this.Invoke("getUnboundActions", new object[] {
                        userName, password});
            return ((NoahUnboundActionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundActionsIDs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getUnboundActionsIDs(string userName, string password, System.DateTime startDtm, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDtm) {
            object[] results = this.Invoke("getUnboundActionsIDs", new object[] {
                        userName, password, startDtm, endDtm});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putUnboundActionV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int putUnboundActionV2(string userName, string password, int id, int versionNo, System.DateTime actionGroup, bool compressedPrivateBlob, bool compressedPublicBlob, System.DateTime createDtm, short dataFmtCodePriv, short dataFmtCodeStd, short dataTypeCode, string description, short devTypeCode, bool hidden, bool isArchived, System.DateTime modifyDtm, int moduleID, byte[] privateData, byte[] publicData, bool removed, int userID, string userInitials, string guid) {
            object[] results = this.Invoke("putUnboundActionV2", new object[] {
                        userName, password, id, versionNo, actionGroup, compressedPrivateBlob, compressedPublicBlob, createDtm, dataFmtCodePriv, dataFmtCodeStd, dataTypeCode, description, devTypeCode, hidden, isArchived, modifyDtm, moduleID, privateData, publicData, removed, userID, userInitials, guid});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteUnboundAction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteUnboundAction(string userName, string password, int id) {
            this.Invoke("deleteUnboundAction", new object[] {
                        userName, password, id});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundActionArchives", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUnboundActionVO[] getUnboundActionArchives(string userName, string password, int actionID) {
            object[] results = this.Invoke("getUnboundActionArchives", new object[] {
                        userName, password, actionID});
            return ((NoahUnboundActionVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundActionArchiveCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getUnboundActionArchiveCount(string userName, string password, int actionID) {
            object[] results = this.Invoke("getUnboundActionArchiveCount", new object[] {
                        userName, password, actionID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putUnboundActionArchive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putUnboundActionArchive(string userName, string password, int actionID) {
            this.Invoke("putUnboundActionArchive", new object[] {
                        userName, password, actionID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteUnboundActionArchives", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteUnboundActionArchives(string userName, string password, int actionID) {
            this.Invoke("deleteUnboundActionArchives", new object[] {
                        userName, password, actionID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteUnboundActionReferences", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteUnboundActionReferences(string userName, string password, int actionID) {
            this.Invoke("deleteUnboundActionReferences", new object[] {
                        userName, password, actionID});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putUnboundActionReferences", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putUnboundActionReferences(string userName, string password, int actionID, int[] referenceIDs) {
            this.Invoke("putUnboundActionReferences", new object[] {
                        userName, password, actionID, referenceIDs});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUnboundActionReferences", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] getUnboundActionReferences(string userName, string password, int actionID) {
            object[] results = this.Invoke("getUnboundActionReferences", new object[] {
                        userName, password, actionID});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUserVO getUser(string userName, string password) {
            object[] results = this.Invoke("getUser", new object[] {
                        userName, password});
            return ((NoahUserVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUserByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUserVO getUserByID(string userName, string password, int userID) {
            object[] results = this.Invoke("getUserByID", new object[] {
                        userName, password, userID});
            return ((NoahUserVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUserByName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUserVO getUserByName(string userName, string password, string userEmail) {
            object[] results = this.Invoke("getUserByName", new object[] {
                        userName, password, userEmail});
            return ((NoahUserVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUsers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUserVO[] getUsers(string userName, string password) {
            object[] results = this.Invoke("getUsers", new object[] {
                        userName, password});
            return ((NoahUserVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAuthUserByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUserVO getAuthUserByID(int userID) {
            object[] results = this.Invoke("getAuthUserByID", new object[] {
                        userID});
            return ((NoahUserVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUserSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NoahUserSetupVO getUserSetup(string userName, string password, int userID, int moduleID) {
            object[] results = this.Invoke("getUserSetup", new object[] {
                        userName, password, userID, moduleID});
            return ((NoahUserSetupVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/putUserSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void putUserSetup(string userName, string password, int userID, int moduleID, byte[] setupData) {
            this.Invoke("putUserSetup", new object[] {
                        userName, password, userID, moduleID, setupData});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/deleteUserSetup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteUserSetup(string userName, string password, int userID, int moduleID) {
            this.Invoke("deleteUserSetup", new object[] {
                        userName, password, userID, moduleID});
        }
        
    }
}
