/*
 * Describes a relation between two entity definitions: the source and destination entity types, a
 * role name for each end, the inherited property list and KPI category tree, and an optional
 * weight variable chosen among the relation's own properties. The role helpers translate between
 * BORole values, entity definitions and role names, and treat a relation whose two ends are the
 * same entity as playing either role. FromXml rebuilds an instance from a Relation element in a
 * fixed order: it resolves entity names against an already loaded entity list, reads the
 * properties, then the categories, and only then resolves the weight variable, which needs the
 * properties in place. WriteXml emits the same layout.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Xml;

using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary {
    public class BORelationDef : BODef {

	#region Constants -----------------------------------------------------------------

	private const string xmlElement = "Relation";
	private const string xmlAttrName = "name";
	private const string xmlAttrSrc = "source";
	private const string xmlAttrSrcRole = "sourceRole";
	private const string xmlAttrTgt = "target";
	private const string xmlAttrTgtRole = "targetRole";

	private const string xmlAttrWeightVar = "weightVariable";

	#endregion ------------------------------------------------------------------------


        /// <summary>
        /// The ends are set only by the constructor and have no setters, so a relation can't be
        /// re-pointed after creation; the role names stay writable.
        /// </summary>
        private BOEntityDef _srcType;
        private BOEntityDef _destType;

	private string _srcRole;
	private string _destRole;


        public BOEntityDef SrcType
        {
            get { return _srcType; }
        }

        public BOEntityDef DestType
        {
            get { return _destType; }
        }

        public string SrcRole
        {
            get { return _srcRole; }
            set { _srcRole = value; }
        }

        public string DestRole
        {
            get { return _destRole; }
            set { _destRole = value; }
        }

	/// <summary>
	/// True when both ends are the same entity and carry the same role name, as in a relation from
	/// an entity to itself with one role name on both sides; string == compares by value.
	/// </summary>
	public bool IsSymmetric 
	{
	    get { return SrcType == DestType && SrcRole == DestRole; } 
	}


	/// <summary>
	/// Holds the weight variable's name until InitializeWeightVariable resolves it into
	/// _weightVariable; after that, WeightVariableName reads the name from the resolved property
	/// instead.
	/// </summary>
	protected string		_weightVarName;
	protected BOPropertyDef _weightVariable;


	public BOPropertyDef WeightVariable 
	{
	    get { return _weightVariable; }
	}

	public string WeightVariableName 
	{
	    get { return (WeightVariable == null) ? _weightVarName : WeightVariable.Name; }
	    // Once the property is resolved, changing only the name would leave the two out of step,
	    // so the setter refuses.
	    set { 
		    if (WeightVariable != null)
			throw new ArgumentException(
			    "Weight variable name cannot be set after weight variable initialization");
		    _weightVarName = value;
	    }
	}

	/// <summary>
	/// rootCat may be null here; FromXml passes null and assigns the category tree after reading
	/// the properties it refers to.
	/// </summary>
	public BORelationDef (string name, BOEntityDef src, BOEntityDef dest, 
	    string srcRole, string destRole, BOKPICategory rootCat) : base (name) 
	{
	    _srcType = src;
	    _destType = dest;
	    _srcRole = srcRole;
	    _destRole = destRole;
	    _rootCat = rootCat;
	}


	/// <summary>
	/// A null or empty name clears any weight variable. Otherwise the name must be one of this
	/// relation's own Properties. The property's CLR base type must also have a TypeCode between
	/// SByte and Decimal, which are the numeric codes, and must not be an enum type. For example, a
	/// Float type maps to double and passes. A String type maps to string and throws, and a Boolean
	/// or DateTime type falls below or above the range and throws.
	/// </summary>
	public void InitializeWeightVariable (string varName)
	{
	    if (varName == null || varName == string.Empty) {
		_weightVariable = null;
		return;
	    }

	    if (!Properties.ContainsKey(varName))
		throw new Com.Sydevan.GET.Exceptions.BusinessLayerException(
		    "Unknown variable for weight computation: " + varName);

	    BOPropertyDef prop = Properties[varName];
	    BOTypeDef type = prop.TypeDef;

	    TypeCode code = Type.GetTypeCode(type.BaseCsType);
	    if (code < TypeCode.SByte || code > TypeCode.Decimal || type.BaseCsType.IsEnum)
		throw new Com.Sydevan.GET.Exceptions.BusinessLayerException(
		    "Weight variable must be convertible to double");

	    _weightVariable = prop;
	} 


	/// <summary>
	/// Only Source maps to SrcType; every role other than None and Any, including Dest, maps to
	/// DestType.
	/// </summary>
	public BOEntityDef GetEntityDef (BORole role) 
	{
	    if (role == BORole.None || role == BORole.Any)
		return null;
	    if (role == BORole.Source)
		return this.SrcType;
	    return this.DestType;
	}

	/// <summary>
	/// Returns the entity at the opposite end. Any is accepted only when both ends are the same
	/// entity, and then that entity is returned; None always throws.
	/// </summary>
	public BOEntityDef Other (BORole role) 
	{
	    if (role == BORole.None) 
		throw new ArgumentException();
	    else
	    if (role == BORole.Any) {
		if (this.SrcType == this.DestType)
		    return GetEntityDef(BORole.Source);
		else
		    throw new ArgumentException();
	    }
	    else
		return GetEntityDef(role == BORole.Source ? BORole.Dest : BORole.Source);
	}

	/// <summary>
	/// Any role other than Source, including None and Any, yields DestRole.
	/// </summary>
	public string GetRoleName (BORole role)
	{
	    return (role == BORole.Source) ? this.SrcRole : this.DestRole;
	}

	/// <summary>
	/// The checks run in order, so the relation itself gives None, and when both ends are the same
	/// entity the answer is Source, never Dest. A definition at neither end throws.
	/// </summary>
	public BORole GetRole (BODef bodef)
	{
	    if (this == bodef)
		return BORole.None;
	    if (this.SrcType == bodef)
		return BORole.Source;
	    if (this.DestType == bodef)
		return BORole.Dest;

	    throw new ArgumentOutOfRangeException ("Illegal bodef");
	}

	#region ToString ------------------------------------------------------------------

	public override string ToString ()
	{
	    return this.Name;
	}

	#endregion ------------------------------------------------------------------------


	#region Xml methods --------------------------------------------------------------

	/// <summary>
	/// The attributes carry entity names, not the objects, and FromXml looks them up again.
	/// Properties must be written before the KPI category tree because FromXml reads them in that
	/// order.
	/// </summary>
	internal void WriteXml(XmlWriter writer) 
	{
	    writer.WriteStartElement (xmlElement);
	    writer.WriteAttributeString (xmlAttrName, this.Name);
	    writer.WriteAttributeString (xmlAttrSrc, SrcType.Name);
	    writer.WriteAttributeString (xmlAttrSrcRole, this.SrcRole);
	    writer.WriteAttributeString (xmlAttrTgt, DestType.Name);
	    writer.WriteAttributeString (xmlAttrTgtRole, this.DestRole);

	    // The attribute is omitted when no weight variable is set; FromXml reads the missing
	    // attribute as null and so clears the weight.
	    if (WeightVariable != null)
		writer.WriteAttributeString (xmlAttrWeightVar, WeightVariable.Name);

	    writer.WriteWhitespace ("\r\n");

	    this.Properties.WriteXml(writer);
	    this.KPICategoryTree.WriteXml(writer);

	    writer.WriteEndElement ();
	    writer.WriteWhitespace ("\r\n");
	 }


	/// <summary>
	/// The entity list must already contain both ends, since they are looked up by the names in the
	/// source and target attributes.
	/// </summary>
	internal static BORelationDef FromXml (XmlReader reader, BOTypeDefList types, 
	    BOEntityDefList entities) 
	{
	    if (! reader.IsStartElement (xmlElement))
		throw new XmlException ("Expecting <Relation ...> node");

	    string name = reader.GetAttribute (xmlAttrName);

	    BOEntityDef src = entities[reader.GetAttribute (xmlAttrSrc)];
	    string srcRole = reader.GetAttribute (xmlAttrSrcRole);

	    BOEntityDef dest = entities[reader.GetAttribute (xmlAttrTgt)];
	    string destRole = reader.GetAttribute (xmlAttrTgtRole);

	    // All attributes are read here, while the reader is still on the start tag; the Read below
	    // moves to the first child, after which they can no longer be reached.
	    string wVarName = reader.GetAttribute (xmlAttrWeightVar);

	    reader.Read ();
	    reader.MoveToContent ();

	    // The root category is passed as null because the tree can only be read after the
	    // properties it uses.
	    BORelationDef relDef = new BORelationDef (name, src, dest, srcRole, destRole, null);

	    BOPropertyDefList props = BOPropertyDefList.FromXml (reader, types);
	    // The properties read from the file are assigned straight to the inherited field.
	    relDef._properties = props;

	    BOKPICategory rootCat = BOKPICategory.FromXml (reader, props);
	    relDef._rootCat = rootCat;

	    // Must follow the property assignment, since it looks the name up in Properties; an
	    // unknown or non-numeric variable aborts the whole load with BusinessLayerException.
	    relDef.InitializeWeightVariable (wVarName);

	    // Consumes </Relation>, so the caller's loop finds either the next Relation element or the
	    // parent's end tag.
	    reader.ReadEndElement ();
	    reader.MoveToContent ();

	    return relDef;
	} 

	#endregion ------------------------------------------------------------------------
	
	/// <summary>
	/// Any is returned only when the entity is at both ends. Unlike GetRole, an entity at neither
	/// end gives None rather than an exception.
	/// </summary>
	public BORole WhichRole (BOEntityDef entityDef)
	{
	    if (entityDef == this.SrcType && entityDef == this.DestType)
		return BORole.Any;
	    if (entityDef == this.SrcType)
		return BORole.Source;
	    if (entityDef == this.DestType)
		return BORole.Dest;
	    return BORole.None;
	}

	/// <summary>
	/// Returns the role of the first entity definition in the sequence that sits at either end.
	/// Items that are not BOEntityDef are skipped, and an empty sequence or no match gives None.
	/// </summary>
	public BORole WhichRole (IEnumerable<BODef> defs)
	{
	    BORole role = BORole.None;

	    foreach (BODef d in defs)
		if (d is BOEntityDef) {
		    BORole newRole = this.WhichRole (d as BOEntityDef);
		    if (newRole != BORole.None) {
			role = newRole;
			break;
		    }
		}

	    return role;
	}

    }
}
