using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.AdminLayer;


namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Interface For Making Client Side (GUI) Filters
    /// </summary>
    public sealed class UIFormFilter : List<UIFormFilterGroup>
    {
        string _ffName;

        BODef _target;

        /// <summary>
        /// Filter name (Used in relation definitions)
        /// </summary>
        string _parentEntityFilterName;
        /// <summary>
        /// Filter name (Used in relation definitions)
        /// </summary>
        string _childEntityFilterName;

        /// <summary>
        /// Indicates if this filter is used in a relation definition
        /// </summary>
        bool _isRelationFilter;

        #region Properties

        /// <summary>
        /// Required to translate into a Save Filter
        /// </summary>
        public string Name
        {
            get { return _ffName; }
            set { _ffName = value; }
        }

        /// <summary>
        /// The name of the target BO
        /// </summary>
        public string TargetBODefName
        {
            get
            {
                if (_target == null) { return string.Empty; }
                return _target.Name;
            }
            set
            {
                _target = BODictionary.GetEntityDef(value);
            }
        }

        /// <summary>
        /// The target BO
        /// </summary>
        public BODef TargetBODef { get { return _target; } set { _target = value; } }

        /// <summary>
        /// Parent filter name used in relation definitions
        /// </summary>
        public string ParentEntityFilterName { get { return _parentEntityFilterName; } }

        /// <summary>
        /// Child filter name used in relation definitions
        /// </summary>
        public string ChildEntityFilterName { get { return _childEntityFilterName; } }

        /// <summary>
        /// Indicate if this filter is used to generate relations
        /// </summary>
        public bool IsRelationFilter { get { return _isRelationFilter; } }

        /// <summary>
        /// When true, the request will be composed of a SQL "SELECT TOP" statement
        /// </summary>
        public bool UseTop
        {
            get { return _usetop; }
            // Defaults to true through the field initializer; only the filter XML "usetop"
            // attribute changes it.
            private set { _usetop = value; }
        }

        #endregion

        /// <summary>
        /// Returns the selected filter groups, there should only be one
        /// </summary>
        public UIFormFilterGroup SelectedGroup
        {
            get
            {
                UIFormFilterGroup selected = null;
                foreach (UIFormFilterGroup group in this)
                {
                    if (group.IsSelected)
                    {
                        selected = group;
                        // The first selected group wins; null when no group is selected, for
                        // example before LoadFromXML or on an empty filter.
                        break;
                    }
                }
                return selected;
            }
        }

        /// <summary>
        /// Returns all property count from all groups
        /// </summary>
        public int CountProperties
        {
            get
            {
                int val = 0;
                foreach (UIFormFilterGroup group in this)
                {
                    val += group.Count;
                }
                return val;
            }
        }

        private bool _usetop = true;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public UIFormFilter() : base()
        {
            _isRelationFilter = false;
        }

        /// <summary>
        /// Constructor from a filter name
        /// </summary>
        /// <param name="filterClassName"></param>
        public UIFormFilter(string filterClassName) : base() { Name = filterClassName; }

        /// <summary>
        /// Constructor from a filter name, an XML filter definition file
        /// </summary>
        public UIFormFilter(string filterClassName, string xmlFileName)
            : base()
        {
            Name = filterClassName;

            try { LoadFromXML(xmlFileName); }
            catch (Exception) { throw; }
        }
        #endregion

        /// <summary>
        /// Loads a filter definition from an XML file
        /// </summary>
        /// <param name="xmlFileName">XML filter definition file</param>
        public void LoadFromXML(string xmlFileName)
        {
            //puts every node of the file into a XmlDocument
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            if (!File.Exists(xmlFileName))
            {
                throw new UserInterfaceException("Cannot find filter file definition <" + xmlFileName + ">");
            }
            try
            {
                doc.Load(xmlFileName);
            }
            catch (XmlException e)
            {
                throw new UserInterfaceException("Cannot parse filter file definition <" + xmlFileName + ">", e);
            }

            //We get the first node, which is "Filters" as it had been defined in the XML Schema
            XmlElement FilterNode = null;

            // With a default namespace the unprefixed XPath would not match, so the root namespace
            // is bound to the "f" prefix and searched anywhere in the document.
            if (!string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI))
            {
                var mgr = new XmlNamespaceManager(doc.NameTable);
                mgr.AddNamespace("f", doc.DocumentElement.NamespaceURI);

                // Name is inserted unescaped into the XPath, so a name containing a quote breaks
                // the query.
                string xpath = string.Format("//f:EntityFilter[@name='{0}']", Name);
                FilterNode = (XmlElement)doc.SelectSingleNode(xpath, mgr);
            }
            else
            {
                string xpath = string.Format("/Filters/EntityFilter[@name='{0}']", Name);
                FilterNode = (XmlElement)doc.SelectSingleNode(xpath);
            }

            if (FilterNode == null)
            {
                throw new UserInterfaceException(UserInterfaceException.typeComponent, string.Format("Filter definition does not exist: {0}", Name));
            }
            //Getting use_top
            if (FilterNode.Attributes["usetop"] != null)
            {
                // bool.Parse accepts only "true" or "false" (any case) and throws on other text.
                UseTop = bool.Parse(FilterNode.Attributes["usetop"].Value);
            }

            //Getting type
            if (FilterNode.Attributes["type"] != null)
            {
                if (FilterNode.Attributes["type"].Value == "Relation")
                {
                    _isRelationFilter = true;
                    // A "Relation" type requires both childfilter and parentfilter attributes; a
                    // missing one throws NullReferenceException.
                    _childEntityFilterName = FilterNode.Attributes["childfilter"].Value;
                    _parentEntityFilterName = FilterNode.Attributes["parentfilter"].Value;
                }
                else
                {
                    _isRelationFilter = false;
                }
            }
            else
            {
                _isRelationFilter = false;
            }

            //Getting Target BODefinition
            string targetDef = FilterNode.Attributes["target"].Value;
            if (_isRelationFilter || (FilterNode.Attributes["parentfilter"] != null && FilterNode.Attributes["childfilter"] != null))
            {
                // Relation filters resolve the target among relation definitions, the others among
                // entity definitions; a missing target attribute throws before this point.
                TargetBODef = BODictionary.GetRelationDef(targetDef);
            }
            else
            {
                TargetBODef = BODictionary.GetEntityDef(targetDef);
            }

            //For Relationship filter definition
            if (FilterNode.Attributes["parentfilter"] != null && FilterNode.Attributes["childfilter"] != null)
            {
                // Having both parentfilter and parentfilter set marks the filter as a relation
                // even without type="Relation", and the target is resolved as a relation.
                _isRelationFilter = true;
                _childEntityFilterName = FilterNode.Attributes["childfilter"].Value;
                _parentEntityFilterName = FilterNode.Attributes["parentfilter"].Value;
            }

            //Goes through all the ComponentItem and generates
            //Returns a new groupe item with the corresponding formfilterelement
            //autmatically selects the first group
            UIFormFilterGroup selectedGroup = null;
            // Non-element child nodes such as comments are skipped.
            foreach (XmlNode element in FilterNode.ChildNodes)
            {
                if (element.NodeType != XmlNodeType.Element) { continue; }
                UIFormFilterGroup tmpFormFilterGroup = GetFilterGroup(element);
                if (tmpFormFilterGroup != null)
                {
                    Add(tmpFormFilterGroup);
                }
                // The first group produced becomes the selected one, so the filter always starts
                // with its first group selected.
                if (selectedGroup == null) { selectedGroup = tmpFormFilterGroup; }
            }
            if (selectedGroup != null) { SelectGroup(selectedGroup); }
        }

        /// <summary>
        /// Adds a group to the form filter
        /// </summary>
        /// <param name="group"></param>
        public void Add(UIFormFilterGroup group)
        {
            // Setting OwnerFilter is needed because GenerateBOFilter reads the owner's DisplayMode
            // through the group.
            group.OwnerFilter = this;
            base.Add(group);
        }

        /// <summary>
        /// Returns a filter group (group of element)
        /// filter is an elemet node of the the XML document object (defined by the xsd)
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>group element (UIFormFilterGroup)</returns>
        public UIFormFilterGroup GetFilterGroup(XmlNode filter)
        {
            UIFormFilterGroup group = new UIFormFilterGroup();

            bool isAdvanced;

            if (filter.Attributes["label"] != null)
            {
                group.Name = filter.Attributes["label"].Value;
            }

            //Goes throught all the ComponentItem to create 
            //new UIFormFilterElement : equivalent to one line of filter in the xamrin filter
            foreach (XmlNode element in filter.ChildNodes)
            {
                if (element.NodeType == XmlNodeType.Element)
                {
                    if (element.Attributes["advanced"] == null)
                    {
                        isAdvanced = false;
                    }
                    else
                    {
                        // Like usetop, "advanced" must be "true" or "false" or parsing throws.
                        isAdvanced = bool.Parse(element.Attributes["advanced"].Value);
                    }

                    //Find the operator corresponding to the label
                    AtomicOperatorEnum? op = null;
                    //Dynamic operator
                    bool isDynamic = false;
                    // The operator name must match an AtomicOperatorEnum name exactly, case
                    // included; a missing operator attribute throws NullReferenceException.
                    foreach (string memberop in Enum.GetNames(typeof(AtomicOperatorEnum)))
                    {
                        if (memberop == element.Attributes["operator"].Value)
                        {
                            op = (AtomicOperatorEnum)Enum.Parse(typeof(AtomicOperatorEnum), memberop);
                        }
                    }

                    //not found in the operatorOK list ?
                    if (op == null)
                    {
                        //When the xml attribute is "dynamic"
                        //the operator is left to be chosen dynamically
                        if (element.Attributes["operator"].Value.ToLower() == "dynamic")
                        {
                            isDynamic = true;
                            op = AtomicOperatorEnum.Dynamic;
                        }
                        else
                        {
                            throw new UserInterfaceException("Failed to find corresponding operator");
                        }

                    }


                    BOPropertyDef tmpProp = null;
                    string entity = element.Attributes["name"].Value.ToString();

                    //Enhanced support of "#" naming convention for unique Id of business objects
                    if (entity == "#")
                    {
                        // "#" maps to the shared ID property instead of a property looked up on
                        // the target.
                        tmpProp = BOPropertyDef.ID;
                    }
                    else if (_target.Properties.HasProperty(entity))
                    {
                        tmpProp = _target.Properties[entity];
                    }
                    if (tmpProp == null)
                    {
                        // Unknown properties are logged and dropped rather than failing the whole
                        // filter.
                        TraceLog.Append(Severity.WARN, "Cannot find property {0} - Filter element skipped", entity);
                        continue;
                    }

                    // The "object" and "order" attributes are required; order must parse as an
                    // integer.
                    UIFormFilterElement temp = new UIFormFilterElement(
                        tmpProp,
                        element.Attributes["object"].Value.ToString(),
                        Int32.Parse(element.Attributes["order"].Value),
                        (AtomicOperatorEnum)op, isAdvanced);

                    temp.DynamicOperator = isDynamic;

                    if (element.Attributes["mask"] != null)
                    {
                        temp.Mask = element.Attributes["mask"].Value.ToString();
                    }
                    else if (temp.ControlClassName == "MaskedTextBox")
                    {
                        /* Compatibility With Sydevan Filters */
                        temp.ControlClassName = "TextBox";
                    }

                    if (element.Attributes["params"] != null)
                    {
                        temp.Parameters = element.Attributes["params"].Value;
                    }

                    //Extracts the default values
                    if (element.Attributes["default"] != null)
                    {
                        var property = temp.PropertyDef;
                        var typedef = property.TypeDef;

                        // Several defaults are separated by ';', for example "1;2;null" gives two
                        // typed values and DBNull.
                        var defaults = element.Attributes["default"].Value.Split(';');

                        foreach (string value in defaults)
                        {
                            if (value.StartsWith("#"))
                            {
                                // Values starting with "#" are special tokens resolved by
                                // ParseSpecialValues and only become defaults, not current values.
                                temp.AddDefault(UIFormFilterElement.ParseSpecialValues(value));
                            }
                            else if (value.ToLower() == "null")
                            {
                                // The word "null" (any case) becomes DBNull, which
                                // GenerateBOFilter later turns into an IsNull test.
                                temp.AddDefault(DBNull.Value);
                            }
                            else
                            {
                                // Only ordinary typed values are both defaults and current Values;
                                // illegal ones are logged and dropped.
                                object castedValue = BOBaseTypeInfo.Cast(typedef.BaseType, value);
                                if (IsLegalValue(typedef, castedValue))
                                {
                                    temp.AddDefault(castedValue);
                                    temp.Values.Add(castedValue);
                                }
                                else
                                {
                                    TraceLog.Append(Severity.WARN, "Illegal value {0} for type {1} when parsing filter", castedValue, typedef.Name);
                                }
                            }

                        }
                    }
                    else // clear defaults
                    {
                        temp.ClearDefaults();
                    }
                    // Elements are keyed by property name, so two elements on the same property in
                    // one group collide in group.Add.
                    group.Add(temp.PropertyName, temp);
                }
            }

            return group;
        }

        private bool IsLegalValue(BOTypeDef type, object d)
        {
            // Special values of a type bypass the range and type checks below.
            if (type.HasSpecialValues && type.IsSpecialValue(d))
            {
                //Special values always accepted
                return true;
            }
            switch (type.BaseType)
            {
                case BOBaseTypeEnum.Bool: return (d is Boolean);
                case BOBaseTypeEnum.Enum:
                    if (!(d is int))
                    {
                        return false;
                    }
                    int val = (int)d;
                    // lets make sure that the value actually is in enumeration
                    return type.Enumeration.ContainsValue(new BOEnumDefData(val, double.MinValue));
                case BOBaseTypeEnum.Decimal:
                case BOBaseTypeEnum.Float:
                    // Range bounds are compared as float, so decimal values are checked with
                    // single precision.
                    if (type.MaxVal != null && Convert.ToSingle(d) > Convert.ToSingle(type.MaxVal))
                    { return false; }
                    if (type.MinVal != null && Convert.ToSingle(d) < Convert.ToSingle(type.MinVal))
                    { return false; }
                    break;
                // Other base types are accepted without checks.
                default: break;
            }
            return true;
        }

        /// <summary>
        /// Returns if a filter contains ANY given field (FilterElement) in advanced mode
        /// </summary>
        public bool ContainsAdvancedFields
        {
            get
            {
                bool isAdvanced = false;
                foreach (UIFormFilterGroup g in this)
                {
                    foreach (UIFormFilterElement e in g.Values)
                    {
                        if (e.IsAdvanced)
                        {
                            isAdvanced = true;
                            break;
                        }
                    }
                    if (isAdvanced) { break; }
                }
                return isAdvanced;
            }
        }

        /// <summary>
        /// Sets the display mode of the filter
        /// </summary>
        FilterDisplayMode advanced;
        public FilterDisplayMode DisplayMode
        {
            get { return advanced; }
            set { advanced = value; }
        }

        /// <summary>
        /// Returns the element associated to a particular key
        /// </summary>
        /// <param name="key">element name</param>
        /// <returns>the retrieves element</returns>
        public UIFormFilterElement GetElement(string key)
        {
            UIFormFilterElement val = null;
            foreach (UIFormFilterGroup g in this)
            {
                if (g.ContainsKey(key))
                {
                    val = g[key];
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Representation of the filter, only expanded
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("UIFormFilter(");
            sb.Append("Name=");
            sb.Append(Name);
            sb.Append(" Target=");
            sb.Append(TargetBODefName);
            sb.Append(" Relation=");
            sb.Append(IsRelationFilter);
            if (IsRelationFilter)
            {
                sb.Append(" Parent=");
                sb.Append(ParentEntityFilterName);
                sb.Append(" Child=");
                sb.Append(ChildEntityFilterName);

            }
            sb.Append(" {");
            foreach (UIFormFilterGroup group in this)
            {
                sb.Append(group.ToString());
            }
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// This method generates a BOFilter from the current UIFormFilter.
        /// </summary>
        /// <returns></returns>
        public BOFilter GenerateBOFilter()
        {
            bool wasSkip = false;
            // Uses the selected group; with no selected group the static overload fails on a null
            // group.
            return GenerateBOFilter(TargetBODef, SelectedGroup, ref wasSkip);
        }

        /// <summary>
        /// Selects a group in the filter, deselecting all the other groups
        /// </summary>
        /// <param name="group">Group to be selected</param>
        public void SelectGroup(UIFormFilterGroup group)
        {
            if (group == null) { throw new ArgumentNullException("group"); }
            if (!Contains(group)) { throw new ArgumentException("Group does not belong to this filter"); }

            foreach (UIFormFilterGroup g in this)
            {
                // Exactly one group stays selected; equality here is by reference.
                g.IsSelected = (g == group ? true : false);
            }
        }

        /// <summary>
        /// Resets the Filter
        /// </summary>
        public void Reset()
        {
            UIFormFilterGroup firstGroup = null;
            foreach (UIFormFilterGroup group in this)
            {
                // Only each group's own Reset is applied; the selection is left unchanged.
                group.Reset();
                //arbitration to the first group
                if (firstGroup == null) { firstGroup = group; }
            }
        }

        /// <summary>
        /// Genereates a backOffice Filter from UIFormFilter
        /// if wasSkip is set to true the result of the operation indicates that the GenerateboFilter
        /// default Argüments returns something, when it should return nothing but the operator is maybe not clean as a valid operator
        /// </summary>
        /// <param name="targetDef"></param>
        /// <param name="filterGroup"></param>
        /// <param name="wasSkip"></param>
        /// <returns></returns>
        public static BOFilter GenerateBOFilter(BODef targetDef, UIFormFilterGroup filterGroup, ref bool wasSkip)
        {
            var filter = new List<BOFilterNode>();
            foreach (UIFormFilterElement fl in filterGroup.Values)
            {
                // Elements with a concrete operator always pass; a Dynamic element passes only
                // when its Values list is null, and then adds nothing because of the next check.
                if (fl.Operator != AtomicOperatorEnum.Dynamic ||
                    fl.Values == null ||
                    (fl.IsAdvanced == true && (!fl.IsAdvanced ||
                    filterGroup.OwnerFilter.DisplayMode != FilterDisplayMode.Advanced)))
                {
                    
                    if (fl.Values != null && fl.Values.Count > 0)
                    {

                        // Range operators read Values[0] and, when present, Values[1] as the lower
                        // and upper bounds.
                        if (fl.Operator == AtomicOperatorEnum.InRange || fl.Operator == AtomicOperatorEnum.OutOfRange)
                        {
                            BOPropertyDef propDef = fl.PropertyDef;
                            // change to generic atomic

                            if (fl.Values[0] != null && fl.Values.Count > 1 && fl.Values[1] != null)
                            {
                                //GT or LT
                                AtomicOperatorEnum op = (fl.Operator == AtomicOperatorEnum.InRange ? AtomicOperatorEnum.GT : AtomicOperatorEnum.LT);
                                BOAtomicFilterNode left = new BOAtomicFilterNode(propDef, op, fl.Values[0]);

                                //LE or GE
                                op = (fl.Operator == AtomicOperatorEnum.InRange ? AtomicOperatorEnum.LE : AtomicOperatorEnum.GE);
                                BOAtomicFilterNode right = new BOAtomicFilterNode(propDef, op, fl.Values[1]);

                                // And first or NOT or
                                BOBooleanFilterNode group = new BOBooleanFilterNode(left, right, (fl.Operator == AtomicOperatorEnum.InRange ? CombinationOperatorEnum.And : CombinationOperatorEnum.Or));

                                filter.Add(group);
                            }
                            else if (fl.Values[0] != null)
                            {
                                AtomicOperatorEnum op = (fl.Operator == AtomicOperatorEnum.InRange ? AtomicOperatorEnum.GT : AtomicOperatorEnum.LT);
                                BOAtomicFilterNode left = new BOAtomicFilterNode(propDef, op, fl.Values[0]);
                                filter.Add(left);
                            }
                            else if (fl.Values.Count > 1 && fl.Values[1] != null)
                            {
                                AtomicOperatorEnum op = (fl.Operator == AtomicOperatorEnum.InRange ? AtomicOperatorEnum.LE : AtomicOperatorEnum.GE);
                                BOAtomicFilterNode right = new BOAtomicFilterNode(propDef, op, fl.Values[1]);
                                filter.Add(right);
                            }
                        }
                        else if (fl.Values.Contains(DBNull.Value) || fl.Values.Contains(null))
                        {
                            //Process Null values
                            List<object> tempList = new List<object>(fl.Values);
                            // Remove drops only the first match, so a duplicated null stays in the
                            // list.
                            tempList.Remove(DBNull.Value);
                            tempList.Remove(null);
                            BOAtomicFilterNode isNullNode = new BOAtomicFilterNode(fl.PropertyDef, AtomicOperatorEnum.IsNull);
                            if (tempList.Count > 0)
                            {
                                BOAtomicFilterNode node = new BOAtomicFilterNode(fl.PropertyDef, fl.Operator, tempList.ToArray());
                                BOBooleanFilterNode group = new BOBooleanFilterNode(isNullNode, node, CombinationOperatorEnum.Or);
                                filter.Add(group);
                            }
                            else
                            {
                                filter.Add(isNullNode);
                            }
                        }
                        else
                        {
                            BOAtomicFilterNode node = new BOAtomicFilterNode(fl.PropertyDef, fl.Operator, fl.Values.ToArray());
                            filter.Add(node);
                        }
                    }
                    
                }
            }
            ////Compatile with previous code
            if (filter.Count == 0)
            {
                // No usable element gives a filter with -1 and no node, meaning no condition on
                // the target.
                return new BOFilter(targetDef, -1, null);
            }
            else
            {
                BOFilterNode n;
                if (filter.Count == 1)
                {
                    n = filter[0];
                }
                else
                {
                    // Conditions from separate elements are always combined with AND.
                    n = new BOBooleanFilterNode(filter.ToArray(), CombinationOperatorEnum.And);
                }
                return new BOFilter(targetDef, n);
            }

        }
    }
}
