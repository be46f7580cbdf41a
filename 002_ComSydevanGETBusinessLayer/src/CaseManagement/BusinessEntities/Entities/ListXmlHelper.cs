/*
 * Provides a List<T> that serializes itself as one wrapper element, named at construction, holding
 * each item's own XML in list order. Two disposable helpers bracket that wrapper. XmlWriterWrapper
 * writes the start tag when created and the end tag when disposed, and XmlReaderWrapper consumes
 * the start and end tags the same way, so a using block around the item loop keeps tags balanced.
 * ToString and FromString run the same WriteXml and ReadXml through in-memory text.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    public class ListXmlHelper<T>
        : List<T>, IXmlSerializable
        where T : IXmlSerializable, new()
    {
        #region Private Members

         /// <summary>
         /// Name of the wrapper element. ReadXml also uses it to spot the closing tag that ends the
         /// item loop.
         /// </summary>
         private string _startElemName;

        #endregion

        #region Constructors

         public ListXmlHelper(string name)
        {
            _startElemName = name;
        }

         public ListXmlHelper(string name, IEnumerable<T> t)
            : base(t)
        {
            _startElemName = name;
        }

        #endregion

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// Each T.ReadXml must advance the reader past its own item, or the loop never reaches the
        /// wrapper's end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // A self-closing wrapper holds no items, so the reader is only moved past it and the
            // list keeps whatever it already held.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            using (new XmlReaderWrapper(reader))
            {
                // Loops until the current node carries the wrapper's name, which is normally its
                // end tag. An item element with that same name would also stop the loop.
                while (reader.Name != _startElemName)
                {
                    // For a reference type default(T) is null, so a fresh instance is built. For a
                    // value type, default(T) itself is used as the starting value.
                    T t = (default(T) == null) ? new T() : default(T);
                    t.ReadXml(reader);
                    Add(t);
                }
            }
        }
        #endregion


        public void WriteXml(XmlWriter writer)
        {
            using (new XmlWriterWrapper(writer, _startElemName))
            {
                foreach (IXmlSerializable t in this)
                {
                    t.WriteXml(writer);
                }
            }
        }



        #region System.Object

         /// <summary>
         /// Returns the same XML that WriteXml emits, wrapper element included, as a string.
         /// </summary>
         public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.NewLineOnAttributes = false;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = false;
            using (XmlWriter writer = XmlWriter.Create(builder))
            {
                WriteXml(writer);
            }
            return builder.ToString().ToString(CultureInfo.InvariantCulture);
        }



        /// <summary>
        /// Clear comes first because ReadXml appends to the current items. A null argument throws
        /// NullReferenceException after the list has already been cleared.
        /// </summary>
        public void FromString(string data)
        {
            this.Clear();
            using (StringReader strReader = new StringReader(data.ToString(CultureInfo.InvariantCulture)))
            {
                using (XmlReader reader = XmlReader.Create(strReader))
                {
                    ReadXml(reader);
                }
            }
        }

        #endregion
    }


     public class XmlWriterWrapper : IDisposable
    {
        #region Private Members

         private string _name;
        private XmlWriter _r;

        #endregion

        #region Constructors

         /// <summary>
         /// Opens the element immediately, so the wrapper must be created exactly where the element
         /// belongs and disposed only after its content has been written.
         /// </summary>
         public XmlWriterWrapper(XmlWriter r, string name)
        {
            _r = r;
            _name = name.ToString(CultureInfo.InvariantCulture);
            _r.WriteStartElement(name.ToString(CultureInfo.InvariantCulture));
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _r.WriteEndElement();
        }

        #endregion
    }

     public class XmlReaderWrapper : IDisposable
    {
        #region Private Members

        private XmlReader _r;

        #endregion

        #region Constructors

        /// <summary>
        /// Consumes the current start tag. ReadStartElement throws if the reader is not on an
        /// element.
        /// </summary>
        public XmlReaderWrapper(XmlReader r)
        {
            _r = r;
            _r.ReadStartElement();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Expects the reader to be on the matching end tag, so everything inside the element must
        /// have been read by then.
        /// </summary>
        public void Dispose()
        {
            _r.ReadEndElement();
        }

        #endregion
    }

}
