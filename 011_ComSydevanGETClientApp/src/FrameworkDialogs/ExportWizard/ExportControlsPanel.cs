/*
 * Checks the export quota for the selected business objects and then loads their export properties
 * in the background before the wizard may move on. When the panel loads, it asks the server
 * whether the selected item count may be exported. If it may, a BackgroundWorker loads the objects
 * in batches of 1000, and progress is shown in the bar and the status label. The field bw is
 * non-null only while that worker runs, and Cancel uses it to choose between stopping the fetch
 * and leaving the wizard. Next leaves the panel only after a successful fetch has set finished;
 * until then it shows nextmsg, which a failed or refused quota check replaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.Utilities;

using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard
{
    /// <summary>
    /// Checks the export quota and loads the properties of the
    /// selected elements before the export is run.
    /// </summary>
    sealed class ExportControlsPanel : GETUserControl, IWizardPanel
    {
        /// <summary>
        /// Set only when the fetch ends with no error and no cancellation; it is what lets Next
        /// raise OperationDone.
        /// </summary>
        private bool finished = false;
        private ExportData data;
        private IWizardPanel previous = null;
        /// <summary>
        /// Assigned when a fetch starts and cleared again in every completion branch, so it is
        /// non-null exactly while a fetch is running.
        /// </summary>
        private BackgroundWorker bw = null;

        private IContainer components = null;
        private Label txtStatus;
        private ProgressBar progressFetch;
        private Label label1;

        /// <summary>
        /// Text shown when Next is pressed too early; the Load handler swaps it for a quota-check
        /// failure message, so the user learns why they cannot go on.
        /// </summary>
        private string nextmsg = TranslationDictionary.TranslateKey("m_ActionPending");

        public ExportControlsPanel()
        {
            InitializeComponent();
            Translate();
            FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
        }

        #region IWizardPanel Members
        public event EventHandler<WizardEventArgs> OperationDone;

        /// <summary>
        /// Must be given an ExportData before the panel loads, because the Load handler and the
        /// worker both read data.SelectedItems and the export property lists.
        /// </summary>
        public void InitializeData(object data)
        {
            this.data = data as ExportData;
            if (this.data == null)
                throw new ArgumentException();
        }

        public bool ShowNext
        {
            get { return true; }
        }

        public bool ShowPrevious
        {
            get { return true; }
        }

        public bool ShowFinish
        {
            get { return false; }
        }

        public bool ShowCancel
        {
            get { return true; }
        }

        /// <summary>
        /// Each read builds a new SelectFormatPanel and links it back to this one, so Previous on
        /// that panel returns here.
        /// </summary>
        public IWizardPanel NextPanel
        {
            get
            {
                IWizardPanel next = new SelectFormatPanel();
                next.PreviousPanel = this;
                return next;
            }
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
            get { return null; }
        }

        public void OnNextButtonPessed(object sender, EventArgs e)
        {
            if (finished)
            {
                if (OperationDone != null)
                    OperationDone(this, new WizardEventArgs(WizardButtonEnum.Next));
                return;
            }
            GETMessageBox.Show(nextmsg, null, false);
        }

        public void OnPreviousButtonPressed(object sender, EventArgs e)
        {
            if (OperationDone != null)
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Previous));
        }

        public void OnFinishButtonPressed(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// While a fetch runs, this only asks the worker to stop; the wizard is told about the
        /// cancel later, when the completion handler sees Cancelled and raises OperationDone.
        /// </summary>
        public void OnCancelButtonPressed(object sender, EventArgs e)
        {
            if (bw != null)
            {
                bw.CancelAsync();
                return;
            }
            if (OperationDone != null)
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Cancel));
        }
        #endregion

        /// <summary>
        /// The selected list goes to the worker as its argument, and bw_DoWork reads it back from
        /// DoWorkEventArgs.Argument. Progress and completion handlers run on the UI thread when the
        /// worker is started from it, so they may touch the controls.
        /// </summary>
        private void FetchElementsAsync(BOList elements)
        {
            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync(elements);
        }

        /// <summary>
        /// Errors are checked before cancellation. An OutOfMemoryException found anywhere in the
        /// error's exception chain gets its own logged message and dialog; any other error gets the
        /// generic critical dialog. In both cases finished stays false, so Next keeps refusing to
        /// advance.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Exception oom = Util.FindExceptionInStack<OutOfMemoryException>(e.Error);
                if (oom != null)
                {
                    TraceLog.Append(Severity.Error, "Failed to load data for export ({0} {1})", data.SelectedItems.Count, data.SelectedItems.Type);
                    TraceLog.Append(Severity.Error, oom);
                    ErrorDialog.ShowError(this.ParentForm, _T("m_ExportOutOfMemory"), Severity.Error, ApplicationClosingModeEnum.DisableNoClose);
                    txtStatus.Text = TranslationDictionary.TranslateKey("m_FetchFailed");
                    bw = null;
                    return;
                }
                ErrorDialog.ShowException(null, e.Error, Severity.Critical);
                bw = null;
                txtStatus.Text = TranslationDictionary.TranslateKey("m_FetchFailed");
                return;
            }

            // A cancelled fetch also closes the wizard, by raising the same Cancel result that the
            // Cancel button raises when no fetch is running.
            if (e.Cancelled)
            {
                bw = null;
                txtStatus.Text = TranslationDictionary.TranslateKey("m_ActionCancelledByUser");
                if (OperationDone != null)
                    OperationDone(this, new WizardEventArgs(WizardButtonEnum.Cancel));
                return;
            }

            txtStatus.Text = TranslationDictionary.TranslateKey("m_DataFetched");
            bw = null;
            finished = true;
        }

        /// <summary>
        /// Runs on the worker thread. An entity list loads the general export properties in one
        /// pass. A relation list needs three passes: source entities with the source-role
        /// properties, target entities with the target-role properties, then the relations
        /// themselves with the general set. Any other list status loads nothing and counts as a
        /// successful fetch.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            BOList elements = e.Argument as BOList;
            List<BOPropertyDef> properties = new List<BOPropertyDef>(data.PropertiesToExport);

            if (elements.Status == BOListTypeEnum.Entities)
            {
                bw_ProcessByBatch(worker, e, elements, properties, 1000);
            }
            else if (elements.Status == BOListTypeEnum.Relations)
            {
                List<BOPropertyDef> sourceProperties = new List<BOPropertyDef>(data.GetPropertiesToExport(BORole.Source));
                List<BOPropertyDef> targetProperties = new List<BOPropertyDef>(data.GetPropertiesToExport(BORole.Target));
                BORelationList relations = elements.Relations;
                BOEntityList sources = relations.GetEntities(BORole.Source, true);
                BOEntityList targets = relations.GetEntities(BORole.Target, true);

                // All three passes share e. Once cancellation is pending, each later pass stops at
                // its first loop check, before it loads a batch.
                bw_ProcessByBatch(worker, e, sources, sourceProperties, 1000);
                bw_ProcessByBatch(worker, e, targets, targetProperties, 1000);
                bw_ProcessByBatch(worker, e, relations, properties, 1000);
            }
        }

        /// <summary>
        /// Splits allitems into consecutive slices of batchsize and loads each slice with one
        /// Messaging.LoadBOs call. Example: 2500 items with batchsize 1000 give batches of 1000,
        /// 1000 and 500. Progress is then 40, 80 and 100 percent, with 1500, 500 and 0 items
        /// remaining.
        /// </summary>
        private void bw_ProcessByBatch(BackgroundWorker bw, DoWorkEventArgs e, BOList allitems, ICollection<BOPropertyDef> properties, int batchsize)
        {
            TraceLog.Append(Severity.Debug, "Batch fetching properties for {0} elements", allitems.Count);
            if (allitems.Count == 0)
            {
                TraceLog.Append(Severity.Warning, "Export batch process tried to load BOs for an empty batch");
                return;
            }

            // The first item's type name labels the status for the whole pass.
            bw.ReportProgress(0, string.Format("Loading {0}", allitems[0].TypeName));

            BOList batch;
            int start = 0;
            int remaining = allitems.Count;
            int count;
            float percent = 0f;

            while (start < allitems.Count)
            {
                // Cancellation is checked only between batches, so a LoadBOs call that has started
                // finishes first.
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // The last batch takes whatever is left, so count never goes past the end of the
                // list.
                count = remaining < batchsize ? remaining : batchsize;
                batch = new BOList(allitems.GetRange(start, count));
                remaining -= count;
                start += count;

                Messaging.LoadBOs(batch, properties);

                // The float multiply avoids integer truncation to zero, and the cast drops the
                // fraction. For example, 100 × 1000 / 3000 is 33.3, which gives 33.
                percent = 100f * start / allitems.Count;
                bw.ReportProgress((int)percent, string.Format("{0} items remaining", remaining));
            }
        }

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressFetch.Value = e.ProgressPercentage;
            txtStatus.Text = e.UserState as string;
            progressFetch.Refresh();
        }

        /// <summary>
        /// The quota request is synchronous and runs under a wait cursor. If it throws, nextmsg
        /// explains the failure and no fetch starts. A non-OK response goes to the shared messaging
        /// error handler and leaves nextmsg unchanged. A refusal shows a warning and sets nextmsg,
        /// so only an allowed request starts the fetch.
        /// </summary>
        private void ExportControlsPanel_Load(object sender, EventArgs e)
        {
            int count = data.SelectedItems.Count;
            this.Cursor = Cursors.WaitCursor;
            bool allowed = false;
            MessagingError error = null;

            try
            {
                allowed = Messaging.RequestExports(count, out error);
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                nextmsg = TranslationDictionary.TranslateKey("m_CannotCheckQuota");
                GETMessageBox.Show(nextmsg, null, false);
                txtStatus.Text = nextmsg;
                TraceLog.Append(Severity.Error, ex);
                return;
            }

            this.Cursor = Cursors.Default;

            if (error.Status != ResponseStatus.OK)
            {
                GETWindow.ManageMessagingErrorStatic(null, error, 1);
                return;
            }

            if (allowed)
            {
                txtStatus.Text = TranslationDictionary.TranslateKey("m_FetchingData");
                FetchElementsAsync(data.SelectedItems);
                return;
            }

            GETMessageBox.Show(TranslationDictionary.TranslateKey("m_QuotaWarningTitle"), TranslationDictionary.TranslateKey("m_QuotaWarningMessage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
            nextmsg = TranslationDictionary.TranslateKey("m_FailedToRequestQuota");
            txtStatus.Text = nextmsg;
        }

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
            this.txtStatus = new System.Windows.Forms.Label();
            this.progressFetch = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtStatus
            // 
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatus.Location = new System.Drawing.Point(42, 260);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(351, 13);
            this.txtStatus.TabIndex = 0;
            this.txtStatus.Text = "(status)";
            this.txtStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressFetch
            // 
            this.progressFetch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressFetch.Location = new System.Drawing.Point(42, 276);
            this.progressFetch.Name = "progressFetch";
            this.progressFetch.Size = new System.Drawing.Size(351, 23);
            this.progressFetch.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(42, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(351, 85);
            this.label1.TabIndex = 2;
            this.label1.Text = "m_FetchDataText";
            // 
            // ExportControlsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressFetch);
            this.Controls.Add(this.txtStatus);
            this.Name = "ExportControlsPanel";
            this.Size = new System.Drawing.Size(435, 320);
            this.Load += new System.EventHandler(this.ExportControlsPanel_Load);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Pairs one business object with the property set to load for it; its hash code is the
        /// object's ID.
        /// </summary>
        private class ExportElmt
        {
            private BO bo;
            private ICollection<BOPropertyDef> properties;

            public ExportElmt(BO bo, ICollection<BOPropertyDef> properties)
            {
                this.bo = bo;
                this.properties = properties;
            }

            public BO BO
            {
                get { return bo; }
            }

            public ICollection<BOPropertyDef> Properties
            {
                get { return properties; }
            }

            public override int GetHashCode()
            {
                return bo.ID;
            }
        }
    }
}
