using System;
using System.Windows.Forms;
using System.ComponentModel;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm;
using System.Drawing;
using System.Collections.Generic;
using GoVisualLib.Classes;
using Northwoods.Go;
using Northwoods.Go.Layout;
using Com.Sydevan.GET.BusinessLayer;
using NGenerics.DataStructures.General;

namespace GoVisualLib
{
    /// <summary>
    /// Implements a UI control for visualizing a graph using
    /// an overview view and a details view with layout
    /// </summary>
    /// <remarks>
    /// This control uses DataGraph from DataGraph.dll
    /// in order to store the graph vertices, edges and
    /// weights. In order to use for example a dataset
    /// as the main data store for the graph, a new class
    /// should be implemented that implements the DataGraph
    /// interfaces
    /// <para>
    /// The algorithm uses NGenerics to perform
    /// remove cycles algorithm
    /// </para>
    /// The control also uses Northwoods Go to handle all Drawings
    /// https://www.nwoods.com/products/go40/data_sheet.htm
    /// </remarks>
    public partial class ViewerGraph : UserControl
    {
        #region delegate & variables
        /// <summary>
        /// Double clicked event
        /// </summary>
        [Description("Raised when a node of the graph is double clicked")]
        public event EventHandler<NodeEventArgs> evtNodeDoubleClicked;
        /// <summary>
        /// Single clicked event
        /// </summary>
        [Description("Raised when a node of the graph is selected")]
        public event EventHandler<NodeEventArgs> evtNodeSelected;
        /// <summary>
        /// Shift-clicked event
        /// </summary>
        [Description("Raised when a node of the graph is shift-clicked")]
        public event EventHandler<NodeEventArgs> evtNodeShiftClicked;
        /// <summary>
        /// Single clicked event
        /// </summary>
        public event EventHandler evtNodeUnselected;
        /// <summary>
        /// Zoom changed event
        /// </summary>
        [Description("Raised when the zoom factor associated to the details view changed")]
        public event EventHandler evtDetailViewZoomFactorChanged;
        /// <summary>
        /// Datagraph changed event
        /// </summary>
        [Description("Raised when the data graph property value changed")]
        public event EventHandler evtDataGraphChanged;
        /// <summary>
        /// Hover event
        /// </summary>
        public event EventHandler<NodeEventArgs> evtNodeHover;
        /// <summary>
        /// Clicked summary event
        /// </summary>
        public event EventHandler evtSummaryClicked;
        /// <summary>
        /// Layout changed event
        /// </summary>
        public event EventHandler<GoLayoutProgressEventArgs> LayoutProgress;             

        /// <summary>
        /// Associated Datagraph
        /// </summary>
        protected DataGraph _datGraph1;
        /// <summary>
        /// Our hierarchical layout
        /// </summary>
        protected GoVisualLib.Classes.GoLayeredDigraph _layout1;
        /// <summary>
        /// Context menu
        /// </summary>
        protected ContextMenuStrip _contextMenuStrip;
        /// <summary>
        /// Protected variables
        /// </summary>
        protected int _numPass = 1;
        /// <summary>
        /// The default of -1 is passed unchanged to PrepareHierarchical as the node limit.
        /// </summary>
        protected int _numNodes = -1;
        protected int _numLevel = 1;
        protected bool _activCarr = false;
        protected bool _freezeCarr = true;
        protected bool _sortNode = false;
        protected bool _aggregation = false;
        protected bool _aggregateAround = false;
        protected bool _multipleParents = false;        
     
        // Global node layout definition
        protected NodeTemplate template;

        /// <summary>
        /// Nodes to be added after compacting.
        /// </summary>
        public List<VEntity> GroupsNodes = null;
        #endregion

        /// <summary>
        /// Standard Constructer
        /// </summary>
        public ViewerGraph()
        {
            // Created before anything else so that the appearance properties, which all read and
            // write through template, never see null.
            template = new NodeTemplate();
            InitializeComponent();
            // This must follow InitializeComponent, because goView1 only exists after it. The
            // overview then mirrors the detail view's document.
            goOverview1.Observed = goView1;
        }

