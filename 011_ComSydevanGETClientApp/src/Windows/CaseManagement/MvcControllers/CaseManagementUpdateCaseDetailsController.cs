/*
 * Drives a case-details view. It reads the selected case id, comment, link and clicked state
 * action from the view, and sends reads and updates through the static Messaging calls. Results go
 * back into view properties such as CmCaseDetail, CaseElementsDetailsTable and
 * CaseEntityRiskEvolutionTable. Load refreshes everything in a fixed order, because history and
 * risk evolution read the CmCaseDetail that GetCaseDetails has just stored. Each write either
 * refreshes and reloads the history or shows the m_defErrContact warning.
 * HandleCaseChangeEvolution turns the clicked action into an UpdateCmCase call and ends with a
 * full Load.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.Specific.Interfaces;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers
{
    public class CaseManagementUpdateCaseDetailsController : ICmUpdateCaseDetailsController
    {
        #region Fields
        /// <summary>
        /// At most one of these three view fields is set, by the two-argument constructor,
        /// depending on the exact runtime type of the view passed in.
        /// </summary>
        private ICmHomeView _cmHomeView;

        private ICmStatsView _cmStatsView;

        private IWelcomeWindowEcView _ecWelcomeWindow;

        private BODef projectDef;

        /// <summary>
        /// The view is the only source of input and the target of every result. Most methods
        /// dereference it without a null check, so it must be set by the constructor.
        /// </summary>
        private ICmUpdateCaseDetailsView _cmUpdateCaseDetailsView;

        #endregion

        /// <summary>
        /// Returns the translated text for a dictionary key. It is used for column headers and for
        /// some warning texts.
        /// </summary>
        private string  _T(string name)
        {
            return TranslationDictionary.TranslateKey(name);
        }

        #region .ctor

        /// <summary>
        /// Registers this controller with the view so the view can call back into it. The view must
        /// be non-null here.
        /// </summary>
        public CaseManagementUpdateCaseDetailsController(ICmUpdateCaseDetailsView cmUpdateCaseDetailsView)
        {
            _cmUpdateCaseDetailsView = cmUpdateCaseDetailsView;
            _cmUpdateCaseDetailsView.SetController(this);
        }

        /// <summary>
        /// Chains to the one-view constructor, then stores cmView under the field that matches its
        /// type and returns on the first match. GetType().Equals compares exact types, so a
        /// subclass of any of the three view classes matches none of them and no field is set.
        /// </summary>
        public CaseManagementUpdateCaseDetailsController(ICmUpdateCaseDetailsView cmUpdateCaseDetailsView, ICmView cmView)
            : this(cmUpdateCaseDetailsView)
        {
            if (cmView.GetType().Equals(typeof(MvcViews.CaseManagementHomepageView)))
            {
                _cmHomeView    = (ICmHomeView)cmView;
                return;
            }

            if (cmView.GetType().Equals(typeof(MvcViews.CaseManagementStatisticsView)))
            {
                _cmStatsView   = (ICmStatsView)cmView;
                return;
            }
            if (cmView.GetType().Equals(typeof(Specific.WelcomeWindowEC)))
            {
                _ecWelcomeWindow = (IWelcomeWindowEcView)cmView;
            }
        }

        #endregion   

        /// <summary>
        /// Fetches the case for the view's CaseId and stores it as the view's CmCaseDetail. The
        /// history, risk-evolution and update methods read that value afterwards. With no CaseId,
        /// or when the lookup returns null, the view shows m_defErrContact and its previous
        /// CmCaseDetail stays. The MessagingError out value is not examined, and exceptions are
        /// rethrown to the caller.
        /// </summary>
        public void GetCaseDetails()
        {
            var currentSelectedCaseId = _cmUpdateCaseDetailsView.CaseId;
            CmCase CaseDEtail = null;

            try
            {
                if (currentSelectedCaseId.HasValue)
                {
                    MessagingError MessagingError;
                    CaseDEtail = Messaging.GetCaseInformation(currentSelectedCaseId, out MessagingError);
                }

                if (CaseDEtail == null)
                {
                    _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", string.Empty);
                    return;
                }
                else
                    _cmUpdateCaseDetailsView.CmCaseDetail = CaseDEtail;
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Get case element history
        /// </summary>
        public void GetCaseElementsHistory()
        {
            // Does nothing when no case is loaded or the case has no id. History therefore depends
            // on GetCaseDetails having run first.
            var caseDetail = _cmUpdateCaseDetailsView.CmCaseDetail;

            if (caseDetail != null)
            {
                DataTable caseElementDataTable;
                if (caseDetail.CaseId.HasValue)
                {
                    try
                    {
                        // A null result is replaced by an empty table named
                        // LinksCommentsStatusChangeTable, so the transformation always gets a
                        // table. If the fetch or the transformation throws,
                        // CaseElementsDetailsTable keeps its previous value.
                        caseElementDataTable = Messaging.GetAllCommentsAndLinksToDate(caseDetail.CaseId) ??
                                               new DataTable("LinksCommentsStatusChangeTable");
                        _cmUpdateCaseDetailsView.CaseElementsDetailsTable = CmCommon.ApplyHistoryTransformationDetails(caseElementDataTable);
                    }
                    catch (Exception Ex)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Sends a full case update with the given values, and a null result shows m_defErrContact.
        /// The returned case is not stored on the view, so the caller has to reload to see the
        /// change. Exceptions are rethrown unchanged.
        /// </summary>
        public void UpdateCase(int caseId, int userId, string title, string description, int? stateActionid, int? stateId, int? actionId, string mask, string mode, string caseConclusion, CmStateChangeReason changeStateReason)
        {
            try
            {
                var updatedCase = Messaging.UpdateCmCase(caseId, userId, title, description, stateActionid, stateId, actionId, mask, mode, caseConclusion, changeStateReason);
                if (updatedCase == null)
                {
                    _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", string.Empty);
                    return;
                }
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        /// <summary>
        /// A null or empty description is rejected with m_caseDescReq before anything is sent. When
        /// the case has no id or no reason is supplied, nothing is sent and no message appears. Any
        /// exception becomes an m_defErrContact warning carrying the stack trace.
        /// </summary>
        public void UpdateCaseDescription(string caseInfoDescription, CmStateChangeReason caseDescStateChange)
        {
            try
            {
                var caseDetails = _cmUpdateCaseDetailsView.CmCaseDetail;
                if (string.IsNullOrEmpty(caseInfoDescription))
                {
                    _cmUpdateCaseDetailsView.SetWarningMessage("m_caseDescReq", string.Empty);
                    return;
                }

                if (caseDetails.CaseId.HasValue && !string.IsNullOrEmpty(caseInfoDescription) && caseDescStateChange!=null)
                {
                    // The description is saved with the current UTC time and the latest title
                    // passed through DecodeFromBase64String. The reason is recorded only if that
                    // save returns true, because && short-circuits. A false from either call
                    // warns; success refreshes and reloads the history.
                    bool resultUpdateInfo = Messaging.UpdateCaseInfo(caseDetails.CaseId, DateTimeOffset.UtcNow, caseDetails.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String(), caseInfoDescription)
                        &&
                    Messaging.CmCreateCaseStateChangeReason(caseDetails.CaseId, caseDescStateChange);
                    if (!resultUpdateInfo)
                    {
                        _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", string.Empty);
                        return;
                    }
                    GetCaseElementsHistory();
                    _cmUpdateCaseDetailsView.LoadHistory();
                }
            }
            catch (Exception Ex)
            {
                _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", Ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs last in Load and only delegates to the table builder.
        /// </summary>
        private void GetRiskEvolution()
        {

            GetRiskEvolutionTable();
        }

        /// <summary>
        /// Builds twelve string columns: a translated row-label column, three identifying columns,
        /// then eight translated score columns. Rows are filled by position, so this column order
        /// must match the order in which LoadRiskEvolutionTableRowValues adds entries. The table is
        /// assigned to the view even when no rows were added.
        /// </summary>
        private void GetRiskEvolutionTable()
        {
            var caseRiskEvolutionTable = new DataTable("RiskEvolution");
            caseRiskEvolutionTable.Columns.Add(_T("m_riskEvolution"), typeof(string));
            caseRiskEvolutionTable.Columns.Add("boEntityId", typeof(string));
            caseRiskEvolutionTable.Columns.Add("boEntityType", typeof(string));
            caseRiskEvolutionTable.Columns.Add("caseId", typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_overall"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_procurement"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_contractMgt"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_elegibility"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_performance"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_concentration"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_other"), typeof(string));
            caseRiskEvolutionTable.Columns.Add(_T("m_reputationAndFraud"), typeof(string));
            LoadRiskEvolutionValuesFromBoCaseEntities(caseRiskEvolutionTable);

            _cmUpdateCaseDetailsView.CaseEntityRiskEvolutionTable = caseRiskEvolutionTable;
        }

        /// <summary>
        /// Adds one row for the given entity, starting with the label and identifying values taken
        /// from the view's CmCaseDetail. Returns without adding a row when the label is empty or
        /// the entity has no properties.
        /// </summary>
        private void LoadRiskEvolutionTableRowValues(DataTable caseRiskEvolutionTable,string name, BO boEntity)
        {
            if (string.IsNullOrEmpty(name) || boEntity == null || boEntity.Properties == null || !boEntity.Properties.Any())
            {
                return;
            }
            //BO Fields 
            //AR_PRJ_OverallAlert
            //AR_PRJ_Procurement_OverallScore
            //AR_PRJ_ContractManagement_OverallScore
            //AR_PRJ_Eligibility_OverallScore
            //AR_PRJ_Performance_OverallScore
            //AR_PRJ_Concentration_OverallScore
            //AR_PRJ_Reasonability_OverallScore
            //AR_PRJ_ReputationalFraudAlerts_OverallScore

            var boProperties = boEntity.Properties;
            List<string> riskFields = null;

             // Rows.Add takes values by position, and here they come from the dictionary's Values
             // in insertion order, which holds for a dictionary that only receives adds. A label
             // that equals one of the fixed keys, such as boEntityId, would make Add throw on the
             // duplicate key.
             Dictionary<string, object> caseDetailsKeyValue = new Dictionary<string, object>();
            caseDetailsKeyValue.Add(name, name);
            caseDetailsKeyValue.Add("boEntityId", _cmUpdateCaseDetailsView.CmCaseDetail.CaseBoId.ToString());
            caseDetailsKeyValue.Add("boEntityType", _cmUpdateCaseDetailsView.CmCaseDetail.CaseBoTypeName);
            caseDetailsKeyValue.Add("caseId", _cmUpdateCaseDetailsView.CmCaseDetail.CaseBoId.HasValue ?_cmUpdateCaseDetailsView.CmCaseDetail.CaseBoId.Value.ToString():string.Empty);

            // The entity type name picks eight property names, AR_PRJ_ for Project and AR_CCT_ for
            // Contract. It also rebuilds the view's MappedValues from each property name to its
            // translated header. Both rows replace MappedValues, so the entity processed last, the
            // target, decides its final contents.
            if (boEntity.Type.Name == "Project")
            {
                riskFields = new  List<string>{ "AR_PRJ_OverallAlert",
                "AR_PRJ_Procurement_OverallScore",
                "AR_PRJ_ContractManagement_OverallScore",
                "AR_PRJ_Eligibility_OverallScore",
                "AR_PRJ_Performance_OverallScore",
                "AR_PRJ_Concentration_OverallScore",
                "AR_PRJ_Reasonability_OverallScore",
                "AR_PRJ_ReputationalFraudAlerts_OverallScore"
                };
                _cmUpdateCaseDetailsView.MappedValues = new Dictionary<string, string>();
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_OverallAlert", _T("m_overall"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_Procurement_OverallScore", _T("m_procurement"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_ContractManagement_OverallScore", _T("m_contractMgt"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_Eligibility_OverallScore", _T("m_elegibility"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_Performance_OverallScore", _T("m_performance"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_Concentration_OverallScore", _T("m_concentration"));
                // The Reasonability score is mapped to the m_other header, matching the column
                // order used by GetRiskEvolutionTable.
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_Reasonability_OverallScore", _T("m_other"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_PRJ_ReputationalFraudAlerts_OverallScore", _T("m_reputationAndFraud"));
            }
            else if (boEntity.Type.Name == "Contract")
            {
                riskFields = new List<string>{ "AR_CCT_OverallAlert",
                "AR_CCT_Procurement_OverallScore",
                "AR_CCT_ContractManagement_OverallScore",
                "AR_CCT_Eligibility_OverallScore",
                "AR_CCT_Performance_OverallScore",
                "AR_CCT_Concentration_OverallScore",
                "AR_CCT_Reasonability_OverallScore",
                "AR_CCT_ReputationalFraudAlerts_OverallScore"
                };
                _cmUpdateCaseDetailsView.MappedValues = new Dictionary<string, string>();
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_OverallAlert", _T("m_overall"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_Procurement_OverallScore", _T("m_procurement"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_ContractManagement_OverallScore", _T("m_contractMgt"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_Eligibility_OverallScore", _T("m_elegibility"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_Performance_OverallScore", _T("m_performance"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_Concentration_OverallScore", _T("m_concentration"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_Reasonability_OverallScore", _T("m_other"));
                _cmUpdateCaseDetailsView.MappedValues.Add("AR_CCT_ReputationalFraudAlerts_OverallScore", _T("m_reputationAndFraud"));
            }
            // Pdefs is rebuilt in list order with the definitions of those risk fields that the
            // entity type declares. Fields the type lacks are left out of Pdefs but still get a
            // cell below.
            _cmUpdateCaseDetailsView.Pdefs = new List<BOPropertyDef>();
            riskFields.ForEach(x =>
            {
                if (boEntity.Type.Properties.HasProperty(x))
                {
                    _cmUpdateCaseDetailsView.Pdefs.Add(boEntity.Type.Properties[x]);
                }
            });
            // Each risk field gets exactly one cell, so every row carries eight score cells that
            // line up with the columns. The cell holds the property value as a string, or - when
            // the property is absent or null. Example: if only AR_PRJ_OverallAlert is present,
            // with value 3, the row ends with 3 followed by seven -.
            foreach (var riskField in riskFields)
            {
                if (boProperties.ContainsKey(riskField))
                {
                    var prop = boProperties[riskField] ?? "-";
                    caseDetailsKeyValue.Add(riskField, prop != null ? prop.ToString() : "-");
                }
                else
                    caseDetailsKeyValue.Add(riskField, "-");
            }

            caseRiskEvolutionTable.Rows.Add(caseDetailsKeyValue.Values.ToArray());
        }

        /// <summary>
        /// Adds the initial-state row, then the current-state row, from the case's InitialBoEntity
        /// and TargetBoEntity. If the view or case is missing, or either entity is missing or has
        /// no properties, no row is added at all.
        /// </summary>
        private void LoadRiskEvolutionValuesFromBoCaseEntities(DataTable caseRiskEvolutionTable)
        {
            //Retrieve initial Case State Risk Evolution
            if (
                   _cmUpdateCaseDetailsView == null ||
                   _cmUpdateCaseDetailsView.CmCaseDetail == null ||
                   _cmUpdateCaseDetailsView.CmCaseDetail.InitialBoEntity == null ||
                   _cmUpdateCaseDetailsView.CmCaseDetail.InitialBoEntity.Properties == null ||
                   !_cmUpdateCaseDetailsView.CmCaseDetail.InitialBoEntity.Properties.Any() ||
                   _cmUpdateCaseDetailsView.CmCaseDetail.TargetBoEntity == null ||
                   _cmUpdateCaseDetailsView.CmCaseDetail.TargetBoEntity.Properties == null ||
                   !_cmUpdateCaseDetailsView.CmCaseDetail.TargetBoEntity.Properties.Any()
                )
            {
                return;
            }

            LoadRiskEvolutionTableRowValues(caseRiskEvolutionTable, _T("m_initialState"), _cmUpdateCaseDetailsView.CmCaseDetail.InitialBoEntity);
            LoadRiskEvolutionTableRowValues(caseRiskEvolutionTable, _T("m_currentState"), _cmUpdateCaseDetailsView.CmCaseDetail.TargetBoEntity);
        }

        /// <summary>
        /// Sends the comment held in the view for its case, and does nothing when the view has no
        /// comment. On success the history is fetched again and reloaded in the view; a false
        /// result shows m_defErrContact.
        /// </summary>
        public void AddComment()
        {
            var caseComment = _cmUpdateCaseDetailsView.CaseComment;
            if (caseComment != null)
            {
                var result = Messaging.CreateCmCaseComment(caseComment.CaseId, caseComment.CommentTitle, caseComment.CommentDescription);
                if (result)
                {
                    GetCaseElementsHistory();
                    _cmUpdateCaseDetailsView.LoadHistory();
                }
                else
                {
                    _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", string.Empty);
                }
            }
        }

        /// <summary>
        /// Same flow as AddComment, but the view's comment goes through UpdateCaseComment with its
        /// case id, title and description.
        /// </summary>
        public void UpdateCaseComment()
        {
            var caseComment = _cmUpdateCaseDetailsView.CaseComment;
            if (caseComment != null)
            {
                var result = Messaging.UpdateCaseComment(caseComment.CaseId, caseComment.CommentTitle, caseComment.CommentDescription);
                if (result)
                {
                    GetCaseElementsHistory();
                    _cmUpdateCaseDetailsView.LoadHistory();
                }
                else
                {
                    _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", string.Empty);
                }
            }
        }

        /// <summary>
        /// Saves an edited state-change reason. A missing case or reason, or a false result from
        /// the update, shows the translated m_defErrContact text and stops. Otherwise the history
        /// is refreshed and reloaded.
        /// </summary>
        public void EditReasonAction(CmStateChangeReason editStateChangeReason)
        {
            var currentCaseSelected = _cmUpdateCaseDetailsView.CmCaseDetail;
            if (currentCaseSelected == null || editStateChangeReason == null)
            {
                _cmUpdateCaseDetailsView.SetWarningMessage(_T("m_defErrContact"), string.Empty);
                return;
            }

            if (!Messaging.CmUpdateCaseStateChangeReason(editStateChangeReason))
            {
                _cmUpdateCaseDetailsView.SetWarningMessage(_T("m_defErrContact"), string.Empty);
                return;
            }
            GetCaseElementsHistory();
            _cmUpdateCaseDetailsView.LoadHistory();
        }
        /// <summary>
        /// Same pattern as AddComment, using the title and link held in the view's CaseLink.
        /// </summary>
        public void AddLink()
        {
            var caseLink = _cmUpdateCaseDetailsView.CaseLink;
            if (caseLink != null)
            {
                var result = Messaging.CreateCaseLink(caseLink.CaseId, caseLink.LinkTitle, caseLink.Link);
                if (result)
                {
                    GetCaseElementsHistory();
                    _cmUpdateCaseDetailsView.LoadHistory();
                }
                else
                {
                    _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", string.Empty);
                }
            }
        }

        /// <summary>
        /// Applies the clicked state action to the loaded case. The supervisor and assignment
        /// checks call the messaging layer before the null check, so they run even when the method
        /// then warns and returns. Each handled action sends UpdateCmCase, stores the returned case
        /// on the view and refreshes it. An exception shows its message under m_defErrContact.
        /// </summary>
        public void HandleCaseChangeEvolution()
        {
            string expectedMode = string.Empty, expectedConclusion = string.Empty;
            var currentSelectedCase  = _cmUpdateCaseDetailsView.CmCaseDetail;
            var stateActionClicked = _cmUpdateCaseDetailsView.UpdateStateAction;
            var isUserSupervisor = Messaging.IsUserCaseSupervisor(_cmUpdateCaseDetailsView.CaseId);
            var isUserAssigned = Messaging.IsUserAssignedToCase(_cmUpdateCaseDetailsView.CaseId);
            if (currentSelectedCase == null || stateActionClicked == null)
            {
                _cmUpdateCaseDetailsView.SetWarningMessage(_T("m_defErrContact"), string.Empty);
                return;
            }

            CmStateChangeReason stateChangeReason = null;

            switch (stateActionClicked.Action.Name)
            {
                // Assign and reassign need a user id from the view. Without one, the method warns
                // and returns before any update or reload. The latest title and description are
                // sent unchanged, and mask, mode and conclusion are sent empty.
                case "ACT_ASSIGN":
                case "ACT_REASSIGN":
                    var assignedUser = _cmUpdateCaseDetailsView.AssignedUserId;
                    stateChangeReason = _cmUpdateCaseDetailsView.StateActionChangeReason;
                    if (!assignedUser.HasValue)
                    {
                        _cmUpdateCaseDetailsView.SetWarningMessage(_T("m_defErrContact"), string.Empty);
                        return;
                    }

                    try
                    {
                        _cmUpdateCaseDetailsView.CmCaseDetail = Messaging.UpdateCmCase(currentSelectedCase.CaseId,
                            assignedUser, currentSelectedCase.LatestCaseInfo.CaseInfoTitle,
                            currentSelectedCase.LatestCaseInfo.CaseInfoDescription,
                            stateActionClicked.StateActionId,
                            stateActionClicked.TargetState.StateId,
                            stateActionClicked.Action.ActionId, string.Empty, string.Empty,string.Empty, stateChangeReason);
                        _cmUpdateCaseDetailsView.RefreshDetails();
                    }
                    catch (Exception Ex)
                    {
                        _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", Ex.Message.ToString());
                    }
                    break;

                // Accept sends no user. The mode comes from the case's latest black/white-listed
                // entry only when the target state is CLOSED, that entry has a mode and the user
                // supervises the case; otherwise the mode is empty. Example: a supervisor
                // accepting into CLOSED sends the entry's mode, while a non-supervisor sends an
                // empty mode for the same case.
                case "ACT_ACCEPT":

                    try
                    {
                        string mode = string.Empty;
                        if (stateActionClicked.TargetState != null && stateActionClicked.TargetState.StateId.HasValue &&
                            !string.IsNullOrEmpty(stateActionClicked.TargetState.Name) &&
                            stateActionClicked.TargetState.Name == "CLOSED" &&
                            stateActionClicked.Action != null && !string.IsNullOrEmpty(stateActionClicked.Action.Name) &&
                            stateActionClicked.Action.Name.Equals("ACT_ACCEPT") && _cmUpdateCaseDetailsView.CmCaseDetail.LatestBlackWhiteListedCase != null && !string.IsNullOrEmpty(_cmUpdateCaseDetailsView.CmCaseDetail.LatestBlackWhiteListedCase.Mode))
                        {
                            if (isUserSupervisor)
                            {
                                mode = _cmUpdateCaseDetailsView.CmCaseDetail.LatestBlackWhiteListedCase.Mode;
                            }
                        }

                        stateChangeReason = _cmUpdateCaseDetailsView.StateActionChangeReason;
                        _cmUpdateCaseDetailsView.CmCaseDetail = Messaging.UpdateCmCase(currentSelectedCase.CaseId,
                            null, currentSelectedCase.LatestCaseInfo.CaseInfoTitle,
                            currentSelectedCase.LatestCaseInfo.CaseInfoDescription,
                            stateActionClicked.StateActionId,
                            stateActionClicked.TargetState.StateId,
                            stateActionClicked.Action.ActionId, string.Empty, mode,string.Empty, stateChangeReason);
                        _cmUpdateCaseDetailsView.RefreshDetails();
                    }
                    catch (Exception Ex)
                    {
                        _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", Ex.Message.ToString());
                    }
                    break;

               
                // These actions send the view's Mode and CaseConclusion, each as an empty string
                // when null or empty, together with the view's state-change reason.
                case "ACT_CLOSING":
                case "ACT_REFUSE":
                case "ACT_REOPEN":
                case "ACT_CANCEL":
                case "ACT_DECLINE":
                    stateChangeReason = _cmUpdateCaseDetailsView.StateActionChangeReason;
                    expectedMode = !string.IsNullOrEmpty(_cmUpdateCaseDetailsView.Mode) ? _cmUpdateCaseDetailsView.Mode : string.Empty;
                    expectedConclusion = !string.IsNullOrEmpty(_cmUpdateCaseDetailsView.CaseConclusion) ? _cmUpdateCaseDetailsView.CaseConclusion : string.Empty;
                    if (stateChangeReason==null)
                    {
                        _cmUpdateCaseDetailsView.SetWarningMessage(_T("m_defErrContact"), string.Empty);
                    }

                    try
                    {
                   
                        _cmUpdateCaseDetailsView.CmCaseDetail = Messaging.UpdateCmCase(currentSelectedCase.CaseId, null, currentSelectedCase.LatestCaseInfo.CaseInfoTitle,
                            currentSelectedCase.LatestCaseInfo.CaseInfoDescription, stateActionClicked.StateActionId,
                            stateActionClicked.TargetState.StateId, stateActionClicked.Action.ActionId, string.Empty, expectedMode, expectedConclusion,stateChangeReason);
                        _cmUpdateCaseDetailsView.RefreshDetails();
                }
                    catch (Exception Ex)
                    {
                        _cmUpdateCaseDetailsView.SetWarningMessage("m_defErrContact", Ex.Message.ToString());
                }
                    break;
            }
            // Runs for any action name, including ones not listed. Load re-reads the case from the
            // server, replacing the CmCaseDetail stored above, and rebuilds access rights, history
            // and risk rows.
            Load();
            _cmUpdateCaseDetailsView.LoadHistory();
        }
        /// <summary>
        /// GetCaseDetails must store CmCaseDetail before the history and risk-evolution steps read
        /// it. SetStateActionsSecurityAccess fetches the case on its own, so it does not depend on
        /// that order.
        /// </summary>
        public void Load()
        {
            //state actions access
            SetStateActionsSecurityAccess();

            //user control rights
            _cmUpdateCaseDetailsView.SetUserSecurityAccess();

            //populate datatable with case details
            GetCaseDetails();

            //get history
            GetCaseElementsHistory();

            //Load risk evolution info
            GetRiskEvolution();

        }

        /// <summary>
        /// Enables state actions when the user has at least one role value above zero for the
        /// case's OpProgId and is also a case supervisor or assigned to the case. Example: roles
        /// {0, 2} plus assignment gives true, while roles {0} gives false either way. Without a
        /// case id, or when the case lookup returns null, AreStateActionsEnabled is left unchanged.
        /// </summary>
        public void SetStateActionsSecurityAccess()
        {
            MessagingError messagingError;
            if ( !_cmUpdateCaseDetailsView.CaseId.HasValue)
            {
                return;
            }

            var currentCase = Messaging.GetCaseInformation(_cmUpdateCaseDetailsView.CaseId, out messagingError);
            if (currentCase != null)
            {
                var userCmInfo = Messaging.GetCmUserInfo(null, new List<string> { currentCase.OpProgId });
                var canPerformAction = userCmInfo != null && userCmInfo.OpidRoleDict != null &&
                                        userCmInfo.OpidRoleDict.Any() && userCmInfo.OpidRoleDict.Values.Count(x => x > 0) > 0;

                var isUserSupervisor = Messaging.IsUserCaseSupervisor(_cmUpdateCaseDetailsView.CaseId);
                var isUserAssigned = Messaging.IsUserAssignedToCase(_cmUpdateCaseDetailsView.CaseId);

                _cmUpdateCaseDetailsView.AreStateActionsEnabled = (isUserSupervisor && canPerformAction) || (isUserAssigned && canPerformAction);

            }
        }

    }
}
