namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    partial class TemplatesSettingsPanel
    {

        #region Windows Form
 
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnSyncTemplates;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.ListView lvTemplates;
		private System.Windows.Forms.ColumnHeader LangCode;
		private System.Windows.Forms.ColumnHeader TemplateFile;
		private System.Windows.Forms.ColumnHeader TargetBO;
		private System.Windows.Forms.ColumnHeader Existing;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnSyncTemplates = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.lvTemplates = new System.Windows.Forms.ListView();
			this.LangCode = new System.Windows.Forms.ColumnHeader();
			this.TemplateFile = new System.Windows.Forms.ColumnHeader();
			this.TargetBO = new System.Windows.Forms.ColumnHeader();
			this.Existing = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			Com.BelroNex.ULabel uLabel1 = new Com.BelroNex.ULabel(this.components);
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uLabel1
			// 
			uLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			uLabel1.Location = new System.Drawing.Point(0, 0);
			uLabel1.Name = "uLabel1";
			uLabel1.Size = new System.Drawing.Size(650, 16);
			uLabel1.TabIndex = 3;
			uLabel1.Text = "m_AvailableTemplates";
			// 
			// btnSyncTemplates
			// 
			this.btnSyncTemplates.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnSyncTemplates.Location = new System.Drawing.Point(3, 4);
			this.btnSyncTemplates.Name = "btnSyncTemplates";
			this.btnSyncTemplates.Size = new System.Drawing.Size(125, 23);
			this.btnSyncTemplates.TabIndex = 2;
			this.btnSyncTemplates.Text = "m_Sync";
			this.btnSyncTemplates.UseVisualStyleBackColor = true;
			// 
			// btnPreview
			// 
			this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnPreview.Location = new System.Drawing.Point(522, 4);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(125, 23);
			this.btnPreview.TabIndex = 4;
			this.btnPreview.Text = "m_Preview";
			this.btnPreview.UseVisualStyleBackColor = true;
			// 
			// lvTemplates
			// 
			this.lvTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.LangCode,
									this.TemplateFile,
									this.TargetBO,
									this.Existing});
			this.lvTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTemplates.Location = new System.Drawing.Point(6, 6);
			this.lvTemplates.Name = "lvTemplates";
			this.lvTemplates.Size = new System.Drawing.Size(638, 357);
			this.lvTemplates.TabIndex = 5;
			this.lvTemplates.UseCompatibleStateImageBehavior = false;
			this.lvTemplates.View = System.Windows.Forms.View.Details;
			// 
			// LangCode
			// 
			this.LangCode.Text = "m_LanguageCode";
			// 
			// TemplateFile
			// 
			this.TemplateFile.Text = "m_FileName";
			this.TemplateFile.Width = 150;
			// 
			// TargetBO
			// 
			this.TargetBO.Text = "m_Entity";
			this.TargetBO.Width = 100;
			// 
			// Existing
			// 
			this.Existing.Text = "m_Exists";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lvTemplates);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 16);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(6);
			this.panel1.Size = new System.Drawing.Size(650, 369);
			this.panel1.TabIndex = 6;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.btnSyncTemplates, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnPreview, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 385);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(650, 30);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// TemplatesSettingsPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(uLabel1);
			this.Enabled = false;
			this.Name = "TemplatesSettingsPanel";
			this.Size = new System.Drawing.Size(650, 415);
			this.Load += new System.EventHandler(this.TemplatesSettingsPanel_Load);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
