using System;
using System.ComponentModel;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure.Mining
{
    /// <summary>
    /// Base class for metrics computed on a network.
    /// </summary>
    public abstract class NetworkMetricBase : IMetric<INetwork>
    {
        /// <summary>
        /// NaN marks "no value": not computed yet, cancelled or failed.
        /// </summary>
        private float metric = float.NaN;
        private BackgroundWorker bw;
        private Exception error;
        
        /// <summary>
        /// Occurs when the asynchrounous metric computation completed successfully.
        /// </summary>
        public event EventHandler Success;

        /// <summary>
        /// Occurs when the asynchrounous metric computation terminated with an error.
        /// </summary>
        public event EventHandler Failure;

        /// <summary>
        /// Occurs when the asynchrounous metric computation was cancelled by the user.
        /// </summary>
        public event EventHandler Cancelled;

        /// <summary>
        /// Occurs when the asynchrounous metric computation has progressed.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> Progress;


        /// <summary>
        /// Computes the metric  for the specified network.
        /// The method returns only when the operation is done.
        /// </summary>
        /// <param name="element">The element for which a metric should be computed.</param>
        /// <returns>The value of the computed metric for the specified network.</returns>
        public float ComputeMetric(INetwork element)
        {
            // A null worker makes ReportProgress a no-op, so the subclass runs without progress
            // reports.
            ComputedValue = float.NaN;
            Error = null;
            metric = ComputeMetric(null, element);
            return metric;
        }

        /// <summary>
        /// Computes the metric asynchronously for the specified network.
        /// </summary>
        /// <param name="element"></param>
        /// <returns>true if succesful, false netwyork is busy.</returns>
        public bool ComputeMetricAsync(INetwork element)
        {
            // Only one background run at a time; the completion handler clears bw again.
            if (bw != null)
                return false; // actually busy

            ComputedValue = float.NaN;
            Error = null;
            bw = new BackgroundWorker();
            lock (bw)
            {
                bw.WorkerSupportsCancellation = true;
                bw.WorkerReportsProgress = true;
                bw.DoWork += new DoWorkEventHandler(OnBackgroundWorkderDoingWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(OnBackgroundWorkerProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnBackgroundWorkerCompleted);
            }
            // The network travels as the worker argument and is read back in the DoWork handler.
            bw.RunWorkerAsync(element);
            return true;
        }

        /// <summary>
        /// Cancelled and Error must be checked before Result, because reading Result throws when
        /// either is set.
        /// </summary>
        private void OnBackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                ComputedValue = float.NaN;
                Error = null;
                if (Cancelled != null)
                    Cancelled.Invoke(this, new EventArgs());
            }
            else if (e.Error != null)
            {
                ComputedValue = float.NaN;
                Error = e.Error;
                if (Failure != null)
                    Failure.Invoke(this, new EventArgs());
            }
            else
            {
                // DoWork stores the float returned by ComputeMetric, so this unboxing matches.
                ComputedValue = (float)e.Result;
                Error = null;
                if (Success != null)
                    Success.Invoke(this, new EventArgs());
            }
            // Cleared only after the event fires, so IsComputing is still true inside handlers and
            // ComputeMetricAsync called from one returns false.
            bw = null;
        }

        private void OnBackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (Progress != null)
                Progress.Invoke(this, e);
        }

        /// <summary>
        /// Runs on a worker thread; an exception thrown here reaches the completion handler as
        /// e.Error.
        /// </summary>
        private void OnBackgroundWorkderDoingWork(object sender, DoWorkEventArgs e)
        {
            INetwork network = e.Argument as INetwork;
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = ComputeMetric(worker, network);
            e.Cancel = worker.CancellationPending;
        }


        /// <summary>
        /// Gets a value indicating whether this metric is computing.
        /// result asynchronously.
        /// </summary>
        public bool IsComputing
        {
            get { return bw != null; }
        }


        /// <summary>
        /// Gets the error that occured during the asynchronous computation of the metric.
        /// </summary>
        public Exception Error
        {
            get { return error; }
            private set { error = value; }
        }


        /// <summary>
        /// Gets the computed value of the metric.
        /// </summary>
        public float ComputedValue
        {
            get { return metric; }
            private set { metric = value; }
        }


        /// <summary>
        /// Only requests cancellation; the computation stops only if the subclass checks
        /// CancellationPending. Does nothing when idle.
        /// </summary>
        public void CancelAsync()
        {
            if (bw != null)
                bw.CancelAsync();
        }

        /// <summary>
        /// Computes the metric for the specified network and results into the computed value.
        /// </summary>
        /// <param name="network">The network.</param>
        /// <returns></returns>
        protected abstract float ComputeMetric(BackgroundWorker bw, INetwork network);

        /// <summary>
        /// The message is passed as the progress UserState. Nothing is reported when bw is null.
        /// </summary>
        protected void ReportProgress(BackgroundWorker bw, int percent, string message)
        {
            if (bw != null)
                bw.ReportProgress(percent, message);
        }
    }
}
