/*
 * Writes an object of type T to a file as XML and reads one back with XmlSerializer. Each method
 * closes the file in finally, even when serialization throws. The new() constraint matches
 * XmlSerializer's need for a parameterless constructor.
 */
using System.Xml.Serialization;

namespace SelveRen.Noah.GPDP.Classes.Utils
{
    public class SerializationHelper
    {
        public static void WriteToXmlFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            System.IO.TextWriter writer = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // With append false an existing file is overwritten, and with true the new XML is
                // added after its current content.
                writer = new System.IO.StreamWriter(filePath, append);
                serializer.Serialize(writer, objectToWrite);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        public static T ReadFromXmlFile<T>(string filePath) where T : new()
        {
            System.IO.TextReader reader = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                reader = new System.IO.StreamReader(filePath);
                // The cast assumes the file's root element matches T. XmlSerializer throws
                // InvalidOperationException when it does not.
                return (T)serializer.Deserialize(reader);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
