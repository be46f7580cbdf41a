/*
 * Builds a directed graph of business entities, either from a group fetched through Messaging or
 * from given entity and relation lists, and derives from it a central node, ancestor and offspring
 * counts and level spans. The central node is the vertex from which a breadth-first traversal
 * visits the most vertices. Several operations take edges out and keep them in lists so that a
 * matching call can put the same objects back: removeWeakLinks with recoverWeakLinks,
 * decycleAtLastLeast or decycleAtLast with recoverCycle, and reverseEdges called a second time.
 * Cycles are found by a depth-first search that keeps the current path in VisitedNodes and
 * VisitedLinks and records in CyclicPaths each path that closes on itself.
 */
using System;
using System.Collections.Generic;
using NGenerics.DataStructures.General;
using NGenerics.Visitors;
using Com.Sydevan.GET.Business.Graph.GraphInterface;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.Exceptions;


namespace Com.Sydevan.GET.Business.Graph
{
    public class DataGraph : Graph<VEntity>, IGraph
    {
        private int ID;
        /// <summary>
        /// Int32.MinValue means no central node id has been set; postProcess tests for this value.
        /// </summary>
        private int _centralNodeId;
        private LVertex CentralNode;
        /// <summary>
        /// Vertex of the company passed to load. It belongs to this graph only when that company is
        /// among the loaded nodes; otherwise it is a separate vertex that was never added.
        /// </summary>
        private LVertex UONode;
        private List<Edge<VEntity>> WeakLinks;
        private List<Vertex<VEntity>> OrphanNodes;
        /// <summary>
        /// One edge per cyclic path, unless the path already holds an edge chosen earlier; the
        /// decycle methods remove these edges and recoverCycle adds them back.
        /// </summary>
        private List<Edge<VEntity>> CycleCutLinks;
        /// <summary>
        /// Each path holds its closing edge first and then walks back toward the start of the
        /// cycle. Only clear() empties this list.
        /// </summary>
        private List<EPath> CyclicPaths;
        /// <summary>
        /// OriginalLinks and ReversedLinks are index-aligned, so entry k of one is the reversal of
        /// entry k of the other. Both are non-empty only while the graph is reversed.
        /// </summary>
        private List<Edge<VEntity>> OriginalLinks;
        private List<Edge<VEntity>> ReversedLinks;
        /// <summary>
        /// VisitedLinks and VisitedNodes form the depth-first search stack: the edges and vertices
        /// on the path from the start vertex to the current one.
        /// </summary>
        private List<Edge<VEntity>> VisitedLinks;
        private List<Vertex<VEntity>> VisitedNodes;
        public DataGraph()
            : base(true)
        {
            _centralNodeId = Int32.MinValue;
            WeakLinks = new List<Edge<VEntity>>();
            OrphanNodes = new List<Vertex<VEntity>>();
            CycleCutLinks = new List<Edge<VEntity>>();
            CyclicPaths = new List<EPath>();
            VisitedLinks = new List<Edge<VEntity>>();
            VisitedNodes = new List<Vertex<VEntity>>();
            OriginalLinks = new List<Edge<VEntity>>();
            ReversedLinks = new List<Edge<VEntity>>();

        }
        public void clear()
        {
            _centralNodeId = Int32.MinValue;
            WeakLinks.Clear();
            OrphanNodes.Clear();
            CycleCutLinks.Clear();
            CyclicPaths.Clear();
            OriginalLinks.Clear();
            ReversedLinks.Clear();
            VisitedLinks.Clear();
            VisitedNodes.Clear();
            base.Clear();
        }
        public int id
        {
            get { return this.ID; }
            set { this.ID = value; }
        }

        /// <summary>
        /// All edges are gathered before any is removed, so Edges is not changed while it is being
        /// enumerated. An edge whose Weight is NaN stays, because NaN &lt; threshold is false.
        /// WeakLinks is appended to and not reset, so repeated calls all wait for the same
        /// recoverWeakLinks.
        /// </summary>
        public void removeWeakLinks(double edgeStrengthThreshold)
        {
            foreach (var e in this.Edges)
                if (e.Weight < edgeStrengthThreshold)
                    this.WeakLinks.Add(e);

            foreach (var e in WeakLinks)
                this.RemoveEdge(e);
        }
        public void recoverWeakLinks()
        {
            foreach (var e in this.WeakLinks)
                this.AddEdge(e); // assuming ids don't get reset
            this.WeakLinks.Clear();
        }


