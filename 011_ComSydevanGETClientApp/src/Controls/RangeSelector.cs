/*
 * Draws a horizontal two-thumb range picker and lets the user drag a low and a high value within a
 * minimum to maximum span. A mouse press picks the nearer thumb through LocateNearestSlider and
 * stores it in activeSlider with mouseDown set. Each move then turns the pixel X into a value with
 * RecomputeValue and clamps it against the other thumb and the bounds. Release raises
 * LowValueChanged or HighValueChanged and clears that shared drag state. Painting reads the same
 * state and maps values back to pixels with GetPosition, drawing the background, the selection
 * bar, ticks, text and finally the thumbs on top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Com.BelroNex.Helpers;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// User control holding the range state and doing its own painting and mouse handling; every
    /// appearance setter calls Invalidate so changes show on the next paint.
    /// </summary>
    public class RangeSelector : UserControl
    {
        enum Direction : byte { Up, Down };

        /// <summary>
        /// Identifies which thumb a press or drag belongs to; None means no drag is in progress.
        /// </summary>
        public enum Slider { None, Low, High };
        /// <summary>
        /// Tells on which side of the chosen thumb a press landed: Left is at or left of the thumb,
        /// Right is to its right.
        /// </summary>
        public enum SliderClick { None, Left, Right };
        /// <summary>
        /// Pairs the thumb chosen by LocateNearestSlider with the side of it that was hit; the
        /// double-click handler needs both to decide whether to extend the range.
        /// </summary>
        public struct SliderInfo
        {
            private Slider position;
            private SliderClick click;

            public static SliderInfo None { get { return _none; } }

            public SliderInfo(Slider position, SliderClick click)
            {
                this.position = position;
                this.click = click;
            }

            public Slider Slider { get { return position; } }
            public SliderClick Click { get { return click; } }

            private static SliderInfo _none = new SliderInfo(Slider.None, SliderClick.None);
        }

        // Low thumb value changed event
        public event EventHandler<RangeEventArgs> LowValueChanged;

        // High thumb value changed event
        public event EventHandler<RangeEventArgs> HighValueChanged;

        // DoubleClick events
        public event EventHandler<MouseEventArgs> LowThumbDoubleClicked;
        public event EventHandler<MouseEventArgs> HighThumbDoubleClicked;

        private IContainer components = null;

        /// <summary>
        /// Bounds default to 0 and 100; SetMinValue and SetMaxValue keep min below max, but the
        /// four-argument constructor assigns them without checks.
        /// </summary>
        decimal min;
        decimal max = 100;

        /// <summary>
        /// Stored at full precision while dragging; only the LowValue and HighValue getters round
        /// to nbDecimals.
        /// </summary>
        decimal loVal = 20;
        decimal hiVal = 80;

        decimal tickStep = 10; // tick every 10 points by default
        bool showTicks = false;

        /// <summary>
        /// True between a press and its release while enabled; OnMouseMove only drags while it is
        /// set, and the thumb painters use it to draw the pressed state.
        /// </summary>
        bool mouseDown;

        Color barColor = Color.Wheat; // bar color

        BlendMode barBlend = BlendMode.BlendGlass;
        BlendMode globalBlend = BlendMode.BlendGlass;

        /// <summary>
        /// The thumb chosen at mouse down, read by move, up and paint, and reset to None on
        /// release.
        /// </summary>
        SliderInfo activeSlider = SliderInfo.None;

        int thumbWidth = 14;
        int nbDecimals = 2;
        bool showThumbs = true;

        int contrast = 20;

        private VerticalAlignment textalign = VerticalAlignment.Center;
        private VerticalAlignment ticksalign = VerticalAlignment.Center;

        ToolTip tt;
        /// <summary>
        /// When set, double-clicking outside the selection pushes the nearer end of the range out
        /// to its bound.
        /// </summary>
        bool ddcRangeChange;

        /// <summary>
        /// Fallback thumb bitmaps, indexed by GetThumbImage: 0 and 1 point down, 2 and 3 point up,
        /// with the odd index being the highlighted variant.
        /// </summary>
        Image[] images = new Image[4] {GeneralResources.thumb_down_normal,
                                       GeneralResources.thumb_down_highlight,
                                       GeneralResources.thumb_up_normal,
                                       GeneralResources.thumb_up_highlight};

        /// <summary>
        /// Maps a direction and a pressed flag to one of the four bitmaps, for example Up and
        /// highlighted gives index 3.
        /// </summary>
        private Image GetThumbImage(Direction dir, bool highlight)
        {
            switch (dir)
            {
                case Direction.Up:
                    return highlight ? images[3] : images[2];
                case Direction.Down:
                    return highlight ? images[1] : images[0];
                default:
                    return null;
            }
        }

        /// <summary>
        /// Double buffering and full user painting are switched on only when visual styles are in
        /// use. The control subscribes to its own value events, so the tooltip refreshes on every
        /// mouse release even when no outside handler is attached.
        /// </summary>
        public RangeSelector()
        {
            if (Application.RenderWithVisualStyles)
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            }

            BackColor = Color.Linen;
            Size = new Size(120, 30);
            MinimumSize = new Size(40, 12);

            tt = new ToolTip();

            LowValueChanged += OnLowOrHighValueChanged;
            HighValueChanged += OnLowOrHighValueChanged;
            this.EnabledChanged += OnEnabledOrFocusedChanged;
            this.GotFocus += OnEnabledOrFocusedChanged;
            this.LostFocus += OnEnabledOrFocusedChanged;
        }

        /// <summary>
        /// Repaints so that the disabled colours and the focus-dependent look follow the new state.
        /// </summary>
        private void OnEnabledOrFocusedChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }


        /// <summary>
        /// Assigns the bounds and values directly, without the range checks or clamping that the
        /// MinimumValue and MaximumValue setters apply.
        /// </summary>
        public RangeSelector(decimal min, decimal max, decimal low, decimal high)
            : this()
        {
            this.min = min;
            this.max = max;
            loVal = low;
            hiVal = high;
        }

        /// <summary>
        /// Width of the rectangle used both for thumb double-click hit testing and for the thumbs
        /// drawn by TrackBarRenderer; the bitmap fallback uses the image size instead.
        /// </summary>
        [DefaultValue(14)]
        [Category("Appearance")]
        public int ThumbWidth
        {
            get { return thumbWidth; }
            set
            {
                thumbWidth = value;
                Invalidate();
            }
        }

        [DefaultValue(VerticalAlignment.Center)]
        [Category("Appearance")]
        public VerticalAlignment TextAlignment
        {
            get { return textalign; }
            set
            {
                textalign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Places the tick marks and also picks the thumb direction: Bottom gives downward-pointing
        /// thumbs, any other value upward-pointing ones.
        /// </summary>
        [DefaultValue(VerticalAlignment.Center)]
        [Category("Appearance")]
        public VerticalAlignment TicksAlignment
        {
            get { return ticksalign; }
            set
            {
                ticksalign = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowThumbs
        {
            get
            {
                return showThumbs;
            }
            set
            {
                showThumbs = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShowTicks
        {
            get
            {
                return showTicks;
            }
            set
            {
                showTicks = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Spacing in value units between tick marks, counted outward from zero when the range
        /// spans zero, otherwise from the bound closest to zero.
        /// </summary>
        [Category("Appearance")]
        public decimal TickStep
        {
            get
            {
                return tickStep;
            }
            set
            {
                tickStep = value;
                Invalidate();
            }
        }

        [DefaultValue(BlendMode.BlendGlass)]
        [Category("Appearance")]
        public BlendMode InsideBarBlend
        {
            get
            {
                return barBlend;
            }
            set
            {
                barBlend = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Amount passed to the Darker and Lighter helpers to form the two ends of the vertical
        /// gradients for the background and the selection bar.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the color contrast used when rendering blends")]
        [DefaultValue(20)]
        public int BlendContrast
        {
            get
            {
                return contrast;
            }
            set
            {
                contrast = value;
                Invalidate();
            }
        }

        [DefaultValue(BlendMode.BlendGlass)]
        [Category("Appearance")]
        public BlendMode Blend
        {
            get
            {
                return globalBlend;
            }
            set
            {
                globalBlend = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Only stores the flag; it is read in OnMouseDoubleClick, and no repaint is needed.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets or sets a flag activating the automatic value expand if double-click on thumb")]
        public bool ThumbDoubleClickExtendsValue
        {
            get
            {
                return ddcRangeChange;
            }
            set
            {
                ddcRangeChange = value;
            }
        }

        [DefaultValue(typeof(Color), "Wheat")]
        [Category("Appearance")]
        [Description("Gets or sets the selection bar color")]
        public Color InsideBarColor
        {
            get
            {
                return barColor;
            }
            set
            {
                barColor = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "Linen")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// The setter neither clamps to the bounds or to HighValue nor raises LowValueChanged; it
        /// only refreshes the tooltip and repaints.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the selected range low value")]
        public decimal LowValue
        {
            // Rounds half away from zero, so with 2 decimals a stored 19.495 reads as 19.5.
            get { return Math.Round(loVal, nbDecimals, MidpointRounding.AwayFromZero); }
            set
            {
                loVal = value;
                RefreshToolTip();
                Invalidate();
            }
        }

        [Category("Behavior")]
        [Description("Gets or sets the selected range high value")]
        public decimal HighValue
        {
            get { return Math.Round(hiVal, nbDecimals, MidpointRounding.AwayFromZero); }
            set
            {
                hiVal = value;
                RefreshToolTip();
                Invalidate();
            }
        }

        /// <summary>
        /// Setting goes through SetMaxValue, which throws before changing anything when the value
        /// is not above the current minimum.
        /// </summary>
        [DefaultValue(100f)]
        [Category("Behavior")]
        [Description("Gets or sets the maximum value for the range selector")]
        public decimal MaximumValue
        {
            get { return max; }
            set
            {
                SetMaxValue(value);
                RefreshToolTip();
                Invalidate();
            }
        }

        [Description("Gets or sets the minimum value for the range selector")]
        [DefaultValue(0f)]
        [Category("Behavior")]
        public decimal MinimumValue
        {
            get { return min; }
            set
            {
                SetMinValue(value);
                RefreshToolTip();
                Invalidate();
            }
        }

        /// <summary>
        /// Affects only the rounding in the value getters. The stored values keep their precision,
        /// and because there is no Invalidate the new rounding appears at the next repaint.
        /// </summary>
        [Description("Gets or sets the number of decimals to keep in values")]
        [DefaultValue(2)]
        [Category("Behavior")]
        public int NumberOfDecimals
        {
            get { return nbDecimals; }
            set
            {
                nbDecimals = value;
            }
        }

        private void OnLowOrHighValueChanged(object sender, EventArgs e)
        {
            RefreshToolTip();
        }


        /// <summary>
        /// Uses the rounded getters, so the tooltip matches the text drawn over the bar.
        /// </summary>
        private void RefreshToolTip()
        {
            tt.SetToolTip(this, string.Format("{0} - {1}", LowValue, HighValue));
        }

        /// <summary>
        /// The extension depends on where the click lies relative to the thumbs at the moment of
        /// the double-click. Low is reset to min only for a click at or left of the low thumb, and
        /// high to max only for one at or right of the high thumb.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            SliderInfo slider = LocateNearestSlider(e.X);
            if (slider.Slider == Slider.Low && 
                slider.Click == SliderClick.Left && 
                ThumbDoubleClickExtendsValue)
            {
                LowValue = min;
                Invalidate();
            }
            else if (slider.Slider == Slider.High && 
                    slider.Click == SliderClick.Right && 
                    ThumbDoubleClickExtendsValue)
            {
                HighValue = max;
                Invalidate();
            }

            // These rectangles are computed after any extension above, so the thumb double-click
            // events test against the thumbs' new positions, whatever ThumbDoubleClickExtendsValue
            // says.
            if (ComputeCursorRectangle(Slider.Low).Contains(e.Location))
            {
                if (LowThumbDoubleClicked != null) LowThumbDoubleClicked(this, e);
            }

            if (ComputeCursorRectangle(Slider.High).Contains(e.Location))
            {
                if (HighThumbDoubleClicked != null) HighThumbDoubleClicked(this, e);
            }
        }

        /// <summary>
        /// A press picks a thumb even when it lands away from both, so clicking anywhere on the bar
        /// starts dragging the nearer end.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Enabled)
            {
                activeSlider = LocateNearestSlider(e.X);
                mouseDown = true;
            }
        }

        /// <summary>
        /// Listeners are told only once the drag ends, with both rounded values, and never during
        /// the moves. A release with no active thumb raises nothing.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (Enabled)
            {
                switch (activeSlider.Slider)
                {
                    case Slider.High:
                        if (HighValueChanged != null)
                            HighValueChanged(this, new RangeEventArgs(LowValue, HighValue));
                        break;

                    case Slider.Low:
                        if (LowValueChanged != null)
                            LowValueChanged(this, new RangeEventArgs(LowValue, HighValue));
                        break;
                }

                activeSlider = SliderInfo.None;
                mouseDown = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Enabled)
            {
                // Dragging needs the left button still held; moves with other buttons, or with no
                // press recorded, are ignored.
                if (mouseDown && e.Button == MouseButtons.Left)
                {
                    if (activeSlider.Slider != Slider.None)
                    {
                        decimal newval;

                        switch (activeSlider.Slider)
                        {
                            case Slider.Low:
                                newval = RecomputeValue(e.X);
                                if (newval != loVal)
                                {
                                    // The low value is held between min and the current high, so
                                    // dragging past the high thumb pins both at the same value and
                                    // never swaps them.
                                    loVal = Math.Max(min, Math.Min(hiVal, newval));
                                }
                                break;

                            case Slider.High:
                                newval = RecomputeValue(e.X);
                                if (newval != hiVal)
                                {
                                    // The high value is kept between the current low and max,
                                    // mirroring the low case.
                                    hiVal = Math.Min(max, Math.Max(loVal, newval));
                                }
                                break;
                        }

                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Midpoint of the bounds, for example 50 for the range 0 to 100.
        /// </summary>
        private decimal CenterValue
        {
            get { return (MaximumValue + MinimumValue) / 2; }
        }

        /// <summary>
        /// Raising the minimum drags the low value up with it and moves a high value that is no
        /// longer above the minimum to the new midpoint. For example, with range 0 to 100, low 20
        /// and high 30, setting 90 gives low 90 and high 95.
        /// </summary>
        private void SetMinValue(decimal value)
        {
            if (value >= MaximumValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            min = value;
            
            if (loVal <= min)
            {
                loVal = min;
            }
            if (hiVal <= min)
            {
                hiVal = (min + max) / 2;
            }
        }

        /// <summary>
        /// Mirror of SetMinValue. For example, with range 0 to 100, low 20 and high 80, setting 10
        /// gives high 10 and low (0+10)/2 = 5.
        /// </summary>
        private void SetMaxValue(decimal value)
        {
            if (value <= MinimumValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            max = value;
            
            if (hiVal >= max)
            {
                hiVal = max;
            }
            if (loVal >= max)
            {
                loVal = (min + max) / 2;
            }
        }

        /// <summary>
        /// Linear inverse of GetPosition. With a 120-pixel-wide control the inside rectangle starts
        /// at X 1 and is 118 wide, so X 24 gives (24-1)/118 of the span, which is about 19.49 on a
        /// 0 to 100 range. Positions outside the bar give values outside the bounds, which the drag
        /// code then clamps.
        /// </summary>
        private decimal RecomputeValue(int xOffset)
        {
            decimal percent = (xOffset - InsideRectangle.X) / (decimal)InsideRectangle.Width;
            return min + (max - min) * percent;
        }

        /// <summary>
        /// Positions at or beyond a thumb go to that thumb; between the thumbs the split is at the
        /// midpoint of the bar. With low at 24 and high at 95 (width 71, half 35), X 59 goes to Low
        /// from the right and X 60 goes to High from the left.
        /// </summary>
        private SliderInfo LocateNearestSlider(int xPos)
        {
            if (xPos <= LowPosition)
            {
                return new SliderInfo(Slider.Low, SliderClick.Left);
            }
            if (xPos >= HighPosition)
            {
                return new SliderInfo(Slider.High, SliderClick.Right);
            }
            if (xPos <= LowPosition + InsideBarWidth / 2)
            {
                return new SliderInfo(Slider.Low, SliderClick.Right);
            }
            return new SliderInfo(Slider.High, SliderClick.Left);
        }

        private int LowPosition { get { return GetPosition(LowValue); } }
        private int HighPosition { get { return GetPosition(HighValue); } }

        /// <summary>
        /// Maps a value to a pixel X on the 1-pixel-inset bar, truncating. On a 118-pixel bar over
        /// 0 to 100, value 20 gives 1 + (int)23.6 = 24. An empty range returns 0 instead of
        /// dividing by zero.
        /// </summary>
        private int GetPosition(decimal value)
        {
            if (MaximumValue - MinimumValue == 0) return 0;

            return 1 + (int)(InsideRectangle.Width * (value - MinimumValue) / (MaximumValue - MinimumValue));
        }

        private int InsideBarWidth { get { return HighPosition - LowPosition; } }

        /// <summary>
        /// The client area shrunk by one pixel on every side, which is the surface that values are
        /// mapped onto.
        /// </summary>
        private Rectangle InsideRectangle
        {
            get
            {
                Rectangle ins = ClientRectangle;
                ins.Inflate(-1, -1);

                return ins;
            }
        }

        /// <summary>
        /// Spans from the low thumb's X to the high thumb's X over the inside height, so it has
        /// zero width when both values map to the same pixel.
        /// </summary>
        private Rectangle SelectionRectangle
        {
            get
            {
                return new Rectangle(LowPosition,
                                     InsideRectangle.Y,
                                     InsideBarWidth,
                                     InsideRectangle.Height);
            }
        }

        /// <summary>
        /// A ThumbWidth-wide box centred on the thumb, nudged right by one pixel and two pixels
        /// taller than the inside area. For a 30-pixel-high control with low at X 24, this is X 18,
        /// Y 0, 14 by 30.
        /// </summary>
        private Rectangle ComputeCursorRectangle(Slider slider)
        {
            Point cen = ComputeCursorCenter(slider);
            int hgt = InsideRectangle.Height + 2;

            return new Rectangle(1 + cen.X - ThumbWidth / 2,
                                    cen.Y - hgt/2,
                                    ThumbWidth,
                                    hgt);
        }

        /// <summary>
        /// Thumb centres sit on the left and right edges of the selection rectangle at its vertical
        /// middle. Only Low and High are valid; None throws.
        /// </summary>
        private Point ComputeCursorCenter(Slider slider)
        {
            Rectangle inside = SelectionRectangle;

            switch (slider)
            {
                case Slider.Low:
                    return new Point(inside.Left,
                                    inside.Top + inside.Height / 2);

                case Slider.High:
                    return new Point(inside.Right,
                                    inside.Top + inside.Height / 2);
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Measures the text to place it vertically according to TextAlignment and to centre it
        /// across the inside width. For example, 40-pixel-wide text on a 118-pixel bar starts at X
        /// 39.
        /// </summary>
        private PointF ComputeInnerTextLocation(Graphics g, string text)
        {
            SizeF sz = g.MeasureString(text, Font);
            float y = 0;

            switch (TextAlignment)
            {
                case VerticalAlignment.Top:
                    y = ClientRectangle.Top + 1;
                    break;

                case VerticalAlignment.Center:
                    y = ClientRectangle.Top + (ClientRectangle.Height - sz.Height) / 2;
                    break;

                case VerticalAlignment.Bottom:
                    y = ClientRectangle.Bottom - (1 + sz.Height);
                    break;
            }

            float x = (InsideRectangle.Width - sz.Width) / 2;

            return new PointF(x, y);
        }

        /// <summary>
        /// Both ends are inclusive and compared against the rounded values, so a tick sitting
        /// exactly on a thumb is drawn as selected.
        /// </summary>
        private bool IsInSelectedRange(decimal value)
        {
            return value >= LowValue && value <= HighValue;
        }

        /// <summary>
        /// The drawing order sets the layering: gradient background, selection bar, ticks, text,
        /// then thumbs last so they stay on top. When disabled, both the background and the bar
        /// switch to system control colours.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (Blend != BlendMode.NoBlend)
            {
                Color baseColor = Enabled ? BackColor : SystemColors.Control;
                LinearGradientBrush brush =
                    new LinearGradientBrush(ClientRectangle,
                                                CustomControlDraw.Darker(baseColor, BlendContrast),
                                                CustomControlDraw.Lighter(baseColor, BlendContrast),
                                                LinearGradientMode.Vertical);

                brush.Blend = GradientHelper.GetBlend(Blend);

                e.Graphics.FillRectangle(brush, ClientRectangle);
            }


            Rectangle selRect = SelectionRectangle;
            // An empty selection draws no bar, which also skips creating a gradient brush over a
            // zero-width rectangle.
            if (selRect.Width > 0)
            {
                if (InsideBarBlend != BlendMode.NoBlend)
                {
                    Color effectiveColor = Enabled ? InsideBarColor : CustomControlDraw.Darker(SystemColors.Control, 30);

                    LinearGradientBrush brush =
                        new LinearGradientBrush(selRect,
                                                CustomControlDraw.Darker(effectiveColor, BlendContrast),
                                                CustomControlDraw.Lighter(effectiveColor, BlendContrast), 
                                                LinearGradientMode.Vertical);

                    brush.Blend = GradientHelper.GetBlend(InsideBarBlend);

                    e.Graphics.FillRectangle(brush, selRect);
                }
                else
                {
                    // Without a blend the bar uses InsideBarColor even when disabled, unlike the
                    // gradient branch above.
                    e.Graphics.FillRectangle(new SolidBrush(InsideBarColor), selRect);
                }
            }

            if (ShowTicks) DrawTicks(e);
            DrawTextElements(e);
            if (ShowThumbs) DrawThumbs(e);
        }

        /// <summary>
        /// Draws three labels: the minimum flush left, the maximum flush right, and the rounded
        /// low/high pair centred over the bar. All of them follow TextAlignment vertically and use
        /// grey text when disabled.
        /// </summary>
        private void DrawTextElements(PaintEventArgs e)
        {
            Brush textBrush = Enabled ? new SolidBrush(ForeColor) : SystemBrushes.ControlDark;
            string val = string.Empty;
            float y = 0;

            // minimum value, drawn at the left edge
            val = MinimumValue.ToString();
            SizeF sz = e.Graphics.MeasureString(val, Font);
            switch (TextAlignment)
            {
                case VerticalAlignment.Top:
                    y = ClientRectangle.Top + 1;
                    break;

                case VerticalAlignment.Center:
                    y = ClientRectangle.Top + (ClientRectangle.Height - sz.Height) / 2;
                    break;

                case VerticalAlignment.Bottom:
                    y = ClientRectangle.Bottom - sz.Height;
                    break;
            }
            e.Graphics.DrawString(val, Font, textBrush, 2, y);

            // maximum value, drawn at the right edge
            val = MaximumValue.ToString();
            sz = e.Graphics.MeasureString(val, Font);
            switch (TextAlignment)
            {
                case VerticalAlignment.Top:
                    y = ClientRectangle.Top + 1;
                    break;

                case VerticalAlignment.Center:
                    y = ClientRectangle.Top + (ClientRectangle.Height - sz.Height) / 2;
                    break;

                case VerticalAlignment.Bottom:
                    y = ClientRectangle.Bottom - sz.Height;
                    break;
            }
            e.Graphics.DrawString(val, Font, textBrush, ClientRectangle.Right - 2 - sz.Width, y);

            // draw the text over the selection bar
            val = string.Format("{0}/{1}", LowValue, HighValue);
            PointF pt = ComputeInnerTextLocation(e.Graphics, val);

            e.Graphics.DrawString(val, Font, textBrush, pt);
        }

        /// <summary>
        /// Draws 5-pixel vertical marks, darker inside the selection, at a height chosen by
        /// TicksAlignment.
        /// </summary>
        private void DrawTicks(PaintEventArgs e)
        {
            Pen penNormal;
            Pen penSelected;

            if (Enabled)
            {
                penNormal = new Pen(CustomControlDraw.Darker(BackColor, 30));
                penSelected = new Pen(CustomControlDraw.Darker(InsideBarColor, 30));
            }
            else
            {
                penNormal = new Pen(CustomControlDraw.Darker(SystemColors.Control, 30));
                penSelected = new Pen(CustomControlDraw.Darker(SystemColors.Control, 60));
            }

            int y = 0;
            switch (TicksAlignment)
            {
                case VerticalAlignment.Top:
                    y = InsideRectangle.Top;
                    break;

                case VerticalAlignment.Center:
                    y = InsideRectangle.Top + InsideRectangle.Height/2 - 2;
                    break;

                case VerticalAlignment.Bottom:
                    y = InsideRectangle.Bottom - 6;
                    break;
            }

            // The first loop walks up from zero, or from the minimum if that is above zero; the
            // second walks down from zero, or from the maximum if that is below zero. With range
            // -25 to 50 and step 10, marks fall at 0 to 50 and at 0, -10 and -20. With range 5 to
            // 50, they fall at 5, 15, up to 45, and the downward loop draws nothing.
            decimal z = Math.Max(0, MinimumValue);
            while (z <= MaximumValue)
            {
                Pen pen = IsInSelectedRange(z) ? penSelected : penNormal;
                int x = GetPosition(z);

                e.Graphics.DrawLine(pen, x, y, x, y + 5);

                z += TickStep;
            }

            z = Math.Min(0, MaximumValue);
            while (z >= MinimumValue)
            {
                Pen pen = IsInSelectedRange(z) ? penSelected : penNormal;
                int x = GetPosition(z);

                e.Graphics.DrawLine(pen, x, y, x, y + 5);

                z -= TickStep;
            }
        }

        // draws the thumb, depending on the state (enabled/disabled, etc)
        // will be done using the TrackBarRenderer, and if unavailable, call the private method
        //
        private void DrawThumbs(PaintEventArgs e)
        {
            if (TrackBarRenderer.IsSupported == false)
            {
                DrawThumbsNoStyles(e);
                return;
            }

            // Thumbs point toward the ticks: downward when the ticks are at the bottom, upward
            // otherwise. Each thumb shows Pressed only while it is the one being dragged.
            if (TicksAlignment == VerticalAlignment.Bottom)
            {
                TrackBarRenderer.DrawBottomPointingThumb(e.Graphics, ComputeCursorRectangle(Slider.Low), 
                    Enabled ? (activeSlider.Slider == Slider.Low && mouseDown ? TrackBarThumbState.Pressed : TrackBarThumbState.Normal) : TrackBarThumbState.Disabled);
                TrackBarRenderer.DrawBottomPointingThumb(e.Graphics, ComputeCursorRectangle(Slider.High), 
                    Enabled ? (activeSlider.Slider == Slider.High && mouseDown ? TrackBarThumbState.Pressed : TrackBarThumbState.Normal) : TrackBarThumbState.Disabled);
            }
            else
            {
                TrackBarRenderer.DrawTopPointingThumb(e.Graphics, ComputeCursorRectangle(Slider.Low), 
                    Enabled ? (activeSlider.Slider == Slider.Low && mouseDown ? TrackBarThumbState.Pressed : TrackBarThumbState.Normal) : TrackBarThumbState.Disabled);
                TrackBarRenderer.DrawTopPointingThumb(e.Graphics, ComputeCursorRectangle(Slider.High), 
                    Enabled ? (activeSlider.Slider == Slider.High && mouseDown ? TrackBarThumbState.Pressed : TrackBarThumbState.Normal) : TrackBarThumbState.Disabled);
            }
        }

        /// <summary>
        /// Centres each bitmap on its thumb centre and highlights the one being dragged. This path
        /// has no disabled variant.
        /// </summary>
        private void DrawThumbsNoStyles(PaintEventArgs e)
        {
            Point ptLow = ComputeCursorCenter(Slider.Low);
            Point ptHigh = ComputeCursorCenter(Slider.High);

            Image img0 = GetThumbImage(TicksAlignment == VerticalAlignment.Bottom ? Direction.Down : Direction.Up,
                                        activeSlider.Slider == Slider.Low && mouseDown);
            Image img1 = GetThumbImage(TicksAlignment == VerticalAlignment.Bottom ? Direction.Down : Direction.Up,
                                        activeSlider.Slider == Slider.High && mouseDown);

            ptLow.X -= img0.Width / 2;
            ptLow.Y -= img0.Height / 2;
            ptHigh.X -= img1.Width / 2;
            ptHigh.Y -= img1.Height / 2;

            e.Graphics.DrawImage(img0, new Rectangle(ptLow, img0.Size));
            e.Graphics.DrawImage(img1, new Rectangle(ptHigh, img1.Size));
        }
        /// <summary>
        /// Returns a new array of copies moved by dx and dy; because Point is a struct, the input
        /// array is left unchanged.
        /// </summary>
        public Point[] Offset(Point[] points, int dx, int dy)
        {
            Point[] newPoints = new Point[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                newPoints[i] = new Point(points[i].X, points[i].Y);
                newPoints[i].Offset(dx, dy);
            }

            return newPoints;
        }
        /// <summary>
        /// Releases the designer components container when disposing explicitly, then lets the base
        /// class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout settings: font-based autoscaling, double buffering and a 293 by 64 size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RangeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "RangeSelector";
            this.Size = new System.Drawing.Size(293, 64);
            this.ResumeLayout(false);
        }
    }
}
