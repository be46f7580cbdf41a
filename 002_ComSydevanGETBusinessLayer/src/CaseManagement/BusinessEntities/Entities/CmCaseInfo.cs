/*
 * Holds a case's id, title, description, date and the user who changed it, and converts them to
 * and from XML. A cached XmlSerializer, used by the static Serialize and Deserialize helpers,
 * delegates to this class's WriteXml and ReadXml inside a CmCaseInfo root element. WriteXml puts
 * the scalar values in attributes and the user in a ModifiedBy child. ReadXml reads them back
 * under the same names, and the date passes through CmHelper in both directions.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.IO;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Interfaces;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    /// <summary>
    /// Null values, empty strings and a DateTimeOffset.MinValue date are not written, so they read
    /// back as null.
    /// </summary>
    [Serializable]
    public class CmCaseInfo : IXmlSerializable
    {
        #region Properties

        #region CaseId
        /// <summary>
        /// Provides/Sets CaseId.
        /// </summary>
        public Int32? CaseId { get; set; }
        #endregion

        #region Case_Title
        /// <summary>
        /// Provides/Sets CaseTitle.
        /// </summary>
        public string CaseInfoTitle { get; set; }
        #endregion

        #region Case_Description
        /// <summary>
        /// Provides/Sets CaseDescription.
        /// </summary>
        public string CaseInfoDescription { get; set; }
        #endregion

        #region CaseDate
        /// <summary>
        /// Provides/Sets CaseDate.
        /// </summary>
        public DateTimeOffset? CaseDate { get; set; }
        #endregion

        #region ModifiedBy
        /// <summary>
        /// Provides/Sets user info who has modified the case i.e. ModifiedBy.
        /// </summary>
        public CmUserInfo ModifiedBy { get; set; }
        #endregion ModifiedBy

        #endregion

        #region Private/Protected Methods

        #region Serialize and Deserialize

        /// <summary>
        /// Created lazily and shared across all instances.
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmCaseInfo));
                }
                return _serializer;
            }
        }

        /// <summary>
        /// Serializes to an in-memory buffer in the given encoding and returns it as a string. The
        /// StreamReader decodes from a byte-order mark if one is present, otherwise as UTF-8.
        /// </summary>
        public virtual string Serialize(Encoding encoding)
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                XmlWriterSettings settings = new XmlWriterSettings()
                {
                    Encoding = encoding
                };
                XmlWriter xmlWriter = XmlWriter.Create(memoryStream, settings);
                Serializer.Serialize(xmlWriter, this);
                // Rewinds so the full document is read from its start.
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    (streamReader).Dispose();

                if (memoryStream != null)
                    (memoryStream).Dispose();
            }
        }

        public virtual string Serialize()
        {
            return this.Serialize(Encoding.UTF8);
        }

        /// <summary>
        /// Catches any failure, such as a FormatException from Int32.Parse on a bad CaseId, and
        /// reports it through the out parameter with a false result and a null obj.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseInfo obj, out Exception exception)
        {
            exception = null;
            obj = null;

            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Same as above but discards the exception.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseInfo obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throws on malformed XML or bad attribute values; XmlSerializer wraps errors raised in
        /// ReadXml in an InvalidOperationException.
        /// </summary>
        public static CmCaseInfo Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmCaseInfo)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    ((IDisposable)stringReader).Dispose();
            }
        }

        #endregion Serialize and Deserialize

        #endregion Private/Protected Methods

        #region Public Methods
        #region Serialization

        #region IXmlSerializable
        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Reads the four attributes while positioned on the start element. Missing attributes
        /// leave their properties unchanged.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // attribute
            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = Int32.Parse(reader.GetAttribute("CaseId"));
            }
            if (reader.GetAttribute("CaseInfoTitle") != null)
            {
                CaseInfoTitle = reader.GetAttribute("CaseInfoTitle");
            }
            if (reader.GetAttribute("CaseInfoDescription") != null)
            {
                CaseInfoDescription = reader.GetAttribute("CaseInfoDescription");
            }
            if (reader.GetAttribute("CaseDate") != null)
            {
                this.CaseDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("CaseDate").ToString());
            }
            // read element
            bool isEmptyElement = reader.IsEmptyElement;
            // The empty flag was taken before this call because, on a self-closing <CmCaseInfo
            // .../>, this consumes the whole element and no end tag follows.
            reader.ReadStartElement();
            if (isEmptyElement)
            {
                return;
            }

            //<ModifiedBy>
            if (reader.IsStartElement("ModifiedBy"))
            {
                // ModifiedBy is the only child expected. Its ReadXml has to consume through
                // </ModifiedBy> so ReadEndElement then sees the root's end tag.
                CmUserInfo modifiedBy = new CmUserInfo();
                modifiedBy.ReadXml(reader);
                ModifiedBy = modifiedBy;
            }
            reader.ReadEndElement();
        }
        /// <summary>
        /// Attributes are written before the optional child, since XmlWriter accepts no attributes
        /// after element content.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string value;
            //CaseId
            if (this.CaseId != null)
            {
                writer.WriteAttributeString("CaseId", this.CaseId.ToString());
            }

            //CaseInfoTitle
            if (string.IsNullOrEmpty(this.CaseInfoTitle) == false)
            {
                writer.WriteAttributeString("CaseInfoTitle", this.CaseInfoTitle.ToString());
            }

            //CaseInfoDescription
            if (string.IsNullOrEmpty(this.CaseInfoDescription) == false)
            {
                writer.WriteAttributeString("CaseInfoDescription", this.CaseInfoDescription);
            }
            //CaseDate
            if (this.CaseDate != null && this.CaseDate.Value != DateTimeOffset.MinValue)
            {
                // CmHelper.XmlSerialize produces the text that ReadXml passes to
                // CmHelper.XmlDeserialize.
                value = CmHelper.XmlSerialize(this.CaseDate);
                writer.WriteAttributeString("CaseDate", value);
            }

            //ModifiedBy
            if (this.ModifiedBy != null)
            {
                // Without a ModifiedBy the root has no content and closes as a self-closing tag,
                // which ReadXml's empty check handles.
                writer.WriteStartElement("ModifiedBy");
                ((IXmlSerializable)ModifiedBy).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion

        #endregion Serialization

        #endregion Public Methods
    }
}
