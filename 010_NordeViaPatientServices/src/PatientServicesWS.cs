/*
 * Acts as a typed SOAP client for the patient services. Each public method packs its arguments
 * into an object array in the same order as its own parameters. It then hands that array, with its
 * own method name, to the inherited Invoke, which finds the method's SoapDocumentMethod metadata,
 * writes the wrapped request, posts it to Url and parses the reply. Methods that return a value
 * cast the first element of Invoke's result array to their declared type. Apart from what
 * SoapHttpClientProtocol itself holds, such as Url and timeout, the methods share no state, so the
 * client needs no call order. A server fault or a transport failure reaches the caller as an
 * exception thrown by Invoke, not as a return value.
 */
namespace NordeVia.PatientServices {
    
    
    /// <summary>
    /// Client proxy of the PatientServicesWS web service (SOAP 1.1, document/literal). Every call
    /// carries the user's credentials; the caller sets Url to the site's
    /// /WebServices/PatientServicesWS.asmx.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PatientServicesWSSoap", Namespace="http://tempuri.org/")]
    public class PatientServicesWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public PatientServicesWS() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/executePatientSearch", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PatientVO[] executePatientSearch(PatientVO patient, string userID, string password) {
            // The string given to Invoke must equal this method's C# name, because Invoke looks up
            // the method's serialization metadata by that name. The parameter names become the
            // element names inside the wrapping executePatientSearch element, so renaming a
            // parameter changes the XML the server receives.
            object[] results = this.Invoke("executePatientSearch", new object[] {patient, userID, password});
            // results[0] holds the deserialized executePatientSearchResult element; if the reply
            // carries no such element, the cast gives null rather than an empty array.
            return ((PatientVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/addPatientWithClinic", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addPatientWithClinic(PatientVO patient, int clinicID, string userID, string password) {
            // With no return value, Invoke's result array is ignored. The call still blocks until
            // the reply arrives, so success shows only as the absence of an exception.
            this.Invoke("addPatientWithClinic", new object[] {patient, clinicID, userID, password});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/addPatientVisitWithDate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string addPatientVisitWithDate(int noahApplicationID, VisitVO visit, string visitDate, string userID, string password) {
            // visitDate travels as plain text, so this client neither formats nor checks the date;
            // the server parses whatever string the caller passes.
            object[] results = this.Invoke("addPatientVisitWithDate", new object[] {noahApplicationID, visit, visitDate, userID, password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/retrieveAudiometerByName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AudiometerVO retrieveAudiometerByName(string name, string userID, string password) {
            object[] results = this.Invoke("retrieveAudiometerByName", new object[] {name, userID, password});
            // An absent or nil result element leaves results[0] null, and this cast then returns
            // null instead of throwing.
            return ((AudiometerVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/retrieveUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserVO retrieveUser(string userID, string password) {
            // Only the two credential strings are sent, wrapped in a retrieveUser element.
            object[] results = this.Invoke("retrieveUser", new object[] {userID, password});
            return ((UserVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/retrieveClinics", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ClinicVO[] retrieveClinics(string userID, string password) {
            object[] results = this.Invoke("retrieveClinics", new object[] {userID, password});
            return ((ClinicVO[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/retrievePatientByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PatientVO retrievePatientByID(int patientID, string userID, string password) {
            // Identifies the patient by an int, the same kind of id buildPatientVisitURL takes,
            // whereas retrievePatient sends a string referenceID instead.
            object[] results = this.Invoke("retrievePatientByID", new object[] {patientID, userID, password});
            return ((PatientVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/retrievePatient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PatientVO retrievePatient(string referenceID, string userID, string password) {
            object[] results = this.Invoke("retrievePatient", new object[] {referenceID, userID, password});
            return ((PatientVO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/buildPatientVisitURL", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string buildPatientVisitURL(int patientID, int visitID, string userID, string password) {
            // Both ids are always written as int elements, since value types cannot be null. The
            // URL is built by the server and comes back unchecked and unencoded by this client.
            object[] results = this.Invoke("buildPatientVisitURL", new object[] {patientID, visitID, userID, password});
            return ((string)(results[0]));
        }
    }
}
