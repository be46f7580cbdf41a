/*
 * Runs a list of file uploads on one background worker. Each queued item in Data is checked
 * against its schema and operator ID, then registered with the server through BeginDataUpload. It
 * is then compressed in memory, sent in 32768-byte blocks plus a shorter tail, and closed with
 * EndDataUpload carrying an MD5 of the compressed bytes. Items move through UploadStatus values
 * from Queued through CheckingSchema, CheckedSchema, Compress and Transfer to whatever the server
 * returns, and a Cancelled status set by CancelUpload makes the worker drop the item at its next
 * check. Progress reaches subscribers through BackgroundWorker.ReportProgress and through events
 * the worker raises directly on its own thread. Each CreateBackgroundWorker call makes one pass
 * over Data, and the worker clears itself when done, so a later call starts a fresh pass.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Collections.Generic;
using FileUpload_GetClientWindowsApp;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using System.Security.Cryptography;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Xml.Schema;
using System.Text;
using System.Threading;

namespace Com.Sydevan.GET.ClientApp.Windows.UploadXML
{
    /// <summary>
    /// Holds no reference to any form and reports only through its events, so the UI has to
    /// subscribe before CreateBackgroundWorker starts a pass.
    /// </summary>
    public class UploadCtrlTransfer
    {
        //ManualResetEvent for the asynchronous upload data
        private ManualResetEvent locker = new ManualResetEvent(true);

        #region off

        #region BackgroundWorker

        /// <summary>
        /// Null until CreateBackgroundWorker runs and null again after bw_RunWorkerCompleted; this
        /// null test is what stops a second pass from starting while one is running.
        /// </summary>
        private BackgroundWorker bw;
        private bool activateBusy;
        /// <summary>
        /// Backing delegates for the public events below; CompressAllFilesAndSendToDB invokes
        /// onWaitThread and onRefreshProgressBarDG directly, so their handlers run on the worker
        /// thread.
        /// </summary>
        event Action onProgressRefresh;
        event Action<RunWorkerCompletedEventArgs> onTaskCompleted;
        event Action onWaitThread;
        event Action<DataUpload> onRefreshProgressBarDG;

        /// <summary>
        /// an event to refresh the progress bar
        /// </summary>
        public event Action OnProgressRefresh
        {
            add
            {
                // Lock-free subscribe: take a snapshot, build the combined delegate, and publish
                // it only if the field still holds that snapshot. If another thread changed the
                // field meanwhile, CompareExchange returns the newer value and the loop retries
                // with it, so no concurrent subscription is lost.
                Action handler = this.onProgressRefresh;

                Action wrapper;

                do
                {

                    wrapper = handler;

                    Action newHandler = (Action)Delegate.Combine(wrapper, value);

                    // CompareExchange returns the field's value from before the call; when that
                    // equals wrapper, the swap took place and the loop ends.
                    handler = Interlocked.CompareExchange(ref onProgressRefresh, newHandler, wrapper);

                }
                while (!Object.ReferenceEquals(handler, wrapper));

            }
            remove
            {
                // Same retry loop for unsubscribing; Delegate.Remove drops the last occurrence of
                // value and leaves the list unchanged when value is not subscribed.
                Action handler = this.onProgressRefresh;

                Action wrapper;

                do
                {
                    wrapper = handler;

                    Action newHandler = (Action)Delegate.Remove(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onProgressRefresh, newHandler, wrapper);

                } while (!Object.ReferenceEquals(handler, wrapper));

            }
        }

        public event Action<RunWorkerCompletedEventArgs> OnTaskCompleted
        {
            // Same compare-and-swap retry as OnProgressRefresh; handlers receive the worker's
            // RunWorkerCompletedEventArgs, including e.Error when the pass threw.
            add
            {
                Action<RunWorkerCompletedEventArgs> handler = this.onTaskCompleted;

                Action<RunWorkerCompletedEventArgs> wrapper;

                do
                {

                    wrapper = handler;

                    Action<RunWorkerCompletedEventArgs> newHandler = (Action<RunWorkerCompletedEventArgs>)Delegate.Combine(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onTaskCompleted, newHandler, wrapper);

                }
                while (!Object.ReferenceEquals(handler, wrapper));

            }
            remove
            {
                Action<RunWorkerCompletedEventArgs> handler = this.onTaskCompleted;

                Action<RunWorkerCompletedEventArgs> wrapper;

                do
                {
                    wrapper = handler;

                    Action<RunWorkerCompletedEventArgs> newHandler = (Action<RunWorkerCompletedEventArgs>)Delegate.Remove(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onTaskCompleted, newHandler, wrapper);

                } while (!Object.ReferenceEquals(handler, wrapper));

            }
        }

        /// <summary>
        /// an event raised
        /// </summary>
        public event Action OnWaitThread
        {
            // Handlers are called synchronously before each 32768-byte block is sent, so a handler
            // that blocks pauses the transfer at a block boundary.
            add
            {
                Action handler = this.onWaitThread;

                Action wrapper;

                do
                {

                    wrapper = handler;

                    Action newHandler = (Action)Delegate.Combine(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onWaitThread, newHandler, wrapper);

                }
                while (!Object.ReferenceEquals(handler, wrapper));

            }
            remove
            {
                Action handler = this.onWaitThread;

                Action wrapper;

                do
                {
                    wrapper = handler;

                    Action newHandler = (Action)Delegate.Remove(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onWaitThread, newHandler, wrapper);

                } while (!Object.ReferenceEquals(handler, wrapper));

            }
        }

        public event Action<DataUpload> OnRefreshProgressBarDG
        {
            // Raised from the worker thread, not through ReportProgress, so a handler that touches
            // controls must marshal to the UI thread itself.
            add
            {
                Action<DataUpload> handler = this.onRefreshProgressBarDG;

                Action<DataUpload> wrapper;

                do
                {

                    wrapper = handler;

                    Action<DataUpload> newHandler = (Action<DataUpload>)Delegate.Combine(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onRefreshProgressBarDG, newHandler, wrapper);

                }
                while (!Object.ReferenceEquals(handler, wrapper));

            }
            remove
            {
                Action<DataUpload> handler = this.onRefreshProgressBarDG;

                Action<DataUpload> wrapper;

                do
                {
                    wrapper = handler;

                    Action<DataUpload> newHandler = (Action<DataUpload>)Delegate.Remove(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onRefreshProgressBarDG, newHandler, wrapper);

                } while (!Object.ReferenceEquals(handler, wrapper));

            }
        }

        /// <summary>
        /// to activate the busy indicator
        /// </summary>
        public bool ActivateBusy
        {
            set { this.activateBusy = value; }

            get { return activateBusy; }
        }

        /// <summary>
        /// manage the synchronization
        /// </summary>
        public ManualResetEvent Locker
        {
            // Nothing in this class waits on or signals this event object; the setter only swaps
            // which one subscribers share.
            get { return locker; }
            set { locker = value; }
        }

        /// <summary>
        /// this background Worker will be in charge to control all the file transfers
        /// </summary>
        public BackgroundWorker Worker
        {
            get
            {
                // Null before the first CreateBackgroundWorker call and after each completed pass.
                return bw;
            }
        }

        /// <summary>
        /// This method creates our background worker for process all the file transtransfers . 
        /// We have to be careful use this method only one time and at the beginning 
        /// </summary>
        public void CreateBackgroundWorker()
        {
            // Reset even when a worker already exists and no new pass is started.
            TransferDone = false;

            // A call while a pass is running does nothing beyond the TransferDone reset.
            if (bw == null)
            {
                bw = new BackgroundWorker();
                // Needed because the worker calls bw.ReportProgress, which throws
                // InvalidOperationException when this flag is false.
                bw.WorkerReportsProgress = true;
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

                if (!(bw.IsBusy))
                {
                    bw.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Process all the transfers and compress each file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // An exception escaping this call ends the pass and reaches bw_RunWorkerCompleted as
            // e.Error instead of being thrown here.
            CompressAllFilesAndSendToDB(worker);

            // Checked only once, after the whole list has been processed.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raised when the task progress has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage and the DataUpload passed to ReportProgress are not forwarded;
            // subscribers only learn that something changed and must re-read Data.
            if (onProgressRefresh != null)
                onProgressRefresh();
        }

        /// <summary>
        /// CALLEDA WHEN THE TASK completes
        /// thiis is the last function to be invoked in backgroundworker method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handlers run before bw is cleared, so inside them Worker still returns the finished
            // worker.
            if (onTaskCompleted != null)
                onTaskCompleted(e);

            // Clearing the field lets the next CreateBackgroundWorker call build and start a new
            // worker.
            bw = null;
        }

        #endregion  //Background Worker

        #region Refresh transfers

        /// <summary>
        /// Both are invoked from the worker thread inside CompressAllFilesAndSendToDB.
        /// </summary>
        event Action<DataUpload, string> onDisplayDetails;
        event Action onRefreshDisplay;

        /// <summary>
        /// Display the details by triggerring this event
        /// </summary>
        public event Action<DataUpload, string> OnDisplayDetails
        {
            add
            {
                // Same compare-and-swap loop as OnProgressRefresh; the worker passes either
                // "Details" or "Delete" as the string argument.
                Action<DataUpload, string> handler = this.onDisplayDetails;

                Action<DataUpload, string> wrapper;

                do
                {

                    wrapper = handler;

                    Action<DataUpload, string> newHandler = (Action<DataUpload, string>)Delegate.Combine(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onDisplayDetails, newHandler, wrapper);

                }
                while (!Object.ReferenceEquals(handler, wrapper));

            }
            remove
            {
                Action<DataUpload, string> handler = this.onDisplayDetails;

                Action<DataUpload, string> wrapper;

                do
                {
                    wrapper = handler;

                    Action<DataUpload, string> newHandler = (Action<DataUpload, string>)Delegate.Remove(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onDisplayDetails, newHandler, wrapper);

                } while (!Object.ReferenceEquals(handler, wrapper));

            }
        }

        /// <summary>
        /// Display the details by triggerring this event
        /// </summary>
        public event Action OnRefreshDisplay
        {
            // Raised after each BeginDataUpload call, whether the server accepted the item or not;
            // resumed items do not raise it.
            add
            {
                Action handler = this.onRefreshDisplay;

                Action wrapper;

                do
                {

                    wrapper = handler;

                    Action newHandler = (Action)Delegate.Combine(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onRefreshDisplay, newHandler, wrapper);

                }
                while (!Object.ReferenceEquals(handler, wrapper));

            }
            remove
            {
                Action handler = this.onRefreshDisplay;

                Action wrapper;

                do
                {
                    wrapper = handler;

                    Action newHandler = (Action)Delegate.Remove(wrapper, value);

                    handler = Interlocked.CompareExchange(ref onRefreshDisplay, newHandler, wrapper);

                } while (!Object.ReferenceEquals(handler, wrapper));

            }
        }

        //tell when the transfer progress is done
        private bool transferDone;
        /// <summary>
        /// Within this class it is only reset to false, in CreateBackgroundWorker.
        /// </summary>
        public bool TransferDone
        {
            set { transferDone = value; }
            get { return transferDone; }
        }

        /// <summary>
        /// Negative IDs mark items known only locally; non-negative IDs are server document IDs
        /// taken from BeginDataUpload or EndDataUpload replies.
        /// </summary>
        IList<DataUpload> data = new List<DataUpload>();
        public IList<DataUpload> Data
        {
            get { return data; }
            // Replaces the reference; a pass already running keeps enumerating the list it started
            // with, because foreach reads Data once.
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// To update the transfer list
        /// </summary>
        public int TotalData
        {
            // Returns 0 when Data has been set to null.
            get { return (Data != null) ? Data.Count : 0; }
        }

        /// <summary>
        /// in case the user delete one transfer , try update the list  
        /// </summary>
        /// <param name="forgroups"></param>
        public void UpdateTransfersList(int xsd_type, bool forgroups = true)
        {
            // Only a starting value; GetUploadedFilesList must assign its out argument, which
            // overwrites it.
            MessagingError err = new MessagingError(ResponseStatus.Ok, null, null, 0);

            DataUpload[] duList = Messaging.GetUploadedFilesList(forgroups ,xsd_type, out err);

            if (err.Status == ResponseStatus.Ok)
            {

                // Server items come first, then local items with a negative ID, which the server
                // does not have yet. Example: with server items 7 and 9 and local items -1 and 7,
                // the result is 7, 9, -1, and the local 7 is replaced by the server copy.
                IList<DataUpload> mergedList = new List<DataUpload>(duList);

                if (Data != null)
                    foreach (DataUpload du in Data)
                        if (du.ID < 0)
                            mergedList.Add(du);

                // Swaps the reference instead of editing the old list, so on the failure path
                // below Data stays as it was.
                Data = mergedList;
            }
            else
            {
                ///Add in the log file 
                TraceLog.Append(Severity.Error, "Failed to get uploads history list; {0}", err.Status);
                // Only a Fail status also logs the exception; other error statuses log just the
                // status above.
                if (err.Status == ResponseStatus.Fail)
                    TraceLog.Append(Severity.Error, err.Exception);
            }
        }

        /// <summary>
        /// Add all the transfer and display its progress
        /// </summary>
        /// <param name="newTransfers"></param>
        public void EnqueueFileTransfers(IList<DataUpload> newTransfers)
        {
            // When Data is null, the caller's own list becomes Data, so later Add calls also
            // change the caller's list.
            if (Data == null)
                Data = newTransfers;
            else
            {
                // Appends in the given order after existing items without checking for duplicates.
                foreach (DataUpload du in newTransfers)
                {
                    Data.Add(du);
                }
            }
        }

        /// <summary>
        /// Delete a file
        /// </summary>
        public bool DeleteFile(DataUpload onedata, out MessagingError err)
        {
            bool result = true;

            try
            {
                // The server reply sets both the return value and the item's Status.
                UploadStatusInfo uploadinfo =
                  Messaging.DeleteUploadedFile(out err, onedata.ID);

                result = uploadinfo.Result;
                onedata.Status = uploadinfo.Status;
            }
            catch (Exception e)
            {
                // Turns any exception into a Fail error so callers have one error path through
                // err; assigning it here also satisfies the out parameter.
                err = new MessagingError(ResponseStatus.Fail, e, e.Message, 0);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Resubmit the file back to queue. 
        /// </summary>
        /// <param name="onedata"></param>
        /// <returns></returns>
        public bool ResubmitFile(DataUpload onedata, out MessagingError err)
        {
            bool result = true;
            try
            {
                UploadStatusInfo uploadinfo = Messaging.ResubmitUploadedFile(out err, onedata.ID);

                // A non-Ok reply marks the item Fail locally without reading uploadinfo.
                if (err.Status == ResponseStatus.Ok)
                {
                    result = uploadinfo.Result;
                    onedata.Status = uploadinfo.Status;
                }
                else
                {
                    result = false;
                    onedata.Status = UploadStatus.Fail;
                }
            }
            catch (Exception e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message, 0);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Cancel the upload.
        /// </summary>
        /// <param name="du"></param>
        /// <returns></returns>
        public bool CancelUpload(DataUpload du)
        {
            // Any status other than Success and Cancelled passes this test. The worker sees the
            // new status at its next Cancelled check and skips the rest of that item.
            if (du.Status == UploadStatus.InProgress || du.Status != UploadStatus.Success && du.Status != UploadStatus.Cancelled)
            {
                // Only the local object changes; nothing is sent to the server here.
                du.Status = UploadStatus.Cancelled;
                return true;
            }

            return false;
        }

        /// <summary>
        /// method to determine the status of the whole transfers and return a boolean  
        /// </summary>
        /// <returns></returns>
        public bool CheckStatusFilesAlreadyUploaded()
        {
            // Becomes true once any item is registered as Queued; items whose reply is not Queued
            // keep ID -1 and their old status.
            bool returnValue = false;

            if (data != null)
            {
                MessagingError err;
                UploadStatusInfo[] uploadinfo;

                foreach (DataUpload du in data)
                {
                    // Only exactly -1 counts as never registered; other negative IDs are left
                    // alone.
                    if (du.ID == -1)
                    {
                        UploadCtrl.GetMD5File(du);
                        // Only the first entry of the reply is read.
                        uploadinfo = Messaging.BeginDataUpload(du, out err);

                        if (uploadinfo[0].Status == UploadStatus.Queued)
                        {
                            du.Status = uploadinfo[0].Status;
                            returnValue = true;
                            // Storing the server ID moves the item into the resume path of
                            // CompressAllFilesAndSendToDB, which treats ID > -1 as already
                            // registered.
                            du.ID = uploadinfo[0].DocumentId;
                        }
                    }
                }
            }

            return returnValue;
        }

        #endregion // Refresh transfers

        #region FILE UPLOAD TRANSFER METHODS

        /// <summary>
        /// SEND  MD5 CHECKSUM VALUE OF THE ZIPED FILE 
        /// </summary>
        /// <param name="worker"></param>
        public void CompressAllFilesAndSendToDB(BackgroundWorker worker)
        {
            // One pass over Data, item by item: skip finished items, validate the XML, register
            // with BeginDataUpload unless resuming, compress, send the blocks, then close with
            // EndDataUpload. Progress goes through the bw field, not the worker argument, so this
            // needs the worker made by CreateBackgroundWorker.
            if (Data != null)
            {
                int i = 0;

                foreach (DataUpload du in Data)
                {
                    // Finished items are skipped, and any old error text on them is cleared.
                    if (du.Status == UploadStatus.Cancelled || du.Status == UploadStatus.Success)
                    {
                        du.ErrorMessage = null;
                        i++;
                        continue;
                    }
                    else
                    {
                        string path = du.FileUploadPath + "\\" + du.FileName;

                        int blocknumber = 0;
                        bool blocktransferred = false;

                        // A non-negative ID means the server already has a document, and Totalbyte
                        // / 32768 gives the number of whole blocks treated as received. Example:
                        // Totalbyte 100000 gives 3, so blocks 0 to 2 are skipped and sending
                        // resumes at block 3.
                        if (du.ID > -1)
                        {
                            blocknumber = Convert.ToInt32(du.Totalbyte / 32768L);
                            blocktransferred = true;
                        }

                        // Catches a cancel that arrived after the check at the top of the loop.
                        if (du.Status == UploadStatus.Cancelled) continue;

                        // first check if file is already compressed or not 
                        if (du.Status == UploadStatus.Queued)
                        {
                            // Only Queued or CheckingSchema items go through validation; an item
                            // in any other state, such as Fail, skips both validation and upload
                            // in this pass.
                            du.Status = UploadStatus.CheckingSchema;
                            du.ProgressPercentage = 0;

                            // The cast is needed because ProgressPercentage is nullable; it was
                            // just set, so 0 is reported.
                            bw.ReportProgress((int)du.ProgressPercentage, du);

                        }

                        //This indicates whether this upload data is valid or not 
                        //The file can have one of the following issing: schema not found, opid not found

                        bool isValid = true;

                        if (du.Status == UploadStatus.CheckingSchema)
                        {
                            XmlMetaInfo xmlMetaInfo = null;

                            try
                            {
                                // CheckXsd returns the schema result and fills xmlMetaInfo from
                                // the file; the operator ID tests below then decide on top of that
                                // result.
                                isValid = UploadCtrl.CheckXsd(path, du.XsdId, out xmlMetaInfo, this, du);

                                if (string.IsNullOrEmpty(du.OpID))
                                {
                                    isValid = false;
                                    du.ErrorMessage = TranslationDictionary.TranslateKey("m_UploadError_NoOPIDFoundInXml"); 
                                }
                                else if (!string.Equals(xmlMetaInfo.OP, du.OpID, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // A mismatch sets Fail directly while isValid keeps CheckXsd's
                                    // result. The item still skips the upload, since its status is
                                    // no longer CheckingSchema, but the Details event below fires
                                    // only when isValid is false.
                                    du.Status = UploadStatus.Fail;
                                    du.ErrorMessage = string.Format
                                        (TranslationDictionary.TranslateKey("m_UploadError_OpIdMismatch"), 
                                        du.OpID, xmlMetaInfo.OP);
                                }
                                else if (!Messaging.Descriptor.Profile.AllTags.Contains(du.OpID))
                                {
                                    // AllTags is the semicolon-separated text also passed to
                                    // FormatOpIds, so Contains here is a substring test on that
                                    // text.
                                    isValid = false;
                                    du.ErrorMessage = string.Format
                                        (TranslationDictionary.TranslateKey("m_UploadError_InvalidOpId"), 
                                        du.OpID, FormatOpIds(Messaging.Descriptor.Profile.AllTags));
                                }

                                // Runs after every test, so the item takes the operator ID read
                                // from the file even when a test failed.
                                du.OpID = xmlMetaInfo.OP;

                            }
                            //When the embedded schema is not found
                            catch (XmlSchemaException schemaException)
                            {
                                // Keeps the schema line and column so the user can locate the
                                // failing spot in the XML.
                                du.ErrorMessage = string.Format("{0}\n\n(Line {1}, Col {2})", schemaException.Message, schemaException.LineNumber, schemaException.LinePosition);
                                isValid = false;
                            }
                            //When other exceptions occur
                            catch (Exception exception)
                            {
                                du.ErrorMessage = exception.Message;
                                isValid = false;
                            }
                        }
                        else if (du.Status == UploadStatus.Cancelled) continue;

                        if (!isValid)
                        {
                            du.Status = UploadStatus.Fail;
                            // ProgressPercentage ?? 100 reports a full bar when no percentage was
                            // set.
                            bw.ReportProgress(du.ProgressPercentage ?? 100, du);
                            if (onDisplayDetails != null) onDisplayDetails(du, "Details");
                        }
                        else
                        {
                            // Only an item still in CheckingSchema advances, and CheckedSchema is
                            // the gate for the whole upload block below.
                            if (du.Status == UploadStatus.CheckingSchema) du.Status = UploadStatus.CheckedSchema;
                        }

                        // Only continue when the file is valid (as checked above)
                        if (du.Status == UploadStatus.CheckedSchema)
                        {
                            // Upload metadata is stamped locally before BeginDataUpload, which
                            // receives the whole item.
                            du.UploadDate = System.DateTime.Now;
                            du.UploaderName = Messaging.UserInfo.FullName;


                            FileInfo fi = new FileInfo(path);
                            du.FileModificationDate = fi.LastWriteTime;
                            du.Filecreationdate = fi.CreationTime;


                            // FileSize is the size on disk, not the compressed size that is sent.
                            du.FileSize = fi.Length;

                            //-----------------------------------------------
                            //Contact the server to prepare to upload the file
                            //-----------------------------------------------

                            // Ok for an item resuming a transfer: it skips BeginDataUpload, keeps its
                            // existing ID as trackId and sends the blocks not yet received.
                            MessagingError err = new MessagingError(ResponseStatus.Ok, null, null, 0);
                            // Stays true for a resumed item, which never calls BeginDataUpload.
                            bool initUpload = true;
                            // For a resumed item, the existing server ID is the transfer handle
                            // passed to every chunk and to EndDataUpload.
                            int trackId = du.ID;

                            if (!blocktransferred)
                            {
                                UploadStatusInfo[] uploadinfo = Messaging.BeginDataUpload(du, out err);

                                // A cancel that arrives during the call drops the server's reply.
                                if (du.Status == UploadStatus.Cancelled) continue;

                                if (err.Status == ResponseStatus.Ok)
                                {
                                    du.Status = uploadinfo[0].Status;
                                    // A reply with Result false leaves err Ok, so the block below
                                    // only reports progress 0. Compression, transfer and
                                    // EndDataUpload are all skipped, and the status is whatever
                                    // the server returned.
                                    initUpload = uploadinfo[0].Result;
                                    trackId = uploadinfo[0].DocumentId;
                                }
                                else
                                {

                                    // Fail carries an exception; other non-Ok statuses carry a
                                    // message, and UploadError also carries an UploadErrorCode in
                                    // ExtraValue.
                                    if (err.Status == ResponseStatus.Fail)
                                    {
                                        TraceLog.Append(Severity.Error, err.Exception);
                                        du.ErrorMessage = err.Exception.Message;
                                    }
                                    else
                                    {
                                        TraceLog.Append(Severity.Error, err.Message);

                                        // The translation key is built from the enum member's
                                        // name: a code named X looks up m_UploadError_X.
                                        if (err.Status == ResponseStatus.UploadError)
                                            du.ErrorMessage =
                                                TranslationDictionary.TranslateKey(
                                                string.Format("m_UploadError_{0}", ((UploadErrorCode)err.ExtraValue)));
                                        else
                                            du.ErrorMessage = err.Message;
                                    }

                                    du.Status = UploadStatus.Fail;
                                }

                                /// inform the main thread that we are going to start transferring files 
                                if (onRefreshDisplay != null) onRefreshDisplay();


                            }


                            //-----------------------------------------------
                            // ONCE the response is valid , Do 32k datablock transfer  
                            //-----------------------------------------------
                            if (err != null && err.Status == ResponseStatus.Ok)
                            {
                                // Resets the displayed bar to 0 before compression starts.
                                bw.ReportProgress(0, du);

                                if (initUpload)
                                {
                                    du.Status = UploadStatus.Compress;
                                    // The whole compressed file is held in memory, and its length
                                    // sets the number of blocks.
                                    byte[] compressedData = UploadCtrl.CompressFileToMemory(path, du, this);

                                    // Checked again because CancelUpload may have run during
                                    // compression.
                                    if (du.Status == UploadStatus.Cancelled) continue;

                                    ///start transfering the file
                                    if (compressedData.Length > 0)
                                    {
                                        //zip success , now  transfer file in 32k packet in NOK .
                                        du.Status = UploadStatus.Transfer;
                                        // Read offset into compressedData; it advances one block
                                        // per loop turn, including blocks skipped on resume, so
                                        // the tail copy below starts right after the last full
                                        // block.
                                        int startIndex = 0;

                                        // Counts full blocks only. Example: 100000 compressed
                                        // bytes give 3 full blocks (98304 bytes) and a 1696-byte
                                        // tail sent after the loop.
                                        int numberOfBlocks = compressedData.Length / 32768;
                                        // One buffer reused for every block; the tail overwrites
                                        // only its first bytes, and the length argument tells the
                                        // server how many of them count.
                                        byte[] b = new byte[32768];

                                        //initialize the lastIndex & progresscount

                                        int lastIndex = 0;
                                        int progresscount = 0;

                                        //loop between all the chunks				
                                        for (int block = 0; block < numberOfBlocks && du.Status != UploadStatus.Cancelled; block++)
                                        {
                                            // Copied even for blocks skipped on resume, which
                                            // keeps startIndex in step with block.
                                            Array.Copy(compressedData, startIndex, b, 0, 32768);
                                            startIndex += 32768;

                                            //allow the worker thread to continue
                                            if (onWaitThread != null)
                                                onWaitThread();

                                            try
                                            {
                                                // Resume rule: with blocknumber 3, blocks 0 to 2 are
                                                // not sent; with blocknumber 0, every block is sent.
                                                if (blocknumber == 0 || block >= blocknumber)//if that's the parts that where not transferred before
                                                {
                                                    UploadStatusInfo[] uploadinfo = Messaging.UploadDataChunk(out err, b, b.LongLength, trackId);
                                                    // On a null reply the status is left as it was and
                                                    // the loop moves to the next block.
                                                    if (uploadinfo != null)
                                                    {
                                                        // This continue restarts the for loop, whose
                                                        // condition then sees Cancelled and ends it; the
                                                        // continue after the loop then skips the rest of the
                                                        // item.
                                                        if (du.Status != UploadStatus.Cancelled)
                                                            du.Status = uploadinfo[0].Status;
                                                        else
                                                            continue;

                                                        if (uploadinfo[0].Result)
                                                        {
                                                            // The percentage comes from the block index, and it
                                                            // is published only when it exceeds the last
                                                            // published value by more than 5. Example with 40
                                                            // blocks: block 3 gives 7, which is above 5 and is
                                                            // published; block 5 gives 12, not above 12, so the
                                                            // next publish is block 6 with 15.
                                                            progresscount = (100 * block) / numberOfBlocks;
                                                            if (progresscount > lastIndex + 5)
                                                            {
                                                                lastIndex = progresscount;
                                                                du.ProgressPercentage = progresscount;

                                                                if (onRefreshProgressBarDG != null)
                                                                    onRefreshProgressBarDG(du);

                                                            }
                                                        }
                                                        else
                                                        {
                                                            du.Status = UploadStatus.Fail;
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // An exception on one block marks the item Fail and
                                                // logs it, and the loop then goes on to the next
                                                // block.
                                                du.Status = UploadStatus.Fail;
                                                du.ErrorMessage = ex.Message;

                                                TraceLog.Append(Severity.Error, ex);
                                            }

                                        }

                                        if (du.Status == UploadStatus.Cancelled) continue;

                                        //send the rest 
                                        int remainingdata = compressedData.Length % 32768;
                                        // The tail is sent without the resume test. Progress is
                                        // set to 100 only here, so when the length is an exact
                                        // multiple of 32768 there is no tail and the last
                                        // published value stays below 100.
                                        if (remainingdata > 0)
                                        {
                                            Array.Copy(compressedData, startIndex, b, 0, remainingdata);
                                            try
                                            {
                                                UploadStatusInfo[] uploadinfo = Messaging.UploadDataChunk(out err, b, remainingdata, trackId);
                                                if (uploadinfo != null)
                                                    if (uploadinfo[0].Result)
                                                    {
                                                        du.ProgressPercentage = 100;

                                                        if (onRefreshProgressBarDG != null)
                                                            onRefreshProgressBarDG(du);
                                                    }
                                            }
                                            catch (Exception ex)
                                            {
                                                du.Status = UploadStatus.Fail;
                                                du.ErrorMessage = ex.Message;

                                                TraceLog.Append(Severity.Error, ex);
                                            }
                                        }
                                    }

                                    //ending the transfer
                                    MD5 m5 = MD5.Create();
                                    // Reached whenever initUpload is true, also after a failed
                                    // block or an empty compression result, so the transfer is
                                    // closed with EndDataUpload in those cases too.
                                    try
                                    {
                                        // m5.Hash can only be read after a hash has been fully
                                        // computed on m5, so this call must come first; the hash
                                        // covers the compressed bytes, not the original file.
                                        UploadCtrl.GetMd5Hash(m5, compressedData);
                                        byte[] hash = m5.Hash;

                                        UploadStatusInfo[] uploadinfo = Messaging.EndDataUpload(out err, trackId, hash);
                                        if (uploadinfo != null)
                                        {
                                            du.Status = uploadinfo[0].Status;
                                            du.ProgressPercentage = null;
                                            // Taking the final document ID makes the item look
                                            // registered (ID > -1) on any later pass.
                                            du.ID = uploadinfo[0].DocumentId;

                                            bw.ReportProgress(0, du);

                                            // A rejected close shows the server's message through
                                            // the Details action; an accepted one is passed on
                                            // with Delete.
                                            if (!uploadinfo[0].Result)
                                            {
                                                du.ErrorMessage = err.Message;
                                                if (onDisplayDetails != null) onDisplayDetails(du, "Details");
                                            }
                                            else if (onDisplayDetails != null) onDisplayDetails(du, "Delete");
                                        }
                                        else
                                        {
                                            du.Status = UploadStatus.Fail;
                                            du.ProgressPercentage = null;

                                            bw.ReportProgress(0, du);
                                        }
                                    }
                                    finally
                                    {
                                        if (m5 != null)
                                            m5.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Raise the refresh progress event manually without affecting others
        /// </summary>
        /// <param name="du"></param>
        public void RaiseProgressEvent(DataUpload du)
        {
            // Runs on the caller's thread, unlike the raises made by the worker.
            if (onRefreshProgressBarDG != null) onRefreshProgressBarDG(du);
        }

        // Overcome the warning col width exceed, by introducng line breaks
        private string FormatOpIds(string opids)
        {
            // Example: "A;B;C;D;E" becomes A, B, C and D separated by three spaces, a line break,
            // then E; TrimEnd removes the spaces or line break left after the last entry.
            List<string> optree = new List<string>(opids.Split(';'));
            StringBuilder opbuilder = new StringBuilder();
            for (int j = 0; j < optree.Count; j++)
            {
                opbuilder.Append(optree[j]);
                // True for the 4th, 8th and every further fourth entry, so at most four IDs share
                // a line.
                if (j % 4 == 3)
                {
                    opbuilder.AppendLine();
                }
                else
                {
                    opbuilder.Append("   ");
                }
            }

            return opbuilder.ToString().TrimEnd();
        }

        #endregion // File Upload Transfer
        #endregion
    }
}
