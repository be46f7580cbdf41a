/*
 * Ties a user and a role type id to a case at a date, and reads and writes that data as XML. The
 * static helpers use one cached XmlSerializer, which wraps this class's WriteXml and ReadXml in a
 * CmCaseMapping root element. Both constructors give a fresh empty User, so WriteXml emits a User
 * child unless User has been set to null. The second constructor also keeps an ICase reference,
 * which WriteXml does not output.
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
    [Serializable]
    public class CmCaseMapping : IXmlSerializable
    {
        #region Constructor

        public CmCaseMapping()
        {
            User = new CmUserInfo();
        }

        /// <summary>
        /// Stores the given ICase in _caseMapping. It is held only in memory and stays null under
        /// the parameterless constructor used during deserialization.
        /// </summary>
        public CmCaseMapping(ICase caseMapping)
        {
            _caseMapping = caseMapping;
            User = new CmUserInfo();
        }

        #endregion Constructor

        #region Attributes
        /// <summary>
        /// Excluded from the XML: WriteXml never writes it and ReadXml never sets it.
        /// </summary>
        [XmlIgnore]
        public ICase _caseMapping;
        #endregion Attributes




        #region Properties

        #region CaseId
        /// <summary>
        /// Provides/Sets id of the case i.e. CaseId.
        /// </summary>
        public Int32? CaseId { get; set; }
        #endregion CaseId

        #region CaseMappingDate
        /// <summary>
        /// Provides/Sets mapping date of the case i.e. CaseMappingDate.
        /// </summary>
        public DateTimeOffset? CaseMappingDate { get; set; }
        #endregion CaseMappingDate

        #region RoleTypeId
        /// <summary>
        /// Provides/Sets role type i.e. RoleTypeId.
        /// </summary>
        public Int32? RoleTypeId { get; set; }
        #endregion RoleTypeId        

        #region User
        /// <summary>
        /// Provides/Sets user info i.e. User.
        /// </summary>
        public CmUserInfo User { get; set; }
        #endregion User


        #endregion Properties




        #region Private/Protected Methods

        #region Serialize and Deserialize

        /// <summary>
        /// Created on first use and shared by all instances.
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmCaseMapping));
                }
                return _serializer;
            }
        }

        /// <summary>
        /// Serializes to a memory buffer with the given encoding and returns the text as decoded by
        /// a StreamReader, which follows a byte-order mark if present and otherwise uses UTF-8.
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
                // Rewinds so reading starts at the first written byte.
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
        /// Returns false with obj null and the exception instead of throwing, for example when
        /// RoleTypeId holds non-numeric text.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseMapping obj, out Exception exception)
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
        /// Discards the exception.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseMapping obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throwing variant. XmlSerializer creates the instance with the parameterless constructor,
        /// so User starts as an empty CmUserInfo before ReadXml runs.
        /// </summary>
        public static CmCaseMapping Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmCaseMapping)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
        /// Attributes are read before the reader leaves the start element; missing ones leave their
        /// properties untouched.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = Int32.Parse(reader.GetAttribute("CaseId"));
            }
            if (reader.GetAttribute("CaseMappingDate") != null)
            {
                CaseMappingDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("CaseMappingDate").ToString());
            }
            
            if (reader.GetAttribute("RoleTypeId") != null)
            {
                RoleTypeId = Int32.Parse(reader.GetAttribute("RoleTypeId"));
                
            }
            // A self-closing <CmCaseMapping .../> is consumed with a single Read and no end tag is
            // expected. User then keeps the constructor's empty instance.
            if (reader.IsEmptyElement) { reader.Read(); return; }
            // read element
            reader.ReadStartElement();

            //<User>
            if (reader.IsStartElement("User"))
            {
                // Only a User child is read, and its ReadXml has to leave the reader past </User>
                // so ReadEndElement finds the root's end tag. When the child is absent, the
                // constructor's empty User remains.
                CmUserInfo user = new CmUserInfo();
                user.ReadXml(reader);
                User = user;
            }
            reader.ReadEndElement();
        }
        /// <summary>
        /// Attributes come first, then the User child. Because User defaults to a non-null object,
        /// the root normally has content and does not self-close.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string value;

            //CaseId
            if (this.CaseId != null)
            {
                writer.WriteAttributeString("CaseId", this.CaseId.Value.ToString());
            }
           
            //CaseMappingDate
            if (this.CaseMappingDate != null && this.CaseMappingDate.Value != DateTimeOffset.MinValue)
            {
                // A MinValue date is skipped and so reads back as null. Other dates go through
                // CmHelper.XmlSerialize.
                value = CmHelper.XmlSerialize(this.CaseMappingDate);
                writer.WriteAttributeString("CaseMappingDate", value);
            }

            //RoleTypeId
            if (this.RoleTypeId != null)
            {
                writer.WriteAttributeString("RoleTypeId", this.RoleTypeId.Value.ToString());
            }

            //User
            if (this.User != null)
            {
                writer.WriteStartElement("User");
                ((IXmlSerializable)User).WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion

        #endregion Serialization

        #endregion Public Methods
    }
}
