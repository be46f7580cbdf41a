using System;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// Asks for a login and a password: the user's sign-in to the server, or the credentials of a
    /// proxy that asks for authentication. With licensing on, it also lets the user ask for a full
    /// licence instead of a limited one.
    /// </summary>
    public class LoginDialog : Form
    {
        private readonly bool _plainTexts;
        private readonly bool _showLicenseChoice;
        private readonly TextBox _userName;
        private readonly TextBox _password;
        private readonly CheckBox _fullLicense;
        private readonly PictureBox _picture;

        /// <summary>
        /// A dialog for proxy credentials.
        /// </summary>
        public LoginDialog()
            : this(false)
        {
        }

        /// <summary>
        /// plainTexts is true while the UI dictionary is being loaded: the labels then keep their
        /// built-in texts.
        /// </summary>
        public LoginDialog(bool plainTexts)
            : this(null, false, false, plainTexts)
        {
        }

        /// <summary>
        /// The sign-in dialog, filled with the last login. showLicenseChoice shows the full-licence
        /// choice, which the user may change only when canSwitch is set.
        /// </summary>
        public LoginDialog(string loginName, bool showLicenseChoice, bool canSwitch)
            : this(loginName, showLicenseChoice, canSwitch, false)
        {
        }

        private LoginDialog(string loginName, bool showLicenseChoice, bool canSwitch, bool plainTexts)
        {
            _plainTexts = plainTexts;
            _showLicenseChoice = showLicenseChoice;
            Text = _T("m_Login", "Login");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(380, 160);

            _picture = new PictureBox();
            _picture.SetBounds(12, 12, 84, 84);
            _picture.SizeMode = PictureBoxSizeMode.Zoom;

            Label lblUser = new Label();
            lblUser.Text = _T("m_UserName", "User name");
            lblUser.SetBounds(108, 16, 90, 20);
            _userName = new TextBox();
            _userName.SetBounds(200, 12, 168, 20);
            _userName.Text = loginName;

            Label lblPwd = new Label();
            lblPwd.Text = _T("m_Password", "Password");
            lblPwd.SetBounds(108, 46, 90, 20);
            _password = new TextBox();
            _password.SetBounds(200, 42, 168, 20);
            _password.UseSystemPasswordChar = true;

            _fullLicense = new CheckBox();
            _fullLicense.Text = _T("m_FullLicense", "Full licence");
            _fullLicense.SetBounds(200, 72, 168, 20);
            _fullLicense.Checked = true;
            _fullLicense.Visible = showLicenseChoice;
            _fullLicense.Enabled = canSwitch;

            Button ok = new Button();
            ok.Text = _T("m_OK", "OK");
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(212, 124, 75, 24);
            Button cancel = new Button();
            cancel.Text = _T("m_Cancel", "Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(293, 124, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.AddRange(new Control[] { _picture, lblUser, _userName, lblPwd, _password, _fullLicense, ok, cancel });
            // The password box gets the focus when the login is already known.
            Shown += (s, e) => (String.IsNullOrEmpty(_userName.Text) ? _userName : _password).Focus();
        }

        private string _T(string key, string plain)
        {
            return _plainTexts ? plain : TranslationDictionary.TranslateKey(key);
        }

        #region Properties

        public string UserName
        {
            get { return _userName.Text; }
        }

        public string Password
        {
            get { return _password.Text; }
        }

        /// <summary>
        /// Whether the user asks for a full licence (always true when no choice is shown).
        /// </summary>
        public bool FullLicenseRequested
        {
            get { return !_showLicenseChoice || _fullLicense.Checked; }
        }

        /// <summary>
        /// Whether the login may be changed, or only the password entered.
        /// </summary>
        public bool AllowUserChange
        {
            get { return !_userName.ReadOnly; }
            set { _userName.ReadOnly = !value; }
        }

        public Image DialogImage
        {
            get { return _picture.Image; }
            set { _picture.Image = value; }
        }

        #endregion Properties
    }
}
