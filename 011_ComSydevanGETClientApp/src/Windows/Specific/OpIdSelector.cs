/*
 * Presents three linked drop-down lists (cbPty1, cbPty2, cbPty3), read back as member states,
 * managing authorities and operational program ids, and turns the picks into a business-object
 * filter. On the first load, InitializeDistinctCombos makes one Messaging call for every value
 * combination, caches the rows in _ecSelectorList and fills each combo through PopulateComboItems.
 * After that, a change in cbPty1 or cbPty2 narrows the combos below it from the cache, with no new
 * server call, and then raises SelectionChanged. Programmatic setters such as SetValues,
 * SetDefaultsOps and CheckUniqueValue detach the selection handlers around their own changes, so
 * one change does not cascade through the others. Callers read the result through
 * Selection/FilterNode or the Selected* arrays, and BOPropertiesDef is read at load to decide
 * which property each combo shows.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.Specific {
    #region Using directives

    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
    using Com.Sydevan.GET.BusinessLayer.Dictionary;
    using Com.Sydevan.GET.BusinessLayer.Other;
    using Com.Sydevan.GET.ClientApp.Controls;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
    using Com.Sydevan.GET.MessagingLayer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.Data;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Data;
    using ResponseStatus = Com.Sydevan.GET.BusinessLayer.Communication.ResponseStatus;

    #endregion

    public class OpIdSelector : GETUserControl {
        #region Fields
        /// <summary>
        /// Set to true when the control is built through the flag constructor with action buttons
        /// turned off.
        /// </summary>
        private bool _callingFromEntityDashboardSearch;
        /// <summary>
        /// Cache of the value combinations returned at load; every later narrowing of cbPty2 and
        /// cbPty3 filters this list. It is replaced only when the server returns at least one row.
        /// </summary>
        private List<EcSelectorItem> _ecSelectorList = new List<EcSelectorItem>();
        private EcSelector _selector;
        /// <summary>
        /// Entity whose properties the combos show, resolved at load; UpdateCombo and
        /// PopulateParentCB query the server against it.
        /// </summary>
        private BODef comboEntityDef;

        /// <summary>
        /// Distinct values held as strings and sorted descending as text. PopulateComboItems later
        /// re-sorts them by description, so this order does not reach the screen.
        /// </summary>
        private List<string> _maList = new List<string>();
        private List<string> _msList = new List<string>();
        private List<string> _opidList = new List<string>();

        /// <summary>
        /// Items built for each combo during load; they are only appended to, never rebuilt when
        /// the combos are narrowed.
        /// </summary>
        private List<OpEcItem> _radMaItems = new List<OpEcItem>();
        private List<OpEcItem> _radMsItems = new List<OpEcItem>();
        private List<OpEcItem> _radOpItems = new List<OpEcItem>();

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Builds the control with buttons, then sets tooltips. At this point every combo is still
        /// empty, so CheckUniqueValue falls through to its last case and enables all three combos.
        /// </summary>
        public OpIdSelector() {
            InitializeComponent(true);

            Translate();
            SetToolTips();
            CheckUniqueValue();
        }

        /// <summary>
        /// Skips tooltips and the uniqueness check. When showActionButtons is false,
        /// InitializeComponent has already left pnlButtons out of the control tree; this also hides
        /// the two buttons.
        /// </summary>
        public OpIdSelector(bool showActionButtons = true) {
            InitializeComponent(showActionButtons);

            Translate();
            _callingFromEntityDashboardSearch = !showActionButtons;
            btnApplyGlobalFilter.Visible = showActionButtons;
            btnResetGlobalFilter.Visible = showActionButtons;
        }

        /// <summary>
        /// Tooltips are attached only by the parameterless constructor.
        /// </summary>
        private void SetToolTips() {
            cbPty1.SetToolTip(_T("m_ttMemberState"));
            cbPty2.SetToolTip(_T("m_ttManagingAuth"));
            cbPty3.SetToolTip(_T("m_ttOpProgramOp"));
            btnApplyGlobalFilter.SetToolTip(_T("m_ttApply"));
            btnResetGlobalFilter.SetToolTip(_T("m_ttReset"));
        }

        #endregion

        #region Other
        /// <summary>
        /// Backing delegate for ApplyButtonClicked, raised only from the Apply button click.
        /// </summary>
        private EventHandler ApplyButtonEvent;

        /// <summary>
        /// Custom accessors that add or remove handlers without a lock, using a compare-and-swap
        /// retry loop.
        /// </summary>
        public event EventHandler ApplyButtonClicked {
            add {
                EventHandler eventHandler = ApplyButtonEvent;

                EventHandler eventHandler2;

                // Reads the current delegate and builds the combined one. The swap succeeds only
                // if no other thread changed the field in the meantime; otherwise it retries with
                // the fresh value.
                do {
                    eventHandler2 = eventHandler;

                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);

                    eventHandler = Interlocked.CompareExchange(ref ApplyButtonEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            // Same retry loop as add, but removes the handler from the chain.
            remove {
                EventHandler eventHandler = ApplyButtonEvent;

                EventHandler eventHandler2;

                do {
                    eventHandler2 = eventHandler;

                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);

                    eventHandler = Interlocked.CompareExchange(ref ApplyButtonEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        /// <summary>
        /// Backing delegate for SelectionChanged, raised at the end of every combo
        /// SelectedIndexChanged handler.
        /// </summary>
        private EventHandler SelectionChangedEvent;

        /// <summary>
        /// Uses the same lock-free add/remove loop as ApplyButtonClicked.
        /// </summary>
        public event EventHandler SelectionChanged {
            add {
                EventHandler eventHandler = SelectionChangedEvent;

                EventHandler eventHandler2;

                do {
                    eventHandler2 = eventHandler;

                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);

                    eventHandler = Interlocked.CompareExchange(ref SelectionChangedEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            remove {
                EventHandler eventHandler = SelectionChangedEvent;

                EventHandler eventHandler2;

                do {
                    eventHandler2 = eventHandler;

                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);

                    eventHandler = Interlocked.CompareExchange(ref SelectionChangedEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        #endregion

        #region Public Properties

        [Category("Case Management"), Description("Case Management ONLY: applies user role and group based permissions filter on the default operational program list."), DefaultValue(false)]
        public bool ApplyFilterForCaseManagement { get; set; }

        /// <summary>
        /// The getter returns null when nothing is selected or when the "Any" row (its value is
        /// null) is selected. The setter selects the matching item; when value is null or not
        /// found, it falls back to index 0.
        /// </summary>
        public int? ConcreteItemMA {
            get {
                if (cbPty2.SelectedItem == null || cbPty2.SelectedItem.Value == null) {
                    return null;
                }

                return Convert.ToInt32(cbPty2.SelectedItem.Value);
            }

            set {
                if (value != null) {
                    SelectComboItem(cbPty2, value.Value.ToString());
                }
                else {
                    cbPty2.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Same contract as ConcreteItemMA, applied to cbPty1.
        /// </summary>
        public int? ConcreteItemMS {
            get {
                if (cbPty1.SelectedItem == null || cbPty1.SelectedItem.Value == null) {
                    return null;
                }

                return Convert.ToInt32(cbPty1.SelectedItem.Value);
            }

            set {
                if (value != null) {
                    SelectComboItem(cbPty1, value.Value.ToString());
                }
                else {
                    cbPty1.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The getter returns the single selected value, or every value when "Any" is selected. The
        /// setter acts only on an array of exactly one element; null, empty or longer arrays are
        /// ignored.
        /// </summary>
        public int[] SelectedManagingAuthorities {
            get { return CollectMananagingAuthorities(); }

            set {
                if (value != null && value.Length == 1) {
                    SelectComboItem(cbPty2, value[0].ToString());
                }
            }
        }

        /// <summary>
        /// The getter reads cbPty1 through CollectMemberStates. The setter, like the others, only
        /// handles a one-element array.
        /// </summary>
        public int[] SelectedMemberStates {
            get { return CollectMemberStates(); }

            set {
                if (value != null && value.Length == 1) {
                    SelectComboItem(cbPty1, value[0].ToString());
                }
            }
        }

        /// <summary>
        /// The getter reads cbPty3 through CollectOpIds. The setter only handles a one-element
        /// array and compares ids as strings.
        /// </summary>
        public string[] SelectedOpIds {
            get { return CollectOpIds(); }

            set {
                if (value != null && value.Length == 1) {
                    SelectComboItem(cbPty3, value[0]);
                }
            }
        }

        /// <summary>
        /// Builds one equality node per combo that has a real selection, in the order cbPty1,
        /// cbPty2, cbPty3. CreateFilterFromList then returns null, that single node, or an AND of
        /// all of them.
        /// </summary>
        public BOFilterNode Selection {
            get {
                List<BOAtomicFilterNode> nodes = new List<BOAtomicFilterNode>();

                RadDropDownList[] combos = new[] { cbPty1, cbPty2, cbPty3 };

                // Combos showing the "Any" row have a null value and are skipped, so "Any" adds no
                // condition.
                foreach (RadDropDownList combo in combos.Where(combo => combo.SelectedItem != null && combo.SelectedItem.Value != null)) {
                    // The combo's Tag is replaced by the BOPropertiesDef entry whose name reduces
                    // to the same short name through GetPropName. If no entry matches, the Tag
                    // property itself is used.
                    BOPropertyDef boProp = combo.Tag as BOPropertyDef;

                    foreach (BOPropertyDef bpdef in BOPropertiesDef) {
                        string prop = GetPropName(bpdef.Name);

                        if (prop == boProp.Name) {
                            boProp = bpdef;

                            break;
                        }
                    }

                    nodes.Add(new BOAtomicFilterNode(boProp, AtomicOperatorEnum.EQ, combo.SelectedItem.Value));
                }

                return CreateFilterFromList(nodes);
            }
        }

        /// <summary>
        /// Shows or hides the Apply/Reset panel.
        /// </summary>
        [Category(""), Description(""), DefaultValue(true)]
        public bool ShowApplyResetButtons {
            get { return pnlButtons.Visible; }

            set { pnlButtons.Visible = value; }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Lets a caller run the load logic before the Load event fires. The _wasLoaded guard makes
        /// the later Load event, or any repeated call, do nothing.
        /// </summary>
        public void LoadAndInit() {
            OpIdSelector_Load(this, null);
        }

        /// <summary>
        /// Runs the initialisation only once. If InitializeDistinctCombos fails, _wasLoaded stays
        /// true, so there is no retry and the uniqueness check is skipped.
        /// </summary>
        private void OpIdSelector_Load(object sender, EventArgs e) {
            if (!_wasLoaded) {
                _wasLoaded = true;

                if (!InitializeDistinctCombos()) {
                    return;
                }

                CheckUniqueValue();
            }
        }

        #endregion

        #region Methods
        /// <summary>
        ///     Return an array of the selected values for the given BO property definition.
        ///     Return null if none selected.
        /// </summary>
        public object[] SelectedValues(BOPropertyDef pdef) {
            // Matches a combo by reference equality between its Tag and pdef. A combo showing
            // "Any" gives null, the same as no match.
            BOPropertyDef curr;
            object[] ret = null;

            RadDropDownList[] combos = new[] { cbPty1, cbPty2, cbPty3 };

            foreach (RadDropDownList combo in combos) {
                curr = combo.Tag as BOPropertyDef;

                if (curr == pdef && combo.SelectedItem != null && combo.SelectedItem.Value != null) {
                    ret = new[] { combo.SelectedItem.Value };

                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Resets only the first combo, in order, that is past index 0. Resetting cbPty1 runs its
        /// handler, which rebuilds and resets cbPty2 and cbPty3; resetting cbPty2 rebuilds and
        /// resets cbPty3. So one reset clears everything below it.
        /// </summary>
        public void ResetSelection() {
            cbPty1.Enabled = true;
            if (cbPty1.SelectedIndex > 0) {
                cbPty1.SelectedIndex = 0;
            }
            else if (cbPty2.SelectedIndex > 0) {
                cbPty2.SelectedIndex = 0;
            }
            else if (cbPty3.SelectedIndex > 0) {
                cbPty3.SelectedIndex = 0;
            }

            // Re-applies the lock for the case where every combo holds a single value.
            CheckUniqueValue();
        }

        /// <summary>
        /// Public entry point for SetDefaultsOps.
        /// </summary>
        public void SetDefaultsViaOps(string[] opids) {
            SetDefaultsOps(opids);
        }

        /// <summary>
        /// Selects the given ids without letting the combos cascade into each other. It narrows
        /// cbPty2 and cbPty3 itself, the same way the change handlers would, then sets all indexes
        /// directly. An id that is null or not found leaves its combo on index 0.
        /// </summary>
        public void SetValues(int? memberStateID, int? managementAuthorityID, string opid) {
            bool flagForMS;
            bool flagForOPId;
            bool flagForMA;

            flagForMS = true;
            flagForMA = true;
            flagForOPId = true;

            try {
                // Finds the first item whose value string equals the id. DefaultIfEmpty makes a
                // missing match come back as null rather than throwing.
                RadListDataItem selectedMS = cbPty1.Items == null || !cbPty1.Items.Any() || memberStateID == null ? null : cbPty1.Items.Where(x => {
                    return x.Value != null && x.Value.ToString().Equals(memberStateID.Value.ToString());
                }).DefaultIfEmpty().First();

                RadListDataItem selectedMA = cbPty2.Items == null || !cbPty2.Items.Any() || managementAuthorityID == null
                    ? null
                    : cbPty2.Items.Where(x => {
                        return x.Value != null && x.Value.ToString().Equals(managementAuthorityID.Value.ToString());
                    }).DefaultIfEmpty().First();

                RadListDataItem selectedOP;

                // An operational program id is accepted only when exactly one item carries it;
                // zero matches or duplicates count as not found.
                if (cbPty3.Items == null || !cbPty3.Items.Any() || string.IsNullOrEmpty(opid) || cbPty3.Items
                        .Where(x => {
                            return x.Value != null && x.Value.ToString().Equals(opid);
                        }).Count() != 1) {
                    selectedOP = null;
                }
                else {
                    selectedOP = cbPty3.Items
                                      .Where(x => {
                                          return x.Value != null && x.Value.ToString().Equals(opid);
                                      })
                                      .DefaultIfEmpty()
                                      .ToList()
                                      .ToList()
                                      .First();
                }

                // saved indexes to preset ones when all comboboxes event are suspended
                int? memberStateIndex = cbPty1.Items == null || !cbPty1.Items.Any() || selectedMS == null || selectedMS.Value == null || cbPty1.Items.IndexOf(selectedMS) <= -1
                    ? null
                    : (int?)cbPty1.Items.IndexOf(selectedMS);

                // Like memberStateIndex, this is null unless the item found above is in cbPty2,
                // and it refers to the list before any repopulation below.
                int? managementAuthorityIndex = cbPty2.Items == null || !cbPty2.Items.Any() || selectedMA == null || selectedMA.Value == null || cbPty2.Items.IndexOf(selectedMA) <= -1
                    ? null
                    : (int?)cbPty2.Items.IndexOf(selectedMA);

                int? opIndex = cbPty3.Items == null || !cbPty3.Items.Any()  || selectedOP == null || selectedOP.Value == null || cbPty3.Items.IndexOf(selectedOP) <= -1
                    ? null
                    : (int?)cbPty3.Items.IndexOf(selectedOP);

                // All six handlers are detached, so the repopulation and index changes below
                // neither trigger the cascades nor the "Any" text fix-ups.
                cbPty3.SelectedIndexChanged -= cbPty3_SelectedIndexChanged;
                cbPty2.SelectedIndexChanged -= cbPty2_SelectedIndexChanged;
                cbPty1.SelectedIndexChanged -= cbPty1_SelectedIndexChanged;
                cbPty3.TextChanged -= cbPty3_TextChanged;
                cbPty2.TextChanged -= cbPty2_TextChanged;
                cbPty1.TextChanged -= cbPty1_TextChanged;



                // Each flag records whether its id was found in the current list.
                flagForMS = memberStateIndex != null;
                flagForMA = managementAuthorityIndex != null;
                flagForOPId = opIndex != null;

                string[] opIds = null;

                // When none of the ids is found, cbPty2 and cbPty3 get their full, unfiltered
                // value lists and every combo returns to index 0.
                if (!flagForMS && !flagForOPId && !flagForMA) {
                    string[] managingAuthorities =
                        _ecSelectorList
                            .Where(x => x.ManagingAuthority != null)
                            .Select(x => x.ManagingAuthority.Value.ToString())
                            .Distinct()
                            .ToArray();

                    opIds = _ecSelectorList
                                        .Where(x => !string.IsNullOrEmpty(x.OperationalProgramId))
                                        .Select(x => x.OperationalProgramId)
                                        .Distinct()
                                        .ToArray();

                    // repopulate ma. mema
                    PopulateComboItems(cbPty2, managingAuthorities, true);
                    // cbPty1 is not rebuilt here; it keeps whatever list it holds.
                    PopulateComboItems(cbPty3, opIds, true);

                    cbPty1.SelectedIndex = 0;
                    cbPty2.SelectedIndex = 0;
                    cbPty3.SelectedIndex = 0;

                    // This path returns early, so the handlers are reattached here instead of at
                    // the end of the method.
                    cbPty3.SelectedIndexChanged += cbPty3_SelectedIndexChanged;
                    cbPty2.SelectedIndexChanged += cbPty2_SelectedIndexChanged;
                    cbPty1.SelectedIndexChanged += cbPty1_SelectedIndexChanged;
                    cbPty3.TextChanged += cbPty3_TextChanged;
                    cbPty2.TextChanged += cbPty2_TextChanged;
                    cbPty1.TextChanged += cbPty1_TextChanged;
                    return;
                }

                // Example: cached rows (MS 1, MA 10, OP "A"), (MS 1, MA 11, OP "B"), (MS 2, MA 12,
                // OP "C") with SetValues(1, 11, "B"). cbPty2 is rebuilt with 10 and 11 plus "Any",
                // cbPty3 with A and B plus "Any", and 11 and B are then looked up again in the new
                // lists.
                if (flagForMS) {
                    // selected memberState exists 
                    string[] managementAuthorities = _ecSelectorList
                                                             .Where(x => x.MemberState != null && x.ManagingAuthority != null && selectedMS != null && x.MemberState.Value.Equals(int.Parse(selectedMS.Value.ToString())))
                                                             .Select(x => x.ManagingAuthority.Value.ToString())
                                                             .Distinct()
                                                             .ToArray();

                    opIds = _ecSelectorList
                                        .Where(x => x.MemberState != null && selectedMS != null && x.MemberState.Value.ToString().Equals(selectedMS.Value.ToString()))
                                        .Select(x => x.OperationalProgramId)
                                        .Distinct()
                                        .ToArray();
                    // repopulate ma. mema
                    PopulateComboItems(cbPty2, managementAuthorities, true);

                    // The rebuilt data source creates new item objects, so the earlier selectedMA
                    // reference is looked up again by value.
                    selectedMA = cbPty2.Items == null || !cbPty2.Items.Any() || selectedMA == null || managementAuthorities.Count() <= 0
                        ? null : cbPty2.Items.Where(x => { return x.Value != null && x.Value.ToString().Equals(selectedMA.Value.ToString()); })
                                         .DefaultIfEmpty().First();

                    managementAuthorityIndex = cbPty2.Items == null || !cbPty2.Items.Any() || selectedMA == null || selectedMA.Value == null || cbPty2.Items.IndexOf(selectedMA.Text) <= -1 ? (int?)null : cbPty2.Items.IndexOf(selectedMA.Text);

                    // cbPty3 is rebuilt after the MA index is found, because each rebuild replaces
                    // that combo's items.
                    PopulateComboItems(cbPty3, opIds, true);

                    // If the requested program does not belong to the chosen member state, opIndex
                    // becomes null and cbPty3 ends on index 0.
                    opIndex = cbPty3.Items == null || !cbPty3.Items.Any() || selectedOP == null || selectedOP.Value == null || cbPty3.Items.IndexOf(selectedOP.Value.ToString()) <= -1 ?
                              (int?)null : cbPty3.Items.IndexOf(selectedOP.Value.ToString());
                }
                else {
                    // With no member state match, only cbPty3 is narrowed to the chosen
                    // authority's programs. cbPty2 keeps its list, so managementAuthorityIndex
                    // from above stays valid.
                    if (flagForMA) {
                        string[] opidManagingAuthority = _ecSelectorList
                                                               .Where(x => x.ManagingAuthority != null && selectedMA != null && x.ManagingAuthority.Value.ToString().Equals(selectedMA.Value.ToString()))
                                                               .Select(x => x.OperationalProgramId).Distinct()
                                                               .ToArray();

                        PopulateComboItems(cbPty3, opidManagingAuthority, true);

                        opIndex = cbPty3.Items == null || !cbPty3.Items.Any() || selectedOP == null || selectedOP.Value == null || cbPty3.Items.IndexOf(selectedOP.Value.ToString()) <= -1 ?
                                  (int?)null : cbPty3.Items.IndexOf(selectedOP.Value.ToString());
                    }
                }

                // A null index selects row 0: the "Any" row when the list has several values, or
                // the only value otherwise.
                cbPty1.SelectedIndex = memberStateIndex != null ? memberStateIndex.Value : 0;
                cbPty2.SelectedIndex = managementAuthorityIndex != null ? managementAuthorityIndex.Value : 0;
                cbPty3.SelectedIndex = opIndex != null ? opIndex.Value : 0;
            }
            catch (Exception) {
            }

            // re-enabled comboept controls events
            cbPty1.Enabled = cbPty2.Enabled = cbPty3.Enabled = cbPty1.Items.Count > 1 || cbPty2.Items.Count > 1 || cbPty3.Items.Count > 1;

            // Reattached in the same order they were detached. The Enabled line above disables all
            // three combos only when none of them holds more than one item, for example counts 1,
            // 1, 1.
            cbPty3.SelectedIndexChanged += cbPty3_SelectedIndexChanged;
            cbPty2.SelectedIndexChanged += cbPty2_SelectedIndexChanged;
            cbPty1.SelectedIndexChanged += cbPty1_SelectedIndexChanged;
            cbPty3.TextChanged += cbPty3_TextChanged;
            cbPty2.TextChanged += cbPty2_TextChanged;
            cbPty1.TextChanged += cbPty1_TextChanged;
        }

        #endregion

        #region Private Member Events
        /// <summary>
        ///     Assure the any value is not empty and show string 'Any'
        /// </summary>
        private void cbPty1_TextChanged(object sender, EventArgs e) {
            // Attached only by SetValues, so this fix-up runs only after SetValues has been called
            // at least once.
            if (string.IsNullOrEmpty(cbPty1.SelectedText)) {
                cbPty1.SelectedText = _T("m_Any");
            }
        }
        /// <summary>
        ///     Assure the any value is not empty and show string 'Any'
        /// </summary>
        private void cbPty2_TextChanged(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(cbPty2.SelectedText)) {
                cbPty2.SelectedText = _T("m_Any");
            }
        }
        /// <summary>
        ///     Assure the any vaue is not empty and show string 'Any'
        /// </summary>
        private void cbPty3_TextChanged(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(cbPty3.SelectedText)) {
                cbPty3.SelectedText = _T("m_Any");
            }
        }

        #endregion

        #region Methods
        #region Event Handling
        /// <summary>
        /// The null check covers the case where nobody has subscribed to ApplyButtonClicked.
        /// </summary>
        private void btnApplyGlobalFilter_Click(object sender, EventArgs e) {
            if (ApplyButtonEvent != null) {
                ApplyButtonEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reset clears the selection locally and raises no Apply event.
        /// </summary>
        private void btnResetGlobalFilter_Click(object sender, EventArgs e) {
            ResetSelection();
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// When each combo holds exactly two items, the first item is dropped, the remaining one is
        /// selected and all three are locked. When each holds exactly one item, it is selected and
        /// locked. Any other mix enables all three. Handlers are detached so these forced
        /// selections do not cascade.
        /// </summary>
        private void CheckUniqueValue() {
            if (cbPty1.Items.Count == 2 && cbPty2.Items.Count == 2 && cbPty3.Items.Count == 2) {
                EnableComboBoxEvents(false);

                cbPty1.Items.Remove(cbPty1.Items.First());
                cbPty2.Items.Remove(cbPty2.Items.First());
                cbPty3.Items.Remove(cbPty3.Items.First());

                cbPty1.SelectedIndex = cbPty2.SelectedIndex = cbPty3.SelectedIndex = 0;

                cbPty1.Enabled = false;
                cbPty2.Enabled = false;
                cbPty3.Enabled = false;

                EnableComboBoxEvents(true);
            }
            else if (cbPty1.Items.Count == 1 && cbPty2.Items.Count == 1 && cbPty3.Items.Count == 1) {
                EnableComboBoxEvents(false);

                cbPty1.SelectedIndex = cbPty2.SelectedIndex = cbPty3.SelectedIndex = 0;

                cbPty1.Enabled = cbPty2.Enabled = cbPty3.Enabled = false;

                EnableComboBoxEvents(true);
            }
            else {
                cbPty1.Enabled = cbPty2.Enabled = cbPty3.Enabled = true;
            }
        }

        /// <summary>
        /// Returns null only when all three combos are empty. With "Any" or nothing selected, it
        /// returns every item value parsed as an int and kept when above -1; the "Any" row is
        /// skipped because its value is null. Example: items [Any, 10, 11] with "Any" selected
        /// gives {10, 11}.
        /// </summary>
        private int[] CollectMananagingAuthorities() {
            if (cbPty1.Items.Count + cbPty2.Items.Count + cbPty3.Items.Count == 0) {
                return null;
            }

            if (cbPty2.SelectedItem == null || cbPty2.SelectedItem.Value == null) {
                return cbPty2.Items.Where(x => x != null && x.Value != null && Convert.ToInt32(x.Value.ToString()) > -1).Select(x => Convert.ToInt32(x.Value.ToString())).ToArray();
            }

            return new[] { int.Parse(cbPty2.SelectedItem.Value.ToString()) };
        }

        /// <summary>
        /// Same rules as CollectMananagingAuthorities, applied to cbPty1.
        /// </summary>
        private int[] CollectMemberStates() {
            if (cbPty1.Items.Count + cbPty2.Items.Count + cbPty3.Items.Count == 0) {
                return null;
            }

            if (cbPty1.SelectedItem == null || cbPty1.SelectedItem.Value == null) {
                return cbPty1.Items.Where(x => x != null && x.Value != null && Convert.ToInt32(x.Value.ToString()) > -1).Select(x => Convert.ToInt32(x.Value.ToString())).ToArray();
            }

            return new[] { int.Parse(cbPty1.SelectedItem.Value.ToString()) };
        }

        /// <summary>
        /// Returns null when every combo is empty or when cbPty3 has no selection (index -1). Index
        /// 0 with a real value (a one-value list has no "Any" row) returns the matching items.
        /// Index 0 on "Any" returns every non-empty value. A higher index returns just the selected
        /// id.
        /// </summary>
        private string[] CollectOpIds() {
            string[] opids = null;

            if (cbPty1.Items.Count + cbPty2.Items.Count + cbPty3.Items.Count == 0) {
                return null;
            }

            if (cbPty3.SelectedIndex == 0 && cbPty3.SelectedItem != null && cbPty3.SelectedItem.Value != null && !string.IsNullOrEmpty(cbPty3.SelectedItem.Value.ToString())) {
                opids = cbPty3.Items.Where(x => x != null && x.Value != null && !string.IsNullOrEmpty(x.Value.ToString()) && x.Value.ToString().Equals(cbPty3.SelectedItem.Value))
                              .Select(x => x.Value.ToString()).ToArray();
            }
            else if (cbPty3.SelectedIndex >= 0) {
                if (cbPty3.SelectedIndex == 0) {
                    opids = cbPty3.Items.Where(x => x != null && x.Value != null && !string.IsNullOrEmpty(x.Value.ToString())).Select(x => x.Value.ToString()).ToArray();
                }
                else {
                    opids = new[] { cbPty3.SelectedItem.Value.ToString() };
                }
            }

            return opids;
        }

        /// <summary>
        /// An empty list gives null, a single node is returned as it is, and two or more nodes are
        /// combined with AND.
        /// </summary>
        private BOFilterNode CreateFilterFromList(List<BOAtomicFilterNode> nodes) {
            if (nodes.Count == 0) {
                return null;
            }

            if (nodes.Count == 1) {
                return nodes[0];
            }

            BOBooleanFilterNode ret = new BOBooleanFilterNode(CombinationOperatorEnum.AND);

            foreach (BOAtomicFilterNode node in nodes) {
                ret.Add(node);
            }

            return ret;
        }

        /// <summary>
        /// After each new data source, selects row 0: "Any" when present, otherwise the single
        /// value. At load this happens before EnableComboBoxEvents(true), so no cascade runs.
        /// </summary>
        private void dd_DataBindingComplete(object sender, ListBindingCompleteEventArgs e) {
            RadDropDownList dd = (RadDropDownList)sender;

            dd.SelectedIndex = 0;
        }

        /// <summary>
        /// Workaround to assign DisplayText with Flag Icon to the Items in the dropdown list
        /// </summary>
        private void dd_ItemDataBound(object sender, ListItemDataBoundEventArgs args) {
            // Copies the flag image and type-name tag from the bound OpEcItem onto the visible
            // list item.
            if (args == null) {
                return;
            }

            OpEcItem itm = (OpEcItem)args.NewItem.DataBoundItem;
            RadListDataItem rdItem = args.NewItem;

            if (itm.Image != null) {
                rdItem.Image = itm.Image;
                rdItem.ImageAlignment = ContentAlignment.MiddleLeft;
                rdItem.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            rdItem.Tag = itm.Tag;
        }

        /// <summary>
        /// Toggles only the SelectedIndexChanged handlers; the TextChanged handlers are managed
        /// separately by SetValues.
        /// </summary>
        private void EnableComboBoxEvents(bool enable) {
            if (enable) {
                cbPty1.SelectedIndexChanged += cbPty1_SelectedIndexChanged;
                cbPty2.SelectedIndexChanged += cbPty2_SelectedIndexChanged;
                cbPty3.SelectedIndexChanged += cbPty3_SelectedIndexChanged;
            }
            else {
                cbPty1.SelectedIndexChanged -= cbPty1_SelectedIndexChanged;
                cbPty2.SelectedIndexChanged -= cbPty2_SelectedIndexChanged;
                cbPty3.SelectedIndexChanged -= cbPty3_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Returns false when messaging is not initialised, when no values came back at all, or on
        /// any exception. In the exception case it also disables all combos and buttons.
        /// </summary>
        private bool InitializeDistinctCombos() {
            bool retval = true;

            try {
                if (!Messaging.IsInitialized) {
                    return false;
                }

                // With no properties configured, it uses the default project entity's MS, MA and
                // OPID properties in that order. The position of each property decides which combo
                // (cbPty1, cbPty2, cbPty3) it feeds.
                if (BOPropertiesDef.Count == 0) {
                    comboEntityDef = BODictionary.GetEntityDef(Config.MessagingSettings.DefaultProjectEntityName);

                    BOPropertiesDef.Add(comboEntityDef.Properties["MS"]);
                    BOPropertiesDef.Add(comboEntityDef.Properties["MA"]);
                    BOPropertiesDef.Add(comboEntityDef.Properties["OPID"]);
                }
                else {
                    // search entity with the properties given as arguments
                    comboEntityDef = BODictionary.BOTypes.FirstOrDefault(t => t.Properties.ContainsKey(BOPropertiesDef[0].Name));
                }

                // A single request covers one entity and every configured property.
                List<BODef> entitytypes = new List<BODef> { comboEntityDef };
                List<BOPropertyDef> propertytypes = new List<BOPropertyDef>();
                propertytypes.AddRange(BOPropertiesDef);

                MessagingError err = null;

                // messaging call to retrieve possible values
                EcSelector selector = new EcSelector();

                selector = Messaging.GetDistinctEcSelectorPropertiesValues(entitytypes, propertytypes, out err);

                // A null reply or null list is treated as an empty result.
                List<EcSelectorItem> returnEcSelectorList = (selector != null && selector.EcSelectorList != null) ? selector.EcSelectorList : new List<EcSelectorItem>();

                // On an empty result the cache and the value lists keep their previous contents,
                // which are still empty on first load.
                if (returnEcSelectorList != null && returnEcSelectorList.Any()) {
                    _ecSelectorList = returnEcSelectorList;
                    _msList = returnEcSelectorList
                              .Where(x => x.MemberState != null)
                              .Select(x => x.MemberState.Value.ToString()).Distinct()
                              .OrderByDescending(x => x)
                              .ToList();

                    _maList = returnEcSelectorList
                              .Where(x => x.ManagingAuthority != null)
                              .Select(x => x.ManagingAuthority.Value.ToString()).Distinct()
                              .OrderByDescending(x => x)
                              .ToList();

                    _opidList = returnEcSelectorList
                                .Where(x => !string.IsNullOrEmpty(x.OperationalProgramId))
                                .Select(x => x.OperationalProgramId).Distinct()
                                .OrderByDescending(x => x)
                                .ToList();
                }

                // Labels and combos are found by their designer names (lblPtyN, cbPtyN). The loop
                // renames each combo, so those names match only on the first run, which the
                // _wasLoaded guard ensures.
                for (int k = 0; k < BOPropertiesDef.Count; k++) {
                    Label lb = pnlSelection.Controls["lblPty" + (1 + k)] as Label;
                    RadDropDownList dd = pnlSelection.Controls["cbPty" + (1 + k)] as RadDropDownList;
                    BOPropertyDef pdef = BOPropertiesDef[k];

                    // The label text is the translation of m_property_ followed by the property
                    // name.
                    lb.Text = _T(string.Format("m_property_{0}", pdef.Name));
                    // The Tag links the combo to its property. PopulateComboItems, Selection,
                    // SelectedValues and SetComnobox all read it.
                    dd.Tag = pdef;

                    if (k == 0) {
                        dd.Name = string.Format("cbPty{0}_{1}", 1 + k, "MS");

                        if (_msList != null && _msList.Any()) {
                            _radMsItems.AddRange(PopulateComboItems(dd, _msList.Distinct().ToArray(), true));
                        }
                    }
                    else if (k == 1) {
                        dd.Name = string.Format("cbPty{0}_{1}", 1 + k, "MA");

                        if (_maList != null && _maList.Any()) {
                            _radMaItems.AddRange(PopulateComboItems(dd, _maList.Distinct().ToArray(), true));
                        }
                    }
                    else if (k == 2) {
                        dd.Name = string.Format("cbPty{0}_{1}", 1 + k, "OPID");

                        if (_opidList != null && _opidList.Any()) {
                            _radOpItems.AddRange(PopulateComboItems(dd, _opidList.Distinct().ToArray(), true));
                        }
                    }
                }

                // If all three lists are empty, it returns false before the selection handlers are
                // attached.
                if (!_msList.Any() && !_maList.Any() && !_opidList.Any()) {
                    return false;
                }

                // Handlers are attached only after the initial binding, so the first fill does not
                // cascade.
                EnableComboBoxEvents(true);
            }
            catch (Exception) {
                // Any failure locks the whole control.
                cbPty1.Enabled = false;
                cbPty2.Enabled = false;
                cbPty3.Enabled = false;
                btnApplyGlobalFilter.Enabled = false;
                btnResetGlobalFilter.Enabled = false;

                return false;
            }

            return retval;
        }

        /// <param name="assignDataSource">Set false when only updating the items collection.</param>
        private List<OpEcItem> PopulateComboItems(RadDropDownList dd, string[] vals, bool assignDataSource = true) {
            // The combo's Tag must already hold a BOPropertyDef, because prop.TypeDef is read for
            // every value.
            BOPropertyDef prop = dd.Tag as BOPropertyDef;

            OpEcItem itm;

            List<OpEcItem> listItems = new List<OpEcItem>();

            // A null vals returns an empty list and leaves the combo untouched. An empty array
            // binds an empty list.
            if (vals != null) {
                foreach (string val in vals) {
                    itm = new OpEcItem();
                    // Enum-typed values get a translated description (m_, the type name, then the
                    // value). For types whose name contains CountryISO, a flag image is also
                    // looked up by the enum key, when the flags library has it.
                    if (prop.TypeDef.IsEnum) {
                        itm.Description = _T(string.Format("m_{0}_{1}", prop.TypeDef.Name, val));
                        if (prop.TypeDef.Name.Contains("CountryISO")) {
                            string flagKey = prop.TypeDef.Enumeration.KeyForValue(Convert.ToInt32(val));
                            if (BOTableControlEx.ImageLibraries["flags"].Images.ContainsKey(flagKey)) {
                                itm.Image = BOTableControlEx.ImageLibraries["flags"].Images[flagKey];
                            }
                        }
                    }
                    else {
                        itm.Description = val;
                    }

                    itm.Tag = prop.TypeDef.Name;

                    itm.Value = val;

                    listItems.Add(itm);
                }

                if (assignDataSource) {
                    // Removing the handler before adding it keeps exactly one subscription,
                    // however often the combo is repopulated.
                    dd.ItemDataBound -= new ListItemDataBoundEventHandler(dd_ItemDataBound);
                    dd.ItemDataBound += new ListItemDataBoundEventHandler(dd_ItemDataBound);
                    dd.DataBindingComplete -= new ListBindingCompleteEventHandler(dd_DataBindingComplete);
                    dd.DataBindingComplete += new ListBindingCompleteEventHandler(dd_DataBindingComplete);

                    // Items are ordered by displayed description, not by raw value.
                    listItems.Sort((x, y) => {
                        return string.Compare(x.Description, y.Description);
                    });

                    // The "Any" row (value null) is added only when there are two or more values.
                    // Example: {"B","A"} binds [Any, A, B], while {"A"} binds just [A].
                    if (vals.Length > 1) {
                        listItems.Insert(0, new OpEcItem(_T("m_Any"), null));
                    }

                    dd.DataSource = listItems;
                    dd.DisplayMember = "Description";
                    dd.ValueMember = "Value";
                }
            }
            return listItems;
        }

        /// <summary>
        /// Compares values as strings and selects the first match; with no match it falls back to
        /// index 0.
        /// </summary>
        private void SelectComboItem(RadDropDownList combo, string value) {
            RadListDataItem foundItem = null;

            foreach (RadListDataItem item in combo.Items) {
                if (item.Value != null && item.Value.ToString() == value) {
                    foundItem = item;

                    break;
                }
            }

            if (foundItem != null) {
                combo.SelectedIndex = combo.Items.IndexOf(foundItem);
            }
            else {
                combo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The same detach as EnableComboBoxEvents(false), used by the change handlers.
        /// </summary>
        private void SuspendComboBoxEvents() {
            cbPty1.SelectedIndexChanged -= cbPty1_SelectedIndexChanged;
            cbPty2.SelectedIndexChanged -= cbPty2_SelectedIndexChanged;
            cbPty3.SelectedIndexChanged -= cbPty3_SelectedIndexChanged;
        }

        private void RestoreComboBoxEvents() {
            cbPty1.SelectedIndexChanged += cbPty1_SelectedIndexChanged;
            cbPty2.SelectedIndexChanged += cbPty2_SelectedIndexChanged;
            cbPty3.SelectedIndexChanged += cbPty3_SelectedIndexChanged;
        }

        /// <summary>
        /// For a real member state, cbPty2 is narrowed to authorities seen with it and cbPty3 to
        /// the non-empty program ids seen with it. For "Any", both get their full cached lists.
        /// Handlers stay detached while cbPty2 and cbPty3 are reset, so their own handlers do not
        /// run.
        /// </summary>
        private void cbPty1_SelectedIndexChanged(object sender, PositionChangedEventArgs e) {
            SuspendComboBoxEvents();

            if (cbPty1.SelectedItem != null && cbPty1.SelectedItem.DataBoundItem != null && ((OpEcItem)cbPty1.SelectedItem.DataBoundItem).Value != null) {
                // Collect MA OpDistinct that fit with central selection
                string[] managingAuthorities = _ecSelectorList
                                                     .Where(x => x.MemberState != null && x.ManagingAuthority != null && x.MemberState.Value.ToString().Equals(((OpEcItem)cbPty1.SelectedItem.DataBoundItem).Value.ToString()))
                                                     .Select(x => x.ManagingAuthority.Value.ToString()).Distinct()
                                                     .ToArray();

                string[] opIds = _ecSelectorList
                                             .Where(x => x.MemberState != null && cbPty1.SelectedItem != null && !string.IsNullOrEmpty(x.OperationalProgramId) &&
                                                         x.MemberState.Value.ToString().Equals(((OpEcItem)cbPty1.SelectedItem.DataBoundItem).Value.ToString()))
                                             .Select(x => x.OperationalProgramId.ToString()).Distinct()
                                             .ToArray();

                // Rebuilding replaces the items, and DataBindingComplete moves each combo to row
                // 0.
                PopulateComboItems(cbPty2, managingAuthorities, true);
                PopulateComboItems(cbPty3, opIds, true);

                //Select First Item Default On Ma Combo and OP combo
                cbPty2.SelectedIndex = 0;
                cbPty3.SelectedIndex = 0;
            }
            else {
                //Reset Ma Combo and OP combo
                PopulateComboItems(cbPty3, _ecSelectorList.Where(x => !string.IsNullOrEmpty(x.OperationalProgramId)).Select(x => x.OperationalProgramId.ToString()).Distinct().ToArray(), true);
                PopulateComboItems(cbPty2, _ecSelectorList.Where(x => x.ManagingAuthority != null).Select(x => x.ManagingAuthority.Value.ToString()).Distinct().ToArray(), true);

                cbPty3.SelectedIndex = cbPty2.SelectedIndex = 0;
            }

            RestoreComboBoxEvents();
            // Raised after the handlers are reattached, so subscribers see a consistent set of
            // lists.
            if (SelectionChangedEvent != null) {
                SelectionChangedEvent(this, new EventArgs());
            }

        }

        /// <summary>
        /// For a real authority, cbPty3 is narrowed to its programs; rows without a member state
        /// are left out here. For "Any", cbPty3 follows the member state currently selected in
        /// cbPty1, or gets every program when cbPty1 shows "Any".
        /// </summary>
        private void cbPty2_SelectedIndexChanged(object sender, PositionChangedEventArgs e) {
            SuspendComboBoxEvents();

            string[] opIds = null;

            if (cbPty2.SelectedItem != null && cbPty2.SelectedItem.DataBoundItem != null && ((OpEcItem)cbPty2.SelectedItem.DataBoundItem).Value != null) {
                opIds = _ecSelectorList
                                    .Where(x => x.MemberState != null && x.ManagingAuthority != null && !string.IsNullOrEmpty(x.OperationalProgramId) && x.ManagingAuthority.Value.ToString().Equals(((OpEcItem)cbPty2.SelectedItem.DataBoundItem).Value.ToString()))
                                    .Select(x => x.OperationalProgramId.ToString()).Distinct()
                                    .ToArray();

                PopulateComboItems(cbPty3, opIds, true);
                cbPty3.SelectedIndex = 0;
            }
            else {
                //Repopulate that for Third Combo (OpId)
                if (cbPty1.SelectedItem != null && cbPty1.SelectedItem.Value != null) {
                    opIds = _ecSelectorList
                                        .Where(x => x.MemberState != null && !string.IsNullOrEmpty(x.OperationalProgramId) && x.MemberState.Value.ToString().Equals(((OpEcItem)cbPty1.SelectedItem.DataBoundItem).Value.ToString()))
                                        .Select(x => x.OperationalProgramId.ToString()).Distinct()
                                        .ToArray();

                    PopulateComboItems(cbPty3, opIds, true);
                }
                else {
                    // Collect OpDistinct that fit with central selection
                    opIds = _ecSelectorList
                                        .Where(x => !string.IsNullOrEmpty(x.OperationalProgramId))
                                        .Select(x => x.OperationalProgramId).Distinct()
                                        .ToArray();

                    PopulateComboItems(cbPty3, opIds, true);
                }

                cbPty3.SelectedIndex = 0;
            }

            RestoreComboBoxEvents();
            if (SelectionChangedEvent != null) {
                SelectionChangedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Choosing a program narrows nothing; it only raises SelectionChanged.
        /// </summary>
        private void cbPty3_SelectedIndexChanged(object sender, PositionChangedEventArgs e) {
            if (SelectionChangedEvent != null) {
                SelectionChangedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        ///     Creates a filter from a combobox filter header.
        ///     Return null if input is null or no item is selected.
        /// </summary>
        private BOAtomicFilterNode FilterNodeFromCombo(RadDropDownList combo) {
            // An empty-string value is treated like no selection.
            if (!(combo.Tag is BOPropertyDef) || combo.SelectedItem == null || combo.SelectedItem.Value == null || string.IsNullOrEmpty(combo.SelectedItem.Value.ToString())) {
                return null;
            }

            return new BOAtomicFilterNode(combo.Tag as BOPropertyDef, AtomicOperatorEnum.EQ, combo.SelectedItem.Value);
        }

        /// <summary>
        ///     Creates a filter from a combobox filter header.
        ///     Takes the correct property from the Member Variable
        /// </summary>
        private BOAtomicFilterNode FilterNodeFromComboAndBoProperty(RadDropDownList combo) {
            // Returns EQ on the selected value when a real row is chosen, and EQ on the only item
            // when the combo is disabled with one item. Otherwise it returns IN over every
            // non-null value; for example [Any, 10, 11] on "Any" gives IN {10, 11}. It returns
            // null when the Tag is missing or no BOPropertiesDef entry matches.
            BOPropertyDef boProp = combo.Tag as BOPropertyDef;

            if (boProp == null) {
                return null;
            }

            BOAtomicFilterNode result = null;

            foreach (BOPropertyDef boPropDef in BOPropertiesDef) {
                string prop = GetPropName(boPropDef.Name);

                if (prop == boProp.Name) {
                    if (combo.SelectedIndex > 0) {
                        result = new BOAtomicFilterNode(boPropDef, AtomicOperatorEnum.EQ, combo.SelectedItem.Value);
                    }
                    else if (!combo.Enabled && combo.Items.Count == 1) {
                        result = new BOAtomicFilterNode(boPropDef, AtomicOperatorEnum.EQ, combo.Items[0].Value);
                    }
                    else {
                        object[] values = combo.Items.Where(i => i.Value != null).Select(i => i.Value).ToArray();

                        result = new BOAtomicFilterNode(boPropDef, AtomicOperatorEnum.IN, values);
                    }

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the last '_' segment and maps MemberStates to MS. Examples: "X_MemberStates" gives
        /// "MS", "A_B_OPID" gives "OPID", and "MA" stays "MA".
        /// </summary>
        private string GetPropName(string propName) {
            string[] props = propName.Split('_');
            string prop = props[props.Length - 1];
            switch (prop) {
                case "MemberStates":
                    return "MS";
                default:
                    return prop;
            }
        }

        /// <summary>
        ///     Updates the combobox with distinct values of its property type under the filter condition, if specified.
        /// </summary>
        private void UpdateCombo(RadDropDownList combo, BOFilter filter = null) {
            // The combo is disabled and its updates suspended during the server call. On Success
            // or ValueMissing it is repopulated; any other status is logged and the old items
            // kept. Either way it is re-enabled and set to row 0.
            combo.Enabled = false;
            combo.UseWaitCursor = true;
            combo.SuspendUpdate();

            BOPropertyDef pd = combo.Tag as BOPropertyDef;

            // the calls below will also cache data
            MessagingError err;

            string[] vals;

            if (filter != null) {
                vals = Messaging.GetDistinctPropertyValuesFiltered(comboEntityDef, pd, filter, out err);
            }
            else {
                vals = Messaging.GetDistinctPropertyValues(comboEntityDef, pd, out err);
            }

            if (err.Status == ResponseStatus.Success || err.Status == ResponseStatus.ValueMissing) {
                PopulateComboItems(combo, vals);
            }
            else {
                TraceLog.Append(Severity.Warning, "Failed to load distinct items for property {0} with filter {1}", pd.Name, filter == null ? "null" : filter.ToString());
            }

            combo.ResumeUpdate();
            combo.UseWaitCursor = false;
            combo.Enabled = true;
            combo.SelectedIndex = 0;
        }

        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Created lazily. Callers add properties here before load to choose what the combos show;
        /// if it is left empty, the defaults are used.
        /// </summary>
        public IList<BOPropertyDef> BOPropertiesDef {
            get {
                if (_BOPropertiesDef == null) {
                    _BOPropertiesDef = new List<BOPropertyDef>();
                }

                return _BOPropertiesDef;
            }
        }

        /// <summary>
        /// The getter is Selection. The setter applies a single atomic node, or each child of a
        /// boolean node, and ignores any other node type. While the handlers are attached, setting
        /// cbPty1 resets cbPty2 and cbPty3, so children should come in combo order.
        /// </summary>
        public BOFilterNode FilterNode {
            get { return Selection; }

            set {
                BOFilterNode node = value;
                if (node is BOBooleanFilterNode) {
                    foreach (BOAtomicFilterNode n in ((BOBooleanFilterNode)node).Nodes) {
                        SetComnobox(n);
                    }
                }
                else if (node is BOAtomicFilterNode) {
                    SetComnobox((BOAtomicFilterNode)node);
                }
            }
        }

        #endregion

        #region Other Public Methods
        /// <summary>
        /// Reads the backing field directly, so it never creates the list and returns false before
        /// any property is added.
        /// </summary>
        public bool ContainsPropDef(string name) {
            return _BOPropertiesDef != null && _BOPropertiesDef.Any(p => p.Name == name);
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Set on the first load attempt, whether or not that attempt succeeds.
        /// </summary>
        private bool _wasLoaded;
        #endregion
        #region Private Methods
        #region Other Methods
        /// <summary>
        /// Uses only the node's first value. Each combo's Tag must be set, which happens at load. A
        /// node whose short property name matches no combo is ignored.
        /// </summary>
        private void SetComnobox(BOAtomicFilterNode item) {
            if (item == null) {
                return;
            }

            string propName = GetPropName(item.Property.Name);

            if (propName == (cbPty1.Tag as BOPropertyDef).Name) {
                SelectComboItem(cbPty1, item.Values[0].ToString());
            }
            else if (propName == (cbPty2.Tag as BOPropertyDef).Name) {
                SelectComboItem(cbPty2, item.Values[0].ToString());
            }
            else if (propName == (cbPty3.Tag as BOPropertyDef).Name) {
                SelectComboItem(cbPty3, item.Values[0].ToString());
            }
        }

        /// <example>
        ///     Can be used to surely populated (after submit) Pty1 and pty2 combos
        ///     when only Pty3 combos is already set
        /// </example>
        private void PopulateParentCB(string[] opids, out object[] output) {
            // Makes two server queries. First it gets the authorities of the given programs,
            // stored in output[1] only when exactly one comes back. Then it gets the member states
            // of the first returned authority, stored in output[0] only when unique. Example:
            // opids {"A"} gives authorities {"10"} and member states {"1"}, so output is
            // {"1","10"}.
            output = new object[2];

            BOPropertyDef boPropCbPty1 = cbPty1.Tag as BOPropertyDef;
            BOPropertyDef boPropCbPty2 = cbPty2.Tag as BOPropertyDef;
            BOPropertyDef boPropCbPty3 = cbPty3.Tag as BOPropertyDef;

            BOFilter filter = new BOFilter(comboEntityDef, -1, null);

            BOAtomicFilterNode node = new BOAtomicFilterNode(boPropCbPty3, AtomicOperatorEnum.IN, opids);

            filter.RootCondition = node;

            MessagingError err;
            string[] vals = Messaging.GetDistinctPropertyValuesFiltered(comboEntityDef, boPropCbPty2, filter, out err);

            if (vals != null && vals.Length > 0) {
                if (vals.Length == 1) {
                    output[1] = vals[0];
                }

                node = new BOAtomicFilterNode(boPropCbPty2, AtomicOperatorEnum.EQ, vals[0]);
                filter.RootCondition = node;

                vals = Messaging.GetDistinctPropertyValuesFiltered(comboEntityDef, boPropCbPty1, filter, out err);
                if (vals != null && vals.Length == 1) {
                    output[0] = vals[0];
                }
            }
        }

        /// <summary>
        /// A null array is treated as empty, which clears the selection. One id that is present in
        /// cbPty3 gets its parents filled in; several ids must all be present, and cbPty3 then
        /// stays on index 0. An id that is not found clears the selection. The uniqueness check
        /// runs whatever the outcome.
        /// </summary>
        private void SetDefaultsOps(string[] opids) {
            if (opids == null) {
                opids = new string[0];
            }

            bool clearSelection = false;

            try {
                switch (opids.Length) {
                    case 0:
                        clearSelection = true;
                        break;

                    case 1:
                        bool foundOP = cbPty3.Items.Any(i => i.Value != null && i.Value.ToString() == opids[0]);

                        if (!foundOP) {
                            clearSelection = true;
                            break;
                        }

                        object[] output = null;

                        PopulateParentCB(opids, out output);

                        // cbPty1 is set first because its handler rebuilds and resets cbPty2 and
                        // cbPty3; those are set only afterwards.
                        cbPty1.SelectedValue = output[0];

                        // The program is selected only when its authority was unique; otherwise
                        // cbPty2 and cbPty3 keep the reset from cbPty1's handler.
                        if (output[1] != null) {
                            cbPty2.SelectedValue = output[1];
                            cbPty3.SelectedValue = opids[0];
                        }
                        break;

                    default:
                        bool inconsistentValues = opids.Any(i => !cbPty3.Items.Contains(i));

                        if (inconsistentValues) {
                            clearSelection = true;
                            break;
                        }

                        // Several ids leave cbPty3 enabled on row 0, so the whole set stays in
                        // effect.
                        cbPty3.Enabled = true;

                        object[] output2 = null;

                        PopulateParentCB(opids, out output2);

                        cbPty1.SelectedValue = output2[0];

                        if (output2[1] != null) {
                            cbPty2.SelectedValue = output2[1];
                        }
                        else {
                            cbPty2.SelectedIndex = 0;
                        }

                        cbPty3.SelectedIndex = 0;

                        break;
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                // Runs even when an exception is rethrown, so the lock state always matches the
                // current item counts.
                CheckUniqueValue();
            }

            // Clearing acts only on cbPty1; whether cbPty2 and cbPty3 also reset depends on
            // cbPty1's handler running.
            if (clearSelection) {
                cbPty1.SelectedValue = null;
            }
        }

        #endregion
        #endregion

        #region Private Properties
        private IList<BOPropertyDef> _BOPropertiesDef;
        #endregion

        /// <summary>
        /// Maps each non-null cbPty1 value to the key of the EC_CountryISOMS enumeration entry with
        /// the same integer value. Values with no entry and the "Any" row are skipped.
        /// </summary>
        public string[] AllowedMemberStates {
            get {
                BOTypeDef bodef = BODictionary.DataTypes.Where(dt => dt.Name == "EC_CountryISOMS").FirstOrDefault();
                List<string> valids = new List<string>();
                foreach (RadListDataItem elmt in cbPty1.Items) {
                    if (elmt.Value != null) {
                        IEnumerable<KeyValuePair<string, BOEnumDefData>> match = bodef.Enumeration.Where(e => e.Value.Value == Convert.ToInt32(elmt.Value));
                        if (match.Any()) {
                            valids.Add(match.First().Key);
                        }
                    }
                }
                return valids.ToArray();
            }
        }

        /// <summary>
        /// Widens the open popup to the widest item text measured, plus 30, so long descriptions
        /// are not cut off; the popup height is left unconstrained.
        /// </summary>
        private void SetWidthDropDownListElement(RadDropDownList rddl) {
            int maxWidth = 0;
            DefaultListControlStackContainer container = (DefaultListControlStackContainer)rddl.DropDownListElement.ListElement.Children[0];

            foreach (RadListVisualItem visualItem in container.Children) {
                TextParams textParams = new TextParams();
                textParams.text = visualItem.Text;

                int width = visualItem.GetTextSize(textParams).ToSize().Width;

                if (width > maxWidth) {
                    maxWidth = width;
                }
            }

            rddl.Popup.MinimumSize = new Size(maxWidth + 30, 0);
        }

        #region Component Designer generated code

        private IContainer components;
        private TableLayoutPanel pnlSelection;
        /// <summary>
        /// cbPty1, cbPty2 and cbPty3 sit in rows 0 to 2, and their Name values are what
        /// InitializeDistinctCombos looks up.
        /// </summary>
        private RadDropDownList cbPty1;
        private RadDropDownList cbPty2;
        private RadDropDownList cbPty3;
        private Label lblPty1;
        private Label lblPty2;
        private Label lblPty3;
        private Button btnApplyGlobalFilter;
        private Button btnResetGlobalFilter;
        private Panel pnlButtons;

        /// <summary>
        /// Disposes the designer component container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-column label/combo grid and wires Load and the popup sizing. When
        /// showButtons is false, pnlButtons is never added, and the labels lose their padding and
        /// dock left for a compact layout.
        /// </summary>
        private void InitializeComponent(bool showButtons) {
            this.pnlSelection = new TableLayoutPanel();
            this.cbPty1 = new RadDropDownList();
            this.cbPty2 = new RadDropDownList();
            this.cbPty3 = new RadDropDownList();
            this.lblPty1 = new Label();
            this.lblPty2 = new Label();
            this.lblPty3 = new Label();
            this.btnApplyGlobalFilter = new Button();
            this.btnResetGlobalFilter = new Button();
            this.pnlButtons = new Panel();
            this.pnlSelection.SuspendLayout();
            ((ISupportInitialize)(this.cbPty1)).BeginInit();
            ((ISupportInitialize)(this.cbPty2)).BeginInit();
            ((ISupportInitialize)(this.cbPty3)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSelection
            // 
            this.pnlSelection.ColumnCount = 2;
            this.pnlSelection.ColumnStyles.Add(new ColumnStyle());
            this.pnlSelection.ColumnStyles.Add(new ColumnStyle());
            this.pnlSelection.Controls.Add(this.cbPty1, 1, 0);
            this.pnlSelection.Controls.Add(this.cbPty2, 1, 1);
            this.pnlSelection.Controls.Add(this.cbPty3, 1, 2);
            this.pnlSelection.Controls.Add(this.lblPty1, 0, 0);
            this.pnlSelection.Controls.Add(this.lblPty2, 0, 1);
            this.pnlSelection.Controls.Add(this.lblPty3, 0, 2);
            this.pnlSelection.Dock = DockStyle.Fill;
            this.pnlSelection.Location = new Point(0, 0);
            this.pnlSelection.Name = "pnlSelection";
            this.pnlSelection.Padding = new Padding(0, 3, 0, 3);
            this.pnlSelection.RowCount = 4;
            this.pnlSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.pnlSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.pnlSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.pnlSelection.RowStyles.Add(new RowStyle());
            this.pnlSelection.Size = new Size(344, 81);
            this.pnlSelection.TabIndex = 0;
            // 
            // cbPty1
            // 
            this.cbPty1.AllowShowFocusCues = false;
            this.cbPty1.Anchor = AnchorStyles.Right;
            this.cbPty1.AutoCompleteDisplayMember = null;
            this.cbPty1.AutoCompleteValueMember = null;
            this.cbPty1.DropDownStyle = RadDropDownStyle.DropDownList;
            this.cbPty1.Location = new Point(150, 6);
            this.cbPty1.Name = "cbPty1";
            this.cbPty1.Size = new Size(191, 20);
            this.cbPty1.TabIndex = 4;
            this.cbPty1.PopupOpened += (s, e) => SetWidthDropDownListElement(cbPty1);
            // 
            // cbPty2
            // 
            this.cbPty2.AllowShowFocusCues = false;
            this.cbPty2.Anchor = AnchorStyles.Right;
            this.cbPty2.AutoCompleteDisplayMember = null;
            this.cbPty2.AutoCompleteValueMember = null;
            this.cbPty2.DropDownStyle = RadDropDownStyle.DropDownList;
            this.cbPty2.Location = new Point(150, 31);
            this.cbPty2.Name = "cbPty2";
            this.cbPty2.Size = new Size(191, 20);
            this.cbPty2.TabIndex = 5;
            this.cbPty2.PopupOpened += (s, e) => SetWidthDropDownListElement(cbPty2);
            // 
            // cbPty3
            // 
            this.cbPty3.AllowShowFocusCues = false;
            this.cbPty3.Anchor = AnchorStyles.Right;
            this.cbPty3.AutoCompleteDisplayMember = null;
            this.cbPty3.AutoCompleteValueMember = null;
            this.cbPty3.DropDownStyle = RadDropDownStyle.DropDownList;
            this.cbPty3.Location = new Point(150, 56);
            this.cbPty3.Name = "cbPty3";
            this.cbPty3.Size = new Size(191, 20);
            this.cbPty3.TabIndex = 6;
            this.cbPty3.PopupOpened += (s, e) => SetWidthDropDownListElement(cbPty3);
            // 
            // lblPty1
            // 
            this.lblPty1.Anchor = AnchorStyles.Left;
            this.lblPty1.AutoSize = true;
            this.lblPty1.Location = new Point(3, 9);
            this.lblPty1.Name = "lblPty1";
            this.lblPty1.Size = new Size(33, 13);
            this.lblPty1.TabIndex = 7;
            this.lblPty1.Text = "[pty1]";
            // 
            // lblPty2
            // 
            this.lblPty2.Anchor = AnchorStyles.Left;
            this.lblPty2.AutoSize = true;
            this.lblPty2.Location = new Point(3, 34);
            this.lblPty2.Name = "lblPty2";
            this.lblPty2.Size = new Size(33, 13);
            this.lblPty2.TabIndex = 8;
            this.lblPty2.Text = "[pty2]";
            // 
            // lblPty3
            // 
            this.lblPty3.Anchor = AnchorStyles.Left;
            this.lblPty3.AutoSize = true;
            this.lblPty3.Location = new Point(3, 59);
            this.lblPty3.Name = "lblPty3";
            this.lblPty3.Size = new Size(33, 13);
            this.lblPty3.TabIndex = 9;
            this.lblPty3.Text = "[pty3]";
            // 
            // btnApplyGlobalFilter
            // 
            this.btnApplyGlobalFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnApplyGlobalFilter.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnApplyGlobalFilter.Location = new Point(8, 3);
            this.btnApplyGlobalFilter.Name = "btnApplyGlobalFilter";
            this.btnApplyGlobalFilter.Size = new Size(82, 31);
            this.btnApplyGlobalFilter.TabIndex = 9;
            this.btnApplyGlobalFilter.Text = "m_Apply";
            this.btnApplyGlobalFilter.UseVisualStyleBackColor = true;
            this.btnApplyGlobalFilter.Click += new EventHandler(this.btnApplyGlobalFilter_Click);
            // 
            // btnResetGlobalFilter
            // 
            this.btnResetGlobalFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnResetGlobalFilter.Location = new Point(8, 48);
            this.btnResetGlobalFilter.Name = "btnResetGlobalFilter";
            this.btnResetGlobalFilter.Size = new Size(82, 30);
            this.btnResetGlobalFilter.TabIndex = 10;
            this.btnResetGlobalFilter.Text = "m_Reset";
            this.btnResetGlobalFilter.UseVisualStyleBackColor = true;
            this.btnResetGlobalFilter.Click += new EventHandler(this.btnResetGlobalFilter_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnApplyGlobalFilter);
            this.pnlButtons.Controls.Add(this.btnResetGlobalFilter);
            this.pnlButtons.Dock = DockStyle.Right;
            this.pnlButtons.Location = new Point(344, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(93, 81);
            this.pnlButtons.TabIndex = 11;
            // 
            // OpIdSelector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlSelection);
            if (showButtons) {
                this.Controls.Add(this.pnlButtons);
            }
            else {
                this.lblPty3.Padding = new Padding(0);
                this.lblPty3.Margin = new Padding(0);
                this.lblPty2.Padding = new Padding(0);
                this.lblPty2.Margin = new Padding(0);
                this.lblPty1.Padding = new Padding(0);
                this.lblPty1.Margin = new Padding(0);
                this.lblPty1.Dock = DockStyle.Left;
                this.lblPty2.Dock = DockStyle.Left;
                this.lblPty3.Dock = DockStyle.Left;
                this.pnlSelection.Margin = new Padding(0, 3, 0, 3);
            }
            this.Name = "OpIdSelector";
            this.Size = new Size(437, 81);
            this.Load += new EventHandler(this.OpIdSelector_Load);
            this.pnlSelection.ResumeLayout(false);
            this.pnlSelection.PerformLayout();
            ((ISupportInitialize)(this.cbPty1)).EndInit();
            ((ISupportInitialize)(this.cbPty2)).EndInit();
            ((ISupportInitialize)(this.cbPty3)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
