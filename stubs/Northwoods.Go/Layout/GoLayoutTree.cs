// Stand-in for Northwoods GoDiagram (Northwoods.Go.Layout): own code written from the GET client's calls.
// A plain tree layout: nodes without a parent link are roots, each other node hangs under the
// first node linking to it; nodes sit on rows by Level (LayerSpacing apart), each parent centred
// over its children or its whole subtree, trees growing in the direction of Angle (0 right, 90 down).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go.Layout
{
    public enum GoLayoutTreeAlignment { CenterChildren, CenterSubtrees }
    public enum GoLayoutTreeArrangement { Horizontal, FixedRoots }
    public enum GoLayoutTreeCompaction { None, Block }
    public enum GoLayoutTreeSorting { Forwards }
    public enum GoLayoutTreeStyle { Layered, LastParents }

    public class GoLayoutTreeNode : GoLayoutNetworkNode<GoLayoutTreeNode, GoLayoutTreeLink>
    {
        internal readonly List<GoLayoutTreeNode> children = new List<GoLayoutTreeNode>();
        internal float subtree;

        public int Level { get; set; }
        public float Angle { get; set; }
        public GoLayoutTreeAlignment Alignment { get; set; }
        public GoLayoutTreeCompaction Compaction { get; set; }
        internal GoLayoutTreeNode Parent { get; set; }
    }

    public class GoLayoutTreeLink : GoLayoutNetworkLink<GoLayoutTreeNode, GoLayoutTreeLink>
    {
    }

    public class GoLayoutTreeNetwork : GoLayoutNetwork<GoLayoutTreeNode, GoLayoutTreeLink>
    {
    }

    public class GoLayoutTree : GoLayout
    {
        private readonly GoLayoutTreeNode alternate = new GoLayoutTreeNode();
        private Dictionary<int, float> rowDepth;

        public GoLayoutTree()
        {
            Angle = 0;
            LayerSpacing = 50;
            NodeSpacing = 20;
        }

        /// <summary>The network given, or else one built from the Document afresh for each layout.</summary>
        public GoLayoutTreeNetwork Network { get; set; }
        private GoLayoutTreeNetwork built;
        public float Angle { get; set; }
        public GoLayoutTreeAlignment Alignment { get; set; }
        public GoLayoutTreeArrangement Arrangement { get; set; }
        /// <summary>
        /// Compaction is copied onto every node but no step of the layout reads it, so subtrees
        /// always keep their full measured breadth side by side. In GoDiagram, Block compaction
        /// packs neighbouring subtrees closer where their shapes allow.
        /// </summary>
        public GoLayoutTreeCompaction Compaction { get; set; }
        public GoLayoutTreeSorting Sorting { get; set; }
        public GoLayoutTreeStyle Style { get; set; }
        public float LayerSpacing { get; set; }
        public float NodeSpacing { get; set; }
        /// <summary>Whether parents' links leave from the side facing their children.</summary>
        public bool SetsPortSpot { get; set; }
        /// <summary>Whether children's links arrive at the side facing their parent.</summary>
        public bool SetsChildPortSpot { get; set; }

        /// <summary>The values given to parents of leaves only, with Style LastParents.</summary>
        public GoLayoutTreeNode AlternateDefaults { get { return alternate; } }

        public GoLayoutTreeNetwork CreateNetwork()
        {
            return new GoLayoutTreeNetwork();
        }

        /// <summary>Gives a node the layout's angle, alignment and compaction (or the alternate ones).</summary>
        protected virtual void AssignTreeNodeValues(GoLayoutTreeNode n)
        {
            bool alt = Style == GoLayoutTreeStyle.LastParents && n.children.Count > 0 && n.children.All(c => c.children.Count == 0);
            GoLayoutTreeNode from = alt ? alternate : null;
            n.Angle = alt ? from.Angle : Angle;
            n.Alignment = alt ? from.Alignment : Alignment;
            n.Compaction = alt ? from.Compaction : Compaction;
        }

        public override void PerformLayout()
        {
            if (Network == null || Network == built)
            {
                if (Document == null) return;
                Network = built = CreateNetwork();
                Network.AddNodesAndLinksFromCollection(Document, true);
            }
            RaiseProgress(0);
            List<GoLayoutTreeNode> roots = BuildTrees();
            foreach (var n in Network.Nodes) AssignTreeNodeValues(n);
            bool horizontal = Horizontal(Angle);
            float next = horizontal ? ArrangementOrigin.Y : ArrangementOrigin.X;
            rowDepth = Network.Nodes.GroupBy(m => m.Level).ToDictionary(g => g.Key, g => g.Max(m => horizontal ? m.Size.Width : m.Size.Height));
            foreach (var root in roots)
            {
                Measure(root, horizontal);
                PointF origin = Arrangement == GoLayoutTreeArrangement.FixedRoots ? root.Center : PointF.Empty;
                Place(root, next, horizontal);
                float shiftX = 0, shiftY = 0;
                if (Arrangement == GoLayoutTreeArrangement.FixedRoots) { shiftX = origin.X - root.Center.X; shiftY = origin.Y - root.Center.Y; }
                foreach (var n in Subtree(root))
                {
                    n.Center = new PointF(n.Center.X + shiftX, n.Center.Y + shiftY);
                    SetSpots(n);
                }
                next += root.subtree + NodeSpacing;
            }
            Network.CommitPositions();
            RaiseProgress(1);
        }

        private static bool Horizontal(float angle) { return ((int)angle / 90) % 2 == 0; }

        /// <summary>Roots first, then each node under the first parent reaching it; Level is the depth.</summary>
        private List<GoLayoutTreeNode> BuildTrees()
        {
            var roots = Network.Nodes.Where(n => n.SourceLinksCount == 0).ToList();
            if (roots.Count == 0 && Network.Nodes.Count > 0) roots.Add(Network.Nodes[0]);
            var seen = new HashSet<GoLayoutTreeNode>(roots);
            var queue = new Queue<GoLayoutTreeNode>(roots);
            foreach (var r in roots) { r.Level = 0; r.Parent = null; r.children.Clear(); }
            while (true)
            {
                while (queue.Count > 0)
                {
                    var n = queue.Dequeue();
                    foreach (var c in n.DestinationLinks.Select(l => l.ToNode))
                        if (seen.Add(c))
                        {
                            c.Parent = n; c.Level = n.Level + 1; c.children.Clear();
                            n.children.Add(c);
                            queue.Enqueue(c);
                        }
                }
                var rest = Network.Nodes.FirstOrDefault(n => !seen.Contains(n));
                if (rest == null) break;
                rest.Level = 0; rest.Parent = null; rest.children.Clear();
                seen.Add(rest); roots.Add(rest); queue.Enqueue(rest);
            }
            return roots;
        }

        private static IEnumerable<GoLayoutTreeNode> Subtree(GoLayoutTreeNode n)
        {
            yield return n;
            foreach (var c in n.children)
                foreach (var d in Subtree(c)) yield return d;
        }

        private static float Breadth(GoLayoutTreeNode n, bool horizontal) { return horizontal ? n.Size.Height : n.Size.Width; }

        private void Measure(GoLayoutTreeNode n, bool horizontal)
        {
            foreach (var c in n.children) Measure(c, horizontal);
            float kids = n.children.Sum(c => c.subtree) + NodeSpacing * Math.Max(0, n.children.Count - 1);
            n.subtree = Math.Max(Breadth(n, horizontal), kids);
        }

        /// <summary>Lays a subtree out from 'start' horizontal the rows; rows are placed by Level.</summary>
        private void Place(GoLayoutTreeNode n, float start, bool horizontal)
        {
            float kids = n.children.Sum(c => c.subtree) + NodeSpacing * Math.Max(0, n.children.Count - 1);
            float x = start + (n.subtree - kids) / 2;
            foreach (var c in n.children)
            {
                Place(c, x, horizontal);
                x += c.subtree + NodeSpacing;
            }
            float mid = n.Alignment == GoLayoutTreeAlignment.CenterChildren && n.children.Count > 0
                ? (Pos(n.children[0], horizontal) + Pos(n.children[n.children.Count - 1], horizontal)) / 2
                : start + n.subtree / 2;
            float row = RowCenter(n.Level);
            if (n.Angle >= 180) row = -row;
            n.Center = horizontal ? new PointF(row + ArrangementOrigin.X, mid) : new PointF(mid, row + ArrangementOrigin.Y);
        }

        private static float Pos(GoLayoutTreeNode n, bool horizontal) { return horizontal ? n.Center.Y : n.Center.X; }

        /// <summary>The middle of a row: rows are as deep as their deepest node, LayerSpacing apart.</summary>
        private float RowCenter(int level)
        {
            float along = 0, depth = 0;
            for (int l = rowDepth.Keys.Min(); l <= level; l++)
            {
                rowDepth.TryGetValue(l, out depth);
                if (l < level) along += depth + LayerSpacing;
            }
            return along + depth / 2;
        }

        private void SetSpots(GoLayoutTreeNode n)
        {
            bool horizontal = Horizontal(n.Angle);
            bool back = n.Angle >= 180;
            int outSpot = horizontal ? (back ? GoObject.MiddleLeft : GoObject.MiddleRight) : (back ? GoObject.MiddleTop : GoObject.MiddleBottom);
            int inSpot = horizontal ? (back ? GoObject.MiddleRight : GoObject.MiddleLeft) : (back ? GoObject.MiddleBottom : GoObject.MiddleTop);
            IGoNode node = n.GoObject as IGoNode;
            if (node == null) return;
            foreach (GoPort p in node.Ports.OfType<GoPort>())
            {
                if (SetsPortSpot && n.children.Count > 0) p.FromSpot = outSpot;
                if (SetsChildPortSpot && n.Parent != null) p.ToSpot = inSpot;
            }
        }
    }
}
