// Stand-in for the SelveRen cloud web services: the in-memory store, seeded from seed.xml.
using System.IO;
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

        public static SeedData load(string pPath)
        {
            using (Stream stream = File.OpenRead(pPath))
            {
                return (SeedData) new XmlSerializer(typeof(SeedData)).Deserialize(stream);
            }
        }
    }
}
