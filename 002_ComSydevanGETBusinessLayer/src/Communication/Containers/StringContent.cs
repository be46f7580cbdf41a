using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    /// <summary>
    /// Container to allow messing with XML output
    /// </summary>
    public class StringContent : IXmlSerializable
    {
        /// <summary>
        /// Constructor for the container
        /// </summary>
        public StringContent()
        {
            content = null;
        }

        /// <summary>
        /// Constructor with a string, pass the string back out
        /// </summary>
        /// <param name="s">the string to output</param>
        public StringContent(string s)
        {
            content = s;
        }

        /// <summary>
        /// Return the content in value form
        /// </summary>
        public string Value
        {
            get { return content; }
        }

        /// <summary>
        /// Quiet stub for the xml implementation
        /// </summary>
        /// <returns>null</returns>
        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here; the serializer does not use this method to
            // describe the element.
            return null;
        }

        /// <summary>
        /// Grab the string content from the passed reader
        /// </summary>
        /// <param name="reader">The XML reader</param>
        public void ReadXml(XmlReader reader)
        {
            // Takes only the element's text content, so an empty element yields an empty string.
            content = reader.ReadString();
        }

        /// <summary>
        /// Add the output string
        /// </summary>
        /// <param name="writer">the XML writer</param>
        public void WriteXml(XmlWriter writer)
        {
            // WriteString escapes markup characters, so the content is emitted as element text
            // rather than as child nodes.
            writer.WriteString(content);
        }

        // our content
        private string  content;
    }
}
