/*
 * Maps enumeration names to BOEnumDefData entries and keeps a separate ordered list of keys
 * flagged as the short list. Add, Remove and Clear update that list together with the dictionary.
 * KeyForValue searches the other way, from integer value to name. WriteXml emits one <Enum>
 * element per entry and FromXml reads a run of them back, restoring value, weight and short-list
 * flag but not the image library name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    public class BOEnumDef : Dictionary<string, BOEnumDefData>
    {
        /// <summary>
        /// Sentinel meaning no weight; it is the same value BOEnumDefData.HasWeight checks against,
        /// so entries added with it report no weight.
        /// </summary>
        public const double NoWeight = double.MinValue;
        private string imglib;
        private List<string> shortlist;

        public BOEnumDef()
        {
            this.shortlist = new List<string>();
        }

        public BOEnumDef(int capacity, string imglib = null)
            : base(capacity)
        {
            this.shortlist = new List<string>(capacity);
            this.imglib = imglib;
        }

        #region Properties

        public string ImageLibName
        {
            get { return this.imglib; }
        }

        public IEnumerable<string> ShortList
        {
            get { return this.shortlist; }
        }

        public bool HasShortList
        {
            get { return this.shortlist.Count > 0; }
        }

        #endregion

        #region Methods

        public void Add(string key, int value, bool shortlist, double weight = NoWeight)
        {
            // The entry goes into the dictionary first, so a duplicate or null key throws before
            // the key reaches the short list. A weight outside 0 to 1 is rejected by the
            // BOEnumDefData constructor the same way.
            this.Add(key, value, weight);
            if (shortlist) this.shortlist.Add(key);
        }

        private new void Add(string key, int value, double weight = NoWeight)
        {
            base.Add(key, new BOEnumDefData(value, weight));
        }

        public new bool Remove(string key)
        {
            if (this.shortlist.Contains(key)) this.shortlist.Remove(key);
            return base.Remove(key);
        }

        public new void Clear()
        {
            base.Clear();
            this.shortlist.Clear();
        }

        public bool IsInShortList(string key)
        {
            if (this.shortlist.Count == 0) return false;
            return this.shortlist.Contains(key);
        }

        #endregion

        /// <summary>
        /// Gets the first key for a given value or <value>null</value> if no key exists for the value. 
        /// Note that enumeration definitions could have duplicate values, and only the first key for a particular
        /// value defined is returned.
        /// </summary>
        /// <param name="value">Value whose key must be returned </param>
        /// <returns>First key for the specified <paramref name="value"/>, otherwise <value>null</value> </returns>
        public string KeyForValue(int value)
        {
            // BOEnumDefData.Equals compares only the integer value, so this probe matches an entry
            // whatever its weight. For example, entries A=2 and B=2 with different weights both
            // match, and the scan below returns whichever comes first in the dictionary's
            // enumeration order.
            BOEnumDefData edd = new BOEnumDefData(value, NoWeight);
            if (this.ContainsValue(edd))
            {
                string key = null;
                foreach (var k in this.Keys)
                {
                    if (this[k].Equals(edd))
                    {
                        key = k;
                        break;
                    }
                }

                return key;
            }
            return null;
        }

        #region XML and JSON support

        internal void WriteXml(XmlWriter writer)
        {

            foreach (KeyValuePair<string, BOEnumDefData> vp in this)
            {
                writer.WriteStartElement("Enum");
                writer.WriteAttributeString("name", vp.Key);
                writer.WriteAttributeString("value", vp.Value.Value.ToString());
                if (vp.Value.HasWeight)
                {
                    writer.WriteAttributeString("weight", vp.Value.Weight.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

                // Written for every entry as True or False, which FromXml parses back with
                // bool.Parse.
                writer.WriteAttributeString("short", this.shortlist.Contains(vp.Key).ToString());

                writer.WriteEndElement();
            }
        }

        internal static BOEnumDef FromXml(XmlReader reader)
        {
            BOEnumDef def = new BOEnumDef();

            // Reads consecutive <Enum> siblings and stops at the first other node, leaving the
            // reader there for the caller. A missing value attribute makes int.Parse throw, and a
            // missing name makes the dictionary Add throw.
            while (reader.IsStartElement("Enum"))
            {
                bool shortList;
                string shortS;
                if ((shortS = reader.GetAttribute("short")) != null) shortList = bool.Parse(shortS);
                else shortList = false;

                double weight = NoWeight;
                if (!string.IsNullOrEmpty(reader.GetAttribute("weight")))
                {
                    weight = double.Parse(reader.GetAttribute("weight"), CultureInfo.InvariantCulture);
                }
                def.Add(reader.GetAttribute("name"), int.Parse(reader.GetAttribute("value")), shortList, weight);
                reader.Skip(); // skip to next enum entry
                reader.MoveToContent();
            }

            return def;
        }
        #endregion
    }
}
