/*
 * Wraps a string array so it can be written to and read from XML through IXmlSerializable.
 * WriteXml writes a count attribute and then one short-named element per entry. ReadXml reads the
 * count first, then fills a new array from child elements, taking whichever of the two element
 * names the first child uses. A null array reads as length 0 and is written with count 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;

    public sealed class StringArrayContainer : IXmlSerializable, IArrayContainer<string>
    {
        /// <summary>
        /// ReadXml accepts this long name or the short one, but WriteXml always writes the short
        /// one.
        /// </summary>
        public const string _XML_STRINGELMT = "String";
        public const string _XML_STRINGELMT_SHORT = "St";

        /// <summary>
        /// Null means no items; Length and ToString treat it as empty.
        /// </summary>
        private string[] array;

        public StringArrayContainer()
        {
            this.array = null;
        }

        public StringArrayContainer(string[] array)
        {
            this.array = array;
        }

        public StringArrayContainer(IEnumerable<string> items)
        {
            // Takes a snapshot of the sequence, so later changes to the source do not show here; a
            // null sequence throws from ToArray.
            this.array = items.ToArray();
        }

        public string[] Array { get { return this.array; } }

        public int Length { get { return this.array == null ? 0 : this.array.Length; } }

        public void ReadXml(XmlReader reader)
        {
            // The count attribute is required: int.Parse throws when it is missing or not a
            // number.
            int cnt = int.Parse(reader.GetAttribute("count"));
            if (cnt > 0)
            {
                this.array = new string[cnt];
                // Moves from the container element to its first child.
                reader.Read();
                // The first child's name decides the element name expected for every entry. Mixing
                // both names in one list makes ReadElementString throw.
                if (reader.Name == _XML_STRINGELMT)
                {
                    for (int i = 0; i < cnt; ++i)
                    {
                        string v = reader.ReadElementString(_XML_STRINGELMT);
                        this.array[i] = v;
                    }
                }
                else if (reader.Name == _XML_STRINGELMT_SHORT)
                {
                    for (int i = 0; i < cnt; ++i)
                    {
                        string v = reader.ReadElementString(_XML_STRINGELMT_SHORT);
                        this.array[i] = v;
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Length is used rather than the array, so a null array is written as count 0.
            writer.WriteAttributeString("count", this.Length.ToString());

            if (this.Array != null)
            {
                foreach (string contentValue in this.array)
                {
                    writer.WriteStartElement(_XML_STRINGELMT_SHORT);
                    // A null entry is written as an empty element, so it reads back as an empty
                    // string.
                    if (!string.IsNullOrEmpty(contentValue))
                    {
                        writer.WriteString(contentValue);
                    }
                    writer.WriteEndElement();
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public override string ToString()
        {
            // For example, one item gives "1 element", three give "3 elements", and a null array
            // gives "empty".
            return this.Array != null ? string.Format("{0} element{1}", this.Array.Length, this.Array.Length > 1 ? "s" : "") : "empty";
        }
    }
}
