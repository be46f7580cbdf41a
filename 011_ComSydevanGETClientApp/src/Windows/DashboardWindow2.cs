using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Controls.Dashboard;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// A dashboard (Dashboards.xml descriptor): the dashboard's filter on top, and below it the grid of the entities
	/// of its type that match the descriptor's selection and the user's filter, with the descriptor's columns, sort
	/// and alert indicators, one page of at most Dashboards.MaxPageSize records.
	/// </summary>
	public class DashboardWindow2 : GETWindow
	{
		#region Fields
		private readonly DashboardDescriptor _descriptor;
		private readonly DashboardFilterControl _filter;
		private readonly BOTableControlEx _table;
		private BOFilter _lastFilter;
		#endregion

		/// <param name="descriptor">The dashboard</param>
		/// <param name="rootCondition">A condition the filter opens with (null: none)</param>
		/// <param name="sorts">The sorts the first search uses (null: the descriptor's)</param>
		public DashboardWindow2(DashboardDescriptor descriptor, BOFilterNode rootCondition, IEnumerable<BOFilterSortCriterion> sorts)
		{
			if (descriptor == null)
				throw new ArgumentNullException("descriptor");
			_descriptor = descriptor;
			Name = "Dashboard_" + descriptor.Name;
			Text = descriptor.TitleMnemonic;
			Icon = GETWindow.FromBitmap(GeneralResources.search);

			SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			_filter = new DashboardFilterControl { Dock = DockStyle.Fill };
			_filter.ApplyFilter = OnApplyFilter;
			_filter.RefreshDashboardDescription = () =>
			{
				Text = _T(_descriptor.TitleMnemonic);
				_filter.InitializeDashboardFilter(_descriptor, null, DefaultPreset());
			};
			_table = new BOTableControlEx { Dock = DockStyle.Fill };
			_table.SelectionChanged += TableSelectionChanged;
			_table.ElementsDoubleClicked += TableDoubleClicked;
			split.Panel1.Controls.Add(_filter);
			split.Panel2.Controls.Add(_table);
			Controls.Add(split);

			DashboardBuilder.InitializeDashboardColumns(_table, descriptor, BORole.None);
			_filter.InitializeDashboardFilter(descriptor, rootCondition);
			if (sorts != null && sorts.Any())
				_lastFilter = BuildFilter(rootCondition == null ? new BOFilterNode[0] : new[] { rootCondition }, sorts);
			Translate();
			Load += (s, e) =>
			{
				if (_lastFilter != null)
					Search(_lastFilter);
				else
					_filter.ApplyFilterAdShowResult();
			};
		}

		#region Accessors
		public DashboardDescriptor Descriptor
		{
			get { return _descriptor; }
		}

		/// <summary>Whether a double click on a row runs its default task.</summary>
		public bool EnableDoubleClickDefaultAction { get; set; }

		/// <summary>Set when the data shown changed on the server (a case was created or updated): RefreshContent reloads it.</summary>
		public bool NeedsRefresh { get; set; }

		/// <summary>The filter of the last search (null before the first one).</summary>
		public BOFilter LastFilter
		{
			get { return _lastFilter; }
		}

		/// <summary>A condition every search of this window keeps, whatever the user's filter (null: none).</summary>
		protected BOFilterNode FixedCondition { get; set; }
		#endregion

		/// <summary>
		/// The preset last picked on this dashboard (the filter control keeps its ID in Dashboards.DefaultUserFilters), or null.
		/// </summary>
		private UserFilter DefaultPreset()
		{
			Parameters defaults = new Parameters(Messaging.SettingsData.GetValueOrDefault("Dashboards.DefaultUserFilters", string.Empty), ';', "=");
			return defaults.ContainsParameter(_descriptor.Name) ? Messaging.UserFilters.Find(f => f.ID.ToString() == defaults[_descriptor.Name]) : null;
		}

		/// <summary>
		/// Reloads the grid with the last filter when NeedsRefresh is set.
		/// </summary>
		public void RefreshContent()
		{
			if (!NeedsRefresh)
				return;
			NeedsRefresh = false;
			if (_lastFilter != null)
				Search(_lastFilter);
		}

		/// <summary>
		/// The dashboard's filter control asks for a filter: the descriptor's selection, AND the user's conditions,
		/// sorted as asked (or as the descriptor says). With ApplyNext the grid is loaded with it.
		/// </summary>
		private BOFilter OnApplyFilter(FilterEventArgs args)
		{
			BOFilter filter = BuildFilter(args.FilterNodes ?? new BOFilterNode[0], args.Sorts);
			if (args.ApplyNext)
				Search(filter);
			return filter;
		}

		private BOFilter BuildFilter(IEnumerable<BOFilterNode> conditions, IEnumerable<BOFilterSortCriterion> sorts)
		{
			List<BOFilterNode> nodes = conditions.Where(n => n != null).ToList();
			if (_descriptor.SelectionFilter != null && _descriptor.SelectionFilter.RootCondition != null)
				nodes.Insert(0, _descriptor.SelectionFilter.RootCondition);
			if (FixedCondition != null)
				nodes.Insert(0, FixedCondition);
			BOFilterNode root = nodes.Count == 0 ? null : nodes.Count == 1 ? nodes[0] : new BOBooleanFilterNode(nodes.ToArray(), CombinationOperatorEnum.And);
			BOFilter filter = new BOFilter(_descriptor.EntityFocus, root);
			if (sorts != null && sorts.Any())
				foreach (BOFilterSortCriterion sort in sorts)
					filter.AddSort(sort);
			else if (_descriptor.SortProperty != null)
				filter.AddSort(_descriptor.SortProperty, _descriptor.SortDirection);
			return filter;
		}

		private void Search(BOFilter filter)
		{
			_lastFilter = filter;
			_table.Clear();
			Cursor = Cursors.WaitCursor;
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += bw_DoWork;
			bw.RunWorkerCompleted += bw_RunWorkerCompleted;
			bw.RunWorkerAsync(filter);
		}

		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			BOFilter filter = (BOFilter)e.Argument;
			List<BOPropertyDef> properties = _descriptor.AllColumns.Where(t => t.Role == BORole.Child && t.PropertyDef != null)
				.Select(t => t.PropertyDef).Distinct().ToList();
			int pageSize = Math.Max(ClientSettings.MinDashboardPageSize, Math.Min(_descriptor.Top > 0 ? _descriptor.Top : int.MaxValue, ClientSettings.MaxDashboardPageSize));
			MessagingError error;
			bool more;
			int rows, pages;
			BOList result = Messaging.GetMatchingExWithFilteredPaging(filter, properties, true, pageSize, 0, 1, pageSize,
				out error, out more, out rows, out pages);
			e.Result = new BWResult<BOList>(result, error);
		}

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Cursor = Cursors.Default;
			if (e.Error != null)
			{
				ManageExceptionDialogStatic(this, e.Error);
				return;
			}
			BWResult<BOList> result = (BWResult<BOList>)e.Result;
			int count = result.Result != null ? result.Result.Count : 0;
			if (result.Error.Status != ResponseStatus.OK)
				ManageMessagingError(result.Error, count);
			if (count > 0)
				_table.Add(result.Result, true);
		}

		private void TableSelectionChanged(object sender, EventArgs e)
		{
			BOEntityList selected = new BOEntityList(_table.Selection.OfType<BOEntity>());
			if (selected.Count > 0)
				RaiseEntitiesSelectedEvent(selected);
			else
				RaiseNoEntitySelectedEvent();
		}

		private void TableDoubleClicked(object sender, BOEventArgs e)
		{
			if (!EnableDoubleClickDefaultAction || !e.Content.Any())
				return;
			BOList items = new BOList(e.Content);
			string[] task = UIMenuParser.GetDoubleClickTask(items.First.Type);
			if (task == null)
				return;
			TaskSelectedEventArgs args = new TaskSelectedEventArgs(task[0], items);
			args.TaskParameters = task.Length > 1 ? task[1] : null;
			RaiseCustomTaskSelected(args);
		}
	}
}
