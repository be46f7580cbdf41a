using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml.Schema;
using Com.Sydevan.GET.BusinessLayer.Other;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    #region IEdge
    /// <summary>
    /// Edges must also support cloning and custom XML serialization. Every implementation therefore
    /// controls its own XML shape through ReadXml and WriteXml.
    /// </summary>
    public interface INetEdge : ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Gets the edge identifier.
        /// </summary>
        /// <value>The edge identifier.</value>
        int ID
        {
            get;
        }

        /// <summary>
        /// Gets the source node identifier.
        /// </summary>
        /// <value>From id.</value>
        int FromID
        {
            get;
        }

        /// <summary>
        /// Gets the destination node identifier.
        /// </summary>
        /// <value>To id.</value>
        int ToID
        {
            get;
        }

        /// <summary>
        /// Settable, so the same edge can be switched between directed and undirected after it is
        /// created.
        /// </summary>
        bool IsDirected
        {
            get;
            set;
        }

        /// <summary>
        /// Settable independently of FromID. Implementations must keep the node and the identifier
        /// consistent.
        /// </summary>
        INetNode FromNode
        {
            get;
            set;
        }

        INetNode ToNode
        {
            get;
            set;
        }

        /// <summary>
        /// Tests whether this edge joins the given pair of nodes.
        /// </summary>
        bool HasNodes(INetNode from, INetNode to);

        /// <summary>
        /// Returns the other side of the node, or null if the specified node is not on the edge
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        INetNode Other(INetNode node);

        /// <summary>
        /// Returns true if the specified node is a linked by this edge
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        bool IsLinkedTo(INetNode node);

        float Weight
        {
            get;
            set;
        }

        object Data
        {
            get;
        }

        /// <summary>
        /// Broken is settable on its own and is separate from Cut.
        /// </summary>
        bool Broken
        {
            get;
            set;
        }

        void Cut();

        /// <summary>
        /// SubData lets one edge carry several data objects. AddSubData returns false when an item
        /// is not added.
        /// </summary>
        bool HasSubData
        {
            get;
        }

        IEnumerable<Object> SubData
        {
            get;
        }

        bool AddSubData(Object data);

        /// <summary>
        /// Gets / Sets the attributes string
        /// </summary>
        string Attributes
        {
            get;
            set;
        }


    }
    #endregion

    #region INode, IVisitable
    [Flags]
    public enum EdgeSide : byte
    {
        /// <summary>
        /// Any is Source | Dest, which is 3. It is declared before its operands, which C# allows
        /// for constant members. A test with HasFlag(Source) or HasFlag(Dest) is true for Any.
        /// </summary>
        Any = Source | Dest,
        Source = 0x1,
        Dest = 0x2,
        FromNode = Source,
        ToNode = Dest,
    }

    /// <summary>
    /// Interface that must be implemented by node participating in a network.
    /// </summary>
    public interface INetNode : IVisitable, ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Gets the node identifier.
        /// </summary>
        /// <value>The id.</value>
        int ID
        {
            get;
        }

        /// <summary>
        /// Gets a list of edge connected to this node.
        /// </summary>
        /// <value>The edges.</value>
        IEnumerable<INetEdge> Edges
        {
            get;
        }

        /// <summary>
        /// Edges where this node is the source
        /// </summary>
        IEnumerable<INetEdge> OutgoingEdges
        {
            get;
        }

        /// <summary>
        /// Edges where this node is the destination
        /// </summary>
        IEnumerable<INetEdge> IncomingEdges
        {
            get;
        }

        /// <summary>
        /// Links to edge to this node, return true if the operation was successful; otherwise, false.
        /// </summary>
        /// <param name="edge">The edge.</param>
        bool Link(INetEdge edge);

        /// <summary>
        /// Unlinks the edge to this node, return true if the operation was successful; otherwise, false.
        /// </summary>
        /// <param name="edge">The edge.</param>
        /// <returns></returns>
        bool Unlink(INetEdge edge);

        /// <summary>
        /// Gets the number of linked edge.
        /// </summary>
        /// <value>The edge count.</value>
        int EdgeCount
        {
            get;
        }

        /// <summary>
        /// Gets the number of edge where this node is the destination
        /// </summary>
        int IncomingEdgeCount
        {
            get;
        }

        /// <summary>
        /// Gets the number of edge where this node is the source
        /// </summary>
        int OutgoingEdgeCount
        {
            get;
        }

        /// <summary>
        /// Returns true if this node has no linked edges
        /// </summary>
        bool IsOrphan
        {
            get;
        }

        /// <summary>
        /// Returns true if this node is a leaf (maximum edge count == 1) of the specified network
        /// </summary>
        bool IsLeaf
        {
            get;
        }

        /// <summary>
        /// Gets the leaves neighbour of this node
        /// </summary>
        IEnumerable<INetNode> Leaves
        {
            get;
        }

        /// <summary>
        /// Gets the parents nodes.
        /// </summary>
        /// <value>The parents.</value>
        IEnumerable<INetNode> ParentNodes
        {
            get;
        }

        /// <summary>
        /// Gets the childs.
        /// </summary>
        /// <value>The childs.</value>
        IEnumerable<INetNode> ChildNodes
        {
            get;
        }

        /// <summary>
        /// Settable, so a node can be excluded from navigation without being unlinked.
        /// </summary>
        bool IsNavigable
        {
            get;
            set;
        }

        /// <summary>
        /// Untyped payload. Callers must cast it to the expected type.
        /// </summary>
        object Data
        {
            get;
        }
    }
    /// <summary>
    /// Optional interface for nodes or edges that have a 2D position. PointF uses float
    /// coordinates.
    /// </summary>
    public interface ILocatable
    {
        PointF Location
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Optional interface for assigning a depth or layer number to a node.
    /// </summary>
    public interface ILevelNode
    {
        int Level
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Visit flag for graph traversal. It is read and written on the node itself, so concurrent
    /// traversals over one graph share it and must reset it between runs.
    /// </summary>
    public interface IVisitable
    {
        bool Visited
        {
            get;
            set;
        }
    }

    #endregion

    #region INetwork - ISpring - IGraphNetwork
    /// <summary>
    /// Spring length and strength are read-only inputs for a spring-style layout.
    /// </summary>
    public interface ISpringEdge
    {
        float SpringLength
        {
            get;
        }

        float SpringStrength
        {
            get;
        }

    }

    /// <summary>
    /// A network separates inside edges from transient edges. AllEdgesCount counts both kinds,
    /// while InsideEdgesCount and TransientEdgesCount count each kind alone.
    /// </summary>
    public interface INetwork
    {
        IEnumerable<INetEdge> InsideEdges
        {
            get;
        }

        IEnumerable<INetNode> InsideNodes
        {
            get;
        }

        IEnumerable<INetEdge> TransientEdges
        {
            get;
        }

        /// <summary>
        /// Look up by identifier. These use the ID values exposed by INetNode and INetEdge.
        /// </summary>
        INetNode InsideNode(int id);

        INetEdge InsideEdge(int id);

        INetEdge TransientEdge(int id);

        bool ContainsNode(INetNode node);

        bool ContainsEdge(INetEdge node);

        /// <summary>
        /// Gets the edge count.
        /// </summary>
        /// <value>The edge count.</value>
        int AllEdgesCount
        {
            get;
        }

        /// <summary>
        /// Exposes a single Type for nodes and one for each edge kind.
        /// </summary>
        Type SingleNodeType
        {
            get;
        }

        Type SingleInternalEdgeType
        {
            get;
        }

        Type SingleTransientEdgeType
        {
            get;
        }

        int InsideEdgesCount
        {
            get;
        }

        int TransientEdgesCount
        {
            get;
        }

        int InsideNodesCount
        {
            get;
        }

        /// <summary>
        /// An edge can be tested against each category separately, through IsTransientEdge and
        /// IsInsideEdge.
        /// </summary>
        bool IsTransientEdge(INetEdge edge);

        bool IsInsideEdge(INetEdge edge);

        /// <summary>
        /// Nodes and edges are added through separate overloads. An edge refers to its nodes
        /// through FromID and ToID.
        /// </summary>
        void Add(INetNode node);

        void Add(INetEdge edge);

        void AddRange(IEnumerable<INetNode> nodes);

        void AddRange(IEnumerable<INetEdge> edges);

        void Remove(INetNode node);

        void Remove(INetEdge edge);

        void RemoveRange(IEnumerable<INetNode> nodes);

        void RemoveRange(IEnumerable<INetEdge> edges);

        /// <summary>
        /// Removes all contents of the network.
        /// </summary>
        void Clear();
    }
    #endregion
}
