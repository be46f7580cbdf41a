/*
 * Links an operational programme id to a schema id and reads and writes the pair as XML through
 * UploadXmlHelper under opid and xsd.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Upload
{
    /// <summary>
    /// The schema the files of an operational programme are checked against.
    /// </summary>
    public class XsdMapElement : IXmlSerializable
    {
        /// <summary>
        /// Parameterless for XML deserialization; ReadXml then sets both properties.
        /// </summary>
        public XsdMapElement()
        {
        }

        public XsdMapElement(string opId, int xsdId)
        {
            OpId = opId;
            XsdId = xsdId;
        }

        public string OpId { get; set; }
        public int XsdId { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reads the two values in the order WriteXml writes them, then finishes with End.
            OpId = UploadXmlHelper.Text(reader, "opid");
            XsdId = UploadXmlHelper.Int(reader, "xsd", 0);
            UploadXmlHelper.End(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            UploadXmlHelper.Write(writer, "opid", OpId);
            UploadXmlHelper.Write(writer, "xsd", XsdId);
        }

        #endregion
    }
}
