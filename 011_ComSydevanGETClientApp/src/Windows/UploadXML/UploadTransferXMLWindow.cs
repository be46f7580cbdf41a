namespace Com.Sydevan.GET.ClientApp.Windows.UploadXML
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Web;
    using System.Windows.Forms;
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
    using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
    using Com.Sydevan.GET.MessagingLayer;
    using Com.Sydevan.GET.ClientApp.Windows.Abstract;
	using Com.Sydevan.GET.ClientApp.Config;
    using Com.Sydevan.Utilities.DataStructures;


    public partial class UploadTransferXMLWindow : GETWindow
    {
        private UploadCtrlTransfer uploadCtrlTransfer;
        private Font boldFont;
        private bool exanteMode;
        private int? selectedFileId = null;
        private bool refreshing;
        private DataUpload selectedUpload;

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadTransferXMLWindow"/> class.
        /// </summary>
        public UploadTransferXMLWindow(bool exanteMode)
        {
            this.exanteMode = exanteMode;
            this.InitializeComponent();
            this.Translate();
            if (this.exanteMode)
                this.Text = "ExAnte - " + this.Text;
            this.uploadCtrlTransfer = new UploadCtrlTransfer();
            // Mode 1 loads the ExAnte transfer list and mode 0 the normal one; UpdateContent
            // passes the same value, so both must stay in step.
            this.uploadCtrlTransfer.UpdateTransfersList(this.exanteMode ? 1 : 0, true);
            Icon = GETWindow.FromBitmap(GeneralResources.webservice);

            //attribution de la source de données
            this.dgViewTransfer.AutoGenerateColumns = false;
            this.dgViewTransfer.ColumnHeadersHeight = 30;

            // 
            // DataGridColumnProgress
            // 
            DataGridViewProgressColumn dataGridColumnProgress = new DataGridViewProgressColumn();
            dataGridColumnProgress.HeaderText = this._T("m_TaskProgress");
            dataGridColumnProgress.ToolTipText = this._T("m_tt_TaskProgress");
            dataGridColumnProgress.Name = "Progress";
            dataGridColumnProgress.DataPropertyName = "ProgressPercentage";
            dataGridColumnProgress.Width = 100;
            dataGridColumnProgress.MinimumWidth = 50;
            dataGridColumnProgress.ReadOnly = true;
            dataGridColumnProgress.SortMode = DataGridViewColumnSortMode.Automatic;
            dataGridColumnProgress.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            // The progress column goes right after "Action" when such a column exists; the
            // designer defines none, so it normally lands just before the last column, which is
            // DeleteDetails, keeping the action buttons rightmost.
            if (this .dgViewTransfer.Columns.Contains("Action"))
                this.dgViewTransfer.Columns.Insert(1 + this .dgViewTransfer.Columns["Action"].Index, dataGridColumnProgress);
            else
                this.dgViewTransfer.Columns.Insert(this .dgViewTransfer.Columns.Count-1, dataGridColumnProgress);

            this.dgViewTransfer.ClearSelection();
            this.btnCancel.Enabled = false;

            // Gérer le multithreading
            this.uploadCtrlTransfer.OnDisplayDetails += new Action<DataUpload, string>(this.uploadCtrlTransfer_OnDisplayDetails);
            this.uploadCtrlTransfer.OnRefreshDisplay += new Action(this.uploadCtrlTransfer_OnRefreshDisplay);
            this.uploadCtrlTransfer.OnProgressRefresh += new Action(this.uploadCtrlTransfer_OnRefreshDisplay);
            this.uploadCtrlTransfer.OnTaskCompleted += new Action<RunWorkerCompletedEventArgs>(this.uploadCtrlTransfer_OnTaskCompleted);
            this.uploadCtrlTransfer.OnWaitThread += new Action(this.uploadCtrlTransfer_OnWaitThread);
            this.uploadCtrlTransfer.OnRefreshProgressBarDG += new Action<DataUpload>(this.uploadCtrlTransfer_OnRefreshProgressBarDG);
            this.boldFont = new Font(this.dgViewTransfer.Font, FontStyle.Bold);
            // This is a static event, so the handler is held until the window is disposed (at
            // sign-out); the window hides on close rather than being disposed, so it keeps
            // receiving status changes while hidden.
            DataUpload.DataUploadStatusChanged += new EventHandler<DataUploadEventArgs>(this.DataUpload_DataUploadStatusChanged);
            this.Disposed += (sender, e) => DataUpload.DataUploadStatusChanged -= this.DataUpload_DataUploadStatusChanged;

        }

        /// <summary>
        /// Handles the DataUploadStatusChanged event of the DataUpload control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Com.Sydevan.GET.BusinessLayer.Communication.Upload.DataUploadEventArgs"/> instance containing the event data.</param>
        private void DataUpload_DataUploadStatusChanged(object sender, DataUploadEventArgs e)
        {
            // Status changes can be raised from the upload worker thread, and the grid may only be
            // touched on the UI thread, so the call is marshalled back here and then runs a second
            // time on the right thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new DataUploadStatusChangedDelegate(this.DataUpload_DataUploadStatusChanged), sender, e);
                return;
            }

            DataUpload upload = sender as DataUpload;

            // If the upload has no row, FindRow returns null and Contains is false, so the cancel
            // button is only re-evaluated when the changed upload is currently selected.
            if (this.dgViewTransfer.SelectedRows.Contains(this.FindRow(upload))) 
                this.RefreshCancelButtonState();
        }
        public delegate void DataUploadStatusChangedDelegate(object sender, DataUploadEventArgs e);

        public UploadCtrlTransfer UploadCtrlTransfer
        {
            get
            {
                return this.uploadCtrlTransfer;
            }
        }


     
        /// <summary>
        /// Starts the upload.
        /// </summary>
        /// <param name="uploadCtrl">The upload ctrl.</param>
        public void StartUpload(UploadCtrl uploadCtrl)
        {
            // The list must be filled and queued before the worker is created, so the worker
            // starts with the new transfers already in the queue.
            this.UpdateList(uploadCtrl);
            // Create a new backgroundworker
            this.UploadCtrlTransfer.CreateBackgroundWorker();

        }
        /// <summary>
        /// Updates the list.
        /// </summary>
        /// <param name="uploadCtrl">The upload ctrl.</param>
        /// <exception cref="System.Exception">parameter uploadCtrl cannot be null</exception>
        public void UpdateList(UploadCtrl uploadCtrl)
        {
            // Only the Data list is checked; a null uploadCtrl itself fails earlier with a
            // NullReferenceException.
            if (uploadCtrl.Data == null)
                throw new Exception("parameter uploadCtrl cannot be null");


            // The grid is rebuilt before the files are queued, and the passed list makes
            // UpdateContent enable the cancel button when it holds at least one item.
            this.UpdateContent(false, uploadCtrl.Data);
            this.UploadCtrlTransfer.EnqueueFileTransfers(uploadCtrl.Data);
        }




        /// <summary>
        /// Selects the file by ID.
        /// </summary>
        /// <param name="targetId">The target id.</param>
        public void SelectFileByID(int? targetId)
        {
            // The id is kept so that each later UpdateContent, including background refreshes,
            // moves the current cell back to this file.
            this.selectedFileId = targetId;
            this.UpdateContent(false);
        }



        #region Initialisation
        private void DeleteFile(DataUpload du)
        {
            TraceLog.Append(Severity.Debug, "Deleting upload {0}", du);
            MessagingError messagingError;

            if (this.uploadCtrlTransfer.DeleteFile(du, out messagingError))
            {
                DataGridViewRow r = this.FindRow(du);
                // The grid row, the selection and the backing Data list are changed under one lock
                // on the data source, so other code that locks the same object never sees a row
                // without its item or the reverse.
                lock (this.dgViewTransfer.DataSource)
                {
                    this.dgViewTransfer.Rows.Remove(r);
                    this.dgViewTransfer.ClearSelection();
                    this.uploadCtrlTransfer.Data.Remove(du);
                }
            }
            else
            {
                // When the server refuses the delete, the row stays and the error is reported
                // instead.
                this.ManageMessagingError(messagingError, 0);
            }
        }

        #region Public Functions
        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.dgViewTransfer.SelectedRows.Count > 0)
            {
                int count = 0;
                // Every selected row is tried; count only includes uploads for which CancelUpload
                // returned true, so the status text shows how many were actually cancelled.
                foreach (DataGridViewRow row in this.dgViewTransfer.SelectedRows)
                {
                    DataUpload du = row.DataBoundItem as DataUpload;
                    if (this.uploadCtrlTransfer.CancelUpload(du))
                        count++;
                }

                if (count > 0)
                    this.toolStripStatusLabelTransfer.Text = string.Format(this._T("m_RowsCancelled"), count);
            }
            else
            {
                this.toolStripStatusLabelTransfer.Text = this._T("m_NoRowToCancel");
            }
        }
        delegate void RefreshButtonsColumnDelegate();
        /// <summary>
        /// Refreshes the buttons column.
        /// </summary>
        protected void RefreshButtonsColumn()
        {
            // Called from worker callbacks as well as the UI thread, so it re-enters itself
            // through Invoke when off the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new RefreshButtonsColumnDelegate(this.RefreshButtonsColumn));
                return;
            }

            //List all the ParentIDs (dont delete and resubmit these lines)
            List<int> parentUploads = new List<int>();
            foreach (DataGridViewRow row in this.dgViewTransfer.Rows)
            {
                DataUpload du = row.DataBoundItem as DataUpload;
                if (du.CopyOf >= 0 && !parentUploads.Contains(du.CopyOf))
                    parentUploads.Add(du.CopyOf);
            }

            //Create Action Buttons
            foreach (DataGridViewRow row in this.dgViewTransfer.Rows)
            {
                DataUpload du = row.DataBoundItem as DataUpload;

                // Each status replaces the DeleteDetails cell with a button whose Tag names the
                // action; rows in other statuses keep whatever cell they already had.
                if (du.Owned && (du.Status == UploadStatus.Done))
                {
                    DataGridViewButtonCell dtnC = this.CreateButton(this._T("m_Delete"), "Delete");
                    row.Cells["DeleteDetails"] = dtnC;
                }
                if (du.Status == UploadStatus.Error)
                {
                    DataGridViewButtonCell dtnC = this.CreateButton(this._T("m_Details"), "Details", ControlPaint.LightLight(Color.Red));
                    row.Cells["DeleteDetails"] = dtnC;
                }
                if ((du.Status == UploadStatus.Cancelled) || (du.Status == UploadStatus.Timeout))
                {
                    // dont delete Cancelled Uploads or Uploads that have already been resubmitted
                    if (!parentUploads.Contains(du.ID) && du.Owned)
                    {
                        DataGridViewButtonCell dtnC = this.CreateButton(this._T("m_Resubmit"), "Resubmit");
                        row.Cells["DeleteDetails"] = dtnC;
                    }
                }
            }
            this.dgViewTransfer.Invalidate();

        }


        /// <summary>
        /// Creates the button.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="action">The action.</param>
        /// <param name="backColor">Color of the back.</param>
        /// <returns></returns>
        private DataGridViewButtonCell CreateButton(string label, string action, Color? backColor = null)
        {
            DataGridViewButtonCell dtnC = new DataGridViewButtonCell();
            dtnC.Value = label;
            dtnC.Tag = action;
            // The chained assignment first sets both colours to the given or default back colour;
            // the next line then overrides the selection colour, so a selected button always shows
            // ControlLightLight.
            dtnC.Style.BackColor = dtnC.Style.SelectionBackColor = backColor??SystemColors.ControlLight;
            dtnC.Style.ForeColor = dtnC.Style.SelectionForeColor = SystemColors.ControlText;
            dtnC.Style.SelectionBackColor = SystemColors.ControlLightLight;
            dtnC.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dtnC.FlatStyle = FlatStyle.System;
            return dtnC;
        }

        /// <summary>
        /// Handle button clicks inside of the dataGridView rows
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void dgViewTransfer_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on header row or header column arrive with index -1 and would make the
            // indexer throw.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            if (this.dgViewTransfer.Columns[e.ColumnIndex].Name == "DeleteDetails")
            {
                DataGridViewCell cell = this.dgViewTransfer.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DataGridViewColumn col = this.dgViewTransfer.Columns[e.ColumnIndex];
                if (col.Name == "DeleteDetails")
                {
                    // The Tag set by CreateButton or OnDisplayDetails picks the action; a plain
                    // cell has a null Tag, which falls to the default branch and is only logged.
                    string action = (string)cell.Tag;
                    switch (action)
                    {
                        case "Delete":
                            this.DeleteAction(cell);
                            break;

                        case "Details":
                            this.ErrorDetailsAction(cell);
                            break;

                        case "Resubmit":
                            this.ResubmitAction(cell);
                            break;

                        default:
                            TraceLog.Append(Severity.Warning, "Illegal action \"{0}\" found in action cell", action);
                            break;
                    }

                    // After every action, even an unknown one, the list is reloaded from the
                    // server so rows and buttons reflect the server state.
                    this.UpdateContent(true);
                }
            }
            
        }

        private void ErrorDetailsAction(DataGridViewCell cell)
        {
            DataUpload du = cell.OwningRow.DataBoundItem as DataUpload;

            if (du != null)
            {
                // Retrieves the error details, and set a legend to tell what is happening
                string details = this.FormatError(du);
                // The message asks whether to discard the error; answering Yes only removes the
                // row and item locally, with no server call.
                DialogResultEx result = GETMessageBox.Show(details, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (result == DialogResult.Yes)
                {
                    DataGridViewRow r = this.FindRow(du);
                    lock (this.dgViewTransfer.DataSource)
                    {
                        this.dgViewTransfer.Rows.Remove(r);
                        this.dgViewTransfer.ClearSelection();
                        this.uploadCtrlTransfer.Data.Remove(du);
                    }
                }
            }
            else
            {
                TraceLog.Append(Severity.Warning, "Failed to find data bound item for cell ({0}, {1})", cell.RowIndex, cell.ColumnIndex);
            }
        }


        private string FormatError(DataUpload du)
        {
            // Without a server message the localised text for the status is shown instead, such as
            // the key m_UploadStatus_Error.
            if (string.IsNullOrEmpty(du.ErrorMessage))
                return this._T(string.Format("m_UploadStatus_{0}", du.Status)) + "\n\n" + this._T("m_DiscardErrorMessageConfirmationMessage");
            else
                return this._T(du.ErrorMessage) + "\n\n" + this._T("m_DiscardErrorMessageConfirmationMessage");

         }
        
        private void DeleteAction(DataGridViewCell cell)
        {
            DataUpload du = cell.OwningRow.DataBoundItem as DataUpload;

            if (du == null)
            {
                TraceLog.Append(Severity.Warning, "Failed to find data bound item for cell ({0}, {1})", cell.RowIndex, cell.ColumnIndex);
                return;
            }

            if (GETMessageBox.Show(this._T("m_DeleteUpload"), string.Format(this._T("m_DeleteUploadConfirmationMessage"), du.FileName), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.DeleteFile(du);
                // Buttons are only rebuilt here once the transfer has finished; while it runs, the
                // worker callbacks refresh them.
                if (this .uploadCtrlTransfer.TransferDone )
                    this.RefreshButtonsColumn();
            }
        }

        private void ResubmitAction(DataGridViewCell cell)
        {
            DataUpload du = cell.OwningRow.DataBoundItem as DataUpload;

            if (du != null)
            {
                TraceLog.Append(Severity.Debug, "Resubmitting upload {0}", du);
                MessagingError messagingError;
                if (!this.uploadCtrlTransfer.ResubmitFile(du, out messagingError))
                {
                    this.ManageMessagingError(messagingError, 0);
                }
            }
            else
            {
                TraceLog.Append(Severity.Warning, "Failed to find data bound item for cell ({0}, {1})", cell.RowIndex, cell.ColumnIndex);
                return;
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Handles the Click event of the btnPause control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnPause_Click(object sender, EventArgs e)
        {
            // Setting ActivateBusy and then resetting Locker makes the worker block in
            // OnWaitThread until Start sets the event again.
            this.uploadCtrlTransfer.ActivateBusy = true;
            if (this.uploadCtrlTransfer.ActivateBusy)
            {
                this.uploadCtrlTransfer.Locker.Reset();
            }
        }
        /// <summary>
        /// Handles the Click event of the btnStart control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.uploadCtrlTransfer.ActivateBusy = false;
            if (!this.uploadCtrlTransfer.ActivateBusy)
                this.uploadCtrlTransfer.Locker.Set();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the dgViewTransfer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void dgViewTransfer_SelectionChanged(object sender, System.EventArgs e)
        {
            // Each refresh of the list rebinds the grid, which drops the selection: the upload
            // the user selected is kept by its ID, or itself while it has none (-1 until it ends),
            // which UpdateContent selects again.
            if (!this.refreshing && this.dgViewTransfer.SelectedRows.Count > 0)
                this.selectedFileId = (this.selectedUpload = this.dgViewTransfer.SelectedRows[0].DataBoundItem as DataUpload).ID;
            this.RefreshCancelButtonState();
        }

        private void RefreshCancelButtonState()
        {
            bool cancelState = false;

            foreach (DataGridViewRow row in this.dgViewTransfer.SelectedRows)
            {
                DataUpload du = row.DataBoundItem as DataUpload;

                // Cancel stays enabled if any selected upload is still pending, queued, validating
                // or sending; with no selection it ends disabled.
                if (du.Status == UploadStatus.Pending || du.Status == UploadStatus.Queued ||
                    du.Status == UploadStatus.Validating || du.Status == UploadStatus.Sending)
                {
                    cancelState = true;
                }
            }

            this.btnCancel.Enabled = cancelState;
            this.btnCancel.Invalidate(true);
        }


        #endregion
        #endregion
        #region Handle Context Transfer List
        /// <summary>
        /// Handles the OnDisplayDetails event of the uploadCtrlContext control.
        /// </summary>
        /// <param name="du">The du.</param>
        /// <param name="value">The value.</param>
        private void uploadCtrlTransfer_OnDisplayDetails(DataUpload du, string value)
        {
            if (this.InvokeRequired)
            {
                // Raised by the transfer controller, possibly off the UI thread, so it is
                // marshalled before the grid is touched.
                this.Invoke(new DisplayDetailsDelegate(this.uploadCtrlTransfer_OnDisplayDetails), du, value);
                return;
            }

            // View changes in the progress bar column in dataGridView
            if (this.dgViewTransfer != null && this.dgViewTransfer.Rows.Count > 0)
            {
                DataGridViewRow row = this.FindRow(du);
                DataGridViewButtonCell dtnC = new DataGridViewButtonCell();
                // value is both the action Tag and, prefixed with m_, the translation key for the
                // button text, so it must match a case in CellContentClick to act on a click.
                dtnC.Value = this._T(string.Format("m_{0}", value));
                dtnC.Tag = value;
                // row is null when the upload is not in the grid, and this line would then throw.
                row.Cells["DeleteDetails"] = dtnC;
                this.dgViewTransfer.Invalidate();
            }
        }

        /// <summary>
        /// Finds the row.
        /// </summary>
        /// <param name="du">The du.</param>
        /// <returns></returns>
        private DataGridViewRow FindRow(DataUpload du)
        {
            foreach (DataGridViewRow row in this.dgViewTransfer.Rows)
            {
                // Matches by reference, not by ID, so only the very objects bound to the grid are
                // found.
                if (row.DataBoundItem == du)
                    return row;
            }

            return null;
        }

        private delegate void DisplayDetailsDelegate(DataUpload du, string value);

        /// <summary>
        /// Handles the OnRefreshDisplay event of the uploadCtrlContext control.
        /// </summary>
        private void uploadCtrlTransfer_OnRefreshDisplay()
        {
            // Always uses Invoke because it is only raised from the worker thread; calling it on
            // the UI thread would still work, as Invoke runs directly there.
            this.Invoke(new MethodInvoker(() =>
                {
                    this.UpdateContent(false);
                }));
        }
        /// <summary>
        /// Handles the OnWaitThread event of the uploadCtrlContext control.
        /// </summary>
        private void uploadCtrlTransfer_OnWaitThread()
        {
            // Runs on the worker thread and blocks it while paused, that is, while Locker is
            // reset.
            this.uploadCtrlTransfer.Locker.WaitOne();
        }

        /// <summary>
        /// Handles the OnRefreshProgressBarDG event of the uploadCtrlContext control.
        /// </summary>
        /// <param name="dataUp">The data up.</param>
        private void uploadCtrlTransfer_OnRefreshProgressBarDG(DataUpload dataUp)
        {
            // The percentage is cut to an int for ReportProgress, so 42.9 is reported as 42.
            this.uploadCtrlTransfer.Worker.ReportProgress((int)dataUp.ProgressPercentage, dataUp);
        }

        /// <summary>
        /// Handles the OnTaskCompleted event of the uploadCtrlContext control.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void uploadCtrlTransfer_OnTaskCompleted(RunWorkerCompletedEventArgs e)
        {

            if (e.Cancelled)
            {
                this.toolStripStatusLabelTransfer.Text = this._T("m_UploadCancelled");
            }
            else if (e.Error != null)
            {
                this.toolStripStatusLabelTransfer.Text = this._T("m_TransferError");
                this.ManageExceptionDialog(e.Error);
            }
            else
            {
                // TransferDone is only set on success, which is what lets DeleteAction rebuild the
                // buttons at once afterwards.
                this.uploadCtrlTransfer.TransferDone = true;
                this.toolStripStatusLabelTransfer.Text = this._T("m_TransferSuccess");
                this.btnCancel.Enabled = false;
                this.RefreshButtonsColumn();
            }

            // Runs in every outcome so the list shows final server statuses, and re-enables
            // Refresh, which is disabled while a worker exists.
            this.UpdateContent(true);
            this.btnRefresh.Enabled = true;
        }


        private void dgViewTransfer_Sorted(object sender, EventArgs e)
        {
            // Sorting can recreate the rows and drop the button cells placed in them, so they are
            // rebuilt after each sort.
            RefreshButtonsColumn();
        }
        /// <summary>
        /// Runnings this instance.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is running; otherwise, <c>false</c>.
        /// </value>
        public bool TransfersRunning
        {
            get
            {
                // An empty grid counts as not running, which also skips the cast of a null data
                // source on a fresh grid.
                if (this.dgViewTransfer.Rows.Count == 0)
                    return false;

               
                // Only Processing, Validating, Sending and Queued count as running here; Pending
                // does not, unlike RefreshCancelButtonState.
                List<DataUpload> uploads = new List<DataUpload>((IEnumerable<DataUpload>)this.dgViewTransfer.DataSource);

                //Get all uploaded file with specific status
                 return uploads.Exists(du =>
                                du.Status == UploadStatus.Processing ||
                                du.Status == UploadStatus.Validating ||
                                du.Status == UploadStatus.Sending||
                                du.Status==UploadStatus.Queued
                                );
            }
        }

        /// <summary>
        /// Handles the CellFormatting event of the dgViewTransfer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellFormattingEventArgs"/> instance containing the event data.</param>
        private void dgViewTransfer_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells (index -1) keep their own text.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            switch (this.dgViewTransfer.Columns[e.ColumnIndex].Name)
            {
                case "TransferStatus":
                    // The raw enum value is swapped for its translated text; e.g. Sending becomes
                    // the text for key m_UploadStatus_Sending.
                    e.Value = this._T(String.Format("m_UploadStatus_{0}", e.Value));
                    UploadStatus upl = (this.dgViewTransfer.Rows[e.RowIndex].DataBoundItem as DataUpload).Status;

                    if (upl == UploadStatus.Error)
                    {
                        e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = Color.Red;
                        e.CellStyle.Font = this.boldFont;
                    }

                    e.FormattingApplied = true;
                    break;
            }
        }

        #endregion
        #region Sort and Refresh

        /// <summary>
        /// Updates the content.
        /// </summary>
        /// <param name="fromServer">if set to <c>true</c> [from server].</param>
        internal void UpdateContent(bool fromServer, IList<DataUpload> selectData = null)
        {
            // Guards calls made before the constructor has created the controller.
            if (this.uploadCtrlTransfer == null)
                return;

            if (fromServer)
                this.uploadCtrlTransfer.UpdateTransfersList(this.exanteMode ? 1 : 0, true);

            // Retrieve datas to fill dataGridView
            this.dgViewTransfer.SuspendLayout();
            this.refreshing = true;
            // Asked while the grid still holds its rows: once cleared, it would read no transfer.
            bool running = this.TransfersRunning;
            // Clearing the data source first makes the grid drop its old rows before a fresh copy
            // of the list is bound.
            this.dgViewTransfer.DataSource = null;
            SortableBindingList<DataUpload> newdata = new SortableBindingList<DataUpload>(this.uploadCtrlTransfer.Data);

            // Waiting and Created uploads are only hidden when nothing is running; during a
            // transfer they stay visible as work still to come.
            if (!running)
            {
                List<DataUpload> toRemove = new List<DataUpload>();
                foreach (DataUpload du in newdata)
                {
                    UploadStatus upl = du.Status;
                    if (upl == UploadStatus.Waiting || upl == UploadStatus.Created ) //when upload has not been processed
                        toRemove.Add(du);
                }
                foreach (DataUpload du in toRemove)
                    newdata.Remove(du);
            }

            foreach (DataUpload du in newdata)
            {
                //Force dates refresh for items not yet stored on the server
                if (du.ID < 0)
                    du.UploadDate = DateTime.Now;
            }

            dgViewTransfer.DataSource = newdata;
            dgViewTransfer.ClearSelection();
            // Descending upload date is applied only when the user has chosen no sort, so a chosen
            // sort survives each refresh.
            if (dgViewTransfer.SortedColumn == null && dgViewTransfer.Columns.Contains("UploadDate"))
                dgViewTransfer.Sort(this.dgViewTransfer.Columns["UploadDate"], ListSortDirection.Descending);

            // Rebinding replaces all rows, so the action buttons must be recreated after the data
            // source is set.
            this.RefreshButtonsColumn();
            this.dgViewTransfer.ResumeLayout();

            //Update cancel button availability
            if ((selectData != null) && (selectData.Count > 0))
                this.btnCancel.Enabled = true;
            else
                this.btnCancel.Enabled = false;

            this.refreshing = false;
            if (this.selectedFileId != null)
            {
                DataGridViewRow row = this.selectedFileId < 0 ? this.FindRow(this.selectedUpload) : this.LocateRowByFileId(this.selectedFileId);
                if (row != null)
                {
                    this.dgViewTransfer.CurrentCell = row.Cells[0];
                    // The grid may already stand on that cell: the row and the Cancel button are
                    // set whether or not the selection changes.
                    row.Selected = true;
                    this.RefreshCancelButtonState();
                }
            }

        }

        /// <summary>
        /// Locates the row by file id.
        /// </summary>
        /// <param name="fileid">The fileid.</param>
        /// <returns></returns>
        private DataGridViewRow LocateRowByFileId(int? fileid)
        {
            if (!fileid.HasValue)
                return null;

            foreach (DataGridViewRow row in dgViewTransfer.Rows)
            {
                // Comparing int to int? is false when the nullable is empty, though the HasValue
                // check above already rules that out.
                if ((row.DataBoundItem as DataUpload).ID == fileid)
                    return row;
            }

            return null;
        }


        /// <summary>
        /// Handles the CellContentDoubleClick event of the dgViewTransfer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void dgViewTransfer_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

             if (e.ColumnIndex < 0)
                return;


             DataGridViewCell cell = this.dgViewTransfer.Rows[e.RowIndex].Cells[e.ColumnIndex];

             DataUpload du = cell.OwningRow.DataBoundItem as DataUpload;
             
             // The user id chunk is URL-encoded because it goes into the query string; the file id
             // is a plain integer.
             string url = ClientSettings.ServerURL + "/UploadXMLService.svc/GetUploadXMLFile?cidstring=" + HttpUtility.UrlEncode(Com.Sydevan.GET.MessagingLayer.Messaging.UserID.Chunk) + "&fileId=" + du.ID.ToString();
             // Starting a URL opens it in the default browser, which downloads the uploaded file
             // from the server.
             Process.Start(url);
		}
        #endregion
        #region Refresh
        /// <summary>
        /// Handles the Click event of the btnRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // A refresh from the server is skipped while a worker exists, so it cannot interfere
            // with an ongoing transfer.
            if (this.uploadCtrlTransfer.Worker==null)
                this.UpdateContent(true);
        }


        #endregion
    
        private void UploadTransferXMLWindow_Shown(object sender, EventArgs e)
        {
            // While a worker exists, Refresh stays disabled and the first fill uses local data
            // only; OnTaskCompleted re-enables it.
            this.btnRefresh.Enabled = this .uploadCtrlTransfer.Worker == null ;
            this.UpdateContent(this.uploadCtrlTransfer .Worker == null);
        }

    
    }
}
