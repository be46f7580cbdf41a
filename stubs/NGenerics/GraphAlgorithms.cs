// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// the shortest-path algorithm, written from the GET client's calls.
using System.Collections.Generic;
using NGenerics.DataStructures.General;

namespace NGenerics.Algorithms
{
    public static class GraphAlgorithms
    {
        /// <summary>
        /// Tree of the least-Weight paths from start to every vertex it reaches, in a new graph of
        /// the same kind whose vertices share the data of the original ones.
        /// </summary>
        public static Graph<T> DijkstrasAlgorithm<T>(Graph<T> graph, Vertex<T> start)
        {
            Dictionary<Vertex<T>, double> distance = new Dictionary<Vertex<T>, double>(ReferenceComparer<Vertex<T>>.Instance);
            Dictionary<Vertex<T>, Edge<T>> reachedBy = new Dictionary<Vertex<T>, Edge<T>>(ReferenceComparer<Vertex<T>>.Instance);
            Dictionary<Vertex<T>, Vertex<T>> copies = new Dictionary<Vertex<T>, Vertex<T>>(ReferenceComparer<Vertex<T>>.Instance);
            Graph<T> tree = new Graph<T>(graph.IsDirected);
            distance[start] = 0;

            while (true)
            {
                Vertex<T> current = null;
                foreach (KeyValuePair<Vertex<T>, double> pair in distance)
                    if (!copies.ContainsKey(pair.Key) && (current == null || pair.Value < distance[current]))
                        current = pair.Key;
                if (current == null)
                    return tree;

                copies[current] = tree.AddVertex(current.Data);
                Edge<T> edge;
                if (reachedBy.TryGetValue(current, out edge))
                    tree.AddEdge(copies[edge.GetPartnerVertex(current)], copies[current]).Weight = edge.Weight;

                foreach (Edge<T> next in current.EmanatingEdges)
                {
                    Vertex<T> to = next.GetPartnerVertex(current);
                    double known;
                    double through = distance[current] + next.Weight;
                    if (!copies.ContainsKey(to) && (!distance.TryGetValue(to, out known) || through < known))
                    {
                        distance[to] = through;
                        reachedBy[to] = next;
                    }
                }
            }
        }
    }
}
