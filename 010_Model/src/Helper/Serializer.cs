/*
 * Converts objects to and from XML with XmlSerializer. Both methods swallow every exception, so a
 * failure gives a null document or default(T) instead of an error.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Model.Helper
{
    /// <summary>
    /// Serializer class
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// Serialize the object to XML
        /// </summary>
        public static XmlDocument SerializeObjectToXML<T>(T serializableObject)
        {
            // Stays null when the input is null or when any serialization step throws.
            XmlDocument xd = null;

            if (serializableObject != null)
            {
                try
                {
                    xd = new XmlDocument();
                    // Uses the runtime type rather than T, so a derived instance is written with
                    // all of its own public members.
                    XmlSerializer xs = new XmlSerializer(serializableObject.GetType());
                    using (MemoryStream ms = new MemoryStream())
                    {
                        xs.Serialize(ms, serializableObject);
                        // Rewinds the stream after writing so Load reads from the start; without
                        // it Load would see only the end of the stream.
                        ms.Position = 0;
                        xd.Load(ms);
                        ms.Close();
                    }
                }
                catch { }
            }
            return xd;
        }

        /// <summary>
        /// Deserialize an Object from XML
        /// </summary>
        public static T DeSerializeObjectFromXML<T>(string xml)
        {
            XmlDocument xd = new XmlDocument();
            // With no resolver, external resources that the XML refers to are not fetched while
            // loading.
            xd.XmlResolver = null;
            // Returned unchanged when the text is not well-formed XML or does not match T.
            T toReturn = default(T);

            try
            {
                xd.LoadXml(xml);
                XmlReader xmlReader = new XmlNodeReader(xd);
                XmlSerializer xs = new XmlSerializer(typeof(T));
                toReturn = (T)xs.Deserialize(xmlReader);
                xmlReader.Close();
            }
            catch { }

            return toReturn;
        }
    }
}
