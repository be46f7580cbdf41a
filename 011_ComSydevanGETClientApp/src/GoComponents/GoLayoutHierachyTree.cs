/*
 * Configures a Northwoods tree layout that grows downward (angle 90) from fixed roots, with its
 * spacing, port-spot and alternate settings set in the constructor. Each GoEntityNode's own Level
 * replaces the tree level the base class computes. The remaining members pass the base layout's
 * network creation, event flag and Progress event through to IGoLayout.
 */
using System;
using Northwoods.Go.Layout;
using Northwoods.Go;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    /// <summary>
    ///  A GoLayoutTree derived class that sets usefull tree parameters.
    /// </summary>
    public class GoLayoutHierachyTree : GoLayoutTree, IGoLayout
    {
        public GoLayoutHierachyTree()
            : base()
        {
            this.Alignment = GoLayoutTreeAlignment.CenterSubtrees;
            this.Arrangement = GoLayoutTreeArrangement.FixedRoots;
            this.Angle = 90;
            this.Compaction = GoLayoutTreeCompaction.None;
            this.LayerSpacing = 70;
            this.NodeSpacing = 5;
            this.SetsChildPortSpot = true;
            this.SetsPortSpot = true;
            this.Sorting = GoLayoutTreeSorting.Forwards;
            this.Style = GoLayoutTreeStyle.LastParents;
            this.AlternateDefaults.Alignment = GoLayoutTreeAlignment.CenterChildren;
            this.AlternateDefaults.Angle = 90;
            this.AlternateDefaults.Compaction = GoLayoutTreeCompaction.Block;
        }

        #region Overrided methods
        /// <summary>
        /// The base values are assigned first, so every field except Level keeps the base result.
        /// Nodes that are not GoEntityNode also keep the base level.
        /// </summary>
        protected override void AssignTreeNodeValues(GoLayoutTreeNode n)
        {
            base.AssignTreeNodeValues(n);
            if (n.GoObject is GoElements.GoEntityNode)
            {
                n.Level = (n.GoObject as GoElements.GoEntityNode).Level;
            }
        }
        #endregion

        #region IGoLayout Members
        public bool CanRaiseEvents { get { return base.CanRaiseEvents; } }
        public new void CreateNetwork() { base.CreateNetwork(); }
        /// <summary>
        /// The explicit interface event adds and removes handlers directly on the base Progress
        /// event, so IGoLayout subscribers receive the base layout's progress reports.
        /// </summary>
        event GoLayoutProgressEventHandler IGoLayout.Progress
        {
            add { base.Progress += value; }
            remove { base.Progress -= value; }
        }
        #endregion
    }
}
