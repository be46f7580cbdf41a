using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The window shown while the client starts: the application's title, a progress bar and the
    /// step being run.
    /// </summary>
    public class SplashScreen : Form
    {
        private readonly ProgressBar _progress;
        private readonly Label _status;

        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 160);
            BackColor = Color.White;

            Label title = new Label();
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            title.Text = ClientSettings.BrandingTitle;

            _status = new Label();
            _status.Dock = DockStyle.Bottom;
            _status.Height = 22;
            _status.TextAlign = ContentAlignment.MiddleLeft;

            _progress = new ProgressBar();
            _progress.Dock = DockStyle.Bottom;
            _progress.Height = 16;
            _progress.Minimum = 0;
            _progress.Maximum = 100;

            Controls.Add(title);
            Controls.Add(_status);
            Controls.Add(_progress);
        }

        /// <summary>
        /// Shows how far the start-up has gone (0 to 100) and the step being run.
        /// </summary>
        public void SetProgress(int percent, string text)
        {
            _progress.Value = System.Math.Max(_progress.Minimum, System.Math.Min(_progress.Maximum, percent));
            _status.Text = text;
            Refresh();
        }
    }
}
