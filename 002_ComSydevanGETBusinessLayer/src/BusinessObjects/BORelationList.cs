using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Dictionary;


namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
	/// <summary>
	/// A list of relations that can be serialized to XML as a RelList holding a Table and an
	/// Entities element.
	/// </summary>
	public sealed class BORelationList: List<BORelation>, IXmlSerializable
	{
		#region Ctors
		public BORelationList()
			: base()
		{
		}

		public BORelationList(int capacity)
			: base(capacity)
		{
		}

		public BORelationList(IEnumerable<BORelation> rels)
			: base(rels)
		{
		}
		#endregion

		#region BO collection methods

		/// <summary>
		/// Deduplicates entities by ID and, as a side effect, repoints relations to the first
		/// instance seen for each ID, so equal IDs end up sharing one object. Source and
		/// destination share one map, so equal IDs of different types collapse.
		/// </summary>
		public BOEntityList GetEntities(BORole role, Boolean excludeDummy = true)
		{
			Dictionary<Int32, BOEntity> hash = new Dictionary<int, BOEntity>(base.Count);
			foreach (BORelation rel in this)
			{
				if (role == BORole.Source || role == BORole.Any)
				{
					// Skips ends with ID -1 unless excludeDummy is false.
					if (!excludeDummy || rel.SourceID != BO.DummyID)
					{
						BOEntity s = rel.SourceEntity;
						if (hash.ContainsKey(s.ID))
						{
							if (s != hash[s.ID])
								rel.SourceEntity = hash[s.ID];
						}
						else
							hash.Add(s.ID, s);
					}
				}
				if (role == BORole.Dest || role == BORole.Any)
				{
					if (!excludeDummy || rel.DestID != BO.DummyID)
					{
						BOEntity d = rel.DestEntity;
						if (hash.ContainsKey(d.ID))
						{
							if (d != hash[d.ID])
								rel.DestEntity = hash[d.ID];
						}
						else
							hash.Add(d.ID, d);
					}
				}
			}
			return new BOEntityList(hash.Values);
		}

		/// <summary>
		/// Role must be Source or Dest; otherwise GetEntity throws. The list lookup makes this
		/// quadratic in the count.
		/// </summary>
		public int CountDistinctEntities(BORole role)
		{
			List<Int32> hash = new List<int>();
			foreach (BORelation rel in this)
			{
				BOEntity e = rel.GetEntity(role);
				if (!hash.Contains(e.ID))
					hash.Add(e.ID);
			}
			return hash.Count;
		}

		#endregion

		#region Misc
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BORelationList(");
			sb.AppendFormat("{0} elements", Count);
			sb.Append(")");
			return sb.ToString();
		}
		#endregion

		#region casting operator to base list
		/// <summary>
		/// Null maps to null; the relations are added to the new list, not copied.
		/// </summary>
		public static implicit operator BOList(BORelationList l)
		{
			if (l == null) return null;
			BOList retList = new BOList(l.Count);
			foreach (BO b in l)
				retList.Add(b);
			return retList;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Return all entities in this relation list
		/// </summary>
		private ICollection<BOEntity> DistinctEntities
		{
			get
			{
				// Keyed by ID alone, and capacity allows for two ends per relation. Both ends must
				// be non-null.
				Dictionary<Int32, BOEntity> dico = new Dictionary<Int32, BOEntity>(2 * base.Count);
				foreach (BORelation rel in this)
				{
					if (!dico.ContainsKey(rel.DestEntity.ID))
						dico.Add(rel.DestEntity.ID, rel.DestEntity);
					if (!dico.ContainsKey(rel.SourceEntity.ID))
						dico.Add(rel.SourceEntity.ID, rel.SourceEntity);
				}
				return dico.Values;
			}
		}

		/// <summary>
		/// Return all relations as an enumerable of BO
		/// </summary>
		public IEnumerable<BO> Elements
		{
			get
			{
				foreach (BORelation relation in this)
					yield return relation;
			}
		}

		/// <summary>
		/// Returns the type of the relation if all of them are the same. Otherwise, return null
		/// </summary>
		public BORelationDef RelationType
		{
			get
			{
				// Empty lists have no common type.
				if (base.Count == 0)
					return null;
				BODef t = base[0].Type;
				foreach (BORelation rel in this)
					if (rel.Type != t)
					{
						t = null;
						break;
					}
				return t as BORelationDef;
			}
		}

		/// <summary>
		/// Checks if the collection contains self loops
		/// </summary>
		public bool ContainsSelfLoops
		{
			get
			{
				bool res = false;
				foreach (BORelation rel in this)
					if (rel.IsSelfLoop)
					{
						res = true;
						break;
					}
				return res;
			}
		}

		/// <summary>
		/// Removes all the relations of this collection that are self loops
		/// </summary>
		/// <returns>The amount of relations that were removed</returns>
		public int RemoveSelfLoops()
		{
			// Removals are collected first because removing during foreach would invalidate the
			// enumerator.
			List<BORelation> removals = new List<BORelation>();
			foreach (BORelation rel in this)
				if (rel.IsSelfLoop)
					removals.Add(rel);
			foreach (BORelation rel in removals)
				this.Remove(rel);
			return removals.Count;
		}

		#endregion

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// Clear
			Clear();

			// Read outer elements
			reader.ReadStartElement("RelList");
			
			// Read Table 
			AddRange(ReadSized<BORelation>(reader, "Table"));

			// Read entities 
			ReadSized<BOEntity>(reader, "Entities");
			reader.ReadEndElement(); // RelList
		}

		/// <summary>
		/// Reads the elements of a Table or Entities element, whose size attribute sets how many are read.
		/// </summary>
		private static List<T> ReadSized<T>(XmlReader reader, string name)
		{
			// Read attributes
			reader.MoveToContent();
			int sz = Int32.Parse(reader.GetAttribute("size"));
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement(name);
			XmlSerializer ser = new XmlSerializer(typeof(T));
			List<T> items = new List<T>();
			for (int i = 0; i < sz; i++)
			{
				// An element without properties is empty, and its ReadXml does not step past it.
				bool itemIsEmpty = reader.IsEmptyElement;
				items.Add((T)ser.Deserialize(reader));
				if (itemIsEmpty) reader.Read();
			}
			if (!isEmpty) reader.ReadEndElement();
			return items;
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// Outer element
			writer.WriteStartElement("RelList");
			// Write relations
			writer.WriteStartElement("Table");
			// write entities size attribute
			writer.WriteAttributeString("size", Count.ToString());
			// Write each relation
			XmlSerializer relSer = new XmlSerializer(typeof(BORelation));
			foreach (BORelation rel in this)
				relSer.Serialize(writer, rel);
			// Terminate element
			writer.WriteEndElement();
			// Write entities
			
			writer.WriteStartElement("Entities");
			
			// The count is read once so the size attribute matches the entities written after it.
			ICollection<BOEntity> ents = DistinctEntities;
				
			// write entities size attribute
			writer.WriteAttributeString("size", ents.Count.ToString());

			XmlSerializer entSer = new XmlSerializer(typeof(BOEntity));
			foreach (BOEntity ent in ents)
				entSer.Serialize(writer, ent);
			// Terminate elements
			writer.WriteEndElement(); // Entities
			writer.WriteEndElement(); // RelList
		}

		#endregion
	}
}
