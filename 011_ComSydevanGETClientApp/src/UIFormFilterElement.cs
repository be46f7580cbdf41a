#region Using directives

using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Exceptions;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
#endregion

namespace Com.Sydevan.GET.ClientApp
{
  /// <summary>
  /// One field of a dynamic search form: property, control class, operator, parameters, current
  /// values and defaults. Elements sort by Order alone.
  /// </summary>
  public sealed class UIFormFilterElement : Object, IComparable
  {
    private int _order;
    private BOPropertyDef _propdef;
    private string _visualClass;
    private AtomicOperatorEnum _operator;
    private string _mask;
    private StringDictionary _params;
    private bool _advanced;
    private List<object> _defaults;
    private bool _dynop;
    private List<object> _values;

    /// <summary>
    /// Order for the item in the dynamic search form 
    /// </summary>
    public int Order
    {
      get { return _order; }
    }
    /// <summary>
    /// Name of the property this filter element persists its condition for.
    /// </summary>
    public string PropertyName
    {
      get { return _propdef.Name; }
    }
    /// <summary>
    /// A reference to the property definition itself.
    /// </summary>
    public BOPropertyDef PropertyDef
    {
      get { return _propdef; }
    }
    /// <summary>
    /// The visual type for the atomic condition.
    /// </summary>
    public string VisualClassName
    {
      get { return _visualClass; }
    }
    /// <summary>
    /// The operator to choose for the atomic filter.
    /// </summary>
    public AtomicOperatorEnum Operator
    {
      get { return _operator; }
      set { _operator = value; }
    }
    /// <summary>
    /// A mask string to use in a composite order (e.g. "{0} = {1} AND {2} =' A PARAM '")
    /// </summary>
    public string Mask
    {
      get { return _mask; }
      set { _mask = value; }
    }
    public string Mnemonic
    {
      get { return "m_property_" + PropertyName; }

    }
    public string ControlClassName
    {
      get { return _visualClass; }
      set { _visualClass = value; }
    }

    public bool IsAdvanced
    {
      get { return _advanced; }
    }
    public bool DynamicOperator { get { return _dynop; }
      set { _dynop = value; }
    }

    public string Parameters
    {
      set
      {
        string name, value2;

        // Extract the list of values as the last optional parameter.
        int first = value.IndexOf('{');
        int last = -1;
        if (first != -1)
        {
          last = value.IndexOf('}', first + 1);
          if (last == -1)
          {
            throw new UserInterfaceException("Unterminated list of values in params");
          }
          _params.Add("values", value.Substring(first, last - first));
          value = value.Remove(first, last - first + 1);
        }
        // Then extract standard parameters
        foreach (string param in value.Split(','))
        {
          // Empty pieces, such as the one left where the list was removed, are skipped. Every
          // other piece must contain '=', or Substring throws. StringDictionary.Add throws on a
          // repeated name, and it treats names case-insensitively.
          if (param.Length > 0)
          {
            name = param.Substring(0, param.IndexOf('='));
            // Special values are resolved once, here, so "#NOW" keeps the time at which the
            // parameters were set, not the time of the search.
            value2 = ParseSpecialValues(param.Substring(param.IndexOf('=') + 1)).ToString();
            _params.Add(name, value2);
          }
        }
      }
      get
      {
        if (_params.Count == 0)
          return String.Empty;

        // Rebuilds a "name=value,name=value" string and drops the leading comma. The pairs come
        // out in dictionary order, not in input order, and names come back lower-cased.
        string pairs = String.Empty;
        foreach (string s in _params.Keys)
          pairs += "," + s + "=" + _params[s];

        return pairs.Substring(1);
      }
    }

    /// <summary>
    /// Strings not starting with '#' come back unchanged. The text after '#' must match a
    /// SpecialValuesEnum member exactly, or Enum.Parse throws. Example: "#YEAR_NOW" gives the
    /// current year as an int.
    /// </summary>
    public static object ParseSpecialValues(string p)
    {
      if (!p.StartsWith("#"))return p;

      SpecialValuesEnum sve = (SpecialValuesEnum)(Enum.Parse(typeof(SpecialValuesEnum), (p.Substring(1))));
      switch (sve)
      {
        case SpecialValuesEnum.DAY_NOW:
          return System.DateTime.Now.Day;
        case SpecialValuesEnum.MONTH_NOW:
          return System.DateTime.Now.Month;
        case SpecialValuesEnum.NOW:
          return System.DateTime.Now;
        case SpecialValuesEnum.YEAR_NOW:
          return System.DateTime.Now.Year;
        default: return string.Empty;
       
      }
    }


    public StringDictionary ParametersList
    {
      get { return _params; }
    }




