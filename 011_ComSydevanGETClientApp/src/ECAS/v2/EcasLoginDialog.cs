/*
 * Shows a small borderless wait dialog while the user signs in through an external browser, and
 * collects the resulting tickets through a local listener. When the form is shown, the activity
 * ticker starts and an EcasListener is created. Once that listener reports it is active, the
 * configured login URL, filled with the listener's local URL, is opened in the default browser.
 * Listener events then decide the result: a received desktop ticket closes the dialog with OK, and
 * any failure closes it with Cancel, with a message when one is given. The namespace below adds an
 * extension that runs an action on each item of a sequence.
 */
namespace Com.Sydevan.GET.ClientApp.ECAS.v2
{
    using Com.BelroNex.Helpers;
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.ClientApp.Config;
    using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
    using Com.Sydevan.GET.ClientApp.Properties;
    using Com.Sydevan.GET.ClientApp.Windows.Abstract;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using System.Windows.Forms;

    public sealed class EcasLoginDialog : GETWindow
    {
        /// <summary>
        /// Created in StartListener and disposed when the form closes. EcasServiceTicket
        /// dereferences it, so reading that property before Shown has fired throws a
        /// NullReferenceException.
        /// </summary>
        private EcasListener listener;
        private Process webBrowser;
        private EcasIdentity ecasUserIdentity;
        private EcasDesktopTicket ecasDesktopTicket;
        /// <summary>
        /// One-shot timer: it is created in the constructor and set to null after its first tick.
        /// </summary>
        private System.Windows.Forms.Timer tmShowcloseButton;
        private const int TenSeconds = 10000;
        private const int TwentySeconds = 20000;
        private const int ThirtySeconds = 30000;
        private IContainer components = null;
        private Panel panel1;
        private Label lblText;
        private PictureBox pbClose;
        private Com.BelroNex.ActivityTicker activityTicker1;

        public EcasLoginDialog()
        {
            this.InitializeComponent();
            this.Translate();

            // A Windows Forms timer raises Tick on the UI thread, so the handler can change
            // pbClose directly. The 20000 ms count starts at construction, not when the form is
            // shown.
            this.tmShowcloseButton = new System.Windows.Forms.Timer();
            this.tmShowcloseButton.Interval = TwentySeconds;
            this.tmShowcloseButton.Tick += new EventHandler(OnShowCloseButtonTimerTick);
            this.tmShowcloseButton.Start();
        }

        /// <summary>
        /// Stops and disposes the timer before showing the close button, so the button appears once
        /// and the tick never repeats.
        /// </summary>
        private void OnShowCloseButtonTimerTick(object sender, EventArgs e)
        {
            this.tmShowcloseButton.Stop();
            this.tmShowcloseButton.Dispose();
            this.tmShowcloseButton = null;
            this.pbClose.Visible = true;
        }

        public string EcasServiceTicket
        {
            get { return this.listener.ServiceTicket; }
        }
        public EcasIdentity UserIdentity
        {
            get { return ecasUserIdentity; }
            private set { ecasUserIdentity = value; }
        }
        public EcasDesktopTicket DesktopTicket
        {
            get { return ecasDesktopTicket; }
            private set { ecasDesktopTicket = value; }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Color backgroundColorLight = CustomControlDraw.Lighter(BackColor, 20);
            Color backgroundColorDark = CustomControlDraw.Darker(BackColor, 20);

            Rectangle rect = panel1.ClientRectangle;
            // Shrinking the rectangle by one pixel on each side leaves the panel's FixedSingle
            // border unpainted. The 90 degree angle runs the gradient from the lighter colour at
            // the top to the darker one at the bottom.
            rect.Inflate(-1, -1);
            using (var brush = new LinearGradientBrush(rect, backgroundColorLight, backgroundColorDark, 90.0f))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
        }

        private void EcasLoginDialog_Shown(object sender, EventArgs e)
        {
            // The ticker animates during the whole wait for the browser round trip.
            this.activityTicker1.Start();
            this.StartListener();
        }

