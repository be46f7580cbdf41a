using System;
using System.Linq;
using Northwoods.Go.Layout;
using Northwoods.Go;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    /// <summary>
    /// Hierarchical layout abstract class. It fills layer according to
    /// levels properties in bo entities.
    /// Warning : the following layout will be deprecated in next major versions.
    /// </summary>
    /// <typeparam name="TNode"></typeparam>
    /// <typeparam name="TEdge"></typeparam>
    public abstract class GoLayoutHierarchical<TNode, TEdge> : GoLayoutLayeredDigraph
        where TNode : IGoNode, BusinessLayer.GraphStructure.ILevelNode
        where TEdge : IGoLink
    {
        /// <summary>
        /// Each node's layer is taken directly from its Level. This cast throws for any node whose
        /// GoObject does not implement ILevelNode.
        /// </summary>
        protected override void AssignLayers()
        {
            foreach (GoLayoutLayeredDigraphNode node in Network.Nodes)
            {
                node.Layer = ((BusinessLayer.GraphStructure.ILevelNode)node.GoObject).Level;
            }
        }
    }

    /// <summary>
    /// Hierarchical layout. Default implementation for this library.
    /// Warning : the following layout will be deprecated in next major versions.
    /// </summary>
    public class GoLayoutHierarchical : GoLayoutHierarchical<GoElements.GoEntityNode, GoElements.GoRelationEdge>, IGoLayout
    {
        public GoLayoutHierarchical()
            : base()
        {
            this.ColumnSpacing = 5;
            this.LayerSpacing = 80;
            this.DirectionOption = GoLayoutDirection.Left;
            this.InitializeOption = GoLayoutLayeredDigraphInitIndices.DepthFirstIn;
            this.LayeringOption = GoLayoutLayeredDigraphLayering.OptimalLinkLength;
            this.PackOption = GoLayoutLayeredDigraphPack.All;
        }
        #region Overrided methods
        /// <summary>
        /// Levels are inverted so the highest level sits on layer 0. With levels 0, 1 and 2, layers
        /// become 2, 1 and 0. Layers are never negative because each is measured against the
        /// maximum.
        /// </summary>
        protected override void AssignLayers()
        {
            /* 
             * Retrieve layer maximum that depends on number of layers
             * Compute nodes layers by substituing maximum layer and its offset
             * in order to reuse a level logic of hierachy tree or digraphs. 
             */
            int maxLayer = int.MinValue;
            int layer = 0;
            foreach (GoLayoutLayeredDigraphNode node in Network.Nodes)
            {
                layer = GetLayer(node);
                if (layer > maxLayer)
                {
                    maxLayer = layer;
                }
            }
            // The second pass is needed because the maximum is known only once every node has been
            // read.
            foreach (GoLayoutLayeredDigraphNode node in Network.Nodes)
            {
                layer = GetLayer(node);
                node.Layer = maxLayer - layer;
            }
        }
        /// <summary>
        /// Inherited from standard algorithm
        /// </summary>
        /// <param name="dNode"></param>
        /// <returns></returns>
        protected int GetLayer(GoLayoutLayeredDigraphNode dNode)
        {
            int result = 0;
            // A subgraph takes the level of its first entity node; an empty subgraph, or one
            // without an entity node, counts as level 0, as does any other node type.
            if (dNode.GoObject is GoSubGraph)
            {
                var subgraph = dNode.GoObject as GoSubGraph;
                if (subgraph.Count > 0)
                {
                    GoElements.GoEntityNode node = null;
                    foreach (var obj in subgraph)
                    {
                        if (obj is GoElements.GoEntityNode)
                        {
                            node = obj as GoElements.GoEntityNode;
                            break;
                        }
                    }
                    if (node != null)
                    {
                        result = node.Level;
                    }
                }
            }
            else if (dNode.GoObject is GoElements.GoEntityNode)
            {
                result = ((GoElements.GoEntityNode)dNode.GoObject).Level;
            }
            return result;
        }
        #endregion
        #region IGoLayout Members

        public bool CanRaiseEvents { get { return base.CanRaiseEvents; } }
        public new void CreateNetwork() { base.CreateNetwork(); }
        event GoLayoutProgressEventHandler IGoLayout.Progress
        {
            add { base.Progress += value; }
            remove { base.Progress -= value; }
        }
        #endregion
    }
}
