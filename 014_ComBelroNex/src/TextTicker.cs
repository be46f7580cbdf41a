/*
 * Draws one line of text that scrolls from right to left over a vertical gradient background,
 * driven by a Windows Forms timer. Each tick moves the horizontal offset left by ScrollStep and
 * repaints. Once the text has fully left the view, the private TextEntryScrolled delegate moves to
 * the next queued entry and puts the offset back at the right edge. When entries have been added
 * with AddText, the text, color and font come from each entry in turn; otherwise TickerText,
 * ForeColor and Font are shown again and again. Double clicks are reported with the current entry,
 * and hiding the control pauses the timer until it is shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Com.BelroNex.Helpers;

namespace Com.BelroNex {
    public class TextTicker : Control {
        #region Fields
        private string text = string.Empty;
        /// <summary>
        /// Pixels the text moves left on each timer tick.
        /// </summary>
        private int scrollstep = 5;
        private BlendMode blend = BlendMode.BlendGlass;
        /// <summary>
        /// Passed with BackColor to Darker and Lighter to get the two end colors of the background
        /// gradient.
        /// </summary>
        private int density = 30;
        private EventHandler TextEntryScrolled; // invoked after the offset exceeds the text width
        public event EventHandler<TextTickerEventArgs> TextEntryDoubleClicked; // invoked on double click
        /// <summary>
        /// Queued entries that are shown in turn; AddText, ResetTexts and the entry advance each
        /// take a lock on this list.
        /// </summary>
        private List<TextTickerEntry> multiText;
        #endregion

        #region Constructor
        public TextTicker()
            : base() {
            // Double buffering keeps the frequent repaints from flickering.
            DoubleBuffered = true;
            timer = new Timer();
            timer.Interval = 150;
            timer.Tick += OnAnimationTimerTick;
            // The timer starts stopped, so nothing scrolls until Start is called.
            timer.Stop();

            multiText = new List<TextTickerEntry>();
            // Ties the end-of-scroll signal to advancing the entry, so the advance runs on the
            // same timer tick that carries the text past its end.
            TextEntryScrolled += OnNextTextEntrySelected;
            DoubleClick += OnDoubleClick;
        }

        private void OnDoubleClick(object sender, EventArgs e) {
            // The entry is read under the list lock; with no entries no event is raised, even
            // while TickerText is showing.
            if (HasMultiText) {
                TextTickerEntry entry = null;
                lock (multiText) entry = multiText[multiTextIndex];

                if (TextEntryDoubleClicked != null) {
                    TextEntryDoubleClicked(this, new TextTickerEventArgs(entry));
                }
            }
        }
        #endregion

        /// <summary>
        /// Text string to be rendered.
        /// </summary>
        [DefaultValue("")]
        [Category("TextTicker")]
        public string TickerText {
            get { return text; }
            set {
                // Newlines become two spaces so the text stays on one line, and the offsets are
                // recomputed so the new text starts again at the right edge.
                text = value != null ? value.Replace("\n", "  ") : null;
                ComputeInitialOffset();
                Invalidate();
            }
        }

        [DefaultValue(typeof(BlendMode), "BlendGlass")]
        [Category("TextTicker")]
        public BlendMode BlendMode {
            get { return blend; }
            set { blend = value; Invalidate(); }
        }

        [DefaultValue(30)]
        [Category("TextTicker")]
        public int BlendDensity {
            get { return density; }
            set { density = value; Invalidate(); }
        }

        [Category("TextTicker")]
        [DefaultValue(10)]
        public int ScrollStep {
            get { return scrollstep; }
            set { scrollstep = value; Invalidate(); }
        }

        [Category("TextTicker")]
        [DefaultValue(150)]
        public int Speed {
            // Speed is the timer interval in milliseconds, so larger values scroll more slowly.
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasMultiText { get { return multiText.Count > 0; } }

        /// <summary>
        /// Each overload queues one entry; an omitted color or font takes the control's ForeColor
        /// or Font at the time of the call, and an omitted tag is null.
        /// </summary>
        public void AddText(string name, string text) {
            lock (multiText)
                multiText.Add(new TextTickerEntry(name, text, ForeColor, Font));
        }

        public void AddText(string name, string text, Color color) {
            lock (multiText)
                multiText.Add(new TextTickerEntry(name, text, color, Font));
        }

        public void AddText(string name, string text, Color color, Font font) {
            lock (multiText)
                multiText.Add(new TextTickerEntry(name, text, color, font));
        }

        public void AddText(string name, string text, object tag) {
            lock (multiText)
                multiText.Add(new TextTickerEntry(name, text, ForeColor, Font, tag));
        }

        public void AddText(string name, string text, Color color, object tag) {
            lock (multiText)
                multiText.Add(new TextTickerEntry(name, text, color, Font, tag));
        }

        public void AddText(string name, string text, Color color, Font font, object tag) {
            lock (multiText)
                multiText.Add(new TextTickerEntry(name, text, color, font, tag));
        }

        public void ResetTexts() {
            lock (multiText) {
                multiText.Clear();
                // Resetting the index keeps it in range when entries are added again; with the
                // list empty, the control falls back to TickerText.
                multiTextIndex = 0;
            }
        }
        
        #region Events/Methods
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (Visible) {
                // Mono never moves a window made before the ticker had its parent (TickerText
                // measures the text) into that parent: it is made again once shown there.
                RecreateHandle();
                if (wasRunning) {
                    timer.Start();
                }
            } else {
                // Remembers whether scrolling was running, so showing the control again resumes it
                // only in that case.
                wasRunning = timer.Enabled;
                timer.Stop();
            }
        }

        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            // A new font changes the text height, so the vertical centering is computed again.
            ComputeInitialOffset();
            Invalidate();
        }

        /// <summary>
        /// Places the current text just past the right edge and centers it vertically: with a
        /// client height of 30 and a text height of 18, hOffset is (30 - 18) / 2 = 6. Empty text
        /// only sets offset to 0 and leaves hOffset as it was.
        /// </summary>
        private void ComputeInitialOffset() {
            if (string.IsNullOrEmpty(CurrentText)) {
                offset = 0;
            } else {
                using (Graphics g = this.CreateGraphics()) {
                    SizeF size = g.MeasureString(CurrentText, CurrentFont);
                    offset = ClientRectangle.Width;
                    hOffset = (ClientRectangle.Height - size.Height) / 2;
                }
            }
        }
        #endregion

        #region  Animation
        private Timer timer;
        private float offset, hOffset;
        private int multiTextIndex = 0;
        private bool wasRunning = false;

        public bool IsStarted { get { return timer.Enabled; } }

        public void Start() {
            timer.Start();
        }

        public void Stop() {
            timer.Stop();
        }

        /// <summary>
        /// The current text is measured on every tick because entries can differ in text and font.
        /// Example: with a client width of 200, a text width of 120 and a step of 5, offset falls
        /// from 200 and reaches -125 after 65 ticks. That is below -120, so on that tick the entry
        /// advances instead of being repainted.
        /// </summary>
        private void OnAnimationTimerTick(object sender, EventArgs e) {
            using (Graphics g = this.CreateGraphics()) {
                SizeF size = g.MeasureString(CurrentText, CurrentFont);
                offset -= ScrollStep;

                if (offset < -size.Width) {
                    if (TextEntryScrolled != null) {
                        TextEntryScrolled(this, new EventArgs());
                    }
                } else
                    Invalidate();
            }
        }
        #endregion

        #region Drawing
        public string CurrentEntryName {
            get {
                if (!HasMultiText) return null;
                return CurrentEntry.Name;
            }
        }

        /// <summary>
        /// Without entries the control's own Tag is returned, so callers get a tag in either mode.
        /// </summary>
        public object CurrentEntryTag {
            get {
                if (!HasMultiText) return Tag;
                return CurrentEntry.Tag;
            }
        }

        /// <summary>
        /// The Current properties take their values from the entry at multiTextIndex when entries
        /// exist, and otherwise from TickerText, ForeColor and Font. Painting, measuring and the
        /// timer all read through them.
        /// </summary>
        private TextTickerEntry CurrentEntry { get { return  HasMultiText ? multiText[multiTextIndex] : null; } }
        private string CurrentText {
            get { 
                return HasMultiText ? CurrentEntry.Text : TickerText;
            }
        }

        private Color CurrentColor {
            get {
                return HasMultiText ? CurrentEntry.Color : ForeColor;
            }
        }

        private Font CurrentFont {
            get {
                return HasMultiText ? CurrentEntry.Font : Font;
            }
        }

        /// <summary>
        /// This processes the WM_PAINT-Message and raises the Paint-Event. Do not call directly! Use Invalidate instead.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // The background is filled before the empty-text check, so a control with no text
            // still shows the gradient.
            using (Brush back = GetBackgroundBrush(InsideRectangle, BackColor, BlendDensity, BlendMode)) {
                e.Graphics.FillRectangle(back, InsideRectangle);
            }

            if (string.IsNullOrEmpty(CurrentText)) return;
            using (Brush brush = new SolidBrush(CurrentColor)) {
                e.Graphics.DrawString(CurrentText, CurrentFont, brush, new PointF(offset, hOffset));
            }
        }

        /// <summary>
        /// Holds one queued text with its name, color, font and tag; name and tag are fixed at
        /// construction, while text, color and font can be changed later.
        /// </summary>
        public sealed class TextTickerEntry {
            private object tag;
            private string name;
            private Color textColor = SystemColors.ControlText;
            private Font textFont = SystemFonts.DefaultFont;
            private string text = string.Empty;

            public TextTickerEntry(string name, string text, Color color, Font font, object tag=null)
                : base() {
                textColor = color;
                textFont = font;
                this.text = text;
                this.tag = tag;
                this.name = name;
            }

            public string Name {
                get { return name; }
            }

            public object Tag {
                get { return tag; }
            }

            public string Text {
                get { return text; }
                set { text = value; }
            }

            public Color Color {
                get { return textColor; }
                set { textColor = value; }
            }

            public Font Font {
                get { return textFont; }
                set { textFont = value; }
            }
        }
        #endregion

        /// <summary>
        /// Builds a vertical gradient that runs from a darker shade of the color at the top to a
        /// lighter one at the bottom, with its blend taken from GradientHelper for the mode. The
        /// caller disposes the brush.
        /// </summary>
        private static Brush GetBackgroundBrush(Rectangle rect, Color color, int density, BlendMode mode) {
            LinearGradientBrush brush = new LinearGradientBrush(rect,
                CustomControlDraw.Darker(color, density), CustomControlDraw.Lighter(color, density),
                System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            brush.Blend = GradientHelper.GetBlend(mode);
            return brush;
        }

        /// <summary>
        /// Shrinks the client area by one pixel in each dimension, so 100 by 20 becomes 99 by 19.
        /// </summary>
        private Rectangle InsideRectangle {
            get {
                Rectangle rect = ClientRectangle;
                rect.Width -= 1;
                rect.Height -= 1;
                return rect;
            }
        }

        /// <summary>
        /// Runs once the current text has scrolled out. It moves to the next entry and wraps with
        /// the modulo, so index 2 of 3 entries goes to 0. ComputeInitialOffset then restarts the
        /// text at the right edge. Without entries only the offset is reset, so TickerText scrolls
        /// in again.
        /// </summary>
        private void OnNextTextEntrySelected(object sender, EventArgs e) {
            if (HasMultiText) {
                lock (multiText) {
                    multiTextIndex = (multiTextIndex + 1) % multiText.Count;
                    offset = ClientRectangle.Width;
                }
            }

            ComputeInitialOffset();
        }

        protected override void OnBackColorChanged(EventArgs e) {
            base.OnBackColorChanged(e);
            // BackColor feeds the gradient, so a change needs a repaint.
            Invalidate();
        }

        /// <summary>
        /// EventArgs for the double-click event.
        /// </summary>
        public class TextTickerEventArgs : EventArgs {
            private TextTickerEntry entry;

            internal TextTickerEventArgs(TextTickerEntry entry) {
                this.entry = entry;
            }

            /// <summary>
            /// If the entry is null, each property returns null.
            /// </summary>
            public string Text { get { return entry != null ? entry.Text : null; } }
            public string Name { get { return entry != null ? entry.Name : null; } }
            public object Tag { get { return entry != null ? entry.Tag : null; } }
        }
    }
}
