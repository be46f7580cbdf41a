/*
 * Builds a named tree of categories, each holding property definitions and child categories in
 * dictionaries keyed by name. Counting, listing and searching walk the tree recursively, and
 * Cleanup prunes branches that hold no properties anywhere below them. FromXml rebuilds the tree
 * from nested <KPICategory> elements whose properties attribute lists names, resolved against a
 * supplied BOPropertyDefList. WriteXml writes the same shape back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    public class BOKPICategory : IComparable
    {
        public const string NoCategory = "";

        #region Class members
        string _name;
        protected Dictionary<string, BOKPICategory> _subCats;
        protected Dictionary<string, BOPropertyDef> _props;
        #endregion

        #region XML members

        private const string xmlElmt = "KPICategory";
        private const string xmlAttrName = "name";
        private const string xmlAttrProperties = "properties";

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
        }
        public ICollection<string> SubCategoryNames
        {
            get { return _subCats.Keys; }
        }
        public ICollection<BOKPICategory> SubCategories
        {
            get { return _subCats.Values; }
        }
        public ICollection<string> PropertyNames
        {
            get { return _props.Keys; }
        }
        public ICollection<BOPropertyDef> Properties
        {
            get { return _props.Values; }
        }
        #endregion

        #region Constructor/destructor
        /// <summary>
        /// Properties are added before subcategories. A duplicate name in either collection makes
        /// Dictionary.Add throw, and a null collection fails on its Count.
        /// </summary>
        public BOKPICategory(string name, ICollection<BOKPICategory> cats, ICollection<BOPropertyDef> properties)
        {
            _name = name;
            _subCats = new Dictionary<string, BOKPICategory>(cats.Count);
            _props = new Dictionary<string, BOPropertyDef>(properties.Count);
            foreach (BOPropertyDef prop in properties)
            {
                AddProperty(prop);
            }
            foreach (BOKPICategory cat in cats)
            {
                AddSubCategory(cat);
            }
        }
        public BOKPICategory(string name, ICollection<BOPropertyDef> properties)
            : this(name, new BOKPICategory[] { }, properties)
        { }
        public BOKPICategory(string name, ICollection<BOKPICategory> cats)
            : this(name, cats, new BOPropertyDef[] { })
        { }
        /// <summary>
        /// FromXml uses this constructor to start an empty category and fill it as it reads.
        /// </summary>
        public BOKPICategory(string name)
        {
            _name = name;
            _props = new Dictionary<string, BOPropertyDef>();
            _subCats = new Dictionary<string, BOKPICategory>();
        }
        #endregion

        #region Methods
        public void AddSubCategory(BOKPICategory c)
        {
            // Keyed by the child's Name, so two children with the same name cannot coexist; the
            // second Add throws.
            _subCats.Add(c.Name, c);
        }
        public void AddProperty(BOPropertyDef p)
        {
            _props.Add(p.Name, p);
        }
        public BOPropertyDef GetProperty(string propName)
        {
            if (!_props.ContainsKey(propName)) return null;
            return _props[propName];
        }
        public BOKPICategory GetSubCategory(string catName)
        {
            if (!_subCats.ContainsKey(catName)) return null;
            return _subCats[catName];
        }
        /// <summary>
        /// Lazily yields this category's own properties first, then each subcategory's in turn,
        /// depth first. A property attached to several categories is yielded once per category.
        /// </summary>
        public IEnumerable<BOPropertyDef> GetAllProperties()
        {
            foreach (BOPropertyDef p in this.Properties)
            {
                yield return p;
            }
            foreach (BOKPICategory c in this.SubCategories)
            {
                foreach (BOPropertyDef p in c.GetAllProperties())
                {
                    yield return p;
                }
            }
        }
        public int PropertyCount
        {
            get { return _props.Count; }
        }
        /// <summary>
        /// Sums own counts down the tree; for example, 2 properties here, 3 in a child and 1 in a
        /// grandchild give 6.
        /// </summary>
        public int PropertyCountDeep
        {
            get
            {
                int count = this.PropertyCount;
                foreach (BOKPICategory c in _subCats.Values)
                {
                    count += c.PropertyCountDeep;
                }
                return count;
            }
        }
        public void Cleanup()
        {
            // Remove empty subcategories
            List<string> delcats = new List<string>();
            // Children are cleaned before their deep count is checked, so a child whose
            // descendants are all empty ends with a count of 0 and is removed too. Keys are
            // collected first because removing from the dictionary while enumerating it throws.
            // This category itself is never removed.
            foreach (string s in _subCats.Keys)
            {
                BOKPICategory cat = _subCats[s];
                cat.Cleanup();
                if (cat.PropertyCountDeep == 0) delcats.Add(s);
            }
            foreach (string s in delcats)
            {
                _subCats.Remove(s);
            }
        }
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region XML / JSON
        internal static BOKPICategory FromXml(XmlReader reader, BOPropertyDefList allProperties)
        {
            if (!reader.IsStartElement(xmlElmt)) throw new System.Xml.XmlException("Expecting <KPICategory ...> node");
            // Captured while still on the start tag, since after Read the reader sits on the next
            // node; a self-closing element has no end tag to consume.
            bool emptynode = reader.IsEmptyElement;

            String catName = reader.GetAttribute(xmlAttrName);
            BOKPICategory cat = new BOKPICategory(catName);

            String properties = reader.GetAttribute(xmlAttrProperties);
            if (properties != null)
            {
                // Split on commas without trimming, and unknown names are skipped silently. So
                // properties="a, b" looks up " b" and attaches only a if " b" is not defined.
                string[] props = properties.Split(',');
                foreach (string prop in props)
                {
                    if (allProperties.ContainsKey(prop)) cat.AddProperty(allProperties[prop]);
                }
            }

            reader.Read(); // go to sub node
            reader.MoveToContent();
            if (emptynode) return cat;
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Each recursive call consumes one whole child element, including its end tag, and
                // moves to the next content node, which keeps this loop advancing.
                cat.AddSubCategory(BOKPICategory.FromXml(reader, allProperties));
            }
            reader.ReadEndElement();
            reader.MoveToContent();
            return cat;
        }
        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(xmlElmt);
            writer.WriteAttributeString(xmlAttrName, this.Name);
            if (this.Properties.Count > 0)
            {
                // Names are joined with commas, so a name containing a comma would be split into
                // separate names when read back.
                string[] propNames = new List<string>(this.PropertyNames).ToArray();
                writer.WriteAttributeString(xmlAttrProperties, string.Join(",", propNames));
            }
            if (this.SubCategories.Count > 0) writer.WriteWhitespace("\r\n");
            foreach (BOKPICategory cat in this.SubCategories)
            {
                cat.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }
        #endregion

        #region IComparable Members
        public int CompareTo(object obj)
        {
            if (obj == null) return -1;
            if (!(obj is BOKPICategory)) return -1;
            // Null or non-category arguments return -1; otherwise ordering follows
            // String.CompareTo on the names, which is culture-sensitive.
            return this.Name.CompareTo((obj as BOKPICategory).Name);
        }
        #endregion

        /// <summary>
        /// Searches the category deeply (going through the subcategories as well) for a category with a given name.
        /// Note that the search is not optimized, designed for occasional use.
        /// </summary>
        /// <param name="catName"> Category name to search for. </param>
        /// <param name="caseSensitive">Perform a case-sensitive search. Default: true</param>
        /// <returns> Category or null if no category with such name found. </returns>
        public BOKPICategory FindCategory(string catName, bool caseSensitive = true)
        {
            // Only descendants are compared, never this category's own name. Each child is checked
            // before its subtree is searched, and that subtree before later siblings.
            foreach (var subcatname in _subCats.Keys)
            {
                if (string.Equals(subcatname, catName, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) )
                {
                    return _subCats[subcatname];
                }

                var found = _subCats[subcatname].FindCategory(catName, caseSensitive);
                if (found != null) return found;
            }
            return null;
        }
    }
}
