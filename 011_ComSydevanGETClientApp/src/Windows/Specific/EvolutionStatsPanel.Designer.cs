namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    partial class EvolutionStatsPanel
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.CartesianArea cartesianArea5 = new Telerik.WinControls.UI.CartesianArea();
            Telerik.WinControls.UI.CartesianArea cartesianArea6 = new Telerik.WinControls.UI.CartesianArea();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radChartViewProjectsStats = new Telerik.WinControls.UI.RadChartView();
            this.radChartViewCasesStats = new Telerik.WinControls.UI.RadChartView();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewProjectsStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewCasesStats)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.radChartViewProjectsStats, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.radChartViewCasesStats, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(784, 202);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // radChartViewProjectsStats
            // 
            this.radChartViewProjectsStats.AreaDesign = cartesianArea5;
            this.radChartViewProjectsStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radChartViewProjectsStats.Location = new System.Drawing.Point(395, 3);
            this.radChartViewProjectsStats.Name = "radChartViewProjectsStats";
            this.radChartViewProjectsStats.ShowGrid = false;
            this.radChartViewProjectsStats.ShowTitle = true;
            this.radChartViewProjectsStats.Size = new System.Drawing.Size(386, 196);
            this.radChartViewProjectsStats.TabIndex = 1;
            this.radChartViewProjectsStats.Text = "radChartView4";
            this.radChartViewProjectsStats.Title = "m_ProjectStats";
            ((Telerik.WinControls.UI.UIItemBase)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewProjectsStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).DrawFill = true;
            ((Telerik.WinControls.RadItem)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewProjectsStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).Text = "m_ProjectStats";
            ((Telerik.WinControls.VisualElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewProjectsStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ((Telerik.WinControls.VisualElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewProjectsStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).ForeColor = System.Drawing.Color.SteelBlue;
            ((Telerik.WinControls.RadElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewProjectsStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).Alignment = System.Drawing.ContentAlignment.TopCenter;
            ((Telerik.WinControls.UI.LightVisualElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewProjectsStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            // 
            // radChartViewCasesStats
            // 
            this.radChartViewCasesStats.AreaDesign = cartesianArea6;
            this.radChartViewCasesStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radChartViewCasesStats.Location = new System.Drawing.Point(3, 3);
            this.radChartViewCasesStats.Name = "radChartViewCasesStats";
            this.radChartViewCasesStats.SelectionMode = Telerik.WinControls.UI.ChartSelectionMode.SingleDataPoint;
            this.radChartViewCasesStats.ShowGrid = false;
            this.radChartViewCasesStats.ShowTitle = true;
            this.radChartViewCasesStats.Size = new System.Drawing.Size(386, 196);
            this.radChartViewCasesStats.TabIndex = 0;
            this.radChartViewCasesStats.Text = "radChartView3";
            this.radChartViewCasesStats.Title = "m_CaseStats";
            ((Telerik.WinControls.UI.UIItemBase)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewCasesStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).DrawFill = true;
            ((Telerik.WinControls.RadItem)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewCasesStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).Text = "m_CaseStats";
            ((Telerik.WinControls.VisualElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewCasesStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ((Telerik.WinControls.VisualElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewCasesStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).ForeColor = System.Drawing.Color.SteelBlue;
            ((Telerik.WinControls.RadElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewCasesStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).Alignment = System.Drawing.ContentAlignment.TopCenter;
            ((Telerik.WinControls.UI.LightVisualElement)(Telerik.WinControls.UI.ChartTitleElement)(((Telerik.WinControls.RadControl)(this.radChartViewCasesStats)).GetChildAt(0).GetChildAt(0).GetChildAt(0))).TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            // 
            // EvolutionStatsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EvolutionStatsPanel";
            this.Size = new System.Drawing.Size(784, 202);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewProjectsStats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewCasesStats)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Telerik.WinControls.UI.RadChartView radChartViewProjectsStats;
        private Telerik.WinControls.UI.RadChartView radChartViewCasesStats;
    }
}
