using System;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A range of two numbers, "from" and "to", for the InBetween filters. A side left blank (when
    /// AllowBlankValue) reads as null. With ShowCheckbox, a check box turns the whole range on and
    /// off (ValueEnabled). A "to" below the "from" is refused through EvShowMessageValidation.
    /// </summary>
    public class InBetweenControl : GETUserControl
    {
        private readonly CheckBox checkEnabled;
        private readonly NumericUpDown numLower;
        private readonly NumericUpDown numUpper;
        private readonly Label lblAnd;
        private bool lowerBlank = true;
        private bool upperBlank = true;
        private bool settingValues;

        public event EventHandler evtLowerValueChanged;
        public event EventHandler evtUpperValueChanged;
        public event EventHandler evtEnableChanged;

        public InBetweenControl()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.WrapContents = false;

            checkEnabled = new CheckBox();
            checkEnabled.AutoSize = true;
            checkEnabled.Visible = false;
            checkEnabled.Checked = true;
            checkEnabled.CheckedChanged += (s, e) =>
            {
                numLower.Enabled = numUpper.Enabled = checkEnabled.Checked;
                if (evtEnableChanged != null)
                    evtEnableChanged(this, EventArgs.Empty);
            };

            numLower = NewNumeric();
            numUpper = NewNumeric();
            numLower.ValueChanged += (s, e) => OnSideChanged(true);
            numUpper.ValueChanged += (s, e) => OnSideChanged(false);
            numLower.TextChanged += (s, e) => lowerBlank = AllowBlankValue && numLower.Text.Trim().Length == 0;
            numUpper.TextChanged += (s, e) => upperBlank = AllowBlankValue && numUpper.Text.Trim().Length == 0;

            lblAnd = new Label();
            lblAnd.Text = "-";
            lblAnd.AutoSize = true;
            lblAnd.Margin = new Padding(2, 6, 2, 0);

            flow.Controls.AddRange(new Control[] { checkEnabled, numLower, lblAnd, numUpper });
            Controls.Add(flow);
            Height = 26;
        }

        private static NumericUpDown NewNumeric()
        {
            NumericUpDown n = new NumericUpDown();
            n.Width = 90;
            n.Minimum = decimal.MinValue;
            n.Maximum = decimal.MaxValue;
            n.Text = string.Empty;
            return n;
        }

        private void OnSideChanged(bool lower)
        {
            if (settingValues)
                return;
            if (lower) lowerBlank = false; else upperBlank = false;
            // The upper side may not go below the lower one: it is put back and the owner told.
            if (!lowerBlank && !upperBlank && numUpper.Value < numLower.Value)
            {
                settingValues = true;
                if (lower) numLower.Value = numUpper.Value; else numUpper.Value = numLower.Value;
                settingValues = false;
                if (EvShowMessageValidation != null)
                    EvShowMessageValidation();
            }
            EventHandler h = lower ? evtLowerValueChanged : evtUpperValueChanged;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when the user puts the upper value below the lower one.
        /// </summary>
        public Action EvShowMessageValidation { get; set; }

        /// <summary>
        /// Lets a side stay blank, which then reads as null.
        /// </summary>
        public bool AllowBlankValue { get; set; }

        public bool ShowCheckbox
        {
            get { return checkEnabled.Visible; }
            set { checkEnabled.Visible = value; }
        }

        public bool ValueEnabled
        {
            get { return checkEnabled.Checked; }
            set { checkEnabled.Checked = value; }
        }

        public decimal LowerLimit
        {
            get { return numLower.Minimum; }
            set { numLower.Minimum = numUpper.Minimum = value; }
        }

        public decimal UpperLimit
        {
            get { return numLower.Maximum; }
            set { numLower.Maximum = numUpper.Maximum = value; }
        }

        public decimal Increment
        {
            get { return numLower.Increment; }
            set { numLower.Increment = numUpper.Increment = value; }
        }

        public int DecimalPlaces
        {
            get { return numLower.DecimalPlaces; }
            set { numLower.DecimalPlaces = numUpper.DecimalPlaces = value; }
        }

        /// <summary>
        /// The value the upper side shows after a Reset (blank when null).
        /// </summary>
        public decimal? DefaultUpperNullValue { get; set; }

        public decimal? LowerNullValue
        {
            get { return lowerBlank ? (decimal?)null : numLower.Value; }
            set { SetSide(numLower, value, true); }
        }

        public decimal? UpperNullValue
        {
            get { return upperBlank ? (decimal?)null : numUpper.Value; }
            set { SetSide(numUpper, value, false); }
        }

        private void SetSide(NumericUpDown n, decimal? value, bool lower)
        {
            settingValues = true;
            if (value.HasValue)
            {
                n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, value.Value));
                n.Text = n.Value.ToString("F" + n.DecimalPlaces);
            }
            else
            {
                n.Text = string.Empty;
            }
            settingValues = false;
            if (lower) lowerBlank = !value.HasValue; else upperBlank = !value.HasValue;
        }

        /// <summary>
        /// Blanks both sides.
        /// </summary>
        public void ClearTextBoxes()
        {
            LowerNullValue = null;
            UpperNullValue = null;
        }

        /// <summary>
        /// Blanks the lower side and puts the upper side back to its default.
        /// </summary>
        public void Reset()
        {
            LowerNullValue = null;
            UpperNullValue = DefaultUpperNullValue;
        }
    }
}
