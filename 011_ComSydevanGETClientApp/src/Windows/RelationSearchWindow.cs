/*
 * Lets the user build three filters (parent entity, child entity and the relation itself), runs a
 * relation search on a background worker and shows the matches in the relation tree control. Each
 * constructor loads or skips the filter definitions from the filters file, then assigns
 * RelationDef, which raises evtDefinitionChanged to relabel the window, tree nodes and resume
 * groups. FormLoad then builds either generic filter controls (expert) or dynamic form panels
 * inside panelContainer, and the tree selector decides which panel or the resume list is visible.
 * A search combines the three panels' filters into one BORelationFilter, and that same combined
 * filter is used again for HTML printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Html;
using Com.Sydevan.GET.ClientApp.Printing;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	public sealed partial class RelationSearchWindow : GETWindow, IExportableContainer, IHtmlPrintable
	{
		#region Fields
		/// <summary>
		/// Backing value for IsAdvanced; it is also passed to each DynamicFormPanel when the panels
		/// are built.
		/// </summary>
		private bool _advanced;
		private UIFormFilter _parentEntityFilter;
		private UIFormFilter _childEntityFilter;
		private UIFormFilter _relationFilter;
		/// <summary>
		/// Set when the named link filter is not a relation filter; FormLoad reads it and calls
		/// Close.
		/// </summary>
		private bool _mustClose;
		/// <summary>
		/// The three panels stay null until FormLoad builds them, so the search, clear, resume and
		/// print code all expect FormLoad to have run first.
		/// </summary>
		private IFilterControl _parentEntityPanel;
		private IFilterControl _relationPanel;
		private IFilterControl _childentityPanel;
		private BORelationDef _def;
		/// <summary>
		/// Chooses between generic filter controls (true) and dynamic form panels built from the
		/// loaded UIFormFilters (false) in FormLoad.
		/// </summary>
		private bool expert;
		#endregion

		#region Events Handlers
		private event EventHandler evtIsAdvancedChanged;
		private event EventHandler evtDefinitionChanged;
		#endregion

		#region Accessors
		/// <summary>
		/// The setter raises evtIsAdvancedChanged only when the value really changes, so assigning
		/// the same value twice does nothing.
		/// </summary>
		private bool IsAdvanced
		{
			get
			{
				return _advanced;
			}
			set
			{
				if (_advanced == value)
					return;
				_advanced = value;
				if (evtIsAdvancedChanged != null)
					evtIsAdvancedChanged(this, new EventArgs());
			}
		}
		/// <summary>
		/// The setter calls evtDefinitionChanged without a null check. It relies on the
		/// parameterless constructor subscribing OnDefinitionChanged before any chained constructor
		/// assigns a definition.
		/// </summary>
		private BORelationDef RelationDef
		{
			get
			{
				return _def;
			}
			set
			{
				if (_def == value)
					return;
				_def = value;
				evtDefinitionChanged(this, new EventArgs());
			}
		}
		#endregion

		/// <summary>
		/// Instantiates a new search window
		/// </summary>
		public RelationSearchWindow()
			: base()
		{
			InitializeComponent();

			// The window is laid out at 96 DPI in the designer and rescaled here to the current
			// DPI.
			Icon = GETWindow.FromBitmap(GeneralResources.search);
			FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
			_advanced = false;

			// Translate runs here and again in FormLoad, after the definition-dependent labels
			// have been set.
			Translate();

			// Handlers are attached only after InitializeComponent and Translate. Chained
			// constructors run this body first, so the handlers exist before they assign
			// RelationDef.
			evtIsAdvancedChanged += OnAdvancedChanged;
			evtDefinitionChanged += OnDefinitionChanged;
		}
		/// <summary>
		/// Instantiates a new search window, using a Link Filter from the Filter File in order to initialize the filter components, and to lock the User to a certain filter.
		/// </summary>
		/// <param name="linkFilterName">The name of the Linkfilter in the Filter File</param>
		public RelationSearchWindow(string linkFilterName)
			: this()
		{
			expert = false;

			try
			{
				// A UserInterfaceException from loading the filter is rethrown unchanged to the
				// caller.
				_relationFilter = new UIFormFilter(linkFilterName, ClientSettings.FiltersFileName);
			}
			catch (UserInterfaceException)
			{
				throw;
			}

			tcRelations.DisplayElements = BOTableDisplayElements.All;
			// The definition is assigned before the relation-filter check, so OnDefinitionChanged
			// runs even when the filter is then rejected.
			RelationDef = _relationFilter.TargetBODef as BORelationDef;

			if (!_relationFilter.IsRelationFilter)
			{
				// After this message the entity filters stay unloaded and _mustClose tells
				// FormLoad to close the window.
				GETMessageBox.Show(_T("m_FilterParsingErrorTitle"), string.Format(_T("m_FilterParsingErrorMessage"), linkFilterName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
				_mustClose = true;
				return;
			}

			try
			{
				// The parent and child filter names are read from the relation filter itself, so
				// all three filters come from the same file.
				_parentEntityFilter = new UIFormFilter(_relationFilter.ParentEntityFilterName, ClientSettings.FiltersFileName);
				_childEntityFilter = new UIFormFilter(_relationFilter.ChildEntityFilterName, ClientSettings.FiltersFileName);
			}
			catch (UserInterfaceException)
			{
				throw;
			}
		}
		/// <summary>
		/// Instantiates a new view manager for relation by BORelationDef
		/// </summary>
		/// <param name="relation">Relation definition object</param>
		/// <param name="expert">Is expert mode activated</param>
		public RelationSearchWindow(BORelationDef relation, bool expert)
			: this()
		{
			// In non-expert mode the source and destination type names are also used as the names
			// of their filters in the filters file.
			string srcType = relation.SrcType.Name;
			string destType = relation.DestType.Name;

			if (!expert)
			{
				// Defaut Filters
				// these Three Filter must Initialize all before any call to RelationDef so that this last one won't lock one of those filters while not loaded
				_parentEntityFilter = new UIFormFilter(srcType, ClientSettings.FiltersFileName);
				// Each filter starts on its first group (index 0).
				_parentEntityFilter.SelectGroup(_parentEntityFilter[0]);
				_childEntityFilter = new UIFormFilter(destType, ClientSettings.FiltersFileName);
				_childEntityFilter.SelectGroup(_childEntityFilter[0]);
				_relationFilter = new UIFormFilter(relation.Name, ClientSettings.FiltersFileName);
				_relationFilter.SelectGroup(_relationFilter[0]);
			}
			this.expert = expert;

			// All display elements are shown in the results tree.
			tcRelations.DisplayElements = BOTableDisplayElements.All;
			RelationDef = relation;
		}
		#region View events handlers

		private void SearchButtonClicked(object sender, EventArgs e)
		{
			// Running a new search replaces the current results, so the user is asked to confirm
			// first when any results are shown.
			if (tcRelations.Relations != null && tcRelations.Relations.Count > 0)
				if (GETMessageBox.Show(_T("m_ClearFormTitle"), _T("m_ClearFormMessage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

			tcRelations.Clear();

			BORelationFilter realFilter;
			BOFilter linkFilter = _relationPanel.Filter;
			BOFilter parentFilter = _parentEntityPanel.Filter;
			BOFilter childFilter = _childentityPanel.Filter;

			// At least one of the three filters must contain conditions; with all three empty
			// nothing is sent.
			if (parentFilter.IsEmpty && childFilter.IsEmpty && linkFilter.IsEmpty)
			{
				GETMessageBox.Show(_T("m_EmptyFilter"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
				return;
			}
			// If one or two filters are empty the search is still allowed, but only after the user
			// confirms the warning.
			if (parentFilter.IsEmpty || childFilter.IsEmpty || linkFilter.IsEmpty)
			{
				if (GETMessageBox.Show(_T("m_RelationFilterWarning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, null, false) == DialogResult.No)
					return;
			}

			try
			{
				realFilter = new BORelationFilter(
							linkFilter, parentFilter, childFilter
						);
			}
			catch (ArgumentNullException ex)
			{
				// A null argument in the combined filter is logged with the parameter name, and
				// the user is told the filter is incomplete.
				TraceLog.Append(Severity.ERROR, "Failed to initialize filter\t{0}\t{1}", ex.Message, ex.ParamName);
				GETMessageBox.Show(_T("m_FilterNotCompletedMessage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
				return;
			}

			// for block window
			Cursor = Cursors.WaitCursor;
			// Only the upper pane (filters, buttons, link) is disabled; bw_RunWorkerCompleted
			// enables it again.
			splitContainer.Panel1.Enabled = false;

			// A new worker is created for each search, with no progress reports and no
			// cancellation.
			BackgroundWorker bw = new BackgroundWorker();
			bw.WorkerReportsProgress = false;
			bw.WorkerSupportsCancellation = false;

			bw.DoWork += new DoWorkEventHandler(bw_DoWork);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

			// The combined filter is the worker argument; bw_DoWork reads it back from
			// DoWorkEventArgs.Argument.
			bw.RunWorkerAsync(realFilter);
		}

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The pane is re-enabled and the cursor restored before any error branch returns, so
			// the window never stays locked after a failure.
			splitContainer.Panel1.Enabled = true;
			Cursor = Cursors.Arrow;

			// if we have a low level error
			if (e.Error != null)
			{
				// An exception thrown inside bw_DoWork ends up here, and no results are applied.
				ManageExceptionDialog(e.Error);
				return;
			}

			// if the user canceled the process
			if (e.Cancelled)
			{
				ErrorDialog.ShowException(this, e.Error, Severity.ERROR);
				return;
			}

			BWResult<BORelationList> result = e.Result as BWResult<BORelationList>;
			BORelationList list = result.Result;
			int count = 0;

			if (list != null)
				count = list.Count;

			// A messaging error is reported together with the number of rows that did come back.
			// The list is still shown afterwards if it is not null, so partial results stay
			// visible.
			if (result.Error.Status != ResponseStatus.OK)
			{
				ManageMessagingError(result.Error, count);
			}

			if (list != null)
			{
				tcRelations.Relations = list;
			}
		}

		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread and touches no controls. Columns are requested for the
			// relation, its source type and its destination type, each taken from the user's
			// default columns for that type name.
			BORelationFilter filter = e.Argument as BORelationFilter;
			BORelationDef def = filter.BOType;
			MessagingError error;

			BORelationList result = Messaging.GetRelationsMatching(
										filter,
										UserSettings.DefaultColumnsFor(def.Name).Values,
										UserSettings.DefaultColumnsFor(def.SrcType.Name).Values,
										UserSettings.DefaultColumnsFor(def.DestType.Name).Values,
										out error
									);

			// The list and the messaging error travel together to bw_RunWorkerCompleted through
			// e.Result.
			e.Result = new BWResult<BORelationList>(result, error);
		}

		private void FormLoad(object sender, EventArgs e)
		{
			if (_mustClose)
				Close();

			Translate();

			// Expert mode builds generic controls from RelationDef alone; otherwise panels are
			// built from the three loaded UIFormFilters.
			if (expert)
				CreateGenericFilters();
			else
				UpdateFilterComponents();

			// Selecting the root node, whose Tag is empty, leads SelectPanelToShow to its last
			// branch, which shows the resume list and hides all three panels.
			treePanelSelector.SelectedNode = treePanelSelector.Nodes[0];
		}
		private void AdvancedLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			IsAdvanced = !IsAdvanced;
		}
		private void RelationDoubleClickedInResults(object sender, RelationSelectedEventArgs e)
		{
			if (!ClientSettings.EnableDblClickDefaultAction)
				return;

			// A single relation is wrapped in a BOList because the task arguments take a list. The
			// first entry of task is the task name and an optional second entry is passed as the
			// tab parameter.
			BOList items = new BOList();
			items.Add(e.Relation);
			string[] task = UIMenuParser.GetDoubleClickTask(items.First.Type);
			if (task == null)
			{
				GETMessageBox.Show("Function is not supported!", null, false);
				return;
			}

			string taskName = task[0];
			string tabName = task.Length > 1 ? task[1] : null;

			TaskSelectedEventArgs args = new TaskSelectedEventArgs(taskName, items);
			args.TaskParameters = tabName;

			RaiseCustomTaskSelected(args);
		}
		private void ResumeVisibilityChanged(object sender, EventArgs e)
		{
			// The list is rebuilt from the panels' current filters each time it becomes visible,
			// so it always matches the latest edits.
			if (lvResume.Visible)
			{
				lvResume.SuspendLayout();

				lvResume.Items.Clear();

				// Relation
				MergeFilterInResume(_relationPanel.Filter, "gpRelation");
				// Child entity
				MergeFilterInResume(_childentityPanel.Filter, "gpChild");
				// Parent Entity
				MergeFilterInResume(_parentEntityPanel.Filter, "gpParent");

				lvResume.ResumeLayout();
			}
		}
		private void ClearButtonClicked(object sender, EventArgs e)
		{
			_relationPanel.Reset();
			_parentEntityPanel.Reset();
			_childentityPanel.Reset();
		}
		#endregion
		#region Evt

		private void OnAdvancedChanged(object sender, EventArgs e)
		{
			// The link shows the mode it switches to, not the current one.
			linkAdvanced.Text = (IsAdvanced) ? _T("m_Simple") : _T("m_Advanced");
			_childentityPanel.IsAdvanced = IsAdvanced;
			_parentEntityPanel.IsAdvanced = IsAdvanced;
			_relationPanel.IsAdvanced = IsAdvanced;
		}
		private void OnDefinitionChanged(object sender, EventArgs e)
		{
			tcRelations.RelationDef = RelationDef;
			// The title key is built from the relation name, for example a relation named X gives
			// m_relation_X_p.
			labelSearchFor.Text = string.Format(_T("m_SearchFor"), _T(string.Format("m_relation_{0}_p", RelationDef.Name)));
			Text = labelSearchFor.Text;

			// Child nodes are looked up by the names given in the designer; each chained
			// assignment sets the tree node text and the matching resume group header to the same
			// translated role or relation label.
			TreeNode treeNode = treePanelSelector.Nodes[0].Nodes["nodeParentEntity"];
			treeNode.Text = lvResume.Groups["gpParent"].Header = _T(string.Format("m_role_{0}_p", RelationDef.SrcRole));
			treeNode = treePanelSelector.Nodes[0].Nodes["nodeChildEntity"];
			treeNode.Text = lvResume.Groups["gpChild"].Header = _T(string.Format("m_role_{0}_p", RelationDef.DestRole));
			treeNode = treePanelSelector.Nodes[0].Nodes["nodeRelation"];
			treeNode.Text = lvResume.Groups["gpRelation"].Header = _T(string.Format("m_relation_{0}_p", RelationDef.Name));
		}
		#endregion
		#region Panel Management

		private void CreateGenericFilters()
		{
			// All three controls are docked to fill the same container; SelectPanelToShow then
			// keeps at most one visible.
			SuspendLayout();
			_parentEntityPanel = CreateFilterControl(RelationDef.SrcType);
			_childentityPanel = CreateFilterControl(RelationDef.DestType);
			_relationPanel = CreateFilterControl(RelationDef);

			panelContainer.Controls.Add(_parentEntityPanel as Control);
			panelContainer.Controls.Add(_childentityPanel as Control);
			panelContainer.Controls.Add(_relationPanel as Control);
			ResumeLayout();
		}
		private GenericFilterControl CreateFilterControl(BODef definition)
		{
			return new GenericFilterControl(definition)
			{
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				AutoScaleMode = AutoScaleMode.Dpi,
				Dock = DockStyle.Fill,
				AutoScroll = true,
			};
		}
		/// <summary>
		/// Panels start hidden so that only the one chosen in the tree selector is shown.
		/// </summary>
		private void SetPanelAttributes(ScrollableControl ctrl)
		{
			ctrl.Visible = false;
			ctrl.Location = new Point(0, 0);
			ctrl.Dock = DockStyle.Fill;
			ctrl.BackColor = Color.White;
			ctrl.AutoScroll = true;
		}
		private void UpdateFilterComponents()
		{
			SuspendLayout();

			// The current advanced flag is fixed at creation; later toggles reach the panel
			// through OnAdvancedChanged.
			DynamicFormPanel parentEntityPanel = new DynamicFormPanel(_parentEntityFilter, _advanced);
			UIDictionary.Instance.ApplyOnControl(parentEntityPanel);
			SetPanelAttributes(parentEntityPanel);
			_parentEntityPanel = parentEntityPanel;

			DynamicFormPanel childEntityPanel = new DynamicFormPanel(_childEntityFilter, _advanced);
			UIDictionary.Instance.ApplyOnControl(childEntityPanel);
			SetPanelAttributes(childEntityPanel);
			_childentityPanel = childEntityPanel;

			DynamicFormPanel linkPanel = new DynamicFormPanel(_relationFilter, _advanced);
			UIDictionary.Instance.ApplyOnControl(linkPanel);
			SetPanelAttributes(linkPanel);
			_relationPanel = linkPanel;

			lvResume.Visible = false;

			panelContainer.Controls.Add(_parentEntityPanel as Control);
			panelContainer.Controls.Add(_childentityPanel as Control);
			panelContainer.Controls.Add(_relationPanel as Control);

			ResumeLayout();
		}
		private void SelectPanelToShow(object sender, TreeViewEventArgs e)
		{
			SuspendLayout();

			// Tags P, C and R come from the designer's tree nodes. Any other tag, including the
			// root's empty one, shows the resume list instead of a panel.
			if ((string)e.Node.Tag == "P")
			{
				(_parentEntityPanel as Control).Visible = true;
				(_childentityPanel as Control).Visible = false;
				(_relationPanel as Control).Visible = false;
				lvResume.Visible = false;
			}
			else if ((string)e.Node.Tag == "C")
			{
				(_parentEntityPanel as Control).Visible = false;
				(_childentityPanel as Control).Visible = true;
				(_relationPanel as Control).Visible = false;
				lvResume.Visible = false;
			}
			else if ((string)e.Node.Tag == "R")
			{
				(_parentEntityPanel as Control).Visible = false;
				(_childentityPanel as Control).Visible = false;
				(_relationPanel as Control).Visible = true;
				lvResume.Visible = false;
			}
			else
			{
				(_parentEntityPanel as Control).Visible = false;
				(_childentityPanel as Control).Visible = false;
				(_relationPanel as Control).Visible = false;
				lvResume.Visible = true;
			}
			ResumeLayout();
		}
		/// <summary>
		/// Flattens a filter into its atomic conditions, breadth-first, and adds one row per
		/// condition to the given group. A null filter or a null root condition adds nothing.
		/// </summary>
		private void MergeFilterInResume(BOFilter group, string groupKey)
		{
			if (group == null)
				return;

			if (group.RootCondition == null)
				return;

			List<BOAtomicFilterNode> operands = new List<BOAtomicFilterNode>();
			if (group.IsAtomic)
				operands.Add(group.RootCondition as BOAtomicFilterNode);
			else
			{
				Queue<BOFilterNode> queue = new Queue<BOFilterNode>();
				// A non-atomic root is read as a boolean node. For example AND(a, OR(b, c), d)
				// dequeues a, then OR, which enqueues b and c, then d, giving the order a, d, b,
				// c.
				foreach (BOFilterNode item in (group.RootCondition as BOBooleanFilterNode).Nodes)
					queue.Enqueue(item);
				while (queue.Count > 0)
				{
					BOFilterNode operand = queue.Dequeue();
					if (operand is BOAtomicFilterNode)
						operands.Add(operand as BOAtomicFilterNode);
					else
						foreach (BOFilterNode nd in (operand as BOBooleanFilterNode).Nodes)
							queue.Enqueue(nd);
				}
			}

			foreach (BOAtomicFilterNode nd in operands)
			{
				ListViewItem item = new ListViewItem(lvResume.Groups[groupKey]);
				item.Text = _T(string.Format("m_property_{0}", nd.Property.Name));
				item.SubItems.Add(_T(string.Format("m_operator_{0}", nd.Operator)));
				string[] values = new string[nd.Values.Length];
				for (int valIdx = 0; valIdx < nd.Values.Length; valIdx++)
				{
					// A null value shows as <null>, an enum value as the key m_{type}_{value}, a
					// string in double quotes, and anything else through ToString. For example the
					// values "x" and null give "x", <null>.
					if (nd.Values[valIdx] == null)
						values[valIdx] = "<null>";
					else if (nd.Property.TypeDef.IsEnum)
						values[valIdx] = _T(string.Format("m_{0}_{1}", nd.Property.TypeDef.Name, nd.Values[valIdx]));
					else if (nd.Values[valIdx] is string)
						values[valIdx] = string.Format("\"{0}\"", nd.Values[valIdx]);
					else
						values[valIdx] = nd.Values[valIdx].ToString();
				}
				item.SubItems.Add(string.Join(", ", values));

				lvResume.Items.Add(item);
			}

			operands.Clear();
		}
		#endregion

		void tcRelations_evtEntitySelected(object sender, EntitySelectedEventArgs e)
		{
			// Entity selections in the results tree are forwarded to the window's listeners.
			RaiseEntitiesSelectedEvent(e.Entity);
		}

		#region IExportableContainer Membres

		/// <summary>
		/// Returnes relation list
		/// </summary>
		/// <returns></returns>
		public BOList GetExportableItems()
		{
			// Returns null when no search has produced results yet.
			if (tcRelations.Relations == null)
				return null;
			return (BOList)tcRelations.Relations;
		}

		#endregion

		#region IHtmlPrintable Membres

		public XmlElement GetHtmlRepresentation(HtmlPrintDocument document)
		{
			List<XmlElement> divs = new List<XmlElement>(4);
			HtmlConverter b = new HtmlConverter(document);

			HtmlParagraphFormat f = new HtmlParagraphFormat();
			{
				f.TitleClass = "title";
				f.SubtitleClass = "subtitle";
				f.UseBorder = false;
			}

			// The same three panel filters as in a search are combined here, so the printout
			// describes the filter as currently edited, not necessarily the one that produced the
			// shown results.
			BORelationFilter realFilter;
			BOFilter linkFilter = _relationPanel.Filter;
			BOFilter parentFilter = _parentEntityPanel.Filter;
			BOFilter childFilter = _childentityPanel.Filter;

			try
			{
				realFilter = new BORelationFilter(
							linkFilter, parentFilter, childFilter
						);
			}
			catch (ArgumentNullException)
			{
				// If the filter cannot be built, nothing is printed for this window.
				return null;
			}
			catch (ArgumentException)
			{
				return null;
			}

			// The page holds the filter description followed by the results tree's own HTML.
			divs.Add(
				b.GetBORelationFilterDiv(realFilter, f)
			);

			divs.Add(tcRelations.GetHtmlRepresentation(document));

			return document.AggregateDivs(null, divs);
		}

		public System.Windows.Forms.HtmlDocument GetHtmlDocument()
		{
			// Only the XmlElement form above is provided; this method always returns null.
			return null;
		}

		#endregion
	}
}
