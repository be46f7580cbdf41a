using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A NumericUpDown whose value may be left blank: Value is then null. Setting null blanks the
    /// box, and clearing the text makes it null.
    /// </summary>
    public class NullableNumericUpDown : NumericUpDown
    {
        private bool blank;

        public new decimal? Value
        {
            get { return blank ? (decimal?)null : base.Value; }
            set
            {
                bool wasBlank = blank;
                blank = !value.HasValue;
                if (value.HasValue)
                    base.Value = Math.Max(Minimum, Math.Min(Maximum, value.Value));
                UpdateEditText();
                if (wasBlank != blank)
                    OnValueChanged(EventArgs.Empty);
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

        protected override void ValidateEditText()
        {
            if (Text.Trim().Length == 0)
            {
                if (!blank)
                {
                    blank = true;
                    OnValueChanged(EventArgs.Empty);
                }
                return;
            }
            blank = false;
            base.ValidateEditText();
        }

        protected override void UpdateEditText()
        {
            if (blank)
                Text = string.Empty;
            else
                base.UpdateEditText();
        }
    }
}
