using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// The welcome window shown after sign-in: the cases of the user's welcome list (newest first), one page of
	/// them, reloaded on demand (after a case was created or updated from it).
	/// </summary>
	public class WelcomeWindow : GETWindow, IWelcomeWindow
	{
		private const int RowsPerPage = 50;
		private readonly DataGridView _grid;
		private readonly Label _lblCount;

		public WelcomeWindow()
		{
			Name = "WelcomeWindow";
			Text = "m_WelcomeWindow";
			_grid = WelcomeWindowEC.Grid();
			_lblCount = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
			LinkLabel reload = new LinkLabel { Dock = DockStyle.Bottom, Text = "m_Refresh", Height = 20 };
			reload.LinkClicked += (s, e) => ReloadWelcomeWindow();
			Controls.Add(_grid);
			Controls.Add(_lblCount);
			Controls.Add(reload);
			Translate();
			reload.Text = _T(reload.Text);
			Load += (s, e) => ReloadWelcomeWindow();
		}

		public GETWindow AsGETWindow()
		{
			return this;
		}

		/// <summary>The cases shown.</summary>
		public DataTable Cases
		{
			get { return _grid.DataSource as DataTable; }
		}

		/// <summary>
		/// Loads the first page of the user's welcome cases, newest first.
		/// </summary>
		public void ReloadWelcomeWindow()
		{
			CaseMgmtFilter filter = new CaseMgmtFilter
			{
				ApplyDefaultFilter = true,
				OrderByField = "m_caseid",
				OrderByTypeDict = new Dictionary<string, string> { { "m_caseid", Enum.GetName(typeof(OrderDirectionEnum), OrderDirectionEnum.DESC) } }
			};
			try
			{
				int? rows, pages;
				DataTable cases = Messaging.GetWelcomeWindowCasesList(filter, out rows, out pages, 1, RowsPerPage) ?? new DataTable();
				WelcomeWindowEC.ShowCases(_grid, cases);
				_lblCount.Text = string.Format(_T("m_RecordsFound"), rows ?? cases.Rows.Count);
			}
			catch (Exception ex)
			{
				TraceLog.Append(Severity.ERROR, ex);
				DisplayErrorMessage(ex);
			}
		}
	}
}
