using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Com.BelroNex
{
    /// <summary>
    /// Represents a panel with Gradients
    /// </summary>
    public class GradientPanel : Panel
    {
        Color from = Color.Red, mid = Color.Yellow, to = Color.Green;
        /// <summary>
        /// A private delegate field rather than an event; the constructor handler keeps it
        /// non-null, so the setters can call it without checking.
        /// </summary>
        EventHandler ColorChanged;

        /// <summary>
        /// Gets or sets the gradient's start color
        /// </summary>
        public Color StartColor
        {
            get { return from; }
            set { from = value; ColorChanged(this, new EventArgs()); }
        }
        /// <summary>
        /// Gets or sets the gradient's middle color
        /// </summary>
        public Color MiddleColor
        {
            get { return mid; }
            set { mid = value; ColorChanged(this, new EventArgs()); }
        }
        /// <summary>
        /// Gets or sets the gradient's end color
        /// </summary>
        public Color EndColor
        {
            get { return to; }
            set { to = value; ColorChanged(this, new EventArgs()); }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GradientPanel()
        {
            ColorChanged += new EventHandler(GradientPanel_ColorChanged);
            this.ResizeRedraw = true;
        }

        private void GradientPanel_ColorChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// OnPaint base event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing to paint when the invalidated area is empty.
            if (e.ClipRectangle.Width == 0 || e.ClipRectangle.Height == 0)
            {
                return;
            }

            ColorBlend b = new ColorBlend(3);
            b.Positions[0] = 0;
            b.Colors[0] = from;
            b.Positions[1] = .5f;
            b.Colors[1] = mid;
            b.Positions[2] = 1;
            b.Colors[2] = to;

            // The brush is built on the client area, not the clip rectangle, so a partial repaint
            // continues the same three-color gradient across the whole panel. Angle 0
            // runs it left to right.
            LinearGradientBrush bg = new LinearGradientBrush(this.ClientRectangle, from, to, 0f);
            // InterpolationColors overrides the two colors given to the constructor, putting mid
            // exactly halfway.
            bg.InterpolationColors = b;
            // One pixel is trimmed so the right and bottom edges of the black border fall inside
            // the area.
            Rectangle r = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1,
                this.ClientRectangle.Height - 1);
            e.Graphics.FillRectangle(bg, r);
            e.Graphics.DrawRectangle(new Pen(Color.Black), r);
        }
    }
}
