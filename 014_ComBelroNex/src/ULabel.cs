/*
 * Draws a label whose height starts at 16, with a line in ForeColor along its bottom pixel row,
 * and keeps AutoSize off so the set height stays.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Com.BelroNex {
    public sealed class ULabel : Label {
        public ULabel() {
            this.AutoSize = false;
            this.Height = 16;
        }
        public ULabel(IContainer container)
            : this() {
            container.Add(this);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int y, x;
            {
                Rectangle rect = this.ClientRectangle;
                y = rect.Height - 1;
                x = this.ClientRectangle.Width - 1;
            }
            // For a label 100 by 16, the line runs from (0, 15) to (99, 15).
            g.DrawLine(new Pen(this.ForeColor), new Point(0, y), new Point(x, y));
        }

        [Browsable(false)]
        public override bool AutoSize {
            get {
                return base.AutoSize;
            }
            set {
                // Any assigned value is ignored: AutoSize stays false, and the property is hidden
                // from the designer's property browser.
                base.AutoSize = false;
            }
        }
    }
}
