namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
	partial class ProjectListWindow
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn11 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
			this.rgvProjectList = new Telerik.WinControls.UI.RadGridView();
			this.lblListName = new System.Windows.Forms.Label();
			this.radContextMenu1 = new Telerik.WinControls.UI.RadContextMenu(this.components);
			this.radMenuItem1 = new Telerik.WinControls.UI.RadMenuItem();
			this.radMenuItem2 = new Telerik.WinControls.UI.RadMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.rgvProjectList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgvProjectList.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// rgvProjectList
			// 
			this.rgvProjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rgvProjectList.AutoScroll = true;
			this.rgvProjectList.AutoSizeRows = true;
			this.rgvProjectList.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.rgvProjectList.Cursor = System.Windows.Forms.Cursors.Default;
			this.rgvProjectList.EnableAnalytics = false;
			this.rgvProjectList.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.rgvProjectList.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rgvProjectList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rgvProjectList.Location = new System.Drawing.Point(15, 42);
			// 
			// 
			// 
			this.rgvProjectList.MasterTemplate.AllowAddNewRow = false;
			this.rgvProjectList.MasterTemplate.AllowColumnReorder = false;
			this.rgvProjectList.MasterTemplate.AutoGenerateColumns = false;
			this.rgvProjectList.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn1.FieldName = "ID";
			gridViewTextBoxColumn1.HeaderText = "ID";
			gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn1.IsVisible = false;
			gridViewTextBoxColumn1.Name = "ID";
			gridViewTextBoxColumn1.VisibleInColumnChooser = false;
			gridViewTextBoxColumn1.Width = 32;
			gridViewTextBoxColumn2.AllowGroup = false;
			gridViewTextBoxColumn2.EnableExpressionEditor = false;
			gridViewTextBoxColumn2.FieldName = "ProjectID";
			gridViewTextBoxColumn2.HeaderText = "m_ProjectID";
			gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn2.Name = "column1";
			gridViewTextBoxColumn2.ReadOnly = true;
			gridViewTextBoxColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn2.Width = 58;
			gridViewTextBoxColumn3.EnableExpressionEditor = false;
			gridViewTextBoxColumn3.FieldName = "projectName";
			gridViewTextBoxColumn3.HeaderText = "m_ProjectName";
			gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn3.Name = "column2";
			gridViewTextBoxColumn3.Width = 504;
			gridViewTextBoxColumn4.EnableExpressionEditor = false;
			gridViewTextBoxColumn4.FieldName = "$HH$AR_PRJ_OverallAlert";
			gridViewTextBoxColumn4.HeaderText = "m_property_AR_PRJ_OverallAlert";
			gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn4.Name = "column10";
			gridViewTextBoxColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn4.Width = 52;
			gridViewTextBoxColumn5.EnableExpressionEditor = false;
			gridViewTextBoxColumn5.FieldName = "$HH$AR_PRJ_Procurement_OverallScore";
			gridViewTextBoxColumn5.HeaderText = "m_property_AR_PRJ_Procurement_OverallScore";
			gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn5.Name = "column8";
			gridViewTextBoxColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn5.Width = 49;
			gridViewTextBoxColumn6.EnableExpressionEditor = false;
			gridViewTextBoxColumn6.FieldName = "$HH$AR_PRJ_ContractManagement_OverallScore";
			gridViewTextBoxColumn6.HeaderText = "m_property_AR_PRJ_ContractManagement_OverallScore";
			gridViewTextBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn6.Name = "column4";
			gridViewTextBoxColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn6.Width = 49;
			gridViewTextBoxColumn7.EnableExpressionEditor = false;
			gridViewTextBoxColumn7.FieldName = "$HH$AR_PRJ_Eligibility_OverallScore";
			gridViewTextBoxColumn7.HeaderText = "m_property_AR_PRJ_Eligibility_OverallScore";
			gridViewTextBoxColumn7.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn7.Name = "column5";
			gridViewTextBoxColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn7.Width = 49;
			gridViewTextBoxColumn8.EnableExpressionEditor = false;
			gridViewTextBoxColumn8.FieldName = "$HH$AR_PRJ_Performance_OverallScore";
			gridViewTextBoxColumn8.HeaderText = "m_property_AR_PRJ_Performance_OverallScore";
			gridViewTextBoxColumn8.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn8.Name = "column7";
			gridViewTextBoxColumn8.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn8.Width = 49;
			gridViewTextBoxColumn9.EnableExpressionEditor = false;
			gridViewTextBoxColumn9.FieldName = "$HH$AR_PRJ_Concentration_OverallScore";
			gridViewTextBoxColumn9.HeaderText = "m_property_AR_PRJ_Concentration_OverallScore";
			gridViewTextBoxColumn9.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn9.Name = "column3";
			gridViewTextBoxColumn9.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn9.Width = 49;
			gridViewTextBoxColumn10.EnableExpressionEditor = false;
			gridViewTextBoxColumn10.FieldName = "$HH$AR_PRJ_Reasonability_OverallScore";
			gridViewTextBoxColumn10.HeaderText = "m_property_AR_PRJ_Reasonability_OverallScore";
			gridViewTextBoxColumn10.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn10.Name = "column6";
			gridViewTextBoxColumn10.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn10.Width = 49;
			gridViewTextBoxColumn11.EnableExpressionEditor = false;
			gridViewTextBoxColumn11.FieldName = "$HH$AR_PRJ_ReputationalFraudAlerts_OverallScore";
			gridViewTextBoxColumn11.HeaderText = "m_property_AR_PRJ_ReputationalFraudAlerts_OverallScore";
			gridViewTextBoxColumn11.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn11.Name = "column9";
			gridViewTextBoxColumn11.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			gridViewTextBoxColumn11.Width = 24;
			this.rgvProjectList.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn1,
			gridViewTextBoxColumn2,
			gridViewTextBoxColumn3,
			gridViewTextBoxColumn4,
			gridViewTextBoxColumn5,
			gridViewTextBoxColumn6,
			gridViewTextBoxColumn7,
			gridViewTextBoxColumn8,
			gridViewTextBoxColumn9,
			gridViewTextBoxColumn10,
			gridViewTextBoxColumn11});
			this.rgvProjectList.MasterTemplate.EnableGrouping = false;
			this.rgvProjectList.MasterTemplate.ViewDefinition = tableViewDefinition1;
			this.rgvProjectList.Name = "rgvProjectList";
			this.rgvProjectList.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.rgvProjectList.ReadOnly = true;
			this.rgvProjectList.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rgvProjectList.ShowGroupPanel = false;
			this.rgvProjectList.Size = new System.Drawing.Size(947, 330);
			this.rgvProjectList.TabIndex = 0;
			this.rgvProjectList.Text = "radgvProject";
			this.rgvProjectList.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.rgvProjectList_ContextMenuOpening);
			// 
			// lblListName
			// 
			this.lblListName.AutoSize = true;
			this.lblListName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblListName.Location = new System.Drawing.Point(12, 14);
			this.lblListName.Name = "lblListName";
			this.lblListName.Size = new System.Drawing.Size(101, 16);
			this.lblListName.TabIndex = 1;
			this.lblListName.Text = "m_ProjectList";
			// 
			// radContextMenu1
			// 
			this.radContextMenu1.Items.AddRange(new Telerik.WinControls.RadItem[] {
			this.radMenuItem1,
			this.radMenuItem2});
			// 
			// radMenuItem1
			// 
			this.radMenuItem1.AccessibleDescription = "m_gotoProject";
			this.radMenuItem1.AccessibleName = "m_gotoProject";
			this.radMenuItem1.Name = "radMenuItem1";
			this.radMenuItem1.Text = "m_gotoProject";
			this.radMenuItem1.Click += new System.EventHandler(this.radMenuItem1_Click);
			// 
			// radMenuItem2
			// 
			this.radMenuItem2.AccessibleDescription = "m_CopyNameToClipboard";
			this.radMenuItem2.AccessibleName = "m_CopyNameToClipboard";
			this.radMenuItem2.Name = "radMenuItem2";
			this.radMenuItem2.Text = "m_CopyNameToClipboard";
			this.radMenuItem2.Click += new System.EventHandler(this.radMenuItem2_Click);
			// 
			// ProjectListWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.ClientSize = new System.Drawing.Size(974, 384);
			this.Controls.Add(this.rgvProjectList);
			this.Controls.Add(this.lblListName);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
			| WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom) 
			| WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(990, 423);
			this.Name = "ProjectListWindow";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TabText = "m_ProjectListWindow";
			this.Text = "m_ProjectListWindow";
			this.Load += new System.EventHandler(this.ProjectListWindow_Load);
			((System.ComponentModel.ISupportInitialize)(this.rgvProjectList.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgvProjectList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Telerik.WinControls.UI.RadGridView rgvProjectList;
		private System.Windows.Forms.Label lblListName;
		private Telerik.WinControls.UI.RadContextMenu radContextMenu1;
		private Telerik.WinControls.UI.RadMenuItem radMenuItem1;
		private Telerik.WinControls.UI.RadMenuItem radMenuItem2;
	}
}
