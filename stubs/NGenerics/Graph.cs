// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// the graph, written from the GET client's calls. It keeps the vertex and edge instances it is given.
using System.Collections;
using System.Collections.Generic;
using NGenerics.Visitors;

namespace NGenerics.DataStructures.General
{
    /// <summary>
    /// Directed or undirected graph; as a collection it holds the data of each vertex.
    /// </summary>
    public class Graph<T> : ICollection<T>
    {
        private readonly List<Vertex<T>> vertices = new List<Vertex<T>>();
        private readonly List<Edge<T>> edges = new List<Edge<T>>();
        private readonly bool isDirected;

        public Graph(bool isDirected)
        {
            this.isDirected = isDirected;
        }

        public bool IsDirected
        {
            get { return isDirected; }
        }

        public ICollection<Vertex<T>> Vertices
        {
            get { return vertices; }
        }

        public ICollection<Edge<T>> Edges
        {
            get { return edges; }
        }

        public int Count
        {
            get { return vertices.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            AddVertex(item);
        }

        public bool Contains(T item)
        {
            return GetVertex(item) != null;
        }

        public bool Remove(T item)
        {
            return RemoveVertex(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            foreach (Vertex<T> vertex in vertices)
                array[arrayIndex++] = vertex.Data;
        }

        public Vertex<T> AddVertex(T data)
        {
            Vertex<T> vertex = new Vertex<T>(data);
            vertices.Add(vertex);
            return vertex;
        }

        public void AddVertex(Vertex<T> vertex)
        {
            vertices.Add(vertex);
        }

        public Edge<T> AddEdge(Vertex<T> from, Vertex<T> to)
        {
            Edge<T> edge = new Edge<T>(from, to, isDirected);
            AddEdge(edge);
            return edge;
        }

        public void AddEdge(Edge<T> edge)
        {
            edges.Add(edge);
            edge.FromVertex.Attach(edge);
            if (edge.ToVertex != edge.FromVertex)
                edge.ToVertex.Attach(edge);
        }

        public bool RemoveEdge(Edge<T> edge)
        {
            if (!edges.Remove(edge))
                return false;
            edge.FromVertex.Detach(edge);
            edge.ToVertex.Detach(edge);
            return true;
        }

        /// <summary>
        /// Removes the vertex together with every edge that touches it.
        /// </summary>
        public bool RemoveVertex(Vertex<T> vertex)
        {
            if (!vertices.Contains(vertex))
                return false;
            foreach (Edge<T> edge in new List<Edge<T>>(vertex.IncidentEdges))
                RemoveEdge(edge);
            return vertices.Remove(vertex);
        }

        public bool RemoveVertex(T data)
        {
            Vertex<T> vertex = GetVertex(data);
            return vertex != null && RemoveVertex(vertex);
        }

        /// <summary>
        /// First vertex whose data equals the given data, or null.
        /// </summary>
        public Vertex<T> GetVertex(T data)
        {
            foreach (Vertex<T> vertex in vertices)
                if (EqualityComparer<T>.Default.Equals(vertex.Data, data))
                    return vertex;
            return null;
        }

        /// <summary>
        /// In an undirected graph an edge either way counts.
        /// </summary>
        public bool ContainsEdge(Vertex<T> from, Vertex<T> to)
        {
            return from.HasEmanatingEdgeTo(to);
        }

        public void Clear()
        {
            foreach (Vertex<T> vertex in vertices)
                vertex.DetachAll();
            vertices.Clear();
            edges.Clear();
        }

        /// <summary>
        /// Visits every vertex reachable from start along emanating edges, nearest first.
        /// </summary>
        public void BreadthFirstTraversal(IVisitor<Vertex<T>> visitor, Vertex<T> start)
        {
            HashSet<Vertex<T>> seen = new HashSet<Vertex<T>>(ReferenceComparer<Vertex<T>>.Instance);
            Queue<Vertex<T>> queue = new Queue<Vertex<T>>();
            seen.Add(start);
            queue.Enqueue(start);
            while (queue.Count > 0)
            {
                Vertex<T> vertex = queue.Dequeue();
                visitor.Visit(vertex);
                foreach (Edge<T> edge in vertex.EmanatingEdges)
                {
                    Vertex<T> next = edge.GetPartnerVertex(vertex);
                    if (seen.Add(next))
                        queue.Enqueue(next);
                }
            }
        }

        /// <summary>
        /// Visits every vertex reachable from start along emanating edges, each before the
        /// vertices below it.
        /// </summary>
        public void DepthFirstTraversal(PreOrderVisitor<Vertex<T>> visitor, Vertex<T> start)
        {
            DepthFirst(visitor, start, new HashSet<Vertex<T>>(ReferenceComparer<Vertex<T>>.Instance));
        }

        private static void DepthFirst(IVisitor<Vertex<T>> visitor, Vertex<T> vertex, HashSet<Vertex<T>> seen)
        {
            seen.Add(vertex);
            visitor.Visit(vertex);
            foreach (Edge<T> edge in vertex.EmanatingEdges)
            {
                Vertex<T> next = edge.GetPartnerVertex(vertex);
                if (!seen.Contains(next))
                    DepthFirst(visitor, next, seen);
            }
        }

        /// <summary>
        /// True when a walk along emanating edges can come back to a vertex it left; in an
        /// undirected graph the edge just used does not count as a way back.
        /// </summary>
        public bool IsCyclic()
        {
            Dictionary<Vertex<T>, bool> open = new Dictionary<Vertex<T>, bool>(ReferenceComparer<Vertex<T>>.Instance);
            foreach (Vertex<T> vertex in vertices)
                if (!open.ContainsKey(vertex) && HasCycleFrom(vertex, null, open))
                    return true;
            return false;
        }

        // open[v] is true while v is on the current path and false once it is finished.
        private static bool HasCycleFrom(Vertex<T> vertex, Edge<T> via, Dictionary<Vertex<T>, bool> open)
        {
            open[vertex] = true;
            foreach (Edge<T> edge in vertex.EmanatingEdges)
            {
                if (edge == via)
                    continue;
                Vertex<T> next = edge.GetPartnerVertex(vertex);
                bool onPath;
                if (open.TryGetValue(next, out onPath))
                {
                    if (onPath)
                        return true;
                }
                else if (HasCycleFrom(next, edge, open))
                    return true;
            }
            open[vertex] = false;
            return false;
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (Vertex<T> vertex in vertices)
                yield return vertex.Data;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Compares by reference, so project subclasses that override Equals do not change the walks.
    /// </summary>
    internal sealed class ReferenceComparer<T> : IEqualityComparer<T> where T : class
    {
        public static readonly ReferenceComparer<T> Instance = new ReferenceComparer<T>();

        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
