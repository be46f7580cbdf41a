/*
 * Value-type container holding lists of vertices and edges; each edge holds copies of its end
 * vertices, since Vertex is a struct.
 */
using System.Collections.Generic;

namespace Com.Sydevan.GET.Business.Graph.GraphContainer
{
    public struct Graph2
    {
        public IList<Vertex> ilVertex;
        public IList<Edge> ilEdge;
        public struct Edge
        {
            public int m_intPR;
            public Vertex m_oFromVertex;
            public Vertex m_oToVertex;
        }
        public struct Vertex
        {
            public int m_intID;
        }
    }
}