        /// <summary>
        /// Gets or sets the data graph associated to the control
        /// </summary>
        [Browsable(false)]
        public DataGraph DataGraph
        {
            get { return this._datGraph1; }
            set {
                // Assigning the current graph again is a no-op and raises no event. The event
                // fires only on an actual change.
                if (this._datGraph1 == value)
                    return;
                this._datGraph1 = value; // update datagraph
                if (this.evtDataGraphChanged != null)
                    this.evtDataGraphChanged(this, new EventArgs()); // call uplevel that a new datagraph has been associated
            }
        }
        /// <summary>
        /// Gets the renderer
        /// </summary>
        public GoView View
        {
            get { return this.goView1; }
        }
        /// <summary>
        /// Gets the overview
        /// </summary>
        public GoOverview Overview
        {
            get { return this.goOverview1; }
        }

        #region Horizontal layout methods

        /// <summary>
        /// Gets or sets the maximum number of nodes for the aggregation operation 
        /// </summary>
        public int AggregationMaxNodes { get { return this._numNodes; } set { this._numNodes=value; } }
        /// <summary>
        /// Gets or sets the number of passes for the aggregation operation
        /// </summary>
        public int AggregationPasses { get { return this._numPass; } set { this._numPass = value; } }
        /// <summary>
        /// Gets or sets the number of levels for which aggregation might be applied
        /// </summary>
        public int LevelsOfAggregation { get { return this._numLevel; } set { this._numLevel=value; } }
        /// <summary>
        /// Gets or sets the option for ordering nodes in the horizontal layout
        /// </summary>
        public bool SortNodes { get { return this._sortNode; } set { this._sortNode = value; } }

        /// <summary>
        /// Gets or sets the option for activation the carrousel feature
        /// </summary>
        public bool EnableCarrousel { get { return this._activCarr; } set { this._activCarr = value; } }
        /// <summary>
        /// Gets or sets the option for freezing the carrousel
        /// </summary>
        public bool FreezeCarrousel { get { return this._freezeCarr; } set { this._freezeCarr = value; } }

        /// <summary>
        /// Gets or sets the option for allowing aggregation before rendering the layout
        /// </summary>
        public bool AggregationEnabled { get { return this._aggregation; } set { this._aggregation = value; } }

        /// <summary>
        /// Gets or sets the option for aggregating around something
        /// </summary>
        public bool AggregateAround { get { return this._aggregateAround; } set { this._aggregateAround = value; } }
        /// <summary>
        /// Gets or sets the option for multiple parents in the horizontal layout
        /// </summary>
        public bool MultipleParents { get { return this._multipleParents; } set { this._multipleParents = value; } }
        #endregion

        #region Details view definition

        /// <summary>
        /// Gets the number of nodes in the viewer
        /// </summary>
        [Browsable(false)]
        public int NodeCount
        {
            // Throws if no DataGraph has been assigned yet; the same holds for EdgeCount.
            get { return this._datGraph1.Vertices.Count; }
        }

        /// <summary>
        /// Gets the number of edges in the viewer
        /// </summary>  
        [Browsable(false)]
        public int EdgeCount
        {
            get { return this._datGraph1.Edges.Count; }
        }

        /// <summary>
        /// Gets or sets the property determining the scale to be applied to details view
        /// </summary>
        [Description("Gets or sets the details view scale")]
        [DefaultValue(1f)]
        [Category("Appearance")]
        public float DetailViewScale
        {
            get { return this.goView1.DocScale; }
            set {
                // A real change reaches evtDetailViewZoomFactorChanged through
                // goView1_PropertyChanged, so setting the same value raises nothing.
                if (this.goView1.DocScale == value)
                    return;
                this.goView1.DocScale = value;
            }
        }


        #endregion

        #region Global Display definition

