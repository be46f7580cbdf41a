/*
 * Shows entity nodes in a graph view and adds fitting, counting, center-node marking, per-node
 * context menus and company label switching on top of the base view. A node can group several
 * entities, so the people and company counts add up each node's Entities, while NodeCount counts
 * nodes. RenderLayout and RenderLayoutDiff run the base layout and then FitInWindow, which takes
 * its bounds from the nodes' locations and sizes. The setting UseContextClickForMenus decides
 * whether right-click or single click opens a node's menu. The centernode field is the one piece
 * of state shared between SetCenterNode and the getters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using GoVisualLib;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using GoVisualLib.Classes;
using System.Windows.Forms;
using NGenerics.DataStructures.General;
using System.ComponentModel;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    internal sealed class AffinityViewControl : ViewGraphForce
    {
        /// <summary>
        /// Holds the node last marked by SetCenterNode; its entry-point flag is cleared when
        /// another center is set.
        /// </summary>
        GoNodeF centernode = null;
        /// <summary>
        /// Picks the company label text and is applied only when UpdateCompanyLabels runs.
        /// </summary>
        bool companylabels = false;
        
        /// <summary>
        /// Raised only when the EntityGraph setter receives a graph different from the current one.
        /// </summary>
        public event EventHandler evtEntityGraphChanged;
        /// <summary>
        /// Raised on a background single click, which InitializeComponent wires to
        /// OnBackgroundClick.
        /// </summary>
        public event EventHandler evtBackgroundClicked;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RectangleF ContentBounds
        {
            get
            {
                return GetSubSetBounds(this.EntityNodes);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RectangleF SelectedContentBounds
        {
            get
            {
                return GetSubSetBounds(this.SelectedEntityNodes);
            }
        }

        /// <summary>
        /// Returns the union of the node rectangles. For nodes at (10,20) of size 30x40 and (100,5)
        /// of size 20x20, it gives minX 10, minY 5, maxX 120 and maxY 60, so the result is
        /// (10,5,110,55).
        /// </summary>
        private RectangleF GetSubSetBounds(IEnumerable<GoNodeF> nodes)
        {
            // With no nodes the extremes stay at MaxValue/MinValue and the width becomes
            // MinValue-MaxValue, which is not a usable rectangle; the window fitting skips such
            // bounds.
            float minX = float.MaxValue;
            float minY = float.MaxValue;
            float maxX = float.MinValue;
            float maxY = float.MinValue;
            foreach (GoNodeF gon in nodes)
            {
                minX = Math.Min(minX, gon.Location.X);
                minY = Math.Min(minY, gon.Location.Y);
                // Location is treated as the top-left corner, so the far edge is Location plus the
                // size.
                maxX = Math.Max(maxX, gon.Location.X + gon.Width);
                maxY = Math.Max(maxY, gon.Location.Y + gon.Height);
            }
            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }

        [Browsable(false)]
        public bool ShowCompanyLabels
        {
            get
            {
                return companylabels;
            }
            set
            {
                companylabels = value;
                // Setting the value relabels every company node at once, even when the value is
                // unchanged.
                this.UpdateCompanyLabels();
            }
        }

        [Browsable(false)]
        public PointF ContentOrigin
        {
            get
            {
                // With no nodes both coordinates stay at float.MaxValue.
                float minX = float.MaxValue;
                float minY = float.MaxValue;

                foreach (GoNodeF gon in this.EntityNodes)
                {
                    minX = Math.Min(minX, gon.Location.X);
                    minY = Math.Min(minY, gon.Location.Y);
                }
                return new PointF(minX, minY);
            }
        }

        [Browsable(false)]
        public SizeF ContentSize
        {
            get
            {
                float minX = float.MaxValue;
                float minY = float.MaxValue;
                float maxX = float.MinValue;
                float maxY = float.MinValue;

                foreach (GoNodeF gon in this.EntityNodes)
                {
                    minX = Math.Min(minX, gon.Location.X);
                    minY = Math.Min(minY, gon.Location.Y);
                    maxX = Math.Max(maxX, gon.Location.X + gon.Width);
                    maxY = Math.Max(maxY, gon.Location.Y + gon.Height);
                }
                // This is the same extent that GetSubSetBounds computes, without the origin; with
                // no nodes it is negative.
                return new SizeF(maxX - minX, maxY - minY);
            }
        }

        public int CompaniesCount
        {
            get
            {
                int nCompanies = 0;
                foreach (GoObject obj in goView1.Document)
                {
                    // Counts entities, not nodes, so one node that groups three companies adds 3.
                    if ((obj is GoNodeF) && (((obj as GoNodeF)).m.type == BoType.Company))
                    {
                        nCompanies += (((obj as GoNodeF)).Entities).Count;
                    }
                }
                return nCompanies;
            }
        }

        public Graph<MEntity> EntityGraph
        {
            get
            {
                return graph;
            }
            set
            {
                // Assigning the current graph again returns early without raising
                // evtEntityGraphChanged.
                if (graph == value)
                {
                    return;
                }

                this.graph = value;

                if (this.evtEntityGraphChanged != null)
                {
                    this.evtEntityGraphChanged(this, new EventArgs());
                }
            }
        }

        private IEnumerable<GoNodeF> EntityNodes
        {
            get
            {
                // Each enumeration walks the document again, so callers always see the nodes as
                // they are at that moment.
                foreach (GoObject obj in goView1.Document)
                {
                    if (obj is GoNodeF)
                    {
                        yield return obj as GoNodeF;
                    }
                }
            }
        }

        public IEnumerable<GoNodeF> SelectedEntityNodes
        {
            get
            {
                foreach (GoObject obj in goView1.Selection)
                {
                    if (obj is GoNodeF)
                    {
                        yield return obj as GoNodeF;
                    }
                }
            }
        }

        public Bitmap FullGraphImage
        {
            get
            {
                // Renders the whole document bounds at scale 1.0, whatever the current zoom.
                return this.goView1.GetBitmapFromCollection(this.goView1.Document, this.goView1.Document.Bounds, 1.0f, true);
            }
        }

        public int NodeCount
        {
            get
            {
                int n = 0;
                foreach (GoObject obj in goView1.Document)
                {
                    if (obj is GoNodeF)
                    {
                        n++;
                    }
                }
                return n;
            }
        }

        public GoView View
        {
            get
            {
                return goView1;
            }
        }

        public int PeopleCount
        {
            get
            {
                int nPeople = 0;
                foreach (GoObject obj in goView1.Document)
                {
                    if ((obj is GoNodeF) && ((obj as GoNodeF).m.type == BoType.Person))
                    {
                        nPeople += (((obj as GoNodeF)).Entities).Count;
                    }
                }
                return nPeople;
            }
        }

        public AffinityViewControl()
        {
            InitializeComponent();
            // Both handlers lead to ShowContextMenu, but UseContextClickForMenus lets only one of
            // them act, so a node's menu opens either on right-click or on single click.
            goView1.ObjectContextClicked += new GoObjectEventHandler(goView1_ObjectContextClicked);
            goView1.ObjectSingleClicked += new GoObjectEventHandler(goView1_ObjectSingleClicked);
        }

        void goView1_ObjectContextClicked(object sender, GoObjectEventArgs e)
        {
            if (ClientSettings.UseContextClickForMenus)
            {
                ShowContextMenu(e);
            }
        }

        void goView1_ObjectSingleClicked(object sender, GoObjectEventArgs e)
        {
            if (!ClientSettings.UseContextClickForMenus)
            {
                ShowContextMenu(e);
            }
        }

        void ShowContextMenu(GoObjectEventArgs e)
        {
            // TopLevelObject resolves a click on a node's label or other part to the node itself;
            // other objects get no menu.
            if (e.GoObject.TopLevelObject is GoNodeF)
            {
                GoNodeF n = (GoNodeF)(e.GoObject.TopLevelObject);
                // The menu is built for all the entities grouped in the clicked node.
                ContextMenuStrip m = UIMenuParser.GetContextMenu(new BOList(n.Entities.ToArray()), false);
                if (m != null)
                {
                    m.Show(goView1.PointToScreen(e.ViewPoint));
                }
                else
                {
                    GETMessageBox.Show(UIDictionary.Instance._T("m_NoContextMenuAvailable"));
                }
            }
        }

        private void OnBackgroundClick(object sender, GoInputEventArgs e)
        {
            if (this.evtBackgroundClicked != null)
            {
                this.evtBackgroundClicked(this, new EventArgs());
            }
        }

        internal void HighlightNode(BOEntity entity)
        {
            GoNodeF n1 = FindNode(entity);
            // An entity that is in no node is silently ignored.
            if (null != n1)
            {
                n1.ShowWeb();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // goView1
            // 
            this.goView1.NoFocusSelectionColor = System.Drawing.Color.Transparent;
            this.goView1.PrimarySelectionColor = System.Drawing.Color.Transparent;
            this.goView1.BackgroundSingleClicked += new Northwoods.Go.GoInputEventHandler(this.OnBackgroundClick);
            // 
            // AffinityViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AffinityViewControl";
            this.ResumeLayout(false);
        }

        public void RenderLayout()
        {
            // Without a graph, no layout runs and the view is not refitted.
            if (EntityGraph == null) return;
            base.RenderLayout(true);
            FitInWindow();
        }

        public void RenderLayoutDiff(Graph<MEntity> graph)
        {
            // A null graph is ignored and the current graph is kept. Otherwise the setter may
            // raise evtEntityGraphChanged before the diff layout runs.
            if (graph == null)
                return;

            this.EntityGraph = graph;
            base.RenderLayoutDiff();
            FitInWindow();
        }

        public bool SetCenterNode(BOEntity entity)
        {
            // The old flag is cleared first, so this method keeps at most one node marked. If the
            // entity is not found, centernode becomes null and the method returns false.
            if (this.centernode != null)
            {
                this.centernode.IsEntryPoint = false;
            }
            this.centernode = FindNode(entity);
            if (this.centernode != null)
            {
                this.centernode.IsEntryPoint = true;
            }
            return this.centernode != null;
        }

        public GoNodeF GetCenterNode()
        {
            return this.centernode;
        }

        public BOEntity GetCenterEntity()
        {
            if (this.centernode == null)
            {
                return null;
            }
            // A grouped node reports only its first entity.
            return this.centernode.Entities.First;
        }

        public PointF GetNodeLocation(BOEntity entity)
        {
            GoNodeF gn = this.FindNode(entity);
            if (gn == null)
            {
                // PointF.Empty is (0,0), the same value a node placed at the origin would return.
                return PointF.Empty;
            }
            return gn.Location;
        }

        public void SetEntryNode(BOEntity entity, bool showWeb)
        {
            GoNodeF gn = this.FindNode(entity);
            if (gn != null)
            {
                // The node is not stored in centernode, so a later SetCenterNode does not clear
                // this flag.
                gn.IsEntryPoint = true;
                if (showWeb)
                {
                    gn.ShowWeb();
                }
            }
        }

        /// <summary>
        /// Returns the first node whose Entities holds an element equal to the entity, and stops
        /// both loops at the first match.
        /// </summary>
        private GoNodeF FindNode(BOEntity entity)
        {
            GoNodeF n = null;
            foreach (GoNodeF gon in EntityNodes)
            {
                foreach (BOEntity e in gon.Entities)
                {
                    if (e.Equals(entity))
                    {
                        n = gon;
                        break;
                    }
                }
                if (n != null) break;
            }
            return n;
        }

        public void FitInWindow()
        {
            FitInWindow(this.ContentBounds);
        }

        public void FitSelectionInWindow()
        {
            FitInWindow(this.SelectedContentBounds);
        }

        private void FitInWindow(RectangleF bounds)
        {
            // Negative size comes from an empty node set, so the view is left unchanged.
            if (bounds.Width < 0 || bounds.Height < 0)
            {
                return;
            }
            // Zero width or height makes its factor infinite, so Math.Min then takes the other
            // factor.
            float scalefactorWidth = this.goView1.Width / bounds.Width;
            float scalefactorHeight = this.goView1.Height / bounds.Height;
            // A view of 800x600 and bounds of 1600x600 give 0.5*0.95 = 0.475 and 1*0.95 = 0.95, so
            // the scale is 0.475.
            ContentScale = Math.Min(scalefactorWidth * 0.95f, scalefactorHeight * 0.95f);
            // Capping at 1 means small content is never zoomed in: bounds of 200x100 in an 800x600
            // view give 3.8, which is cut to 1.
            ContentScale = Math.Min(ContentScale, 1f);

            // The top-left of the bounds is moved to the view's origin.
            ContentLocation = new PointF(bounds.X, bounds.Y);
        }

        public void EnsureVisible(GoNodeF node)
        {
            PointF loc = node.Location;
            // Places the node 100 units right of and below the view's top-left corner instead of
            // flush against it.
            loc.X -= 100;
            loc.Y -= 100;
            ContentLocation = loc;
            node.ShowWeb();
        }

        private void UpdateCompanyLabels()
        {
            foreach (GoObject obj in goView1.Document)
            {
                // Company nodes are chosen by EntityType here, while CompaniesCount tests m.type.
                if ((obj is GoNodeF) && ((obj as GoNodeF).EntityType == BoType.Company))
                {
                    GoNodeF node = (obj as GoNodeF);
                    // The label is either the node's entity count, such as "3", or one display
                    // name per line.
                    node.Label.Text = (companylabels ? FindCompanyLabels(node) : string.Format("{0}", node.Entities.Count));
                }
            }
        }

        private string FindCompanyLabels(GoNodeF node)
        {
            // Builds one line per grouped entity from its DisplayName, joined with '\n'.
            string[] tokens = new string[node.Entities.Count];
            for (int i = 0; i < node.Entities.Count; i++)
            {
                tokens[i] = (node.Entities[i]).DisplayName;
            }
            return string.Join("\n", tokens);
        }
    }
}
