// Stand-in for Northwoods GoDiagram (Northwoods.Go.Layout): own code written from the GET client's calls.
// What every layout shares: the document, progress reports, and a network of nodes and links
// taken from the document's objects, whose positions the layout computes and then applies.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go.Layout
{
    public class GoLayoutProgressEventArgs : EventArgs
    {
        public GoLayoutProgressEventArgs(float progress, string message)
        {
            Progress = progress;
            Message = message;
        }

        /// <summary>From 0 (started) to 1 (done).</summary>
        public float Progress { get; private set; }
        public string Message { get; private set; }
    }

    public delegate void GoLayoutProgressEventHandler(object sender, GoLayoutProgressEventArgs e);

    public enum GoLayoutDirection { Right, Down, Left, Up, TopToBottom = Down }

    public abstract class GoLayout : Component
    {
        private GoDocument document;

        public event GoLayoutProgressEventHandler Progress;

        /// <summary>The document laid out; when unset, the view's document.</summary>
        public GoDocument Document
        {
            get { return document ?? (View == null ? null : View.Document); }
            set { document = value; }
        }

        public GoView View { get; set; }
        public PointF ArrangementOrigin { get; set; }

        protected void RaiseProgress(float progress)
        {
            if (Progress != null) Progress(this, new GoLayoutProgressEventArgs(progress, null));
        }

        public abstract void PerformLayout();
    }

    public class GoLayoutNetworkNode<N, L> where N : GoLayoutNetworkNode<N, L> where L : GoLayoutNetworkLink<N, L>
    {
        internal readonly List<L> sources = new List<L>();
        internal readonly List<L> destinations = new List<L>();

        public GoObject GoObject { get; internal set; }
        /// <summary>The working position of the node's centre.</summary>
        internal PointF Center { get; set; }
        internal SizeF Size { get { return GoObject == null ? SizeF.Empty : GoObject.Bounds.Size; } }
        internal IEnumerable<L> SourceLinks { get { return sources; } }
        internal IEnumerable<L> DestinationLinks { get { return destinations; } }
        public IEnumerable<L> Links { get { return sources.Concat(destinations); } }
        public int SourceLinksCount { get { return sources.Count; } }
        public int DestinationLinksCount { get { return destinations.Count; } }
        public int LinksCount { get { return sources.Count + destinations.Count; } }
    }

    public class GoLayoutNetworkLink<N, L> where N : GoLayoutNetworkNode<N, L> where L : GoLayoutNetworkLink<N, L>
    {
        public GoObject GoObject { get; internal set; }
        public N FromNode { get; internal set; }
        public N ToNode { get; internal set; }
    }

    public class GoLayoutNetwork<N, L> where N : GoLayoutNetworkNode<N, L>, new() where L : GoLayoutNetworkLink<N, L>, new()
    {
        private readonly List<N> nodes = new List<N>();
        private readonly List<L> links = new List<L>();
        private readonly Dictionary<GoObject, N> byObject = new Dictionary<GoObject, N>();

        public IList<N> Nodes { get { return nodes; } }
        public IList<L> Links { get { return links; } }

        internal N Find(GoObject obj)
        {
            N n;
            return obj != null && byObject.TryGetValue(obj, out n) ? n : null;
        }

        public N FindNode(IGoNode node)
        {
            return node == null ? null : Find(node.GoObject);
        }

        internal N AddNode(GoObject obj)
        {
            N n = Find(obj);
            if (n != null) return n;
            n = new N { GoObject = obj, Center = obj.Center };
            nodes.Add(n);
            byObject[obj] = n;
            return n;
        }

        internal L LinkNodes(N from, N to, GoObject obj)
        {
            L l = new L { FromNode = from, ToNode = to, GoObject = obj };
            links.Add(l);
            from.destinations.Add(l);
            to.sources.Add(l);
            return l;
        }

        /// <summary>
        /// Adds the collection's nodes (only visible ones when asked), then each link between two
        /// of them that the collection or a document holds; a link counts by the nodes (or the
        /// groups holding them) its ports belong to.
        /// </summary>
        public void AddNodesAndLinksFromCollection(IEnumerable<GoObject> coll, bool onlyVisible)
        {
            List<GoObject> objs = coll.ToList();
            foreach (GoObject o in objs)
                if (o is IGoNode && !(o is IGoLink) && (!onlyVisible || o.Visible)) AddNode(o);
            IEnumerable<IGoLink> all = objs.OfType<IGoLink>().Concat(nodes.SelectMany(n => ((IGoNode)n.GoObject).Links).Where(l => l.GoObject.Document != null)).Distinct().ToList();
            foreach (IGoLink l in all)
            {
                if (onlyVisible && !l.GoObject.Visible || links.Any(x => x.GoObject == l.GoObject)) continue;
                N from = l.FromNode == null ? null : Find(Owner(l.FromNode));
                N to = l.ToNode == null ? null : Find(Owner(l.ToNode));
                if (from != null && to != null && from != to) LinkNodes(from, to, l.GoObject);
            }
        }

        /// <summary>The network node standing for a graph node: the node itself or a group holding it.</summary>
        private GoObject Owner(IGoNode n)
        {
            for (GoObject o = n.GoObject; o != null; o = o.Parent)
                if (byObject.ContainsKey(o)) return o;
            return null;
        }

        /// <summary>Moves every object to its node's working position.</summary>
        internal void CommitPositions()
        {
            foreach (N n in nodes)
                if (n.GoObject != null) n.GoObject.Center = n.Center;
        }
    }
}
