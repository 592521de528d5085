// Stand-in for the SelveRen cloud web services: the in-memory store, seeded from seed.xml.
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using NordeVia.PatientServices;

namespace WebServiceStandIn
{
    /// <summary>
    /// What the services hold while the server runs. It is read from seed.xml (the value objects in
    /// their own XML form) and changed only in memory.
    /// </summary>
    [XmlRoot("seed", Namespace = "http://tempuri.org/")]
    public class SeedData
    {
        public UserVO[] users;
        public ClinicVO[] clinics;
        public Audiometer[] audiometers;
        public PatientVO[] patients;

        /// <summary>
        /// An audiometer under the name visits give it.
        /// </summary>
        public class Audiometer
        {
            [XmlAttribute]
            public string name;
            public AudiometerVO levels;
        }

        /// <summary>
        /// A level that a seeded visit leaves out holds the service's no-value mark (-100000), as in
        /// the visits the Module sends.
        /// </summary>
        public static SeedData load(string pPath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(pPath);
            foreach (XmlElement prof in document.SelectNodes("//*[local-name()='leftAudiogramProf' or local-name()='rightAudiogramProf']"))
            {
                foreach (PropertyInfo level in typeof(AudiogramProfVO).GetProperties())
                {
                    if (level.PropertyType == typeof(decimal) && prof[level.Name, prof.NamespaceURI] == null)
                    {
                        prof.AppendChild(document.CreateElement(level.Name, prof.NamespaceURI)).InnerText = "-100000";
                    }
                }
            }
            return (SeedData) new XmlSerializer(typeof(SeedData)).Deserialize(new XmlNodeReader(document));
        }
    }
}
