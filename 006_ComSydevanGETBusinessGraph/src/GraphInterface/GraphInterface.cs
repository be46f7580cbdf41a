/*
 * Interfaces through which callers use the entity graph without depending on its NGenerics
 * classes. DataGraph implements IGraph and VEntity implements IEntity; callers get vertices and
 * edges from the graph and pass them back to it unchanged.
 */
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph.GraphInterface
{
    public interface IEntity
    {
        int ID { get; set; }
        int level { get; set; }
        BOEntity Entity { get; }
        int NbOffspring { get; set; }
        int NbAncestor { get; set; }
    }

    public interface IVertex
    {
        int Degree { get; }
        int IncomingEdgeCount { get; }
        IEntity Data { get; set; }
    }

    /// <summary>
    /// Edge as seen by IGraph callers, which hand it back to the graph unchanged.
    /// </summary>
    public interface IEdge
    {
    }
    
    public interface IGraph
    {
        int centralNodeId { get; set; }

        ICollection<IVertex> GetVertices();
        ICollection<IEdge> GetEdges();
        void AddVertex(IVertex v);
        void AddEdge(IVertex v, IVertex vv, double w, bool b, object t);
        void AddEdge(IEdge oIEdge);
        bool RemoveVertex(IVertex oIVertex);
        void selectCentralNode();
        void setLinkUnknownWeight(double v);
        void reverseEdges();
        /// <summary>
        /// removeWeakLinks keeps what it takes out so that recoverWeakLinks can add the same edges
        /// back; the two are meant to be called as a pair.
        /// </summary>
        void removeWeakLinks(double w);
        void recoverWeakLinks();
        void SetNbAncestor();
        void SetNbOffspring();



    }
}
