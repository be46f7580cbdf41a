/*
 * Defines named data types for business-object properties. BOBaseTypeInfo maps each base kind to
 * the CLR type that holds its values. BOTypeDef adds to a kind the optional bounds, display mask,
 * length limit, enumeration, special values and reference table, and uses them to normalize
 * numbers onto a 0 to 1 scale, turn values into display strings or keys, and compare values.
 * WriteXml and FromXml round-trip one Type element, converting bounds through the invariant
 * culture, and BOTypeDefList stores the definitions by name and reads or writes the enclosing
 * Types element.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary {
    #region BOBaseTypeInfo

    public static class BOBaseTypeInfo 
    {
        /// <summary>
        /// Indexed by the enum's integer value, so the entries must stay in the same order as
        /// BOBaseTypeEnum; Enum values are held as int and Dimension values as a plain object.
        /// </summary>
        private static Type[] _csTypes = 
	    new Type[] {
		typeof(int), 		// Integer,
		typeof(double),		// Float,
		typeof(bool),		// Boolean,
		typeof(int),		// Enum
		typeof(string),		// String
		typeof(DateTime),	// DateTime
		typeof(decimal),	// Money		    
		typeof(object),		// Dimension
		typeof(object[]),	// Vector
		typeof(object[][]),	// Table
		typeof(string)		// XML
	    };

        public static Type CsTypeOf (BOBaseTypeEnum t) 
	{
	    return _csTypes[(int) t];
	}

	/// <summary>
	/// Null and DBNull both give null. Other values are converted with invariant number formatting,
	/// so the string "0.5" becomes the double 0.5 for Float whatever the current culture is.
	/// </summary>
	public static object Cast (BOBaseTypeEnum t, object val)
	{
	    if (val == null || val is DBNull)
		return null;

	    return Convert.ChangeType (val, CsTypeOf (t), NumberFormatInfo.InvariantInfo);
	}
    }

    #endregion BOBaseTypeInfo

    public class BOTypeDef
    {
	#region Constants -----------------------------------------------------------------

	/// <summary>
	/// Sentinel meaning no length limit; WriteXml omits the length attribute when it is set, and
	/// FromXml restores it when the attribute is absent.
	/// </summary>
	public const int AnyLength = Int32.MinValue;


	private const string xmlElmtName = "Type";
	private const string xmlElmtSpecialValue = "SpecVal";

	private const string xmlAttrName = "name";
	private const string xmlAttrBaseType = "basetype";
	private const string xmlAttrLength = "length";
	private const string xmlAttrMask = "mask";
	private const string xmlAttrMinVal = "min";
	private const string xmlAttrMaxVal = "max";
	private const string xmlAttrReferenceTable = "reftable";
	private const string xmlAttrGradientReverse = "grev";

	private const string xmlAttrValue = "value";
	private const string xmlAttrMnemonic = "mnemonic";

	#endregion ------------------------------------------------------------------------


	#region Private members -----------------------------------------------------------

	private string 	_name;
        private BOBaseTypeEnum 	_type;
        private object 	_minValue;		
        private object 	_maxValue;		
	/// <summary>
	/// Stays null until the first AddSpecialValue call; HasSpecialValues and the lookups test for
	/// that.
	/// </summary>
	private Dictionary<object, string> _sv;	// Special Values
	private BOEnumDef 	_enum;		// Enumeration definition

	private string 		_mask;		// Mask for string representation.
	private int 		_length;	// Max length of a string.
	private string		_reftable;	// external reference table

	private bool gradientReverse;

	#endregion ------------------------------------------------------------------------


	#region Construction methods ------------------------------------------------------

	/// <summary>
	/// Every other constructor chains here, so every type starts with no length limit, no
	/// enumeration and no special values.
	/// </summary>
	public BOTypeDef (string name, BOBaseTypeEnum type)
        {
	    this._name = name;
	    this._type = type;
	    this._length = AnyLength;
	    this._enum = null;
	    this._sv = null;
        }

	public BOTypeDef (string name, int minVal, int maxVal) : this (name, BOBaseTypeEnum.Integer)
	{
	    this._minValue = minVal;
	    this._maxValue = maxVal;
	}

	public BOTypeDef (string name, double minVal, double maxVal) : this (name, BOBaseTypeEnum.Float)
	{
	    this._minValue = minVal;
	    this._maxValue = maxVal;
	}

        public BOTypeDef (string name, DateTime minDate, DateTime maxDate) : this (name, BOBaseTypeEnum.DateTime)
	{
	    this._minValue = minDate;
	    this._maxValue = maxDate;
	}

	public BOTypeDef (string name, BOEnumDef en) : this (name, BOBaseTypeEnum.Enum)
        {
	    this._enum = en;
        }

	public BOTypeDef (string name, string mask, int length) : this (name, BOBaseTypeEnum.String)
        {
	    this._mask = mask;
	    this._length = length;
        }


	/// <summary>
	/// Used for Dimension, Vector and Table types; FormatValue prefixes their values with this
	/// table name.
	/// </summary>
	public BOTypeDef (string name, BOBaseTypeEnum type, string reftable) 
	    : this (name, type)
	{
	    _reftable = reftable;
	}

	#endregion ------------------------------------------------------------------------


	public bool IsEnum { get { return _type == BOBaseTypeEnum.Enum; } } 


	public bool IsExternalReference
	{
	    get { return _type == BOBaseTypeEnum.Dimension ||
			 _type == BOBaseTypeEnum.Vector ||
			 _type == BOBaseTypeEnum.Table; }
	}


	#region Simple properties ---------------------------------------------------------

        public string Name 
	{
	    get {return _name;}
	}

	public bool ReverseGradient
	{
	    get {return gradientReverse;}
	    set {gradientReverse = value;}
	}

	public object MaxVal 
	{
	    get {return _maxValue;}
	    set {_maxValue = value;}
	}

	public object MinVal 
	{
	    get {return _minValue;}
	    set {_minValue = value;}
	}

	public BOBaseTypeEnum BaseType 
	{
	    get {return _type;}
	}

	public Type BaseCsType 
	{
	    get { return BOBaseTypeInfo.CsTypeOf (_type); }
	}

	public string Mask
	{
	    get {return _mask;}
	    set {_mask = value;}
	}

	public int Length
	{
	    get {return _length;}
	    set {_length = value;}
	}

	public BOEnumDef Enumeration
	{
	    get {return _enum;}
	}


	public string ReferenceTable
	{
	    get { return _reftable; }
	}

	#endregion ------------------------------------------------------------------------


	#region Type characteristics ------------------------------------------------------

	/// <summary>
	/// Money counts as numeric and as floating point even though its CLR type is decimal.
	/// </summary>
	public bool IsNumeric
        {
	    get {return _type == BOBaseTypeEnum.Float || 
			_type == BOBaseTypeEnum.Integer || 
			_type == BOBaseTypeEnum.Money;}
	}

	public bool IsFloatingPoint 
	{
	    get { return _type == BOBaseTypeEnum.Float || _type == BOBaseTypeEnum.Money; }
	}


	/// <summary>
	/// A weight type is a Float or Money type whose bounds parse as numbers and are exactly 0 and
	/// 1.
	/// </summary>
	public bool IsWeight
	{
	    get
	    {
		if (!this.IsFloatingPoint)
		    return false;

		if (!this.IsNormalizable)
		    return false;

		return Convert.ToDouble (this.MinVal) == 0 && 
			Convert.ToDouble (this.MaxVal) == 1;
	    }
	}

	#endregion ------------------------------------------------------------------------


	#region Special Values ------------------------------------------------------------
	
	public bool HasSpecialValues 
	{
	    get { return this._sv != null; }
	}

	/// <summary>
	/// Reads _sv without a null check, so callers must test HasSpecialValues first.
	/// </summary>
	public IEnumerable<object> SpecialValues 
	{
	    get { return _sv.Keys; }
	}


	/// <summary>
	/// True only when both bounds are set and their text parses as a double; DateTime bounds, whose
	/// text doesn't parse, therefore make a type non-normalizable.
	/// </summary>
	public bool IsNormalizable 
	{
	    get {
		if (_minValue == null || _maxValue == null)
		    return false;

		double tmp;
		if (! Double.TryParse (_minValue.ToString(), out tmp))
		    return false;

		if (! Double.TryParse (_maxValue.ToString(), out tmp))
		    return false;

		return true;
            }
	}

	/// <summary>
	/// Maps a value linearly onto the bounds: with min 10 and max 20, the value 15 gives (15 - 10)
	/// / (20 - 10) = 0.5. Values outside the bounds give results below 0 or above 1. A null or
	/// unparsable value or bound gives NaN. Parsing uses the current culture.
	/// </summary>
	public double NormalizeValue (object value)
	{
	    if (value == null)
		return Double.NaN;

	    double val;
	    if (! Double.TryParse (value.ToString(), out val)) 
		return Double.NaN;

	    double vmin, vmax;

	    if (! Double.TryParse (_minValue.ToString(), out vmin))
		return Double.NaN;

	    if (! Double.TryParse (_maxValue.ToString(), out vmax))
		return Double.NaN;

	    return (val - vmin) / (vmax - vmin);
	}

    	/// <summary>
    	/// Inverse of NormalizeValue: with min 10 and max 20, 0.5 gives 10 + 0.5 * 10 = 15, which
    	/// is then converted to T, for example int.
    	/// </summary>
    	public T DenormalizeValue<T> (double value)
	{
	    double vmin = Convert.ToDouble (_minValue);
	    double vmax = Convert.ToDouble (_maxValue);
	    double val = vmin + value * (vmax - vmin);

	    return (T) Convert.ChangeType( val, typeof (T) );
	}

	#endregion ------------------------------------------------------------------------


	#region Utility methods -----------------------------------------------------------

	public static Type GetBaseType (BOBaseTypeEnum typecode)
	{
	    return BOBaseTypeInfo.CsTypeOf (typecode);
	}


	public override string ToString ()
	{
	    return "TYPEDEF(" + this.Name + "," + this.BaseType + ")";
	}


	/// <summary>
	/// Returns display text or, for enums, booleans and special values, a key built from the type
	/// name; a null value gives null.
	/// </summary>
	public string FormatValue (object value, NumberFormatInfo dfltNumberFormat)
	{
	    if (value == null) return null;

	    switch (_type) {

		case BOBaseTypeEnum.Float:	    
		    // A special value is rendered as the key m_sv_{type name}_{mnemonic} instead of as a
		    // number.
		    if (IsSpecialValue (value))
			return string.Format("m_sv_{0}_{1}", this.Name, this.GetMnemonic (value));

		    double dValue = Convert.ToDouble(value);

		    // A mask is applied in the invariant culture. Otherwise two decimals are shown and
		    // negatives are wrapped in parentheses, so -3.5 gives (-3.50) with the current
		    // culture's decimal separator.
		    if (!string.IsNullOrEmpty (Mask))
			return dValue.ToString (Mask, CultureInfo.InvariantCulture);
		    return dValue.ToString ("#0.00;(-#0.00)");

		case BOBaseTypeEnum.Integer:	    
		    if (IsSpecialValue (value))
			return string.Format("m_sv_{0}_{1}", this.Name, this.GetMnemonic (value));

		    if (!string.IsNullOrEmpty (Mask))
			return Convert.ToInt32 (value).ToString (Mask, CultureInfo.InvariantCulture);
		    // Without a mask, the integer is printed in the current UI culture.
		    return Convert.ToInt32 (value).ToString (CultureInfo.CurrentUICulture);

		case BOBaseTypeEnum.String:	    
		case BOBaseTypeEnum.XML:
		    return value.ToString ();

		case BOBaseTypeEnum.Money:
		    // Always uses the same pattern whatever the mask: digit grouping, two decimals and
		    // negatives in parentheses.
		    return Convert.ToDecimal(value).ToString ("###,###,###,##0.00 €;(-###,###,###,##0.00 €)",
			CultureInfo.InvariantCulture);

		case BOBaseTypeEnum.Enum:	    
		    // Returns the key m_{type name}_{value}, not the enumeration's label.
		    return string.Format("m_{0}_{1}", this.Name, value.ToString());

		case BOBaseTypeEnum.DateTime:
		    // The value is unboxed, so it must be a DateTime; when a mask is set it is applied in
		    // the invariant culture.
		    if (Mask != null) {
			DateTime dt2 = (DateTime)value;
			return dt2.ToString (Mask, CultureInfo.InvariantCulture);
		    }
		    else
			return ((DateTime)value).ToString (CultureInfo.CurrentUICulture);

		case BOBaseTypeEnum.Boolean:
		    return string.Format ("m_{0}", value.ToString ());

		case BOBaseTypeEnum.Dimension:
		case BOBaseTypeEnum.Vector:
		case BOBaseTypeEnum.Table:
		    // External references print as table:value, using the reference table name.
		    return string.Format ("{0}:{1}", _reftable, value.ToString());
	    }

	    // If this point is reached... fail
	    return null;
	}

	#endregion ------------------------------------------------------------------------


	public bool IsSpecialValue (object obj)
	{
	    if (_sv == null)
		return false;

	    return _sv.ContainsKey (obj);
	}

	/// <summary>
	/// Creates the dictionary on first use; a value already present keeps its first mnemonic, and
	/// later ones are ignored.
	/// </summary>
	public void AddSpecialValue (object sv, string mnemonic)
	{
	    if (_sv == null)
		_sv = new Dictionary<object, string>();

	    if (!_sv.ContainsKey (sv))
		_sv.Add (sv, mnemonic);

	}

	/// <summary>
	/// Null when there are no special values or the value isn't one of them.
	/// </summary>
	public string GetMnemonic (object sv)
	{
	    if (_sv == null)
		return null;

	    if (!_sv.ContainsKey (sv))
		return null;

	    return _sv[sv];
	}

	/// <summary>
	/// Nulls sort before any value, or after when reverse is set. Non-null values are unboxed by
	/// base type, so they must be exactly int for Integer, double for Float and long for Dimension,
	/// Vector and Table. Kinds with no case, such as Money, compare as equal. The result is negated
	/// when reverse is set.
	/// </summary>
	public int Compare (object v1, object v2, bool reverse)
	{
	    if (v1 == null && v2 == null)
		return 0;
	    if (v1 == null)
		return reverse ? 1 : -1;
	    if (v2 == null)
		return reverse ? -1 : 1;

	    int res;
	    switch (this.BaseType) {
		case BOBaseTypeEnum.Integer:
		    res = Comparer<int>.Default.Compare ((int)v1, (int)v2);
		    break;

		case BOBaseTypeEnum.Float:
		    res = Comparer<double>.Default.Compare ((double)v1, (double)v2);
		    break;

		case BOBaseTypeEnum.String:
		case BOBaseTypeEnum.Enum:
		case BOBaseTypeEnum.XML:
		    res = string.Compare (v1.ToString(), v2.ToString (),
			CultureInfo.InvariantCulture, CompareOptions.None);
		    break;

		case BOBaseTypeEnum.Boolean:
		    // true sorts before false: comparing true with false gives -1.
		    res = ((bool)v1 != (bool)v2) ? ((bool)v1 ? -1 : 1) : 0;
		    break;

		case BOBaseTypeEnum.DateTime:
		    // Only the sign of the tick difference is kept, so the result is -1, 0 or 1.
		    TimeSpan diff = (DateTime)v1 - (DateTime)v2;
		    res = Math.Sign (diff.Ticks);
		    break;

		case BOBaseTypeEnum.Vector:
		case BOBaseTypeEnum.Dimension:
		case BOBaseTypeEnum.Table:
		    res = Comparer<long>.Default.Compare ((long)v1, (long)v2);
		    break;

		default:
		    res = 0;
		    break;
	    }

	    return reverse ? (-res) : res;
	}

	#region Xml methods ---------------------------------------------------------------

	/// <summary>
	/// Optional attributes are written only when set. Bounds use invariant formatting so that
	/// FromXml's Cast reads them back the same way. Special values become SpecVal children holding
	/// the value's ToString text and its mnemonic.
	/// </summary>
	internal void WriteXml (XmlWriter writer)
	{
	    writer.WriteStartElement (xmlElmtName);
	    writer.WriteAttributeString (xmlAttrName, this.Name);
	    writer.WriteAttributeString (xmlAttrBaseType, this.BaseType.ToString());

	    if (this.Length != AnyLength)
		writer.WriteAttributeString (xmlAttrLength, this.Length.ToString());

	    if (this.Mask != null)
		writer.WriteAttributeString (xmlAttrMask, this.Mask);

	    if (this.MinVal != null)
		writer.WriteAttributeString (xmlAttrMinVal, Convert.ToString (this.MinVal, NumberFormatInfo.InvariantInfo));

	    if (this.MaxVal != null)
		writer.WriteAttributeString (xmlAttrMaxVal, Convert.ToString (this.MaxVal, NumberFormatInfo.InvariantInfo));

	    if (this._reftable != null)
		writer.WriteAttributeString (xmlAttrReferenceTable, this._reftable);

	    // Always written, so the flag survives a round trip even when it is false.
	    writer.WriteAttributeString (xmlAttrGradientReverse, this.ReverseGradient.ToString());

	    if (this.BaseType == BOBaseTypeEnum.Enum)
		this.Enumeration.WriteXml (writer);

	    if (_sv != null) 
	    {
		foreach (object keyVal in _sv.Keys) 
		{
		    writer.WriteStartElement (xmlElmtSpecialValue);
		    writer.WriteAttributeString (xmlAttrValue, keyVal.ToString ());
		    writer.WriteAttributeString (xmlAttrMnemonic, _sv[keyVal]);
		    writer.WriteEndElement ();
		}
	    }

	    writer.WriteEndElement ();
	}


	/// <summary>
	/// Reads one Type element and leaves the reader on the node after it. The basetype attribute
	/// must name a BOBaseTypeEnum member, or Enum.Parse throws. The constructor is chosen by kind:
	/// reference kinds get their table, Enum reads its nested definition or gets an empty one, and
	/// other kinds read their SpecVal children.
	/// </summary>
	internal static BOTypeDef FromXml (XmlReader reader)
	{
	    if (! reader.IsStartElement (xmlElmtName))
		throw new XmlException ("Expecting <Type ...> node");

	    string name = reader.GetAttribute (xmlAttrName);

	    BOBaseTypeEnum baseType = 
		(BOBaseTypeEnum) Enum.Parse (typeof (BOBaseTypeEnum), 
		    reader.GetAttribute (xmlAttrBaseType));

	    int length;
	    if (reader.GetAttribute (xmlAttrLength) != null)
		 length = Int32.Parse (reader.GetAttribute (xmlAttrLength));
	    else 
		 length = AnyLength;

	    // Bounds are converted to the base kind's CLR type in the invariant culture; a missing
	    // attribute gives null.
	    object minVal = BOBaseTypeInfo.Cast (baseType, reader.GetAttribute (xmlAttrMinVal));
	    object maxVal = BOBaseTypeInfo.Cast (baseType, reader.GetAttribute (xmlAttrMaxVal));
	    string mask = reader.GetAttribute (xmlAttrMask);
	    string reftable = reader.GetAttribute (xmlAttrReferenceTable);

	    bool gradReverse = false;
	    // A missing grev attribute leaves the flag false; any other text must parse as a boolean.
	    if (reader.GetAttribute (xmlAttrGradientReverse) != null)
		gradReverse = Boolean.Parse (reader.GetAttribute (xmlAttrGradientReverse));

	    BOTypeDef typeDef;
	    if (baseType == BOBaseTypeEnum.Dimension ||
		baseType == BOBaseTypeEnum.Vector ||
		baseType == BOBaseTypeEnum.Table)
		typeDef = new BOTypeDef (name, baseType, reftable);
	    else
	    if (baseType == BOBaseTypeEnum.Enum) {
		if (! reader.IsEmptyElement) {
		    reader.Read ();
		    reader.MoveToContent ();
		    BOEnumDef enums = BOEnumDef.FromXml(reader);
		    typeDef = new BOTypeDef (name, enums);
		}
		else {
		    typeDef = new BOTypeDef (name, new BOEnumDef());
		}
	    }
	    else {
		typeDef = new BOTypeDef (name, baseType);
		if (!reader.IsEmptyElement) {
		    reader.Read ();
		    reader.MoveToContent ();

		    while (reader.IsStartElement (xmlElmtSpecialValue)) {
			// Converted in the current culture, matching the ToString text that WriteXml produces
			// for the key.
			object val = Convert.ChangeType (
			    reader.GetAttribute (xmlAttrValue), typeDef.BaseCsType);
			string mnemonic = reader.GetAttribute (xmlAttrMnemonic);
			typeDef.AddSpecialValue (val, mnemonic);
			reader.Skip ();
			reader.MoveToContent ();
		    }
		}
	    }

	    // Whether the reader is still on the start tag or has reached the closing tag after the
	    // children, Skip leaves it on the node after this Type element.
	    reader.Skip ();
	    reader.MoveToContent ();

	    // These are set after construction, so they override the constructor's defaults for every
	    // kind, including the length restored from the file.
	    typeDef.MinVal = minVal;
	    typeDef.MaxVal = maxVal;
	    typeDef.Length = length;
	    typeDef.Mask = mask;
	    typeDef.ReverseGradient = gradReverse;

	    return typeDef;
	}

	#endregion ------------------------------------------------------------------------
    }


    [Serializable] 
    public sealed class BOTypeDefList : 
	Dictionary<string, BOTypeDef>
    {
	/// <summary>
	/// Unlike BORelationDefList.ToArray, an empty list gives an empty array, not null.
	/// </summary>
	public BOTypeDef[] ToArray ()
	{
	    BOTypeDef[] res = new BOTypeDef[this.Count];
	    int ndx = 0;

	    foreach (BOTypeDef def in this.Values) {
		res[ndx++] = def;
	    }

	    return res;
	}

	#region Utility methods -----------------------------------------------------------

	public override string ToString ()
	{
	    return "BOTypeDefList(" + this.Count + ")";
	}

	#endregion ------------------------------------------------------------------------

	#region Xml methods ---------------------------------------------------------------

	internal void WriteXml (XmlWriter writer)
	{
	    writer.WriteStartElement ("Types");
	    writer.WriteWhitespace ("\r\n");

	    foreach (BOTypeDef def in this.Values) {
		def.WriteXml(writer);
		writer.WriteWhitespace ("\r\n");
	    }

	    writer.WriteEndElement ();
	    writer.WriteWhitespace ("\r\n");
	}

	/// <summary>
	/// Reads a Types element; a repeated type name makes Dictionary.Add throw.
	/// </summary>
	internal static BOTypeDefList FromXml (XmlReader reader) 
	{
	    if (! reader.IsStartElement ("Types"))
		throw new XmlException ("Expecting <Types> node");

	    BOTypeDefList typeDefs  = new BOTypeDefList ();

	    // Read before moving, since afterwards the flag would describe the next node.
	    bool isEmpty = reader.IsEmptyElement;

	    reader.Read();
	    reader.MoveToContent();

	    // continue if element is not empty

	    if (! isEmpty)
		while (reader.NodeType != XmlNodeType.EndElement) {
		    BOTypeDef def = BOTypeDef.FromXml (reader);
		    typeDefs.Add (def.Name, def);
		}

	    reader.ReadEndElement ();
	    reader.MoveToContent();
	    
	    return typeDefs;
	}

	#endregion ------------------------------------------------------------------------
    }
}
