// Stand-in for Northwoods GoDiagram (Northwoods.Go.Layout): own code written from the GET client's calls.
// A plain layered (Sugiyama-style) layout: links pointing back are turned round, nodes get layers
// (numbered down to 0 along the links, longest path from the sources unless a subclass assigns them; the highest
// layer comes first in DirectionOption, layer 0 last), are ordered within each layer
// by depth-first order, then by the average position of their neighbours to cut crossings, then
// placed side by side and pulled toward their neighbours, layer after layer in DirectionOption.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go.Layout
{
    [Flags]
    public enum GoLayoutLayeredDigraphPack { None = 0, Expand = 1, Straighten = 2, Median = 4, All = 7 }
    public enum GoLayoutLayeredDigraphInitIndices { DepthFirstOut, DepthFirstIn }
    public enum GoLayoutLayeredDigraphLayering { LongestPathSource, OptimalLinkLength }
    public enum GoLayoutLayeredDigraphAggressive { None, Less, More }
    public enum GoLayoutLayeredDigraphCycleRemove { DepthFirst }

    public class GoLayoutLayeredDigraphNode : GoLayoutNetworkNode<GoLayoutLayeredDigraphNode, GoLayoutLayeredDigraphLink>
    {
        public int Layer { get; set; }
        /// <summary>Order within the layer.</summary>
        internal int Index { get; set; }
        /// <summary>Position across the layer, in document units.</summary>
        internal float Column { get; set; }
    }

    public class GoLayoutLayeredDigraphLink : GoLayoutNetworkLink<GoLayoutLayeredDigraphNode, GoLayoutLayeredDigraphLink>
    {
        /// <summary>Turned round to break a cycle.</summary>
        internal bool Reversed { get; set; }
        internal GoLayoutLayeredDigraphNode Upper { get { return Reversed ? ToNode : FromNode; } }
        internal GoLayoutLayeredDigraphNode Lower { get { return Reversed ? FromNode : ToNode; } }
    }

    public class GoLayoutLayeredDigraphNetwork : GoLayoutNetwork<GoLayoutLayeredDigraphNode, GoLayoutLayeredDigraphLink>
    {
    }

    public class GoLayoutLayeredDigraph : GoLayout
    {
        private List<List<GoLayoutLayeredDigraphNode>> layers = new List<List<GoLayoutLayeredDigraphNode>>();

        public GoLayoutLayeredDigraph()
        {
            DirectionOption = GoLayoutDirection.Right;
            ColumnSpacing = 25;
            LayerSpacing = 25;
            Iterations = 4;
            PackOption = GoLayoutLayeredDigraphPack.All;
        }

        /// <summary>The network given, or else one built from the Document afresh for each layout.</summary>
        public GoLayoutLayeredDigraphNetwork Network { get; set; }
        private GoLayoutLayeredDigraphNetwork built;
        public GoLayoutDirection DirectionOption { get; set; }
        public float ColumnSpacing { get; set; }
        public float LayerSpacing { get; set; }
        /// <summary>Passes of crossing reduction.</summary>
        public int Iterations { get; set; }
        public GoLayoutLayeredDigraphPack PackOption { get; set; }
        public GoLayoutLayeredDigraphInitIndices InitializeOption { get; set; }
        public GoLayoutLayeredDigraphLayering LayeringOption { get; set; }
        public GoLayoutLayeredDigraphAggressive AggressiveOption { get; set; }
        public GoLayoutLayeredDigraphCycleRemove CycleRemoveOption { get; set; }

        public GoLayoutLayeredDigraphNetwork CreateNetwork()
        {
            return new GoLayoutLayeredDigraphNetwork();
        }

        private bool Across { get { return DirectionOption == GoLayoutDirection.Down || DirectionOption == GoLayoutDirection.Up; } }

        /// <summary>Extent of a node across its layer, and along the layout direction.</summary>
        private float Breadth(GoLayoutLayeredDigraphNode n) { return Across ? n.Size.Width : n.Size.Height; }
        private float Depth(GoLayoutLayeredDigraphNode n) { return Across ? n.Size.Height : n.Size.Width; }

        public override void PerformLayout()
        {
            if (Network == null || Network == built)
            {
                if (Document == null) return;
                Network = built = CreateNetwork();
                Network.AddNodesAndLinksFromCollection(Document, true);
            }
            RaiseProgress(0);
            if (Network.Nodes.Count > 0)
            {
                RemoveCycles();
                AssignLayers();
                BuildLayers();
                RaiseProgress(0.25f);
                InitializeIndices();
                InitializeColumns();
                ReduceCrossings();
                RaiseProgress(0.5f);
                StraightenAndPack();
                LayoutNodes();
            }
            RaiseProgress(1);
        }

        /// <summary>Depth-first from each node; a link back to a node on the current path is reversed.</summary>
        protected virtual void RemoveCycles()
        {
            var state = new Dictionary<GoLayoutLayeredDigraphNode, int>();
            foreach (var start in Network.Nodes)
            {
                if (state.ContainsKey(start)) continue;
                var stack = new Stack<KeyValuePair<GoLayoutLayeredDigraphNode, IEnumerator<GoLayoutLayeredDigraphLink>>>();
                state[start] = 1;
                stack.Push(new KeyValuePair<GoLayoutLayeredDigraphNode, IEnumerator<GoLayoutLayeredDigraphLink>>(start, start.DestinationLinks.ToList().GetEnumerator()));
                while (stack.Count > 0)
                {
                    var top = stack.Peek();
                    if (!top.Value.MoveNext()) { state[top.Key] = 2; stack.Pop(); continue; }
                    var link = top.Value.Current;
                    int s;
                    state.TryGetValue(link.ToNode, out s);
                    if (s == 1) link.Reversed = true;
                    else if (s == 0)
                    {
                        state[link.ToNode] = 1;
                        stack.Push(new KeyValuePair<GoLayoutLayeredDigraphNode, IEnumerator<GoLayoutLayeredDigraphLink>>(link.ToNode, link.ToNode.DestinationLinks.ToList().GetEnumerator()));
                    }
                }
            }
        }

        /// <summary>Every node one layer past its farthest predecessor from the sources, numbered back so that the last
        /// layer is 0.</summary>
        protected virtual void AssignLayers()
        {
            var pending = Network.Nodes.ToDictionary(n => n, n => n.Links.Count(l => l.Lower == n));
            var ready = new Queue<GoLayoutLayeredDigraphNode>(pending.Where(p => p.Value == 0).Select(p => p.Key));
            foreach (var n in Network.Nodes) n.Layer = 0;
            while (ready.Count > 0)
            {
                var n = ready.Dequeue();
                foreach (var l in n.Links.Where(l => l.Upper == n))
                {
                    l.Lower.Layer = Math.Max(l.Lower.Layer, n.Layer + 1);
                    if (--pending[l.Lower] == 0) ready.Enqueue(l.Lower);
                }
            }
            int last = Network.Nodes.Max(n => n.Layer);
            foreach (var n in Network.Nodes) n.Layer = last - n.Layer;
        }

        private void BuildLayers()
        {
            int min = Network.Nodes.Min(n => n.Layer), max = Network.Nodes.Max(n => n.Layer);
            layers = Enumerable.Range(min, max - min + 1).Select(i => new List<GoLayoutLayeredDigraphNode>()).ToList();
            foreach (var n in Network.Nodes) layers[max - n.Layer].Add(n);
        }

        /// <summary>Orders each layer as a depth-first walk (along or against the links) meets the nodes.</summary>
        private void InitializeIndices()
        {
            bool outward = InitializeOption == GoLayoutLayeredDigraphInitIndices.DepthFirstOut;
            var seen = new HashSet<GoLayoutLayeredDigraphNode>();
            var order = new List<GoLayoutLayeredDigraphNode>();
            foreach (var start in Network.Nodes.OrderBy(n => outward ? -n.Layer : n.Layer))
            {
                var stack = new Stack<GoLayoutLayeredDigraphNode>();
                stack.Push(start);
                while (stack.Count > 0)
                {
                    var n = stack.Pop();
                    if (!seen.Add(n)) continue;
                    order.Add(n);
                    var next = outward ? n.Links.Where(l => l.Upper == n).Select(l => l.Lower) : n.Links.Where(l => l.Lower == n).Select(l => l.Upper);
                    foreach (var m in next.Reverse()) stack.Push(m);
                }
            }
            foreach (var layer in layers)
                layer.Sort((a, b) => order.IndexOf(a).CompareTo(order.IndexOf(b)));
            Reindex();
        }

        private void Reindex()
        {
            foreach (var layer in layers)
                for (int i = 0; i < layer.Count; i++) layer[i].Index = i;
        }

        /// <summary>Places the nodes of each layer side by side in index order.</summary>
        protected virtual void InitializeColumns()
        {
            foreach (var layer in layers)
            {
                float x = 0;
                foreach (var n in layer.OrderBy(n => n.Index))
                {
                    n.Column = x + Breadth(n) / 2;
                    x += Breadth(n) + ColumnSpacing;
                }
            }
        }

        /// <summary>Sweeps down and up, ordering each layer by the mean index of its neighbours in the layer before.</summary>
        protected virtual void ReduceCrossings()
        {
            int passes = Math.Max(1, Iterations) * (AggressiveOption == GoLayoutLayeredDigraphAggressive.More ? 2 : 1);
            for (int p = 0; p < passes; p++)
            {
                for (int i = 1; i < layers.Count; i++) OrderByNeighbours(layers[i], true);
                for (int i = layers.Count - 2; i >= 0; i--) OrderByNeighbours(layers[i], false);
            }
            InitializeColumns();
        }

        private void OrderByNeighbours(List<GoLayoutLayeredDigraphNode> layer, bool fromAbove)
        {
            var key = new Dictionary<GoLayoutLayeredDigraphNode, double>();
            foreach (var n in layer)
            {
                var nb = Neighbours(n, fromAbove).ToList();
                key[n] = nb.Count == 0 ? n.Index : nb.Average(m => m.Index);
            }
            layer.Sort((a, b) => key[a] != key[b] ? key[a].CompareTo(key[b]) : a.Index.CompareTo(b.Index));
            for (int i = 0; i < layer.Count; i++) layer[i].Index = i;
        }

        private static IEnumerable<GoLayoutLayeredDigraphNode> Neighbours(GoLayoutLayeredDigraphNode n, bool above)
        {
            return n.Links.Select(l => l.FromNode == n ? l.ToNode : l.FromNode).Where(m => above ? m.Layer > n.Layer : m.Layer < n.Layer);
        }

        /// <summary>Pulls each node toward the median column of its neighbours, keeping order and spacing.</summary>
        protected virtual void StraightenAndPack()
        {
            if ((PackOption & (GoLayoutLayeredDigraphPack.Median | GoLayoutLayeredDigraphPack.Straighten)) == 0) return;
            for (int pass = 0; pass < 4; pass++)
                for (int k = 0; k < layers.Count; k++)
                {
                    bool down = pass % 2 == 0;
                    var layer = layers[down ? k : layers.Count - 1 - k];
                    float right = float.MinValue;
                    foreach (var n in layer)
                    {
                        var cols = Neighbours(n, down).Select(m => m.Column).OrderBy(c => c).ToList();
                        float want = cols.Count == 0 ? n.Column : cols[cols.Count / 2];
                        n.Column = Math.Max(want, right + ColumnSpacing + Breadth(n) / 2);
                        right = n.Column + Breadth(n) / 2;
                    }
                }
        }

        /// <summary>Turns layers and columns into positions, the first layer at ArrangementOrigin.</summary>
        private void LayoutNodes()
        {
            float minCol = Network.Nodes.Min(n => n.Column - Breadth(n) / 2);
            bool back = DirectionOption == GoLayoutDirection.Left || DirectionOption == GoLayoutDirection.Up;
            var order = back ? Enumerable.Reverse(layers).ToList() : layers;
            float along = 0;
            foreach (var layer in order)
            {
                float depth = layer.Count == 0 ? 0 : layer.Max(n => Depth(n));
                foreach (var n in layer)
                {
                    float a = along + depth / 2, c = n.Column - minCol;
                    n.Center = Across ? new PointF(ArrangementOrigin.X + c, ArrangementOrigin.Y + a) : new PointF(ArrangementOrigin.X + a, ArrangementOrigin.Y + c);
                }
                along += depth + LayerSpacing;
            }
            Network.CommitPositions();
        }
    }
}
