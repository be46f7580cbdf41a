using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Com.BelroNex
{
    /// <summary>
    /// Represents a graphical control that shows a gradient colored bar with a series of graduations
    /// in the left part that indicate the values the control is showing / representing.
    /// </summary>
    public sealed class GradientLegendControl : Control
    {
        float lowvalue = 0, topvalue = 100;
        Color from = Color.Red, mid = Color.Yellow, to = Color.Green;
        /// <summary>
        /// The font is created per control instance and is never disposed by this class.
        /// </summary>
        Font valuesFont = new Font(FontFamily.GenericMonospace, 9, FontStyle.Regular);
        int ngrads = 10, barwidth = 8;
        string valmask = "#0.00";

        /// <summary>
        /// Event raised when color settings (either <see cref="StartColor"/>,
        /// <see cref="MiddleColor"/> or <see cref="EndColor"/> have been modified.
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// Event raised when the limit property (<see cref="UpperValue"/> or
        /// <see cref="LowerValue"/> have been modified.
        /// </summary>
        public event EventHandler LimitChanged;
        /// <summary>
        /// Starts empty even though the designer default is "No value", so the designer writes a
        /// value unless it is changed.
        /// </summary>
        string noval = string.Empty;

        /// <summary>
        /// Creates a new instance of this control.
        /// </summary>
        public GradientLegendControl()
        {
            // The control subscribes to its own events so any color or limit change repaints it;
            // this also keeps the events non-null for the color setters that call them without a
            // check.
            ColorChanged += new EventHandler(OnColorChanged);
            LimitChanged += new EventHandler(OnLimitChanged);
        }

        /// <summary>
        /// Creates a new instance of this class passing common parameters
        /// </summary>
        /// <param name="from">Initial color</param>
        /// <param name="mid">Middle color</param>
        /// <param name="to">Final color</param>
        /// <param name="low">Lower value</param>
        /// <param name="top">Upper value</param>
        /// <param name="ngrads">Number of graduations in the scale</param>
        public GradientLegendControl(Color from, Color mid, Color to, float low, float top, int ngrads)
            : this()
        {
            this.from = from;
            this.mid = mid;
            this.to = to;
            this.lowvalue = low;
            this.topvalue = top;
            // The constructor writes the fields directly, so no events are raised during
            // construction.
            this.ngrads = ngrads;
        }

        /// <summary>
        /// Gets or sets the mask used to display the number on the graduations
        /// </summary>
        [Description("Gets or sets the mask used to display the number on the graduations"), DefaultValue("#0.00")]
        public string ValueMask
        {
            get { return valmask; }
            set { valmask = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the font used for values on the gradient bar
        /// </summary>
        [Description("Gets or sets the font used for values on the gradient bar")]
        public System.Drawing.Font ValuesFont
        {
            get { return valuesFont; }
            set { valuesFont = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the gradient bar width
        /// </summary>
        [Description("Gets or sets the gradient bar width"), DefaultValue(8)]
        public int BarWidth
        {
            get { return barwidth; }
            set { barwidth = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the gradient's start color
        /// </summary>
        [Description("Gets or sets the gradient's start color"), DefaultValue(typeof(Color), "Red")]
        public Color StartColor
        {
            get { return from; }
            set { from = value; ColorChanged(this, new EventArgs()); }
        }

        /// <summary>
        /// Gets or sets the gradient's middle color
        /// </summary>
        [Description("Gets or sets the gradient's middle color"), DefaultValue(typeof(Color), "Yellow")]
        public Color MiddleColor
        {
            get { return mid; }
            set { mid = value; ColorChanged(this, new EventArgs()); }
        }

        /// <summary>
        /// Gets or sets the gradient's end color
        /// </summary>
        [Description("Gets or sets the gradient's end color"), DefaultValue(typeof(Color), "Green")]
        public Color EndColor
        {
            get { return to; }
            set { to = value; ColorChanged(this, new EventArgs()); }
        }

        /// <summary>
        /// Gets or sets the gradient's lower value
        /// </summary>
        [Description("Gets or sets the gradient's lower value"), DefaultValue(0f)]
        public float LowerValue
        {
            get { return lowvalue; }
            set
            {
                lowvalue = value;
                if (LimitChanged != null)
                {
                    LimitChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the gradient's upper value
        /// </summary>
        [Description("Gets or sets the gradient's upper value"), DefaultValue(100f)]
        public float UpperValue
        {
            get { return topvalue; }
            set
            {
                topvalue = value;
                if (LimitChanged != null)
                {
                    LimitChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of graduations to display in the scale
        /// </summary>
        [Description("Gets or sets the number of graduations to display in the scale"), DefaultValue(10)]
        public int Graduations
        {
            get { return ngrads; }
            set { ngrads = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the label used for the gradient when no value has to be displayed
        /// </summary>
        [Description("Gets or sets the label used for the gradient when no value has to be displayed"),
            DefaultValue("No value")]
        public string NoValueLabel
        {
            get { return noval; }
            set { noval = value; Invalidate(); }
        }

        /// <summary>
        /// OnLimitChanged event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        public void OnLimitChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// OnColorChanged event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        public void OnColorChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// OnResize base event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        /// <summary>
        /// OnPaint base event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = e.ClipRectangle;
            // An empty invalidated area means there is nothing to draw.
            if (r.Width == 0 || e.ClipRectangle.Height == 0)
            {
                return;
            }

            PaintGradientBar(e, barwidth, this.Padding);
        }

        private void PaintGradientBar(PaintEventArgs e, int width, Padding padding)
        {
            Rectangle rect = this.ClientRectangle;
            PaintGradientBar(e.Graphics, rect, width, padding);
        }

        /// <summary>
        /// Paints the gradient bar with the specified data in the supplied <see cref="T:System.Drawing.Graphics"/> object
        /// </summary>
        /// <param name="g">A <see cref="T:System.Drawing.Graphics"/> object to paint the bar</param>
        /// <param name="rect">The bounding rectangle of the control</param>
        /// <param name="width">The width of the bar</param>
        /// <param name="padding">Padding applied to the control bar</param>
        public void PaintGradientBar(Graphics g, Rectangle rect, int width, Padding padding)
        {
            // The step between graduation labels; 0 to 100 with 10 graduations gives 10 per step.
            // The fallback of 2 only prevents division by zero, since zero graduations draw the
            // no-value bar.
            float val = (topvalue - lowvalue) / (ngrads == 0 ? 2 : ngrads);
            float curtop = rect.Y + padding.Top;
            // Tick marks start one pixel right of the bar.
            float x = rect.X + padding.Left + width + 1;
            Font fnt = Font;
            // Height of a row of digits in the control Font, used to center each label on its
            // tick; the labels use ValuesFont, so they are only centered exactly when both fonts
            // match.
            float hei = g.MeasureString("1234567890", fnt).Height;

            // Zero or negative graduations switch to the grey no-value display.
            if (this.ngrads > 0)
            {
                // The three colors are spread at the top, the middle and the bottom of the bar, as
                // with GradientPanel but vertical.
                ColorBlend blend = new ColorBlend(3);
                blend.Positions[0] = 0;
                blend.Colors[0] = from;
                blend.Positions[1] = 0.5f;
                blend.Colors[1] = mid;
                blend.Positions[2] = 1;
                blend.Colors[2] = to;

                Rectangle inormal = new Rectangle(rect.X + padding.Left, rect.Y + padding.Top, width, rect.Height - padding.Vertical);

                // The start and end colors passed here are replaced by InterpolationColors on the
                // next line.
                LinearGradientBrush normal = new LinearGradientBrush(inormal, from, to, LinearGradientMode.Vertical);
                normal.InterpolationColors = blend;

                // Paint the main gradient
                g.FillRectangle(normal, inormal);
                g.DrawRectangle(new Pen(Color.Black), inormal);

                Pen sep = new Pen(ForeColor);
                Brush foreb = new SolidBrush(ForeColor);

                // Paint the scale values
                for (int i = 0; i <= ngrads; i++)
                {
                    g.DrawLine(sep, x, curtop, x + 5, curtop);
                    if (valmask == null)
                    {
                        g.DrawString(string.Format("{0}", lowvalue + (i * val)), ValuesFont, foreb, x + 10, curtop - hei / 2);
                    }
                    else
                    {
                        // The mask becomes a custom numeric format; an invalid format string
                        // throws here during painting.
                        g.DrawString(string.Format("{0:" + valmask + "}", lowvalue + (i * val)), ValuesFont, foreb, x + 10, curtop - hei / 2);
                    }
                    // Spacing comes from the bar height, e.g. a 200 pixel bar with 10 graduations
                    // puts a tick every 20 pixels.
                    curtop += (float)inormal.Height / ngrads;
                }

                return;
            }

            // Paint a gray bar with the 'No Value' label
            Rectangle gr = new Rectangle(rect.X + padding.Left, rect.Y + padding.Top, width, rect.Height - padding.Vertical);
            g.FillRectangle(Brushes.Silver, gr);
            g.DrawRectangle(new Pen(Color.Gray), gr);

            // The label is centered vertically on the whole rectangle and offset by the top
            // padding.
            g.DrawString(NoValueLabel, Font, SystemBrushes.GrayText, x + 10, curtop + rect.Height / 2 - hei / 2);
        }
    }
}
