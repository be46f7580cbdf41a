/*
 * Sets up a GoDiagram layered-digraph layout with fixed defaults and makes it usable through
 * IGoLayout. The constructor chooses the spacing, a downward direction, depth-first initialization
 * and cycle removal, optimal-link-length layering and packing. The other members pass calls
 * straight to the base layout, so a caller holding only IGoLayout can build the network, check
 * event support and subscribe to progress.
 */
using System;
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Layout;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    public class GoLayoutLayeredDigraphBase : GoLayoutLayeredDigraph,IGoLayout
    {
        public GoLayoutLayeredDigraphBase():base()
        {
            this.ColumnSpacing = 5;
            this.LayerSpacing = 80;
            this.DirectionOption = GoLayoutDirection.Down;
            this.InitializeOption = GoLayoutLayeredDigraphInitIndices.DepthFirstOut;
            this.LayeringOption = GoLayoutLayeredDigraphLayering.OptimalLinkLength;
            // The flags are combined with bitwise OR, so both packing options are requested.
            this.PackOption = GoLayoutLayeredDigraphPack.Straighten | GoLayoutLayeredDigraphPack.Median;
            this.AggressiveOption = GoLayoutLayeredDigraphAggressive.Less;
            this.ArrangementOrigin = new PointF(0, 0);
            this.CycleRemoveOption = GoLayoutLayeredDigraphCycleRemove.DepthFirst;
            this.Iterations = 40;
        }

        public new void CreateNetwork()
        {
            base.CreateNetwork();
        }

        public new bool CanRaiseEvents 
        {
            get { return base.CanRaiseEvents; }
        }

        /// <summary>
        /// This is an explicit implementation, so Progress reached through IGoLayout is routed to
        /// the base layout's own event.
        /// </summary>
        event GoLayoutProgressEventHandler IGoLayout.Progress 
        {
            add { base.Progress += value; }
            remove { base.Progress -= value; }
        }
    }
}
