// Stand-in for Northwoods GoDiagram (Northwoods.Go.Layout): own code written from the GET client's calls.
// A plain spring layout: charged nodes push each other apart (charge times charge over distance
// squared, up to InfinityDistance), links pull like springs toward their length, the mass pulls
// nodes toward the middle; each step moves nodes a bounded amount, until they move less than
// Epsilon or MaxIterations is reached. Unconnected parts are then set side by side.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go.Layout
{
    public class GoLayoutForceDirectedNode : GoLayoutNetworkNode<GoLayoutForceDirectedNode, GoLayoutForceDirectedLink>
    {
    }

    public class GoLayoutForceDirectedLink : GoLayoutNetworkLink<GoLayoutForceDirectedNode, GoLayoutForceDirectedLink>
    {
    }

    public class GoLayoutForceDirectedNetwork : GoLayoutNetwork<GoLayoutForceDirectedNode, GoLayoutForceDirectedLink>
    {
    }

    public class GoLayoutForceDirected : GoLayout
    {
        public GoLayoutForceDirected()
        {
            MaxIterations = 100;
            Epsilon = 1;
            InfinityDistance = 1000;
            DefaultSpringLength = 50;
            DefaultSpringStiffness = 0.05f;
            DefaultElectricalCharge = 150;
            ArrangementSpacing = new SizeF(100, 100);
        }

        /// <summary>The network given, or else one built from the Document afresh for each layout.</summary>
        public GoLayoutForceDirectedNetwork Network { get; set; }
        private GoLayoutForceDirectedNetwork built;
        public int MaxIterations { get; set; }
        public float Epsilon { get; set; }
        public float InfinityDistance { get; set; }
        public float DefaultSpringLength { get; set; }
        public float DefaultSpringStiffness { get; set; }
        public float DefaultElectricalCharge { get; set; }
        public float DefaultGravitationalMass { get; set; }
        public SizeF ArrangementSpacing { get; set; }
        /// <summary>Spreads nodes that start on the same spot; a fixed seed is used when unset.</summary>
        public Random RandomNumberGenerator { get; set; }

        public GoLayoutForceDirectedNetwork CreateNetwork()
        {
            return new GoLayoutForceDirectedNetwork();
        }

        protected virtual float SpringLength(GoLayoutForceDirectedLink link) { return DefaultSpringLength; }
        protected virtual float SpringStiffness(GoLayoutForceDirectedLink link) { return DefaultSpringStiffness; }
        protected virtual float ElectricalCharge(GoLayoutForceDirectedNode node) { return DefaultElectricalCharge; }
        protected virtual float GravitationalMass(GoLayoutForceDirectedNode node) { return DefaultGravitationalMass; }

        public override void PerformLayout()
        {
            if (Network == null || Network == built)
            {
                if (Document == null) return;
                Network = built = CreateNetwork();
                Network.AddNodesAndLinksFromCollection(Document, true);
            }
            RaiseProgress(0);
            List<GoLayoutForceDirectedNode> nodes = Network.Nodes.ToList();
            if (nodes.Count > 0)
            {
                Spread(nodes);
                Simulate(nodes);
                Arrange(nodes);
                Network.CommitPositions();
            }
            RaiseProgress(1);
        }

        private void Spread(List<GoLayoutForceDirectedNode> nodes)
        {
            Random rand = RandomNumberGenerator ?? new Random(0);
            var taken = new HashSet<PointF>();
            float r = Math.Max(DefaultSpringLength, 10);
            foreach (var n in nodes)
            {
                while (!taken.Add(n.Center))
                    n.Center = new PointF(n.Center.X + (float)(rand.NextDouble() * 2 - 1) * r, n.Center.Y + (float)(rand.NextDouble() * 2 - 1) * r);
            }
        }

        private void Simulate(List<GoLayoutForceDirectedNode> nodes)
        {
            int count = nodes.Count;
            float[] charge = nodes.Select(ElectricalCharge).ToArray();
            float[] mass = nodes.Select(GravitationalMass).ToArray();
            var links = Network.Links.Select(l => new { l, i = nodes.IndexOf(l.FromNode), j = nodes.IndexOf(l.ToNode), len = SpringLength(l), k = SpringStiffness(l) }).ToList();
            float maxStep = Math.Max(DefaultSpringLength, 10);
            for (int it = 0; it < MaxIterations; it++)
            {
                float[] fx = new float[count], fy = new float[count];
                float cx = nodes.Average(n => n.Center.X), cy = nodes.Average(n => n.Center.Y);
                for (int i = 0; i < count; i++)
                {
                    PointF a = nodes[i].Center;
                    for (int j = i + 1; j < count; j++)
                    {
                        PointF b = nodes[j].Center;
                        float dx = a.X - b.X, dy = a.Y - b.Y, d = (float)Math.Sqrt(dx * dx + dy * dy);
                        if (d > InfinityDistance) continue;
                        if (d < 1) { dx = 1; dy = 0; d = 1; }
                        float f = charge[i] * charge[j] / (d * d);
                        fx[i] += f * dx / d; fy[i] += f * dy / d;
                        fx[j] -= f * dx / d; fy[j] -= f * dy / d;
                    }
                    float gx = cx - a.X, gy = cy - a.Y, gd = (float)Math.Sqrt(gx * gx + gy * gy);
                    if (gd > 1) { fx[i] += mass[i] * gx / gd; fy[i] += mass[i] * gy / gd; }
                }
                foreach (var s in links)
                {
                    PointF a = nodes[s.i].Center, b = nodes[s.j].Center;
                    float dx = b.X - a.X, dy = b.Y - a.Y, d = (float)Math.Sqrt(dx * dx + dy * dy);
                    if (d < 1) continue;
                    float f = s.k * (d - s.len);
                    fx[s.i] += f * dx / d; fy[s.i] += f * dy / d;
                    fx[s.j] -= f * dx / d; fy[s.j] -= f * dy / d;
                }
                float moved = 0;
                for (int i = 0; i < count; i++)
                {
                    float m = (float)Math.Sqrt(fx[i] * fx[i] + fy[i] * fy[i]);
                    if (m > maxStep) { fx[i] *= maxStep / m; fy[i] *= maxStep / m; m = maxStep; }
                    nodes[i].Center = new PointF(nodes[i].Center.X + fx[i], nodes[i].Center.Y + fy[i]);
                    moved = Math.Max(moved, m);
                }
                if (moved < Epsilon) break;
                if (it % 16 == 0) RaiseProgress((float)it / MaxIterations);
            }
        }

        /// <summary>Sets each connected part beside the previous one, ArrangementSpacing apart, from ArrangementOrigin.</summary>
        private void Arrange(List<GoLayoutForceDirectedNode> nodes)
        {
            var seen = new HashSet<GoLayoutForceDirectedNode>();
            float x = ArrangementOrigin.X;
            foreach (var start in nodes)
            {
                if (seen.Contains(start)) continue;
                var part = new List<GoLayoutForceDirectedNode>();
                var todo = new Stack<GoLayoutForceDirectedNode>();
                todo.Push(start);
                while (todo.Count > 0)
                {
                    var n = todo.Pop();
                    if (!seen.Add(n)) continue;
                    part.Add(n);
                    foreach (var l in n.Links) todo.Push(l.FromNode == n ? l.ToNode : l.FromNode);
                }
                float left = part.Min(n => n.Center.X - n.Size.Width / 2), top = part.Min(n => n.Center.Y - n.Size.Height / 2);
                float right = part.Max(n => n.Center.X + n.Size.Width / 2);
                foreach (var n in part)
                    n.Center = new PointF(n.Center.X - left + x, n.Center.Y - top + ArrangementOrigin.Y);
                x += right - left + ArrangementSpacing.Width;
            }
        }
    }
}