        private void StartListener()
        {
            this.listener = new EcasListener(32 * 1024, 65535);
            // All handlers are attached before CreateListenerSocket, so any event raised during
            // that call already reaches them.
            this.listener.ListenerActivated += new EventHandler(OnListenerActivated);
            this.listener.TicketValidationSucceeded += new EventHandler<Com.BelroNex.Helpers.EventArgs<EcasIdentity>>(OnTicketServiceValidated);
            this.listener.TicketValidationFailed += new EventHandler(OnServiceTicketValidationFailed);
            this.listener.ListenerActivationFailed += new EventHandler(OnListenerActivationFailed);
            this.listener.DesktopTicketFailed += new EventHandler(OnFetchDesktopTicketFailed);
            this.listener.DesktopTicketReceived += new EventHandler<EventArgs<EcasDesktopTicket>>(OnFetchDesktopTicketReceived);

            // A false result is only logged here, and this method does not close the dialog.
            if (this.listener.CreateListenerSocket() == false)
            {
                TraceLog.Append(Severity.ERROR, "Failed to create local TCP listener socket");
            }
        }

        private void OnListenerActivationFailed(object sender, EventArgs e)
        {
            TraceLog.Append(Severity.ERROR, "Failed to establish local TCP listener socket for ECAS service ticket capture");
            if (this.listener.LastError != null)
            {
                TraceLog.Append(Severity.TRACE, this.listener.LastError);
            }
            this.CloseFailure(_T("m_EcasLoginListenerFailure"));
        }

        private void OnListenerActivated(object sender, EventArgs e)
        {
            this.RaisePercentFrameworkMessage(null, 0);
            string localUrl = this.listener.LocalUrl;
            // EcasLoginUrl is used as a composite format string, and its {0} placeholder receives
            // the listener's local URL.
            string ecasUrl = string.Format(ClientSettings.EcasLoginUrl, localUrl);

            TraceLog.Append(Severity.INFO, "Opening ECAS browser to url {0}", ecasUrl);
            ProcessStartInfo psi = new ProcessStartInfo(ecasUrl);
            psi.ErrorDialog = true;
            psi.ErrorDialogParentHandle = this.Handle;
            // UseShellExecute lets the OS open the URL with its default handler. ErrorDialog,
            // which needs shell execution, shows the system error dialog owned by this form if the
            // start fails.
            psi.UseShellExecute = true;
            psi.WindowStyle = ProcessWindowStyle.Normal;

            this.webBrowser = new Process();
            this.webBrowser.StartInfo = psi;
            // Only a Win32Exception is caught. In that case started stays false and the dialog
            // closes with the browser failure message.
            var started = false;
            try
            {
                this.webBrowser.Start();
                started = true;
            }
            catch (Win32Exception exc)
            {
                TraceLog.Append(Severity.ERROR, exc);
            }

            if (started)
            {
                TraceLog.Append(Severity.INFO, "ECAS - External browser opened");
            }
            else
            {
                this.CloseFailure(_T("m_EcasLoginBrowserFailure"));
            }
        }

        /// <summary>
        /// Handler called when the validation of the provided service ticket has succeeded
        /// </summary>
        private void OnTicketServiceValidated(object sender, Com.BelroNex.Helpers.EventArgs<EcasIdentity> e)
        {
            // Storing the identity does not close the dialog. Success is declared only once the
            // desktop ticket arrives.
            this.ecasUserIdentity = e.Content;
        }

        /// <summary>
        /// Handler called when the validation of the provided service ticket has failed
        /// </summary>
        private void OnServiceTicketValidationFailed(object sender, EventArgs e)
        {
            // When LastError is set, the exception dialog already informs the user. failureReason
            // then stays null, so CloseFailure shows no second message box.
            string failureReason = null;

            if (this.listener.LastError != null)
            {
                GETWindow.ManageExceptionDialogStatic(this, this.listener.LastError);
            }
            else
            {
                failureReason = _T("m_ServiceTicketValidationFailed");
            }
            this.CloseFailure(failureReason);
        }

        private void OnFetchDesktopTicketFailed(object sender, EventArgs e)
        {
            this.CloseFailure(_T("m_DesktopTicketFailed"));
        }

        private void OnFetchDesktopTicketReceived(object sender, EventArgs<EcasDesktopTicket> e)
        {
            // UpdateMessage pauses for 250 ms, so the label text is visible briefly before
            // CloseSuccess closes the form.
            this.UpdateMessage(_T("m_DesktopTicketReceived"));
            this.DesktopTicket = e.Content;
            this.CloseSuccess();
        }

        /// <summary>
        /// The optional parameter lets both CloseSuccess and CloseFailure be wrapped by this one
        /// delegate type and marshalled through Invoke.
        /// </summary>
        private delegate void CloseWithReasonDelegate(string message = null);