    public List<object> Values
    {
      get { return _values; }
      // Copies the given sequence, so later changes to the caller's list do not reach this
      // element. Assigning null throws.
      set { _values = new List<object>(value); }
    }

    #region Constructor

    public UIFormFilterElement(BOPropertyDef property, string visual, int order, AtomicOperatorEnum oper)
      : this(property, visual, order, oper, false)
    {
    }
    public UIFormFilterElement(BOPropertyDef property, string visual, int order, AtomicOperatorEnum oper, bool advanced)
    {
      _propdef = property;
      _visualClass = visual;
      _order = order;
      _operator = oper;
      _values = new List<object>();
      _advanced = advanced;
      _params = new StringDictionary();
      _defaults = new List<object>();
    }

    public string this[string paramName]
    {
      get
      {
        if (HasParameter(paramName))
        {
          return _params[paramName];
        }
        else
        {
          return null;
        }
      }
    }

    public bool HasParameter(string paramName)
    {
      return _params.ContainsKey(paramName);
    }

    /// <summary>
    /// Try to convert a parameter to a specific type, using a static tryparse method if one exists,
    /// or the standard Convert utility otherwise.
    /// </summary>
    /// <returns>True in case of success, false otherwise.</returns>
    public bool GetParameter<T>(string paramName, out T converted)
    {
      converted = default(T);
      if (!HasParameter(paramName))
        return false;

      // Only a static TryParse with parameters (object, T) is picked up. The parsed value comes
      // back through the second slot of the argument array.
      MethodInfo tryParse = typeof(T).GetMethod("TryParse", new Type[] { typeof(object), typeof(T) });
      if (tryParse != null && tryParse.IsStatic)
      {
        //a specific cast method exists...
        object[] parms = new object[] { this[paramName], null };
        bool success = (bool)tryParse.Invoke(null, parms);
        if (success)
          converted = (T)parms[1];
        return success;

      }
      else
      {
        //more generic cast method: may through exceptions  for invalid formats
        try
        {
          // Only InvalidCastException is turned into false. Other exceptions from ChangeType, such
          // as format or overflow errors, reach the caller.
          converted = (T)Convert.ChangeType(this[paramName], typeof(T));
          return true;
        }
        catch (InvalidCastException)
        {
          converted = default(T);
          return false;
        }
        
      }
     
    }

    public string FormatString
    {
      get { return this["format"]; }
    }

    #endregion

    #region Operators

    /// <summary>
    /// Replaces all current values with at most one value. A null value leaves the list empty.
    /// </summary>
    public void SetValue(object value)
    {
			if (_values != null)
				_values.Clear();
			else
				_values = new List<object>();
      if (value != null)
      {
        // bool.Parse throws unless "usekeys" reads true or false. With keys, the value is stored
        // as text.
        if (ParametersList["usekeys"] != null && bool.Parse(ParametersList["usekeys"]))
        {
          if (ParametersList["format"] != null)
          {
            if (ParametersList["format"].Contains("$"))//Replace the $ with a {0}
            {
              // Each '$' in the format is replaced by the value and a trailing '*' is added.
              // Example: format "AB$" with value 12 stores "AB12*".
              string tmpMask = ParametersList["format"].Replace("$", "{0}");
              string mask = string.Format(tmpMask, value);
              _values.Add(string.Format("{0}*", mask));
            }
            else
            {
              _values.Add(string.Format("{0}", value));
            }
          }
          else
          {
            _values.Add(string.Format("{0}", value));            
          }          
        }
        else
        {
          // Without keys, the value is cast to the property's base type.
          _values.Add(BOBaseTypeInfo.Cast(_propdef.TypeDef.BaseType, value));
        }

      }
    }

    public void SetValues(object v1, object v2)
    {
      // When setting the value for a numeric or date, we'll accept two values so as to
      // spawn from a value to another value - deprecated
      if (_values == null)
        _values = new List<object>(2);

      Values.Clear();
      BOBaseTypeEnum type = _propdef.TypeDef.BaseType;
      Values.Add(BOBaseTypeInfo.Cast(type, v1));
      Values.Add(BOBaseTypeInfo.Cast(type, v2));
    }
    public void SetValues(object v1, object v2, object v3)
    {
      // When setting the value for a numeric or date, we'll accept two values so as to
      // spawn from a value to another value
      if (_values == null)
        _values = new List<object>(2);

      Values.Clear();
      BOBaseTypeEnum type = _propdef.TypeDef.BaseType;
      Values.Add(BOBaseTypeInfo.Cast(type, v1));
      Values.Add(BOBaseTypeInfo.Cast(type, v2));
      Values.Add(BOBaseTypeInfo.Cast(type, v3));
    }