        /// <summary>
        /// Vertices left with no edges, including those isolated by an earlier edge removal, are
        /// dropped and are not kept for recovery.
        /// </summary>
        private void removeOrphanNodes()
        {
            listOrphanNodes();
            foreach (var v in this.OrphanNodes)
                Vertices.Remove(v);
        }
        /// <summary>
        /// Only VisitedLinks needs resetting, because explore pops every vertex it pushes onto
        /// VisitedNodes.
        /// </summary>
        private void gatherCyclicPaths(LVertex v)
        {
            VisitedLinks.Clear();
            explore(v);

        }

        /// <summary>
        /// Walks the stack back from the closing edge until it reaches the edge leaving the
        /// revisited vertex. For the stack A→B, B→C, C→A: the closing edge C→A gives v = A, then
        /// B→C is added, then A→B is added and its FromVertex is A, so the path is [C→A, B→C, A→B].
        /// </summary>
        private void identifyCyclicPath()
        {
            if (VisitedLinks.Count == 0) return;
            Edge<VEntity> e;
            Vertex<VEntity> v;
            var cpath = new EPath();
            CyclicPaths.Add(cpath);
            e = VisitedLinks[VisitedLinks.Count - 1];
            cpath.Add(e);
            v = e.ToVertex;
            for (int k = VisitedLinks.Count - 2; k > -1; k--)
            {
                e = VisitedLinks[k];
                cpath.Add(e);
                if (e.FromVertex == v) return;
            }
        }

        private void removeSelfLoops()
        {
            var eself = new List<Edge<VEntity>>();
            foreach (var e in this.Edges)
            {
                if (e.FromVertex == e.ToVertex)
                    eself.Add(e);
            }
            if (eself.Count > 0)
                foreach (var e in eself)
                    this.RemoveEdge(e);
            return;
        }
        /// <summary>
        /// Recursive depth-first search. The status field grows on every entry and nothing here
        /// resets it, so across all start vertices and all decycle calls a vertex is entered again
        /// only while its status has not passed its incoming-edge count.
        /// </summary>
        private void explore(LVertex v)
        {
            v.status += 1;
            VisitedNodes.Add(v);
            foreach (var e in v.EmanatingEdges)
            {
                var cv = (LVertex)e.ToVertex;
                VisitedLinks.Add(e);
                // Reaching a vertex that is still on the current path closes a cycle.
                if (VisitedNodes.Contains(cv))
                {
                    identifyCyclicPath();
                }
                else if (cv.status <= cv.IncomingEdgeCount)
                {
                    explore(cv);
                }
                // Pops the edge so that VisitedLinks again matches the path to v.
                VisitedLinks.RemoveAt(VisitedLinks.Count - 1);
            }
            VisitedNodes.RemoveAt(VisitedNodes.Count - 1);
        }