        /// <summary>
        /// The argument is ignored. It exists only to match CloseWithReasonDelegate.
        /// </summary>
        private void CloseSuccess(string notused = null)
        {
            // Listener events can call this off the UI thread. Invoke re-enters the method
            // synchronously on the UI thread, where the form may be closed.
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseWithReasonDelegate(CloseSuccess), notused);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void CloseFailure(string message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseWithReasonDelegate(CloseFailure), message);
            }
            else
            {
                // A null or empty message, as passed by the close button, cancels without any
                // message box. Otherwise the form is minimized first, so the message box is not
                // shown behind it.
                if (string.IsNullOrEmpty(message) == false)
                {
                    this.WindowState = FormWindowState.Minimized;
                    GETMessageBox.Show(_T("m_EcasLogin"), message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private delegate void UpdateMessageDelegate(string message);

        private void UpdateMessage(string message)
        {
            // From another thread the call is marshalled. If the form is already disposed, Invoke
            // throws ObjectDisposedException, which is logged as a warning instead of propagating.
            if (InvokeRequired)
            {
                try
                {
                    this.Invoke(new UpdateMessageDelegate(UpdateMessage), message);
                }
                catch (ObjectDisposedException ex)
                {
                    TraceLog.Append(Severity.WARN, @"Cannot update message ""{0}""", message);
                    TraceLog.Append(Severity.WARN, ex);
                }
                return;
            }

            if (lblText.IsDisposed)
                return;

            lblText.Text = message;
            // DoEvents processes pending messages so the new text is painted before Sleep blocks
            // the UI thread for 250 ms.
            Application.DoEvents();
            Thread.Sleep(250);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Runs on every close path, whether success, failure or the close button, so the
            // listener is released as soon as the form closes.
            if (this.listener != null)
            {
                TraceLog.Append(Severity.INFO, "Disposing listener");
                this.listener.Dispose();
            }
            base.OnClosed(e);
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.CloseFailure(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (this.listener != null)
                {
                    this.listener.Dispose();
                    this.listener = null;
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblText = new System.Windows.Forms.Label();
            this.activityTicker1 = new Com.BelroNex.ActivityTicker();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pbClose);
            this.panel1.Controls.Add(this.lblText);
            this.panel1.Controls.Add(this.activityTicker1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(319, 76);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // pbClose
            // 
            this.pbClose.BackColor = System.Drawing.Color.Transparent;
            this.pbClose.Image = ((System.Drawing.Image)(Com.Sydevan.GET.ClientApp.GeneralResources.button_close));
            this.pbClose.Location = new System.Drawing.Point(298, 3);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(16, 16);
            this.pbClose.TabIndex = 2;
            this.pbClose.TabStop = false;
            this.pbClose.Visible = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // lblText
            // 
            this.lblText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblText.AutoEllipsis = true;
            this.lblText.Location = new System.Drawing.Point(76, 31);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(230, 13);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "m_WaitForEcas";
            // 
            // activityTicker1
            // 
            this.activityTicker1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.activityTicker1.BackColor = System.Drawing.Color.Transparent;
            this.activityTicker1.BulletCount = 8;
            this.activityTicker1.BulletSize = 6;
            this.activityTicker1.ForeColor = System.Drawing.Color.SteelBlue;
            this.activityTicker1.Location = new System.Drawing.Point(11, 13);
            this.activityTicker1.Name = "activityTicker1";
            this.activityTicker1.Size = new System.Drawing.Size(48, 48);
            this.activityTicker1.Speed = 50;
            this.activityTicker1.TabIndex = 0;
            // 
            // EcasLoginDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 76);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "EcasLoginDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EcasLoginDialog";
            this.Shown += new System.EventHandler(this.EcasLoginDialog_Shown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
namespace Com.Sydevan.GET.ClientApp.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public static class BatchExecuteExtension
    {
        /// <summary>
        /// Does nothing when the list is null or empty or the action is null. Otherwise the action
        /// runs on the items in enumeration order, and an exception from it stops the remaining
        /// items and propagates to the caller.
        /// </summary>
        public static void BatchExecute<T>(this IEnumerable<T> list, Action<T> action)
        {
            if (list != null && list.Any() && action != null)
            {
                foreach (var item in list)
                {
                    action(item);
                }
            }
        }
    }
}
