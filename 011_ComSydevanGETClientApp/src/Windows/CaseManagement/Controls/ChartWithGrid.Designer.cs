namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls
{
    partial class ChartWithGrid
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.CartesianArea cartesianArea1 = new Telerik.WinControls.UI.CartesianArea();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.chart = new Telerik.WinControls.UI.RadChartView();
            this.grid = new Telerik.WinControls.UI.RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.chart);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grid);
            this.splitContainer1.Size = new System.Drawing.Size(878, 561);
            this.splitContainer1.SplitterDistance = 262;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 0;
            // 
            // chart
            // 
            this.chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            cartesianArea1.ShowGrid = true;
            this.chart.AreaDesign = cartesianArea1;
            this.chart.Location = new System.Drawing.Point(0, 31);
            this.chart.Margin = new System.Windows.Forms.Padding(0);
            this.chart.Name = "chart";
            this.chart.SelectionMode = Telerik.WinControls.UI.ChartSelectionMode.MultipleDataPoints;
            this.chart.ShowToolTip = true;
            this.chart.ShowTrackBall = true;
            this.chart.Size = new System.Drawing.Size(878, 230);
            this.chart.TabIndex = 0;
            this.chart.Text = "chart";
            this.chart.UseDataSource = false;
            this.chart.ContextMenuOpening += new Telerik.WinControls.UI.ChartViewContextMenuOpeningEventHandler(this.chart_ContextMenuOpening);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.EnableAnalytics = false;
            this.grid.EnableCustomDrawing = true;
            this.grid.EnableGestures = false;
            this.grid.EnableTheming = false;
            this.grid.Location = new System.Drawing.Point(0, 0);
            // 
            // grid.MasterTemplate
            // 
            this.grid.MasterTemplate.AllowAddNewRow = false;
            this.grid.MasterTemplate.AllowCellContextMenu = false;
            this.grid.MasterTemplate.AllowColumnChooser = false;
            this.grid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grid.MasterTemplate.AllowDeleteRow = false;
            this.grid.MasterTemplate.AllowDragToGroup = false;
            this.grid.MasterTemplate.AllowEditRow = false;
            this.grid.MasterTemplate.AllowRowReorder = true;
            this.grid.MasterTemplate.AllowRowResize = false;
            this.grid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.grid.MasterTemplate.EnableGrouping = false;
            this.grid.MasterTemplate.SelectionMode = Telerik.WinControls.UI.GridViewSelectionMode.FullRowSelect;
            this.grid.MasterTemplate.ShowFilteringRow = false;
            this.grid.MasterTemplate.ShowHeaderCellButtons = true;
            this.grid.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.ShowCellErrors = false;
            this.grid.ShowGroupPanel = false;
            this.grid.ShowHeaderCellButtons = true;
            this.grid.ShowRowErrors = false;
            this.grid.Size = new System.Drawing.Size(878, 297);
            this.grid.TabIndex = 0;
            this.grid.CellPaint += new Telerik.WinControls.UI.GridViewCellPaintEventHandler(this.grid_CellPaint);
            this.grid.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.grid_RowFormatting);
            this.grid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.grid_CellFormatting);
            this.grid.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grid_CellValueChanged);
            this.grid.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.grid_ToolTipTextNeeded);
            this.grid.Resize += new System.EventHandler(this.grid_Resize);
            // 
            // ChartWithGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ChartWithGrid";
            this.Size = new System.Drawing.Size(878, 561);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Telerik.WinControls.UI.RadChartView chart;
        private System.Windows.Forms.DataGridViewImageCell colLegent;
        private Telerik.WinControls.UI.GridViewDataColumn dataGridViewImageColumn1;
        private Telerik.WinControls.UI.RadGridView grid;
    }
}
