/*
 * Hosts a GoOverview that fills the control inside a 2-pixel padding and shows a miniature of the
 * GoView set through Observed. The control also resizes itself by mouse drag on that padding, the
 * only area not covered by the overview. Mouse down records the drag start and raises StartResize,
 * mouse up raises StopResize and then applies the resize, and mouse moves outside a drag pick the
 * resize cursor. Each paint rescales the overview to fit.
 */
using System;
using System.Windows.Forms;
using Northwoods.Go;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Represents a control with an instance of a <see cref="GoOverview"/> that is
    /// used to display a miniature version of an observed view.
    /// </summary>
    public class GraphOverviewControl : UserControl
    {
        /// <summary>
        /// Raised on mouse down with the pointer location in this control's coordinates, before the
        /// drag start is recorded for the resize.
        /// </summary>
        public event EventHandler<PointEventArgs> StartResize;

        public event EventHandler<PointEventArgs> StopResize;

        /// <summary>
        /// Point.Empty means no drag is in progress. Mouse down sets it and a completed resize
        /// clears it.
        /// </summary>
        private Point dragPoint = Point.Empty;

        /// <summary>
        /// Creates a new instance of this control.
        /// </summary>
        public GraphOverviewControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the observed view for the go overview.
        /// </summary>
        public GoView Observed
        {
            get { return this.goOverview.Observed; }
            set { this.goOverview.Observed = value; }
        }

        /// <summary>
        /// Applies the offset between the drag start and newPoint. For example, a start of (50,5)
        /// and a release at (70,-15) give i=20 and j=-20, so the control moves up 20 and grows 20
        /// in both width and height.
        /// </summary>
        private void ControlResize(Point newPoint)
        {
            int i = newPoint.X - this.dragPoint.X;
            int j = newPoint.Y - this.dragPoint.Y;

            if (i == 0 && j == 0)
                return;

            // Moving the top by j while reducing the height by j keeps the bottom edge fixed, so a
            // vertical drag moves only the top edge.
            this.Location = new Point(this.Location.X, this.Location.Y + j);
            this.Size = new Size(this.Size.Width + i, this.Size.Height - j);
            this.dragPoint = Point.Empty;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.dragPoint = e.Location;

            if (this.StartResize != null)
            {
                this.StartResize(this, new PointEventArgs(e.Location));
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.StopResize != null)
            { 
                this.StopResize(this, new PointEventArgs(e.Location));
            }

            this.ControlResize(e.Location);

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only when no drag is active: within 10 pixels of the top-right corner the cursor is
            // diagonal, left of the right 10-pixel strip it is vertical, and lower in that strip
            // it is horizontal.
            if (this.dragPoint == Point.Empty)
                if (e.Location.X > this.Width - 10 && e.Location.Y < 10)
                {
                    if (this.Cursor != Cursors.SizeNESW)
                        this.Cursor = Cursors.SizeNESW;
                }
                else if (e.Location.X <= this.Width - 10)
                {
                    if (this.Cursor != Cursors.SizeNS)
                        this.Cursor = Cursors.SizeNS;
                }
                else
                    if (e.Location.Y >= 10)
                    {
                        if (this.Cursor != Cursors.SizeWE)
                            this.Cursor = Cursors.SizeWE;
                    }
                    else if (this.Cursor != Cursors.Default)
                        this.Cursor = Cursors.Default;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Refits the miniature to the current size on every paint, which includes repaints after a
        /// resize.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.goOverview.RescaleToFit();

            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private GoOverview goOverview;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.goOverview = new Northwoods.Go.GoOverview();
            this.SuspendLayout();
            // 
            // goOverview
            // 
            this.goOverview.AllowCopy = false;
            this.goOverview.AllowDelete = false;
            this.goOverview.AllowDragOut = false;
            this.goOverview.AllowDrop = false;
            this.goOverview.AllowEdit = false;
            this.goOverview.AllowInsert = false;
            this.goOverview.AllowLink = false;
            this.goOverview.ArrowMoveLarge = 10F;
            this.goOverview.ArrowMoveSmall = 1F;
            this.goOverview.BackColor = System.Drawing.Color.White;
            this.goOverview.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.goOverview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.goOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goOverview.DocScale = 0.125F;
            this.goOverview.DragsRealtime = true;
            this.goOverview.Location = new System.Drawing.Point(2, 2);
            this.goOverview.Name = "goOverview";
            this.goOverview.ShowHorizontalScrollBar = Northwoods.Go.GoViewScrollBarVisibility.Hide;
            this.goOverview.ShowsNegativeCoordinates = false;
            this.goOverview.ShowVerticalScrollBar = Northwoods.Go.GoViewScrollBarVisibility.Hide;
            this.goOverview.Size = new System.Drawing.Size(399, 269);
            this.goOverview.TabIndex = 0;
            this.goOverview.Text = "goOverview1";
            // 
            // GraphOverviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.goOverview);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoubleBuffered = true;
            this.Name = "GraphOverviewControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(403, 273);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
