using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Globalization;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    /// <summary>
    /// Base type of all business objects
    /// </summary>
    public abstract class BO : IXmlSerializable, IComparable<BO>
    {
        public const int DummyID = -1;

        protected const string _xmlElmtProperty = "Pr";
        protected const string _xmlAttrKey = "key";
        protected const string _xmlAttrID = "id";
        protected const string _xmlAttrDef = "def";
        protected const string _xmlAttrRowNum = "rownum";
        protected const string _xmlAttrCaseStatus = "cst";
        protected const string _xmlAttrCaseID = "cid";
        protected const string _xmlAttrBlackWhiteList = "CaseBlackWhiteListedIndicator";
        protected const string _xmlAttrBlackWhiteListAlt = "bwi";

        /// <summary>
        /// Every business object has a reference to is type schema.
        /// </summary>
        protected BODef def;

        /// <summary>
        /// ID of the object in the DW
        /// </summary>
        protected int id;

        protected BO(BODef def, int id)
            : this(def)
        {
            this.id = id;
        }

        protected int rownum;

        ///<summary>
        /// Holds the values for object properites
        ///</summary>
        protected BOPropertyList properties;

        /// <summary>
        /// Initializes a new instance of the <see cref="BO"/> class.
        /// </summary>
        protected BO()
        {
            this.def = null;
            // DummyID marks an object with no persistence ID yet. The ID setter allows exactly one
            // assignment while it holds this value.
            this.id = DummyID;
            this.properties = new BOPropertyList();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BO"/> class.
        /// </summary>
        /// <param name="def">Reference to the definition.</param>
        protected BO(BODef def)
            : this()
        {
            this.def = def;
            this.properties.PropertyDefs = def.Properties;
        }

        /// <summary>
        /// Gets a reference of the definition
        /// </summary>
        public BODef Type
        {
            get { return def; }
        }

        /// <summary>
        /// Holds an arbitrary object.
        /// Will not be serialized when this is serialized to XML.
        /// </summary>
        private object tag;

        private string cStatus;

        private int? caseId = null;

        /// <summary>
        /// Gets or sets the name of object type.
        /// </summary>
        /// <value>Name of the type.</value>
        public virtual string TypeName
        {
            get
            {
                return def.Name;
            }

            set
            {
                throw new InvalidOperationException("Type name cannot be set, change Type proeprty instead");
            }
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public int ID
        {
            get
            {
                return this.id;
            }

            set
            {
                // The ID can be assigned only once, and only while it is still DummyID.
                if (this.id != DummyID)
                    throw new BusinessLayerException("ID already set");

                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets the row number.
        /// </summary>
        /// <value>The row number.</value>
        public int RowNumber
        {
            get { return this.rownum; }
            set { this.rownum = value; }
        }

        public string CaseStatus
        {
            get { return this.cStatus; }
            set { this.cStatus = value; }
        }

        /// <summary>
        /// Gets or sets the case ID.
        /// </summary>
        /// <value>The case ID.</value>
        public int? CaseID
        {
            get { return this.caseId; }
            set { this.caseId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a person is on the BlackList or WhiteList flag
        /// </summary>
        public string CaseBlackWhiteListedIndicator
        {
            get;
            set;
        }

        public BOSyncStatus Status
        {
            get
            {
                if (this.def == null)    // Not even type and ID well defined
                    return BOSyncStatus.Undefined;

                if (this.ID == DummyID)       // No concrete defintion. Cannot do a thing.
                    return BOSyncStatus.Dummy;

                // With no values loaded, a secured type is reported as NoAccess because nothing
                // could be read, and an unsecured one as NotLoaded.
                if (this.properties == null || this.properties.Count == 0)  // there are no properties loaded at all
                {
                    if (!Type.Secured)
                        return BOSyncStatus.NotLoaded;
                    return BOSyncStatus.NoAccess;
                }

                // Any loaded value counts as Partial. This getter never reports a fully loaded
                // state.
                return BOSyncStatus.Partial;
            }
        }

        /// <summary>
        /// Gets the property object. The requested property must be explicitly defined
        /// in the BODef of this entity.
        /// </summary>
        /// <exception cref="PropertyNotLoadedException">The requested property is defined
        /// but not loaded into memory (properties List. </exception>
        public object this[string propName]
        {
            get
            {
                if (this.properties == null)
                    throw new EntityNotInitializedException(ID);

                if (this.properties.ContainsKey(propName))
                    return this.properties[propName];

                // Defined but not loaded and not defined at all both end here, so callers test
                // ContainsValue or HasPropertyValue first.
                throw new PropertyNotLoadedException(ID, propName);
            }

            set
            {
                // The setter checks against the definition, while the getter only checks loaded
                // values.
                if (!def.Properties.ContainsKey(propName))
                {
                    string message =
                        String.Format("'{0}' is not a valid property for objects of type '{1}'", propName, TypeName);
                    throw new BusinessLayerException(message);
                }

                this.properties[propName] = value;
            }
        }

        /// <summary>
        /// Test whether a value was loaded for the specified property.
        /// </summary>
        /// <param name="propName">Property name to test</param>
        /// <returns><c>true</c> if a value was loaded; otherwise, <c>false</c>.</returns>
        public bool HasPropertyValue(string propName)
        {
            if (this.properties == null)
                throw new EntityNotInitializedException(ID);

            return this.properties.ContainsKey(propName);
        }

        /// <summary>
        /// Test whether a value was loaded for the specified property.
        /// </summary>
        /// <param name="pdef">Property type to test.</param>
        /// <returns><c>true</c> if a value was loaded; otherwise, <c>false</c>.</returns>
        public bool HasPropertyValue(BOPropertyDef pdef)
        {
            return this.HasPropertyValue(pdef.Name);
        }

        /// <summary>
        /// Gets the property value
        /// </summary>
        /// <param name="pdef">The pdef.</param>
        /// <returns></returns>
        public object this[BOPropertyDef pdef]
        {
            get
            {
                return this[pdef.Name];
            }

            set
            {
                this[pdef.Name] = value;
            }
        }

        /// <summary>
        /// Gets the list of business objects properties.
        /// </summary>
        /// <value>The properties.</value>
        public BOPropertyList Properties
        {
            get
            {
                return this.properties;
            }

            set
            {
                this.properties = value;

                // Definitions are attached before decryption because PostProcessDecryption looks
                // up each key's definition.
                if (this.def != null)
                    this.properties.PropertyDefs = this.def.Properties;

                // Assigning a list decrypts its encrypted values in place, so a list whose values
                // are already decrypted must not be assigned again.
                this.PostProcessDecryption();    // decrypt all encrypted values
            }
        }

        /// <summary>
        /// Gets or sets an arbitrary object.
        /// Will not be serialized when this is serialized to XML.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag
        {
            get
            {
                return this.tag;
            }

            set
            {
                this.tag = value;
            }
        }

        private void PostProcessDecryption()
        {
            foreach (string key in this.properties.Keys)
            {
                if (this.properties.PropertyDefs[key].IsEncrypted)
                {
                    // Each decrypted value is cast back to its base type so later readers see
                    // typed values. The loop writes to keys while enumerating Keys.
                    this.properties[key] = BOBaseTypeInfo.Cast(this.properties.PropertyDefs[key].TypeDef.BaseType, this.properties.DecryptValue(this.properties[key]));
                }
            }
        }

        /// <summary>
        /// Determines whether this instance contains the specified property name.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///     <c>true</c> if [contains] [the specified property name]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsValue(string key)
        {
            return this.properties.ContainsKey(key);
        }

        /// <summary>
        /// Determines whether the specified PDEF contains value.
        /// </summary>
        /// <param name="pdef">The pdef.</param>
        /// <returns>
        ///     <c>true</c> if the specified PDEF contains value; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsValue(BOPropertyDef pdef)
        {
            return this.ContainsValue(pdef.Name);
        }

        /// <summary>
        /// Tries to get the value and convert it into a string.
        /// </summary>
        /// <param name="key">Name of the property</param>
        /// <param name="value">The output string, or null if the property is null / NOT LOADED</param>
        /// <returns></returns>
        public bool TryGetPropertyValue(string key, out string value)
        {
            if (!this.Properties.ContainsKey(key))
            {
                value = null;
                return false;
            }

            object propValue = this.Properties[key];
            // A loaded null returns true with a null value. Only a property that is not loaded
            // returns false.
            if (propValue == null)
            {
                value = null;
                return true;
            }

            BOPropertyDef def = this.Type.Properties[key];

            value = propValue.ToString();
            return true;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!(obj is BO))
                return false;

            // This is wider than BOEntity.Equals: any BO subtype with the same ID and definition
            // matches.
            return (obj as BO).ID == ID && (obj as BO).Type == this.Type;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return String.Format("BO({0})", this.ID);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the ID, which stays consistent with Equals because equal objects
            // share an ID.
            return this.ID.GetHashCode();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public abstract void ReadXml(System.Xml.XmlReader reader);

        public abstract void ReadXmlIgnoreErrors(System.Xml.XmlReader reader);

        public abstract void WriteXml(System.Xml.XmlWriter writer);

        /// <summary>
        /// Gets the name
        /// </summary>
        /// <value></value>
        public abstract string Name
        {
            get;
        }

        protected void WriteAttributes(XmlWriter writer)
        {
            // ToString here uses the current culture, while ReadAttributes parses with int.Parse.
            // Both must agree for round-tripping.
            writer.WriteAttributeString(_xmlAttrID, ID.ToString());
            writer.WriteAttributeString(_xmlAttrDef, this.def.Name);
            writer.WriteAttributeString(_xmlAttrRowNum, this.RowNumber.ToString());

            if (!String.IsNullOrEmpty(CaseStatus))
            {
                writer.WriteAttributeString(_xmlAttrCaseStatus, CaseStatus);
            }

            if (CaseID != null)
            {
                writer.WriteAttributeString(_xmlAttrCaseID, CaseID.ToString());
            }

            if (!String.IsNullOrEmpty(CaseBlackWhiteListedIndicator))
            {
                // Only the short "bwi" name is written, while reading accepts both it and the long
                // name.
                writer.WriteAttributeString(_xmlAttrBlackWhiteListAlt, CaseBlackWhiteListedIndicator);
                
            }

        }

        /// <summary>
        /// Shared routine for reading XML serialized attribues
        /// </summary>
        /// <param name="reader">An XML text reader.</param>
        protected void ReadAttributes(XmlReader reader)
        {
            // The id attribute is required. If it is missing, int.Parse(null) throws
            // ArgumentNullException.
            this.id = int.Parse(reader.GetAttribute(_xmlAttrID));
            string tmpDef = reader.GetAttribute(_xmlAttrDef);

            if (reader[_xmlAttrRowNum] != null)
                this.RowNumber = int.Parse(reader[_xmlAttrRowNum]);
            else
                this.RowNumber = 0;

            if (reader[_xmlAttrCaseStatus] != null && !String.IsNullOrEmpty(reader[_xmlAttrCaseStatus].ToString()))
            {
                CaseStatus = reader[_xmlAttrCaseStatus].ToString();
            }
            else
            {
                // A missing or empty case status reads back as an empty string, not null, and is
                // then not written out again.
                CaseStatus = String.Empty;
            }

            // The long attribute name takes precedence over "bwi". If neither is present, the
            // previous indicator value is kept.
            if (!string.IsNullOrEmpty(reader.GetAttribute(_xmlAttrBlackWhiteList)))
            {
                CaseBlackWhiteListedIndicator = reader.GetAttribute(_xmlAttrBlackWhiteList);
            }
            else if (!string.IsNullOrEmpty(reader.GetAttribute(_xmlAttrBlackWhiteListAlt)))
            {
                CaseBlackWhiteListedIndicator = reader.GetAttribute(_xmlAttrBlackWhiteListAlt);
            }

            if (reader[_xmlAttrCaseID] != null)
            {
                CaseID = int.Parse(reader[_xmlAttrCaseID]);
            }
            else
            {
                CaseID = null;
            }

            // Entity definitions are tried before relation definitions, so a name that exists in
            // both resolves to the entity.
            if (BODictionary.GetEntityDef(tmpDef) != null)
                this.def = BODictionary.GetEntityDef(tmpDef);
            else if (BODictionary.GetRelationDef(tmpDef) != null)
                this.def = BODictionary.GetRelationDef(tmpDef);
            else
                throw new XmlException(String.Format("No match for definition: {0}", tmpDef));
        }

        /// <summary>
        /// Writes the BO properties to XML
        /// </summary>
        /// <param name="writer">The writer</param>
        protected void WriteProperties(XmlWriter writer)
        {
            foreach (string prop in this.properties.Keys)
            {
                writer.WriteStartElement(_xmlElmtProperty);
                writer.WriteAttributeString(_xmlAttrKey, prop);
                // A null value produces an empty <Pr key="..."/> element, which ReadProperties
                // reads back as null.
                if (this.properties[prop] != null)
                {
                    Type t = this.properties[prop].GetType();

                    // Floating-point and DateTime values are written with the invariant culture so
                    // ReadProperties can parse them on any machine.
                    if (t == typeof(float) || t == typeof(double))
                    {
                        writer.WriteString(Convert.ToString(this.properties[prop], CultureInfo.InvariantCulture));
                    }
                    else if (t == typeof(DateTime))
                    {
                        DateTime dt = (DateTime)this.properties[prop];
                        string dateStr = dt.ToString(CultureInfo.InvariantCulture);
                        writer.WriteString(dateStr);
                    }
                    else
                    {
                        writer.WriteString(this.properties[prop].ToString());
                    }
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the properties.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected void ReadProperties(XmlReader reader, bool ignoreErrors = false)
        {
            while (reader.IsStartElement(_xmlElmtProperty))
            {
                BOPropertyDef pdef = null;
                string key = reader.GetAttribute(_xmlAttrKey);

                try
                {
                    // If the key is not in the type's definition, pdef stays null. An empty
                    // element is still added as null, but a value for the key is read and dropped.
                    if (this.Type.Properties.ContainsKey(key))
                        pdef = this.Type.Properties[key];

                    if (reader.IsEmptyElement)
                    {
                        // Add throws on a duplicate key, so XML that repeats a property fails
                        // here.
                        this.properties.Add(key, null);
                        reader.Read();
                    }
                    else
                    {
                        string strVal = reader.ReadString();

                        if (pdef != null)
                        {
                            object val;

                            if (pdef.TypeDef.BaseType == BOBaseTypeEnum.Float)
                                val = Convert.ChangeType(strVal, pdef.TypeDef.BaseCsType, CultureInfo.InvariantCulture);
                            else if (pdef.TypeDef.BaseType == BOBaseTypeEnum.DateTime)
                                val = DateTime.Parse(strVal, CultureInfo.InvariantCulture);
                            else if (pdef.TypeDef.BaseType == BOBaseTypeEnum.String && pdef.TypeDef.Length > 1 && strVal.ToString().Length > pdef.TypeDef.Length)
                                val = strVal.ToString().Substring(0, pdef.TypeDef.Length);
                            else
                            {
                                try
                                {
                                    // Other base types use the current culture. When ignoreErrors
                                    // is set, a conversion failure stores null instead of
                                    // throwing.
                                    val = Convert.ChangeType(strVal, pdef.TypeDef.BaseCsType);
                                }
                                catch (Exception)
                                {
                                    if (!ignoreErrors)
                                        throw;

                                    val = null;
                                }
                            }

                            this.properties.Add(key, val);
                        }

                        reader.ReadEndElement();
                    }
                }
                catch (KeyNotFoundException)
                {
                    if (reader.IsEmptyElement)
                    {
                        reader.Read();
                    }
                    else
                    {
                        reader.ReadStartElement();
                        reader.ReadContentAsString();
                        reader.ReadEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an entity.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is an entity; otherwise, <c>false</c>.
        /// </value>
        public bool IsEntity { get { return this is BOEntity; } }

        /// <summary>
        /// Gets a value indicating whether this instance is a relation.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is a relation; otherwise, <c>false</c>.
        /// </value>
        public bool IsRelation { get { return this is BORelation; } }

        /// <summary>
        /// View self as an entity
        /// </summary>
        public BOEntity AsEntity { get { return this as BOEntity; } }

        /// <summary>
        /// View self as a relation
        /// </summary>
        public BORelation AsRelation { get { return this as BORelation; } }

        /// <summary>
        /// Returns an int of the comparison
        /// </summary>
        /// <param name="other">Object to compare to</param>
        /// <returns>
        /// Returns 1 if properties greater than other properties
        /// Returns 0 if properties are the same
        /// Returns -1 if properties are less than the other properties
        /// </returns>
        public virtual int CompareTo(BO other)
        {
            if (other == null)
                return 1;

            // The number of loaded properties is compared first. ID only breaks ties.
            if (this.Properties.Count > other.Properties.Count)
                return 1;

            if (this.Properties.Count < other.Properties.Count)
                return -1;

            // The subtraction can overflow for IDs far apart, for example int.MaxValue - (-1)
            // wraps to a negative number.
            return Math.Sign(this.ID - other.ID);
        }
    }
}
