// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// The interfaces, enums, event arguments and delegates shared by the documents, views and layouts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
    }

    public interface IGoNode
    {
        GoObject GoObject { get; }
        IEnumerable<IGoPort> Ports { get; }
        IEnumerable<IGoLink> Links { get; }
        IEnumerable<IGoNode> Sources { get; }
        IEnumerable<IGoNode> Destinations { get; }
        IEnumerable<IGoNode> Nodes { get; }
    }

    public interface IGoPort
    {
        GoObject GoObject { get; }
        IGoNode Node { get; }
        IEnumerable<IGoLink> Links { get; }
    }

    public interface IGoLink
    {
        GoObject GoObject { get; }
        IGoPort FromPort { get; set; }
        IGoPort ToPort { get; set; }
        IGoNode FromNode { get; }
        IGoNode ToNode { get; }
    }

    public interface IGoLabeledPart
    {
        string Text { get; }
    }

    public interface IGoLabeledNode : IGoNode, IGoLabeledPart
    {
        GoText Label { get; }
    }

    public enum GoPortStyle { None, Rectangle }
    public enum GoLinkAdjustingStyle { Calculate, None }
    public enum GoStrokeStyle { Line, Bezier }
    public enum GoCollapsibleHandleStyle { None, PlusMinus }
    public enum GoViewScrollBarVisibility { Show, Hide }

    /// <summary>A mouse action in a view, in view and document coordinates.</summary>
    public class GoInputEventArgs : EventArgs
    {
        public GoInputEventArgs()
        {
            Keys m = System.Windows.Forms.Control.ModifierKeys;
            Shift = (m & Keys.Shift) != 0;
            this.Control = (m & Keys.Control) != 0;
            Alt = (m & Keys.Alt) != 0;
        }

        public GoInputEventArgs(GoInputEventArgs e)
        {
            Shift = e.Shift; Control = e.Control; Alt = e.Alt;
            Buttons = e.Buttons; ViewPoint = e.ViewPoint; DocPoint = e.DocPoint;
        }

        public bool Shift { get; set; }
        public bool Control { get; set; }
        internal bool Alt { get; set; }
        internal MouseButtons Buttons { get; set; }
        public Point ViewPoint { get; set; }
        internal PointF DocPoint { get; set; }
    }

    public class GoObjectEventArgs : GoInputEventArgs
    {
        public GoObjectEventArgs(GoObject obj, GoInputEventArgs e) : base(e)
        {
            GoObject = obj;
        }

        public GoObject GoObject { get; private set; }
    }

    public class PointEventArgs : EventArgs
    {
        public PointEventArgs(Point p)
        {
            Point = p;
        }

        public Point Point { get; private set; }
    }

    public delegate void GoInputEventHandler(object sender, GoInputEventArgs e);
    public delegate void GoObjectEventHandler(object sender, GoObjectEventArgs e);
}
