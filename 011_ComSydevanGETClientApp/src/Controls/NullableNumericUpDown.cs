using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A number box whose value may be left blank: Value is then null. Setting null blanks the
    /// box, and clearing the text makes it null. It is no NumericUpDown, so that the factory's own
    /// branches for it run (a blank box sends no condition).
    /// </summary>
    public class NullableNumericUpDown : UpDownBase
    {
        private decimal? value;

        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = 100;
        public decimal Increment { get; set; } = 1;
        public int DecimalPlaces { get; set; }
        public event EventHandler ValueChanged;

        public decimal? Value
        {
            get { return value; }
            set
            {
                decimal? old = this.value;
                this.value = value.HasValue ? Math.Max(Minimum, Math.Min(Maximum, value.Value)) : value;
                UpdateEditText();
                if (old != this.value && ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The alignment of the value in the box.
        /// </summary>
        public HorizontalAlignment ValueAlign
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        public override void UpButton() { if (UserEdit) ValidateEditText(); Value = (value ?? 0) + Increment; }

        public override void DownButton() { if (UserEdit) ValidateEditText(); Value = (value ?? 0) - Increment; }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (UserEdit)
                ValidateEditText();
        }

        protected override void ValidateEditText()
        {
            decimal typed;
            UserEdit = false;
            if (Text.Trim().Length == 0)
                Value = null;
            else if (decimal.TryParse(Text, out typed))
                Value = typed;
            else
                UpdateEditText();
        }

        protected override void UpdateEditText()
        {
            ChangingText = true;
            Text = value.HasValue ? value.Value.ToString("F" + DecimalPlaces) : string.Empty;
            ChangingText = false;
        }
    }
}
