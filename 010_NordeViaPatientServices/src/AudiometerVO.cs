namespace NordeVia.PatientServices {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AudiometerVO : BaseVO {
        
        /// <summary>Highest air conduction level the audiometer gives, in dB HL.</summary>
        public decimal acMaxLevel { get; set; }
        
        /// <summary>Highest bone conduction level the audiometer gives, in dB HL.</summary>
        public decimal bcMaxLevel { get; set; }
    }
}
