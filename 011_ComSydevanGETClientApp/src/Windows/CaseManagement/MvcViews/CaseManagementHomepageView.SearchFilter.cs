/*
 * Lets the case search form be reset to its defaults, turned into a CaseMgmtFilter, and saved or
 * deleted as a named filter. ResetView puts the controls back to their starting state.
 * SetFilterFromSearchFields reads the controls into a new filter and stores it in CmFilter. The
 * new-filter and erase handlers set CmFilter and then call the controller's SaveFilter or
 * DeleteFilter. SetController must therefore have supplied _caseManagementCtrl before either
 * button is used.
 */
#region Using directives

using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.ConfigurationLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

#endregion

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews {
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView {

        #region Methods
        /// <summary>
        /// The selector's text is cleared at the start of every call, but its selection is cleared
        /// only at the end and only when resetOpidControl is true; the default leaves the chosen
        /// entries in place.
        /// </summary>
        public void ResetView(bool resetOpidControl = false) {
            opIdSelector.ResetText();
            radCheckBoxContract.Checked = true;
            radCheckBoxProject.Checked = true;
            // A custom day-first "dd/MM/yyyy" pattern makes both pickers show dates the same way
            // whatever the machine's culture.
            radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";
            radDateTimePickerFrom.NullableValue = null;
            radDateTimePickerFrom.NullableValue = null;
            radDateTimePickerFrom.SetToNullValue();
            radDateTimePickerTo.SetToNullValue(); 
            // Each dropdown moves back to its first entry only when it has items, so an empty list
            // is left untouched instead of being given index 0.
            if (radDropDownListActions.Items.Count > 0)
                radDropDownListActions.SelectedIndex = 0;
            //checked list box
            foreach (int i in new System.Collections.ArrayList(checkedListBoxStatus.CheckedIndices)) {
                // The checked indices are copied into an ArrayList before this loop runs, because
                // unchecking an item changes CheckedIndices while the loop is still walking it.
                checkedListBoxStatus.SetItemCheckState(i, CheckState.Unchecked);
            }
            // Checks the six default statuses. For each one, the loop parses each item's Value
            // into CaseMgmtStateFilter and stops at the first match, so each status checks at most
            // one item. A status with no matching item is skipped.
            foreach (int status in new List<int> { (int)CaseMgmtStateFilter.OPEN, (int)CaseMgmtStateFilter.REOPEN, (int)CaseMgmtStateFilter.CLOSING, (int)CaseMgmtStateFilter.ASSIGNED, (int)CaseMgmtStateFilter.UNASSIGNED, (int)CaseMgmtStateFilter.CREATED }) {
                for (int j = 0; j < checkedListBoxStatus.Items.Count; j++) {
                    // Items are WebControls ListItem objects whose Value string must parse as a
                    // CaseMgmtStateFilter name or number; Enum.Parse throws on anything else.
                    if (status.Equals((int)Enum.Parse(typeof(CaseMgmtStateFilter),
                        ((System.Web.UI.WebControls.ListItem)checkedListBoxStatus.Items[j]).Value))) {
                        checkedListBoxStatus.SetItemChecked(j, true);
                        break;
                    }
                }
            }
            //txtbox CaseID
            radTextBoxCaseID.Text = string.Empty;
            //txtbox CaseName
            radTextBoxCaseName.Text = string.Empty;
            //dropdown created by
            if (radDropDownListCreatedBy.Items.Count > 0)
                radDropDownListCreatedBy.SelectedIndex = 0;
            //dropdown assigned to
            if (radDropDownListAssignedTo.Items.Count > 0)
                radDropDownListAssignedTo.SelectedIndex = 0;
            if (drpUpdatedBy.Items.Count > 0)
                drpUpdatedBy.SelectedIndex = 0;
            //dropdown Filter List
            if (radDropDownListFilter.Items.Count == 1) {
                // Only when the filter list holds exactly one entry is it selected by the default
                // outstanding filter's name and both save and erase disabled. With more entries,
                // the current selection and button states are kept.
                radDropDownListFilter.SelectedIndex = radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName);
                btnEraseItem.Enabled = false;
                btnSaveItem.Enabled = false;
            }

            if (resetOpidControl)
                opIdSelector.ResetSelection();
        }


        /// <summary>
        /// Stores the controller that the new-filter and erase handlers call into.
        /// </summary>
        public void SetController(CaseManagementHomePageController homeController) {
            _caseManagementCtrl = homeController;
        }

        /// <summary>
        /// Builds a fresh filter from the search controls and ends by replacing CmFilter. With
        /// isTemporalFilter true it also copies the selected filter name, keeps the pickers' dates
        /// without reparsing them, and fills OpID and OpIdList by a different rule.
        /// </summary>
        public void SetFilterFromSearchFields(bool isTemporalFilter = false) {
            bool hasFilterByOpIds = false;
            // A new filter on each call means nothing from the previous CmFilter carries over; a
            // control left empty leaves that field at CaseMgmtFilter's default.
            CaseMgmtFilter filter = new CaseMgmtFilter();
            if (!isTemporalFilter) {
                if (radCheckBoxProject.Checked) {
                    // The list is created only when a box is checked, so with both unchecked
                    // BoTypeNameList keeps its default; with both checked it ends as Project then
                    // Contract.
                    filter.BoTypeNameList = filter.BoTypeNameList ?? new List<string>();
                    filter.BoTypeNameList.Add("Project");
                    hasFilterByOpIds = true;
                }
                if (radCheckBoxContract.Checked) {
                    filter.BoTypeNameList = filter.BoTypeNameList ?? new List<string>();
                    filter.BoTypeNameList.Add("Contract");
                    hasFilterByOpIds = true;
                }
                if (!string.IsNullOrEmpty(radTextBoxCaseID.Text)) {
                    filter.CaseId = radTextBoxCaseID.Text;
                    hasFilterByOpIds = true;
                }

                if (!string.IsNullOrEmpty(radTextBoxCaseName.Text)) {
                    filter.CaseName = radTextBoxCaseName.Text;
                    hasFilterByOpIds = true;
                }
                // With both pickers holding differing values, each value is cut to its date part.
                // It is turned into a short-date string and parsed back as a DateTimeOffset, so a
                // value at 14:30 becomes midnight of that day with the local offset.
                if (radDateTimePickerFrom != null && radDateTimePickerFrom.DateTimePickerElement != null && radDateTimePickerFrom.DateTimePickerElement.Value != null &&
                    radDateTimePickerTo != null && radDateTimePickerTo.DateTimePickerElement != null && radDateTimePickerTo.DateTimePickerElement.Value != null &&
                    radDateTimePickerFrom.Value != radDateTimePickerTo.Value) {
                    // This guard and the next read the picker's plain Value, not the element's
                    // value checked in the condition above.
                    if (!string.IsNullOrEmpty(radDateTimePickerFrom.Value.ToString()))
                        filter.DateFrom = DateTimeOffset.Parse(radDateTimePickerFrom.Value.Date.ToShortDateString());
                    if (!string.IsNullOrEmpty(radDateTimePickerTo.Value.ToString()))
                        filter.DateTo = DateTimeOffset.Parse(radDateTimePickerTo.Value.Date.ToShortDateString());
                    hasFilterByOpIds = true;
                }

                else if (radDateTimePickerFrom != null && radDateTimePickerFrom.DateTimePickerElement != null && radDateTimePickerFrom.DateTimePickerElement.Value != null &&
                    radDateTimePickerTo != null && radDateTimePickerTo.DateTimePickerElement != null && radDateTimePickerTo.DateTimePickerElement.Value != null &&
                    radDateTimePickerFrom.Value == radDateTimePickerTo.Value) {
                    // Equal picker values go through the same short-date parse, so DateFrom and
                    // DateTo both end at midnight of that single day.
                    filter.DateFrom = DateTimeOffset.Parse(radDateTimePickerFrom.Value.Date.ToShortDateString());
                    filter.DateTo = DateTimeOffset.Parse(radDateTimePickerTo.Value.Date.ToShortDateString());
                    hasFilterByOpIds = true;
                }

                // Each checked status item's Value is parsed into its CaseMgmtStateFilter number
                // and appended in list order; with nothing checked the list stays empty but is not
                // null.
                filter.StatusList = filter.StatusList ?? new List<int>();
                foreach (int checkedIndex in checkedListBoxStatus.CheckedIndices) {
                    string status = ((System.Web.UI.WebControls.ListItem)checkedListBoxStatus.Items[checkedIndex]).Value;
                    var statusVal = (int)Enum.Parse(typeof(CaseMgmtStateFilter), status);
                    if (statusVal != null) {
                        filter.StatusList.Add(statusVal);
                    }
                }

                if (filter.StatusList != null && filter.StatusList.Any())
                    hasFilterByOpIds = true;

                // ActionType is the position of the selected item's text in the list, so the first
                // entry is a real choice here. With no selection (-1) ActionType is not set.
                if (radDropDownListActions.SelectedIndex > -1) {
                    filter.ActionType = radDropDownListActions.Items.IndexOf(radDropDownListActions.SelectedItem.Text);
                    hasFilterByOpIds = true;
                }
                //filter - Assigned to
                if (radDropDownListAssignedTo.SelectedIndex > 0 && radDropDownListAssignedTo.SelectedValue != null) {
                    // For the user dropdowns index 0 is passed over, so the first entry means no
                    // restriction; any later selection's value is cast to CmUserInfo.
                    filter.CaseAssignedTo = (CmUserInfo)radDropDownListAssignedTo.SelectedValue;
                    hasFilterByOpIds = true;
                }
                //filter - Created by
                if (radDropDownListCreatedBy.SelectedIndex > 0 && radDropDownListCreatedBy.SelectedValue != null) {
                    filter.CaseCreatedBy = (CmUserInfo)radDropDownListCreatedBy.SelectedValue;
                    hasFilterByOpIds = true;
                }
                if (drpUpdatedBy.SelectedIndex > 0 && drpUpdatedBy.SelectedValue != null) {
                    filter.CaseUpdatedBy = (CmUserInfo)drpUpdatedBy.SelectedValue;
                    hasFilterByOpIds = true;
                }

                // One non-empty selected op ID fills both OpID and OpIdList. Several IDs, or a
                // single empty one, fill only OpIdList.
                if (opIdSelector != null) {
                    //filter - opIdList
                    if (opIdSelector.SelectedOpIds != null && opIdSelector.SelectedOpIds.Any()) {
                        hasFilterByOpIds = _opidSelectorChanged ? _opidSelectorChanged : hasFilterByOpIds;
                        if (opIdSelector.SelectedOpIds.Count() == 1 && !string.IsNullOrEmpty(opIdSelector.SelectedOpIds.First())) {
                            hasFilterByOpIds = _opidSelectorChanged ? _opidSelectorChanged : hasFilterByOpIds;
                            filter.OpID = opIdSelector.SelectedOpIds.First();
                            filter.OpIdList = opIdSelector.SelectedOpIds.ToList();
                        } else {
                            hasFilterByOpIds = _opidSelectorChanged ? _opidSelectorChanged : hasFilterByOpIds;
                            if (opIdSelector.SelectedOpIds.Any())
                                filter.OpIdList = opIdSelector.SelectedOpIds.ToList();
                        }
                    }
                    //filter - MemberStateId
                    if (opIdSelector.SelectedMemberStates != null && opIdSelector.SelectedMemberStates.Count() == 1) {
                        // A member state is taken only when exactly one is selected; with zero or
                        // several, MemberStateID keeps its default.
                        filter.MemberStateID = opIdSelector.SelectedMemberStates.First();
                        if (!filter.MemberStateID.HasValue)
                            filter.MemberStateID = opIdSelector.SelectedMemberStates.Where(x => x > 0).First();
                    }
                    //filter - ManagementAuthorityID
                    if (opIdSelector.SelectedManagingAuthorities != null && opIdSelector.SelectedManagingAuthorities.Count() == 1) {
                        // A managing authority is likewise taken only when exactly one is
                        // selected.
                        filter.ManagementAuthorityID = opIdSelector.SelectedManagingAuthorities.First();
                        if (!filter.ManagementAuthorityID.HasValue)
                            filter.MemberStateID = opIdSelector.SelectedManagingAuthorities.Where(x => x > 0).First();
                    }
                }
            } else if (isTemporalFilter) {
                // The saved name is the selected filter item's text, or an empty string when
                // nothing is selected or its text is empty.
                filter.FilterName = radDropDownListFilter.SelectedItem != null && !string.IsNullOrEmpty(radDropDownListFilter.SelectedItem.Text) ? radDropDownListFilter.SelectedItem.Text : string.Empty;
                // Fields map to the filter here just as in the other branch, with the same checks
                // on each control.
                if (radCheckBoxProject.Checked) {
                    filter.BoTypeNameList = filter.BoTypeNameList ?? new List<string>();
                    filter.BoTypeNameList.Add("Project");
                }
                if (radCheckBoxContract.Checked) {
                    filter.BoTypeNameList = filter.BoTypeNameList ?? new List<string>();
                    filter.BoTypeNameList.Add("Contract");
                }
                if (!string.IsNullOrEmpty(radTextBoxCaseID.Text)) {
                    filter.CaseId = radTextBoxCaseID.Text;
                }

                if (!string.IsNullOrEmpty(radTextBoxCaseName.Text)) {
                    filter.CaseName = radTextBoxCaseName.Text;
                }
                if (radDateTimePickerFrom != null && radDateTimePickerFrom.DateTimePickerElement != null && radDateTimePickerFrom.DateTimePickerElement.Value != null &&
                    radDateTimePickerTo != null && radDateTimePickerTo.DateTimePickerElement != null && radDateTimePickerTo.DateTimePickerElement.Value != null &&
                    radDateTimePickerFrom.Value != radDateTimePickerTo.Value) {
                    // Unlike the other branch, the date part is assigned directly and converted
                    // implicitly to a DateTimeOffset, with no trip through a short-date string.
                    if (!string.IsNullOrEmpty(radDateTimePickerFrom.Value.ToString()))
                        filter.DateFrom = radDateTimePickerFrom.Value.Date;
                    if (!string.IsNullOrEmpty(radDateTimePickerTo.Value.ToString()))
                        filter.DateTo = radDateTimePickerTo.Value.Date;
                }

                else if (radDateTimePickerFrom != null && radDateTimePickerFrom.DateTimePickerElement != null && radDateTimePickerFrom.DateTimePickerElement.Value != null &&
                    radDateTimePickerTo != null && radDateTimePickerTo.DateTimePickerElement != null && radDateTimePickerTo.DateTimePickerElement.Value != null &&
                    radDateTimePickerFrom.Value == radDateTimePickerTo.Value) {
                    // When the pickers match, the element's full value string is parsed, so the
                    // time of day is kept rather than cut to midnight.
                    filter.DateFrom = DateTimeOffset.Parse(radDateTimePickerFrom.DateTimePickerElement.Value.ToString());
                    filter.DateTo = DateTimeOffset.Parse(radDateTimePickerTo.DateTimePickerElement.Value.ToString());
                }

                filter.StatusList = filter.StatusList ?? new List<int>();
                foreach (int checkedIndex in checkedListBoxStatus.CheckedIndices) {
                    string status = ((System.Web.UI.WebControls.ListItem)checkedListBoxStatus.Items[checkedIndex]).Value;
                    var statusVal = (int)Enum.Parse(typeof(CaseMgmtStateFilter), status);
                    if (statusVal != null) {
                        filter.StatusList.Add(statusVal);
                    }
                }
                // The action position is found here as in the other branch.
                if (radDropDownListActions.SelectedIndex > -1) {
                    filter.ActionType = radDropDownListActions.Items.IndexOf(radDropDownListActions.SelectedItem.Text);
                }
                //filter - Assigned to
                if (radDropDownListAssignedTo.SelectedIndex > 0 && radDropDownListAssignedTo.SelectedValue != null) {
                    filter.CaseAssignedTo = (CmUserInfo)radDropDownListAssignedTo.SelectedValue;
                }
                //filter - Created by
                if (radDropDownListCreatedBy.SelectedIndex > 0 && radDropDownListCreatedBy.SelectedValue != null) {
                    filter.CaseCreatedBy = (CmUserInfo)radDropDownListCreatedBy.SelectedValue;
                }
                if (drpUpdatedBy.SelectedIndex > 0 && drpUpdatedBy.SelectedValue != null) {
                    filter.CaseUpdatedBy = (CmUserInfo)drpUpdatedBy.SelectedValue;
                }
                if (opIdSelector != null) {
                    //filter - opIdList
                    if (opIdSelector.SelectedOpIds != null && opIdSelector.SelectedOpIds.Any()) {
                        hasFilterByOpIds = _opidSelectorChanged ? _opidSelectorChanged : hasFilterByOpIds;
                        // One non-empty ID becomes OpID. Otherwise OpID takes the first non-empty
                        // ID, but only when the first selected ID is itself non-empty; OpIdList is
                        // not assigned here.
                        if (opIdSelector.SelectedOpIds.Count() == 1 && !string.IsNullOrEmpty(opIdSelector.SelectedOpIds.First())) {
                            hasFilterByOpIds = _opidSelectorChanged ? _opidSelectorChanged : hasFilterByOpIds;
                            filter.OpID = opIdSelector.SelectedOpIds.First();
                        } else {
                            hasFilterByOpIds = _opidSelectorChanged ? _opidSelectorChanged : hasFilterByOpIds;
                            if (opIdSelector.SelectedOpIds.Any() && !string.IsNullOrEmpty(opIdSelector.SelectedOpIds.First())) {
                                filter.OpID = opIdSelector.SelectedOpIds.Where(x => !string.IsNullOrEmpty(x)).First();
                            }
                        }
                        // Once OpID is set and OpIdList is empty, every non-empty selected ID is
                        // appended, so a single selection ends as a one-item list.
                        if (filter.OpID != null && filter.OpIdList.Count == 0)
                            filter.OpIdList.AddRange(opIdSelector.SelectedOpIds.Where(x => !string.IsNullOrEmpty(x)));
                    }
                    //filter - MemberStateId
                    if (opIdSelector.SelectedMemberStates != null && opIdSelector.SelectedMemberStates.Count() == 1) {
                        filter.MemberStateID = opIdSelector.SelectedMemberStates.First();
                        if (!filter.MemberStateID.HasValue)
                            filter.MemberStateID = opIdSelector.SelectedMemberStates.Where(x => x > 0).First();
                    }
                    //filter - ManagementAuthorityID
                    if (opIdSelector.SelectedManagingAuthorities != null && opIdSelector.SelectedManagingAuthorities.Count() == 1) {
                        filter.ManagementAuthorityID = opIdSelector.SelectedManagingAuthorities.First();
                        if (!filter.ManagementAuthorityID.HasValue)
                            filter.MemberStateID = opIdSelector.SelectedManagingAuthorities.Where(x => x > 0).First();
                    }
                }
            }

            // CmFilter is replaced only after every field is set, so callers reading it afterwards
            // see the complete filter.
            CmFilter = filter;
        }

        /// <summary>
        /// With an empty or null label nothing is shown and None is returned. Otherwise the
        /// translated label is used as a format string, with formattedWarningMessage filling {0},
        /// and the button pressed is read from the message box's Result.
        /// </summary>
        public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage = "") {
            DialogResult result = DialogResult.None;
            if (string.IsNullOrEmpty(warningLabel))
                return result;
            result = GETMessageBox.Show(string.Format(TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage)).Result;
            return result;
        }
        #endregion

        #region Event Handlers

        private void _rgCasesPagingElement_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Clears any earlier error on the filter list first, so a message from a previous attempt
        /// does not linger.
        /// </summary>
        private void btnEraseItem_Click(object sender, EventArgs e) {
            caseFilterErrorProvider.SetError(radDropDownListFilter, string.Empty);
            if (radDropDownListFilter == null)
                return;
            // The default outstanding filter cannot be deleted; its name sets an error on the list
            // and stops here.
            if (radDropDownListFilter.Text.Equals(_defaultOutstandingCasesFilter.FilterName)) {
                caseFilterErrorProvider.SetError(radDropDownListFilter, string.Format(_T("m_defInvfilterName"), _defaultOutstandingCasesFilter.FilterName));
                return;
            }
            if (!ValidateFilter())
                return;
            // The selected item's stored filter is given the item's text as its name and becomes
            // CmFilter, so the controller's delete works on that filter.
            var selectedItem = radDropDownListFilter.SelectedItem;
            CaseMgmtFilter selectedFilter = null;
            if (selectedItem != null) {
                selectedFilter = (CaseMgmtFilter)selectedItem.Value;
                selectedFilter.FilterName = selectedItem.Text;

                CmFilter = selectedFilter;
            }
            // TrimStart then TrimEnd strips spaces from both ends, so the name in messages matches
            // how names are compared below.
            var filterName = radDropDownListFilter.Text.TrimStart().TrimEnd();

            // Both names are trimmed and compared with case-sensitive Equals, so " Open " matches
            // "Open" but "open" does not.
            var isFilterAlreadyExists = (radDropDownListFilter.Items.Where(x => x.Text.TrimStart().TrimEnd().Equals(radDropDownListFilter.Text.TrimStart().TrimEnd()))).Count() > 0;

            var result = DialogResult.None;
            // Deletion happens only when the typed name matches an existing item and the user
            // presses OK; any other answer leaves the list unchanged.
            if (isFilterAlreadyExists) {
                result = GETMessageBox.Show(_T("m_cmFilterAction"),
                String.Format(_T("m_UserFilterConfirmDelete")), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning).Result;
                if (result.Equals(DialogResult.OK)) {
                    _caseManagementCtrl.DeleteFilter();

                    GETMessageBox.Show(_T("m_cmFilterAction"),
         String.Format(_T("m_cmFiltActUpdate"), filterName, _T("m_deleted").ToLower()), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Save and erase are disabled at the start, and no path through this handler turns them
        /// back on.
        /// </summary>
        private void btnNewItem_Click(object sender, EventArgs e) {
            //Enabling/Disabling the filter functionality controls
            btnSaveItem.Enabled = false;
            btnEraseItem.Enabled = false;
            string userInput = "";
            if (TextInputBox.Show(this, _T("m_cmNewFilterTitle"),
                _T("m_cmNewFilterText"), null, 50,
                result: out userInput) == DialogResult.OK) {
                // An empty name shows a warning and returns before the filter list is touched;
                // cancelling the prompt skips to the final Focus call.
                if (string.IsNullOrEmpty(userInput)) {
                    var result = GETMessageBox.Show(_T("m_WarningFilterNameEmpty"),
                      MessageBoxButtons.OK, MessageBoxIcon.Warning).Result;
                    return;
                }
                radDropDownListFilter.Enabled = true;
                // The trimmed name goes into the list's text, which the duplicate check further
                // down compares against.
                radDropDownListFilter.Text = userInput.TrimStart().TrimEnd();

                // The default filter's name is reserved; choosing it shows an error on the list
                // and keeps save and erase off.
                if (userInput.TrimStart().TrimEnd().Equals(_defaultOutstandingCasesFilter.FilterName)) {
                    caseFilterErrorProvider.SetError(radDropDownListFilter, string.Format(_T("m_defInvfilterName"), _defaultOutstandingCasesFilter.FilterName));
                    btnSaveItem.Enabled = btnEraseItem.Enabled = false;
                    return;
                }
                // ValidateFilter receives the untrimmed input; on failure the list is focused so
                // the name can be edited.
                if (!ValidateFilter(userInput)) {
                    radDropDownListFilter.Focus();
                    return;
                }
                // Builds the non-temporal filter from the current search fields before it is
                // named, so the saved filter reflects what is on screen.
                SetFilterFromSearchFields();
                // The name comes from the trimmed input when an item is selected, otherwise from
                // the list's text, which holds that same trimmed input.
                if (radDropDownListFilter.SelectedItem != null) {
                    var filter = CmFilter;
                    CmFilter.FilterName = userInput.TrimStart().TrimEnd();
                } else if (!string.IsNullOrEmpty(radDropDownListFilter.Text)) {
                    CmFilter.FilterName = radDropDownListFilter.Text.TrimStart().TrimEnd();
                }
                bool isFilterAlreadyExists = false;

                // A name already in the list, after trimming, shows an error and returns without
                // saving.
                isFilterAlreadyExists = (radDropDownListFilter.Items.Where(x => x.Text.TrimStart().TrimEnd().Equals(radDropDownListFilter.Text.TrimStart().TrimEnd()))).Count() > 0;

                if (isFilterAlreadyExists) {
                    GETMessageBox.Show(_T("m_cmFilterAction"), String.Format(_T("m_defRepfilterName"), radDropDownListFilter.Text), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // SaveFilter is called only after CmFilter carries its name.
                _caseManagementCtrl.SaveFilter();

                GETMessageBox.Show(_T("m_cmFilterAction"),
                    String.Format(_T("m_cmFiltActUpdate"), radDropDownListFilter.Text.TrimStart().TrimEnd(), _T("m_created").ToLower()),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            // Focus returns to the filter list after a cancelled prompt or a successful save; the
            // early returns above skip this line.
            radDropDownListFilter.Focus();
        }

        #endregion
    }
}
