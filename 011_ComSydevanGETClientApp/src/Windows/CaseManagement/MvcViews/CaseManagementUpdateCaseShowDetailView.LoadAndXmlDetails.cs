/*
 * Drives the case-detail window's load sequence, its description editing and history grid
 * formatting, its navigation to the target entity's business card and its printed report. It also
 * builds the small XML detail strings that describe case events. On load, the window decides
 * whether the description is editable, then runs the controller's Load on a background worker and
 * refreshes the risk evolution, details, event wiring and translations once that finishes. The
 * Generate*XmlDetails methods fill a DictionaryXmlHelper with key/value pairs, usually a marker
 * key whose value is its own name plus the event data. All of them serialise through
 * GenerateAndGetXmlStringFromHelper, and free text is Base64-encoded before it is stored.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientComponents;
using CmCaseManagement = Com.Sydevan.GET.ClientComponents.CmCaseManagement;

using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Reports;
#endregion

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmView, ICmUpdateCaseDetailsView
    {
        /// <summary>
        /// Keeps _caseDescription in step with the text box and toggles the save button. Empty text
        /// shows the button but disables it. Non-empty text enables it only when it differs from
        /// the stored description after Base64 decoding. Text equal to the stored value leaves the
        /// button as it was, so it is not disabled again here.
        /// </summary>
        private void txtDescription_TextChanged(object sender, EventArgs e)
        {

            RefreshCharLeftDescription(false);
            _caseDescription = txtDescription.Text;

            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                btnSaveCaseDesc.Visible = true;
                btnSaveCaseDesc.Enabled = false;
            }
            else if (txtDescription.Text.Length > 0)
            {
                // Without a loaded case detail or stored description there is nothing to compare
                // against, and the button state is not changed.
                if (CmCaseDetail != null && CmCaseDetail.LatestCaseInfo != null && CmCaseDetail.LatestCaseInfo.CaseInfoDescription != null)
                    if (txtDescription.Text != CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String())
                    {
                        btnSaveCaseDesc.Visible = true;
                        btnSaveCaseDesc.Enabled = true;
                        btnSaveCaseDesc.SetToolTip(_T("m_saveCaseDesc"));
                    }
            }
        }

        /// <summary>
        /// CaseManagementUpdateCaseShowDetailView event.
        /// case management case properties window load event.
        /// </summary>
        private void CaseManagementUpdateCaseShowDetailView_Load(object sender, EventArgs e)
        {
            // Three-stop gradient, green to yellow to red, that is later passed to the printable
            // report.
            gradient = new ColorGradient(Color.Green, Color.Yellow, Color.Red);

            #region intializing visibility of controls and obtaining case details
            MessagingError msgError;
            var caseDetails = Messaging.GetCaseInformation(CaseId, out msgError);
            // The role lookup is made for the operator named by the case's OpProgId, not for an
            // arbitrary user; with no case details the profile stays null and editing is refused.
            CmUserInfo userProfile = caseDetails != null ? Messaging.GetCmUserInfo(null, new List<string> { caseDetails.OpProgId }) : null;
            // True only when at least one role value is greater than zero; for example, a
            // dictionary holding only 0 entries gives false.
            var userExistsInGroup = userProfile != null && userProfile.OpidRoleDict != null && userProfile.OpidRoleDict.Any() && userProfile.OpidRoleDict.Values.Count(x => x > 0) > 0;
            //the user has the authority to edit the description only if he has the right role and he is
            //either the assigned user for this case
            //or the user is a supervisor
            var hasAuthorityToEditDescription = CaseId.HasValue && ((Messaging.IsUserCaseSupervisor(CaseId) && userExistsInGroup) || (Messaging.IsUserAssignedToCase(CaseId) && userExistsInGroup));

            txtDescription.AutoScroll = true;
            txtDescription.VerticalScroll.Enabled = true;
            // Read-only mode also drops the watermark and greys the box, so a user without the
            // role, or not assigned to or supervising the case, sees the text but cannot change
            // it.
            if (!hasAuthorityToEditDescription)
            {
                txtDescription.ReadOnly = true;
                EnableTextboxWatermark(txtDescription, false, string.Empty);
                txtDescription.BackColor = SystemColors.GrayText;
            }
            buttonAddComment.SetToolTip(_T("m_addCommentToolTip"));
            btnAddLink.SetToolTip(_T("m_addLinkToolTip"));
            btnCancel.SetToolTip(_T("m_cancelToolTip"));
            btnReport.SetToolTip(_T("m_reportToolTip"));
            btnArrowedDetails.SetToolTip(_T("m_detailsToolTip"));
            // The save button starts hidden and disabled; txtDescription_TextChanged is what
            // reveals it once the user types.
            btnSaveCaseDesc.Enabled = false;
            btnSaveCaseDesc.Visible = false;

            #endregion

            // The wait window stays up until the completion handler closes it, whether loading
            // succeeded or failed.
            ShowWaitWindow(_T("m_loading"));
            /// Start the background process to load case details.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            try
            {
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = false;

                // Only the controller's Load runs off the UI thread; every control update is left
                // to RunWorkerCompleted, which BackgroundWorker raises back on the thread that
                // started it.
                backgroundWorker.DoWork += (a, b) =>
                {
                    _caseManagementController.Load();
                };
                backgroundWorker.RunWorkerCompleted += (a, b) =>
                {
                    // Runs even when Load threw, so the window is populated with whatever the
                    // controller holds before the error is reported.
                    LoadRiskEvolution();
                   
                    RefreshDetails();
                    IntializeEvents();

                    Translate();
                    CloseWaitWindow();

                    // Forces an immediate repaint after the bulk refresh, before any error dialog
                    // is shown.
                    base.Update();
                    Refresh();
                    base.Invalidate();

                    if (b.Error != null)
                    {
                        // The user can abort from the exception dialog, which ends the whole
                        // application rather than only this window.
                        if (ErrorDialog.ShowException(this, b.Error) == DialogResult.Abort)
                        {
                            Application.Exit();
                        }
                    }
                    else if (b.Cancelled)
                    {
                        GETMessageBox.Show(_T("m_loadingCmHome"), _T("m_OperationCancelledMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                };

                backgroundWorker.RunWorkerAsync();
            }
            finally
            {
                if (backgroundWorker != null)
                    backgroundWorker.Dispose();
            }
        }

        private void rgHistory_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Matches only data rows (RowIndex >= 0) in the details column whose action cell
            // equals the translated description of the comment-added action. Column names are
            // compared with translated strings, so they rely on the same translation keys used
            // when the grid was built. Other cells keep plain, unwrapped text.
            if (e.ColumnIndex >= 1 && e.RowIndex >= 0 && e.Column.Name.Equals(_T("m_details")) && rgHistory.Rows[e.RowIndex].Cells[_T("m_action")].Value.ToString().Equals(_T(CmCaseManagement.CmCommon.GetEnumDescription(CmStatusChangeActionEnum.CASE_COMMENTED_ADDED))) && e.CellElement.Value != null)
            {
                // Comment text is rendered as HTML markup and wrapped, so multi-line comments show
                // in full in the history grid.
                e.CellElement.DisableHTMLRendering = false;
                e.CellElement.TextWrap = true;
            }
        }

        private void btnArrowedDetails_Click(object sender, EventArgs e)
        {
            // Nothing happens when the case or its target entity has not been loaded yet.
            if (CmCaseDetail != null && CmCaseDetail.TargetBoEntity != null)
            {
                DisplayInteractiveReport((BOEntity)CmCaseDetail.TargetBoEntity);
               
            }
        }

        private void DisplayInteractiveReport(BOEntity entity)
        {
            // Raises a task request for the business card of the entity in dynamic mode, leaving
            // this window open because CloseSender is false.
            TaskSelectedEventArgs args = new TaskSelectedEventArgs(FrameworkWindow.Tasks.BusinessCard, entity);
            args.CloseSender = false;
            args.TaskParameters = "mode=dynamic";
            RaiseCustomTaskSelected(args);
           
        }

        #region Generate Details
        private string GenerateCaseStatusChangeXmlDetails(string rootPropertyName, string statusFrom, string statusTo)
        {
            // A missing "from" or "to" status yields an empty string instead of a partial XML
            // fragment.
            if (string.IsNullOrEmpty(statusFrom) || string.IsNullOrEmpty(statusTo))
            {
                return string.Empty;
            }
            
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            helper.Add(CmStatusChangeDetailsEnum.ActionPerformed.ToString(), CmStatusChangeDetailsEnum.ActionPerformed.ToString());
            // Statuses are stored lower-cased; for example "Open" and "Closed" are written as
            // "open" and "closed".
            helper.Add(CmStatusChangeDetailsEnum.StatusFrom.ToString(), statusFrom.ToLower());
            helper.Add(CmStatusChangeDetailsEnum.StatusTo.ToString(), statusTo.ToLower());
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper);

            return sXmlDoc;
        }
        private string GenerateCaseAssignedXmlDetails(string rootPropertyName, string userName)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            // The marker key holds its own name as its value, and the assignee goes under
            // UserName; the reassign and accept builders below follow the same two-entry pattern.
            helper.Add(CmStatusChangeDetailsEnum.CaseAssignedTo.ToString(), CmStatusChangeDetailsEnum.CaseAssignedTo.ToString());
            helper.Add(CmStatusChangeDetailsEnum.UserName.ToString(), userName);
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper);

            return sXmlDoc;
        }
        private string GenerateCaseReAssignedXmlDetails(string rootPropertyName, string userName)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            helper.Add(CmStatusChangeDetailsEnum.CaseReassignedTo.ToString(), CmStatusChangeDetailsEnum.CaseReassignedTo.ToString());
            helper.Add(CmStatusChangeDetailsEnum.UserName.ToString(), userName);
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper);

            return sXmlDoc;
        }
        private string GenerateCaseAcceptedXmlDetails(string rootPropertyName, string userFullName)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            helper.Add(CmStatusChangeDetailsEnum.CaseAcceptedBy.ToString(), CmStatusChangeDetailsEnum.CaseAcceptedBy.ToString());
            helper.Add(CmStatusChangeDetailsEnum.UserName.ToString(), userFullName);
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper);

            return sXmlDoc;
        }
        private string GenerateReasonXmlDetails(string rootPropertyName, string reason)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            // Free-text reasons are Base64-encoded, so any characters survive the XML, and readers
            // must decode them.
            helper.Add(CmStatusChangeDetailsEnum.Reason.ToString(), reason.EncodeToBase64String());
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper); ;

            return sXmlDoc;
        }        
        private string GenerateWhiteBlackListProposalXmlDetails(string rootPropertyName, string blackWhiteListMode)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            // Key and value are both the proposal marker, chosen by comparing the view's Mode with
            // the B list type: B gives BlackListProposedBy and anything else gives
            // WhiteListProposedBy.
            helper.Add(Mode.Equals(BlackWhiteListEnum.B.ToString()) ? CmStatusChangeDetailsEnum.BlackListProposedBy.ToString() : CmStatusChangeDetailsEnum.WhiteListProposedBy.ToString(), Mode.Equals(BlackWhiteListEnum.B.ToString()) ? CmStatusChangeDetailsEnum.BlackListProposedBy.ToString() : CmStatusChangeDetailsEnum.WhiteListProposedBy.ToString());
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper);

            return sXmlDoc;
        }
        private string GenerateWhiteBlackListAcceptXmlDetails(string rootPropertyName, string blackWhiteListMode)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            // Here the choice uses the blackWhiteListMode argument: "B" gives BlackListAcceptedBy,
            // and any other value gives WhiteListAcceptedBy.
            helper.Add(blackWhiteListMode.Equals(BlackWhiteListEnum.B.ToString()) ? CmStatusChangeDetailsEnum.BlackListAcceptedBy.ToString() : CmStatusChangeDetailsEnum.WhiteListAcceptedBy.ToString(), blackWhiteListMode.Equals(BlackWhiteListEnum.B.ToString()) ? CmStatusChangeDetailsEnum.BlackListAcceptedBy.ToString() : CmStatusChangeDetailsEnum.WhiteListAcceptedBy.ToString());
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper);

            return sXmlDoc;
        }
        private string GenerateDescriptionChangeXmlDetails(string rootPropertyName, string oldDescription)
        {
            string sXmlDoc = string.Empty;
            DictionaryXmlHelper helper = new DictionaryXmlHelper(rootPropertyName);
            helper.Add(CmStatusChangeDetailsEnum.DescriptionChangedBy.ToString(), CmStatusChangeDetailsEnum.DescriptionChangedBy.ToString());
            // The previous description is kept Base64-encoded, the same form in which the case's
            // current description is stored.
            helper.Add(CmStatusChangeDetailsEnum.OldDescription.ToString(), oldDescription.EncodeToBase64String());
            sXmlDoc = GenerateAndGetXmlStringFromHelper(helper); ;

            return sXmlDoc;
        }
        private string GenerateLinkXmlDetails(string root, string link, string linkDescription)
        {
            string sXmlDoc = string.Empty;
            // Matches absolute Windows paths, either drive-letter paths or UNC paths of the form
            // \\server\share\...; URLs and relative paths do not match and are kept unchanged.
            if (Regex.IsMatch(link, @"^(?:[a-zA-Z]\:|\\\\[\w\.]+\\[\w.$]+)\\([^\\""<>|]+\\)*[^\\""<>|]+$", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                link = string.Format("file:///{0}", link.Replace("\\", "/"));
            }
            // Link and description are joined with '|' and percent-escaped together, so the
            // separator is stored as %7C and must be unescaped before splitting.
            sXmlDoc = Uri.EscapeDataString(string.Format("{0}|{1}", link, linkDescription));
          
            DictionaryXmlHelper helper = new DictionaryXmlHelper(root);
            helper.Add(CmStatusChangeDetailsEnum.HyperLinkDetails.ToString(), sXmlDoc);
            return GenerateAndGetXmlStringFromHelper(helper);
        }
        private string GenerateCommentXmlDetails(string root, string commentDescription)
        {
            DictionaryXmlHelper helper = new DictionaryXmlHelper(root);
            // Comment text is Base64-encoded before storage, like reasons and old descriptions.
            helper.Add(CmStatusChangeDetailsEnum.CommentConclusonDetails.ToString(), commentDescription.EncodeToBase64String());
            return GenerateAndGetXmlStringFromHelper(helper);
        }

        private string GenerateAndGetXmlStringFromHelper(DictionaryXmlHelper helper)
        {
            // A null helper gives an empty string, the same result as a status change with a
            // missing status.
            if (helper == null)
            {
                return string.Empty;
            }

            // With the declaration omitted, the result is only the element markup produced by
            // helper.WriteXml.
            XmlWriterSettings settingsWriter = new XmlWriterSettings()
            {
                Encoding = Encoding.UTF8,
                OmitXmlDeclaration = true
            };
            string sXmlDoc = string.Empty;
            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(textWriter, settingsWriter))
                {
                    helper.WriteXml(writer);
                }
                // Read only after the XmlWriter has been disposed, which flushes any buffered
                // output into the StringWriter.
                sXmlDoc = textWriter.ToString();
            }
            return sXmlDoc;
        }
        #endregion

        private void btnReport_Click(object sender, EventArgs e)
        {
            var dialog = new CaseManagementPrintSetupDialog();
            // Closing the setup dialog with anything but OK cancels printing and leaves
            // report_options as it was.
            if (System.Windows.Forms.DialogResult.OK != dialog.ShowDialog(this))
                return;
            // Get report options from the control
            report_options = dialog.Tag as CaseManagementPrintOptions;
            // Load report container
            GenericReportContainer reportContainer = new GenericReportContainer();
            // The report itself is built later, when the container raises LoadReport and
            // reportContainer_LoadReport runs.
            reportContainer.LoadReport += new GenericReportContainer.LoadReportHandler(reportContainer_LoadReport);
            // normally this.ActiveMdiChild should be used instead of Program.MainWindow in a project's child form, but in the case of the cast management layout case management setup override it by Program.MainWindow 
            Program.MainWindow.ShowReport(reportContainer);
        }

        private void reportContainer_LoadReport(object sender, GenericReportArgs args)
        {
            // Bundles the loaded case, its risk evolution and history tables, the chosen print
            // options, the mapped values, the Pdefs and the gradient set at load, so the report
            // draws from the same data the window shows.
            CmCaseReportStatusEntity reportData = new CmCaseReportStatusEntity()
            {
                Case = CmCaseDetail,
                RiskEvolution = CaseEntityRiskEvolutionTable,
                History = CaseElementsDetailsTable,
                Options = report_options,
                MappedValues = MappedValues,
                Pdefs = Pdefs,
                Gradient = gradient
                
            };

            // The report receives the upper-cased user language code together with the config path
            // and window handle supplied by the container.
            args.Report = new CasePrintableReport(reportData, args.ConfigPath, UserSettings.LanguageCode.ToUpper(), args.HWND);
        }
    }
}
