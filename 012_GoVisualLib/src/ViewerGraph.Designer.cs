using GoVisualLib.Classes;
using Northwoods.Go;

namespace GoVisualLib
{
    partial class ViewerGraph
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitGraph;
        private GoOverview goOverview1;
        private GoView goView1;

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

        #region Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitGraph = new System.Windows.Forms.SplitContainer();
            this.goOverview1 = new Northwoods.Go.GoOverview();
            this.goView1 = new Northwoods.Go.GoView();
            this.splitGraph.Panel1.SuspendLayout();
            this.splitGraph.Panel2.SuspendLayout();
            this.splitGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitGraph
            // 
            this.splitGraph.BackColor = System.Drawing.Color.SteelBlue;
            this.splitGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitGraph.Location = new System.Drawing.Point(0, 0);
            this.splitGraph.Name = "splitGraph";
            this.splitGraph.Orientation = System.Windows.Forms.Orientation.Horizontal;            
            this.splitGraph.Panel1.BackColor = System.Drawing.Color.White;
            this.splitGraph.Panel1.Controls.Add(this.goOverview1);
            this.splitGraph.Panel1MinSize = 64;            
            this.splitGraph.Panel2.BackColor = System.Drawing.Color.White;
            this.splitGraph.Panel2.Controls.Add(this.goView1);
            this.splitGraph.Panel2MinSize = 64;
            this.splitGraph.Size = new System.Drawing.Size(500, 300);
            this.splitGraph.SplitterDistance = 95;
            this.splitGraph.SplitterWidth = 2;
            this.splitGraph.TabIndex = 3;
            // 
            // goOverview1
            // 
            this.goOverview1.AllowCopy = false;
            this.goOverview1.AllowDelete = false;
            this.goOverview1.AllowDragOut = false;
            this.goOverview1.AllowDrop = false;
            this.goOverview1.AllowEdit = false;
            this.goOverview1.AllowInsert = false;
            this.goOverview1.AllowLink = false;
            this.goOverview1.ArrowMoveLarge = 10F;
            this.goOverview1.ArrowMoveSmall = 1F;
            this.goOverview1.BackColor = System.Drawing.Color.White;
            this.goOverview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goOverview1.DocScale = 0.125F;
            this.goOverview1.DragsRealtime = true;
            this.goOverview1.Location = new System.Drawing.Point(0, 0);
            this.goOverview1.Name = "goOverview1";
            this.goOverview1.ShowsNegativeCoordinates = false;
            this.goOverview1.Size = new System.Drawing.Size(500, 95);
            this.goOverview1.TabIndex = 3;
            this.goOverview1.Text = "m_GlobalView";
            this.goOverview1.BackgroundSingleClicked += new Northwoods.Go.GoInputEventHandler(this.goOverview1_BackgroundSingleClicked);
            // 
            // goView1
            // 
            this.goView1.AllowCopy = false;
            this.goView1.AllowDelete = false;
            this.goView1.AllowEdit = false;
            this.goView1.AllowInsert = false;
            this.goView1.AllowLink = false;
            this.goView1.AllowReshape = false;
            this.goView1.AllowResize = false;
            this.goView1.ArrowMoveLarge = 10F;
            this.goView1.ArrowMoveSmall = 1F;            
            this.goView1.AutoPanRegion = new System.Drawing.Size(8, 8);
            this.goView1.AutoScrollDelay = 500;
            this.goView1.BackColor = System.Drawing.Color.White;            
            this.goView1.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
            this.goView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goView1.HoverDelay = 500;
            this.goView1.Location = new System.Drawing.Point(0, 0);
            this.goView1.MaximumSelectionCount = 99;
            this.goView1.Name = "goView1";
            this.goView1.NoFocusSelectionColor = System.Drawing.Color.Transparent;
            this.goView1.PrimarySelectionColor = System.Drawing.Color.Transparent;
            this.goView1.SecondarySelectionColor = System.Drawing.Color.Transparent;
            this.goView1.Size = new System.Drawing.Size(500, 203);
            this.goView1.TabIndex = 2;
            this.goView1.Text = "m_DetailsView";
            this.goView1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.goView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.goView1_MouseDown);
            this.goView1.ObjectSingleClicked += new Northwoods.Go.GoObjectEventHandler(this.NodeClickedInDetails);
            this.goView1.ObjectHover += new Northwoods.Go.GoObjectEventHandler(this.goView1_ObjectHover);
            this.goView1.BackgroundSingleClicked += new Northwoods.Go.GoInputEventHandler(this.goView1_BackgroundSingleClicked);
            this.goView1.ObjectDoubleClicked += new Northwoods.Go.GoObjectEventHandler(this.NodeDoubleClickedInDetails);            
            this.goView1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.goView1_PropertyChanged);
            // 
            // ViewerGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitGraph);
            this.Name = "ViewerGraph";
            this.Size = new System.Drawing.Size(500, 300);
            this.splitGraph.Panel1.ResumeLayout(false);
            this.splitGraph.Panel2.ResumeLayout(false);
            this.splitGraph.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
