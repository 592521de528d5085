namespace NordeVia.PatientServices {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CompanyReferenceVO : BaseVO {

        private string descriptionField;

        private string logoField;

        private string notificationEmailField;

        private string countryCodeField;

        private string poweredLogoField;

        private string poweredURLField;

        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public string logo {
            get {
                return this.logoField;
            }
            set {
                this.logoField = value;
            }
        }

        /// <remarks/>
        public string notificationEmail {
            get {
                return this.notificationEmailField;
            }
            set {
                this.notificationEmailField = value;
            }
        }

        /// <remarks/>
        public string countryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }

        /// <remarks/>
        public string poweredLogo {
            get {
                return this.poweredLogoField;
            }
            set {
                this.poweredLogoField = value;
            }
        }

        /// <remarks/>
        public string poweredURL {
            get {
                return this.poweredURLField;
            }
            set {
                this.poweredURLField = value;
            }
        }
    }
}
