// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// GoObject is the base of everything drawn in a GoDocument: bounds, visibility, flags and the
// hooks (Paint, selection, click, enter/leave) that the client's node and link classes override.
using System.Drawing;

namespace Northwoods.Go
{
    public class GoObject
    {
        // Spots: a point of an object's bounds, as fractions of its width and height.
        public const int NoSpot = 0;
        public const int Middle = 1;
        public const int MiddleCenter = 1;
        public const int TopLeft = 2;
        public const int MiddleTop = 3;
        public const int TopCenter = 3;
        public const int MiddleLeft = 4;
        public const int MiddleRight = 5;
        public const int MiddleBottom = 6;

        private RectangleF bounds;
        private bool visible = true;
        private GoGroup parent;
        internal GoLayer layer;

        public GoObject()
        {
            Selectable = Movable = Copyable = Deletable = Resizable = Reshapable = Editable = true;
        }

        public bool Selectable { get; set; }
        public bool Movable { get; set; }
        public bool Copyable { get; set; }
        public bool Deletable { get; set; }
        public bool Resizable { get; set; }
        public bool Reshapable { get; set; }
        public bool Editable { get; set; }
        public bool AutoRescales { get; set; }
        /// <summary>A part that drags its whole node when the mouse takes it.</summary>
        public bool DragsNode { get; set; }
        public int UserFlags { get; set; }
        public object UserObject { get; set; }
        /// <summary>Shown by the view when the mouse rests on the object.</summary>
        public string ToolTipText { get; set; }

        public virtual bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; Changed(); } }
        }

        /// <summary>Visible, and every group holding it is visible too.</summary>
        public bool CanView()
        {
            for (GoObject o = this; o != null; o = o.Parent)
                if (!o.Visible) return false;
            return true;
        }

        public GoGroup Parent { get { return parent; } internal set { parent = value; } }

        public GoObject TopLevelObject
        {
            get { GoObject o = this; while (o.Parent != null) o = o.Parent; return o; }
        }

        /// <summary>The nearest node holding this object (the object itself when it is a node).</summary>
        public IGoNode ParentNode
        {
            get
            {
                for (GoObject o = this; o != null; o = o.Parent)
                    if (o is IGoNode) return (IGoNode)o;
                return null;
            }
        }

        internal GoLayer Layer { get { return TopLevelObject.layer; } }

        public GoDocument Document { get { GoLayer l = Layer; return l == null ? null : l.Document; } }

        #region geometry
        public virtual RectangleF Bounds
        {
            get { return bounds; }
            set
            {
                RectangleF old = bounds;
                if (old == value) return;
                bounds = value;
                OnBoundsChanged(old);
                Changed();
            }
        }

        /// <summary>Called after the bounds change; groups move their parts along.</summary>
        protected virtual void OnBoundsChanged(RectangleF old)
        {
        }

        public PointF Position
        {
            get { return Bounds.Location; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(value, b.Size); }
        }

        public PointF Location { get { return Position; } set { Position = value; } }

        public PointF Center
        {
            get { RectangleF b = Bounds; return new PointF(b.X + b.Width / 2, b.Y + b.Height / 2); }
            set { RectangleF b = Bounds; Position = new PointF(value.X - b.Width / 2, value.Y - b.Height / 2); }
        }

        public SizeF Size
        {
            get { return Bounds.Size; }
            set { Bounds = new RectangleF(Bounds.Location, value); }
        }

        public float Width { get { return Bounds.Width; } set { Size = new SizeF(value, Bounds.Height); } }
        public float Height { get { return Bounds.Height; } set { Size = new SizeF(Bounds.Width, value); } }
        public float Left { get { return Bounds.X; } set { Position = new PointF(value, Bounds.Y); } }
        public float Top { get { return Bounds.Y; } set { Position = new PointF(Bounds.X, value); } }
        public float Bottom { get { return Bounds.Bottom; } }

        /// <summary>The point of the bounds named by a spot.</summary>
        internal PointF GetSpotLocation(int spot)
        {
            RectangleF b = Bounds;
            switch (spot)
            {
                case TopLeft: return b.Location;
                case MiddleTop: return new PointF(b.X + b.Width / 2, b.Y);
                case MiddleLeft: return new PointF(b.X, b.Y + b.Height / 2);
                case MiddleRight: return new PointF(b.Right, b.Y + b.Height / 2);
                case MiddleBottom: return new PointF(b.X + b.Width / 2, b.Bottom);
                default: return Center;
            }
        }

        /// <summary>Whether a document point falls on the object.</summary>
        internal virtual bool ContainsPoint(PointF p)
        {
            RectangleF b = Bounds;
            b.Inflate(1, 1);
            return b.Contains(p);
        }
        #endregion

        /// <summary>Asks every view of the document to redraw.</summary>
        public void InvalidateViews()
        {
            GoDocument d = Document;
            if (d != null) d.RaiseChanged();
        }

        protected void Changed()
        {
            if (parent != null) parent.OnChildChanged(this);
            InvalidateViews();
        }

        public virtual void Paint(Graphics g, GoView view)
        {
        }

        public virtual void OnGotSelection(GoSelection sel)
        {
            InvalidateViews();
        }

        public virtual void OnLostSelection(GoSelection sel)
        {
            InvalidateViews();
        }

        /// <summary>Returns true when the click was handled.</summary>
        public virtual bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            return false;
        }

        /// <summary>The mouse went from one top-level object to another (either may be null).</summary>
        public virtual bool OnEnterLeave(GoObject from, GoObject to, GoView view)
        {
            return false;
        }
    }
}
