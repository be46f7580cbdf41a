using System;
using System.Data;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
	/// <summary>
	/// Data delivery statistics: the deliveries of the operation programmes matching a member state, a managing
	/// authority, a programme and a period (one row each); the selected delivery's effect on the average risk scores
	/// (before and after) in the chart, the number of projects it touched, and their list on a double click.
	/// </summary>
	public class DataDeliveryStatisticsWindow : GETWindow
	{
		#region Fields
		private readonly DsDataDeliveryStatistice _data = new DsDataDeliveryStatistice();
		private readonly DataDeliveryStatisticsVM _vm;
		private readonly TextBox _txtMS, _txtMA, _txtOPID;
		private readonly DateTimePicker _dtStart, _dtEnd;
		private readonly DataGridView _gridHistory, _gridDetail;
		private readonly UcDeliveryImpactChart _chart;
		#endregion

		public DataDeliveryStatisticsWindow()
		{
			Name = "DataDeliveryStatisticsWindow";
			Text = "m_DataDeliveryStatistics";
			_vm = new DataDeliveryStatisticsVM(_data);

			FlowLayoutPanel criteria = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			_txtMS = AddCriterion(criteria, "m_MemberState");
			_txtMA = AddCriterion(criteria, "m_ManagingAuthority");
			_txtOPID = AddCriterion(criteria, "m_OPID");
			criteria.Controls.Add(new Label { Text = _T("m_From"), AutoSize = true, Margin = new Padding(6, 8, 0, 0) });
			_dtStart = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddYears(-1), Width = 110 };
			criteria.Controls.Add(_dtStart);
			criteria.Controls.Add(new Label { Text = _T("m_To"), AutoSize = true, Margin = new Padding(6, 8, 0, 0) });
			_dtEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today, Width = 110 };
			criteria.Controls.Add(_dtEnd);
			Button search = new Button { Text = _T("m_Search"), AutoSize = true };
			search.Click += (s, e) => Search();
			criteria.Controls.Add(search);

			_gridHistory = Grid(_data.OP_History);
			_gridHistory.SelectionChanged += (s, e) => ShowSelectedDelivery();
			_gridDetail = Grid(_data.ProjectNumber);
			_gridDetail.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ShowProjectList(_gridDetail.Rows[e.RowIndex]); };
			_chart = new UcDeliveryImpactChart { Dock = DockStyle.Fill };

			// The detail (one count per kind of change) keeps a narrow column; the chart takes the rest, for its overall
			// and its details charts side by side.
			SplitContainer bottom = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
			Load += (s, e) => bottom.SplitterDistance = Math.Max(bottom.Panel1MinSize, bottom.Width - 160);
			bottom.Panel1.Controls.Add(_chart);
			bottom.Panel2.Controls.Add(_gridDetail);
			SplitContainer main = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			main.Panel1.Controls.Add(_gridHistory);
			main.Panel2.Controls.Add(bottom);
			Controls.Add(main);
			Controls.Add(criteria);
			Translate();
		}

		/// <summary>The window's data: the deliveries found, and the selected one's projects.</summary>
		public DsDataDeliveryStatistice Data
		{
			get { return _data; }
		}

		/// <summary>Loads the deliveries matching the criteria.</summary>
		public void Search()
		{
			_chart.ClearChart();
			_data.ProjectNumber.Clear();
			try
			{
				_vm.SearchOPHistory(_txtMS.Text.Trim(), _txtMA.Text.Trim(), _txtOPID.Text.Trim(),
					_dtStart.Value.ToString("yyyyMMdd"), _dtEnd.Value.ToString("yyyyMMdd"));
			}
			catch (Exception ex)
			{
				DisplayErrorMessage(ex);
			}
		}

		/// <summary>Shows the selected delivery's scores in the chart and the number of projects it touched.</summary>
		private void ShowSelectedDelivery()
		{
			DsDataDeliveryStatistice.OP_HistoryRow row = SelectedDelivery;
			if (row == null)
			{
				_chart.ClearChart();
				return;
			}
			_chart.ShowChart(row);
			try
			{
				_vm.GetDetail(row.OPID, row.VersionFrom, row.VersionTo);
				// Bound again, so that the grid takes the columns the merge added.
				_gridDetail.DataSource = null;
				_gridDetail.DataSource = _data.ProjectNumber;
			}
			catch (Exception ex)
			{
				TraceLog.Append(Severity.ERROR, ex);
			}
		}

		private DsDataDeliveryStatistice.OP_HistoryRow SelectedDelivery
		{
			get
			{
				if (_gridHistory.CurrentRow == null)
					return null;
				DataRowView view = _gridHistory.CurrentRow.DataBoundItem as DataRowView;
				return view != null ? view.Row as DsDataDeliveryStatistice.OP_HistoryRow : null;
			}
		}

		/// <summary>Opens the list of the projects counted in a row of the detail (its first column is the kind of change).</summary>
		private void ShowProjectList(DataGridViewRow detailRow)
		{
			DsDataDeliveryStatistice.OP_HistoryRow delivery = SelectedDelivery;
			DataRowView view = detailRow.DataBoundItem as DataRowView;
			if (delivery == null || view == null)
				return;
			string type = Convert.ToString(view.Row[0]);
			if (!_vm.GetProjectList(delivery.OPID, type, delivery.VersionFrom, delivery.VersionTo))
				return;
			ProjectListWindow list = new ProjectListWindow();
			list.Translate();
			list.GridDataSource = _vm.dtProjectList;
			list.CustomTaskSelected += (s, e) => RaiseCustomTaskSelected(e);
			list.Show(DockPanel, DockState.Document);
		}

		private TextBox AddCriterion(FlowLayoutPanel panel, string key)
		{
			panel.Controls.Add(new Label { Text = _T(key), AutoSize = true, Margin = new Padding(6, 8, 0, 0) });
			TextBox box = new TextBox { Width = 90 };
			panel.Controls.Add(box);
			return box;
		}

		private static DataGridView Grid(DataTable table)
		{
			return new DataGridView
			{
				Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
			};
		}
	}
}