    public void SetValues(IEnumerable<object> vals)
    {
      if (_values == null)
        _values = new List<object>();

      Values.Clear();
      BOBaseTypeEnum type = _propdef.TypeDef.BaseType;
      // For enum properties every item is cast. Otherwise, BOEnumDefData items contribute their
      // Value and the rest are cast.
      if (_propdef.TypeDef.IsEnum)
      {
        foreach (object val in vals)
          Values.Add(BOBaseTypeInfo.Cast(type, val));
      }
      else
      {
        foreach (object val in vals)
        {
          if (val is BOEnumDefData)
            Values.Add((val as BOEnumDefData).Value);
          else
            Values.Add(BOBaseTypeInfo.Cast(type, val));
        }
      }
    }

    public object GetValue()
    {
      if (_values == null)
        return null;

      if (_values.Count == 0)
        return null;

      return _values[0];
    }

    public object GetValue(int index)
    {
      // An index out of range, or a reset value list, gives null instead of an exception.
      if (_values == null || index < 0 || index >= _values.Count)
        return null;

      return _values[index];
    }

    #endregion

    public override string ToString()
    {
      StringBuilder buf = new StringBuilder("UIFormFilterElement {");
      buf.Append("BOType=");
      buf.Append(PropertyName);
      buf.Append(" VType=");
      buf.Append(VisualClassName);
      buf.Append(" Oper=");
      buf.Append(Operator.ToString());
      buf.Append(" Order=");
      buf.Append(Order);
      buf.Append(" Advanced=");
      buf.Append(IsAdvanced);
      buf.AppendFormat(" Parms=[{0}]", Parameters);
      buf.Append("}");

      return buf.ToString();
    }

    #region Defaults

    /// <summary>
    /// Add a value to this element's default values, allowing to persist default values for the notification of changes of this element, and thus support
    /// changes for the UI.
    /// </summary>
    public bool AddDefault(object dflt)
    {
      // Defaults are kept unique by Equals, so adding one twice returns false.
      if (_defaults.Contains(dflt))
        return false;

      _defaults.Add(dflt);
      return true;
    }
    /// <summary>
    /// Remove a value previously added as a default value for this element.
    /// </summary>
    public bool RemoveDefault(object dflt)
    {
      if (!_defaults.Contains(dflt))
        return false;
      _defaults.Remove(dflt);
      return true;
    }
    /// <summary>
    /// Set the default values for this element replacing any previous default values, allowing to set default values
    /// for the notification of changes of this element, and thus support changes for the UI.
    /// </summary>
    public void SetDefaults(IEnumerable<object> dflts)
    {
      _defaults.Clear();
      // Unlike AddDefault, this does not check for duplicates.
      _defaults.AddRange(dflts);
    }
    /// <summary>
    /// Get all default values for this element.
    /// </summary>
    public IEnumerable<object> DefaultValues
    {
      get { return _defaults; }
    }
    /// <summary>
    /// Clear all default values for this element.
    /// </summary>
    public void ClearDefaults()
    {
      _defaults.Clear();
    }
    /// <summary>
    /// Get the number of defaultvalues for this element
    /// </summary>
    public int DefaultCount
    {
      get { return _defaults.Count; }
    }
    /// <summary>
    /// Get a string representation of all default values for this element
    /// </summary>
    public string DefaultString
    {
      get
      {
        List<string> buf = new List<string>();
        foreach (object obj in _defaults)
          buf.Add(obj.ToString());

        return string.Join(";", buf.ToArray());
      }
    }
    /// <summary>
    /// Get the first default value, if any exist.
    /// </summary>
    public object FirstDefaultValue
    {
      get
      {
        if (_defaults.Count >= 1)
          return _defaults[0];
        else
          return null;
      }
    }

    #endregion

    #region IComparable Members

    public int CompareTo(object obj)
    {
      if (obj == null)
        throw new ArgumentNullException();

      if ((UIFormFilterElement)obj == null)
        throw new ArgumentException();

      // Only Order is compared, so two elements with the same order compare as equal.
      return _order.CompareTo(((UIFormFilterElement)obj).Order);
    }

    #endregion

    #region Internal

    internal void ResetValue()
    {
      if (_values != null)
        _values.Clear();
      // After this, Values returns null and GetValue returns null until a value is set again.
      _values = null;
    }

    /// <summary>
    /// Makes the current values an in-order copy of the defaults, or leaves them empty when there
    /// are no defaults.
    /// </summary>
    internal void ResetDefault()
    {
      if (_values != null)
        _values.Clear();
      else
        _values = new List<object>();
      //set it according to the default
      if (_defaults.Count > 0)
      {
        foreach (object d in _defaults)
        {
          _values.Add(d);
        }
      }
    }

    #endregion

    private enum SpecialValuesEnum
    {
      NOW = 0,
      DAY_NOW = 1,
      MONTH_NOW = 2,
      YEAR_NOW = 3
    }
  }
}