        /// <summary>
        /// Gets or sets a property to show and hide the global view on top of details
        /// </summary>
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Shows or hides the top global view part of the graph")]
        public bool ShowGlobalView
        {
            get { return !this.splitGraph.Panel1Collapsed; }
            set {
                if (this.splitGraph.Panel1Collapsed == !value)
                    return;
                this.splitGraph.Panel1Collapsed = !value;
            }
        }

        #endregion

        #region Node design color helper

        /// <summary>
        /// A replacement template takes effect on the next RenderLayout or click, because each
        /// VisualOperation is built from the current template. It must not be null, as every
        /// appearance property dereferences it.
        /// </summary>
        [Browsable(false)]
        protected NodeTemplate NodeTemplate
        {
            get { return template; }
            set { template=value; }
        }

        [Category("Diagram Appearance"), DefaultValue(typeof(Color), "ControlDark"), Description("Gets or sets node border color")]
        public Color NodeBorderColor
        {
            get { return template.BorderColor; }
            set { template.BorderColor=value; }
        }
        [DefaultValue(typeof(Color), "Red"), Description("Gets or sets node border color"), Category("Diagram Appearance")]
        public Color SelectedNodeBorderColor
        {
            get { return template.SelectedBorderColor; }
            set { template.SelectedBorderColor=value; }
        }
        [Category("Diagram Appearance"), Description("Gets or sets the background color for all generic nodes"), DefaultValue(typeof(Color), "Control")]
        public Color NodeBackColor
        {
            get { return template.NodeBackColor; }
            set { template.NodeBackColor=value; }
        }
        [DefaultValue(typeof(Color), "Control"), Description("Gets ot sets the background color for all aggregated nodes"), Category("Diagram Appearance")]
        public Color AggregatedNodeBackColor
        {
            get { return template.AggrNodeBackColor; }
            set { template.AggrNodeBackColor=value; }
        }

        [DefaultValue(typeof(Color), "ControlText"), Description("Gets ot sets the color used by the line separator of all generic nodes"), Category("Diagram Appearance")]
        public Color NodeSeparatorColor
        {
            get { return template.NodeLineColor; }
            set { template.NodeLineColor=value; }
        }
        [DefaultValue(typeof(Color), "ControlText"), Description("Gets ot sets the color used by the line separator of all aggregated nodes"), Category("Diagram Appearance")]
        public Color AggregatedNodeSeparatorColor
        {
            get { return template.AggrNodeLineColor; }
            set { template.AggrNodeLineColor=value; }
        }

        [Category("Diagram Appearance"), Description("Gets ot sets the font used to render main text in nodes")]
        public Font NodeTextFont
        {
            get { return template.NodeTextFont; }
            set { template.NodeTextFont=value; }
        }
        [Category("Diagram Appearance"), Description("Gets ot sets the font used to render small text in nodes")]
        public Font NodeSmallTextFont
        {
            get { return template.NodeSubTextFont; }
            set { template.NodeSubTextFont=value; }
        }
        [Description("Gets ot sets the color used to render main text in nodes"), Category("Diagram Appearance"), DefaultValue(typeof(Color), "ControlText")]
        public Color NodeTextColor
        {
            get { return template.NodeTextColor; }
            set { template.NodeTextColor=value; }
        }
        [Category("Diagram Appearance"), Description("Gets ot sets the color used to render small text in nodes"), DefaultValue(typeof(Color), "ControlText")]
        public Color NodeSmallTextColor
        {
            get { return template.NodeSubTextColor; }
            set { template.NodeSubTextColor=value; }
        }
        /// <summary>
        /// Composite format string for the aggregation counter; "{0}" shows the bare count.
        /// </summary>
        [DefaultValue("{0}"), Description("Gets or sets the way aggregation counter is defined"), Category("Diagram Appearance")]
        public string AggregationCounterFormat
        {
            get { return template.AggregateInfoFormat; }
            set { template.AggregateInfoFormat=value; }
        }
        [Description("Enables or disables the drop shadow on nodes"), Category("Diagram Appearance"), DefaultValue(false)]
        public bool EnableNodeShadow
        {
            get { return template.Shadowed; }
            set { template.Shadowed=value; }
        }
        [Category("Diagram Appearance"), Description("Gets or sets the color used for background of focused nodes")]
        public Color FocusedNodeBackColor {
            get { return template.NodeHighlightColor; }
            set { template.NodeHighlightColor = value; }
        }

