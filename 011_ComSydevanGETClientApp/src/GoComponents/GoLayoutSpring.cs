/*
 * A generic force-directed layout base that maps layout nodes and links back to the typed diagram
 * objects they wrap.
 */
using System;
using Northwoods.Go;
using Northwoods.Go.Layout;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    public class GoLayoutSpring<TNode, TEdge> : GoLayoutForceDirected
        where TNode : IGoNode,ILevelNode
        where TEdge : IGoLink,ISpringEdge
    {
        /// <summary>
        /// Returns the wrapped object only when its runtime type is exactly TNode. A subclass of
        /// TNode, or any other type, yields default(TNode).
        /// </summary>
        protected TNode RealNode(Northwoods.Go.Layout.GoLayoutForceDirectedNode node)
        {
            if (!node.GoObject.GetType().Equals(typeof(TNode)))
            {
                return default(TNode);
            }

            return (TNode)Convert.ChangeType(node.GoObject, typeof(TNode));
        }

        /// <summary>
        /// Uses the same exact-type rule as RealNode, applied to links and TEdge.
        /// </summary>
        protected TEdge RealEdge(Northwoods.Go.Layout.GoLayoutForceDirectedLink link)
        {
            if (!link.GoObject.GetType().Equals(typeof(TEdge)))
            {
                return default(TEdge);
            }

            return (TEdge)Convert.ChangeType(link.GoObject, typeof(TEdge));
        }
    }
}
