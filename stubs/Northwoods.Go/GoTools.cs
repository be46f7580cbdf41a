// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// Mouse tools: a view hands the mouse to its Tool while one is set.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public interface IGoTool
    {
        GoView View { get; }
        void DoClick(GoInputEventArgs evt);
        void DoMouseMove();
        void DoMouseUp();
    }

    public abstract class GoTool : IGoTool
    {
        protected GoTool(GoView view)
        {
            View = view;
        }

        public GoView View { get; private set; }
        public virtual void DoClick(GoInputEventArgs evt) { }
        public virtual void DoMouseMove() { }
        public virtual void DoMouseUp() { }
    }

    /// <summary>Scrolls the view with the mouse from DoClick until the button is released.</summary>
    public class GoToolPanning : GoTool
    {
        private Point start;
        private PointF startPosition;
        private bool active;

        public GoToolPanning(GoView view) : base(view)
        {
        }

        public override void DoClick(GoInputEventArgs evt)
        {
            start = Control.MousePosition;
            startPosition = View.DocPosition;
            active = true;
            View.Cursor = Cursors.SizeAll;
        }

        public override void DoMouseMove()
        {
            if (!active) return;
            Point p = Control.MousePosition;
            View.DocPosition = new PointF(startPosition.X - (p.X - start.X) / View.DocScale, startPosition.Y - (p.Y - start.Y) / View.DocScale);
        }

        public override void DoMouseUp()
        {
            active = false;
            View.Cursor = Cursors.Default;
            if (View.Tool == this) View.Tool = null;
        }
    }

    public class GoToolDragging : GoTool
    {
        public GoToolDragging(GoView view) : base(view)
        {
        }

        /// <summary>
        /// What moves when the given objects move: their top-level objects, plus the links whose
        /// both ends are among them.
        /// </summary>
        public GoSelection ComputeEffectiveSelection(IEnumerable<GoObject> coll, bool move)
        {
            GoSelection sel = new GoSelection(null);
            foreach (GoObject o in coll) sel.Add(o.TopLevelObject);
            List<GoObject> nodes = sel.ToList();
            foreach (IGoNode n in nodes.OfType<IGoNode>())
                foreach (IGoLink l in n.Links)
                    if (l.FromNode != null && l.ToNode != null && nodes.Contains(l.FromNode.GoObject.TopLevelObject) && nodes.Contains(l.ToNode.GoObject.TopLevelObject))
                        sel.Add(l.GoObject);
            return sel;
        }
    }
}
