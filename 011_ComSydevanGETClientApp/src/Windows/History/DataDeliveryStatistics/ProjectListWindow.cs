/*
 * Shows a caller-supplied table of projects in a read-only grid inside a dockable window, with a
 * right-click menu that opens the selected project or copies its name. GridDataSource only stores
 * the table, and the Load handler binds it after translating the captions and column headers, so
 * the table must be assigned before the window loads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
	public partial class ProjectListWindow : GETWindow
	{
		#region Members

		/// <summary>
		/// Held until Load binds it, so assigning a new table after Load does not change the grid.
		/// </summary>
		private DataTable dtDatasource;

		#endregion

		#region Constructor

		public ProjectListWindow()
		{
			InitializeComponent();
		}

		public DataTable GridDataSource
		{
			set
			{
				this.dtDatasource = value;
			}
		}

		#endregion

		#region Events

			private void ProjectListWindow_Load(object sender, EventArgs e)
			{
				// transalte all captions	
				this.Text = TranslationDictionary.TranslateKey(this.Text);
				lblListName.Text = TranslationDictionary.TranslateKey(lblListName.Text);
				this.radMenuItem1.Text = TranslationDictionary.TranslateKey(this.radMenuItem1.Text);
				this.radMenuItem2.Text = TranslationDictionary.TranslateKey(this.radMenuItem2.Text);


				// The designer sets each header text to a translation key, and each key is
				// replaced here by its translated text.
				foreach (Telerik.WinControls.UI.GridViewDataColumn col in rgvProjectList.Columns)
				{
					col.HeaderText = TranslationDictionary.TranslateKey(col.HeaderText);
				}

				// Load Datasource
				this.rgvProjectList.DataSource = dtDatasource;
			}
			
			
			#region Context Menu

			private void btnClose_Click(object sender, EventArgs e)
			{
				this.Close();
			}
			
			private void radMenuItem1_Click(object sender, EventArgs e)
			{
				// Only the first selected row is used, and with no selection the item does
				// nothing.
				if (this.rgvProjectList.SelectedRows.Count < 1)
				{
					return;
				}

				// Open Object
				BOEntity entity = new BOEntity(BODictionary.GetEntityDef("Project"), Convert.ToInt32(this.rgvProjectList.SelectedRows[0].Cells[0].Value));
				// The entity comes from cell 0, the hidden ID column, and is passed in a one-item
				// list to the business-card task before this window closes.
				BOList boList = new BOList();
				boList.Add(entity);
				TaskSelectedEventArgs args = new TaskSelectedEventArgs(FrameworkWindow.Tasks.BusinessCard, boList);
				args.TaskParameters = "mode=dynamic";
				RaiseCustomTaskSelected(args); 
				this.Close();
			}

			private void radMenuItem2_Click(object sender, EventArgs e)
			{
				// Cell 2 is the project name column, read from the first selected row only.
				if (this.rgvProjectList.SelectedRows.Count < 1)
				{
					return;
				}

				// Put text into Clipboard
				Clipboard.SetText(Convert.ToString(this.rgvProjectList.SelectedRows[0].Cells[2].Value));
			}
			
			private void rgvProjectList_ContextMenuOpening(object sender, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e)
			{
				// Replaces the grid's default context menu with this window's two-item menu.
				e.ContextMenu = this.radContextMenu1.DropDown;
			}

			#endregion

		#endregion
	}
}
