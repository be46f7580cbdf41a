/*
 * Runs a connection job on a BackgroundWorker that it creates on demand and releases on Dispose.
 * Only one worker exists at a time: StartConnectionAsync refuses while the field is set, and
 * Dispose clears the field so a later call can start a new worker.
 */
using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using Com.Sydevan.GET.Exceptions;


namespace Com.Sydevan.GET.MessagingLayer
{
    public sealed class GETConnectionHandler:IDisposable
    {
        private BackgroundWorker worker;


        public GETConnectionHandler()
        {
        }
 
        /// <summary>
        /// Returns false without starting anything if a worker already exists; otherwise it wires
        /// the handlers, starts the worker and returns true.
        /// </summary>
        public bool StartConnectionAsync()
        {
            if (worker != null)
                return false;
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(OnConnectionWorkerDoWork); ;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnConnectionWorkerProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnconnectionWorkerCompleted);
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            // RunWorkerAsync returns at once and raises DoWork on a thread-pool thread, so the
            // handlers must be attached before this call.
            worker.RunWorkerAsync();
            return worker != null;
        }

        private void OnconnectionWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void OnConnectionWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        { 
        }

        private void OnConnectionWorkerDoWork(object sender, DoWorkEventArgs e)
        { 
        }

     

        public void Dispose()
        {
            // Dispose does not request cancellation; it releases the worker and nulls the field.
            if (worker != null)
            {
                worker.Dispose();
                worker = null;
            } 
        }
    }
}