        #endregion
      
        #region interface methods

        /// <summary>
        /// Zoom function
        /// </summary>
        public void Fit()
        {
            RectangleF bounds = goView1.Document.Bounds;
            // goView1.Width is an int divided by a float, so this is float division. The 0.95
            // factor leaves a 5% margin. For example, a 500-wide view over 1000-wide bounds gives
            // 0.475, and a 203-high view over 400-high bounds gives about 0.482, so the scale
            // becomes 0.475.
            float num = (float)0.95 * (goView1.Width / bounds.Width);
            float num1 = (float)0.95 * (goView1.Height / bounds.Height);
            // The cap at 1 means Fit only ever shrinks a diagram, never enlarges a small one.
            goView1.DocScale = Math.Min(Math.Min(num, num1), 1f);
            // Scrolls to the top-left of the content, since the document bounds need not start at
            // the origin.
            goView1.DocPosition = new PointF(bounds.X, bounds.Y);
        }
        /// <summary>
        /// Calculate Layout and render graph
        /// </summary>
        /// <remarks>
        /// Performs cycle removal, aggregation and layout creation to build a diagram from the
        /// associated datagraph
        /// </remarks>
        /// <param name="graph">
        /// Datagraph to render
        /// </param>
        public void RenderLayout(DataGraph graph,ITranslator tr)
        {
            this.DataGraph = graph;
            RenderLayout(tr);
        }
        public void RenderLayout(ITranslator tr)
        {
            // VERY IMPORTANT TO CALL THIS METHOD EVERY TIME THE DATAGRAPH IS CHANGED
            this.Cursor = Cursors.WaitCursor;

            // A missing graph is rejected before any aggregation or drawing starts.
            if (_datGraph1 == null)
                throw new Exception ("Cannot render null datagraph");

            // Aggregation for the hierarchical view, done in the graph with the level info
            CompactGraph comp = new CompactGraph();
            // PrepareHierarchical returns the graph that is laid out, and it is stored straight
            // into the field, bypassing the DataGraph setter, so evtDataGraphChanged is not raised
            // here. A later RenderLayout(tr) call prepares this already prepared graph, not the
            // graph that was first assigned.
            this._datGraph1 = comp.PrepareHierarchical(this._datGraph1, this._numPass, this._numLevel, this._numNodes, this._aggregateAround, this._multipleParents, this._aggregation);
            
            // Updates are suspended across layout and spare-node insertion so the view repaints
            // once, at EndUpdate.
            this.goView1.BeginUpdate();

            VisualOperation morph = new VisualOperation(this.template);
            // A new VisualOperation is made on every render, so progress handlers do not pile up
            // on one instance. Progress is re-raised with this control as the sender.
            morph.Progress+= new EventHandler<GoLayoutProgressEventArgs>(morph_Progress);
            // The click handler reads _layout1.Network, so RenderLayout must have run before node
            // clicks reach NodeClickedInDetails.
            this._layout1 = morph.RenderLayout(this._datGraph1, this.goView1, tr);
            if (GroupsNodes != null)
            {
                // Spare nodes are added only after layout, against the finished layout and
                // prepared graph; when GroupsNodes is null this step is skipped.
                morph.AddSpareNodes(GroupsNodes, _layout1, _datGraph1);
            }

            // After layout the view starts at the top-left corner of the document bounds.
            this.goView1.DocPosition = new PointF(goView1.Document.Bounds.X, goView1.Document.Bounds.Y);
            this.goView1.EndUpdate();
            this.Cursor = Cursors.Arrow;
        }

