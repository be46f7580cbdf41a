using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    #region Entity Type

    /// <summary>
    /// Describes an entity BOEntityDef
    /// </summary>
    public class BOEntityDef : BODef, IEquatable<BOEntityDef>
    {
        #region Private attributes

        /// <summary>
        /// XML node name for BOEntityDef node name.
        /// </summary>
        private const string xmlElementName = "Entity";

        /// <summary>
        /// XML attributes Entity node names.
        /// </summary>
        private const string xmlAttrName = "name", xmlAttrDisplayName = "display", xmlAttrCaseManaged = "caseMgt", xmlAttrSecured = "sr";
        private const string xmlLevelProperty = "levprop";

        /// <summary>
        /// String to display for an entity instance.
        /// </summary>
        private string _displayString;

        /// <summary>
        /// Display format.
        /// </summary>
        private string _displayFmt;

        /// <summary>
        /// Display fields for report 
        /// </summary>
        private BOPropertyDef[] _displayFields;

        private BOPropertyDef _levelPropDef; 
        #endregion

        #region Public properties

        /// <summary>
        /// Return the display fields for this entity.
        /// </summary>
        public BOPropertyDef[] DisplayFields
        {
            get
            {
                // Entities built from the name alone have no fields yet, so they are built on
                // first use.
                if (_displayFields == null) InitDisplayFormat();
                return _displayFields;
            }
        }

        /// <summary>
        /// Indicates if a propertySet is shown in display format.
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public bool IsDisplayField(string propName)
        {
            bool result = false;
            // Before the fields are built, falls back to a plain text search for "$propName$" in
            // the raw format.
            if (_displayFields == null || _displayFields.Length == 0)
            {
                string displayStr = DisplayField(propName);
                result = DisplayFormatString != null && DisplayFormatString.Contains(displayStr);
            }
            else
            {
                for (int i = 0; i < _displayFields.Length; i++)
                    result |= _displayFields[i].Name == propName;
            }
            return result;
        }

        private static string DisplayField(string propName)
        {
            return string.Format("${0}$", propName);
        }

        /// <summary>
        /// Getter for display format
        /// </summary>
        public string DisplayFormat
        {
            get
            {
                return _displayFmt;
            }
            private set
            {
                _displayFmt = value;
            }
        }

        /// <summary>
        /// Getter for display format
        /// </summary>
        public string DisplayFormatString
        {
            get
            {
                return _displayString;
            }
            // Setting this does not rebuild DisplayFormat or DisplayFields; call InitDisplayFormat
            // afterwards.
            set
            {
                _displayString = value;
            }
        }

        public BOPropertyDef LevelProperty
        {
            get
            {
                return _levelPropDef;
            }
            protected set
            {
                _levelPropDef = value;
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Constructor taking only the entity name.
        /// </summary>
        /// <param name="name"></param>
        public BOEntityDef( string name )
            : base( name )
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="displayFormat"></param>
        public BOEntityDef( string name, string displayFormat,
             BOPropertyDefList properties,
             BOKPICategory rootCat,
             bool caseManaged, bool secured )
            : base(name, properties, rootCat, caseManaged, secured)
        {
            DisplayFormatString = displayFormat;
            // A bad format throws here, so an entity with an invalid placeholder is never
            // constructed.
            InitDisplayFormat();
        }

        /// <summary>
        /// Assumes displayFormat is set. If not it sets default format.
        /// </summary>
        public void InitDisplayFormat()
        {
            string fmt = DisplayFormatString;
            List<BOPropertyDef> attrs = new List<BOPropertyDef>();
            // With no format the display falls back to "#{0}" with the ID as its only field.
            if (string.IsNullOrEmpty(DisplayFormatString))
            {
                // if display format string is not available use ID as default
                attrs.Add(BOPropertyDef.ID);
                _displayFields = attrs.ToArray();
                DisplayFormat = "#{0}";
                return;
            }

            // Text is edited from right to left, so replacing a placeholder at position i never
            // shifts the positions still to be scanned before it.
            StringBuilder sb = new StringBuilder(fmt, fmt.Length);
            int endIndex;
            string name;
            int placeholderCount = fmt.Count(c => c == '$') / 2;

            int i = fmt.Length;
            while( i > 0 )
            {
                // Each pass takes the last two '$' signs before i as one placeholder; an odd
                // number of '$' signs leaves one unpaired and throws below.
                endIndex = fmt.LastIndexOf('$', i - 1);
                if( endIndex < 0 )
                    break;
                i = fmt.LastIndexOf('$', endIndex - 1);
                if( i < 0 )
                    throw new BusinessLayerException("Illegal display format: " + DisplayFormatString);

                name = fmt.Substring(i + 1, endIndex - i - 1);
                // "ID" is matched in any case and maps to the shared ID property rather than to an
                // entry of Properties.
                if( name.ToUpperInvariant() == "ID" )
                {
                    attrs.Add(BOPropertyDef.ID);
                }
                else if ( Properties.ContainsKey(name))
                {
                    attrs.Add(Properties[name]);
                }
                else
                {
                    throw new BusinessLayerException(string.Format("Illegal property {0} in {1}", name, Name));
                }
                // Drops the whole "$name$" including both '$' signs, e.g. "Name: $Code$" becomes
                // "Name: {0}".
                sb.Remove(i, (endIndex - i + 1));
                sb.Insert(i, "{" + (placeholderCount - attrs.Count) + "}");
            }
            _displayFmt = sb.ToString();
            // Fields were collected from the last placeholder back to the first; reversing lists
            // them in the order they appear in the format.
            attrs.Reverse();
            _displayFields = attrs.ToArray();
        }
        #endregion

        #region XML persistence
        /// <summary>
        /// Serializes this entity to an XML form and writes it out to the specified
        /// stream writer.
        /// </summary>
        /// <param name="writer"></param>
        /// <remarks>
        /// Structure of an Entity element / attributes is described in the XSD schema
        /// definition files: BoTypes.xsd.
        /// </remarks>
        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(xmlElementName);
            writer.WriteAttributeString(xmlAttrName, Name);
            writer.WriteAttributeString(xmlAttrDisplayName, DisplayFormatString);
            // bool.ToString writes "True" or "False", which bool.Parse in FromXml reads back.
            writer.WriteAttributeString(xmlAttrCaseManaged, CaseManaged.ToString());
            writer.WriteAttributeString(xmlAttrSecured, Secured.ToString());
            // The attribute is left out when no level property is set; FromXml then leaves it
            // null.
            if (LevelProperty != null)
                writer.WriteAttributeString(xmlLevelProperty, LevelProperty.Name);
            writer.WriteWhitespace("\r\n");

            // FromXml reads these two in the same order, so the write order must not change.
            Properties.WriteXml(writer);
            KPICategoryTree.WriteXml(writer);

            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }

        /// <summary>
        /// Creates an entity instance from the serialized Entity element read
        /// from the XML reader.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="types">List of type GET types for property</param>
        /// <returns></returns>
        internal static BOEntityDef FromXml(XmlReader reader, BOTypeDefList types)
        {
            if( !reader.IsStartElement(xmlElementName))
                throw new XmlException("Expecting <Entity ...> node");

            string name = reader.GetAttribute(xmlAttrName);
            string displayStr = reader.GetAttribute(xmlAttrDisplayName);
            string levelProperty = reader.GetAttribute(xmlLevelProperty);

            bool caseManaged = false;
            // A missing caseMgt or sr attribute reads as false.
            if (reader.GetAttribute(xmlAttrCaseManaged) != null)
                caseManaged = bool.Parse(reader.GetAttribute(xmlAttrCaseManaged));

            bool secured = false;
            if (reader.GetAttribute(xmlAttrSecured) != null)
                secured = bool.Parse(reader.GetAttribute(xmlAttrSecured));

            // Steps past the Entity start tag onto its first child.
            reader.Read();
            reader.MoveToContent();

            BOPropertyDefList properties = 
                BOPropertyDefList.FromXml(reader, types);

            // Categories are read after the properties because they are resolved against them.
            BOKPICategory rootKPICategory = BOKPICategory.FromXml(reader, properties);

            // Expects the closing Entity tag right after the category tree.
            reader.ReadEndElement();
            reader.MoveToContent();
            BOEntityDef result = new BOEntityDef(
                    name, displayStr, properties, rootKPICategory, caseManaged, secured);
            // A level property name that is not among the properties is ignored rather than
            // reported.
            if (levelProperty != null && properties.ContainsKey(levelProperty))
                result.LevelProperty = properties[levelProperty];
            return result;
        }
        #endregion

        /// <summary>
        /// Whether entities of this type are entities of the given type. The dictionary holds no
        /// type hierarchy, so a type is only itself.
        /// </summary>
        public bool IsA(BOEntityDef def)
        {
            return this.Equals(def);
        }

        #region IEquatable<BOEntityDef> Members

        public bool Equals(BOEntityDef other)
        {
            if( other == null ) return false;
            // Entities compare by Name alone, with the default ordinal, case-sensitive string
            // comparison; GetHashCode uses Name too so both stay consistent.
            return Name.Equals(other.Name);
        }
        #endregion

        #region Object overrides      
        public override bool Equals(object obj)
        {
            return this.Equals(obj as BOEntityDef);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Operator overloads
        public static bool operator ==(BOEntityDef a, BOEntityDef b)
        {
            // Casting to object avoids calling this operator again on the null check.
            if( a as object == null )
                return (b as object) == null;
            return a.Equals(b);
        }

        public static bool operator !=(BOEntityDef a, BOEntityDef b)
        {
            return !(a == b);
        } 
        #endregion
    }
    #endregion
}
