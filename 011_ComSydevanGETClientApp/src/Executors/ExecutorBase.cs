namespace Com.Sydevan.GET.ClientApp.Executors
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Com.BelroNex.Helpers;
    using Com.Sydevan.GET.BusinessLayer;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
    using Com.Sydevan.GET.BusinessLayer.Dictionary;
    using Com.Sydevan.GET.ClientApp.Controls;
    using Com.Sydevan.GET.ClientApp.GoComponents;
    using Com.Sydevan.GET.ClientApp.Windows;
    using Com.Sydevan.GET.ClientApp.Windows.GenericGraph;
    using Com.Sydevan.GET.AdminLayer;
    using System.Collections.Generic;
    using Com.Sydevan.GET.BusinessLayer.GraphStructure;
    using Com.Sydevan.GET.MessagingLayer;

    /// <summary>
    /// The base class for all executors. An executor is a background task
    /// that a user can do from the client application.
    /// <para>
    /// It encapsulates: the process of gathering a set of items from database,
    /// related items, and connections, and the process of converting this
    /// into a graph display. This latter conversion is
    /// delegated through use of a <see cref="IGraphConverter"/> implemented by a specific
    /// class.
    /// </para>
    /// <para>
    /// To compute the data, the <see cref="ExecutorBase.BackgroundProcess"/> method
    /// must be overridden and sets the gathered network as the result of the
    /// background work. It is launched asynchronously, and once it is done
    /// the conversion process is launched.
    /// </para>
    /// </summary>
    public abstract class ExecutorBase : ITranslated, IDisposable
    {
        #region Members

        #region events
        /// <summary>error event implementation </summary>
        public event EventHandler ErrorHappened;

        /// <summary>session ended event implementation</summary>
        public event EventHandler<EventArgs<GenericGraphWindow>> SessionEnded;

        /// <summary>progress report event implementation</summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>event that mentions that the display is done</summary>
        public event EventHandler GraphDisplayed;

        /// <summary>event that is raised when the items are changed</summary>
        protected event EventHandler ItemsChanged;
        #endregion

        /// <summary>
        /// Stays Undefined until a failure sets a code.
        /// </summary>
        private ErrorCode errCode = ErrorCode.Undefined;

        #region state members

        private readonly Form parentForm = null;
        private readonly GraphHistory history = null;
        private BOList items = null;
        private GraphParametersControl parms = null;
        private GenericGraphWindow graphWnd = null;
        private IGraphConverter converter = null;
        private WaitWindow waitWnd = null;
        private Exception ex = null;
        private IDictionary<BODef, BOPropertyDef> defaultprops = null;
        ///<summary>needed to be able to save/load defaultprops in canvases</summary>
        private IDictionary<BODef, BOPropertyDef> localprops = null;
        private ITranslator translator = null;
        /// <summary>
        /// The items to gather (network of roots)
        /// </summary>
        public BOList Items
        {
            get { return this.items; }
            protected set
            {
                // Every assignment through this setter raises ItemsChanged, even when the same
                // list is assigned again. The constructor wires that event to OnItemsChanged, so
                // each assignment starts a whole new load and conversion.
                this.items = value;
                if (ItemsChanged != null)
                {
                    this.ItemsChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get the associated history of the graph window
        /// </summary>
        public GraphHistory History
        {
            get { return this.history; }
        }

        /// <summary>
        /// Forcefully change the items to display.
        /// </summary>
        /// <param name="items">Items to display</param>
        public void ForceItems(BOList items)
        {
            // Sets the field directly, so unlike the Items setter it raises no ItemsChanged and
            // starts no new load.
            this.items = items;
        }
        #endregion
        #region public members

        /// <summary>
        /// The error, if any, of the executor
        /// </summary>
        public ErrorCode Error
        {
            get { return this.errCode; }
        }

        /// <summary>
        /// The converter to use to produce all graphs.
        /// </summary>
        public IGraphConverter GraphConverter
        {
            get { return this.converter; }
            set
            {
                // Also reached from the constructor, so an executor always starts with a
                // converter.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                // Swapping is refused only while the current converter is running.
                if (this.converter != null && this.converter.IsRunning)
                {
                    throw new ArgumentException(
                        "Cannot change the converter while the previous one is still executing");
                }
                this.converter = value;
                this.converter.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(OnExecutionProgressChanged);
                this.converter.Fail += new EventHandler(OnGraphConversionFailed);
                this.converter.Done += new EventHandler(OnGraphConversionDone);
                // A cancelled conversion goes to the same handler as a failed one.
                this.converter.Cancelled += new EventHandler(OnGraphConversionFailed);
            }
        }

        /// <summary>
        /// The GET graph window associated to the executor
        /// </summary>
        public GenericGraphWindow GraphWindow
        {
            get { return this.graphWnd; }
        }
        /// <summary>
        /// Stores the query parameter string associated to this executor in
        /// a format relevant to the application type that the subclass handles.
        /// </summary>
        public string ParameterString
        {
            // Both accessors need a parameters control and throw when parms is null.
            get { return this.parms.ParameterString; }
            set { this.parms.ParameterString = value; }
        }
        /// <summary>
        /// Gets or sets a reference to the parameter control as it was loaded after last
        /// parameter setting, or as it is in the newly created one.
        /// </summary>
        public GraphParametersControl ParametersControl
        {
            get { return this.parms; }
            set
            {
                this.parms = value;
            }
        }
        /// <summary>
        /// DEBUG purpose only: will contain the latest exception thrown, or null otherwise.
        /// </summary>
        public Exception LastThrownException
        {
            get { return this.ex; }
        }
        #endregion
        #endregion
 #region contructor

        /// <summary>
        /// The Executor base constructor, to initialize it with the data items,
        /// a parameters control, and the type of conversion type.
        /// </summary>
        /// <param name="parentForm">The parent form of the executor, which 
        /// acts as a context for data processing etc. Also necessary for displaying graphs.</param>
        /// <param name="items">Items to display</param>
        /// <param name="parms">The parameters control associated to this
        /// executor. It is used for editing historic data and to launch the
        /// executor process anew.</param>
        /// <param name="converter">Type of the converter used to
        /// generate the graph</param>
        /// <param name="defaultprops">Default properties</param>
        public ExecutorBase(Form parentForm, BOList items, GraphParametersControl parms,
            IGraphConverter converter, IDictionary<BODef, BOPropertyDef> defaultprops = null)
        {
            this.items = items;
            this.parms = parms;
            this.parentForm = parentForm;
            // Goes through the property so the null check and event wiring apply to the
            // constructor's converter too.
            this.GraphConverter = converter;
            this.defaultprops = defaultprops;

            
            this.GraphConverter.LayoutRisk += new EventHandler(OnGraphConversionLayoutRisk);

            this.graphWnd = new GenericGraphWindow(this)
            {
                ParametersPanel = parms
            };
            this.graphWnd.FormClosed += new FormClosedEventHandler(OnGraphWindowClosed);
            this.graphWnd.Navigating += new EventHandler<BOEventArgs>(OnGraphNavigating);
            this.graphWnd.ParametersChanged += new EventHandler(OnGraphParametersChanged);

            // Clicks on history entries go to the window created above.
            this.history = new GraphHistory(new EventHandler(this.graphWnd.OnHistoryItemClicked));
            this.graphWnd.HistoryContextMenuStrip = this.history.ContextMenuStrip;
            this.history.SelectionChanged += new EventHandler(OnHistorySelectionChanged);
            this.ItemsChanged += new EventHandler(OnItemsChanged);
        }

        private void OnGraphConversionLayoutRisk(object sender, EventArgs e)
        {
            this.ShowWaitWindow(this._T("m_LayoutRisk"), true);
        }

        private void OnGraphParametersChanged(object sender, EventArgs e)
        {
            // Assigning Items restarts the load from the origins currently held by the window.
            this.Items = new BOList(this.GraphWindow.Origins);
        }

        private void OnGraphNavigating(object sender, BOEventArgs e)
        {
            // Navigating restarts the load with a list built from the event content as the roots.
            this.Items = new BOList(e.Content);
        }

        private void OnGraphWindowClosed(object sender, FormClosedEventArgs e)
        {
            // The wait window belongs to this window's session, so it closes along with it.
            this.CloseWaitWindow();
            if (this.SessionEnded != null)
            {
                // Listeners receive the closing window before the field is cleared.
                this.SessionEnded(this,
                    new EventArgs<GenericGraphWindow>(this.graphWnd));
            }
            // Cleared so that Dispose does not dispose the closed window again and
            // OnWaitWindowClosed skips ThreadClose.
            this.graphWnd = null;
        }

        private void OnHistorySelectionChanged(object sender, EventArgs e)
        {
            this.ParameterString = this.history.Current.ParameterString;
            // ForceItems is used here rather than Items, so picking a history entry reuses its
            // stored document instead of loading the data again.
            this.ForceItems(this.history.Current.Origins);
            // imports document into current one under construction
            this.GraphWindow.UpdateDocumentFromHistory(this.history.Current.Document);
        }
        #endregion

        #region methods and backgrounders

        /// <summary>
        /// Launches the computing anew when the items are changed
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnItemsChanged(object sender, EventArgs e)
        {
            this.StartAsync();
        }

        /// <summary>
        /// Remove all the elements in the associated graph window
        /// </summary>
        private void Clear()
        {
            this.graphWnd.ResetView();
        }

        /// <summary>
        /// Launch the computing of the result, the gathering process etc...
        /// </summary>
        public void StartAsync()
        {
            // A fresh worker is created for each call. Earlier runs are not stopped, and each one
            // finishes through OnExecutionFinished on its own.
            BackgroundWorker process = new BackgroundWorker();
            process.WorkerReportsProgress = true;
            process.WorkerSupportsCancellation = true;

            process.ProgressChanged +=
                new ProgressChangedEventHandler(OnExecutionProgressChanged);
            process.DoWork += new DoWorkEventHandler(this.BackgroundProcessInternal);
            process.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(OnExecutionFinished);

            this.ShowWaitWindow(this._T("m_LoadingData"));

            // With a Windows Forms synchronization context, ProgressChanged and RunWorkerCompleted
            // are raised back on the calling thread.
            process.RunWorkerAsync();
        }

        /// <summary>Method to implement to do the initialisation state of the request.
        /// </summary>
        public abstract void BackgroundProcess(object sender, DoWorkEventArgs e);

        /// <summary>
        /// Specifies if the executor potentially create network with more
        /// than one root. This states just wether in some cases it can
        /// or not can cannot build network with more than one root.
        /// </summary>
        public abstract bool SupportsMultipleItems { get; }

        private void BackgroundProcessInternal(object sender, DoWorkEventArgs e)
        {
            this.BackgroundProcess(sender, e);
            // BackgroundProcess must leave null or a BONetwork<BOEntity> in e.Result. Any other
            // type makes this cast throw, and the BackgroundWorker hands that exception to
            // OnExecutionFinished as e.Error. Like BackgroundProcess, this runs on the worker
            // thread.
            BONetwork<BOEntity> network = (BONetwork<BOEntity>)e.Result;
            if (network != null)
            {
                this.PostProcess(sender, e, network);
            }
        }

        private void PostProcess(object sender, DoWorkEventArgs e, BONetwork<BOEntity> network)
        {
            // Null or empty defaultprops skips this block. localprops then keeps whatever the
            // previous run left, which is null on the first run.
            if (defaultprops != null && defaultprops.Count > 0)
            {
                // Rebuilt on each run so that it holds only the definitions that have matching
                // items in this network. A definition with no matches is neither loaded nor passed
                // on to SetDefaultKPIs.
                localprops = new Dictionary<BODef, BOPropertyDef>();
                BOPropertyDef aDef;
                BOList toLoad;
                foreach (BODef aDefKey in defaultprops.Keys)
                {
                    aDef = defaultprops[aDefKey];
                    toLoad = ExtractFromNetwork(network, aDefKey);
                    if (toLoad != null && toLoad.Count > 0)
                    {
                        localprops.Add(aDefKey, aDef);
                        // Runs on the worker thread, once per definition with matches, before the
                        // network reaches the UI thread.
                        Messaging.LoadBOs(toLoad, aDef);
                    }
                }
            }
        }

        /// <summary>
        /// Extract the BOs that have a certain BODef from a BONwork.
        /// </summary>
        /// <param name="network">Network to extract the BO from</param>
        /// <param name="def">BODef to detect</param>
        /// <returns>Corresponding BOs</returns>
        private BOList ExtractFromNetwork(BONetwork<BOEntity> network, BODef def)
        {
            BOList ret = new BOList();
            // Entity definitions are matched against inside nodes only. Every other definition is
            // treated as a relation definition and matched against all edges, including the sub
            // data of a matching edge. This never returns null; no match gives an empty list.
            if (def is BOEntityDef)
            {
                foreach (BONode<BOEntity> aNode in network.InsideNodes)
                {
                    if (aNode.Data.Type == def)
                    {
                        ret.Add(aNode.Data);
                    }
                }
            }
            else
            {
                foreach (BOEdge<BORelation> aEdge in network.AllEdges)
                {
                    if (aEdge.Data.Type == def)
                    {
                        ret.Add(aEdge.Data);
                        if (aEdge.HasSubData)
                        {
                            ret.AddRange(aEdge.SubData);
                        }
                    }
                }
            }
            return ret;
        }

        private void OnExecutionFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            this.CloseWaitWindow();

            // RunWorkerCompletedEventArgs.Result throws when the work was cancelled or failed, so
            // Cancelled and Error must be checked before anything reads e.Result.
            if (e.Cancelled)
            {
                this.errCode = ErrorCode.DataLoadCancelled;

                if (this.ErrorHappened != null)
                {
                    this.ErrorHappened(this, new EventArgs());
                }
                return;
            }
            if (e.Error != null)
            {
                this.ex = e.Error;
                this.errCode = ErrorCode.DataLoadException;

                if (this.ErrorHappened != null)
                {
                    this.ErrorHappened(this, new EventArgs());
                }
                return;
            }

            // In this case errCode keeps its earlier value, and the messaging error is only
            // reachable through LastThrownException.
            if (e.Result is MessagingError)
            {
                this.ex = new MessagingErrorWrappedException(e.Result as MessagingError);
                if (this.ErrorHappened != null)
                {
                    this.ErrorHappened(this, new EventArgs());
                }
                return;
            }

            // Thrown on the UI thread instead of being reported through ErrorHappened.
            if (this.GraphConverter == null)
            {
                throw new Exception(
                    "No graph converter was set for the executor");
            }
            INetwork network = e.Result as INetwork;
            if (network == null)
            {
                // Also reached when BackgroundProcess leaves e.Result null.
                this.errCode = ErrorCode.CannotComputeGraph;

                if (this.ErrorHappened != null)
                {
                    this.ErrorHappened(this, new EventArgs());
                }
                return;
            }
            this.GraphConverter.Network = network;
            // There is no point converting a too large network!
            // Added a security to the operator!
            if ((network.AllEdgesCount + network.InsideNodesCount) > 1000)
            {
                this.ShowWaitWindow(this._T("m_ConvertingGraphWithWarning"), true);
            }
            else
            {
                this.ShowWaitWindow(this._T("m_ConvertingGraph"));
            }
            this.GraphConverter.ConvertAsync();

        }

        /// <summary>
        /// Ensures that the wait window is created
        /// </summary>
        private void EnsureWaitWindowIsCreated()
        {
            // A closed modeless form is disposed, so the window is recreated rather than shown
            // again.
            if (this.waitWnd == null || this.waitWnd.IsDisposed)
            {
                this.waitWnd = new WaitWindow();
            }
            if (!this.waitWnd.Visible)
            {
                this.waitWnd.Show(this.parentForm);
            }
        }

        /// <summary>
        /// Wait window showing method with close button
        /// </summary>
        /// <param name="message">The message to display in the window</param>
        /// <param name="showClose">Wether the close button is visible</param>
        private void ShowWaitWindow(string message, bool showClose)
        {
            this.EnsureWaitWindowIsCreated();
            this.waitWnd.SetMessage(message);
            this.waitWnd.FormClosed +=
                new FormClosedEventHandler(OnWaitWindowClosed);
            if (showClose)
            {
                this.waitWnd.ShowCloseButton();
            }
        }

        /// <summary>
        /// Shows the wait window
        /// </summary>
        /// <param name="message">Message for display in the window</param>
        private void ShowWaitWindow(string message)
        {
            this.EnsureWaitWindowIsCreated();
            this.waitWnd.SetMessage(message);
            this.waitWnd.FormClosed +=
                new FormClosedEventHandler(OnWaitWindowClosed);
            if (!this.waitWnd.Visible)
            {
                this.waitWnd.Show(this.parentForm);
            }
        }

        /// <summary>
        /// Send close to wait window
        /// </summary>
        private void CloseWaitWindow()
        {
            if (this.waitWnd != null && !this.waitWnd.IsDisposed)
            {
                this.waitWnd.Close();
            }
        }

        /// <summary>
        /// If waitWindow was used for aborting, stop executing process
        /// </summary>
        /// <param name="sender">WaitWindow</param>
        /// <param name="e"> Form closing event argument</param>
        private void OnWaitWindowClosed(object sender, FormClosedEventArgs e)
        {
            if (this.waitWnd == null)
            {
                return;
            }

            this.waitWnd.FormClosed -=
                new FormClosedEventHandler(OnWaitWindowClosed);

            // Abort marks a close requested by the user. A close from CloseWaitWindow only ends
            // the wait and leaves the graph window open.
            if (this.waitWnd.DialogResult == DialogResult.Abort)
            {
                // Dropped so that CloseWaitWindow and Dispose do not touch this window again.
                // EnsureWaitWindowIsCreated makes a new one for the next wait.
                this.waitWnd = null;    // can't close twice

                // set caption progress message, too, when process is aborted
                this.OnExecutionProgressChanged(this, new ProgressChangedEventArgs(-1, null));

                if (this.graphWnd != null && !this.graphWnd.IsDisposed)
                {
                    this.graphWnd.ThreadClose();
                }
            }
        }

        private void OnGraphConversionDone(object sender, EventArgs e)
        {
            this.CloseWaitWindow();

            // add to history
            if (this.history != null)
            {
                // History is recorded before the window checks below, so a result is kept even
                // when it cannot be shown.
                this.history.Add(
                    new GraphHistoryElement(this.Items, this.GraphConverter.Document, this.ParameterString));
            }

            if (this.GraphWindow == null || this.GraphWindow.Disposing || this.GraphWindow.IsDisposed)
            {
                if (this.GraphWindow == null)
                {
                    TraceLog.Append(Severity.ERROR, "No more window associated to executor!");
                }
                else
                {
                    TraceLog.Append(Severity.ERROR, "Incompatible graph window state: disposing={0} disposed={1}",
                        this.GraphWindow.Disposing,
                        this.GraphWindow.IsDisposed);
                }

                this.errCode = ErrorCode.NoWindow;
                if (this.ErrorHappened != null)
                {
                    this.ErrorHappened(this, new EventArgs());
                }
                return;
            }
            // Converter and origins are set before Show. OnGraphParametersChanged later reads
            // Origins back to restart the load.
            this.GraphWindow.GraphConverter = this.GraphConverter;
            this.GraphWindow.Origins = this.Items;

            if (this.parentForm == null || this.parentForm.Disposing || this.parentForm.IsDisposed)
            {
                this.errCode = ErrorCode.NoWindow;
                if (this.ErrorHappened != null)
                {
                    this.ErrorHappened(this, new EventArgs());
                }
                return;
            }

            // Inside the framework window the graph docks as a document tab. Any other parent gets
            // an owned floating form.
            if (this.parentForm is FrameworkWindow)
            {
                FrameworkWindow frameworkWindow = this.parentForm as FrameworkWindow;
                this.GraphWindow.Show(frameworkWindow.frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            }
            else // standard form
            {
                this.GraphWindow.Show(this.parentForm);
            }
            // localprops may be null when no default properties were given.
            this.GraphWindow.SetDefaultKPIs(localprops);
            if (this.GraphDisplayed != null)
            {
                this.GraphDisplayed(this, new EventArgs());
            }
        }

        private void OnGraphConversionFailed(object sender, EventArgs e)
        {
            this.CloseWaitWindow();
            // Reached from both the converter's Fail and Cancelled events, so a cancelled
            // conversion is reported as a failure.
            this.errCode = ErrorCode.GraphConversionFailure;
            if (this.ErrorHappened != null)
            {
                this.ErrorHappened(this, new EventArgs());
            }
        }

        /// <summary>
        /// When execution is done, exposes process information
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="e">Information provided by the caller</param>
        protected virtual void OnExecutionProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            // Relays progress from both the worker and the converter, with this executor as the
            // sender.
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, e);
            }
        }


        #region ITranslated
        /// <summary>
        /// Implementation of ITranslated
        /// </summary>
        public ITranslator Translator
        {
            get
            {
                return translator;
            }

            set
            {
                translator = value;
            }
        }

        protected string _T(string s)
        {
            // Without a translator the key itself is returned, for example "m_LoadingData".
            if (this.Translator == null) return s;
            return this.Translator._T(s);
        }
        #endregion

        #endregion

        /// <summary>
        /// Enumeration of some error codes
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>The error status is not a defined one</summary>
            Undefined = -1,

            /// <summary>The error status is a success</summary>
            Success = 0,

            /// <summary>The error status is that the graph could not be computed</summary>
            CannotComputeGraph = 1,

            /// <summary>The error is that the graph operation wrote an exception</summary>
            GraphConversionFailure = 2,

            /// <summary>The user cancelled the data load</summary>
            DataLoadCancelled = 3,

            /// <summary>An exception occurred during data load</summary>
            DataLoadException = 4,

            /// <summary>The error was that the window could not be launched</summary>
            NoWindow = 5
        }
        /// <summary>Ensures the removal of the executor instance.</summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The protected disposing, if it is coming from a destructor or from clean
        /// process.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) frees nothing, since the fields hold managed forms only.
            if (disposing)
            {
                if (this.history != null)
                {
                    this.history.Dispose();
                }
                // A window that is already disposing is skipped to avoid re-entering its Dispose.
                if (this.graphWnd != null && !this.graphWnd.Disposing)
                {
                    this.graphWnd.Dispose();
                }
                if (this.waitWnd != null && !this.waitWnd.Disposing)
                {
                    this.waitWnd.Dispose();
                }
            }
        }
    }
}
