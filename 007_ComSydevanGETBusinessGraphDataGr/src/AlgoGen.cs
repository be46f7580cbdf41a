/*
 * Breadth-first search along incident edges, with edge direction ignored, that fills three
 * parallel result lists: each reached vertex, its depth from vStart and the edge it was first
 * reached by. Three queues advance in lockstep, one entry per discovered path.
 */
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using NGenerics.DataStructures.General;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
    class AlgoGen
    {
        public static void BFS<T>(Graph<T> g,
            Vertex<T> vStart,
            int limitDepth, out List<Vertex<T>> resNode, out List<int> resLev, out List<Edge<T>> resEdg)
        {
            Queue<Vertex<T>> queueNode = new Queue<Vertex<T>>();
            Queue<int> queueLev = new Queue<int>();
            Queue<Edge<T>> queueEdge = new Queue<Edge<T>>();
            Dictionary<Vertex<T>, object> vertexVisited = new Dictionary<Vertex<T>, object>();

            resNode = new List<Vertex<T>>();
            resLev = new List<int>();
            resEdg = new List<Edge<T>>();

            queueNode.Enqueue(vStart);
            queueLev.Enqueue(0);
            queueEdge.Enqueue(null);

            while (queueNode.Count > 0)
            {
                Vertex<T> v;
                int lev = queueLev.Dequeue();

                // Depths leave the queue in nondecreasing order, so the first one past limitDepth
                // ends the search: limitDepth 0 returns only vStart, and a negative limit returns
                // nothing.
                if (lev > limitDepth)
                    return;
                    
                v = queueNode.Dequeue();
                Edge<T> eInv = queueEdge.Dequeue();
                // Visited is checked on dequeue, so a vertex may be queued several times; only its
                // first and shallowest dequeue is recorded, with a null edge for vStart.
                if (!vertexVisited.ContainsKey(v))
                {
                    for (int i = 0; i < v.IncidentEdges.Count; i++)
                    {
                        Edge<T> e = v.IncidentEdges[i];
                        Vertex<T> v2 = e.GetPartnerVertex(v);
                        queueNode.Enqueue(v2);
                        queueLev.Enqueue(lev + 1);
                        queueEdge.Enqueue(e);
                    }
                    vertexVisited.Add(v, null);
                    resNode.Add(v);
                    resLev.Add(lev);
                    resEdg.Add(eInv);
                }
            }
        }
    }
}
