// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// Groups and nodes: a group is drawn as its parts and moves them together; each node kind lays
// its parts out simply (icon over label, text in a box, a column of items, a framed subgraph).
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go
{
    public class GoGroup : GoObject, IGoCollection
    {
        private readonly List<GoObject> parts = new List<GoObject>();
        private readonly Hashtable childNames = new Hashtable();
        private bool arranging;

        public int Count { get { return parts.Count; } }

        /// <summary>Parts registered under a name.</summary>
        public Hashtable ChildNames { get { return childNames; } }

        public IEnumerator<GoObject> GetEnumerator() { return parts.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public virtual void Add(GoObject obj)
        {
            Insert(parts.Count, obj);
        }

        public void Insert(int index, GoObject obj)
        {
            if (obj == null) return;
            if (obj.Parent != null) obj.Parent.Remove(obj);
            if (obj.layer != null) obj.layer.Detach(obj);
            parts.Insert(System.Math.Min(index, parts.Count), obj);
            obj.Parent = this;
            OnChildChanged(obj);
            InvalidateViews();
        }

        public virtual bool Remove(GoObject obj)
        {
            if (obj == null || !parts.Remove(obj)) return false;
            obj.Parent = null;
            foreach (object name in childNames.Keys.Cast<object>().ToList())
                if (childNames[name] == obj) childNames.Remove(name);
            OnChildChanged(null);
            InvalidateViews();
            return true;
        }

        public void AddChildName(string name, GoObject obj)
        {
            childNames[name] = obj;
        }

        public GoObject FindChild(string name)
        {
            return childNames[name] as GoObject;
        }

        /// <summary>The part registered under a name.</summary>
        public GoObject this[string name] { get { return FindChild(name); } }

        /// <summary>The union of the visible parts' bounds; setting it moves every part.</summary>
        public override RectangleF Bounds
        {
            get
            {
                RectangleF r = RectangleF.Empty;
                bool any = false;
                foreach (GoObject o in parts)
                {
                    if (!o.Visible) continue;
                    r = any ? RectangleF.Union(r, o.Bounds) : o.Bounds;
                    any = true;
                }
                return any ? r : base.Bounds;
            }
            // A new size is ignored here: only the location moves the parts, by the offset from
            // the old union, and the size stays the parts' union. GoDiagram instead rescales the
            // children when a group's size changes.
            set
            {
                RectangleF b = Bounds;
                float dx = value.X - b.X, dy = value.Y - b.Y;
                if (dx == 0 && dy == 0) return;
                bool was = arranging;
                arranging = true;
                foreach (GoObject o in parts)
                    o.Position = new PointF(o.Position.X + dx, o.Position.Y + dy);
                base.Bounds = new RectangleF(value.Location, b.Size);
                arranging = was;
                Changed();
            }
        }

        internal void OnChildChanged(GoObject child)
        {
            if (arranging) return;
            arranging = true;
            LayoutChildren(child);
            arranging = false;
            if (Parent != null) Parent.OnChildChanged(this);
        }

        /// <summary>Places the parts after one of them changed (null: after a removal).</summary>
        internal virtual void LayoutChildren(GoObject childchanged)
        {
        }

        /// <summary>Replaces a part, keeping its drawing order.</summary>
        internal void ReplacePart(GoObject old, GoObject obj)
        {
            int i = old == null ? parts.Count : parts.IndexOf(old);
            if (old != null) Remove(old);
            Insert(i < 0 ? parts.Count : i, obj);
        }

        internal override bool ContainsPoint(PointF p)
        {
            return parts.Any(o => o.Visible && o.ContainsPoint(p));
        }

        public override void Paint(Graphics g, GoView view)
        {
            foreach (GoObject o in parts)
                if (o.Visible) o.Paint(g, view);
        }
    }

    /// <summary>A group that links reach through its ports.</summary>
    public class GoNode : GoGroup, IGoNode
    {
        public GoObject GoObject { get { return this; } }

        public IEnumerable<IGoPort> Ports { get { return this.OfType<IGoPort>(); } }

        /// <summary>The links at its ports that lie in the node's document (or, like it, in none).</summary>
        public IEnumerable<IGoLink> Links { get { return Ports.SelectMany(p => p.Links).Where(l => l.GoObject.Document == Document).Distinct().ToList(); } }

        public IEnumerable<IGoNode> Sources
        {
            get { return Links.Where(l => l.ToNode == this && l.FromNode != null).Select(l => l.FromNode).Distinct().ToList(); }
        }

        public IEnumerable<IGoNode> Destinations
        {
            get { return Links.Where(l => l.FromNode == this && l.ToNode != null).Select(l => l.ToNode).Distinct().ToList(); }
        }

        public IEnumerable<IGoNode> Nodes { get { return Sources.Concat(Destinations).Distinct().ToList(); } }

        internal static GoPort NewPort()
        {
            return new GoPort { Style = GoPortStyle.None, Selectable = false, Size = SizeF.Empty };
        }
    }

    public class GoPort : GoShape, IGoPort
    {
        internal readonly List<IGoLink> links = new List<IGoLink>();

        public GoPort()
        {
            Style = GoPortStyle.Rectangle;
            Size = new SizeF(6, 6);
        }

        public GoPortStyle Style { get; set; }
        public int FromSpot { get; set; }
        public int ToSpot { get; set; }
        public GoObject GoObject { get { return this; } }
        public IGoNode Node { get { return Parent == null ? null : Parent.ParentNode; } }
        public IEnumerable<IGoLink> Links { get { return links.ToList(); } }

        public override void Paint(Graphics g, GoView view)
        {
            // Every style except None is drawn here as a plain rectangle outline. GoDiagram draws
            // each GoPortStyle in its own shape.
            if (Style != GoPortStyle.None && Pen != null)
                g.DrawRectangle(Pen, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
        }
    }

    /// <summary>An icon with its label centred below; the port covers the icon.</summary>
    public class GoIconicNode : GoNode, IGoLabeledNode
    {
        private GoObject icon;
        private GoText label;
        private GoPort port;

        public GoIconicNode()
        {
            Port = NewPort();
        }

        public GoObject Icon { get { return icon; } set { ReplacePart(icon, value); icon = value; LayoutChildren(null); } }
        public GoImage Image { get { return icon as GoImage; } }
        public GoText Label { get { return label; } set { ReplacePart(label, value); label = value; LayoutChildren(null); } }
        public GoPort Port { get { return port; } set { ReplacePart(port, value); port = value; LayoutChildren(null); } }

        public string Text
        {
            get { return label == null ? null : label.Text; }
            set { if (label == null) Label = new GoText(); label.Text = value; }
        }

        internal override void LayoutChildren(GoObject childchanged)
        {
            if (icon == null) return;
            RectangleF ib = icon.Bounds;
            if (label != null)
                label.Position = new PointF(ib.X + (ib.Width - label.Width) / 2, ib.Bottom + 2);
            if (port != null)
                port.Bounds = ib;
        }
    }

    /// <summary>A label inside a background box, with a port at the middle of its left and right sides.</summary>
    public class GoTextNode : GoNode, IGoLabeledNode
    {
        private GoObject background;
        private readonly GoText label;
        private readonly GoPort left, right;

        public GoTextNode()
        {
            AutoResizes = true;
            Background = new GoRectangle { Selectable = false, Brush = Brushes.White };
            label = new GoText { Selectable = false };
            Add(label);
            foreach (GoPort p in new[] { left = NewPort(), right = NewPort() })
                Add(p);
        }

        public bool AutoResizes { get; set; }
        public bool Shadowed { get; set; }
        public GoText Label { get { return label; } }
        public string Text { get { return label.Text; } set { label.Text = value; } }
        public GoPort LeftPort { get { return left; } }
        public GoPort RightPort { get { return right; } }
        public GoObject Background
        {
            get { return background; }
            set { ReplacePart(background, value); background = value; LayoutChildren(null); }
        }

        public Brush Brush
        {
            get { return (background as GoShape)?.Brush; }
            set { if (background is GoShape) ((GoShape)background).Brush = value; }
        }

        internal override void LayoutChildren(GoObject childchanged)
        {
            if (background == null || label == null || right == null) return;
            RectangleF bb = background.Bounds;
            if (AutoResizes)
            {
                background.Size = new SizeF(label.Width + 8, label.Height + 4);
                label.Position = new PointF(bb.X + 4, bb.Y + 2);
            }
            else
                label.Center = new PointF(bb.X + bb.Width / 2, bb.Y + bb.Height / 2);
            left.Center = background.GetSpotLocation(MiddleLeft);
            right.Center = background.GetSpotLocation(MiddleRight);
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (Shadowed && background != null)
            {
                RectangleF b = background.Bounds;
                b.Offset(4, 4);
                g.FillRectangle(Brushes.Gray, b);
            }
            base.Paint(g, view);
        }
    }

    /// <summary>A column of items in a framed box, with ports at the top and bottom middles.</summary>
    public class GoMultiTextNode : GoNode
    {
        private readonly GoRectangle frame = new GoRectangle { Selectable = false, Brush = Brushes.White };
        private readonly List<GoObject> items = new List<GoObject>();
        private readonly GoPort top, bottom;
        private float spacing = 2;

        public GoMultiTextNode()
        {
            Add(frame);
            Add(top = NewPort());
            Add(bottom = NewPort());
        }

        public GoPort TopPort { get { return top; } }
        public GoPort BottomPort { get { return bottom; } }
        public Brush Brush { get { return frame.Brush; } set { frame.Brush = value; } }
        public Pen BorderPen { get { return frame.Pen; } set { frame.Pen = value; } }
        public Pen LinePen { get; set; }
        public bool Shadowed { get; set; }
        public float Spacing { get { return spacing; } set { spacing = value; LayoutChildren(null); } }

        /// <summary>The first text item.</summary>
        public GoText Label { get { return items.OfType<GoText>().FirstOrDefault(); } }

        /// <summary>
        /// leftport and rightport are only added as parts. LayoutChildren never places them beside
        /// their item, unlike GoDiagram, which puts them at the item's left and right sides.
        /// </summary>
        public void AddItem(GoObject item, GoObject leftport, GoObject rightport)
        {
            items.Add(item);
            Add(item);
            if (leftport != null) Add(leftport);
            if (rightport != null) Add(rightport);
        }

        internal override void LayoutChildren(GoObject childchanged)
        {
            if (bottom == null) return;
            PointF o = frame.Position;
            float w = items.Count == 0 ? 20 : items.Max(i => i.Width) + 2 * spacing;
            float y = o.Y + spacing;
            foreach (GoObject i in items)
            {
                i.Position = new PointF(o.X + (w - i.Width) / 2, y);
                y += i.Height + spacing;
            }
            frame.Size = new SizeF(w, y - o.Y);
            top.Center = frame.GetSpotLocation(MiddleTop);
            bottom.Center = frame.GetSpotLocation(MiddleBottom);
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = frame.Bounds;
            if (Shadowed)
                g.FillRectangle(Brushes.Gray, b.X + 4, b.Y + 4, b.Width, b.Height);
            base.Paint(g, view);
            if (LinePen != null)
                for (int i = 1; i < items.Count; i++)
                {
                    float y = items[i].Top - spacing / 2;
                    g.DrawLine(LinePen, b.X, y, b.Right, y);
                }
        }
    }

    public class GoSubGraphHandle : GoRectangle
    {
        public GoSubGraphHandle()
        {
            Size = new SizeF(10, 10);
            Brush = Brushes.White;
            Style = GoCollapsibleHandleStyle.PlusMinus;
        }

        public GoCollapsibleHandleStyle Style { get; set; }

        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            GoSubGraph sg = Parent as GoSubGraph;
            if (Style == GoCollapsibleHandleStyle.None || sg == null) return false;
            if (sg.IsExpanded) sg.Collapse(); else sg.Expand();
            return true;
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (Style == GoCollapsibleHandleStyle.None) return;
            base.Paint(g, view);
            RectangleF b = Bounds;
            float cy = b.Y + b.Height / 2, cx = b.X + b.Width / 2;
            g.DrawLine(Pens.Black, b.X + 2, cy, b.Right - 2, cy);
            if (!((GoSubGraph)Parent).IsExpanded) g.DrawLine(Pens.Black, cx, b.Y + 2, cx, b.Bottom - 2);
        }
    }

    /// <summary>
    /// A framed group of member objects, with a label and a handle on top; collapsed, the members
    /// are hidden and the collapsed object stands for them.
    /// </summary>
    public class GoSubGraph : GoNode
    {
        private readonly GoText label = new GoText { Selectable = false };
        private readonly GoSubGraphHandle handle = new GoSubGraphHandle { Selectable = false };
        private GoPort port;
        private GoObject collapsedObject;

        public GoSubGraph()
        {
            Opacity = 100;
            BackgroundColor = Color.White;
            BorderPen = Pens.Black;
            Add(label);
            Add(handle);
            port = CreatePort();
            Add(port);
        }

        public GoText Label { get { return label; } }
        public GoSubGraphHandle Handle { get { return handle; } }
        public GoPort Port { get { return port; } }
        internal bool IsExpanded { get; private set; } = true;
        public Color BackgroundColor { get; set; }
        public Pen BorderPen { get; set; }
        /// <summary>Percent of the background colour that covers what lies below.</summary>
        public float Opacity { get; set; }
        public bool PickableBackground { get; set; }
        public SizeF CollapsedTopLeftMargin { get; set; }
        public SizeF CollapsedBottomRightMargin { get; set; }

        public GoObject CollapsedObject
        {
            get { return collapsedObject; }
            set
            {
                ReplacePart(collapsedObject, value);
                collapsedObject = value;
                if (value != null) value.Visible = !IsExpanded;
            }
        }

        protected virtual GoPort CreatePort()
        {
            return new GoPort { Style = GoPortStyle.None };
        }

        private bool IsMember(GoObject o)
        {
            return o != label && o != handle && o != port && o != collapsedObject;
        }

        /// <summary>The frame: the visible members (or the collapsed object) with margins, label on top.</summary>
        public RectangleF ComputeBorder()
        {
            RectangleF r = RectangleF.Empty;
            bool any = false;
            foreach (GoObject o in this)
                if (o.Visible && IsMember(o) || !IsExpanded && o == collapsedObject && o != null)
                {
                    r = any ? RectangleF.Union(r, o.Bounds) : o.Bounds;
                    any = true;
                }
            if (!any) r = new RectangleF(label.Left, label.Bottom, label.Width, 0);
            SizeF tl = IsExpanded ? new SizeF(4, 4) : CollapsedTopLeftMargin;
            SizeF br = IsExpanded ? new SizeF(4, 4) : CollapsedBottomRightMargin;
            float top = System.Math.Max(label.Height, handle.Height) + tl.Height;
            return RectangleF.FromLTRB(r.Left - tl.Width, r.Top - top, r.Right + br.Width, r.Bottom + br.Height);
        }

        internal override void LayoutChildren(GoObject childchanged)
        {
            if (port == null) return;
            RectangleF b = ComputeBorder();
            label.Position = new PointF(b.X + handle.Width + 4, b.Y + 2);
            LayoutHandle();
            LayoutPort();
        }

        public virtual void LayoutHandle()
        {
            RectangleF b = ComputeBorder();
            handle.Position = new PointF(b.X + 2, b.Y + 2);
        }

        public virtual void LayoutPort()
        {
            port.Bounds = ComputeBorder();
        }

        public override RectangleF Bounds
        {
            get { return port == null ? base.Bounds : RectangleF.Union(base.Bounds, ComputeBorder()); }
            set { base.Bounds = value; }
        }

        public virtual void Collapse()
        {
            if (!IsExpanded) return;
            RectangleF b = ComputeBorder();
            IsExpanded = false;
            foreach (GoObject o in this)
                if (IsMember(o)) o.Visible = false;
            if (collapsedObject != null)
            {
                collapsedObject.Position = new PointF(b.X + CollapsedTopLeftMargin.Width, b.Y + label.Height + CollapsedTopLeftMargin.Height);
                collapsedObject.Visible = true;
            }
            LayoutChildren(null);
        }

        public virtual void Expand()
        {
            if (IsExpanded) return;
            IsExpanded = true;
            foreach (GoObject o in this)
                if (IsMember(o)) o.Visible = true;
            if (collapsedObject != null) collapsedObject.Visible = false;
            LayoutChildren(null);
        }

        /// <summary>Makes every object of the collection a member; links stay where they are.</summary>
        public void AddCollection(IEnumerable<GoObject> coll, bool reparentLinks)
        {
            foreach (GoObject o in coll.ToList())
                if (!(o is IGoLink)) Add(o);
        }

        internal override bool ContainsPoint(PointF p)
        {
            return PickableBackground && ComputeBorder().Contains(p) || base.ContainsPoint(p);
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = ComputeBorder();
            using (Brush br = new SolidBrush(Color.FromArgb((int)(255 * System.Math.Max(0, System.Math.Min(100, Opacity)) / 100), BackgroundColor)))
                g.FillRectangle(br, b);
            if (BorderPen != null) g.DrawRectangle(BorderPen, b.X, b.Y, b.Width, b.Height);
            base.Paint(g, view);
        }
    }
}
