/*
 * Runs the window's contextual actions on a selection of business objects. Graph exploration
 * builds a converter and a layered layout, then hands them to an ExplorationExecutor whose events
 * drive the progress display, error dialogs and legend cleanup. Business card and reporting
 * actions ask the user to pick from several items, then open one docked window per selected
 * entity. Relation exploration fetches neighbours of entry entities through Messaging, either once
 * per entity or once for the whole list. It adjusts orientation and columns, applies an optional
 * post filter, and shows the result in RelationTableWindow instances named through BuildName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

using WeifenLuo.WinFormsUI.Docking;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Model;

using Com.BelroNex.Helpers;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Executors;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.Reporting;
using Telerik.WinControls.Data;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.Utilities;



namespace Com.Sydevan.GET.ClientApp
{
    public sealed partial class FrameworkWindow
    {

        #region Contextual Action handling

        // Routing, uses the first enum of contextual task
		void ContextTaskExplorationGraph(string wndName, BOList items, string parms, DockPanel targetPanel)
		{
            // Passes false as the v2 flag, which the executor receives unchanged; everything else
            // is identical to ContextTaskExplorationGraph2.
            ContextTaskExplorationGraphInternal(wndName, items, parms, targetPanel, false);
		}

        // Routing, uses the second enum of contextual task
		void ContextTaskExplorationGraph2(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // Same path as ContextTaskExplorationGraph but with the v2 flag set to true for the
            // ExplorationExecutor.
            ContextTaskExplorationGraphInternal(wndName, items, parms, targetPanel, true);
        }


        // Internal
        void ContextTaskExplorationGraphInternal(string wndName, BOList items, string parms, DockPanel targetPanel, bool v2)
        { 
            // The converter gathers the node and edge converters, the layered-digraph layout and
            // the aggregation options into one object, which is then given to the executor that
            // produces the graph.
            GraphConverter c = new GraphConverter(null);
            c.NodeConverter = new GETNodeConverter();
            c.EdgeConverter = new GETEdgeConverter();
            // Layout settings: indices start depth-first outward, layers follow the longest path
            // from sources, and packing and crossing reduction are set to their fuller options.
            GoLayoutLayeredDigraphBase l = new GoLayoutLayeredDigraphBase();
            l.InitializeOption = Northwoods.Go.Layout.GoLayoutLayeredDigraphInitIndices.DepthFirstOut;
            l.LayeringOption = Northwoods.Go.Layout.GoLayoutLayeredDigraphLayering.LongestPathSource;
            l.PackOption = Northwoods.Go.Layout.GoLayoutLayeredDigraphPack.All;
            l.AggressiveOption = Northwoods.Go.Layout.GoLayoutLayeredDigraphAggressive.More; 
            c.Layout = l; 
            // Links are rerouted, and leaf nodes may be merged on both the child and the parent
            // side once the graph passes the threshold below.
            c.Options = GraphConverterOptions.RerouteLinks | GraphConverterOptions.AggregateChildLeaves | GraphConverterOptions.AggregateParentLeaves; 
            c.NoAggregationThreshold = 50; // Nothing will be aggregated up to that threshold
            
            // The executor gets this window as owner, the selected items, the converter, the raw
            // parameter string and the default KPIs. targetPanel is not passed on.
            ExplorationExecutor e = new ExplorationExecutor(this, items, null, c, parms, ClientSettings.DefaultKPIs, v2);
            // All handlers are attached before StartAsync, so events raised once the run begins
            // reach this window.
            e.GraphWindow.Shown += OnExecutorGraphWindowShown;
            e.GraphDisplayed += OnExecutorGraphDisplayed;
            e.ErrorHappened += OnExecutorErrorHappened;
            e.ProgressChanged += OnExecutorProgressChanged;
            e.SessionEnded += OnExecutorSessionEnded;
            e.StartAsync();
        }
        void OnExecutorGraphWindowShown(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Marks the end of the busy state once the graph is on screen: the progress indicator is
        /// hidden and the status text cleared.
        /// </summary>
        void OnExecutorGraphDisplayed(object sender, EventArgs e)
        {
            HideProgress();
            ClearStatusText();
        }

        /// <summary>
        /// e.Content is the graph window whose session ended. Legend tabs are only removed when
        /// both the legend window and that graph window exist.
        /// </summary>
        void OnExecutorSessionEnded(object sender, Com.BelroNex.Helpers.EventArgs<Windows.GenericGraphWindow> e)
        {
            // Removing all tabs of the legend page created by the generic graph window
            if (this.LegendWindow != null && e.Content != null)
            {
                this.LegendWindow.RemoveAllTabPages(e.Content);
            }
        }


        /// <summary>
        /// Progress reports double as a stop signal. A percentage of -1 with no user state ends the
        /// progress display.
        /// </summary>
        private void OnExecutorProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Both conditions must hold to stop. For example, (-1, null) hides progress, while
            // (-1, "Loading") and (40, "Loading") both go to ShowProgress. A non-string user state
            // is passed on as null.
            if (e.ProgressPercentage == -1 && e.UserState == null)
            {
                HideProgress();
                ClearStatusText();
            }
            else
            {
                ShowProgress(e.ProgressPercentage, e.UserState as string);
            }
        }

        /// <summary>
        /// Progress is hidden first so the error dialog is not shown over a running indicator.
        /// Nothing else happens when the executor recorded no exception.
        /// </summary>
        void OnExecutorErrorHappened(object sender, EventArgs e)
        {
            HideProgress();
            ExecutorBase ex = sender as ExecutorBase;
            // Wrapped messaging errors are unwrapped and sent to the shared GETWindow handler. Any
            // other exception type goes to the generic exception dialog.
            if (ex.LastThrownException != null)
            {
                // Messaging Error
                if (ex.LastThrownException is MessagingErrorWrappedException)
                {
                    MessagingError me = (ex.LastThrownException as MessagingErrorWrappedException).MessagingError;
                    GETWindow.ManageMessagingErrorStatic(this, me);
                }
                else
                {
                    ManageExceptionDialog(ex.LastThrownException);
                }
            }
        }

		/// <summary>
		/// Opens one business card window per selected entity. The parms string is read as
		/// key/value pairs: mode picks the window kind, and reporttype selects the report in
		/// dynamic mode.
		/// </summary>
		void ContextTaskBusinessCard(string wndName, BOList items, string parms, DockPanel targetPanel)
		{
            Parameters vp = new Parameters(parms, ';', "=");
            // This is a copy
			BOList copy = new BOList();

			// With a Count of 0 or 1 the else branch reads items[0], so callers are expected to
			// pass at least one item.
			if (items.Count > 1)
			{
				// If there is more than one element, we still are not sure that
				// the relation list will be considered as mono BO list.
                // It could be multiple BO with same role.
				MultiBOPickerPopup poppup = new MultiBOPickerPopup(items);
				// Cancelling the picker ends the action without opening any window. On OK, only
				// the picked elements are processed.
				DialogResult r = poppup.ShowDialog(this);
				if (r != DialogResult.OK)
				{
					return;
				}
				else
				{
					copy.AddRange(poppup.SelectedElements);
				}
			}
			else
			{
				// There are no risks of multiple choices
				// ==> no need to display the menu
				copy.Add(items[0] as BO);
			}
			// Entities each get their own window. Every selected object that is not an entity
			// produces its own warning box.
			foreach (BO bo in copy)
			{
                if (bo is BOEntity)
                {
                    // Drawing a business card for each BO
                    GETWindow c = null;
                    // A missing mode key keeps "default". Any value other than "dynamic" falls
                    // through to the standard business card.
                    string mode = "default";
                    if (vp["mode"] != null)
                    {
                        mode = vp["mode"];
                    }
                    switch (mode)
                    {
                        case "dynamic":
                            {
                                string reportType = vp["reporttype"];
                                // An empty or missing reporttype falls back to the entity's type
                                // name. For example, mode=dynamic on an entity of type Company
                                // opens the report named "Company".
                                if (string.IsNullOrEmpty(reportType))
                                {
                                    reportType = (bo as BOEntity).Type.Name;
                                }
                                c = new EntityBusinessCardWindow2(bo as BOEntity, reportType, true);
                                break;
                            }
                        case "default":
                        default:
                            c = new EntityBusinessCardWindow(bo as BOEntity, true);
                            break;
                    }
                    if (c != null)
                    {
                        // The window name combines wndName with this single object, so each
                        // entity's card gets its own name before it is docked as a document.
                        c.Name = BuildName(wndName, new BOList(bo));
                        c.Show(targetPanel, DockState.Document);
                    }
                }
                else
                {

                    // Relations have no business card, so they only produce this warning.
                    GETMessageBox.Show(_T("m_Warning"), _T("m_NoBusinessCardForRelations"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
			}
		}

        /// <summary>
        /// Same selection logic as ContextTaskBusinessCard, but it opens reporting windows. Only
        /// mode=report uses the older report window; every other mode, including none, takes the
        /// enhanced path.
        /// </summary>
        void ContextTaskReporting(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            Parameters vp = new Parameters(parms, ';', "=");
            // This is a copy
            BOList copy = new BOList();

            // As with business cards, a single-item or empty list skips the picker and reads
            // items[0].
            if (items.Count > 1)
            {
                // If there is more than one element, we still are not sure that
                // the relation list will be considered as mono BO list.
                // It could be multiple BO with same role.
                MultiBOPickerPopup poppup = new MultiBOPickerPopup(items);
                DialogResult r = poppup.ShowDialog(this);
                if (r != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    copy.AddRange(poppup.SelectedElements);
                }
            }
            else
            {
                // There are no risks of multiple choices
                // ==> no need to display the menu
                copy.Add(items[0] as BO);
            }
            foreach (BO bo in copy)
            {
                if (bo is BOEntity)
                {
                    // Drawing a business card for each BO
                    GETWindow c = null;
                    // With no mode key the value stays "default", which matches no case here and
                    // so lands in the report_v2 branch.
                    string mode = "default";
                    if (vp["mode"] != null)
                    {
                        mode = vp["mode"];
                    }

                    switch (mode)
                    {
                        case "report":
                            // vp["reporttype"] is passed as read and may be null when the key is
                            // absent.
                            c = new EntityBusinessCardReportWindow(bo as BOEntity, vp["reporttype"], true);
                            break;
                        case "report_v2":
                        default:
                            // noconfig is read with bool.Parse, so only "true" or "false" (in any
                            // case) is accepted. Any other value throws a FormatException.
                            bool noOverview = false;
                            if (vp.ContainsParameter("noconfig"))
                            {
                                noOverview = bool.Parse(vp["noconfig"]);
                            }
                            // 2.0.1.2
                            EntityBusinessCardEnhanceReportWindow(bo as BOEntity, vp["reporttype"], noOverview, targetPanel);
                            break;

                    }
                    // Only the "report" branch reaches this step, because it is the only one that
                    // assigns c.
                    if (c != null)
                    {
                        c.Name = BuildName(wndName, new BOList(bo));
                        c.Show(targetPanel, DockState.Document);
                    }
                }
                else
                {

                    GETMessageBox.Show(_T("m_Warning"), _T("m_NoReportingForRelations"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Lists the relations in which the selected entities sit on the destination side of the
        /// LEGALLINK relation. parms is not forwarded, so exploration runs with default mode, no
        /// tree and no post filter.
        /// </summary>
        public void ContextTaskShareholders(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // get the LEGALLINK relation def
            BORelationDef relationDef  = BODictionary.GetRelationDef(Resources._relation_LEGALLINK);
            // Explore it at controlled side
            ExploreRelation(wndName, targetPanel, relationDef, items, BORole.DestinationRole);

        }

        /// <summary>
        /// Mirror of ContextTaskShareholders: the entities are explored as the source side of
        /// LEGALLINK, with parms likewise ignored.
        /// </summary>
        public void ContextTaskSubsidiaries(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // get the LEGALLINK relation def
            BORelationDef relationDef = BODictionary.GetRelationDef(Resources._relation_LEGALLINK);
            // Explore it at controlling side
            ExploreRelation(wndName, targetPanel, relationDef, items, BORole.SourceRole);
        }

        /// <summary>
        /// Explore a given relation type from a list of origins.
        /// </summary>
        /// <param name="wndName">The unique window's name (with no ID)</param>
        /// <param name="targetPanel">The DockPanel to host window</param>
        /// <param name="relationDef">The relation type to explore</param>
        /// <param name="entryPoints">The list of entities where to start exploration</param>
        /// <param name="entryPointsSide">The side of the start entities</param>
        private void ExploreRelation(string wndName, DockPanel targetPanel, BORelationDef relationDef, BOList entryPoints, BORole entryPointsSide)
        {
            // Convenience overload with no result filter and no parameter string, which means the
            // per-entity mode is used.
            ExploreRelation(wndName, targetPanel, relationDef, entryPoints, entryPointsSide, null, null);
        }
        /// <summary>
        /// Explore a given relation type from a list of origins.
        /// </summary>
        /// <param name="wndName">The unique window's name (with no ID)</param>
        /// <param name="targetPanel">The DockPanel to host window</param>
        /// <param name="relationDef">The relation type to explore</param>
        /// <param name="entryPoints">The list of entities where to start exploration</param>
        /// <param name="entryPointsSide">The side of the start entities</param>
        /// <param name="selection">A filter applied to result</param>
        private void ExploreRelation(string wndName, DockPanel targetPanel, BORelationDef relationDef, BOList entryPoints, BORole entryPointsSide, BOFilter selection, string parms)
        {
            #region Check for arguments
            // Null arguments throw. An empty or mixed-type entry list is reported to the user and
            // the method returns without querying.
            if (relationDef == null)
            {
                throw new ArgumentNullException("relationDef");
            }
            if (entryPoints == null)
            {
                throw new ArgumentNullException("entryPoints");
            }
            if (entryPoints.Count == 0)
            {
                ManageStandardError(_T("m_err_NoEntryPointDefined"));
                return;
            }
            if (entryPoints.Type == null) // hybrid list
            {
                ManageStandardError(_T("m_err_ListMustBeNonHybrid"));
                return;
            }
            // WhichRole gives the side the entry type occupies in this relation. If that side is
            // fixed and differs from the caller's, it is logged and used instead. For example, a
            // SourceRole request for a type that only appears as destination becomes
            // DestinationRole.
            BORole expectedRole = relationDef.WhichRole(entryPoints.Type as BOEntityDef);
            if (expectedRole != BORole.BothRoles && expectedRole != BORole.EitherRole && expectedRole != entryPointsSide)
            {
                TraceLog.Append(Severity.Error, "Error when calling function. Expected role is {0} as calling role is {1} - Applying correction", expectedRole, entryPointsSide);
                entryPointsSide = expectedRole;
            }
            #endregion

            #region Read parameters
            bool showTree = false;
            ExploreMode mode = ExploreMode.Default;
            BOFilter postFilter = null;
            ContextParameters parameters;
            // Without a parameter string all defaults apply. showtree uses bool.Parse, and mode
            // uses Enum.Parse, which is case-sensitive and throws on unknown names.
            if (parms != null)
            {
                parameters = new ContextParameters(parms);
                if (parameters["showtree"] != null)
                {
                    showTree = bool.Parse(parameters["showtree"]);
                }
                if (parameters["mode"] != null)
                {
                    mode = (ExploreMode)Enum.Parse(typeof(ExploreMode), parameters["mode"].ToString());
                }
                if (parameters["postfilter"] != null)
                {
                    postFilter = BOFilter.GenerateRelationFilter(relationDef, parameters["postfilter"]);
                    // When the post filter text cannot be turned into a filter, only a warning is
                    // logged. postFilter stays null and exploration continues unfiltered.
                    if (postFilter == null)
                    {
                        // Failed to create generator, switching back to default activity
                        TraceLog.Append(Severity.Warning, "ExploreRelation() - Failed to generate filter: \"{0}\" cannot be parsed", parameters["postfilter"]);
                    }
                }
            }
            #endregion

            BORelationList neighbours = null;
            BOEntityDef opposite = null;
            // The opposite end's default columns are requested for the neighbour entities. Any
            // role other than DestinationRole, including BothRoles or EitherRole, takes the
            // destination type.
            if (entryPointsSide == BORole.DestinationRole)
            {
                opposite = relationDef.SrcType;
            }
            else
            {
                opposite = relationDef.DestType;
            }
            MessagingError me = null;
            // Starts from the relation's default columns and adds each property the post filter
            // tests, without duplicates, so the returned relations carry the values the filter
            // checks.
            List<BOPropertyDef> columns = new List<BOPropertyDef>(UserSettings.DefaultColumnsFor(relationDef.Name, null).Values);
            if (postFilter != null)
            {
                foreach (var col in postFilter.PropertiesInvolved)
                {
                    if (!columns.Contains(col))
                    {
                        columns.Add(col);
                    }
                }
            }
            BOTableDisplayElements columnsDisplayed;
            // default is grouped with ExploreMode.Default, so any mode value other than Union
            // takes the per-entity path.
            switch(mode)
            {
                default:
                case ExploreMode.Default:

                    // One request per entry entity, each with its own result window. The selection
                    // filter is sent only in this mode; the union request passes null.
                    foreach (BOEntity e in entryPoints.Entities)
                    {
                        try
                        {
                            neighbours = Messaging.GetNeighbours(relationDef, new BOEntityList(e), entryPointsSide, columns, UserSettings.DefaultColumnsFor(opposite.Name, null).Values, false, selection, out me);
                        }
                        catch (MessagingNotInitializedException mnie)
                        {
                            // After any exception dialog, Abort exits the application; any other
                            // answer skips to the next entity.
                            if (ErrorDialog.ShowException(this, mnie) == DialogResult.Abort)
                            {
                                Application.Exit();
                            }
                            continue;
                        }
                        catch (MessagingException meex)
                        {
                            if (ErrorDialog.ShowException(this, meex) == DialogResult.Abort)
                            {
                                Application.Exit();
                            }
                            continue;
                        }
                        catch (System.Security.Authentication.AuthenticationException)
                        {
                            // Because we use preempted authentication, this means a stolen token has been detected
                            GETMessageBox.Show(
                                _T("m_AuthFailureTitle"),
                                _T("m_UserNotAuthenticatedMessage"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue;
                        }
                        // A non-Ok status is reported, with the result count when a list came
                        // back. Only Warning lets processing continue. Any other status ends the
                        // whole method, so the remaining entities are not queried.
                        if (me.Status != ResponseStatus.Ok)
                        {
                            if (neighbours != null)
                            {
                                ManageMessagingError(me, neighbours.Count);
                            }
                            else
                            {
                                ManageMessagingError(me);
                            }
                            if (me.Status != ResponseStatus.Warning)
                            {
                                return;
                            }
                        }
                        // A null result shows a no-response message and moves on to the next
                        // entity. An empty result shows a no-results message and opens no window.
                        if (neighbours == null)
                        {
                            GETMessageBox.Show(
                                _T("m_NoResponseTitle"),
                                _T("m_NoResponseMessage"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            continue;
                        }
                        if (neighbours.Count == 0)
                        {
                            GETMessageBox.Show(
                                _T("m_NoResultsTitle"),
                                _T("m_NoResultsMessage"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Processing display mode
                            if (entryPointsSide == BORole.BothRoles)
                            {
                                columnsDisplayed = BOTableDisplayElements.All;
                            }
                            else if (entryPointsSide == BORole.DestinationRole)
                            {
                                columnsDisplayed = BOTableDisplayElements.SourceAndLink;
                            }
                            else
                            {
                                columnsDisplayed = BOTableDisplayElements.LinkAndDestination;
                            }

                            // Need to swap?
                            if (neighbours.RelationType != null)
                            {
                                // For a symmetric relation, every relation whose source is not the
                                // current entity is swapped, so the entity always appears as
                                // source. That makes the link-and-destination view correct
                                // whatever the original side.
                                if (neighbours.RelationType.IsSymmetric)
                                {
                                    foreach (BORelation iter in neighbours)
                                    {
                                        if (iter.SourceEntity != e)
                                        {
                                            iter.Swap();
                                        }
                                    }
                                    columnsDisplayed = BOTableDisplayElements.LinkAndDestination;
                                }
                            }

                            // Post filter
                            if (postFilter != null)
                            {
                                // Match returns a BOList, turned back into the relation list; an
                                // empty result is reported below.
                                neighbours = (BORelationList)postFilter.Match(neighbours);
                            }

                            // The post filter can remove every relation. That case is reported as
                            // an EmptyResult messaging error instead of opening an empty window.
                            if (neighbours == null || neighbours.Count == 0)
                            {
                                ManageMessagingError(new MessagingError(ResponseStatus.EmptyResult, null, null, 0));
                            }
                            else
                            {
                                // Each window is named from wndName and its own entity, and shown
                                // in targetPanel with the tree option read from parms.
                                BOTableWindow wnd = new RelationTableWindow(e, relationDef, neighbours, columnsDisplayed);
                                wnd.Name = BuildName(wndName, new BOList(e));
                                wnd.ShowTree = showTree;
                                wnd.Show(targetPanel);
                            }
                        }
                    }
                    break;
                // Union mode sends one request for all entry entities and shows a single combined
                // window. Any exception dialog breaks out of the switch, which ends the method.
                case ExploreMode.Union:
                    try
                    {
                        neighbours = Messaging.GetNeighbours(relationDef, entryPoints.Entities, entryPointsSide, columns, UserSettings.DefaultColumnsFor(opposite.Name, null).Values, false, null, out me);
                    }
                    catch (MessagingNotInitializedException mnie)
                    {
                        if (ErrorDialog.ShowException(this, mnie) == DialogResult.Abort)
                        {
                            Application.Exit();
                        }
                        break;
                    }
                    catch (MessagingException meex)
                    {
                        if (ErrorDialog.ShowException(this, meex) == DialogResult.Abort)
                        {
                            Application.Exit();
                        }
                        break;
                    }
                    catch (System.Security.Authentication.AuthenticationException)
                    {
                        // Because we use preempted authentication, this means a stolen token has been detected
                        GETMessageBox.Show(
                            _T("m_AuthFailureTitle"),
                            _T("m_UserNotAuthenticatedMessage"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    // As in per-entity mode, only a Warning status lets processing continue; a
                    // null result returns after its message.
                    if (me.Status != ResponseStatus.Ok)
                    {
                        if (neighbours != null)
                        {
                            ManageMessagingError(me, neighbours.Count);
                        }
                        else
                        {
                            ManageMessagingError(me);
                        }
                        if (me.Status != ResponseStatus.Warning)
                        {
                            return;
                        }
                    }
                    if (neighbours == null)
                    {
                        GETMessageBox.Show(
                            _T("m_NoResponseTitle"),
                            _T("m_NoResponseMessage"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // An empty result shows the no-results message but does not stop. The check
                    // further down then also reports EmptyResult, so the user sees two messages.
                    if (neighbours.Count == 0)
                    {
                        GETMessageBox.Show(
                            _T("m_NoResultsTitle"),
                            _T("m_NoResultsMessage"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Processing display mode
                    if (entryPointsSide == BORole.BothRoles)
                    {
                        columnsDisplayed = BOTableDisplayElements.All;
                    }
                    else if (entryPointsSide == BORole.DestinationRole)
                    {
                        columnsDisplayed = BOTableDisplayElements.SourceAndLink;
                    }
                    else
                    {
                        columnsDisplayed = BOTableDisplayElements.LinkAndDestination;
                    }

                    // Need to swap?
                    if (neighbours.RelationType != null)
                    {
                        if (neighbours.RelationType.IsSymmetric)
                        {
                            foreach (BORelation iter in neighbours)
                            {
                                // In union mode a relation is swapped when its source is not one
                                // of the entry entities.
                                if (!entryPoints.Entities.Contains(iter.SourceEntity))
                                {
                                    iter.Swap();
                                }
                            }
                            columnsDisplayed = BOTableDisplayElements.LinkAndDestination;
                        }
                    }

                    // Post filter
                    if (postFilter != null)
                    {
                        // The Match result is cast back to a relation list before the emptiness
                        // check below.
                        neighbours = (BORelationList)postFilter.Match(neighbours);
                    }

                    if (neighbours == null || neighbours.Count == 0)
                    {
                        ManageMessagingError(new MessagingError(ResponseStatus.EmptyResult, null, null, 0));
                    }
                    else
                    {
                        // The combined window is built around BOEntity.FakeEntity instead of one
                        // entry entity. Its name comes from wndName and that entity, so it does
                        // not depend on which entities were explored.
                        BOTableWindow wnd = new RelationTableWindow(BOEntity.FakeEntity, relationDef, neighbours, columnsDisplayed);
                        wnd.Name = BuildName(wndName, new BOList(BOEntity.FakeEntity));
                        wnd.ShowTree = showTree;
                        wnd.Show(targetPanel);
                    }


                    break;
            }
        }


        #endregion
    }
}
