/*
 * Draws a vertical legend for a colour gradient and lets the user pick one of its bands.
 * LoadLegend stores the colours, the value range and the band count, then invalidates the panel.
 * PaintLegend derives each band's colour, value and position from that state, both on screen and
 * when GetLegendBitmap renders into an image. OnLegendClick maps a click back to a band index
 * using the same geometry, and SelectedValue turns that index into its value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// The legend of a graph coloured along a gradient of a numeric KPI: grads bands from the
    /// first colour (at min) through the middle one to the last (at max), each with its value.
    /// Clicking a band makes its value the selected one.
    /// </summary>
    public class GradientLegendDialog : GETWindow, ILegendDialog
    {
        private readonly Panel panelLegend;
        private ColorGradient gradient;
        private float min;
        private float max;
        private int grads;
        /// <summary>
        /// Index of the clicked band, or -1 when none is selected; LoadLegend resets it to -1.
        /// </summary>
        private int selectedBand = -1;

        public GradientLegendDialog()
        {
            Text = _T("m_Legend");
            panelLegend = new Panel();
            panelLegend.Dock = DockStyle.Fill;
            panelLegend.BackColor = Color.White;
            panelLegend.Paint += (s, e) => PaintLegend(e.Graphics, panelLegend.ClientSize);
            // Band height depends on the panel height, so a resize must repaint every band.
            panelLegend.Resize += (s, e) => panelLegend.Invalidate();
            panelLegend.MouseClick += OnLegendClick;
            Controls.Add(panelLegend);
            Translate();
        }

        public void LoadLegend(BOPropertyDef kpi, Color first, Color middle, Color last, float min, float max, int grads)
        {
            Text = string.Format("{0}: {1}", _T("m_Legend"), _T("m_property_" + kpi.Name));
            gradient = new ColorGradient(first, middle, last);
            this.min = min;
            this.max = max;
            // At least two bands, so the divisions by grads - 1 in BandValue and PaintLegend never
            // divide by zero.
            this.grads = Math.Max(2, grads);
            selectedBand = -1;
            panelLegend.Invalidate();
        }

        /// <summary>
        /// The value of band i: min for the first, max for the last.
        /// </summary>
        private float BandValue(int i)
        {
            // Values are evenly spaced: min 0, max 100 and grads 5 give 0, 25, 50, 75 and 100 for
            // bands 0 to 4.
            return min + (max - min) * i / (grads - 1);
        }

        private int BandHeight(Size size)
        {
            // Splits the height evenly, clamped to 12..24 pixels: a 300-pixel panel with 5 bands
            // gives 60, clamped to 24; 100 pixels with 10 bands gives 10, raised to 12.
            return Math.Max(12, Math.Min(24, size.Height / Math.Max(1, grads)));
        }

        private void PaintLegend(Graphics g, Size size)
        {
            // Nothing is drawn before LoadLegend has run.
            if (gradient == null)
                return;
            int h = BandHeight(size);
            for (int i = 0; i < grads; i++)
            {
                Rectangle band = new Rectangle(4, 4 + i * h, 24, h);
                // Band i takes the gradient at i / (grads - 1), so the first band uses position 0
                // and the last uses 1.
                using (Brush b = new SolidBrush(gradient.GetColor((double)i / (grads - 1))))
                    g.FillRectangle(b, band);
                if (i == selectedBand)
                    g.DrawRectangle(Pens.Black, band);
                // The value text sits right of the 24-pixel swatch, centred vertically in its
                // band.
                TextRenderer.DrawText(g, BandValue(i).ToString("0.##"), Font, new Point(32, band.Top + (h - Font.Height) / 2), Color.Black);
            }
        }

        private void OnLegendClick(object sender, MouseEventArgs e)
        {
            if (gradient == null)
                return;
            int i = (e.Y - 4) / BandHeight(panelLegend.ClientSize);
            // Clicks below the last band leave the selection unchanged.
            if (i >= 0 && i < grads)
            {
                selectedBand = i;
                panelLegend.Invalidate();
            }
        }

        #region ILegendDialog Members
        public Bitmap GetLegendBitmap()
        {
            // The width is at least 120 pixels, and the height fits every band plus 4-pixel
            // margins, with the band height taken from the on-screen panel; before LoadLegend the
            // image stays blank white.
            Size size = new Size(Math.Max(120, panelLegend.Width), 8 + grads * BandHeight(panelLegend.ClientSize));
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                PaintLegend(g, size);
            }
            return bmp;
        }

        public LegendDialogMode Mode
        {
            get { return LegendDialogMode.Gradient; }
        }

        public object SelectedValue
        {
            // A boxed float holding the band's value, or null when nothing is selected.
            get { return selectedBand < 0 ? null : (object)BandValue(selectedBand); }
        }
        #endregion
    }
}
