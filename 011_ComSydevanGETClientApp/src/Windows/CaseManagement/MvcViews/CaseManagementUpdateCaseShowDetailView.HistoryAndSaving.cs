/*
 * Partial window class that handles the case-history grid's context menu, its edit and view
 * actions, the risk-evolution cell painting and saving of the case description. When the history
 * menu opens, the user's newest own comment row is found, and an Edit entry is offered only for
 * that row. The edit click re-checks the permission, then sets the shared CaseComment property
 * before asking _caseManagementController to store it. Painting reads the MappedValues and Pdefs
 * members to map grid columns to normalizable properties. Saving the description compares
 * txtDescription against the stored CmCaseDetail, writes through the controller, then reloads
 * details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Linq;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    /// <summary>
    /// Class CaseManagementUpdateCaseShowDetailView.
    /// </summary>
    /// <seealso cref="Com.Sydevan.GET.ClientApp.Windows.Abstract.GETEntityWindow" />
    /// <seealso cref="Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces.ICmUpdateCaseDetailsView" />
    public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmUpdateCaseDetailsView
    {
        /// <summary>
        /// Handles the ContextMenuOpening event of the rgHistory control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ContextMenuOpeningEventArgs" /> instance containing the event data.</param>
        private void rgHistory_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            // Nothing is assigned to the menu when the grid is empty, so no history context menu
            // appears on an empty grid.
            if (rgHistory != null && rgHistory.Rows.Count > 0)
            {
                // The menu is attached before the selection check, so with no selected row the
                // menu still opens, with whatever Edit state it had last time.
                e.ContextMenu = radContextMenuHistory.DropDown;

                GridViewRowInfo gridViewRow = rgHistory.SelectedRows.FirstOrDefault();
                if (gridViewRow == null)
                {
                    return;
                }
                bool existsNoteDetails = !(string.IsNullOrEmpty(gridViewRow.Cells[_T("m_details")].Value.ToString()) && string.IsNullOrEmpty(gridViewRow.Cells[rgHistory.Columns[_T("m_details")].Index].Value.ToString()));

                // Action ids are lowercased so they match the lowercase literals and the
                // actionsWithEditableComment entries used below.
                string caseAction = gridViewRow.Cells[rgHistory.Columns["m_action_id"].Index].Value.ToString().ToLower();
                int case_id = Convert.ToInt32(gridViewRow.Cells[rgHistory.Columns["m_case_id"].Index].Value);

                // MinValue means no matching comment was found; later branches only trust values
                // greater than it.
                DateTimeOffset maxUserCommentAdded = DateTimeOffset.MinValue;
                GridViewRowInfo pRow = null;

                DateTimeOffset maxUserCommentModified = DateTimeOffset.MinValue;

                CmUserInfo loggedUser = null;

                try
                {
                    // Everything that depends on the logged user runs in this try, so any failure
                    // in the lookup or the row scans falls to the catch, which removes Edit.
                    loggedUser = Messaging.GetUserDetails(null, case_id);

                    // Newest state date among rows written by the logged user with action
                    // "commentadded". Max over object values gives null when no row matches, which
                    // is what the null checks below test.
                    var maxUserCommentAddedObject = rgHistory.Rows.ToList().Where(x => loggedUser.ID != null
                        && !string.IsNullOrEmpty(x.Cells["m_user_id"].Value.ToString())
                        && x.Cells["m_user_id"].Value.ToString().Equals(loggedUser.ID.Value.ToString())
                        && !string.IsNullOrEmpty(x.Cells[_T("m_case_comment_link_state_date")].Value.ToString())
                        && x.Cells["m_action_id"].Value.ToString().ToLower().Equals("commentadded")
                        ).Max(x => x.Cells[_T("m_case_comment_link_state_date")].Value);

                    // The boxed cell value is cast to check it, then parsed from its string form
                    // into maxUserCommentAdded.
                    if (maxUserCommentAddedObject != null && (DateTimeOffset)maxUserCommentAddedObject > DateTimeOffset.MinValue)
                    {
                        DateTimeOffset.TryParse(maxUserCommentAddedObject.ToString(), out maxUserCommentAdded);
                    }

                    var maxUserCommentModifiedObject = rgHistory.Rows.ToList().Where(x => loggedUser.ID != null
                        && !string.IsNullOrEmpty(x.Cells["m_user_id"].Value.ToString())
                        && x.Cells["m_user_id"].Value.ToString().Equals(loggedUser.ID.Value.ToString())
                        && !string.IsNullOrEmpty(x.Cells[_T("m_case_comment_link_state_date")].Value.ToString())
                        && x.Cells["m_action_id"].Value.ToString().ToLower().Equals("commentmodified")
                        ).Max(x => x.Cells[_T("m_case_comment_link_state_date")].Value);

                    // Same extraction as above for the user's newest "commentmodified" row.
                    if (maxUserCommentModifiedObject != null && (DateTimeOffset)maxUserCommentModifiedObject > DateTimeOffset.MinValue)
                    {
                        DateTimeOffset.TryParse(maxUserCommentModifiedObject.ToString(), out maxUserCommentModified);
                    }

                    // With both kinds present, pRow becomes the row of whichever is newer. For
                    // example, an add at 10:00 and a modification at 11:00 picks the 11:00 row. If
                    // both times are equal, neither branch runs and pRow stays null.
                    if (maxUserCommentAddedObject != null && maxUserCommentModifiedObject != null && maxUserCommentModified > DateTimeOffset.MinValue && maxUserCommentAdded > DateTimeOffset.MinValue)
                    {
                        if (maxUserCommentModified.LocalDateTime > maxUserCommentAdded.LocalDateTime)
                        {
                            pRow = rgHistory.Rows.ToList().First(x => DateTimeOffset.Parse(x.Cells[_T("m_case_comment_link_state_date")].Value.ToString()).LocalDateTime == maxUserCommentModified.LocalDateTime);
                        }
                        else if (maxUserCommentModified.LocalDateTime < maxUserCommentAdded.LocalDateTime)
                        {
                            pRow = rgHistory.Rows.ToList().First(x => DateTimeOffset.Parse(x.Cells[_T("m_case_comment_link_state_date")].Value.ToString()).LocalDateTime == maxUserCommentAdded.LocalDateTime);
                        }
                    }
                    else if (maxUserCommentModifiedObject == null && maxUserCommentAddedObject != null)
                    {
                        // Only an add and no modification: the newest add is the target. If there
                        // are modifications but no adds, pRow stays null and Edit is not offered.
                        pRow = rgHistory.Rows.ToList().First(x => DateTimeOffset.Parse(x.Cells[_T("m_case_comment_link_state_date")].Value.ToString()).LocalDateTime == maxUserCommentAdded.LocalDateTime);
                    }

                    bool isActionToEdit = actionsWithEditableComment.Contains(caseAction);
                    // Edit is allowed only with exactly one selected row whose state date string
                    // equals pRow's, an action listed in actionsWithEditableComment, and a first
                    // OpidRoleDict value that is not 0. In effect, a user can edit only their own
                    // most recent comment entry.
                    isActionToEdit = rgHistory != null && rgHistory.Rows.Count > 0 && rgHistory.SelectedRows.Count == 1 && rgHistory.SelectedRows[0].Index > -1
                        && pRow != null && gridViewRow.Cells[_T("m_case_comment_link_state_date")].Value.ToString().Equals(pRow.Cells[_T("m_case_comment_link_state_date")].Value.ToString())
                            ? (isActionToEdit
                                ? ((loggedUser.OpidRoleDict.Values.First()).Equals(0) == false
                                    ? true
                                    : false)
                                : false)
                            : false;
                    // The role test is repeated here, so Edit is added at most once while allowed
                    // and removed in every other case.
                    if (isActionToEdit == true)
                    {
                        if (loggedUser.OpidRoleDict.Values.First().Equals(0) == false)
                        {
                            if (!radContextMenuHistory.Items.Contains(radMenuItemHistoryEdit))
                            {
                                radContextMenuHistory.Items.Add(radMenuItemHistoryEdit);
                            }
                        }
                        else if (radContextMenuHistory.Items.Contains(radMenuItemHistoryEdit))
                        {
                            radContextMenuHistory.Items.Remove(radMenuItemHistoryEdit);
                        }
                    }
                    else if (radContextMenuHistory.Items.Contains(radMenuItemHistoryEdit))
                    {
                        radContextMenuHistory.Items.Remove(radMenuItemHistoryEdit);
                    }

                    e.ContextMenu.Enabled = true;
                }
                catch (Exception)
                {
                    // On any error the Edit entry is removed, but the menu stays enabled so the
                    // remaining entries still work.
                    if (radContextMenuHistory.Items.Contains(radMenuItemHistoryEdit))
                    {
                        radContextMenuHistory.Items.Remove(radMenuItemHistoryEdit);
                    }
                    e.ContextMenu.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the radMenuItemHistoryEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void radMenuItemHistoryEdit_Click(object sender, EventArgs e)
        {
            string textResponse = null;

            // Without a selected row there is nothing to edit, so the click does nothing.
            GridViewRowInfo gridViewRow = rgHistory.SelectedRows.FirstOrDefault();

            if (gridViewRow == null)
            {
                return;
            }

            string noteDetails = gridViewRow.Cells[rgHistory.Columns[_T("m_details")].Index].Value.ToString();
            string caseAction = gridViewRow.Cells[rgHistory.Columns["m_action_id"].Index].Value.ToString().ToLower();
            int? caseId = Convert.ToInt32(gridViewRow.Cells[rgHistory.Columns["m_case_id"].Index].Value);
            bool isActionToEdit = actionsWithEditableComment.Contains(caseAction);

            // The user is fetched again instead of reusing the menu-opening result, so the
            // permission is checked against current data at click time.
            CmUserInfo loggedUser = Messaging.GetUserDetails(null, caseId);

            // This re-check is not the same as the menu check. It requires the row's m_user_id to
            // equal the user's ID and the action to be "commentadded" or "commentmodified", but it
            // does not compare against the newest comment's date.
            isActionToEdit = rgHistory != null && rgHistory.Rows.Count > 0 && gridViewRow.Cells[rgHistory.Columns["m_user_id"].Index].Value.ToString().Equals(loggedUser.ID.ToString())
            && (caseAction.Equals("commentadded") || caseAction.Equals("commentmodified"))
            && rgHistory.SelectedRows.Count == 1 && rgHistory.SelectedRows[0].Index > -1
                    ? (isActionToEdit
                        ? ((loggedUser.OpidRoleDict.Values.First()).Equals(0) == false
                            ? true
                            : false)
                        : false)
                    : false;

            // The permission flag goes to the input box along with the current text. Only an OK
            // result continues to saving, and the edited text comes back in textResponse.
            bool isConfirmed = CmTextInputBox.Show(this, _T("m_EditCommentActionTitle"), _T("m_EditCommentActionDescription"), noteDetails, 3000, false, out textResponse, isActionToEdit, false).Equals(DialogResult.OK);
            if (!isConfirmed)
            {
                return;
            }

            // caseAction is already lowercase, so the labels below match directly.
            switch (caseAction.ToLower())
            {
                case "commentmodified":
                case "commentadded":
                    // Both comment action types are saved as a new ModifyComment entry that
                    // refers to the edited comment's row and whose description wraps the edited
                    // text. The controller then stores it through AddComment.
                    CaseComment = new CmCaseComment()
                    {
                        CaseId = CmCaseDetail.CaseId,
                        ModifiedCaseCommentId = Convert.ToInt32(gridViewRow.Cells[rgHistory.Columns["m_mod_ref_id"].Index].Value),
                        CommentTitle = CmStatusChangeActionEnum.ModifyComment.ToString(),
                        CommentDescription = GenerateCommentXmlDetails("ChangeDetailCommentProperty", textResponse)
                    };
                    _caseManagementController.AddComment();
                    break;
                // "createnewversion" and any other action are accepted here but produce no save.
                case "createnewversion":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Click event of the radMenuItemHistoryCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void radMenuItemHistoryCopy_Click(object sender, EventArgs e)
        {
            // Without loaded case details the view action does nothing.
            if (CmCaseDetail == null)
            {
                return;
            }

            GridViewRowInfo gridViewRow = rgHistory.SelectedRows.FirstOrDefault();

            if (gridViewRow == null)
            {
                return;
            }

            bool isConfirmed = false;
            string noteDetails = gridViewRow.Cells[_T("m_details")].Value.ToString();
            // The action column holds translated display text, so it is compared with the
            // translated enum descriptions, not with action ids.
            bool isSent = rgHistory.SelectedRows[0].Cells[_T("m_action")].Value
                     .ToString().Equals(_T(CmCommon.GetEnumDescription(CmStatusChangeActionEnum.OpenlinkWasSent)));
            // Both added and modified comments count as comments for viewing.
            bool isAddComment = rgHistory.SelectedRows[0].Cells[_T("m_action")].Value
                     .ToString().Equals(_T(CmCommon.GetEnumDescription(CmStatusChangeActionEnum.CommentAdded)))
                     || rgHistory.SelectedRows[0].Cells[_T("m_action")].Value
                     .ToString().Equals(_T(CmCommon.GetEnumDescription(CmStatusChangeActionEnum.ModifyComment)));
            string textResponse = null;

            if (isAddComment)
            {
                // Comment text is shown in the browse-comment box with false passed where the edit
                // handler passes its permission flag. The result is not used after the dialog
                // closes.
                isConfirmed = CmTextInputBox.Show(this, _T("m_BrowseCommentActionTitle"), _T("m_BrowseCommentActionDescription"), noteDetails, 3000, false, out textResponse, isConfirmed, false).Equals(DialogResult.OK);
                return;
            }

            if (!isSent)
            {
                // Any other action that is not a sent link is shown in the generic browse box,
                // with the same false flag.
                isConfirmed = CmTextInputBox.Show(this, _T("m_BrowseActionTitle"), _T("m_BrowseActionDescription"), noteDetails, 3000, false, out textResponse, isConfirmed, false).Equals(DialogResult.OK);
                return;
            }

            // otherwise show open link details
            if (isSent)
            {
                CmPopUpController _popUpController = new CmPopUpController();
                DisplayOpenLinkView _displayOpenLinkView = new DisplayOpenLinkView(true);

                // For sent links the details cell's Tag holds a string array, with the link first
                // and its description second.
                string[] openLinkDetail = (string[])gridViewRow.Cells[_T("m_details")].Tag;

                // The link dialog opens only when the Tag holds exactly two strings; otherwise the
                // click does nothing.
                if (openLinkDetail != null && openLinkDetail.Length == 2)
                {
                    _displayOpenLinkView.Link = openLinkDetail[0];
                    _displayOpenLinkView.LinkDescription = openLinkDetail[1];
                    _displayOpenLinkView.SetController(_popUpController);

                    _displayOpenLinkView.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Handles the CellPaint event of the rgRiskEvolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewCellPaintEventArgs" /> instance containing the event data.</param>
        private void rgRiskEvolution_CellPaint(object sender, GridViewCellPaintEventArgs e)
        {
            // Without a column mapping no cell gets custom painting.
            if (MappedValues == null)
            {
                return;
            }

            // MappedValues pairs have a property name as key and a grid column name as value; this
            // keeps the pairs for the column being painted.
            List<KeyValuePair<string, string>> propToDisplay = MappedValues.Where(x => x.Value.Equals(e.Cell.ColumnInfo.Name)).ToList();

            // Painting needs a data row, a column past the first one, a mapping, and a value made
            // only of digits or exactly "-". For example, "42" passes, while "-5" and "4.5" do not
            // and keep default painting.
            if (e.Cell.RowIndex >= 0 && e.Cell.ColumnIndex >= 1 && propToDisplay != null
                 && propToDisplay.Count > 0 && e.Cell.Value != null && !string.IsNullOrEmpty(e.Cell.Value.ToString())
                 && e.Cell.Value.ToString().ToCharArray().All(x => (char.IsDigit(x) || e.Cell.Value.ToString().Equals("-"))))
            {
                // "-" becomes null, meaning no value; digit strings are converted to double, so
                // "42" gives 42.0.
                double? rawValue = e.Cell.Value.ToString().Equals("-")
                    ? (double?)null : Convert.ToDouble(e.Cell.Value.ToString());

                // Takes the first property definition whose Name equals any mapped key for this
                // column.
                var relevantPdef = Pdefs.Where(x => propToDisplay.Count(y => x.Name == y.Key.ToString()) > 0)
                                                            .FirstOrDefault();

                if (relevantPdef != null
                    && relevantPdef.TypeDef.IsNormalizable == true)
                {
                    // A missing or NaN raw value stays null; anything else goes through the type's
                    // NormalizeValue before painting.
                    var normalizedValue = rawValue.HasValue == false
                        ? (double?)null
                        : (double.IsNaN(rawValue.Value) == true
                            ? (double?)null
                            : relevantPdef.TypeDef.NormalizeValue(rawValue));
                    // paint the value according to the gradient
                    BOTableControlEx.PaintAlertIndicator(e, 11, gradient, Color.Silver, normalizedValue, relevantPdef.TypeDef.ReverseGradient);
                    return;
                }
                // Mapped cells whose property is missing or not normalizable still get an
                // indicator, drawn with a null value and true as the last flag.
                BOTableControlEx.PaintAlertIndicator(e, 11, gradient, Color.Silver, null, true);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSaveCaseDesc control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSaveCaseDesc_Click(object sender, EventArgs e)
        {
            // The case is fetched fresh so the permission check uses the current OpProgId, not the
            // cached details.
            CmCase currentCase = Messaging.GetCaseInformation(CaseId, out MessagingError messagingErrors);
            CmUserInfo userInfo = Messaging.GetCmUserInfo(null, new List<string>() { currentCase.OpProgId });

            // The user counts as assigned when OpidRoleDict has at least one value above zero for
            // the case's OpProgId.
            var userAssignedToCase = userInfo != null && userInfo.OpidRoleDict != null
                        && userInfo.OpidRoleDict.Any()
                        && userInfo.OpidRoleDict.Values.Count(x => x > 0) > 0;

            // Supervisor or assignee status alone is not enough; userAssignedToCase must also
            // hold, and a null CaseId always blocks saving.
            bool canUpdateDescription = CaseId.HasValue
                && ((Messaging.IsUserCaseSupervisor(CaseId) && userAssignedToCase)
                    || (Messaging.IsUserAssignedToCase(CaseId) && userAssignedToCase));

            // _caseDescription is cleared on every click, whether or not a save follows.
            _caseDescription = string.Empty;

            // Saving is skipped for empty text and for text equal to the stored description, which
            // is stored Base64-encoded and decoded here before comparing.
            if (canUpdateDescription
                && !string.IsNullOrEmpty(txtDescription.Text)
                && CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String() != txtDescription.Text)
            {
                // The change detail is wrapped in a state-change reason stamped with the current
                // UTC time and sent with the new text.
                CmStateChangeDetail newStateChange = HandleCaseDescriptionChanges();
                CmStateChangeReason newReason = new CmStateChangeReason()
                {
                    CaseId = CmCaseDetail.CaseId,
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>() { newStateChange }
                };
                _caseManagementController.UpdateCaseDescription(txtDescription.Text, newReason);
            }
            // reload case description
            _caseManagementController.GetCaseDetails();

            // The fr-FR culture formats the modified date in day-first order with 24-hour time.
            // This runs after the controller reload, whether or not a save happened.
            CultureInfo customCulture = CultureInfo.CreateSpecificCulture("fr-FR");
            txtUpdateDate.Text = CmCaseDetail.ModifiedDate.Value.LocalDateTime.ToString(customCulture);
            txtUpdatedBy.Text = CmCaseDetail.ModifiedByFullName;

            // The save button is hidden after every click, even when nothing was saved.
            btnSaveCaseDesc.Visible = false;
        }

        /// <summary>
        /// Handles the FormClosing event of the CaseManagementUpdateCaseShowDetailView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void CaseManagementUpdateCaseShowDetailView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The handler does not set e.Cancel itself, so closing continues unless
            // ConfirmCaseDescriptionChanges changes that.
            AskForSaveCaseDescriptionChanges();
        }

        /// <summary>
        /// Asks for save case description changes.
        /// </summary>
        private void AskForSaveCaseDescriptionChanges()
        {
            ConfirmCaseDescriptionChanges();
        }
    }
}
