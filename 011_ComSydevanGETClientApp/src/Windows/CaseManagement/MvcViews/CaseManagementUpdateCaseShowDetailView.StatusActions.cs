using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.Reporting.Processing;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Docking;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmUpdateCaseDetailsView
    {
        #region Common Methods

        #region Case Status Actions

        /// <summary>
        /// Reject Case (CaseManagementCommandTypesEnum.CloseCase)
        /// </summary>
        private void ActionClosingCase()
        {
            var whiteBlackListCaseForm = new WhiteBlackListCaseManagementView();

            var caseManagementWBCaseController = new CaseManagementWBCaseController(whiteBlackListCaseForm);

            // ShowDialog blocks until the form closes. Anything other than OK counts as cancelled.
            var result = whiteBlackListCaseForm.ShowDialog().Equals(DialogResult.OK);
            CmStateChangeReason caseChangedReason = null;

            // A closing is recorded only if the dialog returned OK and both a list mode and a
            // conclusion were given. In every other case nothing is stored and the controller is
            // not called.
            if (result &&
                !string.IsNullOrEmpty(whiteBlackListCaseForm.Mode) &&
                !string.IsNullOrEmpty(whiteBlackListCaseForm.CaseConclusion))
            {
                // Mode and CaseConclusion are copied to the view before the reason is built,
                // because the details below read these properties.
                Mode = whiteBlackListCaseForm.Mode;
                CaseConclusion = whiteBlackListCaseForm.CaseConclusion;

                // A reason is built only for a user assigned to the case. Otherwise
                // StateActionChangeReason is set to null below, but the controller is still called
                // with the new Mode and CaseConclusion.
                if (CaseId != null && Messaging.IsUserAssignedToCase(
                    CaseId == null ? (long?) null : Convert.ToInt64(CaseId)))
                {
                    var caseAssignedUserLogin = Messaging.GetUserDetails(null, CaseId);

                    caseChangedReason = new CmStateChangeReason
                    {
                        CaseId =CmCaseDetail.CaseId.HasValue ? Convert.ToInt64(CmCaseDetail.CaseId.Value) : (long?) null,
                        CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,

                        CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                            {
                                new CmStateChangeDetail
                                {
                                    // The detail order is conclusion reason, list proposal, status
                                    // change, then an optional description change. Only the
                                    // conclusion is marked editable.
                                    ChangeDetailAction =
                                        CmStatusChangeActionEnum
                                            .F.ToString(),
                                    ChangeDetailReasonProperty =
                                        GenerateReasonXmlDetails
                                            ("ChangeDetailReasonProperty",
                                             CaseConclusion),
                                    IsEditable = true
                                },
                                new CmStateChangeDetail
                                {
                                    ChangeDetailAction =
                                        (Mode.Equals(
                                            BlackWhiteListEnum.W.ToString())
                                             ? CmStatusChangeActionEnum.L.ToString()
                                             : CmStatusChangeActionEnum.O.ToString()),
                                    ChangeDetailReasonProperty =
                                        GenerateWhiteBlackListProposalXmlDetails
                                            ("ChangeDetailReasonProperty",
                                             Mode)
                                },
                                new CmStateChangeDetail
                                {
                                    ChangeDetailAction =
                                        CmStatusChangeActionEnum.C.ToString(),
                                    ChangeDetailReasonProperty =
                                        GenerateCaseStatusChangeXmlDetails
                                            ("ChangeDetailReasonProperty",
                                             UpdateStateAction.CurrentState.
                                                 Name.ToLower(),
                                             UpdateStateAction.TargetState.
                                                 Name.ToLower())
                                }
                            }
                    };

                    // A null result means the description did not change, so no detail is added.
                    // When present, it always goes last.
                    CmStateChangeDetail caseDescriptionDetail = HandleCaseDescriptionChanges();

                    if (caseDescriptionDetail != null)
                    {
                        caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                    }
                }

                // The reason is stored before HandleCaseChangeEvolution runs. Every action keeps
                // this order.
                StateActionChangeReason = caseChangedReason;

                _caseManagementController.HandleCaseChangeEvolution();
            }

            // The dialog is closed and disposed on every path, including cancel and incomplete
            // input.
            whiteBlackListCaseForm.Close();
            whiteBlackListCaseForm.Dispose();
        }

        /// <summary>
        /// Refuse Case (CaseManagementCommandTypesEnum.RefuseCase)
        /// </summary>
        private void ActionRefuseCase()
        {
            var confirmationReasonMessage = String.Empty;
            
            // The reason text is returned through the out parameter and is required to be
            // non-empty.
            var result = CmTextInputBox.Show(this,
                                        _T("m_cmrefusecase_title"),
                                        _T("m_cmrefusecase_reason"), null,
                                        3000, false,
                                        out confirmationReasonMessage).Equals(
                                            DialogResult.OK);

            // Cancel, or an empty reason, leaves the case untouched and skips the controller call.
            if (result && !string.IsNullOrEmpty(confirmationReasonMessage))
            {                
                CmStateChangeReason caseChangedReason = new CmStateChangeReason
                {
                    CaseId = CmCaseDetail.CaseId == null ? (long?) null : Convert.ToInt64(CmCaseDetail.CaseId),
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                     {                       
                            new CmStateChangeDetail
                            {
                                // The refusal reason is the editable detail. The status-change
                                // detail records the current and target state names in lower case.
                                ChangeDetailAction =                                    
                                    CmStatusChangeActionEnum.H.ToString(),
                                ChangeDetailReasonProperty =
                                    GenerateReasonXmlDetails
                                        ("ChangeDetailReasonProperty",
                                         confirmationReasonMessage),
                                IsEditable = true
                            },
                            new CmStateChangeDetail
                            {
                                ChangeDetailAction = CmStatusChangeActionEnum.C.ToString(),
                                ChangeDetailReasonProperty =
                                    GenerateCaseStatusChangeXmlDetails
                                        ("ChangeDetailReasonProperty",
                                         UpdateStateAction.CurrentState.Name.
                                             ToLower(),
                                         UpdateStateAction.TargetState.Name.ToLower())
                            }
                        }
                };

                CmStateChangeDetail caseDescriptionDetail = HandleCaseDescriptionChanges();

                if (caseDescriptionDetail != null)
                {
                    caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                }

                StateActionChangeReason = caseChangedReason;

                _caseManagementController.HandleCaseChangeEvolution();
            }
        }

        /// <summary>
        /// Decline Case (CaseManagementCommandTypesEnum.DeclineCase)
        /// </summary>
        private void ActionDeclineCase()
        {
            var confirmationReasonMessage = String.Empty;
            
            var result = CmTextInputBox.Show(this,
                                        _T("m_cmdeclinecase_title"),
                                        _T("m_cmdeclinecase_reason"), null,
                                        3000, false,
                                        out confirmationReasonMessage).Equals(
                                            DialogResult.OK);

            // The decline goes ahead only with OK and a non-empty reason.
            if (result && !string.IsNullOrEmpty(confirmationReasonMessage))
            {
                var combine = false;
                // The assigned user or the case supervisor may combine. Other users always record
                // the plain target state.
                if(CaseId != null && 
                    (Messaging.IsUserAssignedToCase(CaseId == null ? (long?) null : Convert.ToInt64(CaseId)) ||
                     Messaging.IsUserCaseSupervisor(CaseId == null ? (long?) null : Convert.ToInt64(CaseId))) &&
                     CmCaseDetail.LatestCaseChange.StateAction.CurrentState.Name == "CLOSING")
                {
                    // Combining applies only when the case's latest change is in CLOSING and the
                    // user is assigned to or supervises the case. It is true when at least one
                    // earlier change detail, across all recorded reasons, has reason text
                    // containing the name of CmStatusChangeDetailsEnum.L or O. This is a substring
                    // test on ChangeDetailReasonProperty.ToString(), so any detail whose text
                    // includes that name counts.
                    combine =
                        CmCaseDetail.StateChangeReasonList.SelectMany(x => x.CmCaseStateChangeDetailList).Distinct().Where(
                            y =>
                            y.ChangeDetailReasonProperty.ToString().Contains(
                                CmStatusChangeDetailsEnum.L.ToString()) ||
                            y.ChangeDetailReasonProperty.ToString().Contains(
                                CmStatusChangeDetailsEnum.O.ToString())).Count() >=
                        1;
                }
                // When combine is true, the recorded new status is "closure" instead of the
                // workflow target state. For example, a decline from CLOSING after an earlier list
                // proposal records "closing" to "closure", not "closing" to the target name.
                var caseStatus =
                    combine ? CmStatusEnum.Closure.ToString().ToLower() : UpdateStateAction.TargetState.Name.ToLower();
                CmStateChangeReason caseChangedReason = new CmStateChangeReason
                {
                    CaseId = CmCaseDetail.CaseId == null ? (long?) null : Convert.ToInt64(CmCaseDetail.CaseId),
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                     {                       
                            new CmStateChangeDetail
                            {
                                // The decline reason is editable. The second detail carries either
                                // the target state or "closure".
                                ChangeDetailAction =                                    
                                    CmStatusChangeActionEnum.P.ToString(),
                                ChangeDetailReasonProperty =
                                    GenerateReasonXmlDetails
                                        ("ChangeDetailReasonProperty",
                                         confirmationReasonMessage),
                                IsEditable = true
                            },
                            new CmStateChangeDetail
                            {
                                ChangeDetailAction = CmStatusChangeActionEnum.C.ToString(),
                                ChangeDetailReasonProperty =
                                    GenerateCaseStatusChangeXmlDetails
                                        ("ChangeDetailReasonProperty",
                                        UpdateStateAction.CurrentState.Name.ToLower(),
                                     caseStatus)
                            }
                        }
                };

                CmStateChangeDetail caseDescriptionDetail = HandleCaseDescriptionChanges();

                if (caseDescriptionDetail != null)
                {
                    caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                }

                StateActionChangeReason = caseChangedReason;

                _caseManagementController.HandleCaseChangeEvolution();
            }
        }

        /// <summary>
        /// Reopen Case (CaseManagementCommandTypesEnum.ReopenCase)
        /// </summary>
        private void ActionReopenCase()
        {
            var confirmationReasonMessage = String.Empty;            
            
            var result = CmTextInputBox.Show(this,
                                        _T("m_cmreopencase_title"),
                                        _T("m_cmreopencase_reason"), null,
                                        3000, false,
                                        out confirmationReasonMessage).Equals(
                                            DialogResult.OK);

            // The reopen goes ahead only with OK and a non-empty reason.
            if (result && !string.IsNullOrEmpty(confirmationReasonMessage))
            {                
                CmStateChangeReason caseChangedReason = new CmStateChangeReason
                {
                    CaseId = CmCaseDetail.CaseId == null ? (long?) null : Convert.ToInt64(CmCaseDetail.CaseId),
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                     {         
                            new CmStateChangeDetail
                            {
                                // The reopen reason is editable and is followed by the
                                // current-to-target status change.
                                ChangeDetailAction =                                    
                                    CmStatusChangeActionEnum.M.ToString(),
                                ChangeDetailReasonProperty =
                                    GenerateReasonXmlDetails
                                        ("ChangeDetailReasonProperty",
                                         confirmationReasonMessage),
                                IsEditable = true
                            },
                            new CmStateChangeDetail
                            {
                                ChangeDetailAction = CmStatusChangeActionEnum.C.ToString(),
                                ChangeDetailReasonProperty =
                                    GenerateCaseStatusChangeXmlDetails
                                        ("ChangeDetailReasonProperty",
                                         UpdateStateAction.CurrentState.Name.
                                             ToLower(),
                                         UpdateStateAction.TargetState.Name.ToLower())
                            }
                        }
                };

                CmStateChangeDetail caseDescriptionDetail = HandleCaseDescriptionChanges();

                if (caseDescriptionDetail != null)
                {
                    caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                }

                StateActionChangeReason = caseChangedReason;

                _caseManagementController.HandleCaseChangeEvolution();
            }
        }

        /// <summary>
        /// Cancel Case (CaseManagementCommandTypesEnum.CancelCase)
        /// </summary>
        private void ActionCancelCase()
        {            
            var confirmationReasonMessage = String.Empty;

            var result = CmTextInputBox.Show(this,
                                        _T("m_cmcancelcase_title"),
                                        _T("m_cmcancelcase_reason"), null,
                                        3000, false,
                                        out confirmationReasonMessage).Equals(
                                            DialogResult.OK);

            // The cancel goes ahead only with OK and a non-empty reason.
            if (result && !string.IsNullOrEmpty(confirmationReasonMessage))
            {                
                CmStateChangeReason caseChangedReason = new CmStateChangeReason
                {
                    CaseId = CmCaseDetail.CaseId == null ? (long?) null : Convert.ToInt64(CmCaseDetail.CaseId),
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,

                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                            {                       
                                new CmStateChangeDetail
                                {
                                    // The cancel reason is editable and is followed by the
                                    // current-to-target status change.
                                    ChangeDetailAction =                                    
                                        CmStatusChangeActionEnum.R.ToString(),
                                    ChangeDetailReasonProperty =
                                        GenerateReasonXmlDetails
                                            ("ChangeDetailReasonProperty",
                                             confirmationReasonMessage),
                                    IsEditable = true
                                }, 
                                new CmStateChangeDetail
                                {
                                    ChangeDetailAction = CmStatusChangeActionEnum.C.ToString(),
                                    ChangeDetailReasonProperty =
                                        GenerateCaseStatusChangeXmlDetails
                                            ("ChangeDetailReasonProperty",
                                             UpdateStateAction.CurrentState.Name.
                                                 ToLower(),
                                             UpdateStateAction.TargetState.Name.ToLower())
                                }

                                                            }
                };

                CmStateChangeDetail caseDescriptionDetail= HandleCaseDescriptionChanges();

                if (caseDescriptionDetail != null)
                {
                    caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                }

                StateActionChangeReason = caseChangedReason;

                _caseManagementController.HandleCaseChangeEvolution();
            }
        }

        /// <summary>
        /// Accept Case (CaseManagementCommandTypesEnum.AcceptCase)
        /// </summary>
        private void ActionAcceptCase()
        {
            // This stays null when neither branch applies, for example when the user is neither
            // assigned nor supervisor, or is a supervisor with no list proposal while in CLOSING.
            // It is still assigned and the controller is still called in that case.
            CmStateChangeReason caseChangedReason = null;

            bool combine; 
            // The first branch is for the assigned user while the case's latest change is in
            // ASSIGNED. The state names are compared as upper-case literals.
            if (CaseId != null && Messaging.IsUserAssignedToCase(CaseId == null ? (long?) null : Convert.ToInt64(CaseId)) &&
                CmCaseDetail.LatestCaseChange.StateAction.CurrentState.Name == "ASSIGNED")
            {
                // This uses the same list-proposal test as the decline action. For an assigned
                // user accepting from ASSIGNED, an earlier list proposal makes the recorded new
                // status "closure".
                combine =
                      CmCaseDetail.StateChangeReasonList.SelectMany(x => x.CmCaseStateChangeDetailList).Distinct().Where(
                          y =>
                          y.ChangeDetailReasonProperty.ToString().Contains(
                              CmStatusChangeDetailsEnum.L.ToString()) ||
                          y.ChangeDetailReasonProperty.ToString().Contains(
                              CmStatusChangeDetailsEnum.O.ToString())).Count() >=
                      1;
                // This is the user returned for the case. Its name goes into the acceptance
                // detail.
                var userDetails = Messaging.GetUserDetails(null, CaseId);
                // Only the recorded status text changes here. UpdateStateAction itself is left as
                // it is.
                var caseStatus =
                    combine ? CmStatusEnum.Closure.ToString().ToLower() : UpdateStateAction.TargetState.Name.ToLower();

                caseChangedReason = new CmStateChangeReason
                {
                    CaseId = CmCaseDetail.CaseId == null ? (long?) null : Convert.ToInt64(CmCaseDetail.CaseId),
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,

                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                             {                       
                                 new CmStateChangeDetail
                                 {
                                     // The acceptor's name is stored as last name, a space, then
                                     // first name, for example "Smith John".
                                     ChangeDetailAction =                                    
                                         CmStatusChangeActionEnum.D.ToString(),
                                     ChangeDetailReasonProperty =
                                         GenerateCaseAcceptedXmlDetails
                                             ("ChangeDetailReasonProperty",
                                              userDetails.LastName + " " +
                                              userDetails.FirstName)
                                 }, 
                                 new CmStateChangeDetail
                                 {
                                     ChangeDetailAction = CmStatusChangeActionEnum.C.ToString(),
                                     ChangeDetailReasonProperty =
                                         GenerateCaseStatusChangeXmlDetails
                                             ("ChangeDetailReasonProperty",
                                              UpdateStateAction.CurrentState.
                                                  Name.ToLower(),
                                              caseStatus)
                                 }
                             }
                };

                // A description change, if any, is appended after the acceptance and status
                // details.
                CmStateChangeDetail caseDescriptionDetail = HandleCaseDescriptionChanges();

                if (caseDescriptionDetail != null)
                {
                    caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                }
            }
            else if (CaseId != null && Messaging.IsUserCaseSupervisor(CaseId == null ? (long?) null : Convert.ToInt64(CaseId)))
            {
                // A supervisor gets a reason only when a black or white list proposal with a
                // non-empty Mode exists and the latest change is in CLOSING.
                if (CmCaseDetail.LatestBlackWhiteListedCase != null && !string.IsNullOrEmpty(CmCaseDetail.LatestBlackWhiteListedCase.Mode) &&
                    CmCaseDetail.LatestCaseChange.StateAction.CurrentState.Name.Equals("CLOSING"))
                {
                    if (CmCaseDetail.LatestBlackWhiteListedCase != null && !string.IsNullOrEmpty(CmCaseDetail.LatestBlackWhiteListedCase.Mode))
                    {
                        caseChangedReason = new CmStateChangeReason
                        {
                            CaseId = CmCaseDetail.CaseId == null ? (long?) null : Convert.ToInt64(CmCaseDetail.CaseId),
                            CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,

                            CmCaseStateChangeDetailList = new List<CmStateChangeDetail>
                                    {                       
                                     new CmStateChangeDetail
                                     {
                                         // If Mode equals the name of BlackWhiteListEnum.W, action
                                         // K is used. Any other non-empty Mode gives J.
                                         ChangeDetailAction =
                                             CmCaseDetail.LatestBlackWhiteListedCase.Mode.Equals(
                                                 BlackWhiteListEnum.W.ToString())
                                                 ? CmStatusChangeActionEnum.K.ToString()
                                                 : CmStatusChangeActionEnum.J.ToString(),
                                         ChangeDetailReasonProperty =
                                             GenerateWhiteBlackListAcceptXmlDetails
                                                 ("ChangeDetailReasonProperty",
                                                  CmCaseDetail.LatestBlackWhiteListedCase.Mode),
                                         IsEditable = true
                                     }, 
                                     new CmStateChangeDetail
                                     {
                                         ChangeDetailAction = CmStatusChangeActionEnum.C.ToString(),
                                         ChangeDetailReasonProperty =
                                             GenerateCaseStatusChangeXmlDetails
                                                 ("ChangeDetailReasonProperty",
                                                  UpdateStateAction.CurrentState.Name.ToLower(),
                                                  UpdateStateAction.TargetState.Name.ToLower())
                                     }
                                     }
                        };

                        // A description change, if any, is appended after the list acceptance and
                        // status details.
                        CmStateChangeDetail caseDescriptionDetail = HandleCaseDescriptionChanges();

                        if (caseDescriptionDetail != null)
                        {
                            caseChangedReason.CmCaseStateChangeDetailList.Add(caseDescriptionDetail);
                        }
                    }
                }
            }
            // This runs for every path of the accept action, including the one where no reason was
            // built.
            StateActionChangeReason = caseChangedReason;

            _caseManagementController.HandleCaseChangeEvolution();
        }

        #endregion Case Status Actions

        #endregion Common Methods
    }
}
