/*
 * Describes a link attached to a case: ids, a date, a title, the link text and the user who
 * changed it. It also maps that data to and from XML. The static Serialize and Deserialize helpers
 * share one lazily built XmlSerializer, which calls this class's WriteXml and ReadXml inside a
 * CmCaseLink root element. All scalars are attributes and the user is a ModifiedBy child. The date
 * goes through CmHelper in both directions.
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
    /// Attribute names match the property names in both directions. Null, empty-string and
    /// DateTimeOffset.MinValue values are omitted, so they read back as null.
    /// </summary>
    [Serializable]
    public class CmCaseLink : IXmlSerializable
    {
        #region Properties

        #region CaseId
        /// <summary>
        /// Provides/Sets the CaseId of the CaseLink.
        /// </summary> 
        public Int32? CaseId { get; set; }
        #endregion

        #region CaseLinkId
        /// <summary>
        /// Provides/Sets the CaseLinkId.
        /// </summary>
        public Int32? CaseLinkId { get; set; }
        #endregion

        #region ModifiedCaseLinkId
        /// <summary>
        /// Provides/Sets the Id of the Case Link to which the current case link is modifiying to. 
        /// </summary>
        public Int32? ModifiedCaseLinkId { get; set; }
        #endregion

        #region LinkDate
        /// <summary>
        /// Provides/Sets the link date.
        /// </summary>
        public DateTimeOffset? LinkDate { get; set; }
        #endregion

        #region LinkTitle
        /// <summary>
        /// Provides/Sets the link title.
        /// </summary>
        public string LinkTitle { get; set; }
        #endregion

        #region Link
        /// <summary>
        /// Provides/Sets the link.
        /// </summary>
        public string Link { get; set; } 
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
        /// Built on first access and reused by all instances.
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmCaseLink));
                }
                return _serializer;
            }
        }

        /// <summary>
        /// Writes through the shared serializer into memory with the requested encoding. A
        /// StreamReader then decodes the bytes back into a string, using a byte-order mark if one
        /// is present and otherwise UTF-8.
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
                // Moves back to the start so the whole document is read.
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
        /// UTF-8 overload.
        /// </summary>
        public virtual string Serialize()
        {
            return this.Serialize(Encoding.UTF8);
        }

        /// <summary>
        /// Turns any exception, for instance from Int32.Parse on an id of "abc", into a false
        /// result with obj null and the exception returned.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseLink obj, out Exception exception)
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
        /// Drops the exception detail.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseLink obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throwing form. Errors raised in ReadXml come back wrapped by XmlSerializer in an
        /// InvalidOperationException.
        /// </summary>
        public static CmCaseLink Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmCaseLink)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
        /// Reads the attributes first because ReadStartElement leaves the start tag behind. An
        /// absent attribute keeps the property's current value, and Int32.Parse throws on
        /// non-numeric or out-of-range ids.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // attribute
            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = Int32.Parse(reader.GetAttribute("CaseId"));
            }
            if (reader.GetAttribute("CaseLinkId") != null)
            {
                CaseLinkId = Int32.Parse(reader.GetAttribute("CaseLinkId"));
            }
            if (reader.GetAttribute("ModifiedCaseLinkId") != null)
            {
                ModifiedCaseLinkId = Int32.Parse(reader.GetAttribute("ModifiedCaseLinkId"));
            }
            if (reader.GetAttribute("LinkDate") != null)
            {
                LinkDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("LinkDate").ToString());
            }
            if (reader.GetAttribute("LinkTitle") != null)
            {
                // LinkTitle and Link are copied verbatim, so an empty attribute gives an empty
                // string.
                LinkTitle = reader.GetAttribute("LinkTitle");
            }
            if (reader.GetAttribute("Link") != null)
            {
                Link = reader.GetAttribute("Link");
            }
            
            // read element
            bool isEmptyElement = reader.IsEmptyElement;
            // The empty flag is read before this call because, for a self-closing <CmCaseLink
            // .../>, this consumes the whole element and no end tag remains to match.
            reader.ReadStartElement();
            if (isEmptyElement)
            {
                return;
            }

            //<ModifiedBy>
            if (reader.IsStartElement("ModifiedBy"))
            {
                // Only a ModifiedBy child is looked for. After its ReadXml the reader has to be at
                // </CmCaseLink> for the closing ReadEndElement.
                CmUserInfo modifiedBy = new CmUserInfo();
                modifiedBy.ReadXml(reader);
                ModifiedBy = modifiedBy;
            }
            reader.ReadEndElement();
        }
        /// <summary>
        /// Ids are written from .Value, which gives the plain integer text that Int32.Parse reads
        /// back.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string value;

            //CaseId
            if (this.CaseId != null)
            {
                writer.WriteAttributeString("CaseId", this.CaseId.Value.ToString());
            }

            //CaseLinkId
            if (this.CaseLinkId != null)
            {
                writer.WriteAttributeString("CaseLinkId", this.CaseLinkId.Value.ToString());
            }

            //ModifiedCaseLinkId
            if (this.ModifiedCaseLinkId != null)
            {
                writer.WriteAttributeString("ModifiedCaseLinkId", this.ModifiedCaseLinkId.Value.ToString());
            }

            //LinkTitle
            if (string.IsNullOrEmpty(this.LinkTitle) == false)
            {
                writer.WriteAttributeString("LinkTitle", this.LinkTitle.ToString());
            }

            //Link
            if (string.IsNullOrEmpty(this.Link) == false)
            {
                // ReadXml looks attributes up by name, so the order written here need not match
                // the order it reads them in.
                writer.WriteAttributeString("Link", this.Link.ToString());
            }

            //LinkDate
            if (this.LinkDate != null && this.LinkDate.Value != DateTimeOffset.MinValue)
            {
                // MinValue dates are skipped. Other dates are formatted by CmHelper.XmlSerialize
                // for CmHelper.XmlDeserialize to read.
                value = CmHelper.XmlSerialize(this.LinkDate);
                writer.WriteAttributeString("LinkDate", value);
            }

            //ModifiedBy
            if (this.ModifiedBy != null)
            {
                // With no ModifiedBy the root closes as a self-closing tag, which ReadXml's
                // empty-element check handles.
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
