/*
 * Shows a docked window with three tabs over one list of entities: the entities themselves, their
 * related neighbours, and per-property statistics. The sources table is filled when the window
 * loads. The environment and statistics tabs are filled only when selected while empty: a
 * BackgroundWorker fetches the data off the UI thread behind a wait window, and its completion
 * handler fills the control. Assigning Entities raises evtEntitiesChanged, which empties every
 * view and rebuilds the summary so each tab reloads on its next selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.CustomControls;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Window containing statistical analysis for a collection of entities
	/// </summary>
	public sealed partial class SummaryWindow : GETWindow
	{
		#region FIELDS

		/// <summary>
		/// Statistics over the current list; rebuilt whenever the list changes and again each time
		/// the statistics tab starts a load.
		/// </summary>
		private Summary summary;
		private BOEntityList entities;
        /// <summary>
        /// Wait window of the running background load, shared by both workers; each completion
        /// handler closes and disposes it and sets it to null.
        /// </summary>
        private WaitWindow wait;

        #endregion

        #region EVENTS

        [Description("Raised when the enttity list used by the window changed")]
        public event EventHandler evtEntitiesChanged;
        #endregion

        #region CONSTRUCTORS

        public SummaryWindow()
		{
			InitializeComponent();

			this.Icon = GETWindow.FromBitmap(GeneralResources.popup_show);
            FormScaleHelper.ApplyScale(this, new SizeF(96,96), AutoScaleMode.Dpi);

			/*Initialize BOTableControl's properties*/
			boSourceTable.IntegerFormatString = ClientSettings.DefaultIntegerFormatString;
			boSourceTable.FloatFormatString = ClientSettings.DefaultFloatingPointFormatString;
			boSourceTable.WeightFormatString = ClientSettings.DefaultWeightFormatString;	
			boSourceTable.DateFormatString = ClientSettings.DefaultDateFormatString;

			boTableEnv.IntegerFormatString = ClientSettings.DefaultIntegerFormatString;
			boTableEnv.FloatFormatString = ClientSettings.DefaultFloatingPointFormatString;
			boTableEnv.WeightFormatString = ClientSettings.DefaultWeightFormatString;	
			boTableEnv.DateFormatString = ClientSettings.DefaultDateFormatString;
			
			Translate();
            // Subscribing here ties the Entities setter to OnEntitiesChanged, so every assignment
            // resets all three tabs.
            evtEntitiesChanged += OnEntitiesChanged;
        }

        public SummaryWindow(BOEntityList entities)
			: this()
		{
			// The list is kept as given and no change event is raised; the sources table is filled
			// later by SummaryWindow_Load.
			this.entities = entities;
			summary = new Summary(this.entities);
		}
		#endregion

		#region PROPERTIES

		[Browsable(false)]
		public BOEntityList Entities
		{
			get { return entities; }
			set
			{ 
				// The elements are wrapped in a new list object rather than keeping the caller's
				// list; a null value throws at value.Elements before the event is raised.
				entities = new BOEntityList(value.Elements);
                if (evtEntitiesChanged != null)
                {
                    evtEntitiesChanged(this, new EventArgs());
                }
			}
		}

		#endregion PROPERTIES

		#region METHODS


        /// <summary>
        /// Called when the entities changed
        /// </summary>
        private void OnEntitiesChanged(System.Object sender, System.EventArgs e)
        {
            // Going back to the sources tab after a change; the other tabs are emptied so they
            // load the new list when selected again.
            boSourceTable.Clear();
            boTableEnv.Clear();
            lvSummary.Items.Clear();
            // Rebuilt before reloading because the statistics code reads this field.
            summary = new Summary(entities);
            // Refills the sources table at once; the environment and statistics views stay empty
            // until their tabs are selected, when the empty-content checks in tabControl_Selected
            // start a new fetch.
            SummaryWindow_Load(this, EventArgs.Empty);
            tabControl.SelectTab(tabSources);
        }
		/// <summary>
		/// Executed when the window is loaded
		/// </summary>
		
		private void SummaryWindow_Load(object sender, System.EventArgs e)
		{
			if(entities == null)
				return;

			// An empty list also returns, because entities.First is needed below for the column
			// layout.
			if(entities.Count == 0)
				return;

			boSourceTable.Clear();
			#region Add type definition to table

			// Columns follow the type of the first entity, so the list is expected to hold a
			// single entity type.
			boSourceTable.DisplayType = entities.First.Type;

			#endregion
			
			boSourceTable.Add(entities.Elements, true);
		}
	
        /// <summary>
		/// Called once the user has selected a tab
		/// </summary>
		private void tabControl_Selected(object sender, TabControlEventArgs e)
		{
			if (e.TabPage == tabStatistics) 
			{
				#region Fetch properties and present results

				// An empty list means nothing has been computed yet for the current entities, so a
				// failed or reset load is retried on the next selection while a filled one is
				// reused.
				if (lvSummary.Items.Count == 0)
				{
					//Compute summary
					summary = new Summary(entities, true, false);

					BackgroundWorker bw = new BackgroundWorker();
					bw.WorkerReportsProgress = false;
					bw.WorkerSupportsCancellation = false;
					bw.DoWork += new DoWorkEventHandler(bw_DoWork);
					bw.RunWorkerCompleted +=
						new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

					wait = new WaitWindow(_T("m_LoadingProperties"));
					wait.Show(this);


					// RunWorkerAsync takes a single argument, hence the BWParameters bundle of
					// list and summary.
					bw.RunWorkerAsync(new BWParameters(entities, summary));
				}
				#endregion
			}
			if (e.TabPage == tabSources)
			{
				// Refills only when the table is empty and there is something to show, for example
				// after OnEntitiesChanged cleared it.
				if(boSourceTable.ContentCount == 0 && entities != null && entities.Count > 0)
				{
					#region Add type definition to table

					boSourceTable.DisplayType = entities.First.Type;

					#endregion
			
					boSourceTable.Add(entities.Elements, true);
				}
			}
			if (e.TabPage == tabEnvironment) 
			{
				#region Fetch properties and present results
				if(entities != null)
				{
					// An empty table means no neighbourhood has been loaded yet; a filled one is
					// kept until the entities change.
					if(boTableEnv.ContentCount == 0)
					{
						BackgroundWorker bw = new BackgroundWorker();
						bw.WorkerReportsProgress = false;
						bw.WorkerSupportsCancellation = false;
						bw.DoWork += new DoWorkEventHandler(envbw_DoWork);
						bw.RunWorkerCompleted += 
							new RunWorkerCompletedEventHandler(envbw_RunWorkerCompleted);

						wait = new WaitWindow(_T("m_FetchingNeighborhood"));
						wait.Show(this);
						bw.RunWorkerAsync(entities);
					}
				}
				#endregion
			}
		}
		private void RefreshView()
		{
			// Reset 
			this.Cursor = Cursors.WaitCursor;
			// Cleared first so repeated calls do not duplicate rows.
			lvSummary.Items.Clear();

			/* Fill in the list*/
			ListViewItem item;
			foreach (PropertySummary ps in summary)
			{
                item = new ListViewItem();
				// Row text and tooltip are translation keys built from the property name, e.g. a
				// property named Weight looks up m_property_Weight and m_propdesc_Weight.
				item.Text = _T(String.Format("m_property_{0}", ps.PropertyName));
				item.ToolTipText = _T("m_propdesc_" + ps.PropertyName);
				item.ImageKey = "document";
				item.SubItems.Add(String.Format("{0}", ps.CountNonNull));
				// The # integer digit prints no leading zero: 12.345 shows as 12.3 % and 0.5 shows
				// as .5 %.
				item.SubItems.Add(String.Format("{0:#.0} %", ps.PercentageOfNull));
				// Three decimals with the same optional integer digit, e.g. 1234.5 shows as
				// 1234.500.
				item.SubItems.Add(String.Format("{0:#.000}", ps.Average));
				item.SubItems.Add(String.Format("{0:#.000}", ps.Min));
				item.SubItems.Add(String.Format("{0:#.000}", ps.Max));
				item.SubItems.Add(String.Format("{0:#.000}", ps.Median));
				item.SubItems.Add(String.Format("{0:#.000}", ps.Sum));
				lvSummary.Items.Add(item);
			}

			this.Cursor = Cursors.Arrow;
		}
		#endregion

		#region BACKGROUND WORKER

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread, so the wait window is closed here before the result or error
			// is handled.
			if (wait != null) { wait.Close(); wait.Dispose(); }
			wait = null;

			// On failure the list stays empty, so selecting the statistics tab again starts a new
			// load.
			if (e.Error != null)
			{
				ErrorDialog.ShowException(this, e.Error, AdminLayer.Severity.ARROW);
				return;
			}

			// Compute runs only after bw_DoWork has loaded the summarised properties into the
			// entities.
			summary.Compute();
			RefreshView();
		}

		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			BWParameters p = e.Argument as BWParameters;

			#region Download entity properties
			List<BOPropertyDef> props = new List<BOPropertyDef>();
			// Property definitions are read from the summary field and copied into a list for
			// LoadBOs.
			foreach (BOPropertyDef defp in summary.Properties)
			{
				props.Add(defp);
			}

            // Blocking call on the worker thread; any exception it throws reaches
            // bw_RunWorkerCompleted as e.Error.
            Messaging.LoadBOs(p.Entities, props);

            #endregion
		}
		#endregion

		#region BACKGROUND WORKER FOR NEIGHBORHOOD

		private void envbw_DoWork(object sender, DoWorkEventArgs e)
		{
			// Which neighbourhood is queried depends on the first entity's type; a type matching
			// none of the three branches yields an empty result.
			BOEntityList src = e.Argument as BOEntityList;
			BOEntityList neigh = new BOEntityList();

            #region FETCH
            if (src.First.Type.Equals(BODictionary.GetEntityDef(Properties.Resources._entity_COMPANY)))
			{
				//If we have (a) company
				// Get membership groups
				BORelationDef rd = BODictionary.GetRelationDef(Properties.Resources._relation_MEMBERSHIP);
				// For companies: groups reached as membership destinations, then entities on the
				// source side of P2P relations pointing at the companies.
				BORole role = BORole.SOURCE;
				BOEntityDef type = rd.DestType;
				BORelationList rl = null;
				MessagingError err;

				rl = Messaging.GetNeighbours(rd, src, role, UserSettings.DefaultColumnsFor(rd.Name).Values, UserSettings.DefaultColumnsFor(type.Name).Values, false, out err);
				if (err.Status == ResponseStatus.OK)
				{
					neigh.AddRange(rl.GetEntities(BORole.DESTINATION, true));
				}
				else
				{
					int c = 0; if (rl != null) { c = rl.Count; }
					// Only an OK status adds entities, so a truncated answer adds nothing; any
					// other status is reported with the count of relations received.
					if (err.Status != ResponseStatus.OK_BUT_TRUNCATED) { ManageMessagingError(err, c); }
				}

				// Get P2P 
				rd = BODictionary.GetRelationDef(Properties.Resources._relation_P2P);
				role = BORole.DESTINATION;
				type = rd.SrcType;

				rl = Messaging.GetNeighbours(rd, src, role, UserSettings.DefaultColumnsFor(rd.Name).Values, UserSettings.DefaultColumnsFor(type.Name).Values, false, out err);
				if (err.Status == ResponseStatus.OK)
				{
					neigh.AddRange(rl.GetEntities(BORole.SOURCE, true));
				}
				else
				{
					int c = 0; if (rl != null) { c = rl.Count; }
					if (err.Status != ResponseStatus.OK_BUT_TRUNCATED) { ManageMessagingError(err, c); }
				}
            }
			else if (src.First.Type.Equals(BODictionary.GetEntityDef(Properties.Resources._entity_GROUP)))
			{
				//If we have (a) group
				// Get member companies
				BORelationDef rd = BODictionary.GetRelationDef(Properties.Resources._relation_MEMBERSHIP);
				BORole role = BORole.DESTINATION;
				BOEntityDef type = rd.SrcType;
				BORelationList rl = null;
				// Holds the member companies from the first query; the second query starts from
				// them to find P2P sources pointing at those companies.
				BOEntityList comp = null;
				MessagingError err;

				rl = Messaging.GetNeighbours(rd, src, role, UserSettings.DefaultColumnsFor(rd.Name).Values, UserSettings.DefaultColumnsFor(type.Name).Values, false, out err);
				if (err.Status == ResponseStatus.OK)
				{
					comp = rl.GetEntities(BORole.SOURCE, true);
					neigh.AddRange(comp);
				}
				else
				{
					int c = 0; if (rl != null) { c = rl.Count; }
					if (err.Status != ResponseStatus.OK_BUT_TRUNCATED) { ManageMessagingError(err, c); }
				}

				// Get P2P 
				rd = BODictionary.GetRelationDef(Properties.Resources._relation_P2P);
				role = BORole.DESTINATION;
				type = rd.SrcType;

				rl = Messaging.GetNeighbours(rd, comp, role, UserSettings.DefaultColumnsFor(rd.Name).Values, UserSettings.DefaultColumnsFor(type.Name).Values, false, out err);
				if (err.Status == ResponseStatus.OK)
				{
					neigh.AddRange(rl.GetEntities(BORole.SOURCE, true));
				}
				else
				{
					int c = 0; if (rl != null) { c = rl.Count; }
					if (err.Status != ResponseStatus.OK_BUT_TRUNCATED) { ManageMessagingError(err, c); }
				}
            }
			else if (src.First.Type.Equals(BODictionary.GetEntityDef(Properties.Resources._entity_PERSON)))
			{
				//If we have (a) person
				// Get P2P companies
				BORelationDef rd = BODictionary.GetRelationDef(Properties.Resources._relation_P2P);
				// For persons: companies reached as P2P destinations, then the groups those
				// companies belong to through membership.
				BORole role = BORole.SOURCE;
				BOEntityDef type = rd.DestType;
				BORelationList rl = null;
				MessagingError err;

				rl = Messaging.GetNeighbours(rd, src, role, UserSettings.DefaultColumnsFor(rd.Name).Values, UserSettings.DefaultColumnsFor(type.Name).Values, false, out err);
				// Taken before the status check because the membership query below starts from
				// these companies.
				BOEntityList comp = rl.GetEntities(BORole.DESTINATION, true);
				if (err.Status == ResponseStatus.OK)
				{
					neigh.AddRange(comp);
				}
				else
				{
					int c = 0; if (rl != null) { c = rl.Count; }
					if (err.Status != ResponseStatus.OK_BUT_TRUNCATED) { ManageMessagingError(err, c); }
				}

				// Get Membership groups
				rd = BODictionary.GetRelationDef(Properties.Resources._relation_MEMBERSHIP);
				role = BORole.SOURCE;
				type = rd.DestType;

				rl = Messaging.GetNeighbours(rd, comp, role, UserSettings.DefaultColumnsFor(rd.Name).Values, UserSettings.DefaultColumnsFor(type.Name).Values, false, out err);
				if (err.Status == ResponseStatus.OK)
				{
					neigh.AddRange(rl.GetEntities(BORole.DESTINATION, true));
				}
				else
				{
					int c = 0; if (rl != null) { c = rl.Count; }
					if (err.Status != ResponseStatus.OK_BUT_TRUNCATED) { ManageMessagingError(err, c); }
				}
            }
            #endregion FETCH

            // Handed to envbw_RunWorkerCompleted as e.Result.
            e.Result = neigh;
		}

		private void envbw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (wait != null)
			{ wait.Close(); wait.Dispose(); wait = null; }

			if (e.Error != null)
			{
				ErrorDialog.ShowException(this, e.Error, AdminLayer.Severity.ARROW);
				return;
			}

			BOEntityList neigh = e.Result as BOEntityList;

			// Appended to the table, which was empty when this fetch started since the tab only
			// fetches when ContentCount is 0.
			boTableEnv.Add(neigh.Elements, true);
		}
		#endregion

		#region BACKGROUND WORKER PARAMETERS

		/// <summary>
		/// Read-only pair of the list and summary passed to bw_DoWork as its single worker
		/// argument.
		/// </summary>
		private class BWParameters
		{
			private BOEntityList entities;
			private Summary summary;
			public BWParameters(BOEntityList entities, Summary summary)
			{
				this.entities = entities;
				this.summary = summary;
			}

			public BOEntityList Entities { get { return entities; } }
			public Summary Summary { get { return summary; } }
		}

		#endregion
	}
}
