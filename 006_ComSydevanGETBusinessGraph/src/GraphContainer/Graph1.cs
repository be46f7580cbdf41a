/*
 * Holds a fixed-size graph in arrays: vertices and edges are written into preallocated slots by
 * index, and a parallel int array mirrors each stored vertex's id. Sizes are set once by the
 * constructor. A default Graph1 has null arrays, so AddVertex and AddEdge throw until it is built
 * with sizes. Because Graph1 is a struct holding array references, copies of it share the same
 * arrays.
 */
using System.Collections;
using System.Collections.Generic;

namespace Com.Sydevan.GET.Business.Graph.GraphContainer
{
#region Graph1
    public struct Graph1
    {
        public Vertex[] m_arVertex; //Vertices
        public Edge[] m_arEdge; //Edges
        public int[] m_arTestInt;

        //We need to create some instances because we are in a struct
        public Graph1(int intNbVertex, int intNbEdge)
        {
            m_arVertex = new Vertex[intNbVertex];
            m_arEdge = new Edge[intNbEdge];
            m_arTestInt = new int[intNbVertex];
        }

        //We want to add a vertex
        public void AddVertex(Vertex oVertex, int intIndex)
        {
            // Writes through a reference to the array slot, then records the id at the same index
            // in m_arTestInt. An index outside 0..intNbVertex-1 throws IndexOutOfRangeException.
            ref Vertex nVertex=ref m_arVertex[intIndex];
            nVertex=oVertex;
            m_arTestInt[intIndex]=oVertex.intID;
        }

        //We want toadd an edge
        public void AddEdge(Edge oEdge, int intIndex)
        {
            m_arEdge[intIndex]=oEdge;
        }

        public struct Vertex
        {
            private int m_intID;
            private int m_intGroupID;

            public int intID
            {
                get { return m_intID;}
                set { m_intID =value;}
            }

            public int intGroupID
            {
                get { return m_intGroupID;}
                set { m_intGroupID =value;}
            }

            public class CompareGroupID : IComparer
            {
                int IComparer.Compare(object x, object y)
                {
                    Vertex oFirstVertex = (Vertex) x;
                    Vertex oSecondVertex = (Vertex) y;
                    // The result is negative when x has the lower group id; groups 2 and 5 give
                    // -3. Sorting with it therefore orders vertices by ascending group.
                    return oFirstVertex.intGroupID - oSecondVertex.intGroupID;
                }
            }

            public Vertex(int intID, int intGroupID)
            {
                m_intID = intID;
                m_intGroupID = intGroupID;
            }
        }

        //An Edge is composed of Vertices
        public struct Edge
        {
            public Vertex m_oFromVertex;
            public Vertex m_oToVertex;
            public int m_intPR;

            public Edge(Vertex oFromVertex, Vertex oToVertex, int intPR)
            {
                m_oFromVertex = oFromVertex;
                m_oToVertex = oToVertex;
                m_intPR = intPR;
            }
        }

        public class CompareGraph1 : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                Edge oFirstVertex=(Edge) x;
                Edge oSecondVertex=(Edge) y;
                // Edges are ordered only by the id of their source vertex. The target vertex and
                // m_intPR are ignored, so edges from the same vertex compare equal.
                int intFirst=oFirstVertex.m_oFromVertex.intID-oSecondVertex.m_oFromVertex.intID;
                    return intFirst;
            }
        }
    }
#endregion
}
