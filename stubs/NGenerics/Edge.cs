// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// a graph edge, written from the GET client's calls.
namespace NGenerics.DataStructures.General
{
    public class Edge<T>
    {
        private readonly Vertex<T> fromVertex;
        private readonly Vertex<T> toVertex;
        private readonly bool isDirected;

        public Edge(Vertex<T> fromVertex, Vertex<T> toVertex, bool isDirected)
        {
            this.fromVertex = fromVertex;
            this.toVertex = toVertex;
            this.isDirected = isDirected;
        }

        public Vertex<T> FromVertex
        {
            get { return fromVertex; }
        }

        public Vertex<T> ToVertex
        {
            get { return toVertex; }
        }

        public bool IsDirected
        {
            get { return isDirected; }
        }

        /// <summary>
        /// Cost of the edge for shortest paths.
        /// </summary>
        public double Weight { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// The other end of the edge seen from vertex.
        /// </summary>
        public Vertex<T> GetPartnerVertex(Vertex<T> vertex)
        {
            return vertex == fromVertex ? toVertex : fromVertex;
        }
    }
}
