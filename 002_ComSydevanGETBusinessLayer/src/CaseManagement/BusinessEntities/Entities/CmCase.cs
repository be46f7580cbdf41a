/*
 * Holds one case of the case management layer, with its target business object, the users who
 * created and modified it, its latest change, info and mapping records, and lists of comments,
 * links and state change reasons. It converts itself to and from XML by hand through
 * IXmlSerializable. WriteXml puts scalar values in attributes of the case element and each related
 * object in a named child element, and ReadXml takes them back in that same fixed order,
 * rebuilding the target object from the type name it was written with. Once the target is known,
 * its type name, name and alert scores are copied into flat properties, both after XML reading and
 * in OnDeserializedMethod after runtime deserialization. Serialize and the static Deserialize
 * helpers run everything through one lazily created XmlSerializer for CmCase, which calls these
 * IXmlSerializable members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Text;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    /// <summary>
    /// Case Management Case Entitiy, this represents a case in the Case Management System
    /// </summary>
    [Serializable, XmlRoot(IsNullable = false)]
    public class CmCase : IXmlSerializable
    {
        #region Constructor

        /// <summary>
        /// The default Constructor
        /// </summary>
        public CmCase()
        {
            // The latest change, mapping and info records start as empty objects, so callers and
            // WriteXml find them non-null; LatestBlackWhiteListedCase, TargetBoEntity, CreatedBy
            // and ModifiedBy stay null until they are set or read.
            this.LatestCaseChange = new CmCaseChange();
            this.LatestCaseMapping = new CmCaseMapping();
            this.LatestCaseInfo = new CmCaseInfo();
            this.CaseLinkList = new List<CmCaseLink>(); // ensure that the collections are not null regardless of db nullability
            this.CaseCommentList = new List<CmCaseComment>(); // ensure that the collections are not null regardless of db nullability
            this.StateChangeReasonList = new List<CmStateChangeReason>();
            // Text values start as empty strings, and WriteXml omits the attribute for an empty
            // value, so a new case writes neither OpProgId nor CaseBoTypeName.
            OpProgId = string.Empty; //v1.3.0.0
            this.CaseBoTypeName = string.Empty; //v1.4.0.0
        }


        #endregion

        #region Instance Properties

        /// <summary>
        /// The unique Id for the Case, read-only
        /// </summary>
        public int? CaseId
        {
            // Null until the case has an id; WriteXml writes the CaseId attribute only when a
            // value is present, and ReadXml parses it with Convert.ToInt32.
            get;
            set;
        }

        /// <summary>
        /// The unique Id of the associated Business Object
        /// </summary>
        public Nullable<int> CaseBoId
        {
            get;
            set;
        }

        /// <summary>
        /// Identification associated with an operational profile
        /// </summary>
        public string OpProgId { get; set; }

        /// <summary>
        /// This is the name of the type of business object used in this case
        /// </summary>
        public string CaseBoTypeName { get; set; }

        /// <summary>
        /// The Associated Target Business Object Entity
        /// </summary>
        public BO TargetBoEntity
        {
            get;
            set;
        }

        /// <summary>
        /// Written raw, without escaping, inside the BoEntityInitialStateString element, so it must
        /// already be well-formed XML content; on reading, that content is parsed into
        /// InitialBoEntity rather than stored back here.
        /// </summary>
        public string BoEntityInitialStateString
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by ReadXml, as a new object of the same runtime type as TargetBoEntity, read
        /// from the BoEntityInitialStateString element with errors ignored.
        /// </summary>
        public BO InitialBoEntity
        { get; set; }

        /// <summary>
        /// this the property that find the TargetBoEntity type.
        /// </summary>
        public string TargetBOType
        {
            // Copied from TargetBoEntity.TypeName after XML reading and after runtime
            // deserialization; assigning TargetBoEntity later does not update it, nor TargetBOName
            // or the alert scores.
            get;
            set;
        }

        public string TargetBOName { get; set; }

        /// <summary>
        /// Set only in OnDeserializedMethod, from the target property named by
        /// TargetBOAmountProperty; it is NaN when that definition is null.
        /// </summary>
        public float TargetBOAmount { get; set; }

        public BOPropertyDef TargetBOAmountProperty { get; set; }

        /// <summary>
        /// Null when the target's business object type defines no alert property or the target
        /// holds no value for it; otherwise that value cast to int. OverallAlertScoreRevised
        /// follows the same rule with the revised alert property.
        /// </summary>
        public int? OverallAlertScore { get; set; }

        public int? OverallAlertScoreRevised { get; set; }

        /// <summary>
        /// Datetime when the Case was initially created, read-only
        /// </summary>
        public Nullable<System.DateTimeOffset> CreatedDate
        {
            get;
            set;
        }

        /// <summary>
        /// Datetime when the the Case was last Updated, read-only
        /// </summary>
        public Nullable<System.DateTimeOffset> ModifiedDate
        {
            get;
            set;
        }

        /// <summary>
        /// User who created the Case, read-only
        /// </summary>
        public CmUserInfo CreatedBy
        {
            get;
            set;
        }

        /// <summary>
        /// User who created the Case, read-only
        /// </summary>
        public string CreatedByFullName
        {
            get
            {
                // Builds last name, then first name, with one space only when both are present:
                // LastName "L" and FirstName "F" give "L F", only FirstName "F" gives "F", and
                // neither gives an empty string. CreatedBy must be set, since its members are read
                // without a null check.
                StringBuilder createdByFullName = new StringBuilder();
                if (!string.IsNullOrEmpty(this.CreatedBy.LastName))
                {
                    createdByFullName.Append(this.CreatedBy.LastName);
                }
                if (!string.IsNullOrEmpty(CreatedBy.FirstName))
                {
                    if (!string.IsNullOrEmpty(this.CreatedBy.LastName))
                    {
                        createdByFullName.Append(" ");
                    }
                    createdByFullName.Append(CreatedBy.FirstName);
                }
                return createdByFullName.ToString();
            }
        }

        /// <summary>
        /// User who modified the Case
        /// </summary>
        public string ModifiedByFullName
        {
            get
            {
                // Same rule as CreatedByFullName applied to ModifiedBy, which must likewise be
                // non-null.
                StringBuilder modifiedByFullName = new StringBuilder();
                if (!string.IsNullOrEmpty(ModifiedBy.LastName))
                {
                    modifiedByFullName.Append(this.ModifiedBy.LastName);
                }
                if (!string.IsNullOrEmpty(ModifiedBy.FirstName))
                {
                    if (!string.IsNullOrEmpty(this.ModifiedBy.LastName))
                    {
                        modifiedByFullName.Append(" ");
                    }
                    modifiedByFullName.Append(ModifiedBy.FirstName);
                }
                return modifiedByFullName.ToString();
            }
        }

        /// <summary>
        /// User who modified the Case
        /// </summary>
        public CmUserInfo ModifiedBy
        {
            get;
            set;
        }

        /// <summary>
        /// The most recent Case Change
        /// </summary>
        public CmCaseChange LatestCaseChange
        {
            get;
            set;
        }

        /// <summary>
        /// The most recent Case Info
        /// </summary>
        public CmCaseInfo LatestCaseInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The most recent Case Mapping
        /// </summary>
        public CmCaseMapping LatestCaseMapping
        {
            get;
            set;
        }

        /// <summary>
        /// The most recent BlackWhiteListincase
        /// </summary>
        public CmCaseBlackWhiteList LatestBlackWhiteListedCase
        { get; set; }

        /// <summary>
        /// The Case Comments
        /// </summary>
        public List<CmCaseComment> CaseCommentList
        {
            get;
            set;
        }

        /// <summary>
        ///  The Case Links
        /// </summary>
        public List<CmCaseLink> CaseLinkList
        {
            get;
            set;
        }

        /// <summary>
        /// The state change reason list
        /// </summary>
        public List<CmStateChangeReason> StateChangeReasonList
        {
            get;
            set;
        }

        #endregion

        #region Xml

        /// <summary>
        /// Returning null is what IXmlSerializable expects from GetSchema; no schema is described
        /// for this type.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
          return null;
        }

        /// <summary>
        /// Rebuilds the element tree recursively with every element and attribute name reduced to
        /// its local name and namespace declaration attributes dropped; text and other non-element
        /// nodes are carried over unchanged.
        /// </summary>
        static XElement RemoveAllNamespaces(XElement e)
        {
            return new XElement(e.Name.LocalName, (e.Nodes().Select(n =>
            {
                if (n is XElement) return RemoveAllNamespaces((XElement)n);
                return n;
            })), (e.HasAttributes ? (from a in e.Attributes()
                                     where(!a.IsNamespaceDeclaration)
                                     select new XAttribute(a.Name.LocalName, a.Value)) : null));
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Attributes are read while the reader is still on the case start tag, because
            // ReadStartElement moves past them. CaseId and CaseBoId must parse as Int32 or Convert
            // throws; dates go through CmHelper.XmlDeserialize, the counterpart of the
            // CmHelper.XmlSerialize call in WriteXml.
            if (reader.GetAttribute("OpProgId") != null) OpProgId = reader.GetAttribute("OpProgId");
            if (reader.GetAttribute("CaseId") != null) CaseId = Convert.ToInt32(reader.GetAttribute("CaseId"));
            if (reader.GetAttribute("CaseBoId") != null) CaseBoId = Convert.ToInt32(reader.GetAttribute("CaseBoId"));
            if (reader.GetAttribute("CaseBoTypeName") != null) this.CaseBoTypeName = reader.GetAttribute("CaseBoTypeName");
            if (reader.GetAttribute("CreatedDate") != null) CreatedDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("CreatedDate").ToString());
            if (reader.GetAttribute("ModifiedDate") != null) ModifiedDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("ModifiedDate").ToString());

            reader.ReadStartElement(); // skip start tag
            // Child elements are tested one after another, in the order WriteXml emits them and
            // each only once, so an element appearing out of that order is not taken by its
            // branch. Any absent element leaves the constructor's default in place.
            if (reader.IsStartElement("TargetBoEntity"))
            {
                bool wasEmpty = reader.IsEmptyElement;

                // The type attribute holds the full name of the concrete BO subclass. It is
                // resolved only within the assembly that defines BO, and a name that does not
                // resolve, names an abstract type or names a type not derived from BO ends reading
                // with an XmlException before any object is created.
                string typeName = reader.GetAttribute("type");
                if (typeName != null)
                {
                    Type boType = typeof(BO).Assembly.GetType(typeName);
                    if (boType == null || boType.IsAbstract || !typeof(BO).IsAssignableFrom(boType))
                    {
                        throw new XmlException("Unknown business object type: " + typeName);
                    }
                    BO targetBoEntity = (BO)typeof(BO).Assembly.CreateInstance(boType.FullName);
                    targetBoEntity.ReadXml(reader);
                    this.TargetBoEntity = targetBoEntity;
                    // When the TargetBoEntity element was self-closing, one more Read is issued
                    // after the object's own ReadXml has run.
                    if (wasEmpty) reader.Read();
                }
            }
            if (reader.IsStartElement("BoEntityInitialStateString"))
            {
                if (this.TargetBoEntity != null)
                {
                    // The initial state is parsed into a new object of the target's runtime type,
                    // so it can only be read after TargetBoEntity; this copy is read with
                    // ReadXmlIgnoreErrors, while the target itself goes through ReadXml.
                    BO initialBoEntity = (BO)typeof(BO).Assembly.CreateInstance(this.TargetBoEntity.GetType().FullName);
                    reader.ReadStartElement();
                    initialBoEntity.ReadXmlIgnoreErrors(reader);
                    this.InitialBoEntity = initialBoEntity;
                    reader.ReadEndElement();
                }
                else
                {
                    // Without a target there is no type to build, so the element's content is
                    // consumed with ReadInnerXml and InitialBoEntity is cleared.
                    this.InitialBoEntity = null;
                    reader.ReadInnerXml();
                }
            }
            // Targeted BO Name
            if (this.TargetBoEntity != null)
            {
                // Derives the flat target values once the target is known; OnDeserializedMethod
                // repeats these steps and also sets TargetBOAmount.
                this.TargetBOType = this.TargetBoEntity.TypeName;
                this.TargetBOName = this.TargetBoEntity.Name;

                BOPropertyDef alertProp = this.TargetBoEntity.Type.AlertProperty;
                // Example: if the type's AlertProperty is null, or the target has no value for it,
                // OverallAlertScore becomes null; if the target holds 75 for it, the score becomes
                // 75.
                this.OverallAlertScore = (alertProp == null || !this.TargetBoEntity.HasPropertyValue(alertProp)) ? null : (int?)this.TargetBoEntity[alertProp];

                alertProp = this.TargetBoEntity.Type.RevisedAlertProperty;
                this.OverallAlertScoreRevised = (alertProp == null || !this.TargetBoEntity.HasPropertyValue(alertProp)) ? null : (int?)this.TargetBoEntity[alertProp];
            }
            if (reader.IsStartElement("CreatedBy"))
            {
                CmUserInfo entity = new CmUserInfo();
                entity.ReadXml(reader);
                CreatedBy = entity;
            }
            if (reader.IsStartElement("ModifiedBy"))
            {
                CmUserInfo entity = new CmUserInfo();
                entity.ReadXml(reader);
                ModifiedBy = entity;
            }
            if (reader.IsStartElement("LatestCaseChange"))
            {
                CmCaseChange entity = new CmCaseChange();
                entity.ReadXml(reader);
                LatestCaseChange = entity;
            }
            if (reader.IsStartElement("LatestCaseInfo"))
            {
                CmCaseInfo entity = new CmCaseInfo();
                entity.ReadXml(reader);
                this.LatestCaseInfo = entity;
            }
            if (reader.IsStartElement("LatestCaseMapping"))
            {
                CmCaseMapping entity = new CmCaseMapping();
                entity.ReadXml(reader);
                this.LatestCaseMapping = entity;
            }
            if (reader.IsStartElement("LatestBlackWhiteListedCase"))
            {
                CmCaseBlackWhiteList entity = new CmCaseBlackWhiteList();
                entity.ReadXml(reader);
                this.LatestBlackWhiteListedCase = entity;
            }


            // Each list arrives as a wrapper element holding one item element per entry; the
            // reader enters the item element before the entry's own ReadXml and leaves it
            // afterwards. The property is replaced only when the wrapper is present, so an absent
            // wrapper, which WriteXml produces for an empty list, keeps the constructor's empty
            // list.
            if (reader.IsStartElement("CaseCommentList"))
            {
                List<CmCaseComment> itemList = new List<CmCaseComment>();
                reader.ReadStartElement();
                while (reader.IsStartElement("CmCaseComment"))
                {
                    reader.ReadStartElement();
                    CmCaseComment entity = new CmCaseComment();
                    entity.ReadXml(reader);
                    itemList.Add(entity);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
                this.CaseCommentList = new List<CmCaseComment>();
                this.CaseCommentList.AddRange(itemList);
            }
            if (reader.IsStartElement("CaseLinkList"))
            {
                List<CmCaseLink> itemList = new List<CmCaseLink>();
                reader.ReadStartElement();
                while (reader.IsStartElement("CmCaseLink"))
                {
                    reader.ReadStartElement();
                    CmCaseLink entity = new CmCaseLink();
                    entity.ReadXml(reader);
                    itemList.Add(entity);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
                this.CaseLinkList = new List<CmCaseLink>();
                this.CaseLinkList.AddRange(itemList);
            }

            // change reason
            if (reader.IsStartElement("StateChangeReasonList"))
            {
                List<CmStateChangeReason> itemList = new List<CmStateChangeReason>();
                reader.ReadStartElement();
                while (reader.IsStartElement("CmStateChangeReason"))
                {
                    reader.ReadStartElement();
                    CmStateChangeReason entity = new CmStateChangeReason();
                    entity.ReadXml(reader);
                    itemList.Add(entity);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
                this.StateChangeReasonList = new List<CmStateChangeReason>();
                this.StateChangeReasonList.AddRange(itemList);
            }

            // Leaves the case element's end tag; the reader must be positioned there, after the
            // last child read above.
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            string xmlString = string.Empty;
            // All attributes must be written before the first child element. Each is skipped when
            // it has no value, and ReadXml then leaves the matching property at its default.
            if (!string.IsNullOrEmpty(OpProgId)) writer.WriteAttributeString("OpProgId", OpProgId);
            if (CaseBoId != null) writer.WriteAttributeString("CaseBoId", CaseBoId.ToString());
            if (CaseId != null) writer.WriteAttributeString("CaseId", CaseId.ToString());
            if (!string.IsNullOrEmpty(CaseBoTypeName))
                writer.WriteAttributeString("CaseBoTypeName", this.CaseBoTypeName);
            // A date equal to DateTimeOffset.MinValue is treated like null and not written, so it
            // reads back as null.
            if (CreatedDate != null && CreatedDate != DateTimeOffset.MinValue)
            {
                xmlString = CmHelper.XmlSerialize(CreatedDate);
                writer.WriteAttributeString("CreatedDate", xmlString);
            }
            if (ModifiedDate != null && ModifiedDate != DateTimeOffset.MinValue)
            {
                xmlString = CmHelper.XmlSerialize(ModifiedDate);
                writer.WriteAttributeString("ModifiedDate", xmlString);
            }
            if (this.TargetBoEntity != null)
            {
                writer.WriteStartElement("TargetBoEntity");
                // The full runtime type name is stored so ReadXml can rebuild the same concrete BO
                // subclass from the assembly that defines BO.
                writer.WriteAttributeString("type", this.TargetBoEntity.GetType().FullName);
                this.TargetBoEntity.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (!string.IsNullOrEmpty(this.BoEntityInitialStateString))
            {
                writer.WriteStartElement("BoEntityInitialStateString");
                // The stored string is inserted without escaping and becomes the element's XML
                // content.
                writer.WriteRaw(this.BoEntityInitialStateString);
                writer.WriteEndElement();
            }
            // The remaining children follow the fixed order ReadXml checks; changing the order on
            // one side without the other makes the reader skip the moved elements.
            if (CreatedBy != null)
            {
                writer.WriteStartElement("CreatedBy");
                ((IXmlSerializable)CreatedBy).WriteXml(writer);
                writer.WriteEndElement();
            }
            if (ModifiedBy != null)
            {
                writer.WriteStartElement("ModifiedBy");
                ((IXmlSerializable)ModifiedBy).WriteXml(writer);
                writer.WriteEndElement();
            }
            if (LatestCaseChange != null)
            {
                writer.WriteStartElement("LatestCaseChange");
                ((IXmlSerializable)LatestCaseChange).WriteXml(writer);
                writer.WriteEndElement();
            }
            if (LatestCaseInfo != null)
            {
                writer.WriteStartElement("LatestCaseInfo");
                ((IXmlSerializable)LatestCaseInfo).WriteXml(writer);
                writer.WriteEndElement();
            }
            if (LatestCaseMapping != null)
            {
                writer.WriteStartElement("LatestCaseMapping");
                ((IXmlSerializable)LatestCaseMapping).WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.LatestBlackWhiteListedCase != null)
            {
                writer.WriteStartElement("LatestBlackWhiteListedCase");
                ((IXmlSerializable)LatestBlackWhiteListedCase).WriteXml(writer);
                writer.WriteEndElement();
            }
            // A null or empty list writes nothing, so ReadXml keeps its default empty list. Each
            // entry is wrapped in its own item element and written by an XmlSerializer for the
            // entry type, created anew for every entry.
            if (CaseCommentList != null && CaseCommentList.Any())
            {
                writer.WriteStartElement("CaseCommentList");
                foreach (CmCaseComment entity in CaseCommentList)
                {
                    writer.WriteStartElement("CmCaseComment");
                    XmlSerializer serializer = new XmlSerializer(typeof(CmCaseComment));
                    serializer.Serialize(writer, entity);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (CaseLinkList != null && CaseLinkList.Any())
            {
                writer.WriteStartElement("CaseLinkList");
                foreach (CmCaseLink entity in CaseLinkList)
                {
                    writer.WriteStartElement("CmCaseLink");
                    XmlSerializer serializer = new XmlSerializer(typeof(CmCaseLink));
                    serializer.Serialize(writer, entity);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // state change reason
            if (StateChangeReasonList != null && StateChangeReasonList.Any())
            {
                writer.WriteStartElement("StateChangeReasonList");
                foreach (CmStateChangeReason entity in StateChangeReasonList)
                {
                    writer.WriteStartElement("CmStateChangeReason");
                    XmlSerializer serializer = new XmlSerializer(typeof(CmStateChangeReason));
                    serializer.Serialize(writer, entity);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
        private static XmlSerializer _serializer;
        /// <summary>
        /// Created on first use and then reused by every Serialize and Deserialize call on CmCase.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmCase));
                }

                return _serializer;
            }
        }

        /// <summary>
        /// Serializes through an XmlWriter into a memory stream, rewinds the stream and reads the
        /// bytes back as a string; the encoding set in the writer settings governs the bytes the
        /// writer produces. The reader and stream are disposed in the finally block even when
        /// serialization throws.
        /// </summary>
        public virtual string Serialize(System.Text.Encoding encoding)
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                XmlWriterSettings settings = new XmlWriterSettings() { Encoding = encoding};

                XmlWriter writer = XmlWriter.Create(memoryStream,settings);
                CmCase.Serializer.Serialize(writer, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        public virtual string Serialize()
        {
            // Default overload that uses UTF-8.
            return this.Serialize(Encoding.UTF8);
        }

        /// <summary>
        /// Wraps the throwing overload: on any exception it returns false, leaves obj null and
        /// hands the exception back; on success exception stays null.
        /// </summary>
        public static Boolean Deserialize(string xml, out CmCase obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = CmCase.Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Same as the three-argument overload, with the exception dropped.
        /// </summary>
        public static Boolean Deserialize(string xml, out CmCase obj)
        {
            Exception exception = null;
            return CmCase.Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Parses the string with the shared serializer, which calls ReadXml above; malformed XML
        /// or an unknown target type surfaces as an exception from the serializer.
        /// </summary>
        public static CmCase Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((CmCase)(CmCase.Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }
        #endregion

        #region Deserialization

        /// <summary>
        /// Deserialization from serialized BO via [OnDeserializedAttribute()].
        /// The method is called after a object is deserialized.
        /// See: http://msdn.microsoft.com/en-us/library/ms172630.aspx
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializedAttribute()]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Runs after runtime serialization rebuilds the object, a path that does not go
            // through ReadXml, so the flat target values are derived here as well.
            if (this.TargetBoEntity != null)
            {
                this.TargetBOType = this.TargetBoEntity.TypeName;
                this.TargetBOName = this.TargetBoEntity.Name;

                BOPropertyDef alertProp = this.TargetBoEntity.Type.AlertProperty;
                this.OverallAlertScore = (alertProp == null || !this.TargetBoEntity.HasPropertyValue(alertProp)) ? null : (int?)this.TargetBoEntity[alertProp];

                alertProp = this.TargetBoEntity.Type.RevisedAlertProperty;
                this.OverallAlertScoreRevised = (alertProp == null || !this.TargetBoEntity.HasPropertyValue(alertProp)) ? null : (int?)this.TargetBoEntity[alertProp];

                // TargetBOAmount is looked up by the amount property's name in the target's
                // Properties and converted with Convert.ToSingle; without an amount property
                // definition it is NaN.
                this.TargetBOAmount = this.TargetBoEntity == null || this.TargetBOAmountProperty == null ? float.NaN : Convert.ToSingle(this.TargetBoEntity.Properties[this.TargetBOAmountProperty.Name]);
            }
        }

        #endregion
    }
}
