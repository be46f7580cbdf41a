using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A DateTimePicker whose value may be left blank: unchecking its box (or setting null)
    /// makes Value null.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        public NullableDateTimePicker()
        {
            ShowCheckBox = true;
            Checked = false;
        }

        public new DateTime? Value
        {
            get { return Checked ? base.Value : (DateTime?)null; }
            set
            {
                Checked = value.HasValue;
                if (value.HasValue)
                    base.Value = value.Value;
            }
        }
    }
}
