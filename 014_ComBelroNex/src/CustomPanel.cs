using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Text;

namespace Com.BelroNex
{
    /// <summary>
    /// Represents a panel with a custom border color
    /// </summary>
    public class CustomPanel : Panel
    {
        private Color border = SystemColors.ControlDark;
        private string title = "Title";

        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomPanel()
        {
            // Double buffering avoids flicker because the border and caption are redrawn on every
            // paint.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Gets or sets the custom border color
        /// </summary>
        [Description("Custom border color"), Category("Appearance"), DefaultValue(typeof(Color), "ControlDark")]
        public Color CustomBorderColor
        {
            get { return border; }
            set { border = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the internal title
        /// </summary>
        [Description("Internal title"), Category("Appearance"), DefaultValue("Title")]
        public string Title
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        /// <summary>
        /// Base OnPaint overriden method
        /// </summary>
        /// <param name="e">Base Event Arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // When disabled, the frame and caption use ControlDark whatever CustomBorderColor is
            // set to.
            SolidBrush brush = new SolidBrush(Enabled ? CustomBorderColor : SystemColors.ControlDark);
            Pen pen = new Pen(brush);

            // No title is defined - draw a common border
            if (string.IsNullOrEmpty(Title))
            {
                // Width and height are reduced by one because DrawRectangle draws the right and
                // bottom edges one pixel outside the given size.
                Rectangle r = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                // This branch uses CustomBorderColor directly, so an untitled panel keeps its
                // custom color even while disabled.
                e.Graphics.DrawRectangle(new Pen(CustomBorderColor), r);
                return;
            }

            // Title is not empty
            // Measure its size
            SizeF s = e.Graphics.MeasureString(title, Font, ClientRectangle.Width - 17);

            // Then draw a rectangle under it, leaving some space to the
            // top of the control to fit the title. The rectangle is
            // drawn into several, cut-out parts to leave some space
            // for the title ("\"|/")
            Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y + (int)(s.Height / 2), ClientRectangle.Width - 1,
                ClientRectangle.Height - (1 + (int)(s.Height / 2)));
            // The frame starts half a caption height down so the caption line runs through its top
            // edge.
            e.Graphics.DrawRectangle(pen, rect);

            // Cut-out part where the title is drawn, draw a small rectangle
            // that contains the title only
            rect = new Rectangle(ClientRectangle.X + 6, ClientRectangle.Y, (int)s.Width +
                8, (int)s.Height);

            // This brush has to be the color of the container control
            // of the panel.
            e.Graphics.FillRectangle(new SolidBrush(BackColor), rect);

            // The caption starts 8 pixels in, inside the strip cleared above.
            PointF p = new PointF(ClientRectangle.X + 8, ClientRectangle.Y);
            e.Graphics.DrawString(Title, Font, brush, p);
        }

        /// <summary>
        /// OnEnabledChanged base overriden method
        /// </summary>
        /// <param name="e">Base Event Arguments</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }
    }
}
