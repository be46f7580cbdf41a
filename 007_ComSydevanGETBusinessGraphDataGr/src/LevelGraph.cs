/*
 * Gives each entity of a DataGraph a signed level relative to the graph's central node. Entities
 * reached by following links out of the central node get negative shortest-path depths, and
 * entities whose links lead into it get positive ones. Entities still unlevelled are then placed
 * one level above or below their parent in an undirected shortest-path tree. level() runs the
 * whole sequence on the shared DirectedGraph: it decycles the graph, removes links that are
 * already levelled and reverses edge directions, then undoes each of these before returning.
 * Entities left at int.MaxValue are set to 0.
 */
using System.Collections.Generic;
using System.Linq;
using NGenerics.DataStructures.General;
using NGenerics.Visitors;
using NGenerics.Algorithms;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
    public class LevelGraph
    {
        /// <summary>
        /// Undirected copy filled by makeUndirectedGraph. Its new vertices wrap the same VEntity
        /// data as DirectedGraph. It is created once in the constructor and is only ever added to.
        /// </summary>
        Graph<VEntity> UndirectedGraph;

        /// <summary>
        /// The graph being levelled. level() changes it by decycling, removing links and reversing
        /// edges, and restores each change before it returns.
        /// </summary>
        DataGraph DirectedGraph;

        /// <summary>
        /// Links removed between the two directed passes and put back by recoverUsedLinks. The list
        /// is cleared and refilled on each gatherUsedLinks call.
        /// </summary>
        List<Edge<VEntity>> UsedLinks;

        public LevelGraph(DataGraph g)
        {
            DirectedGraph = g;
            UndirectedGraph = new Graph<VEntity>(false);
            UsedLinks = new List<Edge<VEntity>>();
        }

        public DataGraph directedGraph
        {
            get
            {
                return DirectedGraph;

            }
            set
            {
                DirectedGraph = value;
            }

        }
        /// <summary>
        /// Scans every vertex and returns the first one whose entity ID equals id, or null when no
        /// vertex matches.
        /// </summary>
        public Vertex<VEntity> getVertexByEntityId(Graph<VEntity> g, int id)
        {
            foreach (Vertex<VEntity> v in g.Vertices)
            {
                if (v.Data.ID == id)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Levels the vertices of an undirected shortest-path tree that the directed passes did not
        /// reach. A pre-order walk with a stack of ancestors finds each vertex's tree parent. The
        /// direction of the original link between parent and child then decides whether the child
        /// sits one level above or one below its parent.
        /// </summary>
        private void levelUndirecteGraph(Graph<VEntity> g)
        {
            TrackingVisitor<Vertex<VEntity>> trackingVisitor = new TrackingVisitor<Vertex<VEntity>>();
            PreOrderVisitor<Vertex<VEntity>> preOrderVisitor =
                new PreOrderVisitor<Vertex<VEntity>>(trackingVisitor);

            Stack<Vertex<VEntity>> stack = new Stack<Vertex<VEntity>>();


            // The walk starts at the central entity's vertex, so TrackingList[0] is the tree root
            // and is fixed at level 0.
            g.DepthFirstTraversal(preOrderVisitor, getVertexByEntityId(g, DirectedGraph.centralNodeId));

            Vertex<VEntity> auxVertex;
            Vertex<VEntity> currentVertex;
            Edge<VEntity> seachedEdge = null;

            trackingVisitor.TrackingList[0].Data.level = 0;
            stack.Push(trackingVisitor.TrackingList[0]);

            for (int i = 1; i < trackingVisitor.TrackingList.Count; i++)
            {
                auxVertex = stack.Peek();
                currentVertex = trackingVisitor.TrackingList[i];
                // The stack holds the path from the root to the last visited vertex. Popping until
                // the top has an edge to the current vertex leaves its tree parent on top.
                while (!auxVertex.HasEmanatingEdgeTo(currentVertex))
                {
                    stack.Pop();
                    auxVertex = stack.Peek();
                }

                if (!currentVertex.Data.levelAssigned)
                {
                    auxVertex.GetIncidentEdgeWith(currentVertex);
                    // Looks in DirectedGraph for the link between parent and child in either
                    // orientation, because the tree edge has lost its direction.
                    foreach (Edge<VEntity> e in DirectedGraph.Edges)
                    {
                        seachedEdge = e;
                        if ((e.ToVertex.Data.ID == auxVertex.Data.ID && e.FromVertex.Data.ID == currentVertex.Data.ID) ||
                            (e.ToVertex.Data.ID == currentVertex.Data.ID && e.FromVertex.Data.ID == auxVertex.Data.ID))
                        {
                            break;
                        }
                    }
                    // A link from child to parent puts the child one level up. For example, a
                    // parent at -2 with a link child→parent gives the child -1, and a link
                    // parent→child gives it -3.
                    if (seachedEdge.FromVertex.Data.ID == currentVertex.Data.ID)
                    {
                        currentVertex.Data.level = auxVertex.Data.level + 1;
                    }
                    else
                    {
                        currentVertex.Data.level = auxVertex.Data.level - 1;
                    }
                }

                stack.Push(currentVertex);
            }

        }

        /// <summary>
        /// Sets each vertex of a shortest-path tree to its depth below the centralNodeId vertex,
        /// positive when increment is true and negative otherwise. The depth is the size of the
        /// ancestor stack at the moment the vertex is visited.
        /// </summary>
        private void levelDirectedGraph(Graph<VEntity> graph, int centralNodeId, bool increment)
        {
            TrackingVisitor<Vertex<VEntity>> trackingVisitor = new TrackingVisitor<Vertex<VEntity>>();
            PreOrderVisitor<Vertex<VEntity>> preOrderVisitor =
                new PreOrderVisitor<Vertex<VEntity>>(trackingVisitor);
            Stack<Vertex<VEntity>> stack = new Stack<Vertex<VEntity>>();

            graph.DepthFirstTraversal(preOrderVisitor, getVertexByEntityId(graph, centralNodeId));


            trackingVisitor.TrackingList[0].Data.level = 0;
            stack.Push(trackingVisitor.TrackingList[0]);

            Vertex<VEntity> auxVertex;
            Vertex<VEntity> currentVertex;
            for (int i = 1; i < trackingVisitor.TrackingList.Count; i++)
            {
                // setting stack : pop until has an edge with the vertex
                auxVertex = stack.Peek();
                currentVertex = trackingVisitor.TrackingList[i];
                while (!auxVertex.HasEmanatingEdgeTo(currentVertex))
                {
                    stack.Pop();
                    auxVertex = stack.Peek();
                }

                if (increment)
                {
                    // Example: for root R, child A and grandchild B, the stack is [R] when A is
                    // visited, so A gets 1, and [R,A] when B is visited, so B gets 2, or -1 and -2
                    // when decrementing.
                    currentVertex.Data.level = stack.Count;
                }
                else
                {
                    currentVertex.Data.level = -stack.Count;
                }
                stack.Push(currentVertex);

            }

        }

        /// <summary>
        /// Collects every link whose two endpoints both have levelAssigned set, so that the second
        /// directed pass cannot walk through them.
        /// </summary>
        private void gatherUsedLinks()
        {
            UsedLinks.Clear();
            Graph<VEntity> graph = DirectedGraph;
            foreach (LEdge e in graph.Edges)
            {
                if (e.FromVertex.Data.levelAssigned && e.ToVertex.Data.levelAssigned)
                {
                    UsedLinks.Add(e);
                }

            }

        }

        /// <summary>
        /// Must run after the decrement pass and before reverseEdges, because it reads the flags
        /// that the first pass produced.
        /// </summary>
        private void removeUsedLinks()
        {
            gatherUsedLinks();
            Graph<VEntity> graph = DirectedGraph;
            foreach (Edge<VEntity> e in UsedLinks)
            {
                graph.RemoveEdge(e);
            }
        }
        /// <summary>
        /// Re-adds the links that removeUsedLinks took out. level() calls it only after the second
        /// reverseEdges has restored the direction of the other edges.
        /// </summary>
        private void recoverUsedLinks()
        {
            Graph<VEntity> graph = DirectedGraph;
            foreach (Edge<VEntity> e in UsedLinks)
            {
                graph.AddEdge(e);
            }
        }

        /// <summary>
        /// Builds a Dijkstra shortest-path tree rooted at v over DirectedGraph and levels its
        /// vertices by depth. The levels are written through Data, so they reach the entities held
        /// by the tree's vertices.
        /// </summary>
        private void levelDirectedGraph(Vertex<VEntity> v, bool increment)
        {
            //Creating tree with minimum path from V to all vertexes using Dijkstra's algorithm
            Graph<VEntity> spanningTree = GraphAlgorithms.DijkstrasAlgorithm(DirectedGraph, v);

            // setting  level in each Vertex of spanningTree
            levelDirectedGraph(spanningTree, v.Data.ID, increment);
        }

        // set the level of Vertex unconnected with level l
        private void levelUnconnected(DataGraph g, int l)
        {
            foreach (LVertex v in g.Vertices)
            {
                if (v.Data.level == int.MaxValue)
                {
                    v.Data.level = l;
                }
            }
        }

        /// <summary>
        /// Copies DirectedGraph into UndirectedGraph, mapping each original vertex to a new LVertex
        /// over the same data. Each link becomes an undirected edge that keeps its weight and Tag.
        /// </summary>
        private void makeUndirectedGraph()
        {
            Dictionary<Vertex<VEntity>, Vertex<VEntity>> dicVertex = new Dictionary<Vertex<VEntity>, Vertex<VEntity>>();
            LVertex vertex;
            LEdge edge;
            foreach (LVertex v in DirectedGraph.Vertices)
            {
                vertex = new LVertex(v.Data);
                dicVertex.Add(v, vertex);
                UndirectedGraph.AddVertex(vertex);

            }

            LVertex toVertexEdge;
            LVertex fromVertextEdge;
            foreach (LEdge e in DirectedGraph.Edges)
            {
                toVertexEdge = (LVertex)dicVertex[e.ToVertex];
                fromVertextEdge = (LVertex)dicVertex[e.FromVertex];
                edge = new LEdge(toVertexEdge, fromVertextEdge, e.dataLinkWeight, false, e.Tag);
                // Skips a pair that is already joined, so two opposite directed links between the
                // same entities yield only one undirected edge.
                if (!edge.FromVertex.HasEmanatingEdgeTo(edge.ToVertex))
                {
                    UndirectedGraph.AddEdge(edge);
                }
            }
        }

        /// <summary>
        /// Runs the levelling passes in a fixed order. Each change to DirectedGraph is undone in
        /// reverse order: links are recovered after the edges are reversed back, and cycles are
        /// recovered last.
        /// </summary>
        public void level()
        {
            //Cursing the DirctetdGraph to avoid cycle
            DirectedGraph.decycleAtLastLeast();

            // making level decrement from central node
            levelDirectedGraph(DirectedGraph.centralNode, false);

            // removing already leveled links
            removeUsedLinks();
            // reverting edges
            DirectedGraph.reverseEdges();

            //making level increment from central node in the inverted graph
            levelDirectedGraph(DirectedGraph.centralNode, true);

            // Direction must be restored before recoverUsedLinks re-adds the links gathered from
            // the unreversed graph.
            DirectedGraph.reverseEdges();
            // recover the removedlinks
            recoverUsedLinks();


            // transforming the graph in the unDirecetd graph
            makeUndirectedGraph();


            // This third pass ignores link direction, which lets it reach entities that neither
            // directed pass touched.
            Vertex<VEntity> v = getVertexByEntityId(UndirectedGraph, DirectedGraph.centralNodeId);
            Graph<VEntity> spanningTree = GraphAlgorithms.DijkstrasAlgorithm(UndirectedGraph, v);
            levelUndirecteGraph(spanningTree);


            // setting  the verteces with int.MaxValue level with general level 0
            levelUnconnected(DirectedGraph, 0);

            // recoveting the cycles 
            DirectedGraph.recoverCycle();

        }
    }
}
