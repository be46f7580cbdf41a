/*
 * Keeps one version entry per data set name and converts the whole set to and from a DataVersion
 * XML element. Add replaces any entry with the same name, and the indexer answers null for unknown
 * names. WriteXml and FromXml share the element and attribute names, so a written set reads back
 * the same, except that dates are cut to whole seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <summary>
    /// Versions of the data sets the server holds (for example "Orbis"), each with its release date.
    /// </summary>
    public sealed class BODataVersion
    {
        internal const string XmlElement = "DataVersion";
        private const string xmlElmtItem = "Element";
        private const string xmlAttrName = "name";
        private const string xmlAttrVersion = "version";
        private const string xmlAttrDate = "date";

        /// <summary>
        /// Version of one data set.
        /// </summary>
        public sealed class ElementInfo
        {
            public ElementInfo(string name, string version, DateTime date)
            {
                Name = name;
                Version = version;
                Date = date;
            }

            public string Name { get; private set; }
            public string Version { get; private set; }
            public DateTime Date { get; private set; }
        }

        /// <summary>
        /// Keyed by name; a null name makes the dictionary throw in both Add and the indexer.
        /// </summary>
        private readonly Dictionary<string, ElementInfo> _elements = new Dictionary<string, ElementInfo>();

        /// <summary>
        /// The version of the named data set, or null when the server has none.
        /// </summary>
        public ElementInfo this[string name]
        {
            get
            {
                ElementInfo info;
                return _elements.TryGetValue(name, out info) ? info : null;
            }
        }

        public IEnumerable<string> Names
        {
            get { return _elements.Keys; }
        }

        public void Add(string name, string version, DateTime date)
        {
            // Assigning through the indexer means a repeated name overwrites the earlier entry
            // instead of throwing.
            _elements[name] = new ElementInfo(name, version, date);
        }

        #region Xml methods

        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElement);
            foreach (ElementInfo info in _elements.Values)
            {
                writer.WriteStartElement(xmlElmtItem);
                writer.WriteAttributeString(xmlAttrName, info.Name);
                writer.WriteAttributeString(xmlAttrVersion, info.Version);
                // The s format writes the date as yyyy-MM-ddTHH:mm:ss, with no fractions and no
                // time zone, which DateTime.Parse reads back with the invariant culture.
                writer.WriteAttributeString(xmlAttrDate, info.Date.ToString("s", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on the DataVersion start tag and leaves it on the content that
        /// follows the element.
        /// </summary>
        internal static BODataVersion FromXml(XmlReader reader)
        {
            BODataVersion result = new BODataVersion();
            // Checked before Read, because afterwards the reader is no longer on the element; an
            // empty element has no end tag to consume.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            reader.MoveToContent();
            if (isEmpty)
                return result;

            while (reader.IsStartElement(xmlElmtItem))
            {
                // A missing date attribute gives DateTime.MinValue; a missing version is stored as
                // null.
                string date = reader.GetAttribute(xmlAttrDate);
                result.Add(reader.GetAttribute(xmlAttrName), reader.GetAttribute(xmlAttrVersion),
                    date == null ? DateTime.MinValue : DateTime.Parse(date, CultureInfo.InvariantCulture));
                // Skip moves past the whole Element, including any children, to the next sibling.
                reader.Skip();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
            reader.MoveToContent();
            return result;
        }

        #endregion
    }
}
