/*
 * Describes an uploaded schema file by its id, file name, description, type and raw bytes, and
 * reads and writes these as XML through UploadXmlHelper under the names id, file, desc, xsdtype
 * and content.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Upload
{
    /// <summary>
    /// A schema uploaded files are checked against; its content is kept zipped.
    /// </summary>
    public class UploadXsd : IXmlSerializable
    {
        public UploadXsd()
        {
        }

        /// <summary>
        /// XsdType is not a parameter, so an instance built here keeps the int default 0 until it
        /// is set.
        /// </summary>
        public UploadXsd(string fileName, string description, int id, byte[] content)
        {
            FileName = fileName;
            Description = description;
            ID = id;
            File_Content = content;
        }

        public int ID { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        /// <summary>0 for the data uploads, 1 for the ex-ante uploads.</summary>
        public int XsdType { get; set; }
        /// <summary>
        /// Assigned as given, so the constructor keeps the caller's array reference rather than a
        /// copy.
        /// </summary>
        public byte[] File_Content { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Same names and order as WriteXml; End is called only after all five values are read.
            ID = UploadXmlHelper.Int(reader, "id", 0);
            FileName = UploadXmlHelper.Text(reader, "file");
            Description = UploadXmlHelper.Text(reader, "desc");
            XsdType = UploadXmlHelper.Int(reader, "xsdtype", 0);
            File_Content = UploadXmlHelper.Bytes(reader, "content");
            UploadXmlHelper.End(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            UploadXmlHelper.Write(writer, "id", ID);
            UploadXmlHelper.Write(writer, "file", FileName);
            UploadXmlHelper.Write(writer, "desc", Description);
            UploadXmlHelper.Write(writer, "xsdtype", XsdType);
            UploadXmlHelper.Write(writer, "content", File_Content);
        }

        #endregion
    }
}
