/*
 * Wraps a hierarchical entity graph viewer, exposing the positions of its main view and overview,
 * a full-size bitmap and tools that filter edges, search nodes and move the viewport. Every
 * operation walks the objects of View.Document and acts on GoNodeH nodes or GoEdgeH edges, where a
 * node stands for one entity and may also hold aggregated entities. RenderLayout draws the graph
 * with the shared UIDictionary translator and then scrolls to the document's top-left corner.
 * Clicks on nodes raise the node-selected event and open a context menu, chosen between right
 * click and single click by a client setting. Search and focus methods then color, select or
 * scroll to matching nodes.
 */
using System;
using System.Drawing;
using GoVisualLib.Classes;
using System.Windows.Forms;
using Northwoods.Go;
using GoVisualLib;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.ComponentModel;
using System.Xml.Serialization;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    internal sealed class HierarchicalViewControl : ViewerGraph
    {
        /// <summary>
        /// Plain storage behind FocusedCompany; SetCompanyFocus neither reads nor writes it.
        /// </summary>
        BOEntity focusedCompany;
        public RectangleF GhaphRectangle {
            // Bounds of all document objects, in document coordinates.
            get { return this.View.Document.Bounds; }
        }

        public PointF GraphOrigin
        {
            get { return this.View.Document.TopLeft; }
        }

        public PointF GraphPosition
        {
            get { return this.View.DocPosition; }

            set {
                // Skips the assignment when the value is unchanged, so an equal position causes no
                // scroll.
                if (this.View.DocPosition == value)
                    return;
                this.View.DocPosition = value;
            }
        }

        public PointF OverviewPosition
        {
            get { return this.Overview.DocPosition; }

            set {
                if (this.Overview.DocPosition == value)
                    return;
                this.Overview.DocPosition = value;
            }
        }

        public Bitmap FullGraphImage
        {
            get {
                // Renders the entire document at scale 1, whatever the current zoom or scroll.
                return this.View.GetBitmapFromCollection(this.View.Document, this.View.Document.Bounds, 1f, true);
            }
        }
      
        public BOEntity FocusedCompany {
            get {
                return focusedCompany;
            }
            set {
                this.focusedCompany = value;
            }
        }

        public bool ContainsAggregatedNodes {
            get {
                bool returned = false;
                // Stops at the first GoNodeH flagged as aggregated; yields false for an empty
                // document.
                foreach (GoObject go in this.View.Document) {
                    if (go is GoNodeH && (go as GoNodeH).IsAggregated) {
                        returned = true;
                        break;
                    }
                }

                return returned;
            }
        }

        /// <summary>
        /// Double buffering reduces flicker on redraw. Both handlers lead to ShowContextMenu, and
        /// the client setting decides which of them acts.
        /// </summary>
        public HierarchicalViewControl() {
            this.DoubleBuffered = true;
            this.View.ObjectContextClicked += new GoObjectEventHandler(OnObjectContextClickedInDetails);
            this.View.ObjectSingleClicked += new GoObjectEventHandler(OnObjectSingleClickedInDetails);
        }

        public void RenderLayout() {
            base.RenderLayout(UIDictionary.Instance);
            
            // Scrolls to the document's top-left after layout, so the newly drawn graph starts in
            // view.
            this.GraphPosition = GraphOrigin;
        }

        #region UIControls
        public void ShowAllEdges() {
            foreach (GoObject go in this.View.Document) {
                if (go is GoEdgeH) {
                    (go as GoEdgeH).Visible = true;
                }
            }
        }

        /// <summary>
        /// Pushes the translator to every document object that implements ITranslated; other
        /// objects are left as they are.
        /// </summary>
        public void Settranslator(ITranslator tr) {
            foreach (GoObject go in this.View.Document) {
                if (go is ITranslated) {
                    (go as ITranslated).Translator = tr;
                }
            }
        }

        /// <summary>
        /// An edge is shown exactly when its Weight is a number; edges whose Weight is NaN are
        /// hidden.
        /// </summary>
        public void ShowEdgesWithWeight() {
            foreach (GoObject go in this.View.Document) {
                if (go is GoEdgeH) {
                    (go as GoEdgeH).Visible = !Double.IsNaN((go as GoEdgeH).Weight);
                }
            }
        }

        /// <summary>
        /// Hides NaN weights and any weight below part, and the bound itself counts as shown.
        /// Example: with part 0.25, weights 0.3 and 0.25 stay visible, while 0.2 and NaN are
        /// hidden.
        /// </summary>
        public void ShowEdgesOver(double part) {
            foreach (GoObject go in this.View.Document) {
                if (go is GoEdgeH) {
                    GoEdgeH edge = (GoEdgeH)go;
                    edge.Visible = !Double.IsNaN(edge.Weight) && edge.Weight >= part;
                }
            }
        }

        /// <summary>
        /// When user right clicks
        /// </summary>
        private void OnObjectContextClickedInDetails(object sender, GoObjectEventArgs e) {
            if (ClientSettings.UseContextClickForMenus)
                this.ShowContextMenu(e);
        }

        /// <summary>
        /// When user clicks single button
        /// </summary>
        private void OnObjectSingleClickedInDetails(object sender, GoObjectEventArgs e) {
            if (!ClientSettings.UseContextClickForMenus)
                this.ShowContextMenu(e);
        }


        /// <summary>
        /// Construct and display context menu for a node.
        /// </summary>
        /// <param name="e"></param>
        private void ShowContextMenu(GoObjectEventArgs e) {

            // Perhaps the right click was also on an empty space.
            if (e.GoObject.TopLevelObject is GoNodeH) {
                // Only nodes get a menu; clicks on edges or other objects do nothing. The
                // node-selected event is raised even when no menu is available, and the menu is
                // placed at the click point relative to View.
                GoNodeH nodeh = (GoNodeH)e.GoObject.TopLevelObject;

                ContextMenuStrip ctxMenu = UIMenuParser.GetContextMenu(nodeh.Entity, false);

                if (ctxMenu != null)
                    ctxMenu.Show(this.View, e.ViewPoint);

                this.RaiseEvtNodeSelected(nodeh);
            }
        }

        /// <summary>
        /// Find nodes with a particular string in their attributes and highlight them.
        /// </summary>
        /// <param name="namePart">string to find</param>
        /// <returns>Number of found nodes</returns>
        public int HighlightByName(string namePart) {
            // Each call creates two new brushes from the first two QuickFindColors, so that array
            // needs at least two entries.
            IGoCollection collection = this.View.Document;
            GoNodeH nodeH;
            Brush notMatched = Brushes.Transparent;
            Color[] colors = UserSettings.QuickFindColors;
            Brush brush = new SolidBrush(colors[0]);
            Brush aggrBrush = new SolidBrush(colors[1]);
            int found = 0;
            foreach (GoObject item in collection) {

                if (item is GoNodeH) {
                    nodeH = (GoNodeH)item;
                    // Display names are lowercased but namePart is used as given, so the match is
                    // case-insensitive only when the caller passes lower-case text.
                    bool isFound = nodeH.Entity.DisplayName.ToLower().Contains(namePart);
                    // True here means the node's own entity matched, and it is captured before the
                    // aggregated entities are searched.
                    bool inAggregated = isFound;
                    if (!isFound) {
                        foreach (BOEntity entity in nodeH.AggregatedEntities) {
                            isFound |= entity.DisplayName.ToLower().Contains(namePart);
                            if (isFound)
                                break;
                        }
                    }

                    if (isFound) {
                        found++;
                        // Direct matches get the first color and matches found only among
                        // aggregated entities the second; non-matching nodes become transparent,
                        // and each matching node counts once.
                        nodeH.Brush = inAggregated ? brush : aggrBrush;
                    } else {
                        nodeH.Brush = notMatched;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Finds selected objects and centers view to them. Used to highlight search result.
        /// </summary>
        public void CenterSelection() {
            // Does nothing without a selection.
            if (this.View.Selection == null)
                return;

            if (this.View.Selection.Count == 0)
                return;


            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            GoNodeH nodeH;
            int selectionCount = 0;
            foreach (GoObject go in this.View.Selection) {

                // Selected objects are resolved to their top-level GoNodeH; selections of any
                // other kind are ignored.
                if (go.TopLevelObject is GoNodeH) {
                    selectionCount++;
                    nodeH = (GoNodeH)go.TopLevelObject;

                    minX = Math.Min(minX, nodeH.Position.X);
                    maxX = Math.Max(maxX, nodeH.Position.X);

                    minY = Math.Min(minY, nodeH.Position.Y);
                    maxY = Math.Max(maxY, nodeH.Position.Y);
                }

            }

            // Zoom changes only when more than one node is selected; a single node keeps the
            // current scale and is only scrolled to. Example: nodes at (100,50) and (500,250) in
            // an 800x600 view give ratios 2 and 3, so DocScale becomes 1.9 and DocPosition becomes
            // (95, 47.5).
            if (selectionCount > 1) {
                float widthRatio = this.View.Width / (maxX - minX);
                float heightRatio = this.View.Height / (maxY - minY);
                // A NaN ratio on one axis is replaced by the other axis's ratio, so the Min below
                // still yields a number.
                if (float.IsNaN(widthRatio))
                    widthRatio = heightRatio;
                if (float.IsNaN(heightRatio))
                    heightRatio = widthRatio;

                this.View.DocScale = Math.Min(widthRatio, heightRatio) * 0.95f;
            }

            // Offsets the view by scaling the minimum corner by 0.95 rather than by subtracting a
            // fixed margin.
            this.View.DocPosition = new PointF(minX * 0.95f, minY * 0.95f);
        }

        /// <summary>
        /// Simple text translation.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static String _T(string s) {
            // Static shortcut to the shared UIDictionary translation.
            return UIDictionary.Instance.Translate(s);
        }

        /// <summary>
        /// Highlight the given company and bring to viewport.
        /// </summary>
        public void SetCompanyFocus(BOEntity company) {
            GoNodeH nodeH;
            if (company == null) {
                // A null company removes the focus from every node.
                foreach (GoObject go in this.View.Document) {
                    if (go is GoNodeH)
                        (go as GoNodeH).KillFocus();
                }
                
            } else {
                GoNodeH found = null;
                // The first node whose own entity or any of whose aggregated entities equals
                // company is focused and scrolled to; nodes focused earlier are not cleared in
                // this branch.
                foreach (GoObject go in this.View.Document) {
                    if (go is GoNodeH) {
                        nodeH = (GoNodeH)go;
                        if (nodeH.Entity.Equals(company)) {
                            nodeH.SetFocus();
                            found = nodeH;
                            break;
                        }

                        bool containsAggregated = false;
                        foreach (BOEntity ent in nodeH.AggregatedEntities) {
                            if (ent.Equals(company))
                                containsAggregated = true;
                        }

                        if (containsAggregated) {
                            nodeH.SetFocus();
                            found = nodeH;
                            break;
                        }
                    }
                }

                if (found != null) {
                    this.EnsureVisible(found);
                }
            }
        }

        /// <summary>
        /// Find a node with given entity visible.
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="inAggregated"></param>
        /// <returns></returns>
        public GoNodeH FindNode(int companyId, bool inAggregated) {
            // Checks each node's own entity ID first, and its aggregated entities only when
            // inAggregated is true; returns null when no node matches.
            GoNodeH found = null;
            GoNodeH nodeH;
            foreach (GoObject go in this.View.Document) {
                if (go is GoNodeH) {
                    nodeH = go as GoNodeH;
                    if (nodeH.Entity.ID == companyId) {
                        found = nodeH;
                        break;
                    }

                    if (inAggregated) {
                        foreach (BOEntity entity in nodeH.AggregatedEntities) {
                            if (entity.ID == companyId) {
                                found = nodeH;
                                break;
                            }
                        }
                        if (found != null)
                            break;
                    }
                }
            }

            return found;
        }

        private void EnsureVisible(GoNodeH found) {
            // Places the node's Location at the view's top-left rather than centering it.
            this.GraphPosition = found.Location;
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HierarchicalViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "HierarchicalViewControl";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Turns text display on or off for every GoNodeH; edges are unchanged.
        /// </summary>
        public void ShowNodesText(bool show) {
            foreach (GoObject go in this.View.Document) {
                if (go is GoNodeH) {
                    (go as GoNodeH).TextEnabled = show;
                }
            }
            
        }
    }
}
