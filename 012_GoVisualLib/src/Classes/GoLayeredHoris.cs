/*
 * Lays out a digraph left to right, using fixed layers read from listBasicNode instead of the
 * layout's own layer assignment.
 */
using System.Collections.Generic;

using Northwoods.Go;
using Northwoods.Go.Layout;
using GoVisualLib.Classes;
using Com.Sydevan.GET.Business;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GoVisualLib.Classes
{
    public class GoLayeredHoris : GoLayoutLayeredDigraph
    {
        public Dictionary<GoNodeHoris, int?> listBasicNode;
        
        public GoLayeredHoris()
        {
            DirectionOption = GoLayoutDirection.Right;
        }

        /// <summary>
        /// listBasicNode must be set first and hold a non-null level for every node's GoNodeHoris;
        /// otherwise the cast or Value throws.
        /// </summary>
        protected override void AssignLayers()
        {
            new Timing();

            int? level;
            foreach (GoLayoutLayeredDigraphNode node in Network.Nodes)
            {
                listBasicNode.TryGetValue((GoNodeHoris)node.GoObject, out level);
                node.Layer = level.Value;
            }
        }

    }
}
