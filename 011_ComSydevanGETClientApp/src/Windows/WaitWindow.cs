using System;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The "please wait" window shown over a window while it works: a message, a moving progress
    /// bar and, when asked for, a button that lets the user abort (the window then closes with
    /// DialogResult.Abort).
    /// </summary>
    public class WaitWindow : Form
    {
        private readonly Label _message;
        private readonly Button _close;

        public WaitWindow()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(320, 110);

            _message = new Label();
            _message.Dock = DockStyle.Fill;
            _message.TextAlign = ContentAlignment.MiddleCenter;

            ProgressBar bar = new ProgressBar();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 14;
            bar.Style = ProgressBarStyle.Marquee;

            _close = new Button();
            _close.Dock = DockStyle.Bottom;
            _close.Text = "Cancel";
            _close.Visible = false;
            _close.Click += delegate
            {
                DialogResult = DialogResult.Abort;
                Close();
            };

            Controls.Add(_message);
            Controls.Add(bar);
            Controls.Add(_close);
        }

        public WaitWindow(string message)
            : this()
        {
            Message = message;
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Shows the button by which the user aborts the work being waited for.
        /// </summary>
        public void ShowCloseButton()
        {
            _close.Visible = true;
        }
    }
}
