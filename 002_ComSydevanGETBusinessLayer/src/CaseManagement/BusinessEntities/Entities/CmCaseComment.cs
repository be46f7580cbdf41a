/*
 * Carries one comment on a case: comment and case ids, a second comment id, title, description,
 * date and the commenting user. It also turns that data into XML and back. The static helpers run
 * a cached XmlSerializer around this type's own WriteXml and ReadXml, giving a CmCaseComment root
 * element. Ids, texts and the date become attributes, the date passing through CmHelper in both
 * directions. The user becomes a single UserCommentInfo child element.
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
    /// Every scalar is optional. Null values, empty strings and a DateTimeOffset.MinValue date are
    /// left out of the XML, so empty text and MinValue both read back as null.
    /// </summary>
    [Serializable]
    public class CmCaseComment : IXmlSerializable
    {
        #region Properties

        #region CaseCommentId
        /// <summary>
        /// Provides a unique Id/Sets the CaseCommentId.
        /// </summary>
        public Int32? CaseCommentId { get; set; }
        #endregion

        #region CaseId
        /// <summary>
        /// Provides/Sets the CaseId. 
        /// </summary>
        public Int32? CaseId { get; set; }
        #endregion

        #region CommentDate
        /// <summary>
        /// Provides/Sets the comment date.
        /// </summary>
        public DateTimeOffset? CommentDate { get; set; }
        #endregion

        #region Comment_Description
        /// <summary>
        /// Provides/Sets the description.
        /// </summary>
        public string CommentDescription { get; set; }
        #endregion

        #region Comment_Title
        /// <summary>
        /// Provides/Sets the title.
        /// </summary>
        public string CommentTitle { get; set; }
        #endregion

        #region ModifiedCaseCommentId
        /// <summary>
        /// Provides/Sets the Id of the Case Comment to which the current case comment is modifiying to. 
        /// </summary>
        public Int32? ModifiedCaseCommentId { get; set; }
        #endregion

        #region UserCommentInfo
        /// <summary>
        /// Provides/Sets user info i.e. UserCommentInfo
        /// </summary>
        public CmUserInfo UserCommentInfo { get; set; }
        #endregion

        #endregion

        #region Private/Protected Methods

        #region Serialize and Deserialize

        /// <summary>
        /// Created on first use and then reused by all instances of this class.
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmCaseComment));
                }
                return _serializer;
            }
        }

        /// <summary>
        /// Serializes into a memory stream with the given encoding and returns the text read back
        /// by a StreamReader. That reader decodes from a byte-order mark if one is present,
        /// otherwise as UTF-8.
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
                // Rewinds so the whole written document is read.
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

        /// <summary>
        /// UTF-8 shortcut for the overload above.
        /// </summary>
        public virtual string Serialize()
        {
            return this.Serialize(Encoding.UTF8);
        }

        /// <summary>
        /// Returns false instead of throwing, with obj null and the caught exception. An example is
        /// Int32.Parse failing on a non-numeric id, which XmlSerializer wraps in an
        /// InvalidOperationException.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseComment obj, out Exception exception)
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
        public static bool Deserialize(string xml, out CmCaseComment obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throwing form. XmlSerializer builds the object and calls ReadXml with the reader on the
        /// root element.
        /// </summary>
        public static CmCaseComment Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmCaseComment)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
        /// Attributes are read while the reader is still on the start element, before
        /// ReadStartElement moves past them. A missing attribute leaves its property as it was.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // attribute
            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = Int32.Parse(reader.GetAttribute("CaseId"));
            }            
            if (reader.GetAttribute("CaseCommentId") != null)
            {
                CaseCommentId = Int32.Parse(reader.GetAttribute("CaseCommentId"));
            }
            if (reader.GetAttribute("ModifiedCaseCommentId") != null)
            {
                ModifiedCaseCommentId = Int32.Parse(reader.GetAttribute("ModifiedCaseCommentId"));
            }
            if (reader.GetAttribute("CommentTitle") != null)
            {
                // Text attributes are taken as given, so an empty attribute yields an empty
                // string, although WriteXml never writes one.
                CommentTitle = reader.GetAttribute("CommentTitle");
            }
            if (reader.GetAttribute("CommentDescription") != null)
            {
                CommentDescription = reader.GetAttribute("CommentDescription");
            }
            if (reader.GetAttribute("CommentDate") != null)
            {
                // The CommentDate attribute is preferred; the ModifiedDate attribute written by WriteXml is read otherwise.
                CommentDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("CommentDate").ToString());
            }
            else if (reader.GetAttribute("ModifiedDate") != null)
            {
                CommentDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("ModifiedDate"));
            }

            // read element
            bool isEmptyElement = reader.IsEmptyElement;
            // The empty flag is captured beforehand because ReadStartElement on a self-closing
            // <CmCaseComment .../> consumes the whole element, leaving no end tag for
            // ReadEndElement.
            reader.ReadStartElement();
            if (isEmptyElement)
            {
                return;
            }

            //<UserCommentInfo>
            if (reader.IsStartElement("UserCommentInfo"))
            {
                // UserCommentInfo is the only child read. Its ReadXml has to consume that element
                // so the following ReadEndElement finds </CmCaseComment>.
                CmUserInfo userCommentInfo = new CmUserInfo();
                userCommentInfo.ReadXml(reader);
                UserCommentInfo = userCommentInfo;
                    
            }
            reader.ReadEndElement();
        }
        /// <summary>
        /// Writes the attributes first and then the optional child, all inside the root element the
        /// caller opened.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string value;
            
            //CaseId
            if (this.CaseId != null)
            {
                writer.WriteAttributeString("CaseId", this.CaseId.ToString());
            }

            //CaseCommentId
            if (this.CaseCommentId != null)
            {
                writer.WriteAttributeString("CaseCommentId", this.CaseCommentId.ToString());
            }

            //ModifiedCaseCommentId
            if (this.ModifiedCaseCommentId != null)
            {
                writer.WriteAttributeString("ModifiedCaseCommentId", this.ModifiedCaseCommentId.ToString());
            }

            //CommentTitle
            if (string.IsNullOrEmpty(this.CommentTitle) == false)
            {
                writer.WriteAttributeString("CommentTitle", this.CommentTitle.ToString());
            }

            //CommentDescription
            if (string.IsNullOrEmpty(this.CommentDescription) == false)
            {
                writer.WriteAttributeString("CommentDescription", this.CommentDescription.ToString());
            }

            //CommentDate
            if (this.CommentDate != null && this.CommentDate.Value != DateTimeOffset.MinValue)
            {
                // The date text from CmHelper.XmlSerialize is stored under the ModifiedDate
                // attribute name.
                value = CmHelper.XmlSerialize(this.CommentDate);
                writer.WriteAttributeString("ModifiedDate", value);
            }

            //UserCommentInfo
            if (this.UserCommentInfo != null)
            {
                // Without a user the root gets no content and closes as a self-closing tag, which
                // is the case ReadXml's empty-element check covers.
                writer.WriteStartElement("UserCommentInfo");
                ((IXmlSerializable)UserCommentInfo).WriteXml(writer);
                writer.WriteEndElement();
            }

        }
        #endregion

        #endregion Serialization

        #endregion Public Methods

    }
}
