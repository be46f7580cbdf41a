/*
 * Builds sequences of progressively smaller graphs from a starting graph, appending each one to
 * the caller's list. GenGraphCircle peels off the outermost breadth-first ring around a start
 * vertex at each step. GenGraphSkeleton repeatedly removes about half the vertices of the last
 * graph and rewires their neighbours, until the result falls to a size limit. New graphs are
 * copied vertex by vertex from the previous one and share its node data objects. Weight changes on
 * NodeDir therefore show through every level of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGenerics.DataStructures.General;
using NGenerics.DataStructures.Queues;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;


namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout
{
    public class Coarsening
    {

        /// <summary>
        /// Appends to lgraph one graph per breadth-first level around vStart, each copying the
        /// previous graph minus its deepest remaining ring. Example: with levels [0,1,1,2], one
        /// graph drops the level-2 vertex, the next also drops both level-1 vertices, and then the
        /// loop stops.
        /// </summary>
        public static void GenGraphCircle<T>(List<Graph<T>> lgraph, Vertex<T> vStart)
        {
            List<Vertex<T>> listVertex;
            List<int> listLevelVertex;
            List<Edge<T>> listChieldEdge;
            AlgoGen.BFS(lgraph[lgraph.Count - 1], vStart, int.MaxValue, out listVertex,
                       out listLevelVertex, out listChieldEdge);

            // Reads the BFS lists from their end. Each step removes a run of equal levels, which
            // is the deepest ring only when the lists are ordered by level.
            int counter = listLevelVertex.Count - 1;
            int lev, level = lgraph.Count;
            // Stops once the deepest remaining entry is level 0, the start vertex.
            while (listLevelVertex[counter] > 0)
            {
                lev = listLevelVertex[counter];
                Dictionary<T, Vertex<T>> diVerts = new Dictionary<T, Vertex<T>>();

                lgraph.Add(new Graph<T>(false));

                // level indexes the new graph, so level - 1 is the graph it copies. The dictionary
                // keys are the vertex data, which must therefore be distinct.
                foreach (T v in lgraph[level - 1])
                {
                    diVerts.Add(v, lgraph[level].AddVertex(v));
                }

                foreach (Edge<T> e in lgraph[level - 1].Edges)
                {
                    lgraph[level].AddEdge(diVerts[e.FromVertex.Data], diVerts[e.ToVertex.Data]);
                }
                Vertex<T> vert;
                while (listLevelVertex[counter] == lev)
                {
                    vert = diVerts[listVertex[counter--].Data];
                    lgraph[level].RemoveVertex(vert);
                }
                level++;




            }
        }

        /// <summary>
        /// Keeps appending skeletons of the last graph while they still have more than limitCoarse
        /// vertices. The first skeleton at or below the limit is not appended, so the list ends
        /// with the smallest graph still above it, or with the input graph alone.
        /// </summary>
        public static void GenGraphSkeleton(List<Graph<NodeDir>> lgraph, int limitCoarse)
        {
            int lindex = lgraph.Count - 1;
            Graph<NodeDir> skeletonG;
            while (true)
            {
                skeletonG = Skeleton(lgraph[lindex]);
                if (skeletonG.Vertices.Count <= limitCoarse)
                {
                    break;
                }

                lgraph.Add(skeletonG);
                lindex++;

            }

        }

        // the algoritm will removed the half of current vertex and forecast new trian of edges to remplace the lost
        private static Graph<NodeDir> Skeleton(Graph<NodeDir> g)
        {
            // A minimum queue, so vertices with the lowest degree plus accumulated weigthCoarse
            // are removed first. Priorities are fixed from g when the queue is built and are not
            // updated as gSkeleton changes.
            PriorityQueue<NodeDir> pQueue = new PriorityQueue<NodeDir>(PriorityQueueType.Minimum);
            foreach (Vertex<NodeDir> r in g.Vertices)
            {
                // Example: a vertex with 3 edges and weigthCoarse 2 gets priority 5.
                pQueue.Add(r.Data, r.IncidentEdges.Count + r.Data.weigthCoarse);
            }

            Graph<NodeDir> gSkeleton = new Graph<NodeDir>(g.IsDirected);
            // copy the Graph

            Dictionary<NodeDir, Vertex<NodeDir>> dicVertex = new Dictionary<NodeDir, Vertex<NodeDir>>();
            foreach (NodeDir v in g)
            {
                dicVertex.Add(v, gSkeleton.AddVertex(v));
            }
            foreach (Edge<NodeDir> e in g.Edges)
            {
                gSkeleton.AddEdge(dicVertex[e.FromVertex.Data], dicVertex[e.ToVertex.Data]);
            }

            NodeDir n;
            Vertex<NodeDir> vertex;
            int counterdim1;
            int minweigth;
            List<Vertex<NodeDir>> adjVert;
            int counterdim2;
            Vertex<NodeDir> adjVertex;
            // Removes half of g's vertex count, rounded down. Each dequeued vertex is still
            // present in gSkeleton because each one is dequeued once.
            for (int i = 0; i < g.Vertices.Count / 2; i++)
            {
                n = pQueue.Dequeue();
                vertex = gSkeleton.GetVertex(n);
                // Uses the current degree in gSkeleton, not g. An isolated vertex is simply
                // dropped. A leaf passes one unit of weight to its only neighbour before it is
                // dropped.
                switch (vertex.IncidentEdges.Count)
                {
                    case 0:
                        gSkeleton.RemoveVertex(vertex);
                        continue;

                    case 1:
                        vertex.IncidentEdges[0].GetPartnerVertex(vertex).Data.weigthCoarse++;
                        gSkeleton.RemoveVertex(vertex);
                        continue;

                }
                counterdim1 = -1;
                minweigth = int.MaxValue;
                adjVert = new List<Vertex<NodeDir>>();
                // Chooses the neighbour with the smallest weigthCoarse; on a tie the first one in
                // edge order is kept.
                for (int j = 0; j < vertex.IncidentEdges.Count; j++)
                {

                    adjVertex = vertex.IncidentEdges[j].GetPartnerVertex(vertex);
                    adjVert.Add(adjVertex);
                    if (adjVertex.Data.weigthCoarse < minweigth)
                    {
                        minweigth = adjVertex.Data.weigthCoarse;
                        counterdim1 = j;
                    }
                }
                gSkeleton.RemoveVertex(vertex);
                // Links the chosen neighbour to every other former neighbour it is not already
                // joined to, adding one weight per new edge. Example: with neighbours A(0), B(2)
                // and C(1), A gets edges to B and C and ends with weigthCoarse 2.
                for (int j = 0; j < adjVert.Count; j++)
                {

                    if (j != counterdim1 && !gSkeleton.ContainsEdge(adjVert[counterdim1], adjVert[j]))
                    {
                        gSkeleton.AddEdge(adjVert[counterdim1], adjVert[j]);
                        adjVert[counterdim1].Data.weigthCoarse++;
                    }
                }
            }
            return gSkeleton;
        }

    }
}
