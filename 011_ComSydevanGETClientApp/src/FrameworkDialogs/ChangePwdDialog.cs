/*
 * Lays out four captioned text boxes at fixed 30-pixel steps: the read-only login, then the old,
 * new and confirmation passwords (masked). OnClosing keeps the dialog open when OK is pressed with
 * an empty new password or a confirmation that does not match. The caller reads OldPassword and
 * NewPassword, can call ResetPasswordFields after a refused change, and can set
 * CancelButtonEnabled to false to make the change compulsory.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// Asks the signed-in user for the current password and a new one, typed twice. OK closes the
    /// dialog only when both new passwords are the same and not empty; the caller then checks the
    /// password rules and sends the change.
    /// </summary>
    public class ChangePwdDialog : Form
    {
        private readonly TextBox _oldPassword;
        private readonly TextBox _newPassword;
        private readonly TextBox _confirmPassword;
        private readonly Button _cancel;

        public ChangePwdDialog(string login, UserDescriptor descriptor)
        {
            Text = TranslationDictionary.TranslateKey("m_ChangePassword");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 170);

            // Rows start at 12, 42, 72 and 102. Each caption sits 4 pixels below its box's top so
            // the two texts line up.
            TextBox loginBox = AddField("m_UserName", 12, false);
            loginBox.Text = login;
            loginBox.ReadOnly = true;
            _oldPassword = AddField("m_OldPassword", 42, true);
            _newPassword = AddField("m_NewPassword", 72, true);
            _confirmPassword = AddField("m_ConfirmPassword", 102, true);

            Button ok = new Button();
            ok.Text = TranslationDictionary.TranslateKey("m_OK");
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(192, 136, 75, 24);
            _cancel = new Button();
            _cancel.Text = TranslationDictionary.TranslateKey("m_Cancel");
            _cancel.DialogResult = DialogResult.Cancel;
            _cancel.SetBounds(273, 136, 75, 24);
            AcceptButton = ok;
            CancelButton = _cancel;
            Controls.Add(ok);
            Controls.Add(_cancel);
        }

        private TextBox AddField(string labelKey, int top, bool password)
        {
            Label label = new Label();
            label.Text = TranslationDictionary.TranslateKey(labelKey);
            label.SetBounds(12, top + 4, 140, 20);
            TextBox box = new TextBox();
            box.SetBounds(160, top, 188, 20);
            // Password fields show the system mask character instead of the typed text.
            box.UseSystemPasswordChar = password;
            Controls.Add(label);
            Controls.Add(box);
            return box;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only OK is checked; Cancel and the close box always close. For example, new "abc"
            // with confirmation "abd" shows the warning, clears the confirmation, puts focus back
            // on the new password and keeps the dialog open.
            if (DialogResult == DialogResult.OK &&
                (_newPassword.Text.Length == 0 || _newPassword.Text != _confirmPassword.Text))
            {
                GETMessageBox.Show(Text, TranslationDictionary.TranslateKey("m_PasswordsDoNotMatch"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _confirmPassword.Clear();
                _newPassword.Focus();
                e.Cancel = true;
            }
            // base runs after e.Cancel is set, so Closing handlers of the form see the refusal.
            base.OnClosing(e);
        }

        #region Properties

        /// <summary>
        /// Whether the user may cancel the change.
        /// </summary>
        public bool CancelButtonEnabled
        {
            get { return _cancel.Enabled; }
            set
            {
                _cancel.Enabled = value;
                // Hiding the control box also removes the title-bar close button, so a cancel-less
                // dialog can only be left through OK.
                ControlBox = value;
            }
        }

        public string OldPassword
        {
            get { return _oldPassword.Text; }
        }

        public string NewPassword
        {
            get { return _newPassword.Text; }
        }

        #endregion Properties

        /// <summary>
        /// Clears the three passwords, for a new try after the server refused the change.
        /// </summary>
        public void ResetPasswordFields()
        {
            _oldPassword.Clear();
            _newPassword.Clear();
            _confirmPassword.Clear();
            // Focus goes to the old password, the first field to fill again.
            _oldPassword.Focus();
        }
    }
}
