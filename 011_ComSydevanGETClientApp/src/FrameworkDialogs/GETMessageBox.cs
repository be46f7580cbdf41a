/*
 * Builds a modal message form on a TableLayoutPanel: an optional system icon in column 0, the text
 * in column 1, an optional check box below the text, and a right-aligned row of buttons below
 * that. Every Show overload ends in the six-argument Show. It shows the form over the active
 * window, disposes it, and returns the pressed button together with the check box state as a
 * DialogResultEx.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// The client's message box: a caption, a text, an icon and the usual buttons, with an optional
    /// check box (such as "do not show again") whose state comes back in DialogResultEx.Checked.
    /// </summary>
    public class GETMessageBox : Form
    {
        private readonly CheckBox _check;

        private GETMessageBox(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, string checkText, bool checkValue)
        {
            // A null caption falls back to the application's product name.
            Text = caption ?? Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // The form sizes itself around the layout, so its size follows the text length and the
            // number of buttons.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 2;
            layout.Dock = DockStyle.Fill;
            Controls.Add(layout);

            // Icons without a mapping, such as None, give no picture and leave column 0 empty.
            Icon sysIcon = IconOf(icon);
            if (sysIcon != null)
            {
                PictureBox picture = new PictureBox();
                picture.Image = sysIcon.ToBitmap();
                picture.SizeMode = PictureBoxSizeMode.AutoSize;
                layout.Controls.Add(picture, 0, 0);
            }

            Label label = new Label();
            label.AutoSize = true;
            // A maximum width of 480 with height 0 makes long text wrap at 480 pixels and grow in
            // height without limit.
            label.MaximumSize = new Size(480, 0);
            label.Margin = new Padding(8, 8, 8, 16);
            label.Text = text;
            layout.Controls.Add(label, 1, 0);

            if (checkText != null)
            {
                _check = new CheckBox();
                _check.AutoSize = true;
                _check.Text = checkText;
                _check.Checked = checkValue;
                layout.Controls.Add(_check, 1, 1);
            }

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.AutoSize = true;
            buttonPanel.Anchor = AnchorStyles.Right;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.WrapContents = false;
            layout.Controls.Add(buttonPanel, 1, 2);

            // With the right-to-left flow, buttons are added from last to first so they read in
            // array order. For YesNoCancel, Cancel goes in first at the far right, giving Yes, No,
            // Cancel from left to right.
            DialogResult[] results = ResultsOf(buttons);
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                // The caption is the enum name, such as "OK" or "Yes", and is not translated.
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                buttonPanel.Controls.Add(button);
                // the first button (Yes, OK) answers Enter and has the focus, as in a standard message box
                if (i == 0) { AcceptButton = button; ActiveControl = button; }
                // The loop runs backward, so for YesNoCancel Cancel is set first and then No
                // replaces it: Esc answers No. A lone button always answers Esc, while
                // AbortRetryIgnore gets no Esc button.
                if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1) CancelButton = button;
            }
        }

        private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                // MessageBoxButtons.OK and any other value give a single OK button.
                default: return new[] { DialogResult.OK };
            }
        }

        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                // Hand and Stop share Error's enum value, Exclamation shares Warning's, and
                // Asterisk shares Information's, so they map to the same icons.
                default: return null;
            }
        }

        #region Show

        /// <summary>
        /// Shows the box over the active window and returns the button pressed, with the state of
        /// the check box when one was asked for (checkText not null).
        /// </summary>
        public static DialogResultEx Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, string checkText, bool checkValue)
        {
            using (GETMessageBox box = new GETMessageBox(caption, text, buttons, icon, checkText, checkValue))
            {
                // Form.ActiveForm may be null, for example when the application has no active
                // window.
                DialogResult result = box.ShowDialog(Form.ActiveForm);
                // Without a check box, the checkValue passed in comes back unchanged (false for
                // the overloads that take none).
                return new DialogResultEx(result, box._check != null ? box._check.Checked : checkValue);
            }
        }

        /// <summary>
        /// The overloads below fill in what they omit with a null caption (the product name),
        /// MessageBoxIcon.None (no icon), MessageBoxButtons.OK and no check box.
        /// </summary>
        public static DialogResultEx Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, string checkText)
        {
            return Show(caption, text, buttons, icon, checkText, false);
        }

        public static DialogResultEx Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(caption, text, buttons, icon, null, false);
        }

        public static DialogResultEx Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, string checkText, bool checkValue)
        {
            return Show(null, text, buttons, icon, checkText, checkValue);
        }

        public static DialogResultEx Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, buttons, icon, null, false);
        }

        /// <summary>
        /// With MessageBoxIcon.None, the text takes column 1 and column 0 stays empty.
        /// </summary>
        public static DialogResultEx Show(string text, MessageBoxButtons buttons, string checkText, bool checkValue)
        {
            return Show(null, text, buttons, MessageBoxIcon.None, checkText, checkValue);
        }

        public static DialogResultEx Show(string text, MessageBoxButtons buttons)
        {
            return Show(null, text, buttons, MessageBoxIcon.None, null, false);
        }

        public static DialogResultEx Show(string text, MessageBoxIcon icon, string checkText, bool checkValue)
        {
            return Show(null, text, MessageBoxButtons.OK, icon, checkText, checkValue);
        }

        public static DialogResultEx Show(string text, MessageBoxIcon icon)
        {
            return Show(null, text, MessageBoxButtons.OK, icon, null, false);
        }

        /// <summary>
        /// The check box can be asked for even in a plain one-button box.
        /// </summary>
        public static DialogResultEx Show(string text, string checkText, bool checkValue)
        {
            return Show(null, text, MessageBoxButtons.OK, MessageBoxIcon.None, checkText, checkValue);
        }

        public static DialogResultEx Show(string text)
        {
            return Show(null, text, MessageBoxButtons.OK, MessageBoxIcon.None, null, false);
        }

        #endregion Show
    }
}
