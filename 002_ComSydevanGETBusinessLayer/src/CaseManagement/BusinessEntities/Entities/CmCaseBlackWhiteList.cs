/*
 * Defines a black/white-list record that controls its own XML form and can be turned into a string
 * and back. WriteXml puts the scalar fields on the current element as attributes and the creating
 * user in a CreatedBy child element. ReadXml reads them back in the same order. The static
 * Serialize and Deserialize methods send this through one XmlSerializer that is built on first
 * use. The date goes through CmHelper's DataContract conversion. CDataHelper wraps a plain string
 * as a CDATA section for XmlSerializer.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    public class CDataHelper
    {
        #region Public Properties

        /// <summary>
        /// Holds the value to be encoded as a CDATA string
        /// </summary>
        [XmlIgnore]
        public string cDataString { get; set; }

        /// <summary>
        /// The serialized string wrapped as a CDATA value
        /// </summary>
        [XmlElement("CDATAString")]
        public XmlCDataSection CDATAString
        {
            // Builds a new XmlDocument on each read only so it can create the CDATA node for the
            // current string.
            get
            {
                var doc = new XmlDocument();
                var cdata = doc.CreateCDataSection(this.cDataString);
                return cdata;
            }
            set
            {
                // Reads the section's text, so assigning null throws NullReferenceException.
                this.cDataString = value.Value;
            }
        }

        #endregion
    }

    [Serializable]
    public class CmCaseBlackWhiteList : IXmlSerializable
    {
        /// <summary>
        /// Cached for all instances and filled by the Serializer property on first use.
        /// </summary>
        private static XmlSerializer _serializer;

        public CmCaseBlackWhiteList()
        {
        }

        public long? BlackWhiteListId { get; set; }

        public int? CaseId { get; set; }

        public DateTimeOffset? BlackWhiteListDate { get; set; }

        public string Mask { get; set; }

        public string Mode { get; set; }

        public string CaseConclusion { get; set; }

        public CmUserInfo CreatedBy { get; set; }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Every attribute is optional, and a missing one leaves its property unchanged.
            // long.Parse and int.Parse throw on text that is not a whole number.
            if (reader.GetAttribute("BlackWhiteListId") != null)
                BlackWhiteListId = long.Parse(reader.GetAttribute("BlackWhiteListId"));
            if (reader.GetAttribute("CaseId") != null)
                CaseId = int.Parse(reader.GetAttribute("CaseId"));
            if (reader.GetAttribute("BlackWhiteListDate") != null)
            {
                // The attribute holds the DataContract XML that XmlSerialize wrote, and it is
                // turned back into a DateTimeOffset here.
                BlackWhiteListDate = reader.GetAttribute("BlackWhiteListDate").ToString().XmlDeserialize<DateTimeOffset>();
            }
            if (reader.GetAttribute("Mask") != null)
                Mask = reader.GetAttribute("Mask");
            if (reader.GetAttribute("Mode") != null)
                Mode = reader.GetAttribute("Mode");
            if (reader.GetAttribute("CaseConclusion") != null)
                CaseConclusion = reader.GetAttribute("CaseConclusion");

            // A self-closing element has no CreatedBy child, so it is consumed and CreatedBy stays
            // null.
            if (reader.IsEmptyElement) { reader.Read(); return; }
            reader.ReadStartElement();

            // The child is read only when it comes first. The user's ReadXml reads the CreatedBy
            // element's attributes and consumes it, and then ReadEndElement closes this record's
            // element.
            if (reader.IsStartElement("CreatedBy"))
            {
                var user = new CmUserInfo();
                user.ReadXml(reader);
                this.CreatedBy = user;
            }
            reader.ReadEndElement();
        }


        public void WriteXml(XmlWriter writer)
        {
            string json;

            if (BlackWhiteListId.HasValue)
            {
                writer.WriteAttributeString("BlackWhiteListId", BlackWhiteListId.ToString());
            }

            if (CaseId.HasValue)
            {
                writer.WriteAttributeString("CaseId", CaseId.ToString());
            }

            if (BlackWhiteListDate.HasValue)
            {
                // MinValue counts as no date and is left out, so reading the record back leaves
                // BlackWhiteListDate null.
                if (BlackWhiteListDate.Value != DateTimeOffset.MinValue)
                {
                    json = (BlackWhiteListDate.XmlSerialize());
                    writer.WriteAttributeString("BlackWhiteListDate", json);
                }
            }

            // Empty strings are not written, so after a round trip an empty Mask, Mode or
            // CaseConclusion reads back as null.
            if (!string.IsNullOrEmpty(Mask))
            {
                writer.WriteAttributeString("Mask", Mask);
            }

            if (!string.IsNullOrEmpty(Mode))
            {
                writer.WriteAttributeString("Mode", Mode);
            }

            if (!string.IsNullOrEmpty(CaseConclusion))
            {
                writer.WriteAttributeString("CaseConclusion", CaseConclusion);
            }

            // Written after all attributes, because an attribute cannot follow a child element.
            // CmUserInfo writes its fields as attributes of this CreatedBy element.
            if (CreatedBy != null)
            {
                writer.WriteStartElement("CreatedBy");
                CreatedBy.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #region Serialization

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new XmlSerializer(typeof (CmCaseBlackWhiteList));

                return _serializer;
            }
        }

        ///<summary>Serialize the object to XML and return it as a string</summary>
        public virtual string Serialize(Encoding encoding)
        {
            StreamReader reader = null;
            MemoryStream stream = null;

            try
            {
                stream = new MemoryStream();

                var settings = new XmlWriterSettings();
                settings.Encoding = encoding;

                // The writer sends its output into the memory stream, and its declaration names
                // the given encoding.
                var xw = XmlWriter.Create(stream, settings);

                Serializer.Serialize(xw, this);

                // After writing, the position is at the end, so without this rewind ReadToEnd
                // would return an empty string.
                stream.Seek(0, SeekOrigin.Begin);
                reader = new StreamReader(stream);

                return reader.ReadToEnd();
            }
            finally
            {
                // Runs even when serialization throws, so both the reader and the stream are
                // always released.
                if (reader != null)
                    reader.Dispose();
                if (stream != null)
                    stream.Dispose();
            }
        }

        public virtual string Serialize()
        {
            // Uses UTF-8 when the caller gives no encoding.
            return Serialize(Encoding.UTF8);
        }

        ///<summary>Deserialize an XML string to an object</summary>
        public static bool Deserialize(string xml, out CmCaseBlackWhiteList obj, out Exception exception)
        {
            // Works like a Try method: it returns false and hands back the exception instead of
            // throwing, and obj stays null on failure.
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

        ///<summary>Deserialize an XML string to an object</summary>
        public static bool Deserialize(string xml, out CmCaseBlackWhiteList obj)
        {
            Exception exc = null;
            // The exception is dropped, so the caller sees only true or false.
            return Deserialize(xml, out obj, out exc);
        }

        ///<summary>Deserialize an XML string to an object</summary>
        public static CmCaseBlackWhiteList Deserialize(string xml)
        {
            StringReader strReader = null;

            try
            {
                strReader = new StringReader(xml);
                // XmlSerializer reports malformed or unexpected XML by throwing an
                // InvalidOperationException, which goes to the caller.
                return (CmCaseBlackWhiteList)Serializer.Deserialize(XmlReader.Create(strReader));
            }
            finally
            {
                if (strReader != null)
                    strReader.Dispose();
            }
        }
        #endregion
    }
}
