/*
 * Validates one XML file against a compressed XSD schema, which it fetches by database id through
 * the messaging layer, and shows the outcome in a docking window. Showing the window starts a
 * BackgroundWorker. Its DoWork runs ProcessXsdValidationResults, which reads the file through a
 * schema-validating reader and reports byte progress to the bar and label. Validation events
 * raised on the worker thread pass through AddValidationMessage, which increments the shared
 * errorCount and warningCount fields and writes to the list box through UpdateLog, which marshals
 * onto the UI thread. When the run completes, a verdict is logged from those counters and the
 * worker is cleared. While the worker is busy the window cannot be closed, and Cancel only sets a
 * flag that the read loop polls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Web.Services.Protocols;
using System.Threading;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.UploadXML;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.UploadXml
{
    /// <summary>
    /// A dialog window to show file validation results
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class ValidationDescriptionDialog : GETWindow
    {
        #region Variables

        /// <summary>
        /// Full path of the XML file to validate. It is set by the parameterised constructor only
        /// when xsdDbId is not null, and otherwise stays empty.
        /// </summary>
        private string _xmlFileFullPahtName = string.Empty;
        /// <summary>
        /// Database id of the schema. It stays -1 unless the parameterised constructor receives a
        /// non-null value, and ProcessXsdValidationResults casts it to int.
        /// </summary>
        private int? _xsdDbId = -1;
        private string _xsdFileName = string.Empty;

        //XSD validation 
        private int errorCount = 0;
        /// <summary>
        /// Together with errorCount, this counter is incremented on the worker thread and read by
        /// the completion handler on the UI thread. Any nonzero total makes the run report the file
        /// as invalid, so warnings count against the file too.
        /// </summary>
        private int warningCount = 0;

        /// <summary>
        /// Non-null only from StartValidationAsync until RunWorkerCompleted finishes. The null
        /// check guards against a second concurrent run, and FormClosing and the Cancel button
        /// depend on it as well.
        /// </summary>
        BackgroundWorker worker = null;

        #endregion

        #region Designer variables

        private IContainer components = null;
        private ListBox listBox1;
        private ProgressBar pbValidation;
        private Label lblProgressText;
        private Button btnCancel;
        private Panel panel1;

        #endregion

        #region Constructors
        public ValidationDescriptionDialog()
        {
            InitializeComponent();
            Icon = GETWindow.FromBitmap(GeneralResources.webservice);
            this.Translate();
            MessagingError ret = new MessagingError(ResponseStatus.Success);
        }

        /// <summary>
        /// Chains to the default constructor first, so the controls and translation exist before
        /// the fields are set. If xsdDbId is null, all three fields keep their defaults.
        /// </summary>
        public ValidationDescriptionDialog(string xsdFileName, int? xsdDbId, string xmlFileFullPahtName, bool includeWarnings)
            : this()
        {
            // Get the right ValSetId for the given descriptions set ID and XML full pathname
            if (xsdDbId != null)
            {
                _xsdDbId = xsdDbId;
                _xmlFileFullPahtName = xmlFileFullPahtName;
                _xsdFileName = xsdFileName;
            }
        }
        #endregion

        #region Class methods

        /// <summary>
        /// Thread-safe way of adding a new lines to the
        /// log of validation messages
        /// </summary>
        /// <param name="text">The text we have to add to the log</param>

        private delegate void UpdateLogDelegate(string text);

        /// <summary>
        /// Can be called from any thread. Off the UI thread, Invoke re-enters this method
        /// synchronously on the UI thread, and the early return stops the line from being added
        /// twice.
        /// </summary>
        private void UpdateLog(string text)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateLogDelegate(this.UpdateLog), new object[] { text });
                return;
            }
            this.listBox1.Items.Add(text);
            // Gives the number of whole rows that fit in the list. For example, with 31 visible
            // rows and 100 items, TopIndex becomes 70, so the newest line stays in view. Math.Max
            // clamps the result to 0 while the list is shorter than the view.
            int visibleItems = this.listBox1.ClientSize.Height / this.listBox1.ItemHeight;
            this.listBox1.TopIndex = Math.Max(this.listBox1.Items.Count - visibleItems + 1, 0);
            Application.DoEvents();
        }

        /// <summary>
        /// Selects which counter the string overload of AddValidationMessage increments. INFO logs
        /// the text without counting it.
        /// </summary>
        private enum MessageType
        {
            INFO,
            WARNING,
            ERROR
        }

        private void AddValidationMessage(string text, MessageType messageType)
        {
            UpdateLog(text);
            switch (messageType)
            {
                case MessageType.ERROR:
                    errorCount++;
                    break;
                case MessageType.WARNING:
                    warningCount++;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the line from a translated template, passing the message, line number and
        /// position of the schema exception. Severity has only the Error and Warning values, so one
        /// of the two branches always fills sentText.
        /// </summary>
        private void AddValidationMessage(System.Xml.Schema.ValidationEventArgs e)
        {
            string sentText = string.Empty;

            if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
            {
                errorCount++;
                sentText = string.Format(_T("m_xmlValidationError"), e.Message, e.Exception.LineNumber.ToString(), e.Exception.LinePosition.ToString());
            }

            if (e.Severity == System.Xml.Schema.XmlSeverityType.Warning)
            {
                warningCount++;
                sentText = string.Format(_T("m_xmlValidationWarning"), e.Message, e.Exception.LineNumber.ToString(), e.Exception.LinePosition.ToString());
            }

            UpdateLog(sentText);
        }

        /// <summary>
        /// Treats any exception as a validation error, logs its full ToString text and increments
        /// errorCount.
        /// </summary>
        private void AddValidationMessage(Exception e)
        {
            UpdateLog(string.Format(_T("m_genXmlException"), e.ToString()));
            errorCount++;
        }

        /// <summary>
        /// Wires all three handlers before RunWorkerAsync so that no early event is missed. If a
        /// run already exists, the method does nothing.
        /// </summary>
        private void StartValidationAsync()
        {
            if (worker == null)
            {
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerAsync();

                btnCancel.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Any exception that escapes surfaces as e.Error in
        /// worker_RunWorkerCompleted, not as a crash.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker object that raised this event.
            ProcessXsdValidationResults(sender as BackgroundWorker, e);
        }

        /// <summary>
        /// Handles exactly one of three outcomes: an exception, a cancellation or a normal finish.
        /// Clearing worker at the end is what lets FormClosing allow the window to close.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // First, handle the case where an exception was thrown.
            btnCancel.Enabled = false;

            if (e.Error != null)
            {
                ManageExceptionDialogStatic(this, e.Error);
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user canceled the  operation.
                // Note that due to a race condition in  the DoWork event handler, the Cancelled
                // flag may not have been set, even though CancelAsync was called.
                UpdateLog(_T("m_ValidationCancelled"));
                // Resets the progress display so that a cancelled run does not leave a partial
                // percentage on screen.
                lblProgressText.Text = "0 / 0";
                pbValidation.Value = 0;
            }
            else
            {
                //Finally, handle the case where the operation succeeded.
                if (e.Result != null)
                    if (e.Result is MessagingError)
                        ManageMessagingError(e.Result as MessagingError, 0);

                // The counters also rise when the schema fetch fails or the XML file is missing,
                // so those early returns end here as "invalid file" rather than "valid file".
                if (errorCount + warningCount > 0)
                {
                    UpdateLog(_T("m_invalidFile"));
                }
                else
                {
                    UpdateLog(_T("m_validFile"));
                }
            }
            worker = null;
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A percentage of -1 is a convention of this window: UserState then holds a log line,
            // not a progress caption. ProcessXsdValidationResults uses it for the start message
            // and the not-found message.
            if (e.ProgressPercentage == -1)
            {
                UpdateLog((string)e.UserState);
                return;
            }
            lblProgressText.Text = (string)e.UserState;
            pbValidation.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Steps in order: configure the reader settings, fetch the schema record, check that the
        /// XML file exists, decompress and register the schema, then stream the file node by node.
        /// The early returns leave Cancel unset, so they complete as a normal run with raised
        /// counters.
        /// </summary>
        private void ProcessXsdValidationResults(BackgroundWorker worker, DoWorkEventArgs args)
        {
            FileInfo fileInfo = null;

            //Validate the XML file against XSD def and report progress
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;

            // Removing before adding ensures the handler is subscribed at most once. On this fresh
            // settings object the removal has no effect.
            settings.ValidationEventHandler -= new ValidationEventHandler(settings_ValidationEventHandler);
            settings.ValidationEventHandler += new ValidationEventHandler(settings_ValidationEventHandler);
            settings.ValidationType = ValidationType.Schema; //If not specified doesn't do validation!  
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

            MessagingError ret = new MessagingError(ResponseStatus.Success);
            // We get it from the Master Db, because it is what was in the DB in the user end and it is the same data.

            UploadXsd uploadXSD = Messaging.GetUploadXsdById(out ret, (int)_xsdDbId);

            // Hands the messaging failure back through Result, so that worker_RunWorkerCompleted
            // reports it on the UI thread.
            if (ret.Status != ResponseStatus.Success)
            {
                args.Result = ret; // A messaging Error is returned to refrain Msgs Layer from use Label because, it is running under a Backgrnd worker.
                errorCount++;
                return;
            }

            string xmlFileName = string.Empty;

            if (!string.IsNullOrEmpty(_xmlFileFullPahtName) && File.Exists(_xmlFileFullPahtName))
            {
                fileInfo = new FileInfo(_xmlFileFullPahtName);
                xmlFileName = fileInfo.Name;

                worker.ReportProgress(-1, string.Format(_T("m_startValMsg"), xmlFileName, _xsdFileName));
            }
            else
            {
                worker.ReportProgress(-1, string.Format(_T("m_FileNotFound"), _xmlFileFullPahtName));
                errorCount++;
                return;
            }

            // UnCompressFile returns null for empty or unreadable data. The MemoryStream
            // constructor then throws ArgumentNullException, which reaches the completion handler
            // as e.Error.
            byte[] content = UploadCtrl.UnCompressFile(uploadXSD.File_Content);
           
            string strFileXSD = System.Text.Encoding.Default.GetString(content);
            
            //Read XSD from DB purpose
            MemoryStream memoryStream = new MemoryStream(content);
            StreamReader sreader = new StreamReader(memoryStream);
            XmlReader xreader = XmlReader.Create(sreader);

            settings.Schemas.Add(null, xreader); //null means get targetNamespace from Schema  

            // Create a stream so we can ready the XML contents of the file passed in to it
            // This is required because the file is open with eclusive rights by the OS while the xreader is trying to read it opening again
            FileStream fs = new FileStream(_xmlFileFullPahtName, FileMode.Open, FileAccess.Read, FileShare.Read);

            try
            {
                // Validation events fire synchronously inside each r.Read call on this worker
                // thread, and they reach the counters through settings_ValidationEventHandler.
                XmlReader r = XmlReader.Create(fs, settings);

                int progressedPercentage = 0;
                int currPercentage = 0;

                while (r.Read())
                {
                    // Measures progress in stream bytes, not parsed nodes, and the reader's
                    // buffering lets Position run ahead of parsing. For example, a 1,000,000-byte
                    // file at Position 250,000 gives 25. A report is sent only when the integer
                    // percentage rises, so there are at most 100 reports.
                    currPercentage = (int)(100 * fs.Position / fs.Length);
                    if (currPercentage > progressedPercentage)
                    {
                        progressedPercentage = currPercentage;
                        worker.ReportProgress(currPercentage, string.Format(@"{0} / {1}", Util.ToByteUnit(fs.Position), Util.ToByteUnit(fs.Length)));
                    }
                    // Checked after every node. Setting args.Cancel is what makes e.Cancelled true
                    // in the completion handler.
                    if (worker.CancellationPending)
                    {
                        args.Cancel = true;
                        break;
                    }
                }

                // No error
                args.Result = null;
            }
            finally
            {
                // Closes the file whether the loop finishes, breaks or throws. A reader exception
                // still propagates to e.Error.
                fs.Close();
            }
        }

        /// <summary>
        /// Called on the worker thread during XmlReader.Read for every schema error or warning.
        /// </summary>
        void settings_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            AddValidationMessage(e);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Validation starts only once the window is actually on screen, so progress events have
        /// visible controls to update.
        /// </summary>
        void ValidationDescriptionDialog_Shown(object sender, EventArgs e)
        {
            StartValidationAsync();
        }

        /// <summary>
        /// Refuses to close while the run is busy, and shows a warning instead.
        /// </summary>
        void ValidationDescriptionDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (worker != null && worker.IsBusy)
            {
                e.Cancel = true;
                // NO, you can't close it until it finishes its job
                GETMessageBox.Show(_T("m_ValidationStillRunning"), MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// CancelAsync only sets CancellationPending. The read loop notices it at the next node, so
        /// the log may show "cancelling" before the run stops.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (worker != null)
            {
                UpdateLog(_T("m_Cancelling"));
                worker.CancelAsync();
            }
        }
        #endregion

        #region Designer code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.pbValidation = new System.Windows.Forms.ProgressBar();
            this.lblProgressText = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(8, 8);
            this.listBox1.Name = "listBox1";
            this.listBox1.ScrollAlwaysVisible = true;
            this.listBox1.Size = new System.Drawing.Size(756, 415);
            this.listBox1.TabIndex = 4;
            // 
            // pbValidation
            // 
            this.pbValidation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pbValidation.Location = new System.Drawing.Point(3, 13);
            this.pbValidation.Name = "pbValidation";
            this.pbValidation.Size = new System.Drawing.Size(515, 13);
            this.pbValidation.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbValidation.TabIndex = 5;
            // 
            // lblProgressText
            // 
            this.lblProgressText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblProgressText.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblProgressText.Location = new System.Drawing.Point(524, 11);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(124, 16);
            this.lblProgressText.TabIndex = 6;
            this.lblProgressText.Text = "0 / 0";
            this.lblProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Enabled = false;
            this.btnCancel.Image = GeneralResources.delete;
            this.btnCancel.Location = new System.Drawing.Point(654, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(102, 29);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "m_Cancel";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblProgressText);
            this.panel1.Controls.Add(this.pbValidation);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(8, 423);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(756, 39);
            this.panel1.TabIndex = 8;
            // 
            // ValidationDescriptionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(772, 470);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.panel1);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidationDescriptionDialog";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "m_XmlValidationResults";
            this.Text = "m_XmlValidationResults";
            this.ToolTipText = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ValidationDescriptionDialog_FormClosing);
            this.Shown += new System.EventHandler(this.ValidationDescriptionDialog_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
