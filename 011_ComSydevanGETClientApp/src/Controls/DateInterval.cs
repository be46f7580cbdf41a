/*
 * Lays out a check box and two short-format date pickers in one unwrapped row. The pickers start
 * at one month ago and today, and are enabled only while the box is checked. The properties pass
 * straight through to the child controls.
 */
using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A date range for the dashboard filters: a check box that turns the range on (ValueEnabled)
    /// and the two dates, from DtpLeftValue to DtpRightValue.
    /// </summary>
    public class DateInterval : UserControl
    {
        private readonly CheckBox checkEnabled;
        private readonly DateTimePicker dtpLeft;
        private readonly DateTimePicker dtpRight;

        public DateInterval()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.WrapContents = false;

            checkEnabled = new CheckBox();
            checkEnabled.AutoSize = true;
            // Keeps both pickers' enabled state in step with the box, including when ValueEnabled
            // is set from code.
            checkEnabled.CheckedChanged += (s, e) => dtpLeft.Enabled = dtpRight.Enabled = checkEnabled.Checked;

            dtpLeft = new DateTimePicker();
            dtpLeft.Format = DateTimePickerFormat.Short;
            dtpLeft.Width = 100;
            dtpLeft.Value = DateTime.Today.AddMonths(-1);
            dtpRight = new DateTimePicker();
            dtpRight.Format = DateTimePickerFormat.Short;
            dtpRight.Width = 100;
            dtpRight.Value = DateTime.Today;
            // Set by hand because the box starts unchecked and no CheckedChanged fires during
            // construction.
            dtpLeft.Enabled = dtpRight.Enabled = false;

            flow.Controls.AddRange(new Control[] { checkEnabled, dtpLeft, dtpRight });
            Controls.Add(flow);
            Height = 26;
        }

        public bool ValueEnabled
        {
            get { return checkEnabled.Checked; }
            set { checkEnabled.Checked = value; }
        }

        public DateTime DtpLeftValue
        {
            get { return dtpLeft.Value; }
            set { dtpLeft.Value = value; }
        }

        public DateTime DtpRightValue
        {
            get { return dtpRight.Value; }
            set { dtpRight.Value = value; }
        }
    }
}
