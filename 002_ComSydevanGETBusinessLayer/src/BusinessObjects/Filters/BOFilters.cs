using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
    /// <summary>
    /// Object condition that involves one property and a value.
    /// The exact interpretation of Operator and Values depends on the nature of the Property.
    /// </summary>
    public sealed class BOAtomicFilterNode : BOFilterNode
    {
        BOPropertyDef _property;
        /// <summary>
        /// Via Operator, you can specify how strict is the match. 
        /// </summary>
        AtomicOperatorEnum _oper;
        /// <summary>
        /// Various operators require values of various types. Make sure those are provided.
        /// </summary>
        object[] _values;

        public static BOAtomicFilterNode FromXml(BODef objectType, XmlReader reader)
        {
            // The ID, SrcID and DestID names resolve to the shared definitions, so Match can
            // detect them by reference comparison.
            string propName = reader.GetAttribute("property");
            BOPropertyDef prop = null;
            //Some properties are defined to be present for certain entities only. We may need to
            //Adapt a property to the definition of the type of the entity on which it is used.
            switch (propName)
            {
                case "ID":
                    prop = BOPropertyDef.ID;
                    break;
                case "SrcID":
                    prop = BOPropertyDef.SrcID;
                    break;
                case "DestID":
                    prop = BOPropertyDef.DestID;
                    break;
                default:
                    if (objectType.Properties.ContainsKey(propName))
                    {
                        prop = objectType.Properties[propName];
                    }
                    else
                    {
                        // A name that the type does not declare is looked up across the whole
                        // dictionary, and the result may be null.
                        prop = BODictionary.FindAnyProperty(propName);
                    }
                    break;
            }
            // Enum.Parse throws when the operator attribute is missing or is not an exact
            // AtomicOperatorEnum name.
            AtomicOperatorEnum oper = (AtomicOperatorEnum)Enum.Parse(typeof(AtomicOperatorEnum), reader.GetAttribute("operator"));
            // A self-closing Atomic element carries no values, and reading past it leaves the
            // reader on the next sibling, as the non-empty path does.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                reader.MoveToContent();
                return new BOAtomicFilterNode(prop, oper);
            }

            reader.Read();
            reader.MoveToContent();
            // The values are read back as a serialized object[], which WriteXml always emits
            // between the start and end tags.
            XmlSerializer ser = new XmlSerializer(typeof(object[]));
            object[] values = (object[])ser.Deserialize(reader);
            // Consumes the closing Atomic tag, so the caller resumes on the next node.
            reader.ReadEndElement();
            reader.MoveToContent();

            return new BOAtomicFilterNode(prop, oper, values);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Atomic");
            writer.WriteAttributeString("property", this.Property.Name);
            writer.WriteAttributeString("operator", this.Operator.ToString());
            // Line breaks are written only for readability; FromXml skips them through
            // MoveToContent.
            writer.WriteWhitespace("\r\n");
            XmlSerializer ser = new XmlSerializer(typeof(object[]));
            ser.Serialize(writer, _values);
            writer.WriteWhitespace("\r\n");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }

        /// <summary>
        /// Default &amp; required constructor used by XML seserializer. Not use directly!
        /// </summary>
        public BOAtomicFilterNode()
        {

        }

        /// <summary>
        /// Instantiates a new atomic filter node for the given property and operator, to be compared to no value (useful for DateTime properties to match empty DB values)
        /// </summary>
        /// <param name="property">A property</param>
        /// <param name="oper">An operator</param>
        public BOAtomicFilterNode(BOPropertyDef property, AtomicOperatorEnum oper)
        {
            _property = property;
            _oper = oper;
            _values = new object[] { };
        }

        /// <summary>
        /// Instantiates a new atomic filter node for the given property and operator, to be compared to the specified value
        /// </summary>
        /// <param name="property">The property</param>
        /// <param name="oper">The operator</param>
        /// <param name="value">The value</param>
        public BOAtomicFilterNode(BOPropertyDef property, AtomicOperatorEnum oper, object value)
        {
            this._property = property;
            this._oper = oper;
            this._values = new object[] { value };
        }

        /// <summary>
        /// Instantiates a new atomic filter node for the given property and operator, to be compared to the specified list of values
        /// </summary>
        /// <param name="property">The property</param>
        /// <param name="oper">The operator</param>
        /// <param name="values">The values</param>
        public BOAtomicFilterNode(BOPropertyDef property, AtomicOperatorEnum oper, object[] values)
        {
            _property = property;
            _oper = oper;
            // The range check runs after _property is assigned, because VerifyValidity reads
            // _property.TypeDef; a null values array throws here on a numeric type with limits.
            if (!VerifyValidity(values))
            {
                throw new ArgumentException("values");
            }
            _values = values;
        }

        /// <summary>
        /// Only numeric types with a MinVal or MaxVal are checked. Each value must lie within the
        /// limits inclusively: with MinVal 0 and MaxVal 10, the values {3, 10} pass and {3, 11}
        /// fail.
        /// </summary>
        private bool VerifyValidity(object[] values)
        {
            BOTypeDef tdef = _property.TypeDef;
            if (tdef.IsNumeric)
            {
                if (tdef.MinVal == null && tdef.MaxVal == null)
                {
                    return true;
                }
                bool result = true;
                foreach (object v in values)
                {
                    if (tdef.MaxVal != null)
                    {
                        result &= Convert.ToDouble(v) <= Convert.ToDouble(tdef.MaxVal);
                    }
                    if (tdef.MinVal != null)
                    {
                        result &= Convert.ToDouble(v) >= Convert.ToDouble(tdef.MinVal);
                    }
                }
                return result;
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the property which is compared in this atomic condition
        /// </summary>
        public BOPropertyDef Property
        {
            get
            {
                return _property;
            }
            set
            {
                _property = value;
            }
        }

        /// <summary>
        /// Gets or sets the operator used for this atomic condition
        /// </summary>
        public AtomicOperatorEnum Operator
        {
            get
            {
                return _oper;
            }
            set
            {
                _oper = value;
            }
        }

        /// <summary>
        /// Gets or sets the values against which the property is matched.
        /// </summary>
        public object[] Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
            }
        }

        /// <summary>
        /// Used by the filter query engine, we may want to make this private
        /// </summary>
        public override IEnumerable<BOPropertyDef> PropertiesInvolved
        {
            get { yield return _property; }
        }

        /// <summary>
        /// Overriden version of ToString. Returns a friendly name string, which is also internally sortable
        /// </summary>
        /// <returns>A friendly string representing this filter node</returns>
        public override string ToString()
        {
            // The form is "Name|Operator|v1|v2"; for example, Age with GreaterOrEqual and the
            // value 18 gives "Age|GreaterOrEqual|18". Null entries in a multi-value list are left
            // out.
            StringBuilder res = new StringBuilder();
            res.Append(this.Property.Name);
            res.Append("|");
            res.Append(this.Operator);
            if (Values.Length > 0)
            {
                res.Append("|");
                if (Values.Length == 1)
                {
                    res.Append(Values[0].ToString());
                }
                else
                {
                    for (int i = 0; i < Values.Length; ++i)
                    {
                        if (Values[i] != null)
                        {
                            res.Append(Values[i].ToString());
                            if (i < Values.Length - 1)
                            {
                                res.Append("|");
                            }
                        }
                    }
                }
            }
            return res.ToString();
        }

        public override string ToString(ITranslator trans)
        {
            string value;
            // With no values, the translated m_Null text is shown instead of a value list.
            if (Values.Length == 0)
            {
                value = trans._T("m_Null");
            }
            else
            {
                string[] enu = new string[Values.Length];
                int i = 0;
                foreach (object x in Values)
                {
                    if (this.Property.TypeDef.IsEnum)
                    {
                        // Enum values are translated through keys of the form
                        // m_<TypeName>_<value>.
                        enu[i] = trans._T(string.Format("m_{0}_{1}", this.Property.TypeDef.Name, x));
                    }
                    else
                    {
                        switch (this.Property.TypeDef.BaseType)
                        {
                            case BOBaseTypeEnum.String:
                                enu[i] = string.Format("\"{0}\"", x);
                                break;
                            case BOBaseTypeEnum.DateTime:
                                // Dates use a fixed invariant format, so the text does not depend
                                // on the user's culture.
                                enu[i] = ((DateTime)x).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                break;
                            default:
                                enu[i] = x.ToString();
                                break;
                        }
                    }
                    ++i;
                }
                value = string.Join(", ", enu);
            }


            // IsNull shows only the property and the operator; any value text is dropped.
            if (this.Operator == AtomicOperatorEnum.IsNull)
            {
                return string.Format("{0} {1}", trans._T(string.Format("m_property_{0}", this.Property.Name)), trans._T(string.Format("m_operator_{0}", this.Operator)));
            }
            else
            {
                return string.Format("{0} {1} {2}", trans._T(string.Format("m_property_{0}", this.Property.Name)),
                    trans._T(string.Format("m_operator_{0}", this.Operator)), value);
            }
        }

        /// <summary>
        /// Evaluates an object against this filter node
        /// </summary>
        /// <param name="obj">The object to evaluated</param>
        /// <returns>True in case this object verifies the condition, false otherwise</returns>
        public override bool Match(BO obj)
        {
            object objValue;
            // The special ID properties are compared by reference; SrcID and DestID assume obj is
            // a BORelation and throw an invalid cast otherwise.
            if (this.Property == BOPropertyDef.ID)
            {
                objValue = obj.ID;
            }
            else if (this.Property == BOPropertyDef.SrcID)
            {
                objValue = ((BORelation)obj).SourceEntity.ID;
            }
            else if (this.Property == BOPropertyDef.DestID)
            {
                objValue = ((BORelation)obj).DestEntity.ID;
            }
            else if (obj.ContainsValue(this.Property))
            {
                objValue = obj.Properties[this.Property.Name];
            }
            else
            {
                // A property with no value on the record is treated like a database null.
                objValue = DBNull.Value;
            }

            // Only IsNull can match a missing value; every other operator rejects it.
            if (this.Operator == AtomicOperatorEnum.IsNull)
            {
                return (objValue == null || objValue == DBNull.Value);
            }
            else if (objValue == null || objValue == DBNull.Value)
            {
                return false;
            }

            if (this.Property.TypeDef.BaseType == BOBaseTypeEnum.String)
            {
                if (!(objValue is string)) return false;
                switch (this.Operator)
                {
                    case AtomicOperatorEnum.BeginsWith:
                        // BeginsWith and EndsWith ignore case, while Contains, ContainsFragment
                        // and Equal are case-sensitive.
                        return ((string)objValue).StartsWith(this.Values[0].ToString(), true, null);
                    case AtomicOperatorEnum.Contains:
                    case AtomicOperatorEnum.ContainsFragment:
                        return ((string)objValue).IndexOf(this.Values[0].ToString()) != -1;
                    case AtomicOperatorEnum.EndsWith:
                        return ((string)objValue).EndsWith(this.Values[0].ToString(), true, null);
                    case AtomicOperatorEnum.Equal:
                        return ((string)objValue) == ((string)this.Values[0]);
                    default:
                        return false;
                }
            }
            else if (this.Property.TypeDef.BaseType == BOBaseTypeEnum.Boolean)
            {
                // Boolean conditions always test equality on Values[0], whatever the operator.
                bool objBool = (bool)objValue;
                bool condBool = (bool)this.Values[0];
                return objBool == condBool;
            }
            else if (this.Property.TypeDef.BaseType == BOBaseTypeEnum.DateTime)
            {
                DateTime objDate = (DateTime)objValue;
                DateTime condDate = (DateTime)this.Values[0];
                switch (this.Operator)
                {
                    case AtomicOperatorEnum.Equal:
                        return objDate == condDate;
                    case AtomicOperatorEnum.Greater:
                        return objDate > condDate;
                    case AtomicOperatorEnum.GreaterOrEqual:
                        return objDate >= condDate;
                    case AtomicOperatorEnum.Less:
                        return objDate < condDate;
                    case AtomicOperatorEnum.LessOrEqual:
                        return objDate <= condDate;

                    // Unlike the string and numeric branches, which return false for an
                    // unsupported operator, dates throw.
                    default:
                        throw new
 ArgumentException("Operator is not supported for DateTime values");
                }
            }
            else //numeric types
            {
                // Numbers are compared as doubles parsed from their text form, so the record value
                // and the condition value may be of different numeric types.
                double objDouble = double.Parse(objValue.ToString());
                double condDouble;

                // WithinList matches when any listed value is equal; the other operators use only
                // Values[0].
                if (this.Operator == AtomicOperatorEnum.WithinList)
                {
                    foreach (object condObj in this.Values)
                    {
                        condDouble = double.Parse(condObj.ToString());
                        if (condDouble == objDouble)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    condDouble = double.Parse(this.Values[0].ToString());
                    switch (this.Operator)
                    {
                        case AtomicOperatorEnum.Equal:
                            return objDouble == condDouble;
                        case AtomicOperatorEnum.Greater:
                            return objDouble > condDouble;
                        case AtomicOperatorEnum.GreaterOrEqual:
                            return objDouble >= condDouble;
                        case AtomicOperatorEnum.Less:
                            return objDouble < condDouble;
                        case AtomicOperatorEnum.LessOrEqual:
                            return objDouble <= condDouble;
                        default:
                            return false;
                    }
                }

            }

        }

        /// <summary>
        /// Performs the backwards operation to the ToString() method, partially.
        /// Restores the property and the operator independently from a value node input.
        /// The values are resolved depending on their type.
        /// </summary>
        /// <param name="def">The objec type against which the property will be bound.</param>
        /// <param name="s">The string to be parsed.</param>
        /// <param name="node">The node object that gets built (optional: property + operator).</param>
        /// <returns>True if the object was succesfully constructed, False otherwise.</returns>
        public static bool TryParse(BODef def, string s, out BOAtomicFilterNode node)
        {
            return TryParse(def, s, new char[] { ' ' }, out node);
        }

        /// <summary>
        /// Idem TryParse with a string and single node to be built. Added optional
        /// separators for various calls.
        /// </summary>
        /// <param name="def">The objec type against which the property will be bound.</param>
        /// <param name="s">The string to be parsed.</param>
        /// <param name="node">The node object that gets built (optional: property + operator).</param>
        /// <param name="separators">The optional strings to split on</param>
        /// <returns>True if the object was succesfully constructed, False otherwise.</returns>
        public static bool TryParse(BODef def, string s, char[] separators, out BOAtomicFilterNode node)
        {
            // Empty pieces are dropped, so repeated separators count as one. The expected form is
            // "property operator [values...]", for example "Age Greater 18".
            List<string> strArr = new
             List<string>(s.Split(separators, StringSplitOptions.RemoveEmptyEntries));
            if (strArr.Count < 2)
            {
                node = null;
                return false;
            }
            string lhs = strArr[0];
            string op = strArr[1];
            List<string> rhs = new List<string>();

            BOPropertyDef lhsDef = null;

            if (strArr.Count >= 3)
            {
                for (int i = 2; i < strArr.Count; ++i)
                {
                    rhs.Add(strArr[i]);
                }
            }

            // The text "$ID" is accepted as another spelling of ID. Unlike FromXml, unknown names
            // are rejected here instead of being looked up in the dictionary.
            if (lhs == "ID" || lhs == "$ID")
            {
                lhsDef = BOPropertyDef.ID;
            }
            else if (def.Properties.ContainsKey(lhs))
            {
                lhsDef = def.Properties[lhs];
            }
            else
            {
                node = null;
                return false;
            }

            // The operator must match an enum name exactly, including case.
            if (!Enum.GetNames(typeof(AtomicOperatorEnum)).ToList().Contains(op))
            {
                node = null;
                return false;
            }

            AtomicOperatorEnum operEnum =
              (AtomicOperatorEnum)Enum.Parse(typeof(AtomicOperatorEnum), op);

            //creating an atomic node with no properties is only correct when we
            //create a IsNull atomic node.
            if (rhs.Count == 0 && operEnum != AtomicOperatorEnum.IsNull)
            {
                node = null;
                return false;
            }

            //Our current design can have atomic nodes with no properties:
            if ((rhs.Count > 0))
              {
                List<object> rhsInstances = new List<object>(rhs.Count);
                foreach (string rhseValue in rhs)
                {
                    object bindValue = null;
                    if (TryGetRealValue(lhsDef, rhseValue, out bindValue))
                    {
                        rhsInstances.Add(bindValue);
                    }
                    else
                    {
                        node = null;
                        return false;
                    }
                }

                if (rhsInstances.Count == rhs.Count)
                {
                    // This constructor applies the numeric range check, so an out-of-range value
                    // throws ArgumentException instead of returning false.
                    node = new BOAtomicFilterNode(lhsDef, operEnum, rhsInstances.ToArray());
                    rhsInstances.Clear();
                    rhsInstances = null;
                    return true;
                }
                else
                {
                    node = null;
                    return false;
                }
            }
            else
            {
                node = new BOAtomicFilterNode(lhsDef, operEnum);
                return true;
            }
        }

        
      private static bool TryGetRealValue(BOPropertyDef pdef, string value, out object result)
        {
          Type t = pdef.TypeDef.BaseCsType;
            if (t == typeof(bool))
            {
                // Boolean properties also accept 1 and 0, written as flags.
                if (value == "1")
                {
                    value = bool.TrueString;
                }
                else if (value == "0")
                {
                    value = bool.FalseString;
                }
            }

            // An enum value is accepted either as an integer or as an enumeration member name, and
            // it is always stored as an int.
            if (pdef.TypeDef.IsEnum)
            {
                int ivalue = 0;

                if (!int.TryParse(value, out ivalue))
                {
                    BOEnumDefData edef = null;
                    if (!pdef.TypeDef.Enumeration.
                      TryGetValue(value, out edef))
                    {
                        result = null;
                        return false;
                    }
                    ivalue = edef.Value;
                }
                result = ivalue;
                return true;
            }

            try
            {
                // Conversion uses the current culture. Only cast and format failures yield false;
                // any other exception, such as an overflow, propagates.
                result = Convert.ChangeType(value, t);
            }
            catch (InvalidCastException)
            {
                result = null;
                return false;
            }
            catch (FormatException)
            {
                result = null;
                return false;
            }

            return true;
        }

        public override BOFilterNode CreateCopy()
        {
            BOAtomicFilterNode copy;

            // IsNull copies are rebuilt with an empty value array and skip the range check.
            if (Operator == AtomicOperatorEnum.IsNull)
            {
                copy = new BOAtomicFilterNode (Property,
                  AtomicOperatorEnum.IsNull);
            }
            else
            {
                object[] newValues = null;
                if (Values != null)
                {
                    newValues = new object[Values.Length];
                    for (int i = 0; i < Values.Length; ++i)
                    {
                        // This is a shallow copy: the array is new, but the value objects are
                        // shared with the source.
                        newValues[i] = Values[i];
                    }
                }
                copy = new BOAtomicFilterNode (Property,
                    Operator, newValues);
            }

            return copy;
        }
    }
    /// <summary>
    /// Represents a saved filter.
    /// </summary>
    public sealed class UserFilter : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// A constant expression describing a new filter not associated to any database
        /// entry, for the Filters table.
        /// </summary>
        public const int NEWID = -1;

        private int id;
        private string target;
        private UserFilterTask task;
        private string name;
        private string content;
        private DateTime created;
        private DateTime updated;

        /// <summary>
        /// Default constructor. Parameter-less; it leaves the shared
        /// readonly variables in an unusable state.
        /// In this state, a filter is not usable (fields must be manually populated)
        /// </summary>
        public UserFilter()
        {
            id = NEWID;
            target = null;
            name = null;
            content = null;
            created = DateTime.MinValue;
            updated = DateTime.MinValue;
            task = UserFilterTask.None;
        }

        /// <summary>
        /// Constructor used when creating a new filter
        /// </summary>
        /// <param name="id"></param>
        /// <param name="target"></param>
        /// <param name="task"></param>
        /// <param name="name"></param>
        /// <param name="content"></param>
        public UserFilter(int id, string target, UserFilterTask task, string name, string content)
        {
            this.id = id;
            this.target = target;
            this.task = task;
            this.name = name;
            this.content = content;
            this.created = DateTime.MinValue;
            this.updated = DateTime.MinValue;
        }

        /// <summary>
        /// Constructor used when updating an existing filter
        /// </summary>
        /// <param name="id"></param>
        /// <param name="target"></param>
        /// <param name="task"></param>
        /// <param name="name"></param>
        /// <param name="content"></param>
        /// <param name="created"></param>
        /// <param name="updated"></param>
        public UserFilter(int id, string target, UserFilterTask task, string name, string content, DateTime created, DateTime updated)
            : this(id, target, task, name, content)
        {
            this.created = created;
            this.updated = updated;
        }

        /// <summary>
        /// Constructor used when creating a new filters from a BOFilter object
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filter"></param>
        /// <param name="task"></param>
        /// <param name="name"></param>
        public UserFilter(int id, BOFilter filter, UserFilterTask task, string name)
        {
            this.id = id;
            this.name = name;
            this.target = filter.BOType.Name;
            this.task = task;
            this.content = CreateContentFromFilter(filter);
            this.created = DateTime.Now;
            this.updated = DateTime.MinValue;
        }

        /// <summary>
        /// Database Table ID
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Friendly name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The entity that it is targeted (base and any explicit derivate of this type)
        /// </summary>
        public string TargetEntity
        {
            get
            {
                // The target has the form "Entity/Postfix"; for example, "Order/Open" gives the
                // entity "Order" and the postfix "Open". Everything after the first '/' belongs to
                // the postfix.
                if (target.Contains('/'))
                {
                    return target.Substring(0, target.IndexOf('/'));
                }
                else
                {
                    return target;
                }
            }
            set
            {
                // Setting the entity keeps the existing postfix, so TargetPostfix is read before
                // target is replaced.
                if (!String.IsNullOrEmpty(TargetPostfix))
                {
                    target = value + "/" + TargetPostfix;
                }
                else
                {
                    target = value;
                }
            }
        }

        /// <summary>
        /// The postfix following the targeted entity.
        /// </summary>
        public string TargetPostfix
        {
            get
            {
                if (target.Contains('/'))
                {
                    return target.Substring(target.IndexOf('/') + 1);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    // A null postfix strips the "/..." suffix; an empty string keeps a trailing
                    // '/'.
                    target = TargetEntity;
                }
                else
                {
                    target = TargetEntity + "/" + value;
                }
            }
        }

        /// <summary>
        /// The complete, thus unmodifiable, target string.
        /// </summary>
        public string TargetString
        {
            get
            {
                return target;
            }
        }

        /// <summary>
        /// The task where this filter can be applied.
        /// </summary>
        public UserFilterTask Task
        {
            get
            {
                return task;
            }
        }

        /// <summary>
        /// A Base-64 encoded string, suitable for storing filters in a non-XML
        /// based database storage system. This is usually an encoded XML Serialized
        /// Filter object.
        /// </summary>
        public string ContentString
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }

        /// <summary>
        /// Creation date
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return created;
            }
        }

        /// <summary>
        /// Update date
        /// </summary>
        public DateTime UpdateDate
        {
            get
            {
                return updated;
            }
        }

        /// <summary>
        /// Obtains the Base-64 encoded string content from a BOFilter object
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static string CreateContentFromFilter(BOFilter filter)
        {
            string retval = null;

            using (MemoryStream str = new MemoryStream())
            {
                XmlSerializer ser = new XmlSerializer(typeof (BOFilter));
                ser.Serialize(str, filter);
                str.Seek(0, SeekOrigin.Begin);
                // GetBuffer can be larger than the data written, so only Length bytes are encoded.
                retval = Convert.ToBase64String(str.GetBuffer(), 0, (int)str.Length);
                str.Close();
            }

            return retval;
        }

        /// <summary>
        /// Deserializes a BOFilter from a UserFilter instance
        /// </summary>
        /// <param name="uf"></param>
        /// <returns></returns>
        public static BOFilter FromUserFilter(UserFilter uf)
        {
            byte[] b = Convert.FromBase64String(uf.content);
            BOFilter retval = null;

            using (MemoryStream str = new MemoryStream())
            {
                str.Write(b, 0, b.Length);
                str.Seek(0, SeekOrigin.Begin);
                XmlSerializer ser = new XmlSerializer(typeof (BOFilter));
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are prohibited and there is no resolver, so stored content cannot pull in
                // external entities.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader xmlReader = XmlReader.Create(str, settings))
                {
                    retval = (BOFilter)ser.Deserialize(xmlReader);
                }
                str.Close();
            }

            return retval;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            id = int.Parse(reader.GetAttribute("id"));
            name = reader.GetAttribute("name");
            target = reader.GetAttribute("target");
            string s = reader.GetAttribute("task");
            if (String.IsNullOrEmpty(s))
            {
                task = UserFilterTask.None;
            }
            else
            {
                task = (UserFilterTask)Enum.Parse(typeof(UserFilterTask), s);
            }
            // Dates are stored as invariant tick counts, which WriteXml produces; a missing
            // attribute makes long.Parse throw.
            created = new DateTime(long.Parse(reader.GetAttribute("created"), CultureInfo.InvariantCulture));
            updated = new DateTime(long.Parse(reader.GetAttribute("updated"), CultureInfo.InvariantCulture));
            // The Base-64 content is the element text. Reading it must come after all attribute
            // reads, because it moves the reader past the element.
            content = reader.ReadElementContentAsString();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("id", id.ToString());
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("target", target);
            writer.WriteAttributeString("task", task.ToString());
            writer.WriteAttributeString("created", created.Ticks.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("updated", updated.Ticks.ToString(CultureInfo.InvariantCulture));
            writer.WriteString(content);
        }

        #endregion

        #region Method overrides

        public override string ToString()
        {
            return String.Format("[{0} on {1}] {2}", id, target, name);
        }

        public override int GetHashCode()
        {
            // Hashing uses the same four fields as Equals; a null name, target or content throws
            // here.
            return id.GetHashCode() ^ name.GetHashCode() ^ target.GetHashCode() ^ ContentString.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The check requires the exact type, so subclasses never compare as equal.
            if (obj == null || obj.GetType() != typeof(UserFilter))
            {
                return false;
            }

            UserFilter other = obj as UserFilter;
            return other.id == this.id && other.name == this.name && other.target == this.target && other.ContentString == this.ContentString;
        }

        public object Clone()
        {
            UserFilter newObj = new UserFilter(id, TargetString, task, name, content, created, updated);
            return newObj;
        }

        #endregion
    }
}
