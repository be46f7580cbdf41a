/*
 * Validates the server's TLS certificate for the main window and routes case-management requests
 * to the right case windows. ValidateCertificate rejects a missing certificate or a name mismatch
 * outright, then gathers every chain status error into one warning. It can also dump each chain
 * element to the trace log. ContextTaskSendToCaseManagement first checks that the user holds a
 * usable case role, then reads the requested function from a parameter string. It dispatches to a
 * create dialog, the statistics view, a detail dialog or the case homepage. The Show methods reuse
 * an open instance found through WinLister, or build a new view with its controller, and refuse
 * anonymous sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.Utilities;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;

namespace Com.Sydevan.GET.ClientApp
{
	public sealed partial class FrameworkWindow : Form 
    {
        #region SSL Certificate Validation

        /// <summary>
        /// Has the signature of a RemoteCertificateValidationCallback; the connection proceeds only
        /// if this returns true.
        /// </summary>
        public bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            // Save for debug purposes
            if (sslChain == null)
            {
                // Filled only on the first call, while the field is still null, so later
                // handshakes never replace the chain captured from the first one.
                sslChain = new List<X509ChainElement>();
                foreach (var element in chain.ChainElements)
                {
                    sslChain.Add(element);
                }
            }

            // Each of the two trace entries is written on every call, before any check runs.
            TraceLog.Append(Severity.DEBUG, "ValidateCertificate({0})", certificate.Subject);
            TraceLog.Append(Severity.DEBUG, "\tError codes: {0}", errors);

            // A missing certificate or a host name mismatch each shows its own dialog and returns
            // false at once, before the chain is looked at.
            if ((errors & System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable) > 0)
            {
                TraceLog.Append(Severity.DEBUG, "Server certificate is not available!");
                GETMessageBox.Show("Secured Connection", "Certificate is not available", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if ((errors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) > 0)
            {
                TraceLog.Append(Severity.DEBUG, "Server certificate name mismatch!");
                GETMessageBox.Show("Secured Connection", "Certificate name mismatch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Every chain status other than NoError adds its text on a new line, so one dialog can
            // report several problems.
            bool isValid = true;
            StringBuilder errMsg = new StringBuilder();
            foreach (var status in chain.ChainStatus)
            {
                if (status.Status != X509ChainStatusFlags.NoError)
                {
                    errMsg.AppendLine(status.StatusInformation);
                    isValid = false;
                }
            }
            // This catches the case where no status entry is flagged but the policy still reports
            // chain errors. For example, statuses [NoError] with errors =
            // RemoteCertificateChainErrors gives isValid false and only the generic line.
            if (isValid && (errors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) > 0)
            {
                errMsg.AppendLine("Certificate chain could not be validated");
                isValid = false;
            }
            if (!isValid)
            {
                // The dialog is shown here but execution continues, so the dump below still runs
                // for a rejected chain.
                TraceLog.Append(Severity.DEBUG, "Certificate validation chain error: {0}", errMsg.ToString());
                GETMessageBox.Show("Secured Connection", errMsg.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Log certificate chain with validity and name
            if (MessagingSettings.DumpCertificateInformation)
            {
                // The indent marks depth along the chain: the first element has none, then "<-",
                // then "  <-", then "    <-", growing by two spaces per element.
                string indent = "";
                foreach (var element in chain.ChainElements)
                {
                    TraceLog.Append(Com.Sydevan.GET.AdminLayer.Severity.DEBUG, "{0}Chain element", indent);
                    TraceLog.Append(Com.Sydevan.GET.AdminLayer.Severity.DEBUG, "{1}Name={0}", element.Certificate.FriendlyName, indent);
                    TraceLog.Append(Com.Sydevan.GET.AdminLayer.Severity.DEBUG, "{1}Issuer={0}", element.Certificate.IssuerName, indent);
                    // The placeholder order differs from the lines around it: the two dates are
                    // {0} and {1}, and the indent is {2}.
                    TraceLog.Append(Com.Sydevan.GET.AdminLayer.Severity.DEBUG, "{2}Valid=from {0:yyyy-MM-dd} to {1:yyyy-MM-dd}", element.Certificate.NotBefore, element.Certificate.NotAfter, indent);
                    TraceLog.Append(Com.Sydevan.GET.AdminLayer.Severity.DEBUG, "{1}Algorithm={0}", element.Certificate.SignatureAlgorithm.FriendlyName, indent);
                    indent = string.IsNullOrEmpty(indent) ? "<-" : "  " + indent;
                }
            }
            TraceLog.Append(Com.Sydevan.GET.AdminLayer.Severity.DEBUG, "Certificate considered as valid");
            // Only isValid decides the outcome; the previous trace line is written whatever that
            // value is.
            return isValid;
        }

        #endregion  // SSL Certificate Validation

        private void menuCM_MyWallet_Click(object sender, EventArgs e)
        {
            // Passing an empty list makes the homepage open with a null Entity, so it is not tied
            // to any business object.
            ShowCaseManagementWindow(frameworkDockPanel, "welcome", new BOList(), null);
        }

        private void menuCM_CaseList_Click(object sender, EventArgs e)
        {
            // Also passes an empty list, so the statistics view opens with a null Entity.
            ShowCaseManagementStatisticsView(frameworkDockPanel, "list", new BOList(), null);
        }

        /// <summary>
        /// Entry point for case tasks. parms is a string of name=value pairs separated by ';', for
        /// example "fn=details;id=42". list supplies the entity or case, targetPanel is where
        /// windows dock, and cmFilter is passed on to the homepage view.
        /// </summary>
        private void ContextTaskSendToCaseManagement(string wndName, BOList list, string parms, DockPanel targetPanel, CaseMgmtFilter cmFilter)
        {
            #region "Check Permission"
            try
            {
                #region Check read permissions
                // Only the first list item is examined, and only if it is a BOEntity; otherwise
                // the user's general case info is fetched instead.
                BOEntity boEntity = list != null && list.Count() > 0 ? list[0] as BOEntity : null;
                CmUserInfo cmUserInfo = null;
                bool success = true;
                if (boEntity != null)
                {
                    cmUserInfo = CaseManagementCommon.GetCmRoleFromUsrAndEntity(boEntity);
                    // Access requires at least one role value above -1. For example, {A:-1, B:2}
                    // passes and {A:-1} fails.
                    success = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Any()
                        && cmUserInfo.OpidRoleDict.Values.Count(x => x > -1) > 0;
                }
                else
                {
                    cmUserInfo = Messaging.GetCmUserInfo(null);
                    success = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Any()
                        && cmUserInfo.OpidRoleDict.Values.Count(x => x > -1) > 0;
                }
                // A failed permission check returns silently, with no message to the user.
                if (!success)
                    return;
                #endregion
            #endregion
                // If a filter is present it is appended as "+filter". For example,
                // "fn=create;filter=open" gives "create+open", which matches none of the named
                // tasks below and falls through to the homepage.
                Parameters parameters = new Parameters(parms, ';', "=");
                string function = parameters["fn"];
                string filter = parameters["filter"];
                if (!String.IsNullOrEmpty(filter))
                    function += string.Format("+{0}", filter);

                CmCase curCase = null;
                MessagingError me = null;
                //Open CaseManagementCreateCaseView

                if (function.ToLower().Equals(CaseManagementTaskEnum.create.ToString()))
                {
                    // The overload is picked by the exact runtime type of the panel's active
                    // document, since GetType().Equals does not match subclasses. If no type
                    // matches, nothing opens, but the method still returns.
                    if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(DashboardWindow2)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as DashboardWindow2);
                    }
                    else if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(WelcomeWindow)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as WelcomeWindow);
                    }
                    else if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(Com.Sydevan.GET.ClientApp.Windows.Specific.WelcomeWindowEC)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as Com.Sydevan.GET.ClientApp.Windows.Specific.WelcomeWindowEC);
                    }
                    else if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(EntityBusinessCardWindow2)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as EntityBusinessCardWindow2);
                    }
                    else if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(EntitySearchWindow)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as EntitySearchWindow);
                    }
                    else if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(BasketWindow)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as BasketWindow);
                    }
                    else if (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(GenericGraphWindow)))
                    {
                        ShowCreateCaseWindow(true, boEntity, targetPanel.ActiveContent as GenericGraphWindow);
                    }

                    return;
                }

                // The statistics view receives the original list, so its first item becomes the
                // view's entity.
                if (function.ToLower() == CaseManagementTaskEnum.stats.ToString())
                {
                    ShowCaseManagementStatisticsView(targetPanel, function, list, null);
                    return;
                }

                if (function.ToLower().Equals(CaseManagementTaskEnum.details.ToString()))
                {
                    // The case id comes from an explicit "id" parameter first, then from the first
                    // list item. Int32.Parse throws on non-numeric text, and that exception, like
                    // the CaseManagementException below, is handled by the catch at the end.
                    int? caseid = null;

                    if (parameters.ContainsParameter("id"))
                    {
                        caseid = Int32.Parse(parameters["id"]);
                    }
                    else if (list.Count > 0)
                    {
                        caseid = list[0].CaseID;
                    }
                    else
                    {
                        throw new CaseManagementException("No case identifier passed!");
                    }

                    // Reached when the first list item carries a null CaseID.
                    if (!caseid.HasValue)
                    {
                        GETMessageBox.Show(_T("m_CMGT_CaseNotFoundOrInaccessible"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The messaging error returned through me is not inspected; a null case is
                    // handled further down instead.
                    curCase = Messaging.GetCaseInformation(caseid, out me);


                    if (list == null)
                        list = new BOList();
                    // The list is emptied so that, if the homepage is opened later, it holds only
                    // the fetched case's target entity.
                    list.Clear();


                    if (curCase != null)
                    {
                        // When the case has both an id and a target entity, a modal detail dialog
                        // opens for the matching active document type. The method then returns
                        // even if no type matched.
                        if (curCase.CaseId.HasValue && (curCase.TargetBoEntity != null))
                        {
                            if (targetPanel.ActiveContent.GetType().Equals(typeof(DashboardWindow2))){
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(DashboardWindow2)) ? targetPanel.ActiveContent as DashboardWindow2 : null));
                            }else if (targetPanel.ActiveContent.GetType().Equals(typeof(WelcomeWindow)))
                            {
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(WelcomeWindow)) ? targetPanel.ActiveContent as WelcomeWindow : null));
                            } else if (targetPanel.ActiveContent.GetType().Equals(typeof(EntityBusinessCardWindow2)))
                            {
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(EntityBusinessCardWindow2)) ? targetPanel.ActiveContent as EntityBusinessCardWindow2 : null));
                            }else if (targetPanel.ActiveContent.GetType().Equals(typeof(Com.Sydevan.GET.ClientApp.Windows.Specific.WelcomeWindowEC)))
                            {
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(Com.Sydevan.GET.ClientApp.Windows.Specific.WelcomeWindowEC)) ? targetPanel.ActiveContent as EntityBusinessCardWindow2 : null));
                            }else if (targetPanel.ActiveContent.GetType().Equals(typeof(EntitySearchWindow)))
                            {
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(EntitySearchWindow)) ? targetPanel.ActiveContent as EntitySearchWindow : null));
                            }else if (targetPanel.ActiveContent.GetType().Equals(typeof(BasketWindow)))
                            {
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(BasketWindow)) ? targetPanel.ActiveContent as BasketWindow : null));
                            }else if (targetPanel.ActiveContent.GetType().Equals(typeof(GenericGraphWindow)))
                            {
                                ShowCaseDetailWindow(true, curCase.TargetBoEntity as BOEntity, (targetPanel != null && targetPanel.ActiveContent != null && targetPanel.ActiveContent.GetType().Equals(typeof(GenericGraphWindow)) ? targetPanel.ActiveContent as GenericGraphWindow : null));
                            }

                            return;
                        }
                    }

                    // Reached with a case that lacks an id or a target entity; that target, which
                    // may be null, becomes the homepage's only list item.
                    if (curCase != null)
                    {
                        list.Add(curCase.TargetBoEntity);
                    }
                    else
                    {
                        GETMessageBox.Show(_T("m_CMGT_CaseNotFoundOrInaccessible"),
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Default route: any function other than create, stats or a fully resolved details
                // request, including a function carrying a "+filter" suffix.
                ShowCaseManagementWindow(targetPanel, function, list, curCase, cmFilter);
            }
            catch (Exception ex)
            {
                // Any exception from parsing, lookup or window creation ends up in the exception
                // dialog rather than escaping the menu handler.
                ManageExceptionDialog(ex);
            }
        }

        /// <summary>
        /// Each call builds a fresh detail view, stored in casedetailWnd, and a controller bound to
        /// it. The dialog is shown only when the flag is true and the entity is non-null, and the
        /// owning window is refreshed after the modal dialog closes.
        /// </summary>
        private void ShowCaseDetailWindow(bool p, BOEntity bOEntity, GenericGraphWindow genericGraphWindow)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            CaseManagementUpdateCaseDetailsController caseDetailsController = new CaseManagementUpdateCaseDetailsController(casedetailWnd);
            if (p && bOEntity != null)
            {
                casedetailWnd.Entity = bOEntity;
                casedetailWnd.CaseId = bOEntity.CaseID;
                casedetailWnd.ShowDialog();
                if (genericGraphWindow != null)
                    genericGraphWindow.Refresh();
            }
        }

        /// <summary>
        /// The entity may be null, because the caller passes null when the list is empty, and the
        /// dialog is still shown. genericGraphWindow is refreshed without a null check, so it must
        /// be non-null whenever p is true.
        /// </summary>
        private void ShowCreateCaseWindow(bool p, BOEntity bOEntity, GenericGraphWindow genericGraphWindow)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            CaseManagementCreateCaseController createController = new CaseManagementCreateCaseController(createcaseWnd);
            if (p)
            {
                createcaseWnd.Entity = bOEntity;
                createcaseWnd.ShowDialog();
                genericGraphWindow.Refresh();
            }
        }

        /// <summary>
        /// Same flow as the graph-window overload: a modal detail dialog, then a refresh of the
        /// basket window if one was given.
        /// </summary>
        private void ShowCaseDetailWindow(bool show, BOEntity bOEntity, BasketWindow basketWindow)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            CaseManagementUpdateCaseDetailsController caseDetailsController = new CaseManagementUpdateCaseDetailsController(casedetailWnd);
            if (show && bOEntity != null)
            {
                casedetailWnd.Entity = bOEntity;
                casedetailWnd.CaseId = bOEntity.CaseID;
                casedetailWnd.ShowDialog();
                if (basketWindow != null)
                    basketWindow.Refresh();
            }
        }

        /// <summary>
        /// As with the graph overload, basketWindow is refreshed without a null check, so it must
        /// be non-null when show is true.
        /// </summary>
        private void ShowCreateCaseWindow(bool show, BOEntity bOEntity, BasketWindow basketWindow)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            CaseManagementCreateCaseController createCaseController = new CaseManagementCreateCaseController(createcaseWnd);
            if (show)
            {
                createcaseWnd.Entity = bOEntity;
                createcaseWnd.ShowDialog();
                basketWindow.Refresh();
            }
        }

        /// <summary>
        /// Keeps a single homepage instance. An open one is reused and reloaded; otherwise a new
        /// view and controller are created and docked into targetPanel.
        /// </summary>
        private void ShowCaseManagementWindow(DockPanel targetPanel, string function, BOList list, CmCase curCase, CaseMgmtFilter cmFilter = null)
        {
            //Check if this is an anonymous session
            MessagingError me;
            // An anonymous session gets a NOT_CONFIGURED messaging error routed through the usual
            // error handling, and no window opens.
            if (Messaging.GetSessionStatus(false) == Messaging.SessionStatus.ANONYMOUS)
            {
                me = new MessagingError(ResponseStatus.NOT_CONFIGURED, null, null, 0);
                ManageMessagingError(me, 0);
                return;
            }

            // Only the first open instance is used, even if several are found.
            IList<CaseManagementHomepageView> wind = WinLister.FindForm<CaseManagementHomepageView>();
            CaseManagementHomepageView wnd = null;
            if (wind.Count > 0)
            {
                // the window is already instantiated
                wnd = wind[0];
                // The filter is cleared first, so a filter from an earlier call is not left on the
                // reused window.
                wnd.CmFilter = null;

                //----------for temporal filtering--------
                if (cmFilter != null)
                {
                    // With a filter, the existing window is shown where it already is, not
                    // re-docked into targetPanel, and ReloadExternal applies the temporal filter.
                    wnd.CmFilter = cmFilter;
                    wnd.Entity = list.Count > 0 ? list[0] as BOEntity : null;
                    wnd.Show();
                    wnd.ApplyTemporalFilter = cmFilter != null ? true : false;
                    wnd.ReloadExternal();
                    return;
                }
                else if (wind[0] != null)
                {
                    // Without a filter, the temporal filter is switched off and the window is
                    // shown in targetPanel and reloaded with a plain Reload.
                    wnd.CmFilter = null;
                    wnd.ApplyTemporalFilter = false;
                    wnd.Entity = list.Count > 0 ? list[0] as BOEntity : null;
                    wnd.Show(targetPanel);
                    wnd.Reload();

                    return;
                }
            }
            else
            {
                // A new window gets its filter, entity and ApplyTemporalFilter flag set before it
                // is shown; no reload call is made here.
                wnd = new CaseManagementHomepageView();// it is the case that the window was not initialized previously
                wnd.CmFilter = null;
                if (cmFilter != null)
                {
                    wnd.CmFilter = cmFilter;
                }
                wnd.Entity = list.Count > 0 ? list[0] as BOEntity : null;
                CaseManagementHomePageController ctrl = new CaseManagementHomePageController(wnd);
                wnd.ApplyTemporalFilter = cmFilter != null ? true : false;
                wnd.Show(targetPanel);
            }
        }

        /// <summary>
        /// Keeps a single statistics view, with the same anonymous-session guard as the homepage.
        /// An open instance only gets its entity replaced and is shown in place, without being
        /// docked into targetPanel.
        /// </summary>
        private void ShowCaseManagementStatisticsView(DockPanel targetPanel, string function, BOList list, CmCase curCase)
        {
            MessagingError me;
            if (Messaging.GetSessionStatus(false) == Messaging.SessionStatus.ANONYMOUS)
            {
                me = new MessagingError(ResponseStatus.NOT_CONFIGURED, null, null, 0);
                ManageMessagingError(me, 0);
                return;
            }
            IList<CaseManagementStatisticsView> wind = WinLister.FindForm<CaseManagementStatisticsView>();
            if (wind.Count > 0)
            {
                CaseManagementStatisticsView statsWnd = wind[0];
                statsWnd.Entity = list.Count > 0 ? list[0] as BOEntity : null;
                statsWnd.Show();
                return;
            }

            // The controller is created with the new view before Show docks it into targetPanel.
            CaseManagementStatisticsView statsWndNew = new CaseManagementStatisticsView();
            statsWndNew.Entity = list.Count > 0 ? list[0] as BOEntity : null;
            CaseManagementStatisticsController stats = new CaseManagementStatisticsController(statsWndNew);
            statsWndNew.Show(targetPanel);
        }
    }
}
