/*
 * Holds the outcome of one upload step for a document and reads and writes it as XML through
 * UploadXmlHelper under the names id, status and result.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Upload
{
    /// <summary>
    /// The server's answer to a step of an upload: the document concerned, its status and
    /// whether the step succeeded.
    /// </summary>
    public class UploadStatusInfo : IXmlSerializable
    {
        /// <summary>
        /// Needed for XML deserialization, after which ReadXml sets the properties.
        /// </summary>
        public UploadStatusInfo()
        {
        }

        public UploadStatusInfo(int documentId, UploadStatus status, bool result)
        {
            DocumentId = documentId;
            Status = status;
            Result = result;
        }

        public int DocumentId { get; set; }
        public UploadStatus Status { get; set; }
        public bool Result { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reads the values in the same order and under the same names that WriteXml writes
            // them; End is called only after all three have been read.
            DocumentId = UploadXmlHelper.Int(reader, "id", -1);
            Status = UploadXmlHelper.Enum(reader, "status", UploadStatus.Error);
            Result = UploadXmlHelper.Bool(reader, "result");
            UploadXmlHelper.End(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            UploadXmlHelper.Write(writer, "id", DocumentId);
            UploadXmlHelper.Write(writer, "status", Status);
            UploadXmlHelper.Write(writer, "result", Result);
        }

        #endregion
    }
}
