using System;
using System.Text;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    /// <summary>
    /// Represents an entities of the domain model.
    /// </summary>
    /// <remarks>
    /// An instance of this class represents a certain entity with ID.
    /// Properties of the entity can be loaded when needed.
    /// </remarks>
    public sealed class BOEntity : BO, IComparable<BOEntity>
    {
        private const string IfExpr = "--IF(";
        private const Char Separator = '|';
        private const string EndExpr = ")";
        public const string NullValue = "<NULL>";

        private string dispName;

        private static readonly BOEntity fakeEntity = new BOEntity();
        /// <summary>
        /// Used for clearing the details form
        /// </summary>
        public static BOEntity FakeEntity
        {
            get { return fakeEntity; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOEntity"/> class.
        /// </summary>
        public BOEntity()
        {
            this.dispName = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOEntity"/> class.
        /// </summary>
        /// <param name="typeName">Name of the entity definition.</param>
        private BOEntity(string typeName)
            : this()
        {
            // An empty type name is reported as ArgumentNullException just like null.
            if (String.IsNullOrEmpty(typeName))
                throw new ArgumentNullException();
            else
                this.def = BODictionary.GetEntityDef(typeName);

            if (this.def == null)
            {
                string message = String.Format("Entity definition not found for type \"{0}\"", typeName);
                throw new ArgumentException(message);
            }

            // The property list needs the definition's property set before any value can be stored
            // or looked up.
            this.properties.PropertyDefs = this.def.Properties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOEntity"/> class.
        /// </summary>
        /// <param name="def">The entity definition.</param>
        private BOEntity(BOEntityDef def)
            : this()
        {
            this.def = def;
            this.properties.PropertyDefs = def.Properties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOEntity"/> class.
        /// </summary>
        /// <param name="typeName">Name of the entity definition.</param>
        /// <param name="id">ID of the entity in the persistence layer.</param>
        public BOEntity(string typeName, int id)
            : this(typeName)
        {
            this.id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOEntity"/> class.
        /// </summary>
        /// <param name="def">Reference to the entity definition.</param>
        /// <param name="id">ID of the entity in the persistence layer.</param>
        public BOEntity(BOEntityDef def, int id)
            : this(def)
        {
            this.id = id;
        }

        /// <summary>
        /// Gets the read-only display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // The display name is computed once and cached. Properties loaded or changed later
                // do not update it.
                if (this.dispName == null)
                    this.dispName = this.InitializeDisplayName();

                return this.dispName;
            }
        }

        /// <summary>
        /// Initializes the display name.
        /// </summary>
        /// <returns>The display name.</returns>
        private string InitializeDisplayName()
        {
            // Display format example: pr_last_name pr_first_name
            string[] patterns = this.Type.DisplayFormatString.Split(new char[] { ' ' });

            string name, suffix;
            string result = null;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < patterns.Length; i++)
            {
                #region Parse value for pattern

                name = patterns[i];
                // Each pattern starts as "-" so a conditional with no loaded, non-null
                // alternative, or a "$name$" pattern whose property is not loaded, still adds a
                // visible placeholder.
                result = "-";

                // Is it a dependent expresion?
                if (name.StartsWith(IfExpr) && name.EndsWith(EndExpr))
                {
                    // Remove starting and ending expressions
                    string tmpStr = name.Replace(IfExpr, "").Replace(EndExpr, "");

                    // Alternatives are separated by '|', for example
                    // "--IF($pr_nick$|$pr_first_name$)" gives the candidates "$pr_nick$" and
                    // "$pr_first_name$".
                    string[] values = tmpStr.Split(Separator);  // Get string parts between separators

                    foreach (string value in values)    // We go from first to last. First with the value gets to be THE value
                    {
                        // Every "$" is stripped, so the candidate may be written with or without
                        // the dollar signs.
                        string pName = value.Replace("$", "");
                        // Both checks are needed: ContainsValue guards against
                        // PropertyNotLoadedException from the indexer, and the null test lets the
                        // next alternative win over a loaded but empty value.
                        if (this.ContainsValue(pName) && this[pName] != null)
                        {
                            result = this.ValueForProperty(pName);
                            break;
                        }
                    }
                }
                    // Is the pattern just a property?
                else if (name.StartsWith("$") && name.EndsWith("$"))
                {
                    // Strips the leading and trailing "$", for example "$pr_last_name$" gives
                    // "pr_last_name". A bare "$" also passes the StartsWith/EndsWith test, and
                    // Substring(1, -1) then throws.
                    string propName = name.Substring(1, name.Length - 2);
                    if (this.HasPropertyValue(propName))
                        result = this.ValueForProperty(propName);
                }
                    // Otherwise the pattern is text with embedded properties.
                else
                {
                    #region Parse any property value

                    int p = 0;                  // Position walker
                    int p2 = 0;                 // Position finder

                    StringBuilder sb2 = new StringBuilder(name);

                    // Each round consumes one "$name$" pair and continues after its closing "$",
                    // for example "Mr.$pr_last_name$" becomes "Mr.Smith".
                    while ((p = name.IndexOf("$", p)) > -1)
                    {
                        // An unmatched opening "$" makes p2 equal to -1, and the Substring call
                        // below then throws.
                        p2 = name.IndexOf("$", p + 1);
                        suffix = name.Substring(p, (1 + p2 - p));
                        string propName = suffix.Substring(1, suffix.Length - 2);
                        string pValue;

                        if (this.ContainsValue(propName))
                            pValue = this.ValueForProperty(propName);
                        else
                            pValue = "-";

                        // StringBuilder.Replace replaces every occurrence of the token, so a
                        // property repeated in one pattern is substituted once and later rounds
                        // find nothing left to replace.
                        sb2 = sb2.Replace(suffix, pValue);
                        p = p2 + 1;
                    }

                    result = sb2.ToString();

                    #endregion
                }

                #endregion                          // <- Pattern has been parsed

                sb.Append(result);

                // Patterns came from a split on single spaces, so they are joined back with single
                // spaces and no trailing space.
                if (i < patterns.Length - 1)          // Are we on the fence?
                    sb.Append(" ");                 // just lets separate our words with a space
            }

            return sb.ToString();
        }

        /// <summary>
        /// Given a name of a property, will get the respective value
        /// </summary>
        /// <param name="pName">Name of property</param>
        /// <returns>The Value</returns>
        private string ValueForProperty(string pName)
        {
            BOPropertyDef pDef = this.Type.Properties[pName];
            object value = this[pName];

            // Enum properties show the enumeration key rather than the stored number, and use "-"
            // instead of NullValue when the value is null.
            if (pDef.TypeDef.IsEnum)
                return value == null ? "-" : pDef.TypeDef.Enumeration.KeyForValue(Convert.ToInt32(value));

            return value == null ? BOEntity.NullValue : value.ToString();
        }

        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        public new BOEntityDef Type
        {
            get { return (BOEntityDef)base.Type; }
        }

        /// <summary>
        /// Gets or sets the name of the entity type.
        /// </summary>
        /// <value>Name of the type.</value>
        public override string TypeName
        {
            get
            {
                return base.TypeName;
            }
            set
            {
                // The type can be set only once, either here or through a constructor. A second
                // assignment throws, so property definitions are never swapped under loaded
                // values.
                if (this.def != null)
                    throw new BusinessLayerException("TypeName already set");

                this.def = BODictionary.GetEntityDef(value);

                this.properties.PropertyDefs = this.def.Properties;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is displayable.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is displayable; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisplayable
        {
            get
            {
                foreach (BOPropertyDef pdef in this.Type.DisplayFields)
                {
                    // Displayable means every display field is loaded. The value may still be
                    // null.
                    if (!this.properties.ContainsKey(pdef.Name))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current object.
        /// </returns>
        public override string ToString()
        {
            if (this.IsDisplayable)
                return String.Format("{0}({1})", this.TypeName, this.DisplayName);
            else
                return String.Format("{0}(ID={1})", this.TypeName, this.ID);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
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
            // Only exact BOEntity instances compare equal. Equality is by ID and the same
            // definition instance, not by property values.
            if (obj != null && obj.GetType() == typeof(BOEntity))
            {
                BOEntity e = obj as BOEntity;
                return e.ID == this.ID && e.Type == this.Type;
            }

            return false;
        }

        #region IComparable<BOEntity> Members
        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <param name="e">An object to compare with this object.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared.
        /// The return value has the following meanings: Less than zero
        /// This object is less than the <paramref name="e"/> parameter.
        /// Zero
        /// This object is equal to <paramref name="e"/>. Greater than zero
        /// This object is greater than <paramref name="e"/>.
        /// </returns>
        public int CompareTo(BOEntity e)
        {
            if (e == null)
                throw new ArgumentException("e");

            // Orders by ID only, so entities of different types with the same ID compare as equal.
            return this.ID.CompareTo(e.ID);
        }

        #endregion

        /// <summary>
        /// Gets the level of this entity.
        /// </summary>
        /// <value>The level.</value>
        public int Level
        {
            get
            {
                if (this.Type.LevelProperty == null) return 0;

                // If the level property is not loaded, the indexer throws
                // PropertyNotLoadedException. Convert.ToInt32 turns a null value into 0.
                return Convert.ToInt32(this[Type.LevelProperty.Name]);
            }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            this.ReadXmlInternal(reader);
        }

        public override void ReadXmlIgnoreErrors(System.Xml.XmlReader reader)
        {
            this.ReadXmlInternal(reader, true);
        }

        private void ReadXmlInternal(System.Xml.XmlReader reader, bool ignoreErrors = false)
        {
            this.ReadAttributes(reader);

            // For a self-closing element such as <X id="1" def="T"/> only attributes are read and
            // the reader is not advanced past it.
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                this.ReadProperties(reader, ignoreErrors);
                reader.ReadEndElement();
            }
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            this.WriteAttributes(writer);
            // Attributes must be written before any child element, so this order cannot be
            // swapped.
            this.WriteProperties(writer);
        }

        public override string Name
        {
            get { return this.DisplayName; }
        }

    }
}
