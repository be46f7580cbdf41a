namespace Com.Sydevan.GET.ClientApp.Controls
{
    partial class DashboardFilterControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClearFilterOnly = new Telerik.WinControls.UI.RadButton();
            this.resetFilterBtn = new Telerik.WinControls.UI.RadButton();
            this.btnApplyFilter = new Telerik.WinControls.UI.RadButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlPresets = new System.Windows.Forms.Panel();
            this._fpl = new FilteringPickList();
            this.pbSavePreset = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.mainPageView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearFilterOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resetFilterBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnApplyFilter)).BeginInit();
            this.panel2.SuspendLayout();
            this.pnlPresets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSavePreset)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPageView1
            // 
            this.mainPageView1.AllowDrop = true;
            this.mainPageView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPageView1.ItemSizeMode = Telerik.WinControls.UI.PageViewItemSizeMode.EqualWidth;
            this.mainPageView1.Location = new System.Drawing.Point(0, 0);
            this.mainPageView1.Name = "mainPageView1";
            this.mainPageView1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.mainPageView1.Size = new System.Drawing.Size(376, 431);
            this.mainPageView1.TabIndex = 0;
            this.mainPageView1.Text = "Alerts";
            this.mainPageView1.ViewMode = Telerik.WinControls.UI.PageViewMode.Stack;
            ((Telerik.WinControls.UI.RadPageViewStackElement)(this.mainPageView1.GetChildAt(0))).ItemSelectionMode = Telerik.WinControls.UI.StackViewItemSelectionMode.ContentWithSelected;
            ((Telerik.WinControls.UI.RadPageViewStackElement)(this.mainPageView1.GetChildAt(0))).ItemSizeMode = Telerik.WinControls.UI.PageViewItemSizeMode.EqualWidth;
            ((Telerik.WinControls.UI.RadPageViewStackElement)(this.mainPageView1.GetChildAt(0))).DrawFill = false;
            ((Telerik.WinControls.UI.RadPageViewStackElement)(this.mainPageView1.GetChildAt(0))).AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClearFilterOnly);
            this.panel1.Controls.Add(this.resetFilterBtn);
            this.panel1.Controls.Add(this.btnApplyFilter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 464);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(376, 37);
            this.panel1.TabIndex = 0;
            // 
            // btnClearFilterOnly
            // 
            this.btnClearFilterOnly.Image = GeneralResources.filter_erase;
            this.btnClearFilterOnly.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClearFilterOnly.Location = new System.Drawing.Point(6, 6);
            this.btnClearFilterOnly.Name = "btnClearFilterOnly";
            this.btnClearFilterOnly.Size = new System.Drawing.Size(28, 24);
            this.btnClearFilterOnly.TabIndex = 3;
            this.btnClearFilterOnly.ThemeName = "ControlDefault";
            this.btnClearFilterOnly.Click += new System.EventHandler(this.btnClearFilterOnly_Click);
            // 
            // resetFilterBtn
            // 
            this.resetFilterBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.resetFilterBtn.Location = new System.Drawing.Point(174, 6);
            this.resetFilterBtn.Name = "resetFilterBtn";
            this.resetFilterBtn.Size = new System.Drawing.Size(95, 24);
            this.resetFilterBtn.TabIndex = 2;
            this.resetFilterBtn.Text = "m_Reset";
            this.resetFilterBtn.ThemeName = "ControlDefault";
            this.resetFilterBtn.Click += new System.EventHandler(this.resetFilterBtn_Click);
            // 
            // btnApplyFilter
            // 
            this.btnApplyFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyFilter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApplyFilter.Location = new System.Drawing.Point(275, 6);
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.Size = new System.Drawing.Size(95, 24);
            this.btnApplyFilter.TabIndex = 1;
            this.btnApplyFilter.Text = "m_Apply";
            this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
            // 
            // panel2
            // 
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.mainPageView1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 33);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(376, 431);
            this.panel2.TabIndex = 1;
            // 
            // pnlPresets
            // 
            this.pnlPresets.Controls.Add(this._fpl);
            this.pnlPresets.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPresets.Location = new System.Drawing.Point(0, 0);
            this.pnlPresets.Name = "pnlPresets";
            this.pnlPresets.Size = new System.Drawing.Size(376, 33);
            this.pnlPresets.TabIndex = 3;
            // 
            // _fpl
            // 
            this._fpl.Location = new System.Drawing.Point(0, 0);
            this._fpl.Name = "_fpl";
            this._fpl.Size = new System.Drawing.Size(293, 29);
            this._fpl.TabIndex = 0;
            // 
            // pbSavePreset
            // 
            this.pbSavePreset.Image = GeneralResources.kpicat1;
            this.pbSavePreset.Location = new System.Drawing.Point(218, 7);
            this.pbSavePreset.Name = "pbSavePreset";
            this.pbSavePreset.Size = new System.Drawing.Size(16, 16);
            this.pbSavePreset.TabIndex = 1;
            this.pbSavePreset.TabStop = false;
            this.pbSavePreset.Click += new System.EventHandler(this.pbSavePreset_Click);
            // 
            // DashboardFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlPresets);
            this.Controls.Add(this.panel1);
            this.Name = "DashboardFilterControl";
            this.Size = new System.Drawing.Size(376, 501);
            ((System.ComponentModel.ISupportInitialize)(this.mainPageView1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnClearFilterOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resetFilterBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnApplyFilter)).EndInit();
            this.panel2.ResumeLayout(false);
            this.pnlPresets.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSavePreset)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnApplyFilter;
        private Telerik.WinControls.UI.RadPageView mainPageView1;
        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadButton resetFilterBtn;
        private System.Windows.Forms.Panel pnlPresets;
        private System.Windows.Forms.PictureBox pbSavePreset;
        private FilteringPickList _fpl;
        private Telerik.WinControls.UI.RadButton btnClearFilterOnly;
    }
}
