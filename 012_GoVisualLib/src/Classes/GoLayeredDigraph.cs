/*
 * Replaces the layered-digraph layout's layer assignment with fixed layers read from
 * listBasicNode, keyed by each node's GoNodeH. The other layout phases create a Timing object and
 * then run the base behaviour.
 */
using System.Collections.Generic;
using Northwoods.Go.Layout;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace GoVisualLib.Classes
{
    public class GoLayeredDigraph : GoLayoutLayeredDigraph
    {

        /// <summary>
        /// Must be assigned before the layout runs and must hold a non-null layer for every node in
        /// the network, because AssignLayers reads it for each node.
        /// </summary>
        public Dictionary<GoNodeH, int?> listBasicNode;

        public GoLayeredDigraph()
        {

        }

        protected override void AssignLayers()
        {
            new Timing();
            // assign layers of real nodes
            int? value;

            foreach (GoLayoutLayeredDigraphNode n in Network.Nodes)
            {
                listBasicNode.TryGetValue((GoNodeH)n.GoObject, out value);
                n.Layer = value.Value;
            }
        }

        protected override void InitializeColumns()
        {
            new Timing();
            base.InitializeColumns();
        }

        protected override void ReduceCrossings()
        {
            new Timing();
            base.ReduceCrossings();
        }

        protected override void StraightenAndPack()
        {
            new Timing();
            base.StraightenAndPack();
        }
    }
}
