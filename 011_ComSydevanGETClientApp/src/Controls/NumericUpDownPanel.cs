/*
 * Wraps a Label and a NumericUpDown in an auto-sizing, non-wrapping flow panel so the pair acts as
 * one control. Text reads and writes the caption, the numeric members pass straight through to the
 * NumericUpDown, and its ValueChanged is raised again with the panel as sender. One tooltip is set
 * on both children at once.
 */
using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A caption followed by a NumericUpDown, as hosted by ToolStripNumericUpDownItem: Text is the
    /// caption, and the numeric members and ValueChanged are those of the NumericUpDown.
    /// </summary>
    public sealed class NumericUpDownPanel : FlowLayoutPanel
    {
        private readonly Label label;
        private readonly NumericUpDown numeric;
        /// <summary>
        /// One ToolTip component serves both children, so a single call to SetTooltipText covers
        /// the whole control.
        /// </summary>
        private readonly ToolTip toolTip = new ToolTip();

        public event EventHandler ValueChanged;

        public NumericUpDownPanel()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            WrapContents = false;
            BackColor = System.Drawing.Color.Transparent;

            label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            // The 4-pixel top margin lowers the caption so it lines up with the text inside the
            // taller NumericUpDown beside it.
            label.Margin = new Padding(0, 4, 2, 0);

            numeric = new NumericUpDown();
            numeric.Width = 60;
            numeric.Margin = new Padding(0);
            // Handlers see the panel as sender, not the inner NumericUpDown. This also fires when
            // Value changes from code.
            numeric.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); };

            Controls.Add(label);
            Controls.Add(numeric);
        }

        public decimal Value
        {
            get { return numeric.Value; }
            // The value is clamped into Minimum..Maximum before it is stored, because
            // NumericUpDown.Value throws on an out-of-range value. With Minimum 0 and Maximum 100,
            // setting 150 stores 100 and setting -5 stores 0.
            set { numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, value)); }
        }

        public decimal Maximum
        {
            get { return numeric.Maximum; }
            set { numeric.Maximum = value; }
        }

        public decimal Minimum
        {
            get { return numeric.Minimum; }
            set { numeric.Minimum = value; }
        }

        public decimal Increment
        {
            get { return numeric.Increment; }
            set { numeric.Increment = value; }
        }

        public int DecimalPlaces
        {
            get { return numeric.DecimalPlaces; }
            set { numeric.DecimalPlaces = value; }
        }

        public override string Text
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public void SetTooltipText(string text)
        {
            toolTip.SetToolTip(label, text);
            toolTip.SetToolTip(numeric, text);
        }
    }
}
