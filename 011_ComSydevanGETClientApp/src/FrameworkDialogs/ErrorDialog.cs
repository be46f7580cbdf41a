using System;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.AdminLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// Shows an error or an exception with its details, and lets the user go on or quit the
    /// application. Quitting returns DialogResult.Abort and raises ApplicationShutdownRequested, so
    /// the main window can shut down without asking again.
    /// </summary>
    public class ErrorDialog : Form
    {
        /// <summary>
        /// Raised when the user chooses to quit the application from an error dialog.
        /// </summary>
        public static event EventHandler ApplicationShutdownRequested;

        private ErrorDialog(string message, string details, Severity severity, ApplicationClosingModeEnum closingMode)
        {
            Text = severity == Severity.Warning ? "Warning" : "Error";
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Size = new Size(520, details == null ? 200 : 380);

            Label label = new Label();
            label.Dock = DockStyle.Top;
            label.Height = 64;
            label.Padding = new Padding(56, 8, 8, 8);
            label.Text = message;
            label.Image = (severity == Severity.Warning ? SystemIcons.Warning : SystemIcons.Error).ToBitmap();
            label.ImageAlign = ContentAlignment.MiddleLeft;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.FlowDirection = FlowDirection.RightToLeft;

            // Allow offers both choices; DisableNoClose leaves only "Continue" and DisableForceClose
            // only "Quit".
            if (closingMode != ApplicationClosingModeEnum.DisableForceClose)
            {
                Button cont = new Button();
                cont.Text = "Continue";
                cont.AutoSize = true;
                cont.DialogResult = DialogResult.OK;
                buttons.Controls.Add(cont);
                AcceptButton = CancelButton = cont;
            }
            if (closingMode != ApplicationClosingModeEnum.DisableNoClose)
            {
                Button quit = new Button();
                quit.Text = "Quit application";
                quit.AutoSize = true;
                quit.DialogResult = DialogResult.Abort;
                buttons.Controls.Add(quit);
                if (AcceptButton == null) AcceptButton = quit;
            }

            if (details != null)
            {
                TextBox detailBox = new TextBox();
                detailBox.Multiline = true;
                detailBox.ReadOnly = true;
                detailBox.ScrollBars = ScrollBars.Both;
                detailBox.WordWrap = false;
                detailBox.Dock = DockStyle.Fill;
                detailBox.Text = details;
                Controls.Add(detailBox);
            }
            Controls.Add(buttons);
            Controls.Add(label);
        }

        private static DialogResult Show(IWin32Window owner, string message, string details, Severity severity, ApplicationClosingModeEnum closingMode)
        {
            TraceLog.Append(severity, message);
            DialogResult result;
            using (ErrorDialog dlg = new ErrorDialog(message, details, severity, closingMode))
            {
                result = dlg.ShowDialog(owner);
            }
            if (result == DialogResult.Abort && ApplicationShutdownRequested != null)
            {
                ApplicationShutdownRequested(null, EventArgs.Empty);
            }
            return result;
        }

        /// <summary>
        /// Shows an error message. Returns Abort when the user chose to quit the application.
        /// </summary>
        public static DialogResult ShowError(IWin32Window owner, string message, Severity severity, ApplicationClosingModeEnum closingMode)
        {
            return Show(owner, message, null, severity, closingMode);
        }

        /// <summary>
        /// Shows an exception with its type, message and stack trace. Returns Abort when the user
        /// chose to quit the application.
        /// </summary>
        public static DialogResult ShowException(IWin32Window owner, Exception e, Severity severity = Severity.Error)
        {
            return Show(owner, String.Format("{0}: {1}", e.GetType().Name, e.Message), e.ToString(), severity, ApplicationClosingModeEnum.Allow);
        }
    }
}
