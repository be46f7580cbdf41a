using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Executors;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.GenericGraph;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// Shows the document of a graph converter in a GoView, with the parameters panel of the
    /// executor that loaded it (applied again on demand), its history, and one legend page per KPI
    /// coloured on the graph. A double click on a node asks the executor to load the graph around
    /// that entity (Navigating); the executor may be null when the window only shows a document.
    /// </summary>
    public class GenericGraphWindow : GETWindow
    {
        #region Fields

        private readonly ExecutorBase executor;
        private readonly ToolStrip toolStrip;
        private readonly ToolStripButton btnParameters;
        private readonly ToolStripButton btnApply;
        private readonly ToolStripButton btnFit;
        private readonly ToolStripDropDownButton btnHistory;
        private readonly SplitContainer split;
        private GoView view;
        private GraphParametersControl parametersPanel;
        private IGraphConverter converter;
        private BOList origins = new BOList();

        /// <summary>
        /// The KPI shown for each definition, with the elements it colours.
        /// </summary>
        private readonly Dictionary<BODef, KPINodesEventArgs> kpis = new Dictionary<BODef, KPINodesEventArgs>();

        /// <summary>
        /// The default KPI given for each definition, shown again on the graphs of the history.
        /// </summary>
        private readonly Dictionary<BODef, BOPropertyDef> defaultKPIs = new Dictionary<BODef, BOPropertyDef>();

        #endregion Fields

        #region Events

        /// <summary>Raised when the user asks for the graph around other entities.</summary>
        public event EventHandler<BOEventArgs> Navigating;

        /// <summary>Raised when the user applies the parameters panel.</summary>
        public event EventHandler ParametersChanged;

        /// <summary>Raised when a KPI stops being shown, so its legend page can go.</summary>
        public event EventHandler<KPIEventArgs> KPIRemoved;

        #endregion Events

        #region Constructor

        public GenericGraphWindow(ExecutorBase executor)
        {
            this.executor = executor;

            this.btnParameters = new ToolStripButton(GETUserControl._T("m_GraphParameters")) { CheckOnClick = true, Enabled = false };
            this.btnParameters.CheckedChanged += (s, e) => this.split.Panel1Collapsed = !this.btnParameters.Checked;
            this.btnApply = new ToolStripButton(GETUserControl._T("m_Apply")) { Enabled = false };
            this.btnApply.Click += (s, e) => { if (this.ParametersChanged != null) this.ParametersChanged(this, EventArgs.Empty); };
            this.btnHistory = new ToolStripDropDownButton(GETUserControl._T("m_History")) { Enabled = executor != null };
            this.btnFit = new ToolStripButton(GETUserControl._T("m_FitInWindow"));
            this.btnFit.Click += (s, e) => this.FitInWindow();
            this.toolStrip = new ToolStrip { Dock = DockStyle.Top };
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btnParameters, this.btnApply, this.btnHistory, this.btnFit });

            this.split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1, Panel1Collapsed = true };
            this.Controls.Add(this.split);
            this.Controls.Add(this.toolStrip);
            this.ShowDocument(new GoDocument());
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The parameters panel of the executor, shown on the left when the user asks for it.
        /// </summary>
        public GraphParametersControl ParametersPanel
        {
            get { return this.parametersPanel; }
            set
            {
                this.split.Panel1.Controls.Clear();
                this.parametersPanel = value;
                if (value != null)
                {
                    value.OwnerGraphWindow = this;
                    this.split.SplitterDistance = value.Width;
                    value.Dock = DockStyle.Fill;
                    this.split.Panel1.Controls.Add(value);
                }
                this.btnParameters.Enabled = this.btnApply.Enabled = value != null;
            }
        }

        public ContextMenuStrip HistoryContextMenuStrip
        {
            get { return this.btnHistory.DropDown as ContextMenuStrip; }
            set { this.btnHistory.DropDown = value; }
        }

        /// <summary>
        /// The converter whose document is shown.
        /// </summary>
        public IGraphConverter GraphConverter
        {
            get { return this.converter; }
            set
            {
                this.converter = value;
                this.ShowDocument(value == null ? new GoDocument() : value.Document);
            }
        }

        /// <summary>
        /// The items the graph was loaded from; they name the window.
        /// </summary>
        public BOList Origins
        {
            get { return this.origins; }
            set
            {
                this.origins = value ?? new BOList();
                this.Text = BOList.BuildName(this.origins);
            }
        }

        /// <summary>
        /// The entity types of the nodes shown.
        /// </summary>
        public IEnumerable<BODef> DistinctEntityDefs
        {
            get { return this.view.Document.OfType<IEntityNode>().Where(n => n.EntityDef != null).Select(n => (BODef)n.EntityDef).Distinct().ToList(); }
        }

        public GoView View
        {
            get { return this.view; }
        }

        #endregion Properties

        #region Methods

        private void ShowDocument(GoDocument doc)
        {
            GoView old = this.view;
            this.view = new GoView(doc) { Dock = DockStyle.Fill };
            this.view.ObjectSingleClicked += OnObjectSingleClicked;
            this.view.ObjectDoubleClicked += OnObjectDoubleClicked;
            this.split.Panel2.Controls.Add(this.view);
            if (old != null)
            {
                this.split.Panel2.Controls.Remove(old);
                old.Dispose();
            }
            this.RemoveAllKPIs();
        }

        /// <summary>
        /// Shows an empty graph.
        /// </summary>
        public void ResetView()
        {
            this.ShowDocument(new GoDocument());
        }

        /// <summary>
        /// Shows a document kept in the history, with the default KPIs.
        /// </summary>
        public void UpdateDocumentFromHistory(GoDocument doc)
        {
            this.ShowDocument(doc);
            this.Origins = this.executor == null ? this.origins : this.executor.Items;
            foreach (KeyValuePair<BODef, BOPropertyDef> kv in this.defaultKPIs)
            {
                this.ShowKPI(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Closes the window from any thread.
        /// </summary>
        public void ThreadClose()
        {
            this.InvokeClose();
        }

        /// <summary>
        /// Scales and scrolls the view so that the whole graph shows.
        /// </summary>
        public void FitInWindow()
        {
            RectangleF bounds = this.view.Document.Bounds;
            if (bounds.Width <= 0 || bounds.Height <= 0 || this.view.Width <= 0 || this.view.Height <= 0)
            {
                return;
            }
            this.view.DocScale = Math.Min(1f, Math.Min(this.view.Width / bounds.Width, this.view.Height / bounds.Height));
            this.view.DocPosition = bounds.Location;
        }

        /// <summary>
        /// Colours each definition's elements with its default KPI.
        /// </summary>
        public void SetDefaultKPIs(IDictionary<BODef, BOPropertyDef> props)
        {
            if (props == null)
            {
                return;
            }
            foreach (KeyValuePair<BODef, BOPropertyDef> kv in props)
            {
                this.defaultKPIs[kv.Key] = kv.Value;
                this.ShowKPI(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Colours the elements of a definition by a property, and adds its legend page.
        /// Numbers take a gradient over their type's bounds, or else from their lowest to their
        /// highest value; enumerations a gradient over all their values in their order; other
        /// values take one colour each.
        /// </summary>
        public void ShowKPI(BODef def, BOPropertyDef pdef)
        {
            List<IEditableKPI> elmts = this.view.Document.OfType<IEditableKPI>()
                .Where(k => k.EntityOrRelation != null && k.EntityOrRelation.Type == def).ToList();
            if (elmts.Count == 0)
            {
                return;
            }
            this.RemoveKPI(def);

            IColorManager mgr = MakeColorManager(def, pdef, elmts.Select(k => k.GetKPIValue(pdef)).Where(v => v != null).Distinct().ToList());
            foreach (IEditableKPI k in elmts)
            {
                k.UpdateKPIIcon(pdef, mgr);
            }
            KPINodesEventArgs args = new KPINodesEventArgs(def, pdef, DisplayOptions.None, elmts);
            this.kpis[def] = args;

            LegendDlgEx legend = Program.MainWindow == null ? null : Program.MainWindow.LegendWindow;
            if (legend != null)
            {
                legend.AddTabPage(args.MakePageName(this), this, args, mgr);
            }
        }

        internal static IColorManager MakeColorManager(BODef def, BOPropertyDef pdef, List<object> values)
        {
            switch (pdef.TypeDef.BaseType)
            {
                case BOBaseTypeEnum.Integer:
                case BOBaseTypeEnum.Float:
                case BOBaseTypeEnum.Money:
                    float min = pdef.TypeDef.MinVal != null ? Convert.ToSingle(pdef.TypeDef.MinVal) : values.Count == 0 ? 0 : values.Min(v => Convert.ToSingle(v));
                    float max = pdef.TypeDef.MaxVal != null ? Convert.ToSingle(pdef.TypeDef.MaxVal) : values.Count == 0 ? 1 : values.Max(v => Convert.ToSingle(v));
                    if (max <= min)
                    {
                        max = min + 1;
                    }
                    Color[] colors = pdef.TypeDef.ReverseGradient
                        ? new Color[] { Color.Green, Color.Yellow, Color.Red }
                        : new Color[] { Color.Red, Color.Yellow, Color.Green };
                    return new GradientColorManager(def, new float[] { min, (min + max) / 2, max }, colors, Color.LightGray);
                case BOBaseTypeEnum.Enum:
                    return new PaletteColorManager(def, pdef.TypeDef.Enumeration.Values.Select(v => (object)v.Value).Distinct(), PaletteColorManager.ColorMode.GradientBased, pdef.TypeDef.ReverseGradient);
                default:
                    return new PaletteColorManager(def, values, PaletteColorManager.ColorMode.HSLBased);
            }
        }

        /// <summary>
        /// Stops showing the KPI of a definition.
        /// </summary>
        public void RemoveKPI(BODef def)
        {
            KPINodesEventArgs args;
            if (!this.kpis.TryGetValue(def, out args))
            {
                return;
            }
            this.kpis.Remove(def);
            foreach (IEditableKPI k in args.EditableKPIElements)
            {
                k.ResetKPIIcon();
                k.HideKPILabel();
            }
            if (this.KPIRemoved != null)
            {
                this.KPIRemoved(this, args);
            }
        }

        private void RemoveAllKPIs()
        {
            foreach (BODef def in this.kpis.Keys.ToList())
            {
                this.RemoveKPI(def);
            }
        }

        #endregion Methods

        #region Event handlers

        /// <summary>
        /// A click on a history entry shows that graph again.
        /// </summary>
        public void OnHistoryItemClicked(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (this.executor != null && item != null && item.Tag is GraphHistoryElement)
            {
                this.executor.History.GoTo((GraphHistoryElement)item.Tag);
            }
        }

        /// <summary>
        /// A value picked in the legend selects the elements that have it.
        /// </summary>
        public void OnLegendKPISelected(object sender, LegendSelectionEventArgs e)
        {
            KPINodesEventArgs args;
            if (e.GraphWindow != this || !this.kpis.TryGetValue(e.Definition, out args))
            {
                return;
            }
            this.view.Selection.Clear();
            foreach (IEditableKPI k in args.EditableKPIElements)
            {
                if (object.Equals(k.GetKPIValue(e.PropertyDefinition), e.Value) && k is GoObject)
                {
                    this.view.Selection.Add((GoObject)k);
                }
            }
        }

        /// <summary>
        /// A legend page picked for this window brings the window forward.
        /// </summary>
        public void OnLegendKPIPageSelected(object sender, LegendSelectionEventArgs e)
        {
            if (e.GraphWindow == this)
            {
                this.Activate();
            }
        }

        private static IEntityNode NodeOf(GoObject obj)
        {
            for (GoObject o = obj; o != null; o = o.Parent)
            {
                if (o is IEntityNode)
                {
                    return (IEntityNode)o;
                }
            }
            return null;
        }

        private void OnObjectSingleClicked(object sender, GoObjectEventArgs e)
        {
            IEntityNode node = NodeOf(e.GoObject);
            if (node != null && node.Entity != null)
            {
                this.RaiseEntitiesSelectedEvent(node.Entity);
            }
        }

        private void OnObjectDoubleClicked(object sender, GoObjectEventArgs e)
        {
            IEntityNode node = NodeOf(e.GoObject);
            if (node != null && node.Entity != null && this.Navigating != null)
            {
                this.Navigating(this, new BOEventArgs(node.Entity));
            }
        }

        #endregion Event handlers
    }
}
