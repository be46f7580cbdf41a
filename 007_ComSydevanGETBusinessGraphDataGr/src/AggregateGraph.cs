using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.Business.Graph.GraphInterface;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
    /// <summary>
    /// Folds non-frozen nodes into the parent reached by their heaviest incoming edge, repeating
    /// until the size floor, the iteration cap or a pass with no change stops it.
    /// </summary>
    public class AggregateGraph
    {
        private DataGraph Graph;                                // the SpringGraph to aggregate
        private List<Vertex<VEntity>> CandidateNodes;           // collection of candidate to aggregation at the current step
        private int CurrentGraphSize;                           // number of nodes = not aggregated
        private int CurrentLevel = int.MaxValue;                // last processed newly processed level, initialized to + infinity
        private bool IgnoreOrphans;                             // orphan nodes will not produce any action if true
        private bool AggregateAround;                           // if true and focus set, frozen node aggregate itself around 
        private bool MultipleParents;                           // a node child may have more than 1 parent
        private bool LeavesOnly;                                // only leaf nodes can be agglutinated
        private int Iterations;                                 // max number of iterations
        private int Scope;                                      // delta level for processing (usually 1, step by step mode)
        private int Size;                                       // don't drain the graph to size = 0 or 1, stop in interval [0, Size] 

        /// <summary>
        /// Number of visible graph nodes = not aggregated.
        /// </summary>
        private void setCurrentGraphSize()
        {
            // Counts only nodes with no aggregator; when orphans are ignored their count is taken
            // off, so the result can be lower than the visible node count.
            CurrentGraphSize = 0;
            foreach (LVertex v in Graph.Vertices)
            {
                if (!v.aggregated)
                    CurrentGraphSize++;
            }
            if (IgnoreOrphans)
                CurrentGraphSize -= Graph.countOrphanNodes();
        }

        /// <summary>
        /// Selection of candidate nodes to aggregation.
        /// </summary>
        private void selectCandidates()
        {
            long upperBound;

            CandidateNodes.Clear();
            if (AggregateAround)                        // focus mode: aggregation around
            {                           
                foreach (LVertex v in Graph.Vertices)
                {
                    // In focus mode a node qualifies only once all of its children are already
                    // folded, so aggregation grows inward from the leaves.
                    if (!v.frozen && !v.aggregated && noVisibleChildren(v))
                    {
                        if (MultipleParents || v.IncomingEdgeCount < 2)
                            CandidateNodes.Add(v);
                    }
                }
            }
            else                                        // regular mode: level by level, usually top - down
            {
                // The first call after construction with this value takes every non-frozen node
                // regardless of level and then resets the level to zero.
                if (CurrentLevel == int.MaxValue)
                {
                    foreach (LVertex v in Graph.Vertices)
                    {
                        if (!v.frozen)
                        {
                            if (MultipleParents || v.IncomingEdgeCount < 2)
                                CandidateNodes.Add(v);
                        }
                    }
                    CurrentLevel = 0;
                }
                else
                {
                    // Summed as a long, so the default Scope of int.MaxValue takes every level
                    // above the current one.
                    upperBound = (long)CurrentLevel + Scope;
                    if (LeavesOnly)
                    {
                        foreach (LVertex v in Graph.Vertices)
                        {
                            // Degree counts emanating edges only, so zero here means a node with
                            // no children.
                            if (!v.frozen && v.Data.level < upperBound && !v.aggregated && v.Degree == 0)
                            {
                                if (MultipleParents || v.IncomingEdgeCount < 2)
                                    CandidateNodes.Add(v);
                            }
                        }
                    }
                    else
                    {
                        foreach (LVertex v in Graph.Vertices)
                        {
                            if (!v.frozen && v.Data.level < upperBound && !v.aggregated)
                            {
                                if (MultipleParents || v.IncomingEdgeCount < 2)
                                    CandidateNodes.Add(v);
                            }
                        }
                    }
                    // When no node qualified the level stays, and nothing is aggregated.
                    CandidateNodes.Sort(new CompareVerticesByLevel());
                    if (CandidateNodes.Count > 0)
                        CurrentLevel = CandidateNodes[0].Data.level;
                }
            }
        }

        /// <summary>
        /// All children of v are aggregated.
        /// </summary>
        /// <param name="v">Vertex</param>
        /// <returns>True if children are aggregated.</returns>
        private bool noVisibleChildren(LVertex v)
        {
            bool empty=true;
            // A node with no emanating edges counts as having no visible children.
            if (v.Degree > 0)
            {
                foreach (LEdge e in v.EmanatingEdges)
                {
                    if (!((LVertex)e.ToVertex).aggregated)
                    {
                        empty = false;
                        break;
                    }
                }
            }
            return empty;
        }

        /// <summary>
        /// Collapse node to its max in [ingoing] weight neighbor.
        /// </summary>
        /// <returns>True if CurrentGraphSize changed.</returns>
        private bool collapse()
        {
            int cur = CurrentGraphSize;
            LEdge collapseEdge;

            // One pass: a parent left with no visible children by this pass folds in the next
            // one, which aggregate runs while the size floor and the iteration cap allow it.
            foreach (LVertex v in CandidateNodes)
            {
                if (!v.aggregated && !v.frozen && noVisibleChildren(v))
                {
                    collapseEdge = null;
                    foreach (LEdge e in v.IncidentEdges)
                    {
                        // Only incoming edges are considered; a node with no parent edge is
                        // never collapsed.
                        if (e.ToVertex == v)
                        {
                            // On equal weights the first incoming edge found is kept.
                            if (collapseEdge == null)
                                collapseEdge = e;
                            else if (e.dataLinkWeight > collapseEdge.dataLinkWeight)
                                collapseEdge = e;
                        }
                    }
                    if (collapseEdge != null)
                    {
                        // A node with several parents folds into only one of them, the
                        // heaviest.
                        v.aggregator = collapseEdge.FromVertex;
                        CurrentGraphSize--;
                    }
                }
            }

            // Reports whether at least one node was folded during this call.
            return (cur == CurrentGraphSize) ? false : true;
        }

        /// <summary>
        /// Default constructor. 
        /// Source code ready for experiments only (protocol S.I.M.S.).
        /// </summary>
        /// <param name="g">Graph with leveling</param>
        public AggregateGraph(DataGraph g)
        {
            Graph = g;
            // Runs before IgnoreOrphans is set to true just below, so orphans are still counted in
            // this first total.
            setCurrentGraphSize();                              // count values >= 0
            IgnoreOrphans = true;                               // default values are tuned for experiments only 
            AggregateAround = false;                            // regular mode
            LeavesOnly = true;
            Iterations = int.MaxValue;                          // arbitrary
            Scope = int.MaxValue;                               // don't process by levels
            Size = 1;                                           // OK
            // Overwrites the int.MaxValue start value, so the all-nodes first selection only runs
            // if the minimum level is int.MaxValue.
            CurrentLevel = Graph.levelMin;                      // usually 0 = root level
            CandidateNodes = new List<Vertex<VEntity>>();       // empty initially
        }

        /// The graph to aggregate.
        public DataGraph graph
        {
            get { return Graph; }
            set
            {
                Graph = value;
                setCurrentGraphSize();
            }
        }

        /// also: orphans not counted
        public bool ignoreOrphans
        {
            set { IgnoreOrphans = value; }
        }

        /// otherwise level by level processing
        public bool aggregateAround
        {
            set { AggregateAround = value; }
        }

        /// vertices with 2+ parents are candidates
        public bool multipleParents
        {
            set { MultipleParents = value; }
        }

        /// number of iterations
        public int iterations
        {
            set
            {
                // Zero and negative values are ignored and the previous setting stays.
                if (value > 0)
                    Iterations = value;
            }
        }

        /// synonym to scope
        public int steps
        {
            set
            {
                if (value > 0)
                    Scope = value;
            }
        }

        /// number of delta levels for processing
        public int scope
        {
            set
            {
                if (value > 0)
                    Scope = value;
            }
        }
        
        /// size to not drain
        public int size
        {
            set
            {
                // Zero and negative values are ignored, so the floor is at least 1 and the graph
                // is never drained to empty.
                if (value > 0)
                    Size = value;
            }
        }

        /// Current graph non aggregated vertices
        public int currentGraphSize
        {
            get { return CurrentGraphSize; }
        }

        /// <summary>
        /// Mark vertices for freeze.
        /// </summary>
        public void FreezeVertices(DataGraph graph, IList<int> vertices)
        {
            // Nodes are matched by data ID; IDs not present in the graph are ignored silently.
            foreach (LVertex v in graph.Vertices)
            {
                if (vertices.Contains(v.Data.ID))
                    v.frozen = true;
            }
        }

        /// <summary>
        /// Perform aggregation.
        /// </summary>
        public void aggregate()
        {
            int cpt = -1;

            // Cycles are removed first so every parent chain is finite; deaggregate and
            // aggregatedGraph restore them.
            Graph.decycleAtLast();
            selectCandidates();

            // Each loop turn is one collapse call over the same candidate list; candidates are
            // selected once per aggregate call, not per turn.
            while (++cpt < Iterations && CurrentGraphSize > Size && collapse())
                continue;
        }

        /// <summary>
        /// Perform de-aggregation.
        /// </summary>
        public void deaggregate()
        {
            // Clearing each aggregator makes every node visible again.
            foreach (LVertex v in Graph.Vertices)
                v.aggregator = null;
            Graph.recoverCycle();
        }

        /// <summary>
        /// Aggregated graph = aggregators + non aggregated children.
        /// It is assumed that decycleAtLast and reCycleAtFirst were called before this operation.
        /// </summary>
        /// <returns>Target aggregated graph.</returns>
        public DataGraph aggregatedGraph() {

            LVertex u, v;
            AVertex au, av;
            LEdge luv;
            DataGraph aggGraph = new DataGraph();
            Dictionary<LVertex,AVertex> aggDic = new Dictionary<LVertex,AVertex>();

            // Restores the cycles removed by aggregate, so the edges copied below include them.
            Graph.recoverCycle();                               // usually a no op, anyway mandatory is some cases

            foreach (LVertex w in Graph.Vertices)
            {
                // aggregators and their children (maybe none)
                List<LVertex> ac = w.aggregatedChildren();
                // Children are taken from aggregatedChildren, which is not shown; the code relies
                // on it listing nodes whose aggregator is w.
                if (ac.Count > 0)
                {
                    // aggregator node

                    if (aggDic.ContainsKey(w))
                        au = aggDic[w];
                    else
                    {
                        // The dictionary guarantees one AVertex per source node, whether it is
                        // first met as an aggregator, a child or a visible node.
                        au = new AVertex(w.Data);
                        aggDic.Add(w, au);
                    }
                 
                    // aggregator's children
                    foreach (LVertex n in ac)
                    {
                        if (aggDic.ContainsKey(n))
                            au.addChild(aggDic[n]);
                        else
                        {
                            av = new AVertex(n.Data);
                            aggDic.Add(n, av);
                            au.addChild(av);
                        }
                    }
                }

                if (!w.aggregated)
                {
                    if (!aggDic.ContainsKey(w))
                    {
                        au = new AVertex(w.Data);
                        aggDic.Add(w, au);
                    }
                    else
                        au = aggDic[w];

                    // Only visible nodes are added; folded nodes survive only as children of their
                    // aggregator's AVertex.
                    aggGraph.AddVertex(au);
                }
            }

            foreach (LEdge e in Graph.Edges)
            {
                u = (LVertex) e.FromVertex;
                v = (LVertex) e.ToVertex;

                // An edge is copied only when both ends are visible, so aggregated edges are
                // dropped rather than redirected to the aggregator.
                if (!v.aggregated && !u.aggregated)     // for clarity sake, we may keep outgoing edges of aggregators (v.aggregated)
                {
                    luv = new LEdge(aggDic[u], aggDic[v], e.dataLinkWeight, e.IsDirected, e.Tag);
					aggGraph.AddEdge(luv);
                }
            }

            return aggGraph;
        }

    }
}
