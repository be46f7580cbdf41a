/*
 * Stores named string options as a dictionary that turns itself into, and back from, one XML
 * element. DictionaryXmlHelper writes its entries as child elements and a separate attribute
 * dictionary as attributes of an element whose name comes from its constructor. ToString and
 * FromString move that XML through a string, and FromString clears both collections before
 * reading. CaseManagementPrintOptions uses this with the root name "cmpo": it keeps its name and
 * selected flag as attributes and its options as entries keyed by short codes. It also numbers
 * each instance from a static counter.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    public class DictionaryXmlHelper : Dictionary<string, string>, IXmlSerializable
    {
        private string _startElemName;
        /// <summary>
        /// Written as attributes on the root element, kept apart from the child-element entries
        /// held by the dictionary itself.
        /// </summary>
        protected Dictionary<string, string> attributes = new Dictionary<string, string>();

        public DictionaryXmlHelper(string startElem)
        {
            _startElemName = startElem;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the reader is not on a start element with the expected name, nothing is read and
            // the reader is left where it was.
            if (reader.IsStartElement(_startElemName))
            {
                if (reader.HasAttributes)
                {
                    // Replaces the whole attribute set, so attributes from an earlier read are
                    // dropped.
                    attributes = new Dictionary<string, string>();

                    for (int i1 = 0; i1 < reader.AttributeCount; i1++)
                    {
                        reader.MoveToAttribute(i1);

                        string name = reader.Name;

                        string value = reader.Value.ToString(CultureInfo.InvariantCulture);

                        attributes[name] = value;
                    }

                    //move back
                    reader.MoveToElement();
                }

                reader.ReadStartElement(_startElemName);

                // Each child element becomes an entry keyed by its element name, with its text
                // content as the value, and a repeated name overwrites the earlier value. The loop
                // stops when the reader reaches a node named like the root, which is its closing
                // tag.
                while (reader.Name != _startElemName)
                {
                    string name = reader.Name;

                    using (new XmlReaderWrapper(reader))
                    {
                        string text = reader.ReadContentAsString().ToString(CultureInfo.InvariantCulture);
                        this[name] = text;
                    }
                }

                // Consumes the root's closing tag so the reader ends up past this element.
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            using (new XmlWriterWrapper(writer, _startElemName))
            {
                //serialize attributes
                if (attributes != null && attributes.Count > 0)
                {
                    // Attributes have to be written before any child element, because XmlWriter
                    // cannot add an attribute once element content has started.
                    foreach (var a in attributes)
                    {
                        writer.WriteAttributeString(a.Key, a.Value);
                    }
                }

                //standard elements
                foreach (var entry in this)
                {
                    // Keys become element names, so each key must be a valid XML name.
                    writer.WriteElementString(entry.Key, entry.Value);
                }
            }
        }

        public override string ToString()
        {
            var buffer = new StringBuilder();

            // Fragment conformance with the declaration omitted gives only the element markup,
            // which FromString can read back.
            var settings = new XmlWriterSettings()
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                NewLineOnAttributes = false,
                OmitXmlDeclaration = true,
                Indent = false,
            };

            using (XmlWriter xw = XmlWriter.Create(buffer, settings))
            {
                WriteXml(xw);
            }

            return buffer.ToString().ToString(CultureInfo.InvariantCulture);
        }

        public void FromString(string data)
        {
            // Both collections are cleared first, so keys that are missing from the new data do
            // not remain.
            this.Clear();
            attributes.Clear();

            using (var ss = new StringReader(data.ToString(CultureInfo.InvariantCulture)))
            {
                using (var x = XmlReader.Create(ss))
                {
                    this.ReadXml(x);
                }
            }

        }
    }

    public class CaseManagementPrintOptions : DictionaryXmlHelper
    {
        public const string ROOT_NODE = "cmpo";
        public const string ATTR_OPTION_NAME = "name";
        public const string ATTR_OPTION_SELECTED = "selected";

        public const string ENABLE_CASE_DESCRIPTION = "desc";
        public const string ENABLE_CASE_HISTORY = "hist";
        public const string ENABLE_ALL_STATUS_CHANGES = "allstatus";
        public const string ENABLE_ALL_COMMENTS = "comm";
        public const string ENABLE_ALL_LINKS = "links";
        public const string ENABLE_ALL_DESCRIPTION_CHANGES = "descchange";
        public const string ENABLE_EXTRA_OPTIONS = "extra";

        /// <summary>
        /// Shared by all instances and increased on every construction, so within one process Ids
        /// run 0, 1, 2 in creation order.
        /// </summary>
        private static int id_generator;

        public CaseManagementPrintOptions()
            : base(ROOT_NODE)
        {
            Id = id_generator++;
        }

        public CaseManagementPrintOptions(string name)
            : base(ROOT_NODE)
        {
            attributes[ATTR_OPTION_NAME] = name;
            Id = id_generator++;
        }

        public string Name
        {
            get
            {
                string name = null;

                // Returns null when no name attribute has been set or read.
                if (!attributes.TryGetValue(ATTR_OPTION_NAME, out name))
                {
                    return null;
                }

                return name.ToString(CultureInfo.InvariantCulture);
            }

            set
            {
                attributes[ATTR_OPTION_NAME] = value;
            }
        }


        public bool Selected
        {
            get
            {
                string name = null;

                // Returns false when the attribute is missing. Convert.ToBoolean accepts "True" or
                // "False" in any letter case and throws FormatException on any other text.
                if (!attributes.TryGetValue(ATTR_OPTION_SELECTED, out name))
                {
                    return false;
                }

                return Convert.ToBoolean(name);
            }

            set
            {
                // bool.ToString stores "True" or "False", which the getter can parse again.
                attributes[ATTR_OPTION_SELECTED] = value.ToString();
            }
        }

        /// <summary>
        /// Set only by the constructors and not written by WriteXml, so a deserialized copy gets a
        /// fresh counter value and not the one it was saved with.
        /// </summary>
        public int Id { get; set; }
    }
}
