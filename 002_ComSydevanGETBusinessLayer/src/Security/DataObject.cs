/*
 * Identifies the target of a data right and compares, hashes, clones and serializes that target.
 * Definitions are matched by name, while properties are matched by reference. ReadXml resolves
 * both names back to shared objects through BODictionary and the definition's property table.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    /// <summary>
    /// What a data right applies to: a business object definition, or one property of it.
    /// Two instances are equal when they name the same definition and property.
    /// </summary>
    public class DataObject : ICloneable, IXmlSerializable, IEquatable<DataObject>
    {
        private const string xmlElmt = "DataObject";
        private const string xmlAttrDef = "def";
        private const string xmlAttrProp = "prop";

        /// <summary>
        /// Both may be null through the constructors; WriteXml needs def to be set.
        /// </summary>
        private BODef def;
        private BOPropertyDef prop;

        public DataObject() { }

        public DataObject(BODef def, BOPropertyDef prop)
        {
            this.def = def;
            this.prop = prop;
        }

        public BODef Definition { get { return def; } }

        /// <summary>
        /// Null when the right applies to the whole object.
        /// </summary>
        public BOPropertyDef Property { get { return prop; } }

        public object Clone()
        {
            // A shallow copy: the clone shares the same definition and property objects.
            return new DataObject(def, prop);
        }

        public bool Equals(DataObject other)
        {
            // Definitions that are different instances with the same name count as equal, but the
            // property must be the same instance or both must be null.
            return other != null && Name(def) == Name(other.def) && prop == other.prop;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataObject);
        }

        public override int GetHashCode()
        {
            // Matches Equals, since equal objects have the same name and the same property and so
            // the same hash; a null definition hashes like an empty name.
            return (Name(def) ?? string.Empty).GetHashCode() ^ (prop == null ? 0 : prop.GetHashCode());
        }

        private static string Name(BODef d)
        {
            return d == null ? null : d.Name;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Attributes are read from the element the reader is on after MoveToContent.
            string defName = reader.GetAttribute(xmlAttrDef);
            string propName = reader.GetAttribute(xmlAttrProp);
            def = BODictionary.GetBODef(defName);
            if (def == null)
                throw new XmlException(string.Format("Object cannot be found: {0}", defName));
            // Without a prop attribute the right covers the whole object; a named property that is
            // not in the definition's Properties stops the read with an XmlException.
            prop = null;
            if (propName != null && !def.Properties.TryGetValue(propName, out prop))
                throw new XmlException(string.Format("Property {0} cannot be found in object {1}", propName, defName));
            // Moves past the element and anything inside it.
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(xmlElmt);
            // Throws NullReferenceException when def is null.
            writer.WriteAttributeString(xmlAttrDef, def.Name);
            if (prop != null)
                writer.WriteAttributeString(xmlAttrProp, prop.Name);
            writer.WriteEndElement();
        }

        #endregion
    }
}
