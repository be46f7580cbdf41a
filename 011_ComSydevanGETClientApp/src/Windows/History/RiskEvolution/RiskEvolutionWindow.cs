/*
 * Charts how the risk scores of one target change across data versions. The window builds a chart
 * and a RiskEvolutionVM over its DsRiskEvolution. Above the chart it adds a strip with the
 * target's name, a weekly or monthly choice and one check box per risk category supplied by the
 * view model. On Load it first asks the server for the target's name and then has the view model
 * fill the chart. Switching period redraws the chart through the view model, and each check box
 * toggles its category there.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
	/// <summary>
	/// The risk evolution of a project, a contract or a company (as beneficiary or contractor): one line per risk
	/// category over the data versions, weekly or monthly, with a check box per category to show or hide it.
	/// </summary>
	public class RiskEvolutionWindow : GETWindow
	{
		#region Fields
		private readonly RiskEvolutionType _type;
		private readonly RiskEvolutionSubType _subType;
		private readonly string _targetId;
		private readonly DsRiskEvolution _data = new DsRiskEvolution();
		private readonly RadChartView _chart;
		private readonly RiskEvolutionVM _vm;
		private readonly Label _lblTarget;
		private readonly RadioButton _rbWeekly;
		#endregion

		/// <summary>
		/// subType matters only when type is Company; it then replaces type as the kind sent to the
		/// server for the target name.
		/// </summary>
		public RiskEvolutionWindow(RiskEvolutionType type, string targetId, RiskEvolutionSubType subType = RiskEvolutionSubType.None)
		{
			_type = type;
			_subType = subType;
			_targetId = targetId;
			Text = "m_RiskEvolution";

			_chart = new RadChartView { Dock = DockStyle.Fill, ShowLegend = true };
			_vm = new RiskEvolutionVM(_chart, _data, type, subType);

			FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
			_lblTarget = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(6) };
			_rbWeekly = new RadioButton { Text = "m_Weekly", AutoSize = true };
			RadioButton rbMonthly = new RadioButton { Text = "m_Monthly", AutoSize = true, Checked = true };
			// Every switch of period checks or unchecks the weekly button, so this one handler
			// redraws once per switch and reads the new period from _rbWeekly.
			_rbWeekly.CheckedChanged += (s, e) => ShowChart();
			top.Controls.Add(_lblTarget);
			top.Controls.Add(_rbWeekly);
			top.Controls.Add(rbMonthly);
			foreach (RiskCategory category in _vm.RiskCategories)
			{
				CheckBox cb = new CheckBox { Text = category.DisplayName, Tag = category.Code, Checked = category.Visible, AutoSize = true, ForeColor = category.LineColor };
				// The category code is read back from the sender's Tag, so the handler keeps no
				// reference to the loop variable.
				cb.CheckedChanged += (s, e) => _vm.ToggleDisplay((string)((CheckBox)s).Tag);
				top.Controls.Add(cb);
			}
			// The Fill chart is added before the Top strip, so WinForms docks the strip first and
			// the chart takes the space left below it.
			Controls.Add(_chart);
			Controls.Add(top);
			Translate();
			_rbWeekly.Text = _T(_rbWeekly.Text);
			rbMonthly.Text = _T(rbMonthly.Text);
			Load += (s, e) => { ShowTargetInfo(); ShowChart(); };
		}

		/// <summary>The data the chart shows.</summary>
		public DsRiskEvolution Data
		{
			get { return _data; }
		}

		private void ShowChart()
		{
			try
			{
				_vm.ShowChart(_targetId, _rbWeekly.Checked);
			}
			catch (Exception ex)
			{
				DisplayErrorMessage(ex);
			}
		}

		/// <summary>Shows the name of the entity whose evolution is charted, as the server describes it.</summary>
		private void ShowTargetInfo()
		{
			try
			{
				// For a company, the sub-type's name is sent as the kind; for any other target,
				// the type's own name is sent.
				string type = _type == RiskEvolutionType.Company ? _subType.ToString() : _type.ToString();
				DataSet ds = Messaging.FetchRiskEvolutionTargetInfo(type, _targetId);
				if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					DataRow row = ds.Tables[0].Rows[0];
					// A "Name" column is preferred; without one, the last column of the first row
					// is taken as the name.
					string name = row.Table.Columns.Contains("Name") ? Convert.ToString(row["Name"]) : Convert.ToString(row[row.Table.Columns.Count - 1]);
					_lblTarget.Text = name;
					Text = string.Format("{0} - {1}", _T("m_RiskEvolution"), name);
				}
			}
			catch (Exception ex)
			{
				// A failed lookup only logs a warning. The chart still loads, and the label keeps
				// no text.
				TraceLog.Append(Severity.Warning, "Failed to load the risk evolution target info: {0}", ex.Message);
			}
		}
	}
}
