/*
 * Shows a list of BORelation objects in two panes: a tree that groups each relation's destination
 * entity under its source entity, and a BOTableControl that lists the relations themselves.
 * Assigning Relations or calling SetRelations raises evtRelationsChanged, which the constructor
 * wires to OnRelationsChanged; that handler updates the record count and role buttons, refills the
 * table and rebuilds the tree. Selecting a tree node filters the table to that node's relations,
 * and table selection and double-clicks are raised again as relation events carrying the first
 * selected relation. ShowTree, RelationDef and Relations raise their change events only when the
 * value actually changes, and the handlers must be wired before any of them is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Printing;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Html;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// UserControl presenting a relation in a tree. The "boTable" property is the Relation table that appears
    /// at the right of the tree view, and which you can see if you expand the table by clicking on a node in
    /// the tree (see the RHS window below).
    /// &lt;p&gt;
    /// Also see CompanyRelationDetailsWindow
    /// </summary>
    /// <seealso cref="CompanyRelationDetailsWindow"/>
    [DesignerCategory("Code")]
    internal sealed partial class RelationTreeViewControl : GETUserControl, IHtmlPrintable
    {
        /// <summary>
        /// Shared signature for both the double-click and the single-selection events, which pass
        /// the chosen relation in RelationSelectedEventArgs.
        /// </summary>
        public delegate void RelationDoubleClickedEventHandler(object sender, RelationSelectedEventArgs e);

        /// <summary>
        /// Fires whenever a relation is double-clicked. The user should pop open a relation update box, etc.
        /// </summary>
        [Description("Raised when a relation is double-clicked in the list part of the control")]
        [Category("Relation events")]
        public event RelationDoubleClickedEventHandler evtRelationDoubleClicked;

        /// <summary>
        /// Notifies when a relation has been selected. The user should be allowed to select
        /// this relation
        /// </summary>
        [Description("Raised when a relation is selected (single clicked) in the list part of the control")]
        [Category("Relation events")]
        public event RelationDoubleClickedEventHandler evtRelationSelected;

        /// <summary>
        /// Pairs an entity definition with either a property definition or a free string, plus a
        /// status byte taking one of the three constants below; each constructor sets exactly one
        /// of prop and other and leaves the other null.
        /// </summary>
        private struct RelationTag
        {
            public const byte Relation = 0x00;
            public const byte Parent = 0x01;
            public const byte Child = 0x02;

            public byte status;
            public BODef bo;
            public string other;
            public BOPropertyDef prop;

            public RelationTag(BODef bo, BOPropertyDef prop, byte status)
            {
                this.bo = bo;
                this.prop = prop;
                this.other = null;
                this.status = status;
            }

            public RelationTag(BODef bo, string other, byte status)
            {
                this.bo = bo;
                this.prop = null;
                this.other = other;
                this.status = status;
            }

            public bool IsOther { get { return other != null; } }

            /// <summary>
            /// The cast to object makes this a plain reference test, bypassing any == operator that
            /// BOPropertyDef may define.
            /// </summary>
            public bool IsProperty { get { return (object)prop != null; } }
        }

        /// <summary>
        /// Fires whenever a new entity is selected in the tree-part of this component
        /// </summary>
        [Category("Entity events")]
        [Description("Raised when an entity is selected in the tree part of the control")]
        public event EventHandler<EntitySelectedEventArgs> evtEntitySelected;

        /// <summary>
        /// Fires when the control has changed because the field is changed.
        /// </summary>
        [Category("Relation events")]
        [Description("Raised when the control content has changed")]
        public event EventHandler evtRelationsChanged;

        /// <summary>
        /// Fires whent he relation definition has changed
        /// </summary>
        [Description("Raised when the relation definition has changed")]
        [Category("Relation events")]
        public event EventHandler evtRelationDefChanged;

        /// <summary>
        /// Fires when the control content changed
        /// </summary>
        [Description("Raised when the control content changed")]
        public event EventHandler evtContentCleared;

        #region Visual update events
        /// <summary>
        /// Raised by the matching property setters and handled inside this class, so each setter
        /// only records the new value and the handler applies it to the layout.
        /// </summary>
        private event EventHandler evtShowTreeChanged;
        private event EventHandler evtShowParentInfoChanged;
        private event EventHandler evtShowChildInfoChanged;
        private event EventHandler evtShowRelationInfoChanged;
        #endregion

        #region Events used only internally
        private event EventHandler<ItemEventArgs> evtItemInserted;
        /// <summary>
        /// Wraps a ListViewItem so it can be passed through evtItemInserted.
        /// </summary>
        private class ItemEventArgs : EventArgs
        {
            private ListViewItem item;

            public ItemEventArgs(ListViewItem item)
            {
                this.item = item;
            }

            public ListViewItem Item
            {
                get { return item; }
            }
        }
        #endregion

        [Description("Shows or hides the button enabling or disabing the tree")]
        [Category("GET Attributes")]
        [DefaultValue(true)]
        public bool ShowTreeButton
        {
            get
            {
                return toolBtnViewTree.Visible;
            }
            set
            {
                // Skipping an unchanged value avoids touching the toolbar layout needlessly.
                if (toolBtnViewTree.Visible == value)
                    return;

                toolBtnViewTree.Visible = value;
            }
        }

        [Category("GET Attributes")]
        [Description("Shows or hides the tree part of the control")]
        [DefaultValue(true)]
        public bool ShowTree
        {
            get
            {
                return _showTree;
            }
            set
            {
                // The event is raised only on a real change, so assigning the current value does
                // nothing.
                if (_showTree == value)
                    return;
                else
                    _showTree = value;

                if (evtShowTreeChanged != null) 
                    evtShowTreeChanged(this, new EventArgs());
            }
        }
        private bool _showTree = true;

        [Browsable(false)]
        public BORelationDef RelationDef
        {
            get { return _curDef; }
            set
            {
                // Assigning the definition already held raises no event, so the table's display
                // type and button visibility are not refreshed.
                if (_curDef == value)
                    return;
                else
                    _curDef = value;

                if (evtRelationDefChanged != null)
                    evtRelationDefChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Passes straight through to the table; the tree pane is not affected.
        /// </summary>
        [Browsable(false)]
        public BOTableDisplayElements DisplayElements
        {
            get { return boTable.DisplayElements; }
            set { boTable.DisplayElements = value; }
        }

        [Browsable(false)]
        public BOTableDisplayMode DisplayMode
        {
            get { return boTable.DisplayMode; }
            set { boTable.DisplayMode = value; }
        }

        /// <summary>
        /// Only shows or hides the button; clicking it only displays a "not available" message.
        /// </summary>
        [Category("Appearance")]
        [Description("Enables filtering capabilities")]
        [DefaultValue(false)]
        public bool EnableFilterButton
        {
            get { return btnFilter.Visible; }
            set { btnFilter.Visible = value; }
        }

        [Browsable(false)]
        public BORelationList Relations
        {
            get
            {
                return _relations;
            }
            set
            {
                // Reassigning the same list instance raises nothing and does not repopulate the
                // control; SetRelations always raises the event.
                if (_relations == value)
                    return;
                else
                    _relations = value;

                if (evtRelationsChanged != null)
                    evtRelationsChanged(this, new EventArgs());
            }
        }
        private BORelationList _relations;

        public BORelation SelectedRelation
        {
            get
            {
                // Copies the table selection into a BOList; the 'as' cast gives null when the
                // first selected item is not a BORelation.
                BOList bos = new BOList(boTable.Selection);
                if (bos.Count <= 0)
                    return null;

                // Reads the first selected row. It returns null when no row is selected.
                return bos[0] as BORelation;
            }
        }

        private BORelationDef _curDef;

        /// <summary>
        /// Created empty in the constructor, before InitializeComponent, so it is never null.
        /// </summary>
        private List<BO> removed;

        /// <summary>
        /// Creates a new RelationTreeViewControl
        /// </summary>
        public RelationTreeViewControl()
        {
            DoubleBuffered = true;
            removed = new List<BO>();
            
            // Must run before the boTable and treeLinks settings below, since it creates those
            // controls.
            InitializeComponent();
            
            // Without loaded settings the table keeps the empty format strings set in the
            // designer.
            if (ClientSettings.IsLoaded)
            {
                boTable.IntegerFormatString = ClientSettings.DefaultIntegerFormatString;
                boTable.FloatFormatString = ClientSettings.DefaultFloatingPointFormatString;
                boTable.WeightFormatString = ClientSettings.DefaultWeightFormatString;
                boTable.DateFormatString = ClientSettings.DefaultDateFormatString;
            }

            // This list replaces the designer's treeImageList at the assignment below, so tree
            // nodes resolve their ImageKey against these keys and not the designer's.
            ImageList images = new ImageList();
            images.ColorDepth = ColorDepth.Depth32Bit;
            images.ImageSize = new System.Drawing.Size(16, 16);
            images.Images.Add("dflt", GeneralResources.select_all);
            images.Images.Add("none", GeneralResources.link_none);
            images.Images.Add("from", GeneralResources.link_source);
            images.Images.Add("to", GeneralResources.link_target);
            images.Images.Add("all", GeneralResources.link_both);
            images.Images.Add("src", GeneralResources.source);
            images.Images.Add("tgt", GeneralResources.target);
            images.Images.Add("lnk", GeneralResources.link);
            images.Images.Add("src+", GeneralResources.source_up);
            images.Images.Add("tgt+", GeneralResources.target_up);
            images.Images.Add("lnk+", GeneralResources.link_up);
            images.Images.Add("src-", GeneralResources.source_down);
            images.Images.Add("tgt-", GeneralResources.target_down);
            images.Images.Add("lnk-", GeneralResources.link_down);

            if (BODictionary.IsInitialized)
            {
                // Entity type names become image keys so PopulateTree can use an entity's TypeName
                // as its node ImageKey; a type without an icon is logged and gets no key.
                foreach (BOEntityDef def in BODictionary.EntityTypes)
                {
                   Image icon = UIIconProvider.GetImage(def.Name);
                    if (icon == null)
                    {
                        TraceLog.Append(Severity.DEBUG, "Unable to find icon corresponding to {0}", def.Name);
                    }
                    else
                    {
                        images.Images.Add(def.Name, icon);
                    }
                }
            }                

            treeLinks.ImageList = images;
            // Clears the designer's placeholder so no count appears before relations are set.
            toolLabelRecords.Text = string.Empty;

            // Wired before any property is set, because the setters raise these events and would
            // otherwise have no handler.
            evtShowRelationInfoChanged += OnShowRelationInfoChanged;
            evtShowTreeChanged += OnShowTreeChanged;
            evtRelationsChanged += OnRelationsChanged;   
            evtRelationDefChanged += OnRelationDefinitionChanged;
            // _showTree already starts true, so this assignment returns early and raises no event;
            // the tree pane keeps its designer state.
            ShowTree = true;
        }

        public RelationTreeViewControl(BORelationList relations) : this()
        {
            // Throws if the list is null or empty.
            SetRelations(relations);
        }

        public RelationTreeViewControl(BORelationDef definition, BOList relations, BOTableDisplayElements elements, bool viewTree) : this()
        {
            // RelationDef is assigned before Relations so that OnRelationsChanged already sees the
            // definition when it builds the role captions of the parent and child buttons.
            ShowTree = viewTree;
            boTable.DisplayElements = elements;
            RelationDef = definition;
            Relations = relations.Relations;
        }

        private void LinksTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // The root node created by the designer has no Tag, so selecting it gives a null
            // entity here and evtEntitySelected is raised with null.
            BOEntity ent = (BOEntity)node.Tag;

            Cursor = Cursors.WaitCursor;
            boTable.Clear();

            // The root node shows every relation.
            if (node.Parent == null)
            {
                if (_relations != null)
                    boTable.Add(_relations.Elements, true);
            }
            else
            {
                TreeNode parent = node.Parent;
                BOEntity parentEnt = parent.Tag as BOEntity;
                // A first-level node sits under the untagged root, so it is a source entity; a
                // node whose parent holds an entity is a destination. For example, with A→B and
                // A→C, selecting A lists both relations, while selecting B under A lists every
                // relation whose destination is B, whatever its source.
                BORole role = (parentEnt == null) ? BORole.Source : BORole.Target;
                List<BO> boList = new List<BO>();

                foreach (BORelation rel in _relations)
                {
                    if (role == BORole.Source && ent == rel.SourceEntity)
                        boList.Add(rel);
                    if (role == BORole.Target && ent == rel.DestEntity)
                        boList.Add(rel);
                }

                boTable.Add(boList, true);
                boList.Clear();
            }
            Cursor = Cursors.Default;

            if (evtEntitySelected != null)
                evtEntitySelected(this, new EntitySelectedEventArgs(ent));
        }

        private void ContextTree_Expand(object sender, EventArgs e)
        {
        }

        private void ContextTree_Collapse(object sender, EventArgs e)
        {
        }

        private void LinksTree_MouseClick(object sender, MouseEventArgs e)
        {
        }
        
        private void menuContextTreeExpandAll_Click(object sender, EventArgs e)
        {   
            treeLinks.Nodes[0].ExpandAll();
        }

        private void RelationDoubleClickedInTable(object sender, BOEventArgs e)
        {
            // When the client setting turns off the default double-click action, nothing is raised
            // at all.
            if (!ClientSettings.EnableDblClickDefaultAction)
                return;
            
            if (evtRelationDoubleClicked != null)
            {
                BOList list = new BOList(e.Content);
                // Only the first double-clicked element is reported; the cast gives null if it is
                // not a BORelation.
                BORelation bo = list[0] as BORelation;

                evtRelationDoubleClicked(this, new RelationSelectedEventArgs(bo));
            }
        }

        private void DoubleClickInSplitter(object sender, EventArgs e)
        {
            // Double-clicking the splitter toggles the tree pane in both directions.
            ShowTree = !ShowTree;
        }
        
        private void toolBtnViewTree_Click(object sender, EventArgs e)
        {
        	// Only brings the tree back; OnShowTreeChanged enables this button only while the tree
        	// is hidden.
        	ShowTree = true;
        }
        
        private void OnRelationDefinitionChanged(object sender, EventArgs e)
        {
            // Sets the table's display type to the relation definition, which may be null.
            boTable.DisplayType = RelationDef;
            // Each role button is hidden when that side of the relation is the dummy entity type
            // named in the messaging settings; with no definition both stay visible.
            btnShowParent.Visible = RelationDef == null || RelationDef.SrcType.Name != MessagingSettings.DummyEntityName;
            btnShowChild.Visible = RelationDef == null || RelationDef.DestType.Name != MessagingSettings.DummyEntityName;
        }
        
        private void OnRelationsChanged(object sender, EventArgs e)
        {
            if (Relations == null)
            {
                // Null relations disable both buttons and clear the tree and table, which also
                // raises evtContentCleared.
                btnShowParent.Enabled = false;
                btnShowChild.Enabled = false;
                Clear();
                return;
            }

            toolLabelRecords.Text = string.Format(_T("m_NumberOfRecords"), Relations.Count);

            // Counts distinct entities per role, so two relations sharing one source give a
            // SourceCount of 1 and a singular caption.
            int SourceCount = Relations.CountDistinctEntities(BORole.Source);
            int DestCount = Relations.CountDistinctEntities(BORole.Target);
            if (SourceCount > 0) {
                // The caption is built from a resource key made of the role name, with "_p" added
                // for plurals. For example, SrcRole "X" with 3 distinct sources looks up
                // "m_role_X_p" and shows "3 " followed by that text. Without a RelationDef the
                // default caption is shown.
                btnShowParent.Text = RelationDef == null ? _T("m_ShowParentInfo") : String.Format("{0} {1}", SourceCount, _T(String.Format("m_role_{0}{1}", RelationDef.SrcRole, ((SourceCount > 1) ? "_p" : ""))));
                btnShowParent.Enabled = true;
            } else {
                btnShowParent.Text = _T("m_ShowParentInfo");
                btnShowParent.Enabled = false;
            }

            if (DestCount > 0) {
                // Same caption rule as the parent button, built from DestRole and the number of
                // distinct destinations.
                btnShowChild.Text = RelationDef == null ? _T("m_ShowChildInfo") : String.Format("{0} {1}", DestCount, _T(String.Format("m_role_{0}{1}", RelationDef.DestRole, ((DestCount > 1) ? "_p" : ""))));
                btnShowChild.Enabled = true;
            } else {
                btnShowChild.Text = _T("m_ShowChildInfo");
                btnShowChild.Enabled = false;
            }

            // Populate the table part
            Cursor = Cursors.WaitCursor;
            boTable.Clear();
            // The table is refilled with all relations, as when the root node is selected, while
            // the tree is rebuilt below.
            boTable.Add(_relations.Elements, true);
            PopulateTree(_relations);
            Cursor = Cursors.Default;
            // Opens the root so the source entities are visible at once; no node is selected, so
            // the table keeps showing all relations.
            treeLinks.Nodes[0].Expand();
        }

        /// <summary>
        /// Builds the two-level tree: one node per distinct source entity under the root, and under
        /// it one node per relation for that relation's destination. For example, A→B, A→C and D→B
        /// give root → A (B, C) and D (B). Two relations with the same source and destination add
        /// two child nodes.
        /// </summary>
        private void PopulateTree(BORelationList _relations)
        {
            // BeginUpdate and EndUpdate suppress repainting while nodes are cleared and added.
            treeLinks.BeginUpdate();
            TreeNode root = treeLinks.Nodes[0];
            root.Nodes.Clear();

            foreach (BORelation rel in _relations)
            {
                BOEntity sourceEnt = rel.SourceEntity, destEnt = rel.DestEntity;
                TreeNode shar = null;

                // Source nodes are looked up by the name "FM_" plus the entity ID, so every
                // relation from the same source lands under one node.
                string key = string.Format("FM_{0}", sourceEnt.ID);
                if (root.Nodes.ContainsKey(key))
                {
                    shar = treeLinks.Nodes[0].Nodes[key];
                }
                else
                {
                    shar = new TreeNode(sourceEnt.DisplayName);
                    shar.Tag = sourceEnt;
                    shar.Name = key;
                    // The entity's type name selects its icon from the image list filled in the
                    // constructor.
                    shar.ImageKey = shar.SelectedImageKey = sourceEnt.TypeName;
                    root.Nodes.Add(shar);
                }

                TreeNode subs = new TreeNode(destEnt.DisplayName);
                subs.Tag = destEnt;
                subs.Name = string.Format("TO_{0}", destEnt.ID);
                subs.ImageKey = subs.SelectedImageKey = destEnt.TypeName;
                shar.Nodes.Add(subs);
            }
            treeLinks.EndUpdate();
        }

        #region Visual Update events
        private void OnShowTreeChanged(object sender, EventArgs e)
        {
            // Layout is suspended so hiding the tree and collapsing its panel take effect in a
            // single pass.
            this.SuspendLayout();
            treeLinks.Visible = ShowTree;
            // Collapsing Panel1 lets the table fill the whole width while the tree is hidden.
            splitParts.Panel1Collapsed = !ShowTree;
            // The view-tree button is enabled only while the tree is hidden, since it can only
            // show it.
            toolBtnViewTree.Enabled = !ShowTree;
            this.ResumeLayout();
        }

        private void OnShowRelationInfoChanged(object sender, EventArgs e)
        {
        }

        private void LoadControl(object sender, EventArgs e)
        {
        }
        #endregion

        private void btnFilter_Click(object sender, EventArgs e)
        {
            GETMessageBox.Show(_T("m_NotAvailable"), MessageBoxButtons.OK);
        }        

        private void boTable_SelectionChanged(object sender, EventArgs e)
        {
            if (evtRelationSelected != null)
            {
                BOList bos = new BOList(boTable.Selection);
                // An empty selection raises nothing, so clearing the selection does not notify
                // listeners.
                if (bos.Count > 0)
                {
                    evtRelationSelected(this, new RelationSelectedEventArgs(bos[0] as BORelation));
                }
            }
        }
        #region Work in progress: Insertion in tree view

        private void AddLinks(TreeNode shar)
        {
        }

        private void AddAllParents(TreeNode subs)
        {
        }

        /// <summary>
        /// Adds a relation to the existing tree: it reuses the source node found under the root and
        /// adds the destination only if it is not already there; otherwise it creates the source
        /// node with the destination as its single child.
        /// </summary>
        private void InsertItemInTree(BORelation relation)
        {
            if (relation == null)
            {
                throw new ArgumentNullException("relation");
            }

            BOEntity orig = relation.SourceEntity;
            BOEntity dest = relation.DestEntity;

            TreeNode root = treeLinks.Nodes[0];
            TreeNode parent = FindParent(root, orig);

            if (parent != null)
            {
                TreeNode child = FindChild(parent, dest);
                if (child == null)
                {
                    TreeNode node = new TreeNode();
                    node.Text = dest.DisplayName;
                    node.Tag = dest;
                    node.ImageKey = node.SelectedImageKey = dest.TypeName;
                    parent.Nodes.Add(node);
                }
            }
            else
            {
                TreeNode opar = new TreeNode(), odes = new TreeNode();

                opar.Text = orig.DisplayName;
                opar.Tag = orig;
                opar.ImageKey = opar.SelectedImageKey = orig.TypeName;

                odes.Text = dest.DisplayName;
                odes.Tag = dest;
                odes.ImageKey = odes.SelectedImageKey = dest.TypeName;

                opar.Nodes.Add(odes);
                root.Nodes.Add(opar);
            }
        }

        /// <summary>
        /// Returns the first direct child of root whose Tag equals the entity under ==, or null if
        /// none does; it searches one level only.
        /// </summary>
        private TreeNode FindParent(TreeNode root, BOEntity parent)
        {
            TreeNode retNode = null;

            foreach (TreeNode node in root.Nodes)
            {
                if ((BOEntity)node.Tag == parent)
                {
                    retNode = node;
                    break;
                }
            }

            return retNode;
        }

        /// <summary>
        /// Same one-level search as FindParent, applied to the children of a source node.
        /// </summary>
        private TreeNode FindChild(TreeNode parent, BOEntity child)
        {
            TreeNode retNode = null;

            foreach (TreeNode node in parent.Nodes)
            {
                if ((BOEntity)node.Tag == child)
                {
                    retNode = node;
                    break;
                }
            }

            return retNode;
        }

        public void Clear()
        {
            // Only the root's children are removed; the root node itself stays, and _relations and
            // the record label are left unchanged.
            TreeNode root = treeLinks.Nodes[0];
            root.Nodes.Clear();
            boTable.Clear();

            if (evtContentCleared != null) 
                evtContentCleared(this, new EventArgs());
        }

        /// <summary>
        /// Sets the relations to display, and performs initial population of the tree by expanding the root and displaying it
        /// </summary>
        /// <param name="relations">The relations to display</param>
        /// <exception cref="System.ArgumentNullException">If "relations" is null</exception>
        /// <exception cref="System.ArgumentException">If "relations" is empty</exception>
        public void SetRelations(BORelationList relations)
        {
            if (relations == null)
                throw new ArgumentNullException("relations");

            if (relations.Count == 0)
                throw new ArgumentException(Resources._uex_EMPTYLIST, "relations");

            // Writes the field directly, bypassing the Relations setter's equality check, so the
            // change event is raised even for the list already held.
            _relations = relations;
            toolLabelRecords.Text = string.Format(_T("m_NumberOfRecords"), relations.Count);

            if (evtRelationsChanged != null)
                evtRelationsChanged(this, new EventArgs());
        }

        #endregion Work in progress
        #region IHtmlPrintable Members

        public XmlElement GetHtmlRepresentation(HtmlPrintDocument document)
        {
            // Printing delegates to the table, so the output holds the table's rows and not the
            // tree.
            return boTable.GetHtmlRepresentation(document);
        }

        public System.Windows.Forms.HtmlDocument GetHtmlDocument()
        {
            return boTable.GetHtmlDocument();
        }

        #endregion

        private void treeLinks_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting the node first runs AfterSelect, so the table is filtered before any menu
            // opens.
            treeLinks.SelectedNode = e.Node;

            // Whether a right click or a left click opens the menu depends on the
            // UseContextClickForMenus setting; the other button only selects the node.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && ClientSettings.UseContextClickForMenus)
            {
                ShowContextMenu(e);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left && !ClientSettings.UseContextClickForMenus)
            {
                ShowContextMenu(e);
            }
        }

        private void ShowContextMenu(TreeNodeMouseClickEventArgs e)
        {
            // The untagged root is not a BO, so clicking it opens no menu.
            BO bo = e.Node.Tag as BO;
            if(bo != null)
            {
                ContextMenuStrip menu = UIMenuParser.GetContextMenu(bo, false);
                // The cursor's screen position is converted to control coordinates because the
                // menu is shown relative to this control.
                menu.Show(this, PointToClient(Cursor.Position));
            }
        }

        private void btnShowParent_Click(object sender, EventArgs e)
        {
            // Opens the source entities of the current relations in a new table window docked in
            // the main window; the button is enabled only when there is at least one source
            // entity.
            BOEntityList entities = Relations.GetEntities(BORole.Source, true);
            EntityTableWindow window = new EntityTableWindow(entities);
            window.Show(Program.MainWindow.frameworkDockPanel);
        }

        private void btnShowChild_Click(object sender, EventArgs e)
        {
            // Same as the parent button, for the destination entities.
            BOEntityList entities = Relations.GetEntities(BORole.Target, true);
            EntityTableWindow window = new EntityTableWindow(entities);
            window.Show(Program.MainWindow.frameworkDockPanel);
        }

        /// <summary>
        /// Compares ListViewItems by their Text, multiplied by sort: 1 gives ascending order and -1
        /// descending.
        /// </summary>
        private class DefaultComparer : IComparer
        {
            private int sort;
            public DefaultComparer(int sort)
            {
                this.sort = sort;
            }

            #region IComparer Members

            public int Compare(object x, object y)
            {
                // With sort 1, a null x against a non-null y returns -1, so nulls come first; with
                // sort -1 they come last.
                if (x == null && y == null)
                    return 0;
                else if (x == null)
                    return -sort;
                else if (y == null)
                    return sort;

                ListViewItem itemx = x as ListViewItem, itemy = y as ListViewItem;
                return itemx.Text.CompareTo(itemy.Text) * sort;
            }

            #endregion
        }
    }
}
