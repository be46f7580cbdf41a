/*
 * Acts as a passive view. A controller given through SetController does the loading and pushes the
 * results into the window's properties, and the window displays them and exposes the filter values
 * the controller reads. On Load, WelcomeWindowEC_Load has the controller read the global filter
 * from settings, then call its Load, the case statistics load and the risk evolution load, in that
 * order. The setters draw at once: open cases with decoded titles, news as text lines, statistics
 * bound to a grid, and projects as a risk table with a count label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.Specific.Interfaces;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Model.WelcomeWindow;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
	/// <summary>
	/// The EC welcome window, the view of a WelcomeWindowEcController: the user's open cases, the news of the member
	/// states of the welcome filter, the case statistics and the risk evolution of the filter's projects, with a link
	/// opening them in a dashboard.
	/// </summary>
	public class WelcomeWindowEC : GETWindow, IWelcomeWindowEcView, IWelcomeWindow
	{
		#region Fields
		/// <summary>
		/// Null until SetController is called; without a controller, loading is skipped.
		/// </summary>
		private IWelcomeWindowEcController _controller;
		private readonly DataGridView _gridCases, _gridStats;
		private readonly ListBox _news;
		private readonly BOTableControlEx _riskTable;
		private readonly Label _lblProjects;
		private DataTable _openCases, _casesStats;
		private BOList _projectsEvolution = new BOList();
		#endregion

		public WelcomeWindowEC()
		{
			Name = "WelcomeWindowEC";
			Text = "m_WelcomeWindow";
			// Both are set here, so the risk totals and the filter getters have objects to read
			// before the controller runs.
			ProjectsStatistics = new Statistics();
			GlobalFilter = WelcomeGlobalFilter.LoadDefault();

			_gridCases = Grid();
			_gridStats = Grid();
			_news = new ListBox { Dock = DockStyle.Fill };
			_riskTable = new BOTableControlEx { Dock = DockStyle.Fill };
			_lblProjects = new Label { Dock = DockStyle.Top, Height = 22 };
			LinkLabel dashboard = new LinkLabel { Dock = DockStyle.Bottom, Height = 22, Text = "m_OpenInDashboard" };
			dashboard.LinkClicked += (s, e) =>
			{
				MessagingError err;
				_controller.DashboardLinkClick(out err);
			};

			TabControl tabs = new TabControl { Dock = DockStyle.Fill };
			tabs.TabPages.Add(Page("m_OpenCases", _gridCases));
			tabs.TabPages.Add(Page("m_News", _news));
			tabs.TabPages.Add(Page("m_CasesStatistics", _gridStats));
			// The controls are added in this order, with the Fill table first, so the Top label
			// and the Bottom link are docked before the table takes the rest.
			tabs.TabPages.Add(Page("m_ProjectsEvolution", _riskTable, _lblProjects, dashboard));
			Controls.Add(tabs);
			Translate();
			// The tab titles and the link text are translation keys and are translated here.
			foreach (TabPage page in tabs.TabPages)
				page.Text = _T(page.Text);
			dashboard.Text = _T(dashboard.Text);
			Load += (s, e) => WelcomeWindowEC_Load();
		}

		#region IWelcomeWindowEcView
		public CaseMgmtFilter CmFilter { get; set; }

		public DataTable OpenCasesTable
		{
			get { return _openCases; }
			// The raw table is kept for the getter, while the grid gets the decoded result through
			// ShowCases.
			set { _openCases = value; ShowCases(_gridCases, value); }
		}

		public int? TotalRows { get; set; }
		public int? TotalPages { get; set; }
		public int? PageNumber { get; set; }
		public int? RowsPerPage { get; set; }
		public DateTimeOffset? PeriodFrom { get; set; }
		public bool? LastDataSourcing { get; set; }

		public IList<NewsBroadcast> BroadcastNews
		{
			set
			{
				_news.Items.Clear();
				// A null list just clears the news. Each line holds the start date in short form,
				// the Ms value in brackets and the message.
				foreach (NewsBroadcast news in value ?? new List<NewsBroadcast>())
					_news.Items.Add(string.Format("{0:d}  [{1}]  {2}", news.StartDate, news.Ms, news.Message));
			}
		}

		public WelcomeGlobalFilter GlobalFilter { get; set; }

		public BOList ProjectsEvolutionGrids
		{
			get { return _projectsEvolution; }
			set
			{
				// Null is replaced by an empty list, so the getter never returns null after a set.
				// The table is filled only when there are rows, and the label always shows the
				// count, for example m_RecordsFound formatted with 12.
				_projectsEvolution = value ?? new BOList();
				_riskTable.Clear();
				if (_projectsEvolution.Count > 0)
					_riskTable.Add(_projectsEvolution, true);
				_lblProjects.Text = string.Format(_T("m_RecordsFound"), _projectsEvolution.Count);
			}
		}

		public BOList ProjectsLoaded { get; set; }
		public Statistics ProjectsStatistics { get; set; }
		public BOList ProjectsClosed { get; set; }
		public BOList ProjectsCanceled { get; set; }

		public DataTable CasesStatsTable
		{
			get { return _casesStats; }
			set { _casesStats = value; _gridStats.DataSource = value; }
		}

		public BOTableControlEx SelectedRiskTable
		{
			get { return _riskTable; }
		}

		/// <summary>The projects of the welcome filter's programmes, as a filter on the project type.</summary>
		public BOFilter BOFilterRiskPanel
		{
			get
			{
				// Returns null when the default project entity is not in the dictionary.
				BOEntityDef project = BODictionary.GetEntityDef(MessagingSettings.DefaultProjectEntityName);
				if (project == null)
					return null;
				string[] opIds = GlobalFilter != null && GlobalFilter.OpId != null ? GlobalFilter.OpId.OpIdList : null;
				// With no programmes in the filter, or no OPID property, the filter covers every
				// project. Otherwise one Equal node carries all the ids as its values; for
				// example, two ids give one node with two values.
				if (opIds == null || opIds.Length == 0 || !project.Properties.ContainsKey("OPID"))
					return new BOFilter(project);
				return new BOFilter(project, new BOAtomicFilterNode(project.Properties["OPID"], AtomicOperatorEnum.Equal, opIds.Cast<object>().ToArray()));
			}
		}

		public BOList BOFilterRiskItems
		{
			get { return _projectsEvolution; }
		}

		public int RiskTotalRows
		{
			// Read from ProjectsStatistics, which the constructor sets, so the totals can be read
			// before any load.
			get { return ProjectsStatistics.Loaded_Projects__Total_Rows; }
		}

		public int RiskTotalPages
		{
			get { return ProjectsStatistics.Loaded_Projects__Total_Pages; }
		}

		/// <summary>The member state of the welcome filter (none: no news).</summary>
		public string[] AllowedMemebrStates
		{
			get
			{
				// Gives at most one state, the filter's MemberState as text. With no filter, no
				// OpId or no state, it gives an empty array.
				return GlobalFilter != null && GlobalFilter.OpId != null && GlobalFilter.OpId.MemberState != null
					? new[] { GlobalFilter.OpId.MemberState.Value.ToString() } : new string[0];
			}
		}

		public void SetController(IWelcomeWindowEcController controller)
		{
			_controller = controller;
		}

		/// <summary>Loads the window's content through its controller.</summary>
		public void WelcomeWindowEC_Load()
		{
			if (_controller == null)
				return;
			// The filter is read before Load so that the loads use it, and a filter the controller
			// left null falls back to the default.
			_controller.LoadGlobalFilterFromSettings();
			if (GlobalFilter == null)
				GlobalFilter = WelcomeGlobalFilter.LoadDefault();
			_controller.Load();
			MessagingError err;
			_controller.LoadCaseStatistics(out err);
			_controller.LoadEvolutionRiskData(out err);
		}

		public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
		{
			// Only the label is translated; the message is shown as given, with an OK button and a
			// warning icon.
			return GETMessageBox.Show(_T(warningLabel), formattedWarningMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		#endregion

		public GETWindow AsGETWindow()
		{
			return this;
		}

		/// <summary>Reloads the content (after a case was created or updated from the window).</summary>
		public void ReloadWelcomeWindowEC()
		{
			// Reruns the full load sequence, including reading the filter.
			WelcomeWindowEC_Load();
		}

		private static TabPage Page(string title, params Control[] controls)
		{
			TabPage page = new TabPage(title);
			foreach (Control c in controls)
				page.Controls.Add(c);
			return page;
		}

		/// <summary>A list of the welcome windows: read-only rows, the columns headed by their translated names; a column with
		/// no translation is hidden, as on the case home page.</summary>
		internal static DataGridView Grid()
		{
			DataGridView grid = new DataGridView
			{
				Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
			};
			// DataBindingComplete fires after each binding, so headers are translated again
			// whenever DataSource changes. A translation that starts with "*" hides its column.
			grid.DataBindingComplete += (s, e) =>
			{
				foreach (DataGridViewColumn column in grid.Columns)
				{
					column.HeaderText = TranslationDictionary.TranslateKey(column.DataPropertyName);
					column.Visible = !column.HeaderText.StartsWith("*");
				}
			};
			return grid;
		}

		/// <summary>Shows a list of cases, their titles decoded: they come Base64-encoded, as on the case home page.</summary>
		internal static void ShowCases(DataGridView grid, DataTable cases)
		{
			// If decoding returns null, the undecoded table is bound instead.
			grid.DataSource = CmCommon.DecryptBase64Elements(cases, new List<string> { "m_casetitle" }) ?? cases;
		}
	}
}