        private void morph_Progress(object sender, GoLayoutProgressEventArgs e)
        {

            if (LayoutProgress != null)
            {
                LayoutProgress(this, e);
            }
        }

        public void RaiseEvtNodeSelected(GoNodeH node)
        {
            if (evtNodeSelected != null)
            {
                // A list is always created, even for a non-aggregated node, so subscribers see
                // ContainsAggregatedEntities as true here. The click path sends null instead.
                var lstManyBo = new BOList();
                foreach (BO bo in node.AggregatedEntities)
                {
                    lstManyBo.Add(bo);
                }
                this.evtNodeSelected(this, new NodeEventArgs(node.Entity, (BOList)lstManyBo));
            }
         }

    #endregion

        #region eventhandlers for detailsview nodes

        /// <summary>
        /// Handle a node double click event in the details view.
        /// This mostly calls up the parent to allow it to zoom in on
        /// the contents.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Northwoods.Go.GoObjectEventArgs"/> instance containing the event data.</param>
        /// <category>Eventhandler</category>
        private void NodeDoubleClickedInDetails(object sender, Northwoods.Go.GoObjectEventArgs e)
        {
            // Clicks on a node's parts (text, shapes) resolve to the node through TopLevelObject.
            // Anything else is ignored.
            if (!(e.GoObject.TopLevelObject is GoNodeH))
                return;
            GoNodeH node = (GoNodeH)e.GoObject.TopLevelObject;

            // Shift double-clicks raise nothing; shift single-clicks are reported separately as
            // evtNodeShiftClicked.
            if (e.Shift)
                return;
            if (this.evtNodeDoubleClicked != null)
                this.evtNodeDoubleClicked(this,new NodeEventArgs(node.Entity));
        }


        /// <summary>
        /// Handle generic node selection in the details view.
        /// Expand all surrounding nodes and raises event user
        /// selection has been clicked
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="Northwoods.Go.GoObjectEventArgs"/> instance containing the event data.
        /// </param>
        private void NodeClickedInDetails(object sender, Northwoods.Go.GoObjectEventArgs e)
        {          
            // Edge clicks leave the current link display untouched and raise no event.
            if (e.GoObject.TopLevelObject is GoEdgeH)
                return;

            if (e.Shift)
            {
                GoNodeH tshift = e.GoObject.TopLevelObject as GoNodeH;
                if (tshift != null)
                {
                    if (this.evtNodeShiftClicked != null)
                        this.evtNodeShiftClicked(this, new NodeEventArgs(tshift.Entity));
                }
                return;
            }
 
            VisualOperation v = new VisualOperation( this.template);
            // All links are reset before the selection is checked, so a click on any non-edge
            // object hides the links, even if it is not a node. DisplayAround then shows only
            // those near the selected node.
            v.DisplayAllLinks(_layout1, false);
            // Get the node selected and the child node.
            GoNodeH sel = e.GoObject.TopLevelObject as GoNodeH;
            if (sel == null)
                return;
            BOList mBO = null;

            if (sel.IsAggregated)
            {
                // Non-aggregated nodes send a null list, so ContainsAggregatedEntities is false
                // for them. Here the list is a BOEntityList, while the hover and
                // RaiseEvtNodeSelected paths build a plain BOList.
                mBO = new BOEntityList(sel.AggregatedEntities);
            }
            // The layout network is looked up by the node's ParentNode, not by the clicked GoNodeH
            // itself.
            Northwoods.Go.Layout.GoLayoutLayeredDigraphNode layoutNode = _layout1.Network.FindNode(sel.ParentNode);
            // Depth 2 shows links up to two steps away from the selected node.
            v.DisplayAround(_layout1, 2, layoutNode); // 2nd level is enough
            
            if (this.evtNodeSelected != null)
                this.evtNodeSelected(this, new NodeEventArgs(sel.Entity,mBO));

        }

