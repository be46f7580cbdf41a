/*
 * Describes a named, typed property with encryption, indexing, sensitivity and a VisibilityEnum
 * flag set, and exposes individual flags as boolean properties. Identity rests on the name alone:
 * Equals, GetHashCode, CompareTo and the static Equals all compare only Name. WriteXml writes one
 * <Property> element and FromXml reads it back, resolving the type name through a BOTypeDefList
 * and falling back to defaults for missing attributes. SetTitleAndCloneOrReturnThis produces
 * titled copies carrying the same settings and description.
 */
using System;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <summary>
    /// Class that describes a property that can be attached to an entity.
    /// </summary>
    public class BOPropertyDef : IComparable, IEquatable<BOPropertyDef>
    {
        #region XML tag names
        private const string xmlElmtRoot = "Property";
        private const string xmlAttrName = "name";
        private const string xmlAttrType = "type";
        private const string xmlAttrEncrypted = "encr";
        private const string xmlAttrIndexed = "idx";
        private const string xmlAttrIndexType = "idxtype";
        private const string xmlAttrVisibility = "visibility";
        private const string xmlAttrSensitiveData = "sensitive";
        #endregion

        #region Instance variables
        private string _name;
        private BOTypeDef _type;
        private bool _encrypted;
        private bool _indexed;
        private VisibilityEnum _visibility;
        private IndexType _idxtype;

        private bool sensitive;
        private string description, htmlDescription;
        #endregion

        #region Class accessors
        public string Name
        {
            get { return _name; }
        }

        public bool IsEncrypted
        {
            get { return _encrypted; }
        }

        public bool IsIndexed
        {
            get { return _indexed; }
        }

        public bool IsLicensed
        {
            get
            {
                return (((byte)this._visibility & 128) > 0);
            }
        }

        public bool IsHistorical
        {
            // HasFlag requires every bit of the Historical value to be set, whereas the masks
            // below return true when any bit of the tested flag is set.
            get { return this._visibility.HasFlag(VisibilityEnum.Historical); }
        }
        public IndexType IndexType
        {
            get { return _idxtype; }
            protected set { _idxtype = value; }
        }

        public VisibilityEnum Visibility
        {
            get { return this._visibility; }
        }

        public bool IsMainAlertProperty
        {
            // Flags are compared as bytes, the same width WriteXml and FromXml use to store
            // visibility.
            get { return (((byte)this._visibility & ((byte)VisibilityEnum.CaseMgtAlertMain)) > 0); }
        }

        public bool IsObservable
        {
            get { return (((byte)this._visibility & ((byte)VisibilityEnum.Observable)) > 0); }
        }

        public bool IsRevisedAlertProperty
        {
            get { return (((byte)this._visibility & ((byte)VisibilityEnum.CaseMgtAlertRevised)) > 0); }
        }
        public bool ShowInList
        {
            get { return (((byte)this._visibility & ((byte)VisibilityEnum.List)) > 0); }
        }
        public bool ShowInDetail
        {
            get { return (((byte)this._visibility & ((byte)VisibilityEnum.Detail)) > 0); }
        }
        public bool ShowInExport
        {
            get { return (((byte)this._visibility & ((byte)VisibilityEnum.Export)) > 0); }
        }

        public BOTypeDef TypeDef
        {
            get { return _type; }
        }

        /// <summary>
        /// Assigned only through SetTitleAndCloneOrReturnThis on a copy; instances built by the
        /// constructors or by FromXml have a null title.
        /// </summary>
        public string Title
        {
            get;
            private set;
        }

        public bool SensitiveData
        {
            get { return sensitive; }
        }

        /// <summary>
        /// Locale-specific description (can be a dictionary key for GetString(...)
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public string HtmlDescription
        {
            get { return this.htmlDescription; }
            set { this.htmlDescription = value; }
        }

        #endregion

        #region Special properties
        /// <summary>
        /// One shared type instance backs the three predefined ID properties, so reference
        /// comparisons of their TypeDef, as in GetPropertiesOfType, group them together.
        /// </summary>
        protected static readonly BOTypeDef _idType = new BOTypeDef("ID", BOBaseTypeEnum.Integer);
        public static readonly BOPropertyDef ID = new BOPropertyDef("ID", _idType);
        public static readonly BOPropertyDef SrcID = new BOPropertyDef("SrcID", _idType);
        public static readonly BOPropertyDef DestID = new BOPropertyDef("DestID", _idType);
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults: not encrypted, not indexed, List visibility, InMemory index type and not
        /// sensitive.
        /// </summary>
        public BOPropertyDef(string name, BOTypeDef typedef)
            : this(name, typedef, false, false, VisibilityEnum.List, IndexType.InMemory, false)
        { }

        public BOPropertyDef(string name, BOTypeDef typedef, bool encrypted, bool indexed, VisibilityEnum visibility, IndexType idxtype, bool sensitive, string desc = null)
        {
            _name = name;
            _type = typedef;
            _encrypted = encrypted;
            _indexed = indexed;
            _visibility = visibility;
            _idxtype = idxtype;

            this.sensitive = sensitive;
            this.description = desc;
        }
        #endregion

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Two definitions with the same name are equal even if type, flags or title differ. This
        /// matches GetHashCode, so they act as the same dictionary key.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is BOPropertyDef)) return false;
            return (this.Name == (obj as BOPropertyDef).Name);
        }

        public override int GetHashCode()
        {
            return _name == null ? 0 : _name.GetHashCode();
        }

        /// <summary>
        /// If the title(name) is considered UserDefined, creates a copy with a proper title or else uses current instance
        /// </summary>
        /// <param name="title">New title</param>
        /// <returns>Clone of current instance with new title, or the current instance</returns>
        public BOPropertyDef SetTitleAndCloneOrReturnThis(string title)
        {
            // Only a title starting with m_ produces a copy. For example, m_total yields a new
            // instance with that title, while total or null returns this unchanged and discards
            // the title.
            if (title != null && title.StartsWith("m_"))
            {
                return new BOPropertyDef(_name, _type, _encrypted, _indexed, _visibility, _idxtype, this.sensitive, this.description)
                {
                    Title = title
                };
            }

            return this;
        }

        #region XML / JSON
        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(xmlElmtRoot);
            writer.WriteAttributeString(xmlAttrName, this.Name);
            writer.WriteAttributeString(xmlAttrType, this.TypeDef.Name);
            // Booleans are written as True or False and the index type as its enum name, the forms
            // FromXml parses back.
            writer.WriteAttributeString(xmlAttrEncrypted, this.IsEncrypted.ToString());
            writer.WriteAttributeString(xmlAttrIndexed, this.IsIndexed.ToString());
            writer.WriteAttributeString(xmlAttrIndexType, this.IndexType.ToString());
            // Visibility is stored as its numeric byte value rather than as flag names.
            writer.WriteAttributeString(xmlAttrVisibility, string.Format("{0}", (byte)this.Visibility));
            writer.WriteAttributeString(xmlAttrSensitiveData, this.SensitiveData.ToString());
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }
        internal static BOPropertyDef FromXml(XmlReader reader, BOTypeDefList types)
        {
            if (!reader.IsStartElement(xmlElmtRoot)) throw new System.Xml.XmlException("Expecting <Property ...>");

            String name = reader.GetAttribute(xmlAttrName);
            // The type is looked up by name in the supplied list, so that list must already hold
            // the named type.
            BOTypeDef typedef = types[reader.GetAttribute(xmlAttrType)];
            bool encrypted;
            // Absent or unparsable encr and idx attributes default to false, since TryParse
            // returns false for null input.
            if (!Boolean.TryParse(
                reader.GetAttribute(xmlAttrEncrypted), out encrypted))
                encrypted = false;
            bool indexed;
            if (!Boolean.TryParse(
                reader.GetAttribute(xmlAttrIndexed), out indexed))
                indexed = false;
            IndexType idxtype;
            var idxS = reader.GetAttribute(xmlAttrIndexType);
            // A missing idxtype gives Undefined, unlike the InMemory default of the short
            // constructor; an unrecognized name makes Enum.Parse throw.
            if (null != idxS)
                idxtype = (IndexType)Enum.Parse(typeof(IndexType), idxS);
            else idxtype = BusinessLayer.Dictionary.IndexType.Undefined;

            byte _vis;
            VisibilityEnum visibility;
            // A missing or out-of-range visibility falls back to List.
            if (byte.TryParse(
                reader.GetAttribute(xmlAttrVisibility), out _vis))
                visibility = (VisibilityEnum)_vis;
            else visibility = VisibilityEnum.List;

            bool sensitive = false;
            // Unlike encr and idx, a present but malformed sensitive value throws from bool.Parse.
            if (reader.GetAttribute(xmlAttrSensitiveData) != null)
                sensitive = bool.Parse(reader.GetAttribute(xmlAttrSensitiveData));

            // Skip moves past the whole element and MoveToContent lands on the next sibling or the
            // parent's end tag, which is what BOPropertyDefList.FromXml's loop expects.
            reader.Skip(); // skip to next property
            reader.MoveToContent();

            // Description is never stored in XML, so definitions read from XML always start with a
            // null description.
            return new BOPropertyDef(name, typedef, encrypted, indexed, visibility, idxtype, sensitive, null);
        }
        #endregion

        public int CompareTo(object obj)
        {
            // Same ordering rule as equality: only names are compared, and null or other types
            // return -1.
            if (obj == null) return -1;
            if (!(obj is BOPropertyDef)) return -1;
            return this.Name.CompareTo((obj as BOPropertyDef).Name);
        }

        #region IEquatable<BOPropertyDef>

        public bool Equals(BOPropertyDef other)
        {
            return BOPropertyDef.Equals(this, other);
        }

        public static bool Equals(BOPropertyDef a, BOPropertyDef b)
        {
            // Casting to Object forces a reference comparison with null, so two nulls are equal
            // and a single null is unequal.
            if ((Object)a == null && (Object)b == null) return true;
            if ((Object)a == null || (Object)b == null) return false;
            return (a.Name == b.Name);
        }

        #endregion
    }
}
