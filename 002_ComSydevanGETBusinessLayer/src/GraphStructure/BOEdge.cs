/*
 * Generic graph edge that joins two INetNode instances, carries a primary data item plus optional
 * sub-data, and serializes itself as an Edge XML element. The data list always keeps the primary
 * item at index 0, with sub-data after it. Setting FromNode or ToNode unlinks the old node and
 * links the new one, so the nodes' edge lists follow the edge. An edge read from XML has no node
 * objects, only the stored ids, and FromID and ToID fall back to those ids until nodes are
 * assigned. Equality and hashing depend only on ID.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

using Com.Sydevan.GET.Exceptions;
using System.Xml;
using System.Globalization;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    [XmlRoot("Edge")]
    public class BOEdge<TData> : INetEdge, ICloneable, IXmlSerializable, ISpringEdge, IData<TData>
    {
        public const string xmlElmtEdge = "Edge";
        private const string xmlElmtSubData = "SubData";

        private const string xmlAttrID = "id";
        private const string xmlAttrIDFrom = "idfrom";
        private const string xmlAttrIDTo = "idto";
        private const string xmlAttrWeight = "weight";
        private const string xmlAttrStrength = "strength";
        private const string xmlAttrLength = "length";
        private const string xmlAttrDirect = "directed";
        private const string xmlAttrSubData = "subdata";
        private const string xmlAttrSubDataCount = "count";
        private const string xmlAttrAttributes = "attr";

        private INetNode fromNode;
        private INetNode toNode;
        /// <summary>
        /// These two fields are set only by ReadXml. They are returned only while the matching node
        /// reference is null.
        /// </summary>
        private int fromId;
        private int toId;
        private bool isDirected;
        private bool isBroken;
        private int id;
        /// <summary>
        /// NaN means "not set". WriteXml leaves out NaN values, and ReadXml restores NaN when an
        /// attribute is missing.
        /// </summary>
        private float weight = float.NaN;
        private string attributes;
        private float spLength = float.NaN;
        private float spStrength = float.NaN;
        /// <summary>
        /// Index 0 holds the primary data, and every later index is sub-data.
        /// </summary>
        private List<TData> data;

        public BOEdge()
        {
            fromNode = toNode = null;
            isDirected = false;
            id = -1;
            data = new List<TData>();
            // Seeding slot 0 means Data never faces an empty list, even on an edge with no data.
            data.Add(default(TData));
        }

        public BOEdge(int id, TData data, INetNode fromNode, INetNode toNode, bool isDirected, float weight) : this()
        {
            this.fromNode = fromNode;
            if (this.fromNode != null) this.fromNode.Link(this);

            this.toNode = toNode;
            if (this.toNode != null) this.toNode.Link(this);

            this.isDirected = isDirected;
            this.weight = weight;
            this.id = id;
            this.data[0] = data;
        }

        public bool AddSubData(TData data)
        {
            // Contains uses TData equality, so a value equal to the primary item or to existing
            // sub-data is rejected. On an int edge built with the default constructor,
            // AddSubData(0) returns false because data[0] is already 0.
            if (this.data.Contains(data)) return false;
            this.data.Add(data);
            return true;
        }

        /// <summary>
        /// Return collection of SubData. If subdata is empty, an empty collection is returned. If
        /// only data is available for this edge no subdata will be included. 
        /// </summary>
        public IEnumerable<TData> SubData
        {
            get
            {
                if (data.Count >= 2)
                {
                    for (int i = 1; i < data.Count; i++) yield return data[i];
                }
            }
        }

        /// <summary>
        /// The primary data instance related to this edge.
        /// </summary>
        public TData Data
        {
            get
            {
                return data[0];
            }
        }


        public int ID
        {
            get { return id; }
        }

        public bool HasNodes(INetNode from, INetNode to)
        {
            // Compares references in order, so the same two nodes given in reversed order return
            // false even when the edge is undirected.
            return FromNode == from && ToNode == to;
        }

        public string Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        #region INetEdge Members

        /// <summary>
        /// Return true if this edge has sub data else false.
        /// </summary>
        public bool HasSubData
        {
            get { return data.Count > 1; }
        }

        object INetEdge.Data
        {
            get { return data[0]; }
        }

        bool INetEdge.AddSubData(object data)
        {
            // For a value-type TData, null is rejected here instead of failing at the cast.
            if (data == null || !(data is TData)) throw new ArgumentException();
            return AddSubData((TData)data);
        }

        IEnumerable<object> INetEdge.SubData
        {
            get
            {
                for (int i = 1; i < data.Count; i++) yield return data[i];
            }
        }

        #endregion

        /// <summary>
        /// Return true if this edge is a directed edge.
        /// </summary>
        public bool IsDirected
        {
            get { return isDirected; }
            set { isDirected = value; }
        }

        /// <summary>
        /// Compares ids, so this also works on an edge read from XML that has no node objects yet.
        /// </summary>
        public bool IsSelfLoop { get { return FromID == ToID; } }
        /// <summary>
        /// The node that is the logical start of this edge.
        /// </summary>
        public INetNode FromNode
        {
            get { return fromNode; }
            set
            {
                // The old node is unlinked before the new one is linked, so it no longer lists
                // this edge.
                if (fromNode != null) fromNode.Unlink(this);
                fromNode = value;
                if (fromNode != null) fromNode.Link(this);
            }
        }

        /// <summary>
        /// The id of the node that is the logical start of this edge. If FromNode is null
        /// the id read from stream is returned.
        /// </summary>
        public int FromID
        {
            get
            {
                if (FromNode != null) return FromNode.ID;
                return fromId;
            }
        }

        /// <summary>
        /// The id of the node that is the logical end of this edge. If ToNode is null
        /// the id read from stream is returned.
        /// </summary>
        public int ToID
        {
            get
            {
                if (ToNode != null) return ToNode.ID;
                return toId;
            }
        }

        /// <summary>
        /// The node that is the logical end of this edge.
        /// </summary>
        public INetNode ToNode
        {
            get { return toNode; }
            set
            {
                if (toNode != null) toNode.Unlink(this);
                toNode = value;
                if (toNode != null) toNode.Link(this);
            }
        }

        /// <summary>
        /// True if the specified node is the FromNode or the ToNode else false.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool IsLinkedTo(INetNode node)
        {
            return (FromNode == node || ToNode == node);
        }

        /// <summary>
        /// Cut this edge from it's nodes by setting FromNode and ToNode to null.
        /// </summary>
        public void Cut()
        {
            // After Cut, FromID and ToID return the stored ids: the values read from XML, or 0 if
            // the edge was never read.
            FromNode = null;
            ToNode = null;
        }

        /// <summary>
        /// Get or set the weight of this edge. Use the weight for specifing weight for 
        /// shortest path calculations.
        /// </summary>
        public float Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        /// <summary>
        /// Return the other of this two nodes. Return null if the specified node 
        /// does not belong to this edge.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public INetNode Other(INetNode node)
        {
            // On a self-loop both checks match the same node, and that node is returned.
            if (fromNode == node) return toNode;
            if (toNode == node) return fromNode;
            return null;
        }

        /// <summary>
        /// True if this edge is broken. A broken edge is an edge that 
        /// cannot be followed when searching throwout the net.
        /// </summary>
        public bool Broken
        {
            get { return isBroken; }
            set { isBroken = value; }
        }


        #region ISpringEdge Members

        public float SpringLength
        {
            get
            {
                return spLength;
            }
            set
            {
                spLength = value;
            }
        }

        public float SpringStrength
        {
            get
            {
                return spStrength;
            }
            set
            {
                spStrength = value;
            }
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader must be on an Edge start element. The id, idfrom, idto and directed
            // attributes are required, and a missing one makes Parse throw.
            if (!reader.IsStartElement(xmlElmtEdge)) throw new XmlException();
            reader.MoveToContent();

            id = int.Parse(reader.GetAttribute(xmlAttrID));
            fromId = int.Parse(reader.GetAttribute(xmlAttrIDFrom));
            toId = int.Parse(reader.GetAttribute(xmlAttrIDTo));
            isDirected = bool.Parse(reader.GetAttribute(xmlAttrDirect));
            attributes = reader.GetAttribute(xmlAttrAttributes);
            bool hasSubData = false;
            // An edge written without a subdata attribute is read as having no sub-data.
            if (reader.GetAttribute(xmlAttrSubData) != null) hasSubData = bool.Parse(reader.GetAttribute(xmlAttrSubData));
            // The invariant culture keeps values like "1.5" parsing the same way under any locale.
            if (reader.GetAttribute(xmlAttrWeight) != null)
                weight = Single.Parse(reader.GetAttribute(xmlAttrWeight), CultureInfo.InvariantCulture);
            else weight = Single.NaN;

            if (reader.GetAttribute(xmlAttrLength) != null)
                spLength = Single.Parse(reader.GetAttribute(xmlAttrLength), CultureInfo.InvariantCulture);
            else spLength = Single.NaN;

            if (reader.GetAttribute(xmlAttrStrength) != null)
                spStrength = Single.Parse(reader.GetAttribute(xmlAttrStrength), CultureInfo.InvariantCulture);
            else spStrength = Single.NaN;

            // An empty Edge element keeps the default data list from the constructor.
            if (!reader.IsEmptyElement)
            {
                // Moves past the Edge start tag to the first child, which holds the primary data.
                // The list is cleared first so the seeded default is replaced, not kept.
                reader.ReadStartElement();
                data.Clear();
                data.Add(ReadDataElement(reader));
            }

            if (hasSubData)
            {
                // After the primary element the reader may already be on SubData. Otherwise it
                // searches forward for it.
                if (!reader.IsStartElement(xmlElmtSubData)) reader.ReadToFollowing(xmlElmtSubData);

                // count says how many data elements to read. WriteXml writes it as the number of
                // items minus one.
                int count = Int32.Parse(reader.GetAttribute(xmlAttrSubDataCount));
                // Moves to the first child named after TData, for example "Int32" when TData is
                // int.
                reader.ReadToDescendant(typeof(TData).Name);

                for (int i = 0; i < count; i++)
                {
                    TData element = ReadDataElement(reader);
                    data.Add(element);
                }
            }

            // Advances to the Edge end tag so the outer reader continues after this edge. The
            // reader stops on the end tag rather than past it.
            while (!(reader.Name == xmlElmtEdge && reader.NodeType == System.Xml.XmlNodeType.EndElement))
            {
                reader.Read();
            }
        }

        /// <summary>
        /// Reads one element named after TData. Primitives and strings come from the element text.
        /// IXmlSerializable types are built through the assembly and then read themselves. Any
        /// other type yields default(TData).
        /// </summary>
        TData ReadDataElement(XmlReader reader)
        {
            TData item = default(TData);
            Type type = typeof(TData);
            if (!reader.IsStartElement(type.Name)) throw new XmlException("Cannot find correct data for type");


            if (type.IsPrimitive || type == typeof(string))
            {
               
                // This call consumes the whole element and leaves the reader on the next node,
                // which the sub-data loop relies on.
                item = (TData)reader.ReadElementContentAs(type, null);
            }
            else if (type.GetInterface(typeof(IXmlSerializable).FullName) != null)
            {
                item = (TData)type.Assembly.CreateInstance(type.FullName);
                (item as IXmlSerializable).ReadXml(reader);
            }

            return item;
        }

        /// <summary>
        /// Writes only the attributes and children. The caller writes the Edge start and end tags.
        /// All attributes are written before any child element, because attributes cannot follow
        /// child content.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString(xmlAttrID, ID.ToString());
            writer.WriteAttributeString(xmlAttrIDFrom, FromID.ToString());
            writer.WriteAttributeString(xmlAttrIDTo, ToID.ToString());
            writer.WriteAttributeString(xmlAttrDirect, isDirected.ToString());
            writer.WriteAttributeString(xmlAttrAttributes, attributes);
            // The subdata flag is always written so ReadXml knows whether to look for a SubData
            // element.
            writer.WriteAttributeString(xmlAttrSubData, HasSubData.ToString());
            if (!Single.IsNaN(Weight))
                writer.WriteAttributeString(xmlAttrWeight, Weight.ToString(CultureInfo.InvariantCulture));

            if (!Single.IsNaN(SpringStrength))
                writer.WriteAttributeString(xmlAttrStrength, SpringStrength.ToString(CultureInfo.InvariantCulture));

            if (!Single.IsNaN(SpringLength))
                writer.WriteAttributeString(xmlAttrLength, SpringLength.ToString(CultureInfo.InvariantCulture));

            WriteDataElement(writer, Data);
            if (HasSubData)
            {
                writer.WriteStartElement(xmlElmtSubData);
                // An edge with three data items writes count="2".
                writer.WriteAttributeString(xmlAttrSubDataCount, (data.Count - 1).ToString());
                foreach (var item in SubData)
                {
                    WriteDataElement(writer, item);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one element named after TData. A null string becomes an empty element, which
        /// reads back as an empty string. Types that are not primitive, not string and not
        /// IXmlSerializable throw, as does a default (null) value of such a type.
        /// </summary>
        void WriteDataElement(XmlWriter writer, TData data)
        {
            Type type = typeof(TData);

            writer.WriteStartElement(type.Name);
            if (type.IsPrimitive || type == typeof(string))
            {
                if (data != null)
                    writer.WriteString(data.ToString());
            }
            else if (!Equals(default(TData), data) && data as IXmlSerializable != null)
            {
                (data as IXmlSerializable).WriteXml(writer);
            }
            else throw new Exception("Data must be primitive type, string or IXmlSerializable data");

            writer.WriteEndElement();
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The constructor links the copy to the same nodes, so those nodes then list two edge
            // objects with the same ID. Sub-data, attributes, spring values and the Broken flag
            // are not copied.
            BOEdge<TData> edge = new BOEdge<TData>(ID, Data, FromNode, ToNode, IsDirected, Weight);
            return edge;
        }

        #endregion


        override public int GetHashCode()
        {
            // Uses ID as the hash, so edges with equal ids land in the same bucket.
            return ID;
        }

        override public bool Equals(object obj)
        {
            if (obj == null) return false;
            // Only hash codes are compared, so edges with the same ID are equal whatever their
            // nodes or data. Any object whose hash code equals the ID also counts as equal.
            return GetHashCode().Equals(obj.GetHashCode());
        }

        override public string ToString()
        {
            // An edge 7 from node 1 to node 2 prints as "Edge 7 (1->2)" when directed and "Edge 7
            // (1--2)" when not.
            if (IsDirected)
                return string.Format("Edge {0} ({1}->{2})", ID, FromID, ToID);
            else
                return string.Format("Edge {0} ({1}--{2})", ID, FromID, ToID);
        }
    }
}
