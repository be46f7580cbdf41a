using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
	/// <summary>
	/// A link between a source and a destination entity whose weight is derived from the relation
	/// type's weighting variable.
	/// </summary>
	public sealed class BORelation: BO, IComparable<BORelation>
	{
		#region Init
		private const string _xmlAttrFrom = "from";
		private const string _xmlAttrTo = "to";
		private const string _xmlAttrWeight = "weight";

		private BOEntity src;
		private BOEntity dest;

		private double? weight;

		public override String TypeName
		{
			get
			{
				return base.TypeName;
			}
			set
			{
				// The type can be set only once; a second assignment throws.
				if (def != null)
					throw new BusinessLayerException("TypeName already set");
				def = BODictionary.GetRelationDef(value);
			}
		}
		
		public BOEntity SourceEntity
		{
			get { return src; }
			set { src = value; }
		}

		/// <summary>
		/// Returns -1 when no source entity is set, which lists treat as a dummy end.
		/// </summary>
		public int SourceID
		{
			get
			{
				if (src != null)
					return src.ID;
				return -1;
			}
			set
			{
				// Settable only while no source entity exists; builds one from the relation type's
				// source entity type.
				if (src != null)
					throw new BusinessLayerException("SourceEntity already set");
				BOEntityDef type = (this.Type as BORelationDef).SrcType;

				SourceEntity = new BOEntity(type, value);
			}
		}

		public BOEntity DestEntity
		{
			get { return dest; }
			set { dest = value; }
		}
		
		public int DestID
		{
			get
			{
				if (dest != null)
					return dest.ID;
				return -1;
			}
			// Settable only while no destination entity exists; builds one from the relation
			// type's destination entity type.
			set
			{
				if (dest != null)
					throw new BusinessLayerException("DestEntity already set");
				BOEntityDef type = (this.Type as BORelationDef).DestType;
				DestEntity = new BOEntity(type, value);
			}
		}

		/// <summary>
		/// Weight of the relation, between -1 and +1 : -1 is -inf, 0 is no effect, and +1 is +inf. 
		/// Calculation depend on the value of the weigthing variable
		/// </summary>
		public double Weight
		{
			// Computed lazily on first read and cached; a value read from XML is used as is.
			get
			{
				if (weight == null)
					this.InitializeWeight();
				return weight.Value;
			}
		}

		/// <summary>
		/// A formatted string of the weight
		/// </summary>
		public string WeightPercent
		{
			get
			{
				// NaN means the weighting variable has no value on this relation.
				if (Double.IsNaN(this.Weight))
					return "N.A.";
				return String.Format("{0:##0.00} %", Weight * 100);
			}
		}

		/// <summary>
		/// Returns true if the 2 links (src-dest, dest-src) are the same. False otherwise.
		/// </summary>
		public bool IsSymetric
		{
			get
			{
				return (this.def as BORelationDef).IsSymmetric;
			}
		}
		#endregion

		#region Weight calculation
		/// <summary>
		/// Picks a formula from which bounds the weighting variable declares; the result is stored
		/// in weight.
		/// </summary>
		private void InitializeWeight()
		{
			BOPropertyDef weightVar = 
				(this.Type as BORelationDef).WeightVariable;
			// Without a weighting variable every relation weighs 1.
			if (weightVar == null)
			{
				weight = 1;
				return;
			}

			object raw = this[weightVar.Name];
			double? val = (raw == null) ? (double?)null : Convert.ToDouble(raw, CultureInfo.InvariantCulture);
			if (val == null)
			{
				weight = Double.NaN;
				return;
			}

			// if we havent any boundaries for this property, hense it mustn't be a companion relation, we will stick to Tanh
			if (weightVar.TypeDef.MinVal == null && weightVar.TypeDef.MaxVal == null)
			{
				// Maps onto 0..1 with 0.5 at zero; for example, val 1 gives (1 + 0.7616) / 2 =
				// about 0.88.
				weight = (1 + Math.Tanh(val.Value)) / 2;
				return;
			}

			// no bottom boundaries, we center at upper boundary
			if (weightVar.TypeDef.MinVal == null)
			{
				weight = Math.Tanh(val.Value - Convert.ToDouble(weightVar.TypeDef.MaxVal, CultureInfo.InvariantCulture));
				return;
			}

			// no top boundaries, we center at lower boundary
			double min = Convert.ToDouble(weightVar.TypeDef.MinVal, CultureInfo.InvariantCulture);
			if (weightVar.TypeDef.MaxVal == null)
			{
				// Zero at the lower bound and rising toward 1; for example, min 2 and val 3 give
				// tanh(1) = about 0.76. Values below min go negative.
				weight = Math.Tanh(val.Value - min);
				return;
			}

			// normal case, we center in the median position and are caped on both side
			double max = Convert.ToDouble(weightVar.TypeDef.MaxVal, CultureInfo.InvariantCulture);
			// Equal bounds would divide by zero, so the weight is fixed at 0.
			if (min == max)
			{
				weight = 0.0;
				return;
			}
			// Linear position between the bounds; for example, min 0, max 10 and val 7 give 0.7.
			// Values outside the bounds are not clamped.
			weight = (val.Value - min) / (max - min);
		}
		#endregion

		#region Ctors
		public BORelation()
			: base()
		{
			src = dest = null;
		}

		/// <summary>
		/// Throws if the type name is unknown; binds the property list to the definition's
		/// properties.
		/// </summary>
		private BORelation(String typeName)
			: this()
		{
			def = BODictionary.GetRelationDef(typeName);
			if (def == null)
				throw new BODictionaryException("Relation definition not found for \"" + typeName + "\"");
			properties.PropertyDefs = def.Properties;
		}

		private BORelation(BORelationDef def)
			: this()
		{
			this.def = def;
			properties.PropertyDefs = def.Properties;
		}

		public BORelation(String typeName, int id)
			: this(typeName)
		{
			this.id = id;
		}

		public BORelation(BORelationDef def, int id)
			: this(def)
		{
			this.id = id;
		}

		public BORelation(String typeName, int id, BOEntity src, BOEntity dest)
			: this(typeName, id)
		{
			this.src = src;
			this.dest = dest;
		}

		public BORelation(BORelationDef def, int id, BOEntity src, BOEntity dest)
			: this(def, id)
		{
			this.src = src;
			this.dest = dest;
		}
		#endregion

		/// <summary>
		/// Hashes on the ID only, which stays consistent with Equals since equal objects share an
		/// ID.
		/// </summary>
		public override int GetHashCode()
		{
			return (ID).GetHashCode();
		}

		/// <summary>
		/// Check if 2 DB are equal. two DB are equal if they have the same ID
		/// and same Type.
		/// </summary>
		/// <param name="obj">object to compare to</param>
		/// <returns>true if the object are equal</returns>
		public override bool Equals(Object obj)
		{
			if (obj == null || !(obj is BORelation))
				return false;
			return ((BORelation)obj).ID == ID && ((BORelation)obj).Type == Type;
		}

		/// <summary>
		/// Only symmetric relations may swap ends; for others the direction carries meaning.
		/// </summary>
		public void Swap()
		{
			if (!IsSymetric)
				throw new BusinessLayerException("Cannot swap non-symetric relation");
			BOEntity tmp = src;
			src = dest;
			dest = tmp;
		}

		public bool IsSelfLoop
		{
			get
			{
				// Needs both entities set; otherwise the dereference throws. Equal IDs alone are
				// not enough when the end types differ.
				return this.SourceID == this.DestID && this.SourceEntity.Type == this.DestEntity.Type;
			}
		}

		public BOEntity GetEntity(BORole role)
		{
			if (role == BORole.Any || role == BORole.None)
				throw new ArgumentException("Role can only be Source or Dest");
			else if (role == BORole.Source)
				return this.SourceEntity;
			else
				return this.DestEntity;
		}

		public int GetEntityID(BORole role)
		{
			if (role == BORole.Any || role == BORole.None)
				throw new ArgumentException("Role can only be Source or Dest");
			else if (role == BORole.Source)
				return this.SourceID;
			else
				return this.DestID;
		}

		#region String output functions
		public override string ToString()
		{
			return Type.Name + "(" + SourceEntity.ToString() + " - " + DestEntity.ToString() + ")";
		}
		#endregion

		#region IComparable<BORelation>

		/// <summary>
		/// Comparison is done on the Weighting variable first if
		/// possible, then on the IDs.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(BORelation obj)
		{
			// Weight values are compared when both sides have one; otherwise ordering falls back
			// to ID.
			BOPropertyDef weightVar = (this.Type as BORelationDef).WeightVariable;
			if (weightVar != null && this.HasPropertyValue(weightVar) && obj.HasPropertyValue(weightVar))
				return weightVar.TypeDef.Compare(this[weightVar], obj[weightVar], false);
			return this.ID.CompareTo(obj.ID);
		}

		#endregion

		#region IXmlSerializable Members

		public override void ReadXml(XmlReader reader)
		{
			ReadXmlInternal(reader);
		}
		
		public override void ReadXmlIgnoreErrors(System.Xml.XmlReader reader)
		{
			ReadXmlInternal(reader,true);
		}

		/// <summary>
		/// The type must be set before this runs, because the end entities are built from its
		/// source and destination types.
		/// </summary>
		private void ReadXmlInternal(XmlReader reader, Boolean ignoreErrors = false)
		{
			ReadAttributes(reader); // inherited function
			// read specific attributes
			int from = Int32.Parse(reader.GetAttribute(_xmlAttrFrom));
			int to = Int32.Parse(reader.GetAttribute(_xmlAttrTo));
			this.src = new BOEntity((def as BORelationDef).SrcType, from);
			this.dest = new BOEntity((def as BORelationDef).DestType, to);
			// read weight if possible
			if (reader.GetAttribute(_xmlAttrWeight) != null)
				weight = Double.Parse(reader.GetAttribute(_xmlAttrWeight), CultureInfo.InvariantCulture);
			else
				weight = null;
			// read properties
			if (!reader.IsEmptyElement)
			{
				// read all properties, then advance node
				reader.Read();
				ReadProperties(reader,ignoreErrors);
				// Moves past the end element so the reader sits after this relation.
				reader.Read();
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			WriteAttributes(writer); // Inherited method
			// write link attributes
			writer.WriteAttributeString(_xmlAttrFrom, src.ID.ToString());
			writer.WriteAttributeString(_xmlAttrTo, dest.ID.ToString());
			// write weight if calculated
			if (weight != null)
				writer.WriteAttributeString(_xmlAttrWeight, weight.Value.ToString(CultureInfo.InvariantCulture));	
			WriteProperties(writer);
		}

		#endregion

		#region IBusinessObject Members

		public override string Name
		{
			get { return String.Format("{0} -> {1}", SourceEntity.DisplayName, DestEntity.DisplayName); }
		}
		#endregion

	}
}
