// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// The document holds top-level objects in ordered layers (drawn bottom first); collections and
// the view's selection are plain lists of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go
{
    public class GoCollection : IGoCollection
    {
        protected readonly List<GoObject> items = new List<GoObject>();

        public int Count { get { return items.Count; } }
        internal bool Contains(GoObject obj) { return items.Contains(obj); }
        public IEnumerator<GoObject> GetEnumerator() { return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public virtual void Add(GoObject obj)
        {
            if (obj != null && !items.Contains(obj)) items.Add(obj);
        }

        public virtual bool Remove(GoObject obj)
        {
            return items.Remove(obj);
        }

        public virtual void Clear()
        {
            items.Clear();
        }
    }

    /// <summary>The selected objects of a view; each is told when it gains or loses selection.</summary>
    public class GoSelection : GoCollection
    {
        public GoSelection(GoView view)
        {
            View = view;
        }

        public GoView View { get; private set; }
        internal GoObject Primary { get { return items.FirstOrDefault(); } }

        public override void Add(GoObject obj)
        {
            if (obj == null || items.Contains(obj)) return;
            if (View != null && items.Count >= View.MaximumSelectionCount) return;
            items.Add(obj);
            obj.OnGotSelection(this);
            if (View != null) View.Invalidate();
        }

        public override bool Remove(GoObject obj)
        {
            if (!items.Remove(obj)) return false;
            obj.OnLostSelection(this);
            if (View != null) View.Invalidate();
            return true;
        }

        public override void Clear()
        {
            foreach (GoObject o in items.ToList()) Remove(o);
        }

        /// <summary>Makes obj the only selected object.</summary>
        internal void Select(GoObject obj)
        {
            foreach (GoObject o in items.ToList()) if (o != obj) Remove(o);
            Add(obj);
        }
    }

    public class GoLayer : IGoCollection
    {
        private readonly List<GoObject> objects = new List<GoObject>();

        internal GoLayer(GoDocument doc)
        {
            Document = doc;
        }

        internal GoDocument Document { get; private set; }
        public int Count { get { return objects.Count; } }
        public IEnumerator<GoObject> GetEnumerator() { return objects.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Add(GoObject obj)
        {
            if (obj == null || obj.layer == this) return;
            if (obj.Parent != null) obj.Parent.Remove(obj);
            if (obj.layer != null) obj.layer.Detach(obj);
            objects.Add(obj);
            obj.layer = this;
            Document.RaiseChanged();
        }

        /// <summary>Adds every object of the collection to this layer.</summary>
        public void AddCollection(IEnumerable<GoObject> coll, bool reparentLinks)
        {
            foreach (GoObject o in coll.ToList()) Add(o);
        }

        /// <summary>Removes the object; a node takes its links out of the document with it.</summary>
        public bool Remove(GoObject obj)
        {
            if (obj == null || !objects.Contains(obj)) return false;
            if (obj is IGoNode)
                foreach (IGoLink l in ((IGoNode)obj).Links)
                    if (l.GoObject.layer != null) l.GoObject.layer.Detach(l.GoObject);
            return Detach(obj);
        }

        /// <summary>Takes the object out of this layer alone, to put it elsewhere.</summary>
        internal bool Detach(GoObject obj)
        {
            if (!objects.Remove(obj)) return false;
            obj.layer = null;
            Document.RaiseChanged();
            return true;
        }

        internal void Clear()
        {
            foreach (GoObject o in objects) o.layer = null;
            objects.Clear();
        }
    }

    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private readonly List<GoLayer> layers = new List<GoLayer>();
        private readonly GoDocument doc;

        internal GoLayerCollection(GoDocument doc)
        {
            this.doc = doc;
            layers.Add(new GoLayer(doc));
        }

        public GoLayer Bottom { get { return layers[0]; } }
        public IEnumerator<GoLayer> GetEnumerator() { return layers.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>A new layer drawn just above the given one.</summary>
        public GoLayer CreateNewLayerAfter(GoLayer layer)
        {
            GoLayer l = new GoLayer(doc);
            layers.Insert(layers.IndexOf(layer) + 1, l);
            return l;
        }
    }

    /// <summary>The objects of a diagram; links go to LinksLayer, everything else to DefaultLayer.</summary>
    public class GoDocument : IGoCollection
    {
        private readonly GoLayerCollection layers;
        private GoLayer defaultLayer, linksLayer;

        public GoDocument()
        {
            layers = new GoLayerCollection(this);
            defaultLayer = linksLayer = layers.Bottom;
        }

        /// <summary>Raised when an object is added, removed or changed.</summary>
        internal event EventHandler Changed;

        internal void RaiseChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public GoLayerCollection Layers { get { return layers; } }
        public GoLayer DefaultLayer { get { return defaultLayer; } set { defaultLayer = value; } }
        public GoLayer LinksLayer { get { return linksLayer; } set { linksLayer = value; } }

        public int Count { get { return layers.Sum(l => l.Count); } }
        public IEnumerator<GoObject> GetEnumerator() { return layers.SelectMany(l => l).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Add(GoObject obj)
        {
            (obj is IGoLink ? linksLayer : defaultLayer).Add(obj);
        }

        public bool Remove(GoObject obj)
        {
            return obj != null && obj.layer != null && obj.layer.Document == this && obj.layer.Remove(obj);
        }

        public bool Contains(GoObject obj)
        {
            return obj != null && obj.layer != null && obj.layer.Document == this;
        }

        public void Clear()
        {
            foreach (GoLayer l in layers) l.Clear();
            RaiseChanged();
        }

        /// <summary>The union of the visible objects' bounds.</summary>
        public RectangleF Bounds
        {
            get
            {
                RectangleF r = RectangleF.Empty;
                bool any = false;
                foreach (GoObject o in this)
                {
                    if (!o.Visible) continue;
                    r = any ? RectangleF.Union(r, o.Bounds) : o.Bounds;
                    any = true;
                }
                return r;
            }
        }

        public PointF TopLeft { get { return Bounds.Location; } }
    }
}
