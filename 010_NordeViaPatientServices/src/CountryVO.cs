namespace NordeVia.PatientServices {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CountryVO : BaseVO {

        private string descriptionField;

        private string dateFormatField;

        private string languageCodeField;

        private string faxEmailField;

        private string faxPrefixField;

        private string isoCodeField;

        private string isoCurrencyCodeField;

        private string phoneSearchPatternField;

        private bool callTextComplianceRequiredField;

        private string faxSearchPatternField;

        private bool defaultCountryField;

        private string localesField;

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
        public string dateFormat {
            get {
                return this.dateFormatField;
            }
            set {
                this.dateFormatField = value;
            }
        }

        /// <remarks/>
        public string languageCode {
            get {
                return this.languageCodeField;
            }
            set {
                this.languageCodeField = value;
            }
        }

        /// <remarks/>
        public string faxEmail {
            get {
                return this.faxEmailField;
            }
            set {
                this.faxEmailField = value;
            }
        }

        /// <remarks/>
        public string faxPrefix {
            get {
                return this.faxPrefixField;
            }
            set {
                this.faxPrefixField = value;
            }
        }

        /// <remarks/>
        public string isoCode {
            get {
                return this.isoCodeField;
            }
            set {
                this.isoCodeField = value;
            }
        }

        /// <remarks/>
        public string isoCurrencyCode {
            get {
                return this.isoCurrencyCodeField;
            }
            set {
                this.isoCurrencyCodeField = value;
            }
        }

        /// <remarks/>
        public string phoneSearchPattern {
            get {
                return this.phoneSearchPatternField;
            }
            set {
                this.phoneSearchPatternField = value;
            }
        }

        /// <remarks/>
        public bool callTextComplianceRequired {
            get {
                return this.callTextComplianceRequiredField;
            }
            set {
                this.callTextComplianceRequiredField = value;
            }
        }

        /// <remarks/>
        public string faxSearchPattern {
            get {
                return this.faxSearchPatternField;
            }
            set {
                this.faxSearchPatternField = value;
            }
        }

        /// <remarks/>
        public bool defaultCountry {
            get {
                return this.defaultCountryField;
            }
            set {
                this.defaultCountryField = value;
            }
        }

        /// <remarks/>
        public string locales {
            get {
                return this.localesField;
            }
            set {
                this.localesField = value;
            }
        }
    }
}
