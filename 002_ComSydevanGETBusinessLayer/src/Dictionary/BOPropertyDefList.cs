using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <summary>
    /// List of property descriptions. 
    /// </summary>
    [System.Serializable]
    public sealed class BOPropertyDefList : Dictionary<string, BOPropertyDef>
    {
        public BOPropertyDefList() : base() { }

        private BOPropertyDefList(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        #region Methods
        /// <summary>
        /// Answers if there is a property defined with the name <paramref name="name"/> in this List.
        /// </summary>
        /// <param name="name">The name (key) of the property</param>
        /// <returns><c>true</c> if the there is a property definition for the specified 
        /// <paramref name="name"/>, <c>false</c> otherwise.</returns>
        public bool HasProperty(string name)
        {
            return this.ContainsKey(name);
        }

        /// <summary>
        /// Answers if there is a property defined with the name of the definition <paramref name="pdef"/> in this List.
        /// </summary>
        /// <param name="pdef">The definition whose name is used as key</param>
        /// <returns> <c>true</c> if the there is a property definition for the name of the specified 
        /// <paramref name="pdef"/>, <c>false</c> otherwise.</returns>
        public bool HasProperty(BOPropertyDef pdef)
        {
            return this.HasProperty(pdef.Name);
        }

        /// <summary>
        /// Returns the property description that describes the main property of a given 
        /// case management alert.
        /// </summary>
        /// <returns>Main property describing an alert or <c>null</c> if none is defined.</returns>
        public BOPropertyDef AlertProperty
        {
            get
            {
                // Returns the first match in dictionary enumeration order, so with several alert
                // properties the one returned follows insertion order.
                return SeekFirstProperty(VisibilityEnum.CaseMgtAlertMain);
            }
        }

        /// <summary>
        /// Returns the property description that describes the revised main property of a given 
        /// case management alert.
        /// </summary>
        /// <returns>Revised main property describing an alert or <c>null</c> if none is defined.</returns>
        public BOPropertyDef RevisedAlertProperty
        {
            get
            {
                return SeekFirstProperty(VisibilityEnum.CaseMgtAlertRevised);
            }
        }

        /// <summary>
        /// Returns the first property with defined <paramref name="flags"/>.
        /// </summary>
        /// <param name="flags">Visibility flags </param>
        /// <returns>First property with defined <paramref name="flags"/> or <c>null</c>.</returns>
        private BOPropertyDef SeekFirstProperty(VisibilityEnum flags)
        {
            foreach (BOPropertyDef property in this.Values)
            {
                // Every bit in flags must be set on the property; extra bits on the property do
                // not prevent a match.
                if (
                    (byte)(property.Visibility & flags) ==
                    (byte)(flags))
                    return property;
            }
            return null;
        }

        public BOPropertyDef[] ToArray()
        {
            // Returns null rather than an empty array when the list is empty.
            if (this.Count == 0) return null;

            BOPropertyDef[] temp = new BOPropertyDef[this.Count];
            int i = 0;
            foreach (BOPropertyDef propdef in this.Values)
            {
                temp[i++] = propdef;
            }
            return temp;
        }

        public BOPropertyDefList GetPropertiesOfType(BOTypeDef def)
        {
            BOPropertyDefList propList = new BOPropertyDefList();
            foreach (BOPropertyDef propdef in this.Values)
            {
                // Compares type definitions by reference, so an equal but distinct BOTypeDef
                // instance does not match.
                if ((object)propdef.TypeDef == (object)def) propList.Add(propdef.Name, propdef);
            }
            // These filters return null instead of an empty list when nothing matches.
            return propList.Count == 0 ? null : propList;
        }
        public BOPropertyDefList GetPropertiesWithVisibility(VisibilityEnum visibility)
        {
            BOPropertyDefList propList = new BOPropertyDefList();
            foreach (BOPropertyDef propdef in this.Values)
            {
                // Requires all requested bits; passing no flags at all matches every property.
                if ((propdef.Visibility & visibility) == visibility) propList.Add(propdef.Name, propdef);
            }
            return propList.Count == 0 ? null : propList;
        }
        public BOPropertyDefList GetEnumerations()
        {
            BOPropertyDefList propList = new BOPropertyDefList();
            foreach (BOPropertyDef propdef in this.Values)
            {
                if (propdef.TypeDef.IsEnum) propList.Add(propdef.Name, propdef);
            }
            return propList.Count == 0 ? null : propList;
        }
        #endregion

        #region XML
        /// <summary>
        /// Reader must sit on &lt;Properties&gt;; duplicate property names throw from Add.
        /// </summary>
        internal static BOPropertyDefList FromXml(XmlReader reader, BOTypeDefList types)
        {
            if (!reader.IsStartElement("Properties")) throw new System.Xml.XmlException("Expecting <Properties> node");

            BOPropertyDefList list = new BOPropertyDefList();

            // Read before Read() moves off the start tag, since an empty element has no end tag.
            bool empty = reader.IsEmptyElement;
            reader.Read(); // go to sub node
            reader.MoveToContent();
            if (empty) return list;
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                BOPropertyDef prop = BOPropertyDef.FromXml(reader, types);
                list.Add(prop.Name, prop);
            }
            reader.ReadEndElement();
            reader.MoveToContent();
            return list;
        }
        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Properties");

            if (this.Count > 0) writer.WriteWhitespace("\r\n");

            foreach (BOPropertyDef prop in this.Values)
            {
                prop.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }

        #endregion
    }
}
