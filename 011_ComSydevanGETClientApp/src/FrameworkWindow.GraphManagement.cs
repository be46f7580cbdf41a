/*
 * Runs user tasks raised by menus and windows on the main frame. CustomTaskSelected first stops if
 * the server has cancelled the session. Search requests open search windows directly. Any other
 * task name is looked up in _taskMap, which InitializeDelegates must have filled beforehand; the
 * entry's function code is checked against the user's rights and its handler is then called with
 * the task name, the selected items, the raw parameter string and a dock panel. The handlers shown
 * open files, monitoring dashboards, composite pages and group graphs, and BuildName gives their
 * windows names built from the item IDs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using System.IO;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientComponents;
using System.Diagnostics;
using Com.Sydevan.Utilities;

namespace Com.Sydevan.GET.ClientApp
{
	public sealed partial class FrameworkWindow : Form
	{
        private void CustomTaskSelected(object sender, TaskSelectedEventArgs args)
        {
            // Lancement d'une action utilisateur sur les données
            if (Messaging.GetSessionStatus(false) == Messaging.SessionStatus.CanceledByServer)
            {
                // A Failed status with no details is built so the shared static handler of
                // GETWindow can report the cancelled session. The task itself is not run.
                MessagingError error = new MessagingError(ResponseStatus.Failed, null, null, 0);
                Windows.Abstract.GETWindow.ManageMessagingErrorStatic(this, error, 0);
                return;
            }

            // The sender is closed before the task runs, and only when it is a Form; any other
            // sender type ignores CloseSender.
            if (args.CloseSender && sender is Form)
            {
                (sender as Form).Close();
            }

            // Supporting trace
            TraceLog.Append(Severity.INF, "Custom Task: {0}", args);
            // OnEntities and OnRelations are tested separately, so a request with both flags opens
            // both search windows. Only relation search is gated by MANAGE_RELATIONS.
            if (args.IsSearch)
            {
                if (args.OnEntities)
                {
                    InitializeSearchWindow(args.FilterName);
                }
                if (args.OnRelations)
                {
                    if (Program.FnRights[EUFunctionsEnum.MANAGE_RELATIONS, false])
                    {
                        InitializeSearchOnRelationsWindow(args.FilterName);
                    }
                    else
                    {
                        GETMessageBox.Show(_T("m_NotAllowedTitle"), _T("m_NotAllowedMessage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                if (args.ExpertSearch)
                {
                    // For expert search, FilterName holds a definition name. It is tried first as
                    // an entity and then as a relation. A name matching neither opens nothing and
                    // shows no message.
                    string entityName = args.FilterName;
                    string filePath = args.TaskParameters;
                    if (BODictionary.GetEntityDef(entityName) != null)
                    {
                        AdvancedSearchWindow wndSearch;
                        if (filePath == null)
                        {
                            wndSearch = new AdvancedSearchWindow(BODictionary.GetEntityDef(entityName));
                        }
                        else
                        {
                            // TaskParameters is a saved search file path relative to the
                            // configuration folder. If it is already rooted, Path.Combine returns
                            // it unchanged.
                            wndSearch = new AdvancedSearchWindow(System.IO.Path.Combine(ClientSettings.ConfigurationPath, filePath));
                        }

                        wndSearch.Show(frameworkDockPanel);
                        return;
                    }
                    if (BODictionary.GetRelationDef(entityName) != null)
                    {
                        RelationSearchWindow wndSearch = new RelationSearchWindow(BODictionary.GetRelationDef(entityName), true);
                        wndSearch.Show(frameworkDockPanel);
                        return;
                    }

                }
            }
            else
            {
                // Exactly one of Entities or Relations is taken, with entities preferred. The as
                // cast leaves list null when that value is not a BOList.
                BOList list = null;
                if (args.OnEntities)
                {
                    list = args.Entities as BOList;
                }
                else if (args.OnRelations)
                {
                    list = args.Relations as BOList;
                }

                if (_taskMap.ContainsKey(args.Task))
                {
                    // These three tasks may run with no selection. Every other task needs a
                    // non-null, non-empty list, so a ToBasket request on an empty list stops here
                    // with a warning.
                    if (args.Task != Tasks.OpenWebBrowser &&
                        args.Task != Tasks.SendToCaseManagement &&
                        args.Task != Tasks.OpenStaticFile)
                    {
                        if (list == null)
                        {
                            GETMessageBox.Show(_T("m_NoItemsTitle"), _T("m_NoItemsMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (list.Count == 0)
                        {
                            GETMessageBox.Show(_T("m_NoItemsTitle"), _T("m_NoItemsMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    TaskMapElement tme = _taskMap[args.Task];

                    // The case management role is fetched here for the current user. Neither
                    // branch below reads it.
                    BusinessLayer.CaseManagement.CaseUserRole cmRole = Messaging.UserInfo.CaseManagementRole;

                    // Shoud we send these tasks to Case Management ?
                    if (tme.FunctionCode.Equals(EUFunctionsEnum.USE_CM_RISK_PROFILER))
                    {
                        // Tasks whose function code is USE_CM_RISK_PROFILER go through CmDelegate
                        // together with the case management filter. They return before the rights
                        // check below.
                        this.Cursor = Cursors.WaitCursor;
                        string Task = args.Task;
                        CaseMgmtFilter cmFilter = args.CmFilter;
                        _taskMap[args.Task].CmDelegate(Task, list, args.TaskParameters, frameworkDockPanel, cmFilter);
                        this.Cursor = Cursors.Arrow;
                        return;
                    }

                    // Standard task - check current user rights
                    if (Program.FnRights[tme.FunctionCode])
                    {
                        this.Cursor = Cursors.WaitCursor;
                        string Task = args.Task;
                        // The task name is what handlers receive as wndName, and BuildName uses it
                        // as a prefix. A missing TargetPanel falls back to the main dock panel, so
                        // handlers receive a non-null panel from this path.
                        _taskMap[args.Task].Delegate(Task, list, args.TaskParameters, (args.TargetPanel == null) ? frameworkDockPanel : args.TargetPanel);
                        this.Cursor = Cursors.Arrow;
                    }
                    else
                    {
                        GETMessageBox.Show(_T("m_NotAllowedTitle"), _T("m_NotAllowedMessage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Reached when the task name has no entry in _taskMap, for example when
                    // InitializeDelegates does not register it.
                    GETMessageBox.Show("There is no function called " + args.Task, null,false);
                }
            }
        }

        // Initializer for context top delegates
        private void InitializeDelegates()
        {
            // Each call builds a new map. Dictionary.Add throws on a duplicate key, so every Tasks
            // constant used here must be distinct. Each entry pairs the right checked in
            // CustomTaskSelected with the handler it calls.
            _taskMap = new Dictionary<string, TaskMapElement>();

            _taskMap.Add(Tasks.ToBasket, new TaskMapElement(EUFunctionsEnum.USE_BASKET, ContextTaskToBasket));
            _taskMap.Add(Tasks.RemoveFromBasket, new TaskMapElement(EUFunctionsEnum.USE_BASKET, ContextRemoveFromBasket));
            _taskMap.Add(Tasks.BusinessCard, new TaskMapElement(EUFunctionsEnum.USE_BUSINESS_CARDS, ContextTaskBusinessCard));
            _taskMap.Add(Tasks.Reporting, new TaskMapElement(EUFunctionsEnum.USE_REPORTING, ContextTaskReporting));

            _taskMap.Add(Tasks.Shareholders, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskShareholders));
            _taskMap.Add(Tasks.Subsidiaries, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskSubsidiaries));

            _taskMap.Add(Tasks.HierarchyView, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskHierarchyView));
            _taskMap.Add(Tasks.RelatedGroups, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskGroupsFromCompanies));
            _taskMap.Add(Tasks.RelatedPeople, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskPeopleFromCompanies));
            _taskMap.Add(Tasks.GroupRelatedCompanies, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskCompaniesFromGroups));

            _taskMap.Add(Tasks.RelationDetails, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextRelationDetails));

            _taskMap.Add(Tasks.IndividualRelatedCompanies, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskCompaniesFromPersons));
            _taskMap.Add(Tasks.AffinityGraph, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskAffinityGraph));

            _taskMap.Add(Tasks.DirectHierarchyView, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, DirectHGFromCompany));
            _taskMap.Add(Tasks.DirectGroupView, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, DirectGMFromCompany));

            _taskMap.Add(Tasks.GroupsMap, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskGroupMap));
            _taskMap.Add(Tasks.GroupRelatedGroups, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskGroupNeighbors));
            _taskMap.Add(Tasks.Affinities, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskAffinityNeighbors));
            _taskMap.Add(Tasks.TwoGroupsMap, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskTwoGroupsMap));

            _taskMap.Add(Tasks.V2_GroupGraph, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskHierarchyViewV2));
            _taskMap.Add(Tasks.V2_LocalView, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskLocalViewV2));

            _taskMap.Add(Tasks.CompositeWindow, new TaskMapElement(EUFunctionsEnum.USE_QUICK_MERGE, ContextTaskCompositeWindow));

            // This entry is built with the three-argument constructor. Because its function code
            // is USE_CM_RISK_PROFILER, CustomTaskSelected routes it through CmDelegate rather than
            // Delegate.
            _taskMap.Add(Tasks.SendToCaseManagement, new TaskMapElement(EUFunctionsEnum.USE_CM_RISK_PROFILER, ContextTaskSendToCaseManagement, null));
            
            _taskMap.Add(Tasks.RelationNeighbors, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskRelationNeighbors));
            _taskMap.Add(Tasks.OpenWebBrowser, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskWebBrowser));
            _taskMap.Add(Tasks.GenericGraph, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskGenericGraph));
            _taskMap.Add(Tasks.ShortestPathGraph, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskShortestPathGraph));
            _taskMap.Add(Tasks.ExplorationGraph, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskExplorationGraph));
            _taskMap.Add(Tasks.ExplorationGraph2, new TaskMapElement(EUFunctionsEnum.USE_VIEWS, ContextTaskExplorationGraph2));
            _taskMap.Add(Tasks.CopyToClipboard, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskCopyToClipboard));
            _taskMap.Add(Tasks.Monitoring, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskMonitoring));
            _taskMap.Add(Tasks.OpenStaticFile, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskOpenStaticFile));
            _taskMap.Add(Tasks.Navigator, new TaskMapElement(EUFunctionsEnum.USE_SH_SUBS, ContextTaskNavigator));

            _taskMap.Add(Tasks.RiskEvolution, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskRiskEvolution));
            _taskMap.Add(Tasks.RiskEvolutionBeneficiary, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskRiskEvolutionBeneficiary));
            _taskMap.Add(Tasks.RiskEvolutionContractor, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskRiskEvolutionContractor));
            _taskMap.Add(Tasks.HistoricalRiskIndicators, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskHistoricalRiskEvolution));

            _taskMap.Add(Tasks.DirectList, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskDirectList));
            _taskMap.Add(Tasks.UploadedFileDetails, new TaskMapElement(EUFunctionsEnum.USE_DASHBOARD, ContextTaskFileDetails));
       }

        /// <summary>
        /// Joins the prefix and each item ID with underscores. For example, prefix HierarchyView
        /// with IDs 12 and 40 gives HierarchyView_12_40, and a null list gives HierarchyView_NULL.
        /// An empty list gives HierarchyView_ with nothing after the underscore.
        /// </summary>
        public string BuildName(string prefix, BOList elmts)
        {
            if (elmts != null)
            {
                List<string> idList = new List<string>(elmts.Count);
                foreach (BO o in elmts)
                {
                    idList.Add(o.ID.ToString());
                }
                return String.Format("{0}_{1}", prefix, String.Join("_", idList.ToArray()));
            }
            else
            {
                return String.Format("{0}_NULL", prefix);
            }
        }


        private void ContextTaskOpenStaticFile(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // Parameters are comma-separated name=value pairs, and only the path entry is read.
            Parameters ctx = new Parameters(parms, ',', "=");
            if (!ctx.ContainsParameter("path"))
            {
                TraceLog.Append(Severity.WNG, "The <path> parameter is missing in OpenFile task!");
                GETMessageBox.Show(_T("m_NoPathParameterFound"), MessageBoxIcon.Error);
                return;
            }
            string path = ctx["path"];
            // A relative path is resolved against the application folder. For example,
            // docs\guide.pdf becomes that folder plus docs\guide.pdf.
            if (!Path.IsPathRooted(path)) path = Path.Combine(ClientSettings.ApplicationPath, path);
            if (!File.Exists(path))
            {
                TraceLog.Append(Severity.WNG, "Cannot find file to open: {0}", path);
                GETMessageBox.Show(String.Format(_T("m_FileNotFound"), path), MessageBoxIcon.Warning);
                return;
            }
            // Shell execution with the open verb hands the file to whatever program is associated
            // with it. ErrorDialog makes a failed launch show a system dialog owned by this
            // window, and the working directory is set to the file's own folder.
            Process.Start(new ProcessStartInfo(path)
                              {
                                  UseShellExecute = true,
                                  ErrorDialog = true,
                                  ErrorDialogParentHandle = this.Handle,
                                  Verb = "open",
                                  WindowStyle = ProcessWindowStyle.Normal,
                                  WorkingDirectory = Path.GetDirectoryName(path)
                              });
        }

        private void ContextTaskMonitoring(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // A null or empty list stops with a message, since dashboards are chosen from the
            // list's single Type.
            if ((items == null)||(items.Count == 0))
            {
                GETMessageBox.Show(_T("m_EmptyListError"), MessageBoxButtons.OK);
                return;
            }

            if (items.IsHybrid)
            {
                GETMessageBox.Show(_T("m_CannotExportHybridList"), MessageBoxButtons.OK);
                return;
            }

            // The descriptors are copied into a list so that a user's selection can replace them
            // below.
            List<DashboardDescriptor> dashboardDescriptors = new List<DashboardDescriptor>(DashboardDescriptor.GetDescriptorsOfType(items.Type));
            if (dashboardDescriptors.Count == 0)
            {
                MessageBox.Show(_T("m_NoDashboardDescriptorAvailable"));
                return;
            }

            // The user is asked to choose only when more than one dashboard fits. If the dialog is
            // not confirmed, the full list stays, so with three descriptors a cancel opens all
            // three windows.
            if (dashboardDescriptors.Count > 1)
            {
                MonitoringDashboardSelectionWindow selectionWnd = new MonitoringDashboardSelectionWindow(dashboardDescriptors);
                if (selectionWnd.ShowDialog(this) == DialogResult.OK)
                {
                    dashboardDescriptors = new List<DashboardDescriptor>(selectionWnd.SelectedDescriptors);
                }
            }

            // One document window opens per descriptor, each on the same items and always in the
            // main dock panel whatever targetPanel is.
            foreach (DashboardDescriptor descriptor in dashboardDescriptors)
            {
                MonitoringWindow wndMonitoring = new MonitoringWindow(descriptor, items);
                wndMonitoring.Show(frameworkDockPanel, DockState.Document);
            }
        }

        private void ContextTaskCompositeWindow(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            // Find the specified company in the GET DB
            BrowserWindow.QueryParms ctx = new BrowserWindow.QueryParms(parms);
            // A null bvdId is treated below as no bvdid given.
            string bvdId = ctx["bvdid"];
            MessagingError error = null;
            // When the lookup reports an error, the error is shown but the window still opens, as
            // an external reference if no entity was returned. Without a bvdid, the company the task
            // is run on (a context menu, a page's link) is the one shown.
            BOList matchingCompanyEntities = bvdId == null && list != null && list.Count > 0 ? list : HARDCODED_GetCompanyByBvdId(bvdId, out error);
            // A failed lookup is reported but does not stop the method. The window still opens
            // with whatever matchingCompanyEntities holds.
            if (error != null && error.Status != ResponseStatus.Passed)
                ManageMessagingError(error, 0);
            if (bvdId == null && matchingCompanyEntities != null)
            {
                // The page of that company is shown, as for its bvdid.
                BOEntity company = (BOEntity)matchingCompanyEntities[0];
                // Only company_unique_id is loaded. If it has a value, parms is replaced with a
                // single bvdid entry, which drops any other parameters the task carried.
                Messaging.LoadBO(company, new[] { company.Type.Properties["company_unique_id"] }, out error);
                if (company.HasPropertyValue("company_unique_id"))
                    parms = "bvdid=" + company["company_unique_id"];
            }

            CompositeWindow wnd = new CompositeWindow(parms);
            if (matchingCompanyEntities != null)
            {
                wnd.Entity = matchingCompanyEntities[0] as BOEntity;                
                // The name is built from the task's own list, not from the looked-up company.
                wnd.Name = BuildName(wndName, list);
            }
            else
            {
                wnd.Entity = null;
                wnd.Name = string.Format("External reference ({0})", bvdId);
            }
            // Browser tasks raised inside the composite page are routed to
            // wndBrowser_BrowserTaskRaised.
            wnd.BrowserTaskRaised += new EventHandler<BrowserWindow.BrowserTaskEventArgs>(wndBrowser_BrowserTaskRaised);            
            wnd.Show(targetPanel == null ? frameworkDockPanel : targetPanel, DockState.Document);
        }

        private void ContextTaskTwoGroupsMap(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            // The caller guarantees a non-empty list, but only its first item is read. If that
            // item is not a relation, an exception is thrown after the window object has been
            // created but before it is shown.
            TwoGroupViewWindow wnd = new TwoGroupViewWindow();
            // Test the first parameter to check it is a relation
            if (list[0] is BORelation)
            {
                BORelation relation = (BORelation)list[0];
                wnd.Relation = relation;
            }
            else
            {
                throw new ArgumentException("Unique parameter must be a relation");
            }
            wnd.Name = BuildName(wndName, list);
            // The window is shown in the given panel before LoadGraph runs.
            wnd.Show(targetPanel);
            wnd.LoadGraph();
        }

        private void ContextTaskGroupMap(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            // The first entity of the list is the starting point. When the list has none, the
            // method returns without a message.
            BOEntity group = list.Entities.First;

            MessagingError error = null;
            if (group == null)
                return;

            if (parms == null)
                throw new UserInterfaceException("GontextTaskGroupMap requires a 'relation' parameter");
            // The relation parameter named in the exception above is read from these context
            // parameters when the window is configured at the end.
            ContextParameters ctx = new ContextParameters(parms);
            // A company is swapped for a group by looking up its membership relations. Any other
            // entity type is taken to be the group itself.
            if (group.Type == BODictionary.GetEntityDef(Properties.Resources._entity_COMPANY))
            {
                BORelationList relations = null;
                try
                {
                    relations = Messaging.GetNeighbours(BODictionary.GetRelationDef(Properties.Resources._relation_MEMBERSHIP), 
                        (BOEntity)list[0], BORole.Undefined, null, null, false, 
                        out error);
                }
                catch (MessagingException ex)
                {
                    // Show modal error message and exit
                    if (ErrorDialog.ShowException(this, ex) == DialogResult.Abort)
                        Application.Exit();
                    return;
                }

                if (error.Status != ResponseStatus.Passed)
                {
                    // The relation count is handed to the shared error handler along with the
                    // failed status.
                    ManageMessagingError(error, relations.Count);
                    return;
                }
                else if (relations.Count == 0)
                {
                    GETMessageBox.Show(_T("m_NoGroupRelatedTitle"), _T("m_NoGroupRelatedMessage"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Only the first membership relation is used. A company with several groups opens
                // the graph of the group its first relation points to.
                group = relations[0].DestEntity; 
            }

            GroupGroupViewWindow wnd = new GroupGroupViewWindow();
            // The window name is built from the resolved group, so for a company it carries the
            // group's ID rather than the company's.
            wnd.Name = BuildName(wndName, new BOList(group));
            wnd.UseCurtain = true;
            wnd.Show(targetPanel);
            // RelationDef is set from the relation parameter before Entity is assigned, and both
            // are set after the window has been shown.
            wnd.RelationDef = BODictionary.GetRelationDef((string)ctx["relation"]);
            wnd.Entity = group;
        }
    }
}
