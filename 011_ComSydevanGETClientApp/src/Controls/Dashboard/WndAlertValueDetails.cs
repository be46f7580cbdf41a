using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls.Dashboard
{
    /// <summary>
    /// Shows the full content of an alert value: one named text, or the cells of a table row
    /// as name/value lines. Opened by WndAlertDetails on a double-click.
    /// </summary>
    public class WndAlertValueDetails : Form
    {
        private readonly TextBox txtValue;

        public WndAlertValueDetails(string name, string value)
        {
            this.Text = name;
            this.ClientSize = new Size(480, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            txtValue = new TextBox();
            txtValue.Multiline = true;
            txtValue.ReadOnly = true;
            txtValue.ScrollBars = ScrollBars.Both;
            txtValue.Dock = DockStyle.Fill;
            txtValue.Text = value;

            Button btnClose = new Button();
            btnClose.Text = "OK";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.OK;

            this.Controls.Add(txtValue);
            this.Controls.Add(btnClose);
            this.AcceptButton = btnClose;
            this.CancelButton = btnClose;
        }

        /// <summary>
        /// One line per cell, "column: value", in the order the row gives them.
        /// </summary>
        public WndAlertValueDetails(IDictionary<string, string> values)
            : this(string.Empty, string.Empty)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + ": " + pair.Value);
            txtValue.Lines = lines.ToArray();
        }
    }
}
