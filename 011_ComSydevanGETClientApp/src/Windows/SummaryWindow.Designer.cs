namespace Com.Sydevan.GET.ClientApp.Windows
{
	partial class SummaryWindow
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label label1;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryWindow));
			this.lvSummary = new System.Windows.Forms.ListView();
			this.PropertyName = new System.Windows.Forms.ColumnHeader();
			this.Count = new System.Windows.Forms.ColumnHeader();
			this.PercerntageOfNull = new System.Windows.Forms.ColumnHeader();
			this.Average = new System.Windows.Forms.ColumnHeader();
			this.Minimum = new System.Windows.Forms.ColumnHeader();
			this.Maximum = new System.Windows.Forms.ColumnHeader();
			this.Median = new System.Windows.Forms.ColumnHeader();
			this.Sum = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabSources = new System.Windows.Forms.TabPage();
			this.boSourceTable = new Com.Sydevan.GET.ClientApp.Controls.BOTableControl();
			this.tabEnvironment = new System.Windows.Forms.TabPage();
			this.boTableEnv = new Com.Sydevan.GET.ClientApp.Controls.BOTableControl();
			this.tabStatistics = new System.Windows.Forms.TabPage();
			label1 = new System.Windows.Forms.Label();
			this.tabControl.SuspendLayout();
			this.tabSources.SuspendLayout();
			this.tabEnvironment.SuspendLayout();
			this.tabStatistics.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.Dock = System.Windows.Forms.DockStyle.Top;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold);
			label1.ForeColor = System.Drawing.Color.SteelBlue;
			label1.Location = new System.Drawing.Point(0, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(643, 25);
			label1.TabIndex = 1;
			label1.Text = "m_Summary";
			// 
			// lvSummary
			// 
			this.lvSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.PropertyName,
				this.Count,
				this.PercerntageOfNull,
				this.Average,
				this.Minimum,
				this.Maximum,
				this.Median,
				this.Sum});
			this.lvSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSummary.Location = new System.Drawing.Point(0, 0);
			this.lvSummary.Name = "lvSummary";
			this.lvSummary.Size = new System.Drawing.Size(635, 362);
			this.lvSummary.SmallImageList = this.imageList;
			this.lvSummary.TabIndex = 0;
			this.lvSummary.UseCompatibleStateImageBehavior = false;
			this.lvSummary.View = System.Windows.Forms.View.Details;
			// 
			// PropertyName
			// 
			this.PropertyName.Text = "m_PropertyName";
			this.PropertyName.Width = 180;
			// 
			// Count
			// 
			this.Count.Text = "m_Count";
			this.Count.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// PercerntageOfNull
			// 
			this.PercerntageOfNull.Text = "m_PercentageOfNull";
			this.PercerntageOfNull.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Average
			// 
			this.Average.Text = "m_Average";
			this.Average.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Minimum
			// 
			this.Minimum.Text = "m_Minimum";
			this.Minimum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Maximum
			// 
			this.Maximum.Text = "m_Maximum";
			this.Maximum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Median
			// 
			this.Median.Text = "m_Median";
			this.Median.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Sum
			// 
			this.Sum.Text = "m_Sum";
			this.Sum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "document");
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabSources);
			this.tabControl.Controls.Add(this.tabEnvironment);
			this.tabControl.Controls.Add(this.tabStatistics);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.HotTrack = true;
			this.tabControl.Location = new System.Drawing.Point(0, 25);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(643, 388);
			this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabControl.TabIndex = 3;
			this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
			// 
			// tabSources
			// 
			this.tabSources.BackColor = System.Drawing.Color.White;
			this.tabSources.Controls.Add(this.boSourceTable);
			this.tabSources.Location = new System.Drawing.Point(4, 22);
			this.tabSources.Name = "tabSources";
			this.tabSources.Size = new System.Drawing.Size(635, 362);
			this.tabSources.TabIndex = 1;
			this.tabSources.Text = "m_Sources";
			this.tabSources.UseVisualStyleBackColor = true;
			// 
			// boSourceTable
			// 
			this.boSourceTable.AcceptDrop = Com.Sydevan.GET.ClientApp.Controls.BOTableAcceptDrop.Entities;
			this.boSourceTable.ActiveAlertColumn = null;
			this.boSourceTable.Buttons = Com.Sydevan.GET.ClientApp.Controls.BOTableControlButtons.None;
			this.boSourceTable.CustomBorder = true;
			this.boSourceTable.DateFormatString = null;
			this.boSourceTable.DisplayType = null;
			this.boSourceTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boSourceTable.EvenRowBackColor = System.Drawing.Color.FromArgb(245, 250, 255);
			this.boSourceTable.FloatFormatString = null;
			this.boSourceTable.IntegerFormatString = null;
			this.boSourceTable.Location = new System.Drawing.Point(0, 0);
			this.boSourceTable.MoreDataButtonEnabled = false;
			this.boSourceTable.MultiSelect = false;
			this.boSourceTable.Name = "boSourceTable";
			this.boSourceTable.OddRowBackColor = System.Drawing.Color.Empty;
			this.boSourceTable.Padding = new System.Windows.Forms.Padding(1);
			this.boSourceTable.ShowToolbar = false;
			this.boSourceTable.Size = new System.Drawing.Size(635, 362);
			this.boSourceTable.TabIndex = 0;
			this.boSourceTable.WeightFormatString = null;
			// 
			// tabEnvironment
			// 
			this.tabEnvironment.BackColor = System.Drawing.Color.White;
			this.tabEnvironment.Controls.Add(this.boTableEnv);
			this.tabEnvironment.Location = new System.Drawing.Point(4, 22);
			this.tabEnvironment.Name = "tabEnvironment";
			this.tabEnvironment.Size = new System.Drawing.Size(635, 362);
			this.tabEnvironment.TabIndex = 2;
			this.tabEnvironment.Text = "m_Environment";
			this.tabEnvironment.UseVisualStyleBackColor = true;
			// 
			// boTableEnv
			// 
			this.boTableEnv.AcceptDrop = Com.Sydevan.GET.ClientApp.Controls.BOTableAcceptDrop.Entities;
			this.boTableEnv.ActiveAlertColumn = null;
			this.boTableEnv.CustomBorder = true;
			this.boTableEnv.DateFormatString = null;
			this.boTableEnv.DisplayType = null;
			this.boTableEnv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boTableEnv.EvenRowBackColor = System.Drawing.Color.FromArgb(245, 250, 255);
			this.boTableEnv.FloatFormatString = null;
			this.boTableEnv.IntegerFormatString = null;
			this.boTableEnv.Location = new System.Drawing.Point(0, 0);
			this.boTableEnv.MoreDataButtonEnabled = false;
			this.boTableEnv.Name = "boTableEnv";
			this.boTableEnv.OddRowBackColor = System.Drawing.Color.Empty;
			this.boTableEnv.Padding = new System.Windows.Forms.Padding(1);
			this.boTableEnv.ShowToolbar = false;
			this.boTableEnv.Size = new System.Drawing.Size(635, 362);
			this.boTableEnv.TabIndex = 0;
			this.boTableEnv.WeightFormatString = null;
			// 
			// tabStatistics
			// 
			this.tabStatistics.BackColor = System.Drawing.Color.White;
			this.tabStatistics.Controls.Add(this.lvSummary);
			this.tabStatistics.Location = new System.Drawing.Point(4, 22);
			this.tabStatistics.Name = "tabStatistics";
			this.tabStatistics.Size = new System.Drawing.Size(635, 362);
			this.tabStatistics.TabIndex = 0;
			this.tabStatistics.Text = "m_Statistics";
			this.tabStatistics.UseVisualStyleBackColor = true;
			// 
			// SummaryWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(643, 413);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(label1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "SummaryWindow";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
			this.ShowInTaskbar = false;
			this.TabText = "m_SummaryWindow";
			this.Text = "m_SummaryWindow";
			this.Load += new System.EventHandler(this.SummaryWindow_Load);
			this.tabControl.ResumeLayout(false);
			this.tabSources.ResumeLayout(false);
			this.tabEnvironment.ResumeLayout(false);
			this.tabStatistics.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView lvSummary;
		private System.Windows.Forms.ColumnHeader PropertyName;
		private System.Windows.Forms.ColumnHeader Count;
		private System.Windows.Forms.ColumnHeader PercerntageOfNull;
		private System.Windows.Forms.ColumnHeader Average;
		private System.Windows.Forms.ColumnHeader Minimum;
		private System.Windows.Forms.ColumnHeader Maximum;
		private System.Windows.Forms.ColumnHeader Median;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ColumnHeader Sum;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabStatistics;
		private System.Windows.Forms.TabPage tabSources;
		private System.Windows.Forms.TabPage tabEnvironment;
		private Com.Sydevan.GET.ClientApp.Controls.BOTableControl boSourceTable;
		private Com.Sydevan.GET.ClientApp.Controls.BOTableControl boTableEnv;
	}
}
