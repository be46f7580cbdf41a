/*
 * Final export wizard step: it runs the exporter chosen earlier and reports the result. The first
 * Finish click, labelled by CustomTextFinish, disables the button and starts the asynchronous
 * export to data.FileName. The exporter's progress and done events then drive the bar and the
 * report box. On success the button becomes Close and the exported count is consumed from the
 * quota; the next click can open the file through the shell and then raises Finish to the wizard.
 * On failure the exception details are shown and the button is re-enabled, so Finish starts the
 * export again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.BelroNex;

using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;

using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard
{
    /// <summary>
    /// Communicates to the user the progress of the export, and
    /// allow him to terminate. It spawns the asynchronous work.
    /// </summary>
    sealed class FinishPanel : GETUserControl, IWizardPanel
    {
        private ExportData data;
        private IExporter exporter;
        private IWizardPanel previous = null;
        /// <summary>
        /// Decides what Finish does: start the export while false, or close the wizard once true.
        /// </summary>
        private bool exported = false;
        /// <summary>
        /// Taken from the sender of the first Finish click, and used by the done handler to
        /// re-enable and relabel the button.
        /// </summary>
        private Button finishbutton = null;

        private IContainer components = null;
        private ProgressBar progressExport;
        private RichTextBox rtReport;

        public FinishPanel()
        {
            InitializeComponent();
            Translate();
            FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
        }

        #region IWizardPanel Members
        public event EventHandler<WizardEventArgs> OperationDone;

        /// <summary>
        /// Each call adds another pair of handlers to the selected exporter, so progress and
        /// completion come back to this panel.
        /// </summary>
        public void InitializeData(object data)
        {
            this.data = data as ExportData;

            this.exporter = this.data.SelectedExporter;

            exporter.ExportDone += new EventHandler(exporter_ExportDone);
            exporter.ExportProgressChanged += new EventHandler<ProgressEventArgs>(exporter_ExportProgressChanged);
        }

        void exporter_ExportProgressChanged(object sender, ProgressEventArgs e)
        {
            progressExport.Value = e.Percent;
        }

        /// <summary>
        /// On error, exported stays false, so the re-enabled button runs the export again. On
        /// success, the quota is charged with SelectedItems.Count, the same count that
        /// ExportControlsPanel asked permission for.
        /// </summary>
        void exporter_ExportDone(object sender, EventArgs e)
        {
            if (exporter.GetLastError() != null)
            {
                Exception ex = exporter.GetLastError();
                StringBuilder sb = new StringBuilder();
                sb.Append("Data export failed!\n\nException: ");
                sb.Append(ex.GetType().Name);
                sb.Append("\nMessage\n");
                sb.Append(ex.Message);
                sb.Append("\n\nStack trace\n");
                sb.Append(ex.StackTrace);
                rtReport.Text = sb.ToString();
                this.finishbutton.Enabled = true;
            }
            else
            {
                rtReport.Text = _T("m_DataExported");
                this.finishbutton.Text = _T("m_Close");
                this.finishbutton.Enabled = true;
                this.exported = true;

                Messaging.ConsumeExports(data.SelectedItems.Count);
            }
        }

        public bool ShowNext
        {
            get { return false; }
        }

        public bool ShowPrevious
        {
            get { return false; }
        }

        public bool ShowFinish
        {
            get { return true; }
        }

        public bool ShowCancel
        {
            get { return false; }
        }

        public IWizardPanel NextPanel
        {
            get { return null; }
        }

        public IWizardPanel PreviousPanel
        {
            get { return previous; }
            set { previous = value; }
        }

        public string CustomTextNext
        {
            get { return null; }
        }

        public string CustomTextPrevious
        {
            get { return null; }
        }

        public string CustomTextFinish
        {
            // Labels the button for the first click; after a successful export the done handler
            // sets the text to Close directly.
            get { return TranslationDictionary.TranslateKey("m_Export"); }
        }

        public void OnNextButtonPessed(object sender, EventArgs e)
        {

        }

        public void OnPreviousButtonPressed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A false return from ExportAsync re-enables the button straight away, so the user can
        /// press Finish again.
        /// </summary>
        public void OnFinishButtonPressed(object sender, EventArgs e)
        {
            if (exported == false)
            {
                finishbutton = sender as Button;
                finishbutton.Enabled = false;
                if (!exporter.ExportAsync(data.FileName))
                    finishbutton.Enabled = true;
            }
            else
            {
                // Opens the exported file with its associated application. A Win32Exception is
                // only logged, and the wizard still finishes.
                if (UserSettings.UseShellExecuteAfterExport == true)
                {
                    try
                    {
                        ProcessStartInfo psi = new ProcessStartInfo(data.FileName);
                        psi.ErrorDialog = true;
                        // We need this to make sure that the system knows that the exe should
                        // relate to this main window
                        // see http://support.microsoft.com/default.aspx?scid=KB;en-us;q305458
                        psi.ErrorDialogParentHandle = this.Handle;
                        psi.UseShellExecute = true;
                        // Controversial : http://support.microsoft.com/default.aspx?kbid=224816;EN-US;kb224816
                        psi.Verb = "open";
                        System.Diagnostics.Process.Start(psi);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        TraceLog.Append(Severity.Warning, "ShellExecute failed when opening export results");
                        TraceLog.Append(Severity.Error, ex);
                    }
                }

                // Raised whether or not the shell open succeeded, so the wizard always closes on
                // the second click.
                if (OperationDone != null)
                    OperationDone(this, new WizardEventArgs(WizardButtonEnum.Finish));
            }
        }

        public void OnCancelButtonPressed(object sender, EventArgs e)
        {

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rtReport = new System.Windows.Forms.RichTextBox();
            this.progressExport = new System.Windows.Forms.ProgressBar();
            Com.BelroNex.ULabel uLabel1 = new Com.BelroNex.ULabel(this.components);
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uLabel1
            // 
            uLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uLabel1.Location = new System.Drawing.Point(3, 0);
            uLabel1.Name = "uLabel1";
            uLabel1.Size = new System.Drawing.Size(429, 16);
            uLabel1.TabIndex = 0;
            uLabel1.Text = "m_ExportingData";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(23, 30);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 13);
            label1.TabIndex = 2;
            label1.Text = "m_Exporting";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(23, 89);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(51, 13);
            label2.TabIndex = 3;
            label2.Text = "m_Status";
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Controls.Add(this.rtReport);
            panel1.Location = new System.Drawing.Point(26, 105);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(383, 163);
            panel1.TabIndex = 4;
            // 
            // rtReport
            // 
            this.rtReport.BackColor = System.Drawing.SystemColors.Control;
            this.rtReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtReport.Location = new System.Drawing.Point(0, 0);
            this.rtReport.Name = "rtReport";
            this.rtReport.Size = new System.Drawing.Size(381, 161);
            this.rtReport.TabIndex = 5;
            this.rtReport.Text = "";
            // 
            // progressExport
            // 
            this.progressExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressExport.Location = new System.Drawing.Point(26, 50);
            this.progressExport.Name = "progressExport";
            this.progressExport.Size = new System.Drawing.Size(383, 16);
            this.progressExport.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressExport.TabIndex = 1;
            // 
            // FinishPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(panel1);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.progressExport);
            this.Controls.Add(uLabel1);
            this.Name = "FinishPanel";
            this.Size = new System.Drawing.Size(435, 320);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
