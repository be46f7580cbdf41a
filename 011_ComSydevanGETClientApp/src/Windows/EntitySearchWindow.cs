using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Searches the entities of one type with a search form of the filters file (a UIFormFilter): the form on top,
	/// the matching entities below, loaded with the user's default columns for that type.
	/// </summary>
	public class EntitySearchWindow : GETWindow, IExportableContainer
	{
		#region Fields
		private readonly UIFormFilter _uiFilter;
		private readonly EntitySearchControl _search;
		private readonly BOTableControl _results;
		private BOFilter _lastFilter;
		#endregion

		public EntitySearchWindow(UIFormFilter filter)
		{
			if (filter == null)
				throw new ArgumentNullException("filter");
			_uiFilter = filter;
			Name = "EntitySearchWindow";
			Icon = GETWindow.FromBitmap(GeneralResources.search);

			SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			_search = new EntitySearchControl { Dock = DockStyle.Fill };
			_search.ApplyFilter += OnApplyFilter;
			_search.evtClearSearch += (s, e) => _results.Clear();
			_results = new BOTableControl { Dock = DockStyle.Fill };
			_results.SelectionChanged += ResultsSelectionChanged;
			_results.ElementsDoubleClicked += ResultsDoubleClicked;
			split.Panel1.Controls.Add(_search);
			split.Panel2.Controls.Add(_results);
			Controls.Add(split);

			Load += (s, e) =>
			{
				_search.InitializeFilterPanel(_uiFilter);
				Text = _T(string.Format("m_entity_{0}_p", _uiFilter.TargetBODefName));
			};
			Translate();
		}

		/// <summary>The filter of the last search (null before the first one).</summary>
		public BOFilter LastFilter
		{
			get { return _lastFilter; }
		}

		/// <summary>
		/// The search form asks for its filter: with applyNext it is a search request, otherwise only the
		/// current filter is read (to save it as a preset).
		/// </summary>
		private BOFilter OnApplyFilter(bool applyNext)
		{
			BOFilter filter = _search.DynamicFormControl.Filter;
			foreach (BOFilterSortCriterion sort in _search.SortingList)
				filter.AddSort(sort);
			if (applyNext)
			{
				if (filter.IsEmpty)
				{
					GETMessageBox.Show(_T("m_EmptyFilter"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
					return filter;
				}
				StartSearch(filter);
			}
			return filter;
		}

		/// <summary>
		/// Runs the last search again (after a case was created or changed on one of its entities).
		/// </summary>
		public void ReloadEntitySearchWindow()
		{
			if (_lastFilter != null)
				StartSearch(_lastFilter);
		}

		private void StartSearch(BOFilter filter)
		{
			_lastFilter = filter;
			_results.Clear();
			_search.EnableSearchButton(false);
			Cursor = Cursors.WaitCursor;

			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += bw_DoWork;
			bw.RunWorkerCompleted += bw_RunWorkerCompleted;
			bw.RunWorkerAsync(filter);
		}

		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			BOFilter filter = (BOFilter)e.Argument;
			MessagingError error;
			int rows, pages;
			BOList result = Messaging.GetMatchingEntitySearchWithFilteredPaging(filter,
				UserSettings.DefaultColumnsFor(filter.BOType.Name).Values, ClientSettings.MaxDashboardPageSize, 1,
				out error, out rows, out pages);
			e.Result = new BWResult<BOList>(result, error);
		}

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Cursor = Cursors.Default;
			_search.EnableSearchButton(true);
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
				_results.Add(result.Result, true);
			RaiseFrameworkMessage(string.Format(_T("m_RecordsFound"), count));
		}

		/// <summary>
		/// The entities found (null before a search has found any).
		/// </summary>
		public BOList GetExportableItems()
		{
			return _results.ContentCount == 0 ? null : new BOList(_results.Content);
		}

		private void ResultsSelectionChanged(object sender, EventArgs e)
		{
			BOEntityList selected = new BOEntityList(_results.Selection.OfType<BOEntity>());
			if (selected.Count > 0)
				RaiseEntitiesSelectedEvent(selected);
			else
				RaiseNoEntitySelectedEvent();
		}

		private void ResultsDoubleClicked(object sender, BOEventArgs e)
		{
			RunDoubleClickTask(new BOList(e.Content));
		}
	}
}