        private void goView1_BackgroundSingleClicked(object sender, Northwoods.Go.GoInputEventArgs e)
        {
            if (this.evtNodeUnselected != null)
                this.evtNodeUnselected(this, new EventArgs());
        }

        
        private void goView1_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The zoom event relies on the view reporting the property name "DocScale"; any other
            // property change is ignored.
            if (e.PropertyName == "DocScale")
                if (this.evtDetailViewZoomFactorChanged != null)
                this.evtDetailViewZoomFactorChanged(this, new EventArgs());
        }

        private void goView1_ObjectHover(object sender, Northwoods.Go.GoObjectEventArgs e)
        {
            GoNodeH node = e.GoObject.TopLevelObject as GoNodeH;
            if (node == null)
                return;
            BOList entities = null;
            if (node.IsAggregated)
            {
                entities = new BOList();
                // The foreach casts each aggregated entity to BOEntity, so every element must be a
                // BOEntity or the hover throws.
                foreach (BOEntity bon in node.AggregatedEntities)
                {
                    entities.Add(bon);
                }
            }
            if (this.evtNodeHover != null)
                this.evtNodeHover(this,new NodeEventArgs(node.Entity,entities));
        }

        private void goOverview1_BackgroundSingleClicked(object sender, Northwoods.Go.GoInputEventArgs e)
        {
            if (this.evtSummaryClicked != null)
                this.evtSummaryClicked(this, new EventArgs());
        }

        #endregion
        /// <summary>
        /// Click on link to show link weight
        /// </summary>
        public void ShowLinkWeights(bool show)
        {

            // Only top-level GoEdgeH objects in the document are touched. AlwaysShowLabel keeps
            // the label visible after the call, not just for this update.
            foreach (GoObject go in this.View.Document)
            {
                if (go is GoEdgeH)
                {
                    ((GoEdgeH)go).ShowLabel(show);
                    ((GoEdgeH)go).AlwaysShowLabel = show;
                }
            }
        }
        public void ShowLinkProperty(string propertyname, System.Globalization.NumberFormatInfo numberFormat)
        {

            // This always turns labels on; ShowLinkWeights(false) is the way to hide them again.
            foreach (GoObject go in this.View.Document)
            {
                if (go is GoEdgeH)
                {
                    ((GoEdgeH)go).ShowLabel(propertyname, numberFormat);
                    ((GoEdgeH)go).AlwaysShowLabel = true;
                }
            }
        }

        private void goView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the middle button switches the view to a panning tool for this press; other
            // buttons keep the current tool.
            if (e.Button == MouseButtons.Middle)
            {
                GoToolPanning pan;
                goView1.Tool = pan = new GoToolPanning(this.goView1);
                pan.DoClick(new GoInputEventArgs());
            }
        }

        /// <summary>
        /// Event data describing a node of the graph and its aggregated entities
        /// </summary>
        public class NodeEventArgs : EventArgs
        {
            /// <summary>
            /// The entity is kept as BO, although both constructors accept only a BOEntity.
            /// </summary>
            private BO me;
            private BOList list;

            public NodeEventArgs(BOEntity me)
            {
                // A null list means the node carries no aggregated entities.
                this.list = null;
                this.me = me;
            }

            public NodeEventArgs(BOEntity me, BOList list)
            {
                this.me = me;
                this.list = list;
            }

            /// <summary>
            /// Gets the entity of the node
            /// </summary>
            public BO Me
            {
                get { return this.me; }
            }

            /// <summary>
            /// Gets the entities aggregated in the node
            /// </summary>
            public BOList AggregatedEntities
            {
                get { return this.list; }
            }

            /// <summary>
            /// Gets whether the node holds aggregated entities
            /// </summary>
            public bool ContainsAggregatedEntities
            {
                // Only null is tested, so an empty list still counts as containing aggregated
                // entities.
                get { return this.list != null; }
            }
        }
    }
}
