using System.ComponentModel;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    partial class RelationSearchWindow
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            SplitContainer splitContainer1;
            Panel panel1;
            TreeNode treeNode5 = new TreeNode("m_ParentEntity");
            TreeNode treeNode6 = new TreeNode("m_ChildEntity");
            TreeNode treeNode7 = new TreeNode("m_Relation");
            TreeNode treeNode8 = new TreeNode("m_Resume", new TreeNode[] {
            treeNode5,
            treeNode6,
            treeNode7});
            ListViewGroup gpParent = new ListViewGroup("m_ParentEntity", HorizontalAlignment.Left);
            ListViewGroup gpChild = new ListViewGroup("m_ChildEntity", HorizontalAlignment.Left);
            ListViewGroup gpLinkFilter = new ListViewGroup("m_Relation", HorizontalAlignment.Left);
            treePanelSelector = new TreeView();
            lvResume = new ListView();
            headerFieldName = new ColumnHeader();
            headerOperator = new ColumnHeader();
            headerValue = new ColumnHeader();
            panelContainer = new Panel();
            btnClear = new Button();
            btnSearch = new Button();
            splitContainer = new SplitContainer();
            linkAdvanced = new LinkLabel();
            labelSearchFor = new Label();
            tcRelations = new RelationTreeViewControl();
            tableLayoutPanel1 = new TableLayoutPanel();
            labelLink = new Label();
            labelTarget = new Label();
            splitContainer1 = new SplitContainer();
            panel1 = new Panel();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel1.SuspendLayout();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(treePanelSelector);
            splitContainer1.Panel1.Padding = new Padding(6, 6, 3, 6);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(lvResume);
            splitContainer1.Panel2.Controls.Add(panelContainer);
            splitContainer1.Panel2.Padding = new Padding(3, 6, 6, 6);
            splitContainer1.Size = new System.Drawing.Size(611, 205);
            splitContainer1.SplitterDistance = 203;
            splitContainer1.TabIndex = 7;
            // 
            // treePanelSelector
            // 
            treePanelSelector.BorderStyle = BorderStyle.FixedSingle;
            treePanelSelector.Dock = DockStyle.Fill;
            treePanelSelector.Location = new System.Drawing.Point(6, 6);
            treePanelSelector.Name = "treePanelSelector";
            treeNode5.Name = "nodeParentEntity";
            treeNode5.Tag = "P";
            treeNode5.Text = "m_ParentEntity";
            treeNode6.Name = "nodeChildEntity";
            treeNode6.Tag = "C";
            treeNode6.Text = "m_ChildEntity";
            treeNode7.Name = "nodeRelation";
            treeNode7.Tag = "R";
            treeNode7.Text = "m_Relation";
            treeNode8.Name = "nodeResume";
            treeNode8.Tag = "";
            treeNode8.Text = "m_Resume";
            treePanelSelector.Nodes.AddRange(new TreeNode[] {
            treeNode8});
            treePanelSelector.Size = new System.Drawing.Size(194, 193);
            treePanelSelector.TabIndex = 0;
            treePanelSelector.AfterSelect += new TreeViewEventHandler(SelectPanelToShow);
            // 
            // lvResume
            // 
            lvResume.Columns.AddRange(new ColumnHeader[] {
            headerFieldName,
            headerOperator,
            headerValue});
            lvResume.Dock = DockStyle.Fill;
            gpParent.Header = "m_ParentEntity";
            gpParent.Name = "gpParent";
            gpChild.Header = "m_ChildEntity";
            gpChild.Name = "gpChild";
            gpLinkFilter.Header = "m_Relation";
            gpLinkFilter.Name = "gpRelation";
            lvResume.Groups.AddRange(new ListViewGroup[] {
            gpParent,
            gpChild,
            gpLinkFilter});
            lvResume.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvResume.Location = new System.Drawing.Point(3, 6);
            lvResume.MultiSelect = false;
            lvResume.Name = "lvResume";
            lvResume.Size = new System.Drawing.Size(395, 193);
            lvResume.TabIndex = 0;
            lvResume.UseCompatibleStateImageBehavior = false;
            lvResume.View = View.Details;
            lvResume.Visible = false;
            lvResume.VisibleChanged += new System.EventHandler(ResumeVisibilityChanged);
            // 
            // headerFieldName
            // 
            headerFieldName.Text = "m_FieldName";
            headerFieldName.Width = 180;
            // 
            // headerOperator
            // 
            headerOperator.Text = "m_Operator";
            // 
            // headerValue
            // 
            headerValue.Text = "m_Value";
            headerValue.TextAlign = HorizontalAlignment.Right;
            headerValue.Width = 120;
            // 
            // panelContainer
            // 
            panelContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelContainer.Dock = DockStyle.Fill;
            panelContainer.Location = new System.Drawing.Point(3, 6);
            panelContainer.Name = "panelContainer";
            panelContainer.Size = new System.Drawing.Size(395, 193);
            panelContainer.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(btnClear);
            panel1.Controls.Add(btnSearch);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 205);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(611, 40);
            panel1.TabIndex = 8;
            // 
            // btnClear
            // 
            btnClear.Location = new System.Drawing.Point(12, 6);
            btnClear.Name = "btnClear";
            btnClear.Size = new System.Drawing.Size(81, 23);
            btnClear.TabIndex = 2;
            btnClear.Text = "m_Clear";
            btnClear.UseVisualStyleBackColor = true;
            btnClear.Click += new System.EventHandler(ClearButtonClicked);
            // 
            // btnSearch
            // 
            btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSearch.Location = new System.Drawing.Point(518, 6);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size(81, 23);
            btnSearch.TabIndex = 1;
            btnSearch.Text = "m_Search";
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += new System.EventHandler(SearchButtonClicked);
            // 
            // splitContainer
            // 
            splitContainer.BackColor = System.Drawing.Color.SteelBlue;
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = "splitContainer";
            splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.BackColor = System.Drawing.Color.White;
            splitContainer.Panel1.Controls.Add(splitContainer1);
            splitContainer.Panel1.Controls.Add(panel1);
            splitContainer.Panel1.Controls.Add(linkAdvanced);
            splitContainer.Panel1.Controls.Add(labelSearchFor);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Window;
            splitContainer.Panel2.Controls.Add(tcRelations);
            splitContainer.Panel2.Padding = new Padding(6);
            splitContainer.Size = new System.Drawing.Size(611, 506);
            splitContainer.SplitterDistance = 245;
            splitContainer.SplitterWidth = 2;
            splitContainer.TabIndex = 1;
            // 
            // linkAdvanced
            // 
            linkAdvanced.DisabledLinkColor = System.Drawing.Color.Gray;
            linkAdvanced.LinkColor = System.Drawing.Color.DarkSalmon;
            linkAdvanced.Location = new System.Drawing.Point(499, 17);
            linkAdvanced.Name = "linkAdvanced";
            linkAdvanced.Size = new System.Drawing.Size(100, 15);
            linkAdvanced.TabIndex = 6;
            linkAdvanced.TabStop = true;
            linkAdvanced.Text = "m_Advanced";
            linkAdvanced.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            linkAdvanced.VisitedLinkColor = System.Drawing.Color.DarkSalmon;
            linkAdvanced.LinkClicked += new LinkLabelLinkClickedEventHandler(AdvancedLinkClicked);
            // 
            // labelSearchFor
            // 
            labelSearchFor.BackColor = System.Drawing.Color.White;
            labelSearchFor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelSearchFor.ForeColor = System.Drawing.Color.SteelBlue;
            labelSearchFor.Location = new System.Drawing.Point(-2, -2);
            labelSearchFor.Name = "labelSearchFor";
            labelSearchFor.Size = new System.Drawing.Size(523, 30);
            labelSearchFor.TabIndex = 5;
            labelSearchFor.Text = "m_SearchingForRelation";
            labelSearchFor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcRelations
            // 
            tcRelations.AutoSize = true;
            tcRelations.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tcRelations.DisplayElements = BOTableDisplayElements.All;
            tcRelations.DisplayMode = BOTableDisplayMode.LinkCentered;
            tcRelations.Dock = DockStyle.Fill;
            tcRelations.Location = new System.Drawing.Point(6, 6);
            tcRelations.Margin = new Padding(0);
            tcRelations.Name = "tcRelations";
            tcRelations.RelationDef = null;
            tcRelations.Relations = null;
            tcRelations.Size = new System.Drawing.Size(599, 247);
            tcRelations.TabIndex = 0;
            tcRelations.evtRelationDoubleClicked += new RelationTreeViewControl.RelationDoubleClickedEventHandler(RelationDoubleClickedInResults);
            tcRelations.evtEntitySelected += new System.EventHandler<Com.Sydevan.GET.ClientApp.Controls.EntitySelectedEventArgs>(tcRelations_evtEntitySelected);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            tableLayoutPanel1.Controls.Add(labelLink, 1, 0);
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // labelLink
            // 
            labelLink.AutoSize = true;
            labelLink.Dock = DockStyle.Fill;
            labelLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelLink.Location = new System.Drawing.Point(69, 0);
            labelLink.Name = "labelLink";
            labelLink.Size = new System.Drawing.Size(62, 100);
            labelLink.TabIndex = 1;
            labelLink.Text = "Link Information";
            // 
            // labelTarget
            // 
            labelTarget.AutoSize = true;
            labelTarget.Dock = DockStyle.Fill;
            labelTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelTarget.Location = new System.Drawing.Point(611, 0);
            labelTarget.Name = "labelTarget";
            labelTarget.Size = new System.Drawing.Size(295, 20);
            labelTarget.TabIndex = 2;
            labelTarget.Text = "Target Entity";
            // 
            // RelationSearchWindow
            // 
            AcceptButton = btnSearch;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(611, 506);
            Controls.Add(splitContainer);
            Name = "RelationSearchWindow";
            Text = "m_RelationSearch";
            Load += new System.EventHandler(FormLoad);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.Panel2.PerformLayout();
            splitContainer.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private Label labelLink;
        private Label labelTarget;
        private Button btnClear;
        private Button btnSearch;
        private RelationTreeViewControl tcRelations;
        private Panel panelContainer;
        private TreeView treePanelSelector;
        private Label labelSearchFor;
        private LinkLabel linkAdvanced;
        private ListView lvResume;
        private ColumnHeader headerFieldName;
        private ColumnHeader headerOperator;
        private ColumnHeader headerValue;
        private SplitContainer splitContainer;
    }
}
