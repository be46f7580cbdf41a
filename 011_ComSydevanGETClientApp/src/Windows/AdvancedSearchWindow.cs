/*
 * Builds an expert search window for one entity type. The top half holds a GenericFilterControl
 * with Search and Clear buttons, and the bottom half a BOTableControl with the results. Both
 * public constructors go through one private constructor that configures the filter control first,
 * either with a definition or from a template file, so that the window title can be derived from
 * it. Search validates the filter and queries Messaging on a BackgroundWorker, fetching the user's
 * default columns. It fills the table and reports the record count when the query completes.
 * Selecting rows in the table raises the entity-selection events of the base window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Expert search on one entity type: free conditions on any of its properties (a GenericFilterControl, empty or
	/// read from a filter template file), and the matching entities below with the user's default columns.
	/// </summary>
	public class AdvancedSearchWindow : GETWindow
	{
		#region Fields
		private readonly GenericFilterControl _filter;
		private readonly BOTableControl _results;
		private readonly Button _btnSearch;
		/// <summary>
		/// Set only when a search is started; it is exposed through LastFilter.
		/// </summary>
		private BOFilter _lastFilter;
		#endregion

		private AdvancedSearchWindow(Action<GenericFilterControl> initialize)
		{
			Name = "AdvancedSearchWindow";
			Icon = GETWindow.FromBitmap(GeneralResources.search);
			_filter = new GenericFilterControl { Dock = DockStyle.Fill };
			// The initializer runs before the title is computed below, so the definition or
			// template is already in place there.
			initialize(_filter);
			_results = new BOTableControl { Dock = DockStyle.Fill };
			_results.SelectionChanged += (s, e) =>
			{
				// Only BOEntity rows count; an empty selection raises the no-selection event
				// instead.
				BOEntityList selected = new BOEntityList(_results.Selection.OfType<BOEntity>());
				if (selected.Count > 0)
					RaiseEntitiesSelectedEvent(selected);
				else
					RaiseNoEntitySelectedEvent();
			};

			_btnSearch = new Button { Text = "m_Search", AutoSize = true };
			_btnSearch.Click += (s, e) => Search();
			Button clear = new Button { Text = "m_Clear", AutoSize = true };
			clear.Click += (s, e) => { _filter.Reset(); _results.Clear(); };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(_btnSearch);
			buttons.Controls.Add(clear);

			SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			split.Panel1.Controls.Add(_filter);
			split.Panel1.Controls.Add(buttons);
			split.Panel2.Controls.Add(_results);
			Controls.Add(split);
			// The window is translated first, then the button texts, which hold translation keys,
			// are translated separately.
			Translate();
			_btnSearch.Text = _T(_btnSearch.Text);
			clear.Text = _T(clear.Text);
			// A control left without a definition, for example after a failed template load, keeps
			// the default title.
			if (_filter.Definition != null)
				Text = string.Format("{0} - {1}", _T("m_ExpertSearch"), _T(string.Format("m_entity_{0}_p", _filter.Definition.Name)));
		}

		/// <summary>Expert search on the entity type, with no condition yet.</summary>
		public AdvancedSearchWindow(BOEntityDef definition)
			: this(f => f.Definition = definition)
		{
		}

		/// <summary>Expert search starting from a filter template file (its type and conditions).</summary>
		public AdvancedSearchWindow(string templateFile)
			: this(f => f.LoadTemplate(templateFile))
		{
			// This runs after the private constructor, so the file name is used only when no title
			// was derived from a definition.
			if (string.IsNullOrEmpty(Text))
				Text = Path.GetFileNameWithoutExtension(templateFile);
		}

		/// <summary>The filter of the last search (null before the first one).</summary>
		public BOFilter LastFilter
		{
			get { return _lastFilter; }
		}

		private void Search()
		{
			BOFilter filter = _filter.Filter;
			// A missing or empty filter shows a warning and starts no query, leaving the previous
			// results and LastFilter unchanged.
			if (filter == null || filter.IsEmpty)
			{
				GETMessageBox.Show(_T("m_EmptyFilter"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
				return;
			}
			// Recorded before the query runs, so LastFilter holds this filter even if the query
			// then fails.
			_lastFilter = filter;
			_results.Clear();
			// Disabled until the worker completes, which prevents two searches from running at
			// once.
			_btnSearch.Enabled = false;
			Cursor = Cursors.WaitCursor;
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += (s, e) =>
			{
				BOFilter f = (BOFilter)e.Argument;
				MessagingError error;
				// Runs off the UI thread and touches only its argument and the settings, fetching
				// the user's default columns for the filter's entity type.
				BOList result = Messaging.GetBOsMatchingEx(f, UserSettings.DefaultColumnsFor(f.BOType.Name).Values, true, out error);
				e.Result = new BWResult<BOList>(result, error);
			};
			bw.RunWorkerCompleted += (s, e) =>
			{
				Cursor = Cursors.Default;
				_btnSearch.Enabled = true;
				// When DoWork threw, Error is set and Result must not be read, so the handler
				// returns after showing the exception.
				if (e.Error != null)
				{
					ManageExceptionDialogStatic(this, e.Error);
					return;
				}
				BWResult<BOList> result = (BWResult<BOList>)e.Result;
				int count = result.Result != null ? result.Result.Count : 0;
				// A non-OK status is reported, yet any rows that came back are still shown below.
				if (result.Error.Status != ResponseStatus.OK)
					ManageMessagingError(result.Error, count);
				if (count > 0)
					_results.Add(result.Result, true);
				// The count is 0 when no list came back.
				RaiseFrameworkMessage(string.Format(_T("m_RecordsFound"), count));
			};
			bw.RunWorkerAsync(filter);
		}
	}
}