        /// <summary>
        /// A path that already contains a chosen cut edge is skipped, so one cut can break several
        /// overlapping cycles. Paths already handled from an earlier start vertex are skipped in
        /// the same way.
        /// </summary>
        private void identifyCutEdgesAtLastLeastWeighted()
        {
            bool found;
            foreach (var cp in CyclicPaths)
            {
                found = false;
                foreach (var e in CycleCutLinks)
                    if (cp.Contains(e)) { found = true; break; }
                if (!found)
                    CycleCutLinks.Add(cp.lastLeastDataWeightedEdge);
            }
        }
        private void identifyCutEdgesAtLast()
        {
            bool found;
            foreach (var cp in CyclicPaths)
            {
                found = false;
                foreach (var e in CycleCutLinks)
                    if (cp.Contains(e)) { found = true; break; }
                if (!found)
                    CycleCutLinks.Add(cp.lastEdge);
            }
        }
        /// <summary>
        /// Ties keep the first vertex because the test is strict. For A→B, A→C, B→C the counts are
        /// 3, 2 and 1, so A is chosen. On an empty graph, CentralNode and the id keep their earlier
        /// values.
        /// </summary>
        public void selectCentralNode()
        {
            var cv = new CountingVisitor<Vertex<VEntity>>();
            int maxcount = 0;
            foreach (LVertex v in Vertices)
            {
                cv.ResetCount();
                BreadthFirstTraversal(cv, v);
                if (cv.Count > maxcount)
                {
                    maxcount = cv.Count;
                    CentralNode = v;
                }
            }
            if (CentralNode != null)
                this._centralNodeId = CentralNode.Data.ID;
        }
        /// <summary>
        /// Reversing the edges makes the traversal follow incoming links, so the count minus v
        /// itself is the number of vertices that reach v. The second reverseEdges call restores the
        /// original edges.
        /// </summary>
        public void SetNbAncestor()
        {
            this.reverseEdges();
            var cv = new CountingVisitor<Vertex<VEntity>>();
            foreach (LVertex v in Vertices)
            {
                cv.ResetCount();
                BreadthFirstTraversal(cv, v);
                v.Data.NbAncestor = cv.Count - 1;
            }
            this.reverseEdges();
        }
        /// <summary>
        /// Counts are taken with the cycle cut edges removed and restored afterwards, so a vertex
        /// whose reach depends on a cut edge gets a smaller count.
        /// </summary>
        public void SetNbOffspring()
        {
            var cv = new CountingVisitor<Vertex<VEntity>>();
            this.decycleAtLastLeast();
            foreach (LVertex v in Vertices)
            {
                cv.ResetCount();
                BreadthFirstTraversal(cv, v);
                v.Data.NbOffspring = cv.Count - 1;
            }
            this.recoverCycle();
        }
        /// <summary>
        /// Only dataLinkWeight is replaced, and only where it is NaN or exactly 0; Weight, which
        /// removeWeakLinks tests, is left unchanged.
        /// </summary>
        public void setLinkUnknownWeight(double v)
        {

            foreach (LEdge e in Edges)
                if (Double.IsNaN(e.dataLinkWeight) || e.dataLinkWeight == 0.0)
                    e.dataLinkWeight = v;
        }
        public void decycleAtLastLeast()
        {
            if (!IsCyclic()) return;

            foreach (LVertex v in Vertices)
            {
                gatherCyclicPaths(v);
                identifyCutEdgesAtLastLeastWeighted();
            }
            // Edges are removed only after every start vertex has been searched, so the searches
            // run on the full graph and the cut checks skip paths that are already broken.
            foreach (Edge<VEntity> e in CycleCutLinks)
                this.RemoveEdge(e);
        }
        public void decycleAtLast()
        {
            if (!IsCyclic()) return;

            foreach (LVertex v in Vertices)
            {
                gatherCyclicPaths(v);
                identifyCutEdgesAtLast();
            }
            foreach (Edge<VEntity> e in CycleCutLinks)
                this.RemoveEdge(e);
        }
        public void recoverCycle()
        {
            foreach (var e in this.CycleCutLinks)
                this.AddEdge(e); // assuming ids don't get reset
            this.CycleCutLinks.Clear();
        }

        public int listOrphanNodes()
        {
            this.OrphanNodes.Clear();
            foreach (var v in Vertices)
                if (v.IncidentEdges.Count == 0)
                    OrphanNodes.Add(v);
            return OrphanNodes.Count;
        }
        /// <summary>
        /// A non-zero cached count is returned without rechecking the graph; a cached count of zero
        /// always triggers a fresh scan.
        /// </summary>
        public int countOrphanNodes()
        {
            if (this.OrphanNodes.Count > 0)
                return this.OrphanNodes.Count;
            return this.listOrphanNodes();
        }


        /// <summary>
        /// This method toggles. The first call replaces each edge with a reversal that has the same
        /// dataLinkWeight and Tag. The next call copies processed back from each reversal to its
        /// original, then restores the original edge objects.
        /// </summary>
        public void reverseEdges()
        {
            if (ReversedLinks.Count > 0)
            {
                for (int k = 0; k < ReversedLinks.Count; k++)
                {
                    var r = (LEdge)ReversedLinks[k];
                    var o = (LEdge)OriginalLinks[k];

                    o.processed = r.processed;
                }
                foreach (var e in ReversedLinks)
                    this.RemoveEdge(e);

                foreach (var e in OriginalLinks)
                    this.AddEdge(e);
                this.ReversedLinks.Clear();
                this.OriginalLinks.Clear();
                return;
            }

            foreach (LEdge e in Edges)
            {
                LEdge r = new LEdge(e.ToVertex, e.FromVertex, e.dataLinkWeight, true, e.Tag);
                r.reversed();
                OriginalLinks.Add(e);
                ReversedLinks.Add(r);
            }
            foreach (var e in OriginalLinks)
                this.RemoveEdge(e);

            foreach (var e in ReversedLinks)
                this.AddEdge(e);
        }

