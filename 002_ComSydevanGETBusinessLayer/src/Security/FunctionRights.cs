/*
 * Holds a per-function allow/deny map keyed by an enum type and round-trips it through XML. Rights
 * are set one at a time with SetRight and read through the indexers, where a function with no
 * entry yields a caller-chosen default (false for the one-argument indexer). WriteXml emits an
 * FnRights element with a count attribute and one Entry child per right, the key as the enum
 * member name and the value as text. ReadXml expects that same shape and adds the entries to the
 * map already held.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    public class FunctionRights<FuncEnum> : ICloneable, IXmlSerializable where FuncEnum : struct
    {
        /// <summary>
        /// Only functions that were explicitly set have a key; a missing key is what lets the
        /// indexers fall back to a default.
        /// </summary>
        private Dictionary<FuncEnum, bool> list;

        public FunctionRights()
        {
            list = new Dictionary<FuncEnum, bool>();
        }

        public bool ContainsRight(FuncEnum f)
        { return list.ContainsKey(f); }

        public bool this[FuncEnum function, bool dflt]
        {
            get
            {
                if (!list.ContainsKey(function))
                { return dflt; }
                else
                { return list[function]; }
            }
        }

        public bool this[FuncEnum function]
        {
            get { return this[function, false]; }
        }

        /// <summary>
        /// Adds or overwrites, so setting the same function twice keeps the last value.
        /// </summary>
        public void SetRight(FuncEnum fn, bool allow)
        {
            if (list.ContainsKey(fn))
            { list[fn] = allow; }
            else
            { list.Add(fn, allow); }
        }

        #region ICloneable

        public object Clone()
        {
            FunctionRights<FuncEnum> clone = new FunctionRights<FuncEnum>();

            // Entries are copied through SetRight into a new dictionary, so changing the clone's
            // rights leaves this instance unchanged.
            foreach (FuncEnum f in list.Keys)
            { clone.SetRight(f, list[f]); }

            return clone;
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (!reader.IsStartElement("FnRights"))
            { throw new ArgumentException(); }

            // The count attribute drives the loop below; if the attribute is missing, int.Parse
            // throws.
            int count = int.Parse(reader.GetAttribute("count"));
            // Captured before ReadStartElement moves past the start tag; an empty FnRights element
            // has no end tag to consume.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement("FnRights");

            if (count > 0)
            {
                string fnKey;
                FuncEnum fn;
                bool value;
                for (int i = 0; i < count; i++)
                {
                    fnKey = reader.GetAttribute("key");
                    // Matches the enum member name that WriteXml writes; an unknown name makes
                    // Enum.Parse throw.
                    fn = (FuncEnum)Enum.Parse(typeof(FuncEnum), fnKey);
                    reader.ReadStartElement("Entry");
                    value = bool.Parse(reader.ReadString());
                    reader.ReadEndElement();
                    // Dictionary.Add throws on a key already present, including keys set before
                    // ReadXml was called.
                    list.Add(fn, value);
                }
            }
            if (!isEmpty)
            { reader.ReadEndElement(); }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("FnRights");
            writer.WriteAttributeString("count", list.Count.ToString());

            foreach (FuncEnum fn in list.Keys)
            {
                writer.WriteStartElement("Entry");
                writer.WriteAttributeString("key", fn.ToString());
                writer.WriteString(list[fn].ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
