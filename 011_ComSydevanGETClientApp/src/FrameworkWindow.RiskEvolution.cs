/*
 * Opens risk-evolution, KPI-navigator and graph views for business objects chosen from a context
 * menu. Every task takes a window name, the selected items, a parameter string and a dock panel.
 * The risk tasks reduce the selection to the entities to show, asking the user to pick when
 * several were selected, and map each entity type to a risk-evolution kind. The hierarchy view
 * loads the group graph on a background worker and then converts it to a diagram asynchronously,
 * with a wait state shown around each phase. The local and shortest-path views hand a configured
 * converter to an executor and subscribe the form's handlers before starting it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Authentication;
using System.Windows.Forms;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using Northwoods.Go.Layout;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.Sydevan.GET.ClientApp
{
    public sealed partial class FrameworkWindow : Form
    {
        #region Context tasks

        /// <summary>
        /// Opens one risk-evolution window per chosen entity. For example, if three items are
        /// selected and the user ticks two in the picker, two windows open; if the picker is
        /// cancelled, the list stays empty and nothing is shown.
        /// </summary>
        private void ContextTaskRiskEvolution(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // Holds only the elements the later loop will act on; it is filled either from the
            // picker or from the single selected item.
            BOList entityList = new BOList();
            if (items.Count > 1)
            {
                // A picker is shown only when more than one item is selected, so the user decides
                // which objects get a window.
                MultiBOPickerPopup popup = new MultiBOPickerPopup(items);
                if (popup.ShowDialog(this) == DialogResult.OK)
                    entityList.AddRange(popup.SelectedElements);
            }
            else
            {
                // With a single selection the item is used directly and no dialog appears.
                entityList.Add(items[0]);
            }

            foreach (BO l in entityList)
            {
                // Elements that are not entities are skipped without any message, while
                // unsupported entity types get a warning below.
                if (l is BOEntity)
                {
                    // Stays null for any type name other than the three listed, which routes the
                    // entity to the warning branch.
                    RiskEvolutionType? defType = null;
                    // The match is on the exact type name. For example, an entity whose type is
                    // "Contract" opens a window of kind Contract with the entity's ID as text,
                    // while "Person" gets the warning.
                    switch (l.Type.Name)
                    {
                        case "Project":
                            defType = RiskEvolutionType.Project;
                            break;
                        case "Contract":
                            defType = RiskEvolutionType.Contract;
                            break;
                        case "Company":
                            defType = RiskEvolutionType.Company;
                            break;
                        default:
                            break;
                    }

                    if (defType.HasValue)
                    {
                        // The window is keyed by the entity's ID converted to a string, and it is
                        // docked into the panel the caller passed in.
                        new Windows.History.RiskEvolution.RiskEvolutionWindow(defType.Value, l.ID.ToString())
                        {
                            // The name is built from a one-element list so that each window's name
                            // identifies only its own entity.
                            Name = BuildName(wndName, new BOList(l)),
                            Owner = this
                        }.Show(targetPanel);
                    }
                    else
                    {
                        // The warning is shown once for each unsupported entity, so a
                        // multi-selection can produce several message boxes.
                        GETMessageBox.Show(_T("m_Warning"), _T("m_NoRiskEvolutionForThisEntity"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the plain risk-evolution task, but each window is opened with the Beneficiary
        /// sub-type.
        /// </summary>
        private void ContextTaskRiskEvolutionBeneficiary(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BOList entityList = new BOList();
            if (items.Count > 1)
            {
                MultiBOPickerPopup popup = new MultiBOPickerPopup(items);
                if (popup.ShowDialog(this) == DialogResult.OK)
                    entityList.AddRange(popup.SelectedElements);
            }
            else
            {
                entityList.Add(items[0]);
            }

            foreach (BO l in entityList)
            {
                if (l is BOEntity)
                {
                    RiskEvolutionType? defType = null;
                    switch (l.Type.Name)
                    {
                        case "Project":
                            defType = RiskEvolutionType.Project;
                            break;
                        case "Contract":
                            defType = RiskEvolutionType.Contract;
                            break;
                        case "Company":
                            defType = RiskEvolutionType.Company;
                            break;
                        default:
                            break;
                    }

                    if (defType.HasValue)
                    {
                        // The only difference from the other risk-evolution tasks is the
                        // Beneficiary sub-type passed here.
                        new Windows.History.RiskEvolution.RiskEvolutionWindow(defType.Value, l.ID.ToString(), RiskEvolutionSubType.Beneficiary)
                        {
                            Name = BuildName(wndName, new BOList(l)),
                            Owner = this
                        }.Show(targetPanel);
                    }
                    else
                    {
                        GETMessageBox.Show(_T("m_Warning"), _T("m_NoRiskEvolutionForThisEntity"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the plain risk-evolution task, but each window is opened with the Contractor
        /// sub-type.
        /// </summary>
        private void ContextTaskRiskEvolutionContractor(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BOList entityList = new BOList();
            if (items.Count > 1)
            {
                MultiBOPickerPopup popup = new MultiBOPickerPopup(items);
                if (popup.ShowDialog(this) == DialogResult.OK)
                    entityList.AddRange(popup.SelectedElements);
            }
            else
            {
                entityList.Add(items[0]);
            }

            foreach (BO l in entityList)
            {
                if (l is BOEntity)
                {
                    RiskEvolutionType? defType = null;
                    switch (l.Type.Name)
                    {
                        case "Project":
                            defType = RiskEvolutionType.Project;
                            break;
                        case "Contract":
                            defType = RiskEvolutionType.Contract;
                            break;
                        case "Company":
                            defType = RiskEvolutionType.Company;
                            break;
                        default:
                            break;
                    }

                    if (defType.HasValue)
                    {
                        // The Contractor sub-type is the only argument that differs from the
                        // Beneficiary variant.
                        new Windows.History.RiskEvolution.RiskEvolutionWindow(defType.Value, l.ID.ToString(), RiskEvolutionSubType.Contractor)
                        {
                            Name = BuildName(wndName, new BOList(l)),
                            Owner = this
                        }.Show(targetPanel);
                    }
                    else
                    {
                        GETMessageBox.Show(_T("m_Warning"), _T("m_NoRiskEvolutionForThisEntity"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a risk calculation result window for a project or a contract, and loads the
        /// identifiers the window needs when the entity does not already carry them.
        /// </summary>
        [Obsolete()]
        private void ContextTaskHistoricalRiskEvolution(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BOList entityList = new BOList();
            if (items.Count > 1)
            {
                MultiBOPickerPopup popup = new MultiBOPickerPopup(items);
                if (popup.ShowDialog(this) == DialogResult.OK)
                    entityList.AddRange(popup.SelectedElements);
            }
            else
            {
                entityList.Add(items[0]);
            }

            // The loop variable is typed as an entity, so each chosen element is treated as an
            // entity here.
            foreach (BOEntity entity in entityList)
            {
                if (entity != null)
                {
                    // When OPID is absent, the four properties the window reads are fetched from
                    // the server before the type switch uses them.
                    if (!entity.Properties.ContainsKey("OPID"))
                    {
                        BOEntity tmp = new BOEntity();
                        tmp = entity;
                        List<BOPropertyDef> p = new List<BOPropertyDef>();
                        // The type definition taken from the entity's Tag is passed to each
                        // requested property definition.
                        BOTypeDef t = tmp.Tag as BOTypeDef;

                        p.Add(new BOPropertyDef("CCT_OPID", t));
                        p.Add(new BOPropertyDef("CCT_ProjectID", t));
                        p.Add(new BOPropertyDef("ContractID", t));
                        p.Add(new BOPropertyDef("ContractName", t));

                        MessagingError error = null;
                        // LoadBO fills the requested properties into the entity, because tmp
                        // refers to the same object as entity.
                        Messaging.LoadBO(tmp, p, out error);

                        if (error != null)
                        {
                            // A warning is shown only when the error carries an exception or a
                            // non-empty message; an error object with neither is ignored.
                            if (error.Exception != null ||
                                !string.IsNullOrEmpty(error.Message))
                            {
                                GETMessageBox.Show(_T("m_Warning"), _T("m_NoRiskEvolutionForThisEntity"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }

                    switch (entity.Type.Name)
                    {
                        case "Project":
                            // A project needs OPID. If the load above did not supply it, the user
                            // is warned and the switch is left.
                            if (!entity.Properties.ContainsKey("OPID"))
                            {
                                GETMessageBox.Show(_T("m_Warning"), _T("m_NoRiskEvolutionForThisEntity"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                            new Windows.History.RiskCalculationResult.RiskCalculationResultWindow()
                            {
                                // StartType "1" marks a project start; the contract branch below
                                // uses "2".
                                OPID = entity.Properties["OPID"].ToString(),
                                ProjectID = entity.ID.ToString(),
                                StartType = "1"
                            }
                                .Show(frameworkDockPanel, DockState.Document);
                            // This return ends the whole method, so entities after the first
                            // project that opens a window are not processed.
                            return;
                        case "Contract":

                            try
                            {
                                BORelationList relationList = null;
                                MessagingError error = null;
                                BORelationDef rDef = BODictionary.GetRelationDef("ContractRequestor");

                                // Looks up the ContractRequestor neighbours with the contract in
                                // role B. The first relation's SourceID is then used as the
                                // project ID.
                                relationList = Messaging.GetNeighbours(rDef, new BOEntityList(entity), BORole.B, null, null, false, null, out error);

                                // When no requestor relation is found, no window opens and no
                                // message is shown.
                                if (relationList.Count > 0)
                                {
                                    Windows.History.RiskCalculationResult.RiskCalculationResultWindow riskCalcResultWindow = new Windows.History.RiskCalculationResult.RiskCalculationResultWindow();
                                    // The contract branch reads CCT_OPID, one of the properties
                                    // loaded above, rather than OPID.
                                    riskCalcResultWindow.OPID = entity.Properties["CCT_OPID"].ToString();
                                    riskCalcResultWindow.ProjectID = relationList[0].SourceID.ToString();

                                    // ContractID and ContractName are optional, and each is copied
                                    // only when present.
                                    if (entity.Properties.ContainsKey("ContractID"))
                                    {
                                        riskCalcResultWindow.ContractID = entity.Properties["ContractID"].ToString();
                                    }
                                    if (entity.Properties.ContainsKey("ContractName"))
                                    {
                                        riskCalcResultWindow.ContractName = entity.Properties["ContractName"].ToString();
                                    }
                                    riskCalcResultWindow.StartType = "2";
                                    riskCalcResultWindow.Show(frameworkDockPanel, DockState.Document);
                                }
                            }
                            catch (MessagingNotInitializedException messagingNotInitializedException)
                            {
                                // Messaging failures are shown as critical errors, and choosing
                                // Abort in the dialog closes the application.
                                if (ErrorDialog.ShowException(this, messagingNotInitializedException, Severity.Critical) == DialogResult.Abort)
                                {
                                    Application.Exit();
                                }
                            }
                            catch (MessagingException messagingException)
                            {
                                if (ErrorDialog.ShowException(this, messagingException, Severity.Critical) == DialogResult.Abort)
                                {
                                    Application.Exit();
                                }
                            }
                            catch (AuthenticationException)
                            {
                                // An authentication failure shows a message only, and the loop
                                // continues with the next entity.
                                GETMessageBox.Show(_T("m_AuthFailureTitle"), _T("m_UserNotAuthenticatedMessage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;

                        default:
                            // Types other than Project and Contract get a warning and no window.
                            GETMessageBox.Show(_T("m_Warning"), _T("m_NoRiskEvolutionForThisEntity"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the KPI navigator for the selected entities, provided the user holds the
        /// KPINavigator right.
        /// </summary>
        private void ContextTaskNavigator(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // The rights check comes before any window is built, so a user without the right sees
            // only the refusal message.
            if (!Program.FnRights[Com.Sydevan.GET.BusinessLayer.Security.EUFunctionsEnum.KPINavigator])
            {
                GETMessageBox.Show(_T("m_NotAllowedTitle"), _T("m_NotAllowedMessage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The navigator is set up with group, company and person entity definitions and with
            // the membership and person-to-person relations, both in reverse direction. The middle
            // relation slot is null with an unset direction.
            KPINavigatorWindow w = new KPINavigatorWindow(BODictionary.GetEntityDef(Resources._entity_GROUP),
                BODictionary.GetEntityDef(Resources._entity_COMPANY),
                BODictionary.GetEntityDef(Resources._entity_PERSON),
                BODictionary.GetRelationDef(Resources._relation_MEMBERSHIP), DirectionEnum.Reverse,
                null, DirectionEnum.Unset,
                BODictionary.GetRelationDef(Resources._relation_P2P), DirectionEnum.Reverse);
            foreach (BOEntity entity in items.Entities)
            {
                // Each selected entity is loaded into the navigator's table before it is shown.
                w.RefreshTableFromEntity(entity);
            }
            // Shown as a document in the main dock panel; the targetPanel argument is not used.
            w.Show(frameworkDockPanel, DockState.Document);
        }

        /// <summary>
        /// Builds the hierarchy diagram of a group in two asynchronous phases: first the graph is
        /// loaded on a background worker, then it is converted into a diagram.
        /// </summary>
        private void ContextTaskHierarchyViewV2(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += new DoWorkEventHandler(ContextTaskHierarchyViewV2_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ContextTaskHierarchyViewV2_WorkerCompleted);

            // The wait state is entered before the worker starts and is ended in the completion
            // handler.
            Wait(this);
            // The items and parameters travel to DoWork as the worker argument, since DoWork runs
            // on another thread.
            worker.RunWorkerAsync(new WorkerParms(items, parms));
        }

        private void ContextTaskHierarchyViewV2_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerParms parms = e.Argument as WorkerParms;

            // An empty list does not throw; it produces a BadParameters error result instead.
            if (parms.List.Count > 0)
            {
                BOEntity g = parms.List[0] as BOEntity;
                // Both checks throw, and the worker reports the exception through e.Error in the
                // completion handler.
                if (g == null)
                    throw new ArgumentException("Element must be an entity");
                else if (g.TypeName != Config.MessagingSettings.DefaultGroupEntityName)
                    throw new ArgumentException("Element must be a group entity");

                MessagingError error;
                BONetwork<BOEntity> g2 = Messaging.V2_GetGroupGraph(g, out error);

                // NoData counts as success here, so an empty graph still goes on to conversion.
                if (error.Status != ResponseStatus.Ok && error.Status != ResponseStatus.NoData)
                {
                    // An error that carries an exception is rethrown so that it reaches e.Error;
                    // otherwise the error is passed back inside the result.
                    if (error.Exception != null)
                        throw error.Exception;
                    else
                        e.Result = new WorkerNetworkResults(parms, error);
                    return;
                }
                else
                {
                    e.Result = new WorkerNetworkResults(parms, g2);
                }
            }
            else
            {
                e.Result = new WorkerNetworkResults(parms, new MessagingError(ResponseStatus.BadParameters, new ArgumentException(), "No argument passed", 0));
            }
        }

        /// <summary>
        /// Runs when loading has finished. It ends the first wait, reports any failure, and starts
        /// the diagram conversion.
        /// </summary>
        private void ContextTaskHierarchyViewV2_WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ends the wait entered before RunWorkerAsync, whatever the outcome.
            EndWait();

            if (e.Error != null)
            {
                // Exceptions thrown in DoWork, including the validation errors, are shown by this
                // dialog handler.
                ManageExceptionDialog(e.Error);
            }
            else
            {

                WorkerNetworkResults results = e.Result as WorkerNetworkResults;
                // A messaging error carried in the result is reported here; after that the method
                // continues into the conversion steps.
                if (results.IsError)
                    ManageMessagingError(results.Error, 0);

                GraphConverter conv = new GraphConverter(results.Results);
                conv.NodeConverter = new GETNodeConverter();
                conv.EdgeConverter = new GETEdgeConverter();
                // The hierarchy is laid out from top to bottom.
                conv.Layout = new GoLayoutHierarchical() { DirectionOption = GoLayoutDirection.TopToBottom };
                // Links are rerouted and leaf nodes are grouped under both their parents and their
                // children.
                conv.Options = GraphConverterOptions.RerouteLinks | GraphConverterOptions.AggregateChildLeaves | GraphConverterOptions.AggregateParentLeaves;
                // The converter's outcome events are wired before ConvertAsync starts, so no
                // result is missed.
                conv.Done += new EventHandler(conv_Done);
                conv.Fail += new EventHandler(conv_Fail);
                conv.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(conv_ProgressChanged);

                // A second wait state covers the asynchronous conversion phase.
                Wait(this);
                conv.ConvertAsync();
            }
        }

        /// <summary>
        /// Opens a local graph view of the selected items. Loading, converting and showing are all
        /// left to an executor.
        /// </summary>
        public void ContextTaskLocalViewV2(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            // The converter starts without a graph; the executor supplies the data it loads.
            GraphConverter conv = new GraphConverter(null);
            conv.NodeConverter = new GETNodeConverter();
            conv.EdgeConverter = new GETEdgeConverter();
            // The local view uses a layered digraph layout, unlike the hierarchy and spring
            // layouts of the other views.
            conv.Layout = new GoLayoutLayeredDigraphBase();
            conv.Options = GraphConverterOptions.RerouteLinks | GraphConverterOptions.AggregateChildLeaves | GraphConverterOptions.AggregateParentLeaves;

            // The executor receives the form, the items, the parameters, the converter and the
            // client's default KPIs.
            Executors.LocalViewExecutor exec = new Executors.LocalViewExecutor(this, items, parms, conv, Com.Sydevan.GET.ClientApp.Config.ClientSettings.DefaultKPIs);
            exec.GraphWindow.Shown += new EventHandler(OnExecutorGraphWindowShown);
            exec.GraphDisplayed += new EventHandler(OnExecutorGraphDisplayed);
            exec.ErrorHappened += new EventHandler(OnExecutorErrorHappened);
            exec.ProgressChanged += new ProgressChangedEventHandler(OnExecutorProgressChanged);
            // Every handler is attached before StartAsync, so events raised early in the session
            // still reach the form.
            exec.SessionEnded += new EventHandler<Com.BelroNex.Helpers.EventArgs<Windows.GenericGraphWindow>>(OnExecutorSessionEnded);

            exec.StartAsync();
        }

        /// <summary>
        /// Opens a shortest-path graph that starts from the first selected item, using a spring
        /// layout.
        /// </summary>
        private void ContextTaskShortestPathGraph(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            GraphConverter conv = new GraphConverter(null);
            conv.NodeConverter = new GETNodeConverter();
            conv.EdgeConverter = new GETEdgeConverter();
            conv.Layout = new GoSpringLayout();
            conv.Options = GraphConverterOptions.RerouteLinks | GraphConverterOptions.AggregateChildLeaves | GraphConverterOptions.AggregateParentLeaves;

            // Only items.First is passed, so any further selected items are ignored, and the
            // fourth argument is an empty string.
            Executors.ShortestPathExecutor exec = new Executors.ShortestPathExecutor(this, items.First, parms, string.Empty, conv, Com.Sydevan.GET.ClientApp.Config.ClientSettings.DefaultKPIs);
            exec.GraphWindow.Shown += new EventHandler(OnExecutorGraphWindowShown);
            exec.GraphDisplayed += new EventHandler(OnExecutorGraphDisplayed);
            exec.ErrorHappened += new EventHandler(OnExecutorErrorHappened);
            exec.ProgressChanged += new ProgressChangedEventHandler(OnExecutorProgressChanged);
            exec.SessionEnded += new EventHandler<Com.BelroNex.Helpers.EventArgs<Windows.GenericGraphWindow>>(OnExecutorSessionEnded);

            // Starts the search asynchronously; results and errors come back through the handlers
            // attached above.
            exec.StartAsync();
        }
        #endregion
    }
}
