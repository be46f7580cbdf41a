// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// a graph vertex, written from the GET client's calls.
using System.Collections.Generic;

namespace NGenerics.DataStructures.General
{
    /// <summary>
    /// Vertex carrying one data item. Emanating edges are those that leave it; in an undirected
    /// graph every incident edge leaves it.
    /// </summary>
    public class Vertex<T>
    {
        private readonly List<Edge<T>> incidentEdges = new List<Edge<T>>();
        private readonly List<Edge<T>> emanatingEdges = new List<Edge<T>>();

        public Vertex(T data)
        {
            Data = data;
        }

        public T Data { get; set; }

        public IList<Edge<T>> IncidentEdges
        {
            get { return incidentEdges; }
        }

        public IList<Edge<T>> EmanatingEdges
        {
            get { return emanatingEdges; }
        }

        /// <summary>
        /// Number of emanating edges.
        /// </summary>
        public int Degree
        {
            get { return emanatingEdges.Count; }
        }

        public int IncomingEdgeCount
        {
            get
            {
                int count = 0;
                foreach (Edge<T> edge in incidentEdges)
                    if (!edge.IsDirected || edge.ToVertex == this)
                        count++;
                return count;
            }
        }

        public Edge<T> GetEmanatingEdgeTo(Vertex<T> to)
        {
            foreach (Edge<T> edge in emanatingEdges)
                if (edge.GetPartnerVertex(this) == to)
                    return edge;
            return null;
        }

        public bool HasEmanatingEdgeTo(Vertex<T> to)
        {
            return GetEmanatingEdgeTo(to) != null;
        }

        public Edge<T> GetIncidentEdgeWith(Vertex<T> other)
        {
            foreach (Edge<T> edge in incidentEdges)
                if (edge.GetPartnerVertex(this) == other)
                    return edge;
            return null;
        }

        internal void Attach(Edge<T> edge)
        {
            incidentEdges.Add(edge);
            if (!edge.IsDirected || edge.FromVertex == this)
                emanatingEdges.Add(edge);
        }

        internal void Detach(Edge<T> edge)
        {
            incidentEdges.Remove(edge);
            emanatingEdges.Remove(edge);
        }

        internal void DetachAll()
        {
            incidentEdges.Clear();
            emanatingEdges.Clear();
        }
    }
}
