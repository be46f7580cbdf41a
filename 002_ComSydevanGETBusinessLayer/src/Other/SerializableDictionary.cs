/*
 * Serializes a generic dictionary by handing each key and each value to an XmlSerializer built for
 * its type, each inside its own wrapper element. ReadXml adds entries to those already present
 * without clearing them, and a key that appears twice keeps the last value read.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Other
{
    /// <summary>
    /// A dictionary that can be written to and read from XML. The owner writes the enclosing
    /// element; WriteXml writes one &lt;item&gt; with a &lt;key&gt; and a &lt;value&gt; per entry.
    /// ReadXml starts on the enclosing element and leaves the reader after its end tag.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private const string xmlElmtItem = "item";
        private const string xmlElmtKey = "key";
        private const string xmlElmtValue = "value";

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Serializers are built on every call, one each for TKey and TValue, so both types
            // must be ones XmlSerializer can handle.
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Taken before Read moves off the element; an empty enclosing element has no end tag,
            // so the method returns right after stepping over it.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            reader.MoveToContent();
            if (isEmpty)
                return;

            // Loops while the next content is an item element; anything else ends the loop and
            // must be the enclosing end tag.
            while (reader.IsStartElement(xmlElmtItem))
            {
                reader.ReadStartElement(xmlElmtItem);
                reader.ReadStartElement(xmlElmtKey);
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement(xmlElmtValue);
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // Skips whitespace so the next IsStartElement check sees the following item or the
                // enclosing end tag.
                reader.MoveToContent();
                this[key] = value;
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // Mapping the empty prefix to the empty namespace keeps the serializers from adding
            // xsi and xsd namespace declarations to every key and value.
            XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add(string.Empty, string.Empty);

            // Entries come out in the dictionary's enumeration order; ReadXml does not depend on
            // that order.
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement(xmlElmtItem);
                writer.WriteStartElement(xmlElmtKey);
                keySerializer.Serialize(writer, pair.Key, noNamespaces);
                writer.WriteEndElement();
                writer.WriteStartElement(xmlElmtValue);
                valueSerializer.Serialize(writer, pair.Value, noNamespaces);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
