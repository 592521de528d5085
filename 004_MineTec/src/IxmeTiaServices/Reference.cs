namespace MineTec.IxmeTiaServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TK_NOAH_BEWSSoapBinding", Namespace="http://www.northgate-is.com/proiv/webservices/wsdl")]
    public class TK_NOAH_BEWSSoapBinding : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback TK_NOAH_BEWSOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public TK_NOAH_BEWSSoapBinding() {
            this.Url = global::MineTec.Properties.Settings.Default.MineTec_IxmeTiaServices_NoahService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event TK_NOAH_BEWSCompletedEventHandler TK_NOAH_BEWSCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.26:8082/ws/NoahWebService", RequestNamespace="http://www.northgate-is.com/proiv/webservices/types", ResponseNamespace="http://www.northgate-is.com/proiv/webservices/types", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("reports", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("report", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("report_el", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false, NestingLevel=1)]
        public string[][] TK_NOAH_BEWS([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string NoahLocation, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string NoahUser, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string BusinessSystemUser, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string MessageID, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string data) {
            object[] results = this.Invoke("TK_NOAH_BEWS", new object[] {
                        NoahLocation,
                        NoahUser,
                        BusinessSystemUser,
                        MessageID,
                        data});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void TK_NOAH_BEWSAsync(string NoahLocation, string NoahUser, string BusinessSystemUser, string MessageID, string data) {
            this.TK_NOAH_BEWSAsync(NoahLocation, NoahUser, BusinessSystemUser, MessageID, data, null);
        }
        
        /// <remarks/>
        public void TK_NOAH_BEWSAsync(string NoahLocation, string NoahUser, string BusinessSystemUser, string MessageID, string data, object userState) {
            if ((this.TK_NOAH_BEWSOperationCompleted == null)) {
                this.TK_NOAH_BEWSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTK_NOAH_BEWSOperationCompleted);
            }
            this.InvokeAsync("TK_NOAH_BEWS", new object[] {
                        NoahLocation,
                        NoahUser,
                        BusinessSystemUser,
                        MessageID,
                        data}, this.TK_NOAH_BEWSOperationCompleted, userState);
        }
        
        private void OnTK_NOAH_BEWSOperationCompleted(object arg) {
            if ((this.TK_NOAH_BEWSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TK_NOAH_BEWSCompleted(this, new TK_NOAH_BEWSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TK_NOAH_GET_PATIENTSSoapBinding", Namespace="http://www.northgate-is.com/proiv/webservices/wsdl")]
    public class TK_NOAH_GET_PATIENTSSoapBinding : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback TK_NOAH_GET_PATIENTSOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public TK_NOAH_GET_PATIENTSSoapBinding() {
            this.Url = global::MineTec.Properties.Settings.Default.MineTec_IxmeTiaServices_NoahService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event TK_NOAH_GET_PATIENTSCompletedEventHandler TK_NOAH_GET_PATIENTSCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.26:8082/ws/NoahWebService", RequestNamespace="http://www.northgate-is.com/proiv/webservices/types", ResponseNamespace="http://www.northgate-is.com/proiv/webservices/types", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("T_Status", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TK_NOAH_GET_PATIENTS([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string T_PatientNumber, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string T_PatientFirstName, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string T_PatientLastName, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string T_PatientDOB, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string T_Error, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string T_UserMessage, 
                [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
                [System.Xml.Serialization.XmlArrayItemAttribute("report", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
                [System.Xml.Serialization.XmlArrayItemAttribute("report_el", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false, NestingLevel=1)] out string[][] reports) {
            object[] results = this.Invoke("TK_NOAH_GET_PATIENTS", new object[] {
                        T_PatientNumber,
                        T_PatientFirstName,
                        T_PatientLastName,
                        T_PatientDOB});
            T_Error = ((string)(results[1]));
            T_UserMessage = ((string)(results[2]));
            reports = ((string[][])(results[3]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void TK_NOAH_GET_PATIENTSAsync(string T_PatientNumber, string T_PatientFirstName, string T_PatientLastName, string T_PatientDOB) {
            this.TK_NOAH_GET_PATIENTSAsync(T_PatientNumber, T_PatientFirstName, T_PatientLastName, T_PatientDOB, null);
        }
        
        /// <remarks/>
        public void TK_NOAH_GET_PATIENTSAsync(string T_PatientNumber, string T_PatientFirstName, string T_PatientLastName, string T_PatientDOB, object userState) {
            if ((this.TK_NOAH_GET_PATIENTSOperationCompleted == null)) {
                this.TK_NOAH_GET_PATIENTSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTK_NOAH_GET_PATIENTSOperationCompleted);
            }
            this.InvokeAsync("TK_NOAH_GET_PATIENTS", new object[] {
                        T_PatientNumber,
                        T_PatientFirstName,
                        T_PatientLastName,
                        T_PatientDOB}, this.TK_NOAH_GET_PATIENTSOperationCompleted, userState);
        }
        
        private void OnTK_NOAH_GET_PATIENTSOperationCompleted(object arg) {
            if ((this.TK_NOAH_GET_PATIENTSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TK_NOAH_GET_PATIENTSCompleted(this, new TK_NOAH_GET_PATIENTSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
