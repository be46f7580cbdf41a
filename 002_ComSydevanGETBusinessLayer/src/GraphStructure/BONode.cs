using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// A node of a network carrying one data item (for example a business entity), with the
    /// edges that link it to other nodes. The node side of <see cref="BOEdge{TData}"/>.
    /// </summary>
    [XmlRoot("Node")]
    public class BONode<TData> : INetNode, ILevelNode, ILocatable, IData<TData>, IXmlSerializable, ICloneable
    {
        private const string xmlAttrID = "id";
        private const string xmlAttrLevel = "level";
        private const string xmlAttrNavigable = "navigable";

        private int id;
        private TData data;
        private int level;
        private bool visited;
        private bool navigable = true;
        private PointF location;
        private readonly List<INetEdge> edges = new List<INetEdge>();

        public BONode()
        {
            id = -1;
        }

        public BONode(int id, TData data)
        {
            this.id = id;
            this.data = data;
        }

        #region INetNode Members

        public int ID
        {
            get { return id; }
        }

        public TData Data
        {
            get { return data; }
        }

        object INetNode.Data
        {
            get { return data; }
        }

        public IEnumerable<INetEdge> Edges
        {
            get { return edges; }
        }

        /// <summary>
        /// Edges that can be followed from this node: undirected ones and those leaving it.
        /// </summary>
        public IEnumerable<INetEdge> OutgoingEdges
        {
            get
            {
                foreach (INetEdge edge in edges)
                    if (!edge.IsDirected || edge.FromNode == this)
                        yield return edge;
            }
        }

        /// <summary>
        /// Edges that lead to this node: undirected ones and those arriving at it.
        /// </summary>
        public IEnumerable<INetEdge> IncomingEdges
        {
            get
            {
                foreach (INetEdge edge in edges)
                    if (!edge.IsDirected || edge.ToNode == this)
                        yield return edge;
            }
        }

        public bool Link(INetEdge edge)
        {
            if (edges.Contains(edge))
                return false;
            edges.Add(edge);
            return true;
        }

        public bool Unlink(INetEdge edge)
        {
            return edges.Remove(edge);
        }

        public int EdgeCount
        {
            get { return edges.Count; }
        }

        public int IncomingEdgeCount
        {
            get { return new List<INetEdge>(IncomingEdges).Count; }
        }

        public int OutgoingEdgeCount
        {
            get { return new List<INetEdge>(OutgoingEdges).Count; }
        }

        public bool IsOrphan
        {
            get { return edges.Count == 0; }
        }

        /// <summary>
        /// A node hanging at the end of a single edge.
        /// </summary>
        public bool IsLeaf
        {
            get { return edges.Count == 1; }
        }

        /// <summary>
        /// The child nodes that are leaves.
        /// </summary>
        public IEnumerable<INetNode> Leaves
        {
            get
            {
                foreach (INetNode node in ChildNodes)
                    if (node.IsLeaf)
                        yield return node;
            }
        }

        /// <summary>
        /// Nodes at the source end of the edges arriving at this node.
        /// </summary>
        public IEnumerable<INetNode> ParentNodes
        {
            get
            {
                foreach (INetEdge edge in edges)
                    if (edge.ToNode == this && edge.FromNode != null && edge.FromNode != this)
                        yield return edge.FromNode;
            }
        }

        /// <summary>
        /// Nodes at the target end of the edges leaving this node.
        /// </summary>
        public IEnumerable<INetNode> ChildNodes
        {
            get
            {
                foreach (INetEdge edge in edges)
                    if (edge.FromNode == this && edge.ToNode != null && edge.ToNode != this)
                        yield return edge.ToNode;
            }
        }

        public bool IsNavigable
        {
            get { return navigable; }
            set { navigable = value; }
        }

        public bool Visited
        {
            get { return visited; }
            set { visited = value; }
        }

        #endregion

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public PointF Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// A copy with the same id, data, level and navigability, linked to no edge.
        /// </summary>
        public object Clone()
        {
            BONode<TData> node = new BONode<TData>(id, data);
            node.level = level;
            node.navigable = navigable;
            return node;
        }

        public override string ToString()
        {
            return string.Format("Node {0}", id);
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the node element the reader sits on, with its data element, and leaves the reader
        /// after it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            id = int.Parse(reader.GetAttribute(xmlAttrID), CultureInfo.InvariantCulture);
            level = reader.GetAttribute(xmlAttrLevel) == null ? 0
                : int.Parse(reader.GetAttribute(xmlAttrLevel), CultureInfo.InvariantCulture);
            navigable = reader.GetAttribute(xmlAttrNavigable) == null || bool.Parse(reader.GetAttribute(xmlAttrNavigable));
            data = default(TData);

            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            Type type = typeof(TData);
            if (reader.IsStartElement(type.Name))
            {
                if (type.IsPrimitive || type == typeof(string))
                {
                    data = (TData)reader.ReadElementContentAs(type, null);
                }
                else
                {
                    data = (TData)Activator.CreateInstance(type);
                    bool empty = reader.IsEmptyElement;
                    ((IXmlSerializable)data).ReadXml(reader);
                    // An empty data element is left where it is by the data's own ReadXml.
                    if (empty && reader.IsStartElement(type.Name))
                        reader.Read();
                }
            }
            reader.MoveToContent();
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes the attributes and the data element; the caller writes the node element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(xmlAttrID, id.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(xmlAttrLevel, level.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(xmlAttrNavigable, navigable.ToString());
            if (Equals(data, default(TData)))
                return;
            writer.WriteStartElement(typeof(TData).Name);
            if (data is IXmlSerializable)
                ((IXmlSerializable)data).WriteXml(writer);
            else
                writer.WriteString(Convert.ToString(data, CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        #endregion
    }
}
