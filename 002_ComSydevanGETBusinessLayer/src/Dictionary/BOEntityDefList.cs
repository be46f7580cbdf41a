/*
 * Holds entity definitions keyed by name and moves them to and from an <Entities> XML element.
 * Each child is written and read by BOEntityDef's own XML methods, and FromXml passes the type
 * list along so each entity can resolve its types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    [System.Serializable]
    public sealed class BOEntityDefList : Dictionary<string, BOEntityDef>
    {
        public BOEntityDefList() : base() { }
        /// <summary>
        /// Deserialization constructor needed by the Serializable attribute so the base Dictionary
        /// can restore its entries.
        /// </summary>
        private BOEntityDefList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #region XML-related

        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Entities");
            writer.WriteWhitespace("\r\n");
            foreach (BOEntityDef ent in this.Values)
            {
                ent.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }

        internal static BOEntityDefList FromXml(XmlReader reader, BOTypeDefList types)
        {
            if (!reader.IsStartElement("Entities")) throw new System.Xml.XmlException("Expecting <Entities> node");

            BOEntityDefList list = new BOEntityDefList();

            // Must be read while still on the start tag: a self-closing <Entities/> has no end
            // tag, so returning early keeps ReadEndElement from being called on it.
            bool empty = reader.IsEmptyElement;
            reader.Read(); // go to sub node
            reader.MoveToContent();
            if (empty) return list;
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                BOEntityDef entity = BOEntityDef.FromXml(reader, types);
                // Keyed by entity name, so a second entity with the same name makes Add throw.
                list.Add(entity.Name, entity);
            }
            reader.ReadEndElement();
            reader.MoveToContent();
            return list;
        }

        #endregion
    }
}