        /// <summary>
        /// Positive levels raise the maximum and negative levels lower the minimum. For the levels
        /// -2, 0 and 3 the result is 3 + 2 + 1 = 6, and with only level 0 it is 1.
        /// </summary>
        public int levelCount
        {
            get
            {
                int minl;
                int maxl = 0;
                minl = 0;
                foreach (VEntity ve in this)
                {
                    int cl = ve.level;
                    if (cl > 0)
                        maxl = Math.Max(maxl, cl);
                    else if (cl < minl)
                        minl = cl;
                }
                return maxl + Math.Abs(minl) + 1;
            }
        }

        /// <summary>
        /// Same span as levelCount, but vertices without an assigned level are ignored.
        /// </summary>
        public int countLevels()
        {
            int minl;
            int maxl = 0;
            minl = 0;
            foreach (VEntity ve in this)
            {
                int cl = ve.level;
                if (ve.levelAssigned)
                {
                    if (cl > 0)
                        maxl = Math.Max(maxl, cl);
                    else if (cl < minl)
                        minl = cl;
                }
            }
            return maxl + Math.Abs(minl) + 1;
        }
        /// <summary>
        /// Returns Int32.MinValue when no vertex has an assigned level.
        /// </summary>
        public static int getMaxLevel(Graph<VEntity> g)
        {
            int maxl = Int32.MinValue;

            foreach (VEntity ve in g)
            {
                if (ve.levelAssigned)
                {
                    int cl = ve.level;
                    if (cl > maxl)
                        maxl = cl;
                }

            }
            return maxl;
        }
        public void AddVertex(LVertex v)
        {
            base.AddVertex(v);
        }

        public void AddEdge(LVertex v, LVertex vv, double w, bool b, object t)
        {
            AddEdge(new LEdge(v, vv, w, b, t));
        }
        public void AddEdge(LVertex v, LVertex vv, double w, object t)
        {
            AddEdge(new LEdge(v, vv, w, true, t));
        }
        public Vertex<VEntity> getVertexByEntityId(Graph<VEntity> g, int id)
        {
            foreach (Vertex<VEntity> v in g.Vertices)
                if (v.Data.ID == id)
                    return v;
            return null;
        }

        #region IGraph Members
        public int centralNodeId
        {
            get
            {
                return this._centralNodeId;
            }
            // An id that matches no vertex leaves CentralNode null while the id keeps the value
            // given.
            set
            {
                this._centralNodeId = value;
                CentralNode = (LVertex)this.getVertexByEntityId(this, value);
            }
        }
        public LVertex centralNode { get { return this.CentralNode; } }
        public LVertex UltimateOwnerNode { get { return this.UONode; } }
        public int UltimateOwnerNodeID
        {
            get
            {
                if (UONode == null) return -1;
                return UONode.Data.ID;
            }

        }

        /// <summary>
        /// Each entity becomes one vertex. A relation becomes an edge only when both of its ends
        /// are among the nodes. The company fixes the central and ultimate owner vertices only when
        /// it is in the list; otherwise the centre is chosen by reach.
        /// </summary>
        public void load(BOEntityList nodes, BORelationList arcs, BOEntity company)
        {
            var mapInd = new Dictionary<BOEntity, LVertex>();
            foreach (var vt in nodes)
            {
                VEntity vd = new VEntity(vt);
                LVertex v = new LVertex(vd);
                // Dictionary.Add throws ArgumentException when the same entity appears twice in
                // nodes.
                mapInd.Add(vt, v);
                AddVertex(v);
            }
            foreach (var vta in arcs)
                if (mapInd.ContainsKey(vta.SourceEntity) && mapInd.ContainsKey(vta.DestEntity))
                {
                    var n1 = mapInd[vta.SourceEntity];
                    var n2 = mapInd[vta.DestEntity];
                    var ed = new LEdge(n1, n2, vta.Weight, true, vta);
                    AddEdge(ed);
                }

            if (company != null)
            {
                if (nodes.Contains(company))
                {
                    this._centralNodeId = company.ID;
                    CentralNode = mapInd[company];
                    UONode = mapInd[company];
                }
                else
                {
                    selectCentralNode();
                    UONode = new LVertex(new VEntity(company));
                }
            }
            else
            {
                UONode = null;
                selectCentralNode();
            }
            removeSelfLoops();
        }


