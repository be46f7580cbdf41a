using Com.Sydevan.GET.ClientApp.Properties;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    partial class RelationTreeViewControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode rootNode = new System.Windows.Forms.TreeNode("m_AllResults");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelationTreeViewControl));
            this.splitParts = new System.Windows.Forms.SplitContainer();
            this.treeLinks = new System.Windows.Forms.TreeView();
            this.treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.boTable = new BOTableControl();
            this.contextOnTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextRelation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextParent = new System.Windows.Forms.ToolStripMenuItem();
            this.contextChild = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolBtnViewTree = new System.Windows.Forms.ToolStripButton();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolLabelRecords = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btnShowParent = new System.Windows.Forms.ToolStripButton();
            this.btnShowChild = new System.Windows.Forms.ToolStripButton();
            this.splitParts.Panel1.SuspendLayout();
            this.splitParts.Panel2.SuspendLayout();
            this.splitParts.SuspendLayout();
            this.contextOnTable.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitParts
            // 
            this.splitParts.BackColor = System.Drawing.Color.SteelBlue;
            this.splitParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitParts.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitParts.Location = new System.Drawing.Point(0, 0);
            this.splitParts.Margin = new System.Windows.Forms.Padding(0);
            this.splitParts.Name = "splitParts";
            // 
            // splitParts.Panel1
            // 
            this.splitParts.Panel1.BackColor = System.Drawing.Color.White;
            this.splitParts.Panel1.Controls.Add(this.treeLinks);
            this.splitParts.Panel1.Padding = new System.Windows.Forms.Padding(4);
            this.splitParts.Panel1MinSize = 150;
            // 
            // splitParts.Panel2
            // 
            this.splitParts.Panel2.AutoScroll = true;
            this.splitParts.Panel2.BackColor = System.Drawing.Color.White;
            this.splitParts.Panel2.Controls.Add(this.boTable);
            this.splitParts.Panel2.Padding = new System.Windows.Forms.Padding(4);
            this.splitParts.Size = new System.Drawing.Size(778, 392);
            this.splitParts.SplitterDistance = 173;
            this.splitParts.SplitterWidth = 2;
            this.splitParts.TabIndex = 1;
            this.splitParts.DoubleClick += new System.EventHandler(this.DoubleClickInSplitter);
            // 
            // treeLinks
            // 
            this.treeLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeLinks.FullRowSelect = true;
            this.treeLinks.HideSelection = false;
            this.treeLinks.ImageIndex = 0;
            this.treeLinks.ImageList = this.treeImageList;
            this.treeLinks.Location = new System.Drawing.Point(4, 4);
            this.treeLinks.Name = "treeLinks";
            rootNode.Name = "Root";
            rootNode.Text = "m_AllResults";
            this.treeLinks.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            rootNode});
            this.treeLinks.SelectedImageIndex = 0;
            this.treeLinks.ShowNodeToolTips = true;
            this.treeLinks.Size = new System.Drawing.Size(165, 384);
            this.treeLinks.TabIndex = 0;
            this.treeLinks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.LinksTree_AfterSelect);
            this.treeLinks.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeLinks_NodeMouseClick);
            this.treeLinks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LinksTree_MouseClick);
            // 
            // treeImageList
            // 
            this.treeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImageList.ImageStream")));
            this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImageList.Images.SetKeyName(0, "document.png");
            this.treeImageList.Images.SetKeyName(1, "company_disabled.png");
            this.treeImageList.Images.SetKeyName(2, "company_enabled.png");
            this.treeImageList.Images.SetKeyName(3, "companychild_disabled.png");
            this.treeImageList.Images.SetKeyName(4, "companychild_enabled.png");
            // 
            // boTable
            // 
            this.boTable.AcceptDrop = BOTableAcceptDrop.Entities;
            this.boTable.ActiveAlertColumn = null;
            this.boTable.Buttons = BOTableControlButtons.None;
            this.boTable.CustomBorder = true;
            this.boTable.DateFormatString = "";
            this.boTable.DisplayType = null;
            this.boTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boTable.EvenRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.boTable.FloatFormatString = "";
            this.boTable.IntegerFormatString = "";
            this.boTable.Location = new System.Drawing.Point(4, 4);
            this.boTable.MoreDataButtonEnabled = false;
            this.boTable.MultiSelect = false;
            this.boTable.Name = "boTable";
            this.boTable.OddRowBackColor = System.Drawing.Color.Empty;
            this.boTable.Padding = new System.Windows.Forms.Padding(1);
            this.boTable.ShowToolbar = false;
            this.boTable.Size = new System.Drawing.Size(595, 384);
            this.boTable.TabIndex = 0;
            this.boTable.WeightFormatString = "";
            this.boTable.SelectionChanged += new System.EventHandler(this.boTable_SelectionChanged);
            this.boTable.ElementsDoubleClicked += new System.EventHandler<BOEventArgs>(this.RelationDoubleClickedInTable);
            // 
            // contextOnTable
            // 
            this.contextOnTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextRelation,
            this.toolStripSeparator2,
            this.contextParent,
            this.contextChild});
            this.contextOnTable.Name = "contextOnTable";
            this.contextOnTable.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextOnTable.Size = new System.Drawing.Size(125, 76);
            // 
            // contextRelation
            // 
            this.contextRelation.Name = "contextRelation";
            this.contextRelation.Size = new System.Drawing.Size(124, 22);
            this.contextRelation.Text = "<link>";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
            // 
            // contextParent
            // 
            this.contextParent.Name = "contextParent";
            this.contextParent.Size = new System.Drawing.Size(124, 22);
            this.contextParent.Text = "<parent>";
            // 
            // contextChild
            // 
            this.contextChild.Name = "contextChild";
            this.contextChild.Size = new System.Drawing.Size(124, 22);
            this.contextChild.Text = "<child>";
            // 
            // toolBar
            // 
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnViewTree,
            this.btnFilter,
            this.toolStripSeparator3,
            this.toolLabelRecords,
            this.toolStripLabel1,
            this.btnShowParent,
            this.btnShowChild});
            this.toolBar.Location = new System.Drawing.Point(0, 392);
            this.toolBar.Name = "toolBar";
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.Size = new System.Drawing.Size(778, 25);
            this.toolBar.TabIndex = 1;
            // 
            // toolBtnViewTree
            // 
            this.toolBtnViewTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnViewTree.Image = GeneralResources.treecontrol;
            this.toolBtnViewTree.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnViewTree.Name = "toolBtnViewTree";
            this.toolBtnViewTree.Size = new System.Drawing.Size(23, 22);
            this.toolBtnViewTree.Text = "m_ViewTree";
            this.toolBtnViewTree.Click += new System.EventHandler(this.toolBtnViewTree_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFilter.Image = GeneralResources.filter;
            this.btnFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(23, 22);
            this.btnFilter.Text = "m_FilterResults";
            this.btnFilter.Visible = false;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolLabelRecords
            // 
            this.toolLabelRecords.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolLabelRecords.BackColor = System.Drawing.Color.Transparent;
            this.toolLabelRecords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolLabelRecords.ForeColor = System.Drawing.Color.SteelBlue;
            this.toolLabelRecords.Name = "toolLabelRecords";
            this.toolLabelRecords.Size = new System.Drawing.Size(89, 22);
            this.toolLabelRecords.Text = "<nb_records>";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.ForeColor = System.Drawing.Color.SteelBlue;
            this.toolStripLabel1.Image = GeneralResources.help;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel1.Text = "m_Details";
            // 
            // btnShowParent
            // 
            this.btnShowParent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnShowParent.Enabled = false;
            this.btnShowParent.Image = GeneralResources.link_source;
            this.btnShowParent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowParent.Name = "btnShowParent";
            this.btnShowParent.Size = new System.Drawing.Size(111, 22);
            this.btnShowParent.Text = "m_ShowParentInfo";
            this.btnShowParent.Click += new System.EventHandler(this.btnShowParent_Click);
            // 
            // btnShowChild
            // 
            this.btnShowChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnShowChild.Enabled = false;
            this.btnShowChild.Image = GeneralResources.link_target;
            this.btnShowChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowChild.Name = "btnShowChild";
            this.btnShowChild.Size = new System.Drawing.Size(105, 22);
            this.btnShowChild.Text = "m_ShowChildInfo";
            this.btnShowChild.Click += new System.EventHandler(this.btnShowChild_Click);
            // 
            // RelationTreeViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.splitParts);
            this.Controls.Add(this.toolBar);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RelationTreeViewControl";
            this.Size = new System.Drawing.Size(778, 417);
            this.Load += new System.EventHandler(this.LoadControl);
            this.splitParts.Panel1.ResumeLayout(false);
            this.splitParts.Panel2.ResumeLayout(false);
            this.splitParts.ResumeLayout(false);
            this.contextOnTable.ResumeLayout(false);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitParts;
        private System.Windows.Forms.TreeView treeLinks;
        private System.Windows.Forms.ImageList treeImageList;
        private System.Windows.Forms.ContextMenuStrip contextOnTable;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton toolBtnViewTree;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem contextRelation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem contextChild;
        private System.Windows.Forms.ToolStripMenuItem contextParent;
        private System.Windows.Forms.ToolStripLabel toolLabelRecords;
        private System.Windows.Forms.ToolStripButton btnShowParent;
        private System.Windows.Forms.ToolStripButton btnShowChild;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private BOTableControl boTable;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
