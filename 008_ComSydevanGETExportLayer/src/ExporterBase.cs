using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Threading;
using System.ComponentModel;
using Com.Sydevan.GET.BusinessLayer;
using System.IO;
using System.Reflection;

namespace Com.Sydevan.GET.ExportLayer
{
    /// <summary>
    /// Carries the percentage reported by the background worker to ExportProgressChanged handlers.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int percent;
        public ProgressEventArgs(int percent) { this.percent = percent; }
        public int Percent { get { return this.percent; } }
    }

    /// <summary>
    /// Base for exporter plugins; T is the parameter type this exporter accepts through Parameters.
    /// </summary>
    public abstract class ExporterBase<T> : IExporter where T : IExportParams
    {
        #region Abstract Methods

        /// <summary>
        /// Name of the exporter's class
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Default file extension of the export format
        /// </summary>
        public abstract string FileExtension { get; }

        /// <summary>
        /// Short description of the usage of the files from this format
        /// </summary>
        public abstract string FileDescription { get; }

        /// <summary>
        /// The idenfitication number of the export format
        /// </summary>
        public abstract short ExportFormat { get; }

        /// <summary>
        /// Returns the allowed ExportTypes
        /// </summary>
        public abstract ExportTypeEnum[] AllowedExportTypes { get; }

        /// <summary>
        /// Allow the hybrid exports
        /// </summary>
        public abstract bool AllowHybridExport { get; }

        /// <summary>
        /// Allows hybridble export for a given type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public abstract bool AllowHybridExportForType(ExportTypeEnum type);

        /// <summary>
        /// Do the export
        /// </summary>
        /// <param name="path">Path to save the exported items</param>
        /// <param name="worker">BG Worker used for the thread</param>
        protected abstract void DoExport(string path, BackgroundWorker worker);

        /// <summary>
        /// Prefix used for translations
        /// </summary>
        public abstract string TranslationPrefix { get; }

        #endregion

        #region fields & constructors

        // events
        EventHandler exportDone;
        EventHandler<ProgressEventArgs> exportProgress;

        ITranslator translator;
        IEnumerable<BOPropertyDef> main;
        IEnumerable<BOPropertyDef> source;
        IEnumerable<BOPropertyDef> dest;
        BOList items;
        /// <summary>
        /// New exporters default to a table export until ExportType is set.
        /// </summary>
        ExportTypeEnum type = ExportTypeEnum.Table;
        T parms;
        /// <summary>
        /// Holds the error of the last background export; cleared at the start of each ExportAsync.
        /// </summary>
        Exception ex;


        #endregion

        #region events

        /// <summary>
        /// Event raised when export is done
        /// </summary>
        public event EventHandler ExportDone
        {
            add
            {
                // Lock-free subscribe: the combined delegate is stored only if no other thread
                // changed the field meanwhile, otherwise the loop retries with the newer value.
                EventHandler handler = exportDone;
                EventHandler temp;
                EventHandler newHandler;
                do
                {
                    temp = handler;
                    newHandler = (EventHandler)Delegate.Combine(temp, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref exportDone, newHandler, temp);
                } while (handler != temp);
            }
            remove
            {
                // Same compare-and-swap loop as add, so concurrent unsubscribes are not lost.
                EventHandler handler = exportDone;
                EventHandler temp;
                EventHandler newHandler;
                do
                {
                    temp = handler;
                    newHandler = (EventHandler)Delegate.Remove(temp, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref exportDone, newHandler, temp);
                } while (handler != temp);
            }
        }

        /// <summary>
        /// Event raised when progress is changed
        /// </summary>
        public event EventHandler<ProgressEventArgs> ExportProgressChanged
        {
            add
            {
                // Same compare-and-swap loop as ExportDone, applied to the progress handlers.
                EventHandler<ProgressEventArgs> handler = exportProgress;
                EventHandler<ProgressEventArgs> temp;
                EventHandler<ProgressEventArgs> newHandler;
                do
                {
                    temp = handler;
                    newHandler = (EventHandler<ProgressEventArgs>)Delegate.Combine(temp, value);
                    handler = Interlocked.CompareExchange<EventHandler<ProgressEventArgs>>(ref exportProgress, newHandler, temp);
                } while (handler != temp);
            }
            remove
            {
                EventHandler<ProgressEventArgs> handler = exportProgress;
                EventHandler<ProgressEventArgs> temp;
                EventHandler<ProgressEventArgs> newHandler;
                do
                {
                    temp = handler;
                    newHandler = (EventHandler<ProgressEventArgs>)Delegate.Remove(temp, value);
                    handler = Interlocked.CompareExchange<EventHandler<ProgressEventArgs>>(ref exportProgress, newHandler, temp);
                } while (handler != temp);
            }
        }

        #endregion

        #region accessors

        protected IEnumerable<BOPropertyDef> MainProperties { get { return this.main; } }

        protected IEnumerable<BOPropertyDef> SourceProperties { get { return this.source; } }

        protected IEnumerable<BOPropertyDef> TragetProperties { get { return this.dest; } }

        public BOList Items { get { return this.items; } }

        public ITranslator Translator { get { return this.translator; } set { this.translator = value; } }

        /// <summary>
        /// Reports the version of the assembly that defines the concrete exporter, not of this base
        /// class.
        /// </summary>
        public Version Version { get { return Assembly.GetAssembly(this.GetType()).GetName().Version; } }

        #endregion

        /// <summary>
        /// The desired export type
        /// </summary>
        public ExportTypeEnum ExportType { get { return this.type; } set { this.type = value; } }

        /// <summary>
        /// Called by export business layer to set the items to export
        /// </summary>
        /// <param name="items">The list of BO's</param>
        /// <param name="main">The list of main properties to export</param>
        /// <param name="source">The list of properties for the source</param>
        /// <param name="dest">The list of properties for the target</param>
        public void SetItems(BOList items, IEnumerable<BOPropertyDef> main, IEnumerable<BOPropertyDef> source, IEnumerable<BOPropertyDef> dest)
        {
            this.items = items;
            // items is stored before the checks, so a throw here still leaves the new item list in
            // place.
            if (main == null)
                throw new ArgumentNullException("main");
            // Source and target columns are required only for reference lists, where hybrid
            // exports use both roles; items must not be null.
            if (items.Status == BOListTypeEnum.Reference)
            {
                if (source == null)
                    throw new ArgumentNullException("source");
                if (dest == null)
                    throw new ArgumentNullException("dest");
            }

            this.main = main;
            this.source = source;
            this.dest = dest;
        }

        /// <summary>
        /// Export the current items to a path
        /// </summary>
        /// <param name="path"></param>
        public void Export(string path)
        {
            // Runs on the calling thread with no worker, so DoExport receives null and must not
            // report progress through it.
            DoExport(path, null);
        }

        public void Export(Stream stream)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Export via a background worker thread
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool ExportAsync(string path)
        {
            // Clears any earlier error so GetLastError reflects only this run.
            ex = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.RunWorkerAsync(path);
            // Always returns true; failures surface only through GetLastError after ExportDone.
            return true;
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failure is kept only when the run was not cancelled; a cancelled run leaves the
            // error field null.
            if (!e.Cancelled && e.Error != null)
                ex = e.Error;
            // ExportDone fires whether the export succeeded or failed, so handlers should check
            // GetLastError.
            if (exportDone != null)
                exportDone(this, new EventArgs());
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports only reach here if DoExport calls ReportProgress on the worker, which needs
            // WorkerReportsProgress enabled.
            if (exportProgress != null)
                exportProgress(this, new ProgressEventArgs(e.ProgressPercentage));
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DoExport((string)e.Argument, sender as BackgroundWorker);
        }

        /// <summary>
        /// Returns the last Exception raised
        /// </summary>
        /// <returns></returns>
        public Exception GetLastError()
        {
            return this.ex;
        }

        public IExportParams Parameters 
        { 
            get { 
                return this.parms; 
            } 
            set {
                // Rejects parameters of another exporter's type, including null.
                if (!(value is T))
                    throw new ArgumentException();

                lock (this) { this.parms = (T)value; }
            }
        }
    }
}
