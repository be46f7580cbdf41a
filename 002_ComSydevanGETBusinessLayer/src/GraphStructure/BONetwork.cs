using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.Comparers;
using System.Reflection;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// A network is itself a node, so networks can nest inside other networks. Nodes and inside
    /// edges are keyed by ID, so two nodes or two edges with the same ID cannot coexist. Transient
    /// edges are edges with one end inside the network and the other end outside it.
    /// </summary>
    [XmlRootAttribute("Network")]
	public class BONetwork<TData> : INetwork, INetNode, IVisitable, ILevelNode, IData<TData>, System.Xml.Serialization.IXmlSerializable, ICloneable, ILocatable
    {
        /// <summary>
        /// Empty network
        /// </summary>
        public BONetwork()
        {
            insideEdges = new Dictionary<int, INetEdge>();
            insideNodes = new Dictionary<int, INetNode>();
            transientEdges = new Dictionary<int, INetEdge>();
            localEdges = new List<INetEdge>();
            data = default(TData);
            // Int32.MinValue marks an unassigned ID, and it is also the value the Max*ID
            // properties return for an empty collection.
            id = Int32.MinValue;
        }

        /// <summary>
        /// Network with nodes and edges initialization
        /// </summary>
        /// <param name="id">Network ID</param>
        /// <param name="data">Network data</param>
        /// <param name="level">Network level</param>
        /// <param name="insideNodes">Nodes of the network</param>
        /// <param name="insideEdges">Edges of the network (those whose both extremes are nodes of the network will be considered "inside edges")</param>
        public BONetwork(int id, TData data, int level = 0, IEnumerable<INetNode> insideNodes = null, IEnumerable<INetEdge> insideEdges = null)
            : this()
        {
            this.id = id;
            this.data = data;
            this.level = level;

            if (insideNodes != null)
            {
                foreach (INetNode node in insideNodes)
                {
                    // Dictionary.Add throws ArgumentException when two nodes share an ID.
                    this.insideNodes.Add(node.ID, node);
                }
            }

            if (insideEdges != null)
            {
                foreach (INetEdge edge in insideEdges)
                {
                    // Edges are classified only against the nodes already added above, so every
                    // node must be loaded before any edge. An edge with neither end inside still
                    // ends up in transientEdges.
                    if (this.insideNodes.ContainsKey(edge.FromID) && this.insideNodes.ContainsKey(edge.ToID))
                        this.insideEdges.Add(edge.ID, edge);
                    else
                        transientEdges.Add(edge.ID, edge);
                }
            }
        }

        /// <summary>
        /// Reset all nodes of the network visited value to false. Use with care.
        /// </summary>
        public int ResetVisitedNodes()
        {
            int reset = 0;
            foreach (INetNode node in insideNodes.Values)
            {
                if (node.Visited) reset++;
                node.Visited = false;
            }

            return reset;
        }

        /// <summary>
        /// Reset all edges "broken" flag to false. Use with care.
        /// </summary>
        public int RestoreBrokenEdges()
        {
            int broken = 0;
            foreach (INetEdge edge in insideEdges.Values)
            {
                if (edge.Broken) broken++;

                edge.Broken = false;
            }

            return broken;
        }

        /// <summary>
        /// Groups nodes by EdgeCount from highest to lowest, using the reverse comparer. For
        /// example, counts 3, 1, 3 give {3: [a, c], 1: [b]}.
        /// </summary>
        private SortedDictionary<int, List<INetNode>> ComputeMostConnectedNodes()
        {
            // edge count, key list
            SortedDictionary<int, List<INetNode>> sorted = new SortedDictionary<int, List<INetNode>>(IntComparer.CreateReverseComparer());

            foreach (INetNode node in insideNodes.Values)
            {
                if (!sorted.ContainsKey(node.EdgeCount))
                    sorted.Add(node.EdgeCount, new List<INetNode>());

                sorted[node.EdgeCount].Add(node);
            }

            return sorted;
        }

        /// <summary>
        /// Gets all leaf nodes
        /// </summary>
        public IEnumerable<INetNode> Leaves
        {
            get
            {
                foreach (INetNode node in InsideNodes)
                {
                    if (node.IsLeaf)
                        yield return node;
                }
            }
        }

        /// <summary>
        /// Get all orphan nodes
        /// </summary>
        public IEnumerable<INetNode> OrphanNodes
        {
            get
            {
                foreach (INetNode node in InsideNodes)
                {
                    if (node.IsOrphan)
                        yield return node;
                }
            }
        }

        /// <summary>
        /// Removes all orphan nodes
        /// </summary>
        public int RemoveOrphans()
        {
            // The results are copied into a list first, because Remove changes insideNodes while
            // the lazy iterator is still reading it, and that would throw.
            List<INetNode> orphans = new List<INetNode>(OrphanNodes);

            foreach (INetNode orphan in orphans)
            {
                this.Remove(orphan);
            }

            return orphans.Count;
        }

        /// <summary>
        /// Removes all leaf nodes
        /// </summary>
        public int RemoveLeaves()
        {
            // The leaves are copied into a list for the same reason, since the iterator reads
            // insideNodes while Remove changes it. Only the current leaves are removed; nodes that
            // become leaves as a result stay until the next call.
            List<INetNode> leaves = new List<INetNode>(Leaves);

            foreach (INetNode leaf in leaves)
            {
                this.Remove(leaf);
            }

            return leaves.Count;
        }

        /// <summary>
        /// Gets all nodes having leaves. The dictionary key is a node and the value is an array containing all leaves of the node
        /// </summary>
        public IDictionary<INetNode, List<INetNode>> AllNodesHavingLeaves
        {
            get
            {
                Dictionary<INetNode, List<INetNode>> result = new Dictionary<INetNode, List<INetNode>>();
                List<INetNode> list;

                foreach (INetNode node in InsideNodes)
                {
                    list = new List<INetNode>(node.Leaves);
                    if (list.Count > 0) result.Add(node, list);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the number of all edges (either having both nodes in the network, or only one of its nodes in the network)
        /// </summary>
        public int AllEdgesCount
        {
            // Each edge is counted once, because an edge sits in exactly one of the two
            // dictionaries.
            get { return insideEdges.Count + transientEdges.Count; }
        }

        /// <summary>
        /// Returns the total number of inside edges
        /// </summary>
        public int InsideEdgesCount
        {
            get { return insideEdges.Count; }
        }

        /// <summary>
        /// Returns the total number of knge edges (having only on end in the network)
        /// </summary>
        public int TransientEdgesCount
        {
            get { return transientEdges.Count; }
        }

        /// <summary>
        /// Gets the number of nodes inside the network
        /// </summary>
        public int InsideNodesCount
        {
            get { return insideNodes.Count; }
        }

        /// <summary>
        /// Determines whether a node is inside the network
        /// </summary>
        public bool ContainsNode(INetNode node)
        {
            return insideNodes.ContainsKey(node.ID);
        }

        /// <summary>
        /// Determines whether an edge has any of its nodes inside the network
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public bool ContainsEdge(INetEdge edge)
        {
            return insideEdges.ContainsKey(edge.ID) || transientEdges.ContainsKey(edge.ID);
        }

        /// <summary>
        /// Empties the network
        /// </summary>
        public void Clear()
        {
            // Only nodes and inside edges are cleared; transientEdges and localEdges keep their
            // contents.
            insideEdges.Clear();
            insideNodes.Clear();
        }

        /// <summary>
        /// Gets a node by ID
        /// </summary>
        public INetNode InsideNode(int id)
        {
            if (!insideNodes.ContainsKey(id))
                return null;

            return insideNodes[id];
        }

        /// <summary>
        /// Gets the inside node holding a certain object, or null when none holds it
        /// </summary>
        /// <param name="data">Node data, compared with Equals</param>
        public INetNode FindInsideNodeByData(TData data)
        {
            foreach (INetNode node in insideNodes.Values)
            {
                if (Object.Equals(node.Data, data))
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Gets a certain internal edge
        /// </summary>
        /// <param name="from">First node</param>
        /// <param name="to">Second node</param>
        public INetEdge FindInsideEdgeByNodes(INetNode from, INetNode to)
        {
            return FindInsideEdgeByNodes(from, to, false);
        }

        public ICollection<INetEdge> FindInsideEdgesByNode(INetNode from, EdgeSide side)
        {
            List<INetEdge> edges = new List<INetEdge>();
            foreach (INetEdge edge in insideEdges.Values)
            {
                // side is a flag mask, so a value with both FromNode and ToNode bits set matches
                // either end. The Contains check stops a self-loop from being added twice.
                if ((((int)side & (int)EdgeSide.FromNode)) > 0 && edge.FromNode == from && !edges.Contains(edge))
                    edges.Add(edge);
                if ((((int)side & (int)EdgeSide.ToNode)) > 0 && edge.ToNode == from && !edges.Contains(edge))
                    edges.Add(edge);
            }

            return edges;
        }

        public ICollection<INetEdge> FindInsideEdgesByNode(int fromid, EdgeSide side)
        {
            List<INetEdge> edges = new List<INetEdge>();
            foreach (INetEdge edge in insideEdges.Values)
            {
                // This overload dereferences edge.FromNode and edge.ToNode, so both must be
                // non-null on every inside edge.
                if ((((int)side & (int)EdgeSide.FromNode)) > 0 && edge.FromNode.ID == fromid && !edges.Contains(edge))
                    edges.Add(edge);
                if ((((int)side & (int)EdgeSide.ToNode)) > 0 && edge.ToNode.ID == fromid && !edges.Contains(edge))
                    edges.Add(edge);
            }

            return edges;
        }

        /// <summary>
        /// Gets a certain internal edge
        /// </summary>
        /// <param name="from">First node</param>
        /// <param name="to">Second node</param>
        /// <param name="bothDirections">Whether to consider the nodes reversable. If true, a call <c>GetInsideEdgeByNodes(A, B, false)</c> will find edge AB but not edge BA; likewise if true, a call <c>FindInsideEdge( A, B, false)</c> will find both edges AB and BA</param>
        public INetEdge FindInsideEdgeByNodes(INetNode from, INetNode to, bool bothDirections)
        {
            foreach (INetEdge edge in this.insideEdges.Values)
            {
                // The first match wins. When bothDirections is true, AB and BA can both exist, and
                // whichever is enumerated first is returned.
                if (edge.HasNodes(from, to))
                    return edge;

                if (bothDirections && edge.HasNodes(to, from))
                    return edge;


            }
            return null;
        }

        /// <summary>
        /// Gets an internal edge by id
        /// </summary>
        /// <param name="id">Edge ID</param>
        /// <returns></returns>
        public INetEdge InsideEdge(int id)
        {
            if (!insideEdges.ContainsKey(id))
                return null;

            return insideEdges[id];
        }

        /// <summary>
        /// Determines whether an edge has both nodes in the network
        /// </summary>
        public bool IsInsideEdge(INetEdge edge)
        {
            return insideNodes.ContainsKey(edge.FromID) && insideNodes.ContainsKey(edge.ToID);
        }

        public INetEdge TransientEdge(int id)
        {
            if (!transientEdges.ContainsKey(id))
                return null;

            return transientEdges[id];
        }

        public INetEdge AnyEdge(int id)
        {
            INetEdge edge = InsideEdge(id);
            if (edge != null) return edge;
            return TransientEdge(id);
        }

        public bool IsTransientEdge(INetEdge edge)
        {
            // An edge that touches no inside node returns false here, even if it is stored in
            // transientEdges.
            if (IsInsideEdge(edge)) return false;
            return insideNodes.ContainsKey(edge.FromID) || insideNodes.ContainsKey(edge.ToID);
        }

        /// <summary>
        /// Gets all edges with only one of its nodes IN. The other node might be in this.Parent, if not NULL
        /// </summary>
        public IEnumerable<INetEdge> TransientEdges
        {
            get
            {
                foreach (INetEdge edge in transientEdges.Values)
                    yield return edge;
            }
        }

        #region INetwork Members

        /// <summary>
        /// Gets all nodes of the network. No order guarantee
        /// </summary>
        public IEnumerable<INetNode> InsideNodes
        {
            get
            {
                foreach (INetNode node in insideNodes.Values)
                    yield return node;
            }
        }

        /// <summary>
        /// Gets all edges with both nodes in the network. No order guarantee
        /// </summary>
        public IEnumerable<INetEdge> InsideEdges
        {
            get
            {
                foreach (INetEdge edge in insideEdges.Values)
                    yield return edge;
            }
        }

        /// <summary>
        /// Gets all edges (having both nodes in the network, either having only one node in the network)
        /// </summary>
        public IEnumerable<INetEdge> AllEdges
        {
            get
            {
                // Transient edges come before inside edges. Clone depends on this sequence only
                // for enumeration, not for correctness.
                foreach (INetEdge edge in transientEdges.Values)
                    yield return edge;

                foreach (INetEdge edge in insideEdges.Values)
                    yield return edge;
            }
        }

        /// <summary>
        /// Add a node to the network and refresh all edges references
        /// </summary>
        /// <param name="node">Node to be added</param>
        public void Add(INetNode node)
        {
            // A duplicate ID is rejected before anything changes, so a failed call leaves the
            // network as it was.
            if (insideNodes.ContainsKey(node.ID))
                throw new ArgumentException("Node is already inside the network");

            insideNodes.Add(node.ID, node);

            // test all node edges to see if some edges are already in .. in this case we move them from transient to fully in 
            foreach (INetEdge edge in node.Edges)
            {
                // A new edge is classified against the node set that includes this node. An edge
                // that is already transient is promoted once its other end has joined. An edge
                // that is already inside stays where it is.
                if (!insideEdges.ContainsKey(edge.ID) && !transientEdges.ContainsKey(edge.ID))
                {
                    if (insideNodes.ContainsKey(edge.FromID) && insideNodes.ContainsKey(edge.ToID))
                        insideEdges.Add(edge.ID, edge);
                    else
                        transientEdges.Add(edge.ID, edge);
                }
                else
                    if (transientEdges.ContainsKey(edge.ID))
                    {
                        transientEdges.Remove(edge.ID);
                        insideEdges.Add(edge.ID, edge);
                    }
            }
        }

        /// <summary>
        /// Add an edge to the network
        /// </summary>
        /// <param name="edge"></param>
        public void Add(INetEdge edge)
        {
            // the edge either has 2 nodes inside (fully) or is transient
            // if edge has no node inside, an exception is thrown
            if (insideNodes.ContainsKey(edge.FromID) && insideNodes.ContainsKey(edge.ToID))
            {
                // Dictionary.Add throws if the edge ID is already present in either dictionary.
                insideEdges.Add(edge.ID, edge);
            }
            else if (insideNodes.ContainsKey(edge.FromID) || insideNodes.ContainsKey(edge.ToID))
            {
                transientEdges.Add(edge.ID, edge);
            }
            else
                throw new ArgumentException("Edge doesn't link any node from this network");

        }

        /// <summary>
        /// Add a range of nodes
        /// </summary>
        public void AddRange(IEnumerable<INetNode> nodes)
        {
            foreach (INetNode node in nodes)
                this.Add(node);
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        [Obsolete("Not implemented")]
        public void AddRange(IEnumerable<INetEdge> edges)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Remove node from the network, cutting all edges from it
        /// </summary>
        public void Remove(INetNode node)
        {
            // Inside edges are unlinked from both ends. Transient edges are only Cut, so the node
            // outside the network is handled by the edge itself.
            if (node == null) throw new ArgumentNullException();
            if (!insideNodes.ContainsKey(node.ID))
                throw new ArgumentException(String.Format("The node with ID {0} is not part of the network, thus cannot be removed", node.ID));

            List<INetEdge> towork = new List<INetEdge>();

            // simple edges are edges whose two nodes are in network AND are in network now
            foreach (INetEdge edge in this.insideEdges.Values)
            {
                if (edge.IsLinkedTo(node))
                    towork.Add(edge);
            }

            INetNode other;
            foreach (INetEdge simpleLink in towork)
            {
                // Other must return the opposite node; otherwise the node outside this edge keeps
                // a dangling link.
                other = simpleLink.Other(node);
                other.Unlink(simpleLink);
                node.Unlink(simpleLink);
                this.insideEdges.Remove(simpleLink.ID);
            }

            towork.Clear();


            foreach (INetEdge edge in this.transientEdges.Values)
            {
                if (edge.IsLinkedTo(node))
                    towork.Add(edge);
            }

            foreach (INetEdge trans in towork)
            {
                trans.Cut();
                this.transientEdges.Remove(trans.ID);
            }

            towork.Clear();
            this.insideNodes.Remove(node.ID);
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        [Obsolete("Not implemented")]
        public void Remove(INetEdge edge)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        [Obsolete("Not implemented")]
        public void RemoveRange(IEnumerable<INetNode> nodes)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        [Obsolete("Not implemented")]
        public void RemoveRange(IEnumerable<INetEdge> edges)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Get the node with the highest ID
        /// </summary>
        public int MaxInsideNodeID
        {
            get
            {
                // Returns Int32.MinValue when the network has no nodes, so callers that compute
                // max+1 for a new ID must handle that case.
                int max = Int32.MinValue;
                foreach (INetNode node in this.InsideNodes)
                    if (node.ID > max)
                        max = node.ID;

                return max;
            }
        }

        /// <summary>
        /// Get the edge with the highest ID
        /// </summary>
        public int MaxInsideEdgeID
        {
            get
            {
                // Returns Int32.MinValue when there are no inside edges.
                int max = Int32.MinValue;
                foreach (INetEdge edge in this.InsideEdges)
                    if (edge.ID > max)
                        max = edge.ID;

                return max;
            }
        }

        /// <summary>
        /// Returns NULL if nodes inside this network are NOT all of the same type
        /// </summary>
        public Type SingleNodeType
        {
            get
            {
                if (insideNodes.Count == 0) return null;

                IEnumerator ienum = insideNodes.Values.GetEnumerator();
                Type itype = null;

                while (ienum.MoveNext())
                {
                    // The type of the first node becomes the reference, and any other runtime type
                    // clears the result. For example, types A, A, B give null.
                    if (itype == null) itype = ((INetNode)ienum.Current).GetType();
                    if (!itype.Equals(((INetNode)ienum.Current).GetType()))
                    {
                        itype = null;
                        break;
                    }
                }

                return itype;
            }
        }
        /// <summary>
        /// Returns NULL if edges inside this network are NOT all of the same type
        /// </summary>
        public Type SingleInternalEdgeType
        {
            get
            {
                // This checks the node count, not the edge count. A network with nodes but no
                // inside edges therefore returns null through the empty loop, and so does one with
                // no nodes.
                if (insideNodes.Count == 0) return null;

                IEnumerator ienum = insideEdges.Values.GetEnumerator();
                Type itype = null;

                while (ienum.MoveNext())
                {
                    if (itype == null) itype = ((INetEdge)ienum.Current).GetType();
                    if (!itype.Equals(((INetEdge)ienum.Current).GetType()))
                    {
                        itype = null;
                        break;
                    }
                }

                return itype;
            }
        }

        /// <summary>
        /// Returns NULL if transient edges inside this network are NOT all of the same type
        /// </summary>
        public Type SingleTransientEdgeType
        {
            get
            {
                if (insideNodes.Count == 0) return null;

                IEnumerator ienum = transientEdges.Values.GetEnumerator();
                Type itype = null;

                while (ienum.MoveNext())
                {
                    if (itype == null) itype = ((INetEdge)ienum.Current).GetType();
                    if (!itype.Equals(((INetEdge)ienum.Current).GetType()))
                    {
                        itype = null;
                        break;
                    }
                }

                return itype;
            }
        }

        #endregion

        #region INetNode Members

        public bool IsLeaf
        {
            get { return false; }
        }

        /// <summary>
        /// Gets all nodes from the net's parent network that are linked to this network ('s nodes) BUT DON'T LET ARE NOT NETWORK NODES (ex: nodes inside, 
        /// linked somehow to a node from another network...). If network is root network ( <c>Parent == null</c>), returns nothing.
        /// </summary>
        public IEnumerable<INetNode> ParentNodes
        {
            get
            {
                foreach (INetEdge edge in TransientEdges)
                {
                    // Any transient edge whose FromNode lies outside the network counts as a
                    // parent link, so edge direction determines parent versus child.
                    if (!this.ContainsNode(edge.FromNode))
                        yield return edge.FromNode;
                }
            }
        }

        /// <summary>
        /// Get all child nodes of this network
        /// </summary>
        public IEnumerable<INetNode> ChildNodes
        {
            get
            {
                foreach (INetEdge edge in TransientEdges)
                {
                    if (!this.ContainsNode(edge.ToNode))
                        yield return edge.ToNode;
                }
            }
        }

        /// <summary>
        /// Networks are always navigable
        /// </summary>
        public bool IsNavigable
        {
            get
            {
                return true;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Get local edges of all nodes (inside network OR transient)
        /// </summary>
        public IEnumerable<INetEdge> Edges
        {
            get
            {
                // localEdges holds the edges that attach this network, taken as a node, to others.
                // It is separate from the inside and transient dictionaries.
                return this.localEdges;
            }
        }

        /// <summary>
        /// Gets all edges that can be followed from this node be it network or node in network
        /// </summary>
        public IEnumerable<INetEdge> OutgoingEdges
        {
            get
            {
                foreach (INetEdge edge in localEdges)
                {
                    // Undirected edges count as outgoing and, in IncomingEdges, as incoming too,
                    // so one undirected edge is counted on both sides.
                    if (!edge.IsDirected) yield return edge;
                    else if (edge.FromNode == this) yield return edge;
                }
            }
        }

        /// <summary>
        /// Gets all edges that can be used to link two nodes  be it nodes of this network or this network and another.
        /// </summary>
        public IEnumerable<INetEdge> IncomingEdges
        {
            get
            {
                foreach (INetEdge edge in localEdges)
                {
                    if (!edge.IsDirected) yield return edge;
                    else if (edge.ToNode == this) yield return edge;
                }
            }
        }

        /// <summary>
        /// Link an edge to the local edge list
        /// </summary>
        /// <param name="edge"> The edge to be linked to this network </param>
        /// <returns> False if network already contains that edge, true if edge is just added </returns>
        public bool Link(INetEdge edge)
        {
            if (localEdges.Contains(edge)) return false;
            localEdges.Add(edge);

            return true;
        }

        /// <summary>
        /// Unlink an edge from network
        /// </summary>
        public bool Unlink(INetEdge edge)
        {
            if (!localEdges.Contains(edge)) return false;
            localEdges.Remove(edge);

            return true;
        }

        /// <summary>
        /// Get the number of incoming plus outgoing edges
        /// </summary>
        public int EdgeCount
        {
            get { return this.localEdges.Count; }
        }

        /// <summary>
        /// Gets the number of edges that can be used to link two nodes  be it nodes of this network or this network and another.
        /// </summary>
        public int IncomingEdgeCount
        {
            // Each call enumerates every local edge, so the cost is linear in the number of local
            // edges per call.
            get { return new List<INetEdge>(this.IncomingEdges).Count; }
        }

        /// <summary>
        /// Gets the number of edges that can be followed from this node be it network or node in network
        /// </summary>
        public int OutgoingEdgeCount
        {
            get { return new List<INetEdge>(this.OutgoingEdges).Count; }
        }

        /// <summary>
        /// True if the node has no link
        /// </summary>
        public bool IsOrphan
        {
            get { return localEdges.Count == 0; }
        }
        #endregion

        #region IData<TData> Members

        object INetNode.Data
        {
            get { return this.data; }
        }

        public TData Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        #endregion

        #region INode Members

        public int ID
        {
            get { return this.id; }
        }

        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        public bool Visited
        {
            get
            {
                return this.visited;
            }
            set
            {
                this.visited = value;
            }
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Accepts a reader that sits on a BONetwork element or just before one. The element
            // name BONetwork must match what WriteXml emits.
            if (!reader.IsStartElement("BONetwork"))
                reader.ReadToDescendant("BONetwork");

            reader.MoveToContent();

            // Throws when the id or level attribute is missing, because Int32.Parse rejects null.
            this.id = Int32.Parse(reader.GetAttribute("id"));
            this.level = Int32.Parse(reader.GetAttribute("level"));

            reader.ReadStartElement();
            #region Nodes managing
            if (!reader.IsStartElement("Nodes")) 
                throw new XmlException ("Nodes collection not found in xml");

            int icount = Int32.Parse( reader.GetAttribute("count"));
            this.insideNodes.Clear();

            // all nodes have the same type - optimization
            string alltypes = null;
            // When alltypes is present, every element is created from that one type and any
            // per-element type is ignored.
            if (reader.GetAttribute("alltypes") != null) 
                alltypes = reader.GetAttribute("alltypes");
            else
                alltypes = null;

            if (icount > 0)
            {
                reader.ReadStartElement();
                for (int i = 0; i < icount; i++)
                {
                    if (reader.IsStartElement("Node"))
                    {
                        string type = reader.GetAttribute("type");
                        // Types are resolved only inside the assembly that declares this class,
                        // and CreateInstance returns null for an unknown name, which makes the
                        // next line throw. Nested networks take the same path as plain nodes and
                        // read themselves.
                        INetNode node = (INetNode)Assembly.GetAssembly(this.GetType()).CreateInstance(alltypes == null ? type : alltypes, false);
                        node.ReadXml(reader);
                        insideNodes.Add(node.ID, node);
                    }
                    else if (reader.IsStartElement("Network"))
                    {
                        string type = reader.GetAttribute("type");
                        INetNode netw = (INetNode)Assembly.GetAssembly(this.GetType()).CreateInstance(alltypes == null ? type : alltypes, false);
                        netw.ReadXml(reader);
                        reader.ReadEndElement();
                        insideNodes.Add(netw.ID, netw);
                    }
                    else 
                        throw new XmlException("Fail to read nodes collection - cannof find <Node> or <Network> tag");
                    
                }
            }

            // After an empty Nodes element, or one with a count of zero, the reader steps past it
            // with Read; otherwise it consumes the end tag.
            if (reader.IsEmptyElement) reader.Read();
            else                       reader.ReadEndElement(); 
            #endregion

            #region InsideEdges managing
            if (!reader.IsStartElement("InsideEdges")) 
                throw new XmlException ("Inside edges collection not found in XML");

            icount = Int32.Parse(reader.GetAttribute("count"));

            // all edges have the same type - optimization
            alltypes = null;
            if (reader.GetAttribute("alltypes") != null)
                alltypes = reader.GetAttribute("alltypes");
            else
                alltypes = null;

            // Inside edges are read with their IDs only. The node references are not rebound here,
            // so that must happen in edge.ReadXml or afterwards.
            insideEdges.Clear();

            if (icount > 0)
            {
                reader.ReadStartElement();
                for (int i = 0; i < icount; i++)
                {
                    if (!reader.IsStartElement("Edge")) 
                        throw new XmlException("Cannot find <Edge> tag");

                    string type = reader.GetAttribute("type");
                    INetEdge edge = (INetEdge) Assembly.GetAssembly(this.GetType()).CreateInstance(alltypes == null ? type : alltypes, false);
                    edge.ReadXml(reader);
                    // Each Edge element's end tag is consumed here. Node elements, by contrast,
                    // are expected to consume their own end tag inside ReadXml.
                    reader.ReadEndElement();
                    this.insideEdges.Add(edge.ID, edge);
                }
            }

            if (reader.IsEmptyElement) reader.Read();
            else                       reader.ReadEndElement();
            #endregion

            #region TransientEdges
            // The element name TansientEdges must match what WriteXml writes exactly, since
            // existing files depend on it.
            if (!reader.IsStartElement("TansientEdges"))
                throw new XmlException("Inside edges collection not found in XML");

            icount = Int32.Parse(reader.GetAttribute("count"));

            // all edges have the same type - optimization
            alltypes = null;
            
            if (reader.GetAttribute("alltypes") != null)
                alltypes = reader.GetAttribute("alltypes");
            else 
            alltypes = null;

            this.transientEdges.Clear();

            if (icount > 0)
            {
                reader.ReadStartElement();
                for (int i = 0; i < icount; i++)
                {
                    if (!reader.IsStartElement("Edge"))
                        throw new XmlException("Cannot find <Edge> tag");

                    string type = reader.GetAttribute("type");
                    INetEdge edge = (INetEdge)Assembly.GetAssembly(this.GetType()).CreateInstance(alltypes == null ? type : alltypes, false);
                    edge.ReadXml(reader);
                    reader.ReadEndElement();
                    this.transientEdges.Add(edge.ID, edge);
                }
            }

            if (reader.IsEmptyElement) reader.Read();
            else                       reader.ReadEndElement();
            #endregion
            // Closes the BONetwork element opened by the first ReadStartElement.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // INetwork
            writer.WriteStartElement("BONetwork");
            writer.WriteAttributeString("id", this.id.ToString());
            writer.WriteAttributeString("level", this.level.ToString());

            #region Nodes serialization
            // write nodes
            writer.WriteStartElement("Nodes");
            // count is written before the children, and the reader loops exactly count times, so
            // the two must stay in agreement.
            writer.WriteAttributeString("count", insideNodes.Count.ToString());

            // optimization - to be sure that all nodes are in the same implementation
            Type nsonlytype = SingleNodeType;
            // The type attribute is written per element only when the nodes have mixed types; a
            // single alltypes attribute on the collection replaces it otherwise.
            if(nsonlytype != null)
                writer.WriteAttributeString("alltypes", nsonlytype.FullName);

            foreach (IXmlSerializable node in insideNodes.Values)
            {
                // Nested networks are tagged Network so the reader can tell them apart. Both tags
                // are handled the same way on read.
                if (node is BONetwork<TData>)
                    writer.WriteStartElement("Network");
                else
                    writer.WriteStartElement("Node");

                if (nsonlytype == null)
                    writer.WriteAttributeString("type", node.GetType().FullName);

                node.WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); 
            #endregion
            #region Inside edges serialization
            // write inside edge
            writer.WriteStartElement("InsideEdges");
            writer.WriteAttributeString("count", insideEdges.Count.ToString());

            // to know if we need to include all edge types in the resulting xml
            Type iestype = SingleInternalEdgeType;
            if(iestype != null)
                writer.WriteAttributeString("alltypes", iestype.FullName);

            foreach (IXmlSerializable edge in this.insideEdges.Values)
            {
                writer.WriteStartElement("Edge");
                if (iestype == null)
                    writer.WriteAttributeString("type", edge.GetType().FullName);

                edge.WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); 
            #endregion
            #region Transient edge serialization
            // write transient edge
            writer.WriteStartElement("TansientEdges");
            writer.WriteAttributeString("count", transientEdges.Count.ToString());

            // to know if we need to include all edge types in the resulting xml
            Type tesonlytype = SingleTransientEdgeType;
            if (tesonlytype != null)
                writer.WriteAttributeString("alltypes", tesonlytype.FullName);

            foreach (IXmlSerializable edge in this.transientEdges.Values)
            {
                writer.WriteStartElement("Edge");
                if (tesonlytype == null)
                    writer.WriteAttributeString("type", edge.GetType().FullName);

                edge.WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); 
            #endregion
            writer.WriteEndElement();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Minimize network object as being copied by value (makes a <b>DEEP</b> copy)
        /// </summary>
        public object Clone()
        {
            // it works for now but if somewhere I got the idea to copy node or edge parent reference and hate me for it, refactor that
            Dictionary<int, INetNode> cloned = new Dictionary<int,INetNode>(this.AllEdgesCount);
            // Every edge, both inside and transient, is cloned with each end rebound to its cloned
            // node when that node is in this network. The outer node of a transient edge is kept
            // as it is.
            List<INetEdge> newtransient = new List<INetEdge>(this.InsideNodesCount);

            foreach (INetNode node in this.InsideNodes)
            {
                // Node.Clone must return an INetNode; otherwise "as" produces null and the Add
                // stores null.
                cloned.Add(node.ID, node.Clone() as INetNode);
            }

            INetEdge newedge;
            foreach (INetEdge edge in this.AllEdges)
            {
                newedge = edge.Clone() as INetEdge;
                newedge.FromNode = cloned.ContainsKey(newedge.FromID) ? cloned[newedge.FromID] : edge.FromNode;
                newedge.ToNode = cloned.ContainsKey(newedge.ToID) ? cloned[newedge.ToID] : edge.ToNode;
                newtransient.Add(newedge);
            }

            // The constructor reclassifies the cloned edges as inside or transient. Data is passed
            // by reference, not cloned, and localEdges, Visited and Location are not copied.
            return new BONetwork<TData>(this.ID, this.Data, this.Level, (IEnumerable<INetNode>) cloned.Values, newtransient);
        }

        private BONetwork<TData> Merge(BONetwork<TData> net1, BONetwork<TData> net2, int id, TData data, int level)
        {
            // I'm CPU intensive, check usage
            if (net1 == null) throw new ArgumentNullException("net1");
            if (net2 == null) throw new ArgumentNullException("net2");

            // net1 is deep-cloned, but net2's nodes and edges are cloned individually without
            // rebinding their endpoints to the merged nodes. If the two networks share a node ID,
            // Add throws.
            BONetwork<TData> cloned = net1.Clone() as BONetwork<TData>;
            cloned.id = id;
            cloned.data = data;
            cloned.level = level;
            
            if (net2.InsideNodesCount == 0) return cloned;

            foreach (INetNode node in net2.InsideNodes)
            {
                cloned.insideNodes.Add(node.ID, node.Clone() as INetNode);
            }

            List<INetEdge> newinside = new List<INetEdge>(cloned.TransientEdgesCount);
            foreach (INetEdge edge in cloned.TransientEdges)
            {
                // Transient edges of net1 whose other end came from net2 are promoted to inside
                // edges.
                if (cloned.insideNodes.ContainsKey(edge.FromID) && cloned.insideNodes.ContainsKey(edge.ToID))
                    newinside.Add(edge.Clone() as INetEdge);
            }

            foreach (INetEdge edge in newinside)
            {
                cloned.transientEdges.Remove(edge.ID);
                cloned.insideEdges.Add( edge.ID, edge);
            }

            foreach (INetEdge edge in net2.insideEdges.Values)
            {
                cloned.insideEdges.Add(edge.ID, (INetEdge)edge.Clone());
            }

            // Each transient edge from net2 is reclassified against the merged node set.
            foreach (INetEdge edge in net2.transientEdges.Values)
            {
                // clone and re-add to the appropiate collection
                if (cloned.insideNodes.ContainsKey(edge.FromID) && cloned.insideNodes.ContainsKey(edge.ToID))
                {
                    // inside edge
                    cloned.insideEdges.Add(edge.ID, (INetEdge)edge.Clone());
                }
                else
                {
                    // transient edge
                    cloned.transientEdges.Add(edge.ID, (INetEdge)edge.Clone());
                }
            }

            return cloned;
        }

        #endregion

        #region ILocatable Members

        public System.Drawing.PointF Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        #endregion

        public override string ToString()
        {
            // Diagnostic text only.
            return String.Format("BONetwork {0} ({1} nodes, {2} inside edges; {3} transient edges", this.ID, this.InsideNodesCount, this.InsideEdgesCount, this.TransientEdgesCount);
        }

        private Dictionary<int, INetNode> insideNodes;
        private Dictionary<int, INetEdge> insideEdges;
        private Dictionary<int, INetEdge> transientEdges;

        private List<INetEdge> localEdges;
        private TData data;
        int id;
        int level;
        bool visited;
        PointF location;
    }
}
