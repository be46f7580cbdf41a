/*
 * Represents a filter over one business object type: a root condition tree, an ordered list of
 * sort criteria, an optional top-record limit, optional case status strings, and id, name and
 * must-save metadata. Matching checks the object's type and then hands the object to the root
 * condition node. The filter has three text forms: a "BOFilter{...}" string read by TryParse, XML
 * through WriteXml/ReadXml (wrapped by AsXml and FromXml), and a translated display string.
 * ReadXml accepts both the older single-sort attributes and a Sorts element, and WriteXml picks
 * one form by how many sorts exist.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.Exceptions;

#endregion

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
    [XmlRoot("Filter")]
    public class BOFilter : IXmlSerializable
    {

        #region Variables and Constructors

        /// <summary>
        /// Sentinel for "no top limit". ToString leaves out the Selection part when TopRecords
        /// equals it, and ReadXml falls back to -1 when the top attribute is missing or not a
        /// number.
        /// </summary>
        public const int NOTOPRECORDS = -1;

        /// <summary>
        /// B.O. Type that is associated this filter
        /// </summary>
        protected BODef _objtype;

        /// <summary>
        /// In theory, a filter could be modeled by just the root node.
        /// </summary>
        private BOFilterNode _cond;

        /// <summary>
        /// A list of sort criteria
        /// </summary>
        private List<BOFilterSortCriterion> sorts;
        private int topRecords = NOTOPRECORDS;

        /// <summary>
        /// Case status names as plain strings; null means none are set. ReadXml fills this from
        /// either a single caseStatus attribute or a semicolon-separated caseStatuses attribute.
        /// </summary>
        private string[] caseStatus;
        
        /// <summary>
        /// Only creates the sort list, so the type, condition and metadata stay unset until
        /// assigned, for example by ReadXml. XmlSerializer needs this parameterless constructor.
        /// </summary>
        public BOFilter()
        {
            sorts = new List<BOFilterSortCriterion>();
        }

        /// <summary>
        /// -1 means the filter has no id; WriteXml then omits the id attribute, and ReadXml
        /// restores -1 when the attribute is absent.
        /// </summary>
        private int filterId = -1;

        public BOFilter(BODef type, int filterId = -1, string filterName = null)
            : this()
        {
            // The filterId and filterName arguments are stored as FilterId and FilterName.
            _objtype = type;
            // With no condition IsEmpty is true and IsAtomic is false until RootCondition is
            // assigned.
            _cond = null;
            this.filterId = filterId;
            saveName = filterName;
        }

        public BOFilter(BODef type, BOFilterNode cond)
            : this()
        {
            // The id stays -1 and the name stays null on this path.
            _objtype = type;
            _cond = cond;
        }

        #endregion

        #region Property Accessors

        public string FilterName
        {
            get { return saveName; }
            set { saveName = value; }
        }

        public int FilterId
        {
            get { return filterId; }
            set { filterId = value; }
        }

        #region MustSave

        public bool MustSave
        {
            // Round-tripped through the "mustsave" XML attribute; nothing else in this class reads
            // it.
            get { return mustSave; }
            set { mustSave = value; }
        }

        /// <summary>
        /// ReadXml sets this to "" when the name attribute is missing, while the constructors may
        /// leave it null; WriteXml writes no name attribute in either case.
        /// </summary>
        private string saveName;
        private bool mustSave;
        #endregion

        /// <summary>
        /// Gets or sets type of filter
        /// </summary>
        public BODef BOType
        {
            get { return _objtype; }
            set { _objtype = value; }
        }

        /// <summary>
        /// Gets or sets BOType for files saved on prior versions
        /// </summary>
        public BODef BOTypeInternal
        {
            // Shares _objtype with BOType, so setting either property changes both.
            get { return _objtype; }
            set { _objtype = value; }
        }

        public string[] CaseStatuses
        {
            get { return caseStatus; }
            set { caseStatus = value; }
        }

        public string[] StringCaseStatuses
        {
            // A null status array yields an empty array instead of null; otherwise ConvertAll
            // returns a new array holding the same strings.
            get { return caseStatus == null ? new List<string>().ToArray() : Array.ConvertAll(caseStatus, x => x.ToString()); }
        }

        /// <summary>
        /// Return list of string representations of all case statuses
        /// </summary>
        public List<string> JSONCaseStatuses
        {
            // Always returns a list, empty when no statuses are set, so callers never get null.
            get { return (caseStatus != null && StringCaseStatuses.Length > 0) ? StringCaseStatuses.ToList<string>() : new List<string>(); }
        }

        /// <summary>
        /// Gets/sets property used for sorting query results
        /// </summary>
        [Obsolete("Use multi-criteria property")]
        public BOPropertyDef SortProperty
        {
            get
            {
                // The obsolete single-sort view reads only the first criterion; any later criteria
                // are ignored here.
                if (sorts.Count == 0)
                    return null;
                return sorts[0].SortProperty;
            }
            set
            {
                // Accepts the built-in ID, SrcID and DestID properties or any property listed in
                // BOType; anything else throws. BOType must be set for that lookup when the value
                // is not one of the built-ins.
                if (value != null && value != BOPropertyDef.ID && value != BOPropertyDef.SrcID && 
                    value != BOPropertyDef.DestID && !BOType.Properties.ContainsValue(value))
                        throw new ArgumentException("Property is not member of the BO type");
                // Assigning null leaves the existing sorts unchanged instead of clearing them.
                if (value == null)
                    return;
                if (sorts.Count == 0)
                {
                    // A first criterion created through this setter sorts ascending until
                    // SortDirection is set.
                    sorts.Add(new BOFilterSortCriterion(value, SortDirection.Ascending, null));
                    return;
                }
                // A new criterion replaces the one at index 0, keeping its direction and its
                // position ahead of any other criteria.
                var currentSort = sorts[0];
                sorts.RemoveAt(0);
                var newSort = new BOFilterSortCriterion(value, currentSort.SortDirection, null);
                sorts.Insert(0, newSort);
            }
        }

        /// <summary>
        /// gets/sets the sort direction used for sorting query results
        /// </summary>
        [Obsolete("Use multi-criteria property")]
        public SortDirection SortDirection
        {
            get
            {
                if (sorts.Count == 0)
                    return SortDirection.None;
                return sorts[0].SortDirection;
            }
            set
            {
                // None is ignored, so this setter cannot clear a sort.
                if (value == SortDirection.None)
                    return;
                if (sorts.Count == 0)
                {
                    // Adds a criterion with no property yet; a later SortProperty assignment fills
                    // it in while keeping this direction.
                    sorts.Add(new BOFilterSortCriterion(null, value, null));
                    return;
                }
                var currentSort = sorts[0];
                sorts.RemoveAt(0);
                // Replaces index 0 with a new criterion that keeps the current property.
                var newSort = new BOFilterSortCriterion(currentSort.SortProperty, value, null);
                sorts.Insert(0, newSort);
            }
        }

        /// <summary>
        /// Sort criteria accessor
        /// </summary>
        public IEnumerable<BOFilterSortCriterion> Sorts
        {
            // Returns the live list, so casting it back to a list lets callers change the filter's
            // sorts.
            get { return sorts; }
            // Copies the given sequence into a new list; later changes to the caller's collection
            // do not reach the filter, though the criterion objects themselves are shared.
            set { sorts = new List<BOFilterSortCriterion>(value); }
        }

        public BOFilterSortCriterion GetSort(int index)
        {
            // Out-of-range indexes return null instead of throwing; with two sorts, index 2 or -1
            // gives null.
            if (index < 0 || index > sorts.Count - 1)
                return null;
            return sorts[index];
        }

        /// <summary>
        /// Adds a sort criterion
        /// </summary>
        /// <param name="pdef">The BOPropertyDef over which it will be sorted</param>
        /// <param name="direction">The sort direction</param>
        public void AddSort(BOPropertyDef pdef, SortDirection direction)
        {
            sorts.Add(new BOFilterSortCriterion(pdef, direction, null));
        }

        /// <summary>
        /// Add sort criterion to current list of sort criteria
        /// </summary>
        /// <param name="crit"></param>
        public void AddSort(BOFilterSortCriterion crit)
        {
            sorts.Add(crit);
        }


        /// <summary>
        /// Number of sort criteria applied
        /// </summary>
        public int SortCount { get { return sorts.Count; } }

        /// <summary>
        /// Removes all sorts from current filter
        /// </summary>
        public void ClearSorts()
        {
            sorts.Clear();
        }

        /// <summary>
        /// Serves filtering top k items of the sorted order.
        /// </summary>
        public int TopRecords
        {
            get { return topRecords; }
            set { topRecords = value; }
        }

        /// <summary>
        /// Root of the filter node tree
        /// </summary>
        public BOFilterNode RootCondition
        {
            get { return _cond; }
            set { _cond = value; }
        }

        /// <summary>
        /// Returns true if the filter is atomic, false if it is a logical filter.
        /// (unless... the RootCondition is null)
        /// </summary>
        public bool IsAtomic
        {
            // False when the condition is null, which is why ToString writes " Operator " for an
            // empty filter.
            get { return _cond as BOAtomicFilterNode != null; }
        }

        /// <summary>
        /// Returns whether or not filter is totally empty or not.
        /// When part of the filter is empty
        /// </summary>
        public bool IsEmpty
        {
            get { return _cond == null; }
        }

        #endregion

        /// <summary>
        /// Returns true if the business object is matched by the filter
        /// </summary>
        /// <param name="obj">The business object to test</param>
        public virtual bool Match(BO obj)
        {
            // Objects of another type throw instead of returning false. RootCondition must be set,
            // because the match itself is delegated entirely to the root node.
            if (obj.Type != BOType)
                throw new BusinessLayerException("Business object type does not match");
            return RootCondition.Match(obj);
        }

        /// <summary>
        /// Removes BOs from a BOList that are not matched by this filter and
        /// returns the reduced BOList. If BOList is null or empty after
        /// removing mismatched lists, null is returned.
        /// </summary>
        /// <param name="bos">BOList to operate on</param>
        public BOList Match(BOList bos)
        {
            // Builds an empty list of the same concrete BOList class by its full name, which
            // requires that class to live in this assembly and to have a parameterless
            // constructor; Assembly.CreateInstance returns null when the type is not found there.
            var result = (BOList)System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(bos.GetType().FullName);
            foreach (var b in bos)
                if (Match(b))
                    result.Add(b);
            // An empty result gives null rather than an empty list, unlike the ICollection
            // overload below.
            if (result.Count == 0)
                return null;
            return result;
        }

        /// <summary>
        /// Removes BOs from a BO collection that are not matched by this filter
        /// and returns a BO List with all matched BOs
        /// </summary>
        public ICollection<BO> Match(ICollection<BO> bos)
        {
            // Starts with capacity for half the input and trims afterwards; with no matches it
            // returns an empty list, not null.
            var result = new List<BO>(bos.Count / 2);
            foreach (var b in bos)
                if (Match(b))
                    result.Add(b);
            result.TrimExcess();
            return result;
        }

        /// <summary>
        /// Tries to produce a filter from a serialized string representation
        /// </summary>
        /// <param name="filterString">The serialized string</param>
        /// <param name="filter">On return, will contain the filter</param>
        public static bool TryParse(string filterString, out BOFilter filter, int id = -1)
        {
            // Plain filters only; the protected overload also builds relation filters when asked.
            return TryParse(filterString, false, out filter, id);
        }

        /// <summary>
        /// Tries to produce a relation filter from a serialized string representation
        /// </summary>
        /// <param name="filterString">The serialized string</param>
        /// <param name="isRelation">If filter is a relation filter</param>
        /// <param name="filter">On return, will contain the filter</param>
        protected static bool TryParse(string filterString, bool isRelation, out BOFilter filter, int id = -1)
        {
            // idf
            if (!filterString.StartsWith("BOFilter{"))
            {
                filter = null;
                return false;
            }

            // Strips the 9-character "BOFilter{" prefix and the final character. For
            // "BOFilter{Type=T Atomic{a}}" the content is "Type=T Atomic{a}"; the final character
            // is not checked to be '}'.
            var content = filterString.Substring(9, filterString.Length - 10);

            if (!content.StartsWith("Type="))
            {
                filter = null;
                return false;
            }

            // Finds the type name between "Type=" and the next space. For "Type=T Atomic{a}" mark
            // is 5, the space is at 6, end is 5, and the substring of length 1 is "T". With no
            // space after the name, end becomes -2 and Substring throws
            // ArgumentOutOfRangeException.
            var mark = content.IndexOf('=') + 1;
            var end = content.IndexOf(' ', mark) - 1;

            var typestr = content.Substring(mark, 1 + end - mark);
            var type = BODictionary.GetBODef(typestr);
            if (type == null)
            {
                filter = null;
                return false;
            }

            BOFilter fil = null;
            if (isRelation)
            {
                if (!(type is BORelationDef))
                {
                    filter = null;
                    return false;
                }
                // With isRelation set, the type must be a relation definition, or parsing fails.
                fil = new BORelationFilter(type as BORelationDef, id);
            }
                
            else
            {
                fil = new BOFilter(type, id);
            }

            // Skips the type name and the space after it; with end 5 this gives Substring(7),
            // which is "Atomic{a}".
            content = content.Substring(end + 2);
            
            // selection has to come first, as Atomic will be followed by a space
            if (content.StartsWith("Selection={"))
            {
                // Takes the text between the first '{' and the next '}': "Selection={10 by P
                // Ascending} Atomic{a}" gives "10 by P Ascending".
                mark = content.IndexOf('{') + 1;
                end = content.IndexOf('}', mark) - 1;
                var sel = content.Substring(mark, 1 + end - mark);

                // selection part
                var pars = sel.Split(' ');
                // Exactly four space-separated tokens are accepted: the top count, "by", one
                // property and one direction. Only a single sort criterion can therefore be read
                // from this form.
                if (pars.Length != 4)
                {
                    filter = null;
                    return false;
                }

                if (pars[1] != "by")
                {
                    filter = null;
                    return false;
                }

                // A bad top count or sort direction makes TryParse return false.
                int top;
                if (!int.TryParse(pars[0], out top))
                {
                    filter = null;
                    return false;
                }
                fil.TopRecords = top;

                // sort
                for (var i = 2; i < pars.Length - 1; )
                {
                    // Reads property/direction pairs and advances i twice per pass. With four
                    // tokens the loop runs once: i starts at 2, which is less than 3, and ends at
                    // 4.
                    var pn = pars[i++];
                    var pdef = type.Properties[pn];
                    if (pdef == null)
                    {
                        filter = null;
                        return false;
                    }

                    SortDirection sort;
                    // Enum.TryParse here is case-sensitive, so the direction must match a
                    // SortDirection member name exactly, or be a number.
                    if (!Enum.TryParse(pars[i++], out sort))
                    {
                        filter = null;
                        return false;
                    }
                    fil.AddSort(pdef, sort);                    
                }

                // Skips the closing brace and the space after it, then trims any extra spaces
                // before the condition keyword.
                content = content.Substring(end + 2).TrimStart(' ');
            }

            // Atomic {} or Operator{}
            if (!content.StartsWith("Atomic") && !content.StartsWith("Operator"))
            {
                filter = null;
                return false;
            }

            bool atomic = content.StartsWith("Atomic");

            // The node body runs from the first '{' to the first '}' after it, so "Atomic{a}"
            // gives "a". Braces nested inside the body would cut it at the first inner '}'.
            mark = content.IndexOf('{') + 1;
            end = content.IndexOf('}', mark) - 1;
            var capat = content.Substring(mark, 1 + end - mark);

            BOFilterNode node = null;
            if (atomic)
            {
                BOAtomicFilterNode atnode = null;
                if (!BOAtomicFilterNode.TryParse(type, capat, out atnode))
                {
                    filter = null;
                    return false;
                }
                node = atnode;
            }
            else
            {
                BOBooleanFilterNode opnode = null;
                // Operator bodies are handed to the boolean node parser with '|' as its separator
                // character.
                if (!BOBooleanFilterNode.TryParse(type, capat, new[] { '|' }, out opnode))
                {
                    filter = null;
                    return false;
                }
                node = opnode;
            }
            
            // The filter is assigned only here, so every failure path above leaves the out
            // parameter null.
            fil.RootCondition = node;
            filter = fil;
            return true;
        }

        /// <summary>
        /// Returns an XML string for the filter
        /// </summary>
        public string AsXml()
        {
            string result = null;
            using (var ms = new System.IO.MemoryStream())
            {
                // Uses the runtime type, so a subclass such as BORelationFilter is written through
                // its own WriteXml override.
                var ser = new XmlSerializer(GetType());
                ser.Serialize(ms, this);
                // Rewinds the stream so the reader starts from the beginning of the serialized
                // output.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                System.IO.TextReader reader = new System.IO.StreamReader(ms);
                result = reader.ReadToEnd();
                reader.Close();
                ms.Close();
            }
            return result;
        }

        /// <summary>
        /// Creates a new BOFilter object from its Xml serialization
        /// </summary>
        /// <param name="xml">Serialized xml</param>
        /// <returns>A created filter instance</returns>
        public static T FromXml<T>(string xml)
            where T : BOFilter
        {
            T filter = default(T);
            using (var ms = new System.IO.MemoryStream())
            {
                // The string is written into the memory stream and flushed so the XmlReader can
                // read it back from the start.
                System.IO.TextWriter writer = new System.IO.StreamWriter(ms);
                writer.Write(xml);
                writer.Flush();
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                var ser = new XmlSerializer(typeof(T));
                // A document that carries a DTD makes the reader throw XmlException, and with a
                // null resolver no external resources are resolved.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var xmlReader = XmlReader.Create(ms, settings))
                    filter = (T)ser.Deserialize(xmlReader);
                writer.Close();
                ms.Close();
            }
            return filter;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// No implementation
        /// </summary>
        public virtual XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Reads a filter from its xml representation
        /// </summary>
        /// <param name="reader">Reader object</param>
        public virtual void ReadXml(XmlReader reader)
        {
            // Stays true until a Sorts element is seen; only then are the legacy sortPty/sortDir
            // attributes ignored.
            bool oldSingleSort = true;
            string sortProp = "";
            string sortDir = "";
            // The condition is reset, but existing sorts are not cleared, so Sort elements are
            // appended to whatever the list already holds.
            _cond = null;
            // Records whether a Filter or RelationFilter element was seen; if none was, the method
            // throws after the loop.
            bool first = false;

            reader.MoveToContent();

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "Filter":
                            case "RelationFilter":
                                first = true;
                                // read filter type
                                var typeName = reader["objectType"];
                                // Looks the name up as an entity type first and then as a relation
                                // type; both calls write the same field.
                                BOType = BODictionary.GetEntityDef(typeName);
                                if (BOType == null)
                                    BOTypeInternal = BODictionary.GetRelationDef(typeName);
                                if (BOType == null)
                                    throw new BusinessLayerException("Unkown type: " + typeName);
                                // TryParse writes the out value even when it fails, hence the
                                // explicit fallback: a missing or non-numeric top attribute gives
                                // -1.
                                topRecords = int.TryParse(reader["top"], out topRecords) ? topRecords : -1;
                                filterId = int.TryParse(reader["id"], out filterId) ? filterId : -1;
                                saveName = !string.IsNullOrEmpty(reader["name"]) ? 
                                    reader["name"] : "";
                                // bool.TryParse ignores case, so both "True" and "true" (as
                                // written by WriteXml) are read back.
                                mustSave = bool.TryParse(reader["mustsave"], out mustSave) ? mustSave : false;
                                caseStatus = null;
                                if (reader["caseStatus"] != null)
                                {
                                    // The single-status form must name a CmStatusEnum member or a
                                    // number, or Enum.Parse throws; the normalised name becomes
                                    // the only entry.
                                    var cmStatus = Enum.Parse(typeof(CmStatusEnum), reader["caseStatus"]).ToString();
                                    caseStatus = string.IsNullOrEmpty(cmStatus) ? null : new string[] { cmStatus };
                                }
                                else if (reader["caseStatuses"] != null)
                                {
                                    // Empty entries are dropped, so "A;;B" gives two statuses.
                                    // These entries are not checked against CmStatusEnum.
                                    var tokens = reader["caseStatuses"].Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                                    caseStatus = new string[tokens.Length];
                                    for (int i = 0, iLen = tokens.Length; i < iLen; i++)
                                    {
                                        var cmStatuses = tokens[i].ToString();
                                        caseStatus[i] = cmStatuses;
                                    }
                                }
                                // read old sort information
                                sortProp = reader["sortPty"];
                                sortDir = reader["sortDir"];
                                break;
                            case "Sorts":
                                oldSingleSort = false;
                                break;
                            case "Sort":
                                var s = reader["pty"];
                                var d = reader["dir"];
                                // A Sort element missing either attribute is skipped.
                                if (s == null || d == null)
                                    break;
                                // Enum.Parse throws on a direction that is not a SortDirection
                                // name or number.
                                var sd = (SortDirection)Enum.Parse(typeof(SortDirection), d);
                                // Lookup order: a property of this filter's type, then any
                                // property known to the dictionary, then the special CaseStatus
                                // name; any other name throws.
                                if (BOType.Properties.ContainsKey(s))
                                {
                                    var sp = BOType.Properties[s];
                                    sorts.Add(new BOFilterSortCriterion(sp, sd, null));
                                    break;
                                }

                                var dynamicsp = BODictionary.FindAnyProperty(s);
                                if (dynamicsp != null)
                                {
                                    sorts.Add(new BOFilterSortCriterion(dynamicsp, sd, null));
                                    break;
                                }
                                switch (s)
                                {
                                    case "CaseStatus":
                                    {
                                        // CaseStatus has no property definition, so one is built
                                        // with an enum type named "CmStatusEnum".
                                        var caseStatusType = new BOTypeDef("CmStatusEnum", new BOEnumDef());
                                        sorts.Add(new BOFilterSortCriterion(new BOPropertyDef(s, caseStatusType), sd, null));
                                        break;
                                    }
                                    default:
                                        throw new BusinessLayerException(string.Format("Illegal sort property {0} in {1}", s, BOType.Name));
                                }
                                break;
                            case "Atomic":
                                // no break on purpose
                            case "Logical":
                                // Both condition element names go to the node factory, which reads
                                // from the current reader position. A later condition element
                                // would overwrite an earlier one.
                                _cond = BOFilterNode.FromXml(BOType, reader);
                                break;
                        }
                        break;
                }
                // Reading stops at a closing Filter, SourceFilter or DestFilter tag without
                // consuming it.
                if (reader.NodeType == XmlNodeType.EndElement &&
                    (reader.Name == "Filter" || reader.Name == "SourceFilter" || reader.Name == "DestFilter"))
                    break;
            }
            
            // Only a closing Filter tag is consumed here, leaving the reader positioned just after
            // it.
            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Filter")
                reader.Read();
            if (!first)
                throw new XmlException("Expecting <Filter ...> node");

            // Parse old type sort properties if there are any
            if (oldSingleSort && !string.IsNullOrEmpty(sortProp))
            {
                BOPropertyDef sortpdef = null;
                SortDirection sortdir = SortDirection.Ascending;
                if (!string.IsNullOrEmpty(sortDir))
                    sortdir = (SortDirection)Enum.Parse(typeof(SortDirection), sortDir);

                if (BOType.Properties.ContainsKey(sortProp))
                {
                    sortpdef = BOType.Properties[sortProp];
                    sorts.Add(new BOFilterSortCriterion(sortpdef, sortdir, null));
                    // Returning here ends ReadXml; nothing else remains to be read after the
                    // legacy sort.
                    return;
                }

                var dyamicpdef = BODictionary.FindAnyProperty(sortProp);
                if (dyamicpdef != null)
                {
                    sorts.Add(new BOFilterSortCriterion(dyamicpdef, sortdir, null));
                    return;
                }

                switch (sortProp)
                {
                    case "CaseStatus":
                    {
                        var caseStatus = new BOTypeDef("CmStatusEnum", new BOEnumDef());
                        sorts.Add(new BOFilterSortCriterion(new BOPropertyDef(sortProp, caseStatus), sortdir, null));
                        break;
                    }
                    default:
                        throw new BusinessLayerException(string.Format("Illegal sort property {0} in {1}", sortProp, BOType.Name));
                }
            }
        }

        /// <summary>
        /// Writes the filter to its xml representation
        /// </summary>
        /// <param name="writer">Writer object</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Filter");
            // BOType must be set, since its Name is written unconditionally.
            writer.WriteAttributeString("objectType", BOType.Name);
            if (filterId != -1)
                writer.WriteAttributeString("id", 
                    filterId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(saveName))
                writer.WriteAttributeString("name", saveName);
            // Written as "True" or "False", which ReadXml parses back with bool.TryParse.
            writer.WriteAttributeString("mustsave", mustSave.ToString());
            // The top count is always written, including the -1 sentinel.
            writer.WriteAttributeString("top", topRecords.ToString());
            if (caseStatus != null)
            {
                var caseStatuses = new string[caseStatus.Length];
                for (int i = 0, iLen = caseStatus.Length; i < iLen; i++)
                {
                    caseStatuses[i] = caseStatus[i].ToString();
                }
                // Joined with ';', which is the same separator ReadXml splits on.
                writer.WriteAttributeString("caseStatuses", string.Join(";", caseStatuses));
            }
            
            // Zero or one sort is written as legacy attributes, and two or more as a Sorts
            // element, so older readers still understand simple filters.
            if (sorts.Count < 2)
            {
                // old type sort settings, on sort
                if (sorts.Count == 0)
                {
                    // XmlWriter writes a null attribute value as an empty attribute; ReadXml then
                    // sees an empty sortPty and adds no sort.
                    writer.WriteAttributeString("sortPty", null);
                    writer.WriteAttributeString("sortDir", SortDirection.None.ToString());
                }
                else
                {
                    var sort = sorts[0];
                    writer.WriteAttributeString("sortPty", sort.SortProperty.Name);
                    writer.WriteAttributeString("sortDir", sort.SortDirection.ToString());
                }
            }
            else
            {
                // new type sort settings, multi sorts
                writer.WriteAttributeString("sorts", sorts.Count.ToString());
                writer.WriteStartElement("Sorts");
                foreach (var sort in sorts)
                {
                    writer.WriteStartElement("Sort");
                    writer.WriteAttributeString("pty", sort.SortProperty.Name);
                    writer.WriteAttributeString("dir", sort.SortDirection.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // The condition element is optional; a filter without one reads back with a null
            // condition.
            if (RootCondition != null)
                RootCondition.WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// Returns a string representation
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder("BOFilter{Type=");
            sb.Append(_objtype.Name);
            // Sorts appear only inside Selection, so a filter without a top limit prints none of
            // its sorts.
            if (TopRecords != NOTOPRECORDS)
            {
                sb.Append(" Selection={");
                sb.AppendFormat("{0} by ", TopRecords);
                var sortls = new List<string>();
                foreach (var sort in sorts)
                    sortls.Add(string.Format("{0} {1}", sort.SortProperty.Name, sort.SortDirection));
                sb.Append(string.Join(" ", sortls.ToArray()));
                sb.Append("} ");
            }
            sb.Append(IsAtomic ? " Atomic " : " Operator ");
            if (_cond != null)
                sb.Append("Content = {" + _cond.ToString() + "}}");
            return sb.ToString();
        }

        /// <summary>
        /// Returns a string representation using translated strings
        /// </summary>
        /// <param name="trans">The translator used to translate BO property names</param>
        public virtual string ToString(ITranslator trans)
        {
            // Only a filter with neither a condition nor any case status prints the translated "no
            // condition" text.
            if (_cond == null)
                if (CaseStatuses == null || CaseStatuses.Length == 0)
                    return trans._T("m_NoCondition");
            var sb = new StringBuilder(_cond == null ? "" : _cond.ToString(trans));
            if (CaseStatuses != null && CaseStatuses.Length != 0)
            {
                var first = sb.Length == 0;
                // Prefixes the translated "and" only when the condition already produced text. For
                // example, with no condition and one status the result is the translated status
                // label, "=", and the status description.
                sb.AppendFormat("{1}{0}=", trans._T("m_CaseStatus"), first ? string.Empty : trans._T("m_And"));
                var statuses = new List<string>();
                var cmStatus = CmStatusEnum.None;
                foreach (var item in CaseStatuses)
                {
                    // Status names are matched ignoring case; on failure TryParse resets cmStatus
                    // to the enum's default value, and that value's description is used.
                    Enum.TryParse(item, true, out cmStatus);
                    statuses.Add(trans._T(HelperEnumeration.GetEnumAttDescription(cmStatus)));
                }
                sb.Append(String.Join(", ", statuses.ToArray()));
            }
            return sb.ToString();
        }


        /// <summary>
        ///     Creates a copy of the filter
        /// </summary>
        /// <param name="original">Filter to copy</param>
        /// <returns>BOFilter copy</returns>
        public static BOFilter CreateCopy(BOFilter original)
        {
            // Always produces a plain BOFilter, even from a subclass. The id, name and must-save
            // flag are not copied, so the copy has id -1.
            var copy = new BOFilter(original.BOType);
            if (original.RootCondition != null)
                copy.RootCondition = original.RootCondition.CreateCopy();
            else
                copy.RootCondition = null;
            copy.TopRecords = original.TopRecords;
            // Sorts are copied whether or not a top limit is set.
            foreach (BOFilterSortCriterion crit in original.Sorts)
            {
                // New criterion objects are created, but they point to the same property
                // definitions.
                var newCrit = new BOFilterSortCriterion(crit.SortProperty, crit.SortDirection, null);
                copy.AddSort(newCrit);
            }
            // The status array is shared, not copied, so changing its elements affects both
            // filters.
            copy.CaseStatuses = original.CaseStatuses;
            return copy;
        }

        /// <summary>
        /// Creates a completely empty filter
        /// </summary>
        public void Clear()
        {
            // Clears only the condition and the sorts; the top limit, case statuses, id and name
            // are kept.
            RootCondition = null;
            ClearSorts();
        }

        /// <summary>
        /// Builds a one-condition filter from "property|operator|value". A dotted property such as
        /// "Source.X" targets the source or destination entity of a relation, and invalid input
        /// mostly yields null.
        /// </summary>
        public static BOFilter GenerateRelationFilter(BODef boType, string definition)
        {
            // split
            var fields = definition.Split('|');
            if (fields.Length != 3)
                return null;

            // The whole first field, dotted or not, must be a key of boType's properties.
            if (!boType.Properties.ContainsKey(fields[0]))
                return null;

            var property = fields[0];

            var op = AtomicOperatorEnum.Equal;
            try
            {
                // Enum.Parse also accepts numbers here; only an ArgumentException from an unknown
                // name yields null.
                op = (AtomicOperatorEnum)Enum.Parse(typeof(AtomicOperatorEnum), fields[1]);
            }
            catch (ArgumentException)
            {
                return null;
            }
            if (property.Contains("."))
            {
                // The part before the dot must name a BORole. An unknown role throws, because this
                // Parse is not inside a try block.
                var role = (BORole)System.Enum.Parse(typeof(BORole), property.Substring(0, property.IndexOf('.')));
                var propertyName = property.Substring(property.IndexOf('.') + 1);
                var typeForProperty = boType;
                if (role != BORole.Any)
                    typeForProperty = (boType as BORelationDef).GetEntityDef(role);
                var pdef = typeForProperty.Properties[propertyName];

                // parse
                object opd = null;

                try
                {
                    // Converts the value text to the property's CLR type. Only
                    // InvalidCastException returns null; a FormatException from text like "abc"
                    // for a number propagates.
                    opd = Convert.ChangeType(fields[2], pdef.TypeDef.BaseCsType);
                }
                catch (InvalidCastException)
                {
                    return null;
                }

                // Any puts the condition on the relation itself; Source and Dest each get a nested
                // filter over the matching entity type.
                var result = new BORelationFilter(boType as BORelationDef);
                switch (role)
                {
                    case BORole.Any:
                        result.RootCondition = new BOAtomicFilterNode(pdef, op, opd);
                        break;
                    case BORole.Source:
                        result.SourceFilter = new BOFilter(typeForProperty, new BOAtomicFilterNode(pdef, op, opd));
                        break;
                    case BORole.Dest:
                        result.TargetFilter = new BOFilter(typeForProperty, new BOAtomicFilterNode(pdef, op, opd));
                        break;
                }
                return result;
            }
            else
            {
                var pdef = boType.Properties[fields[0]];

                // parse
                object opd = null;

                try
                {
                    opd = Convert.ChangeType(fields[2], pdef.TypeDef.BaseCsType);
                }
                catch (InvalidCastException)
                {
                    return null;
                }

                // A plain property produces a BOFilter whose root is the single atomic node.
                var result = new BOFilter(boType, new BOAtomicFilterNode(pdef, op, opd));
                return result;
            }
        }

        /// <summary>
        /// Returns the ordered sequence of property names involved in the filter condition.
        /// </summary>
        public virtual IEnumerable<string> PropertyNamesInvolved
        {
            get
            {
                // Evaluated lazily; a filter without a condition yields nothing, an atomic root
                // yields one name, and a boolean root yields its nodes' names in their own order.
                if (_cond != null)
                {
                    if (_cond is BOAtomicFilterNode)
                        yield return (_cond as BOAtomicFilterNode).Property.Name;
                    else
                    {
                        foreach (string s in (_cond as BOBooleanFilterNode).PropertyNamesInvolved)
                        {
                            yield return s;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ordered sequence of properties involved in the filter condition.
        /// </summary>
        public virtual IEnumerable<BOPropertyDef> PropertiesInvolved
        {
            get
            {
                // Same traversal as PropertyNamesInvolved, but yields the property definitions
                // instead of their names.
                if (_cond != null)
                {
                    if (_cond is BOAtomicFilterNode)
                        yield return (_cond as BOAtomicFilterNode).Property;
                    else
                    {
                        foreach (BOPropertyDef s in (_cond as BOBooleanFilterNode).PropertiesInvolved)
                        {
                            yield return s;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overridable flag; the base filter reports false.
        /// </summary>
        public virtual bool IsRelationFilter { get { return false; } }


    }
}