        /// <summary>
        /// A MessagingException is wrapped in a DataGraphException. A status other than OK returns
        /// with the graph unchanged, and the caller reads the reason from error.
        /// </summary>
        public void load(int groupId, double linkfilter, out MessagingError error)
        {
            BOEntity ne;
            var arcs = new BORelationList();
            var nodes = new BOEntityList();
            try
            {
                ne = Messaging.GetWholeGroup(groupId, nodes, arcs, out error);
            }
            catch (MessagingException e)
            {
                throw new DataGraphException("Failed to load data", e);
            }
            if (error.Status != BusinessLayer.Communication.ResponseStatus.OK)
                return;
            arcs.RemoveSelfLoops();
            load(nodes, arcs, ne);
            postProcess(linkfilter);
        }
        /// <summary>
        /// Picks a central node, ignoring edges lighter than linkfilter and putting them back
        /// afterwards, only when no central node id is set yet. It then gives every unknown link
        /// weight the value 0.001.
        /// </summary>
        public void postProcess(double linkfilter)
        {
            if (_centralNodeId == Int32.MinValue)
            {
                removeWeakLinks(linkfilter);
                selectCentralNode();
                recoverWeakLinks();
            }
            setLinkUnknownWeight(0.001);
        }
        /// <summary>
        /// The order matters: orphans are listed after the weak links are gone, so vertices
        /// isolated by that removal are dropped too. Weak links stay recoverable, but the dropped
        /// vertices do not.
        /// </summary>
        public void prune(double edgeWeightThreshold)
        {
            removeWeakLinks(edgeWeightThreshold);
            removeOrphanNodes();
            decycleAtLastLeast();
        }
        /// <summary>
        /// An unassigned level is Int32.MaxValue, so any vertex without a level makes levelMax
        /// return Int32.MaxValue. An empty graph gives Int32.MaxValue here and Int32.MinValue from
        /// levelMax.
        /// </summary>
        public int levelMin
        {
            get
            {
                int minl = Int32.MaxValue;
                foreach (VEntity ve in this)
                    if (ve.level < minl) minl = ve.level;
                return minl;
            }
        }
        public int levelMax
        {
            get
            {
                int maxl = Int32.MinValue;
                foreach (VEntity ve in this)
                    if (ve.level > maxl) maxl = ve.level;
                return maxl;
            }
        }
        /// <summary>
        /// The list is new, but its items are the graph's own vertex objects, so changing one
        /// changes the graph.
        /// </summary>
        public ICollection<IVertex> GetVertices()
        {
            ICollection<IVertex> lVertices = new List<IVertex>();
            IVertex oLVertex;
            foreach (LVertex oLVertexGraph in this.Vertices)
            {
                oLVertex = new LVertex(oLVertexGraph.Data);
                oLVertex = oLVertexGraph;
                lVertices.Add(oLVertex);

            }
            return lVertices;
        }

        public ICollection<IEdge> GetEdges()
        {
            ICollection<Edge<VEntity>> ilEdge = this.Edges;
            ICollection<IEdge> lEdge = new List<IEdge>();
            IEdge oLEdge;
            VEntity ve1 = new VEntity();
            Vertex<VEntity> v1 = new Vertex<VEntity>(ve1);
            foreach (LEdge oLEdgeGraph in ilEdge)
            {
                oLEdge = new LEdge(v1, v1, 0.0f, false, null);
                oLEdge = oLEdgeGraph;
                lEdge.Add(oLEdge);
            }
            return lEdge;
        }

        /// <summary>
        /// These members cast the interface argument and throw InvalidCastException when it is not
        /// an object of the graph's vertex or edge class.
        /// </summary>
        public bool RemoveVertex(IVertex oIVertex)
        {
            return this.RemoveVertex((Vertex<VEntity>)oIVertex);
        }

        public void AddVertex(IVertex v)
        {
            AddVertex((LVertex)v);
        }

        public void AddEdge(IVertex v, IVertex vv, double w, bool b, object t)
        {
            AddEdge(new LEdge(v, vv, w, b, t));
        }

        public void AddEdge(IEdge oIEdge)
        {
            base.AddEdge((Edge<VEntity>)oIEdge);
        }


        #endregion
    }


}
