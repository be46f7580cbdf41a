using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls
{
    /// <summary>
    /// Asks the user for a text (a reason, a comment) under a title and an explanation, with the characters left
    /// shown below the box. The text of CmTextInputBoxAddLink without its link box: OK is enabled once the text
    /// holds a letter or a digit; a box that is not editable only shows the text.
    /// </summary>
    public sealed class CmTextInputBox : Form
    {
        private readonly Label lblDescription = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40 };
        private readonly TextBox txtDescription = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
        private readonly Label lblRemainingChars = new Label { Dock = DockStyle.Left, AutoSize = true };
        private readonly Button btnOk = new Button { Dock = DockStyle.Right, DialogResult = DialogResult.OK, Enabled = false };
        private readonly Button btnCancel = new Button { Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };

        private CmTextInputBox(bool isEditable)
        {
            Size = new Size(460, 300);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Padding = new Padding(8);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { lblRemainingChars, btnOk, btnCancel });
            Controls.AddRange(new Control[] { txtDescription, lblDescription, buttons });
            btnOk.Text = _T("m_ok");
            btnCancel.Text = _T("m_cancel");
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            txtDescription.ReadOnly = !isEditable;
            btnOk.Visible = isEditable;
            txtDescription.TextChanged += (s, e) => RefreshState();
        }

        private static string _T(string key)
        {
            return TranslationDictionary.TranslateKey(key);
        }

        /// <summary>
        /// The text is valid when it has 1 to MaxLength characters and at least one letter or digit.
        /// </summary>
        private bool IsInputFilled
        {
            get { return txtDescription.TextLength > 0 && txtDescription.Text.Any(char.IsLetterOrDigit); }
        }

        private void RefreshState()
        {
            btnOk.Enabled = IsInputFilled;
            lblRemainingChars.Text = _T("m_RemainingCharacteres") + ": " + (txtDescription.MaxLength - txtDescription.TextLength);
        }

        /// <summary>
        /// Shows the box and returns the user's answer; on OK, result holds the text typed (else it is empty).
        /// </summary>
        /// <param name="onmouse">Opens the box at the pointer rather than over the parent.</param>
        /// <param name="isEditable">False shows the default text read-only, with Cancel only.</param>
        /// <param name="makeVisibleLinkControls">The link box is CmTextInputBoxAddLink's: this box has none.</param>
        public static DialogResult Show(Form parent, string title, string contentText, string defaultText, int maxlen, bool onmouse, out string result, bool isEditable = true, bool makeVisibleLinkControls = false)
        {
            using (CmTextInputBox box = new CmTextInputBox(isEditable))
            {
                box.Text = title;
                box.lblDescription.Text = contentText;
                box.txtDescription.MaxLength = maxlen;
                box.txtDescription.Text = defaultText ?? string.Empty;
                box.RefreshState();
                if (onmouse)
                {
                    box.StartPosition = FormStartPosition.Manual;
                    box.Location = MousePosition;
                }
                else
                {
                    box.StartPosition = FormStartPosition.CenterParent;
                }

                DialogResult answer = box.ShowDialog(parent);
                result = answer == DialogResult.OK ? box.txtDescription.Text : string.Empty;
                return answer;
            }
        }
    }
}
