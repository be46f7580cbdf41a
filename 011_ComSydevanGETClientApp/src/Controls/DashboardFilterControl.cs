/*
 * Builds a dashboard's filter pane from a DashboardDescriptor, turns the values the user enters
 * into filter condition nodes, and can load saved user presets back into the editors.
 * InitializeDashboardFilter must run first: it stores the descriptor, fills the preset pick list
 * and calls CreateControls, which adds one stacked page per descriptor group, each holding a
 * single TableLayoutPanel of labels, optional operator combos and value editors whose Tag is their
 * item descriptor. ProcessApplyFilter walks those tables, pairs each editor with its descriptor,
 * asks CreateBOAtomicFilter for conditions and hands conditions, case statuses and sort criteria
 * to the ApplyFilter delegate. Preset selection and reset clear the pages, ask the host to rebuild
 * through RefreshDashboardDescription, and record the chosen preset per dashboard in user
 * settings. Editors are found again by Tag, by the "operator_" name prefix, or by the fixed name
 * "OpIdSelector".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Com.BelroNex.Elements;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using BOCondition = Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.BOFilterNode;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public partial class DashboardFilterControl : GETUserControl
    {
        /// <summary>
        /// Receives the finished FilterEventArgs and returns the resulting BOFilter. While it is
        /// unset, ProcessApplyFilter returns null at once, so neither the Apply button nor the pick
        /// list's current-filter request produces anything.
        /// </summary>
        public DelegateApplyFilter ApplyFilter;
        /// <summary>
        /// Called by ResetDashboardFilter after Reset has cleared every page, so the host can
        /// rebuild the pane. It must be assigned before any reset, clear or preset change, or those
        /// paths throw.
        /// </summary>
        public Action RefreshDashboardDescription;

        private const string DATETIME_NULLMESSAGE = "m_PickSomeDate";
        private const string DATETIME_DEFAULTFMT = "yyyy-MM-dd";

        /// <summary>
        /// Backing delegate for ManageFiltersButtonClicked. The explicit add and remove accessors
        /// combine handlers into it, and pbSavePreset_Click invokes it only while at least one
        /// handler is attached.
        /// </summary>
        private EventHandler _manageFiltersButtonClickedEventHandler;

        public event EventHandler ManageFiltersButtonClicked
        {
            add { this._manageFiltersButtonClickedEventHandler += value; }
            remove { this._manageFiltersButtonClickedEventHandler -= value; }
        }

        /// <summary>
        /// Stays null until InitializeDashboardFilter runs. CreateControls, ProcessApplyFilter,
        /// Reset, MyPresets and both FillComboBox overloads dereference it, so none of them may run
        /// before initialisation.
        /// </summary>
        private DashboardDescriptor _descriptor;

        /// <summary>
        /// One tooltip component is shared by the three buttons and by every label that CreateLabel
        /// makes.
        /// </summary>
        private System.Windows.Forms.ToolTip tt;
        /// <summary>
        /// A single sorting panel made in the constructor. CreateControls places it only on a
        /// three-column "Default" page. InitializeDashboardFilter copies its sort properties into
        /// the descriptor's SelectionFilter, and GetSortProperties and SetSortProperties find it
        /// again on the "default" page.
        /// </summary>
        private SortingFields _csf;

        /// <summary>
        /// Lazily built by GetCMPropertyDef and reused after that, so every caller receives the
        /// same instance.
        /// </summary>
        private BOPropertyDef _CMPropertyDef;

        /// <summary>
        /// The constructor only wires callbacks and builds the tooltips. No filter page exists
        /// until InitializeDashboardFilter is called with a descriptor.
        /// </summary>
        public DashboardFilterControl()
        {
            InitializeComponent();

            // When the pick list asks for the current filter, for instance to store it as a
            // preset, it gets ProcessApplyFilter's result built with applyNext false. That is the
            // same builder the Apply button uses with true.
            this._fpl.GetCurrentFilter +=(() => this.ProcessApplyFilter(false));

            // The pick list obtains presets through MyPresets, which reads _descriptor. That
            // callback therefore must not fire before InitializeDashboardFilter has set the
            // descriptor.
            this._fpl.GetPresents += () => this.MyPresets;

            // Choosing a preset in the pick list runs ddPresets_SelectedIndexChanged. That handler
            // rebuilds the pages and loads the preset's conditions into them.
            this._fpl.PositionChangedEventHandlerEvent += this.ddPresets_SelectedIndexChanged;
            // A preset newly added through the pick list becomes the dashboard's recorded latest
            // selection in user settings.
            this._fpl.FilterAdded += this.ddPresets_FilterAdded;

            // Translate runs before the tooltips are built, which use _T for their texts.
            this.Translate();


            this.tt = new System.Windows.Forms.ToolTip();
            this.tt.SetToolTip(this.btnApplyFilter, _T("m_tt_ApplyDashboardFilter"));
            this.tt.SetToolTip(this.btnClearFilterOnly, _T("m_tt_ClearFilterFields"));
            this.tt.SetToolTip(this.resetFilterBtn, _T("m_tt_ResetDashboardScope"));

            this._csf = new SortingFields();

            this._descriptor = null;
        }

        /// <summary>
        /// Forwards the added UserFilter to UpdateLatestFilterSelected, which saves its ID under
        /// this dashboard's name.
        /// </summary>
        void ddPresets_FilterAdded(object sender, Com.BelroNex.Helpers.EventArgs<UserFilter> e)
        {
            UpdateLatestFilterSelected(e.Content);
        }

        /// <summary>
        /// Sets up the whole pane. It stores the descriptor, initialises the pick list, builds the
        /// pages, seeds the descriptor's sort criteria from the sorting panel, and optionally loads
        /// a condition tree into the editors. A null descriptor throws before anything else
        /// happens.
        /// </summary>
        public void InitializeDashboardFilter(DashboardDescriptor descriptor, BOFilterNode rootCondition = null, UserFilter defaultFilter = null)
        {
            if (descriptor != null)
            {
                this._descriptor = descriptor;
                // The pick list receives this dashboard's presets and the optional default filter.
                // The dashboard name identifies which presets belong to it.
                this._fpl.Initialize(null, UserFilterTask.DashboardFilter, this._descriptor.Name, this.MyPresets,
                    defaultFilter);
            }
            else throw new Exception("descripto cannot be null!");

            // Must follow the assignment of _descriptor, because CreateControls iterates
            // _descriptor.DashboardFilter and the combo fillers query values for
            // _descriptor.EntityFocus.
            this.CreateControls();

            // Runs after CreateControls so the sorting panel has already been initialised with the
            // "Default" page's properties. If no page got three columns, the panel never received
            // InitializeFilterPanel.
            this._descriptor.SelectionFilter.Sorts = this._csf.GetSortProperties();

            // UserFilterHelper walks the condition tree and uses the three callbacks to find each
            // property's editor and operator combo and to write values into them. That only works
            // once CreateControls has built the pages.
            if (rootCondition != null)
            {
                // here we apply user filter filter preset
                UserFilterHelper.ApplyUserPreset(rootCondition,
                    this.FindControl,
                    this.LocateOperator,
                    this.ApplyToControl
                    );
            }
        }

        /// <summary>
        /// Adds one RadPageViewPage per entry of _descriptor.DashboardFilter, named after the entry
        /// key, with a TableLayoutPanel as its only child. A "Default" key gets a three-column
        /// grid: label, operator and value. Any other key gets a single column in which each label
        /// sits on the row above its editor. Each item descriptor becomes an editor chosen by
        /// ControlType and tagged with that descriptor so other methods can find it later. A
        /// three-column page also receives the shared sorting panel below the last row.
        /// </summary>
        private void CreateControls()
        {
            foreach (var rdPage in this._descriptor.DashboardFilter)
            {
                #region Panel


                var page = new RadPageViewPage();

                // The page caption is the translation of "m_kpicat_" plus the key. The page Name
                // keeps the raw key, which ProcessApplyFilter later compares against the
                // descriptor's keys.
                page.Text = _T($"m_kpicat_{rdPage.Key}");
                page.Name = rdPage.Key;
                page.Dock = DockStyle.Fill;
                page.MinimumSize = new Size(300, 200);

                var mainPanel = new TableLayoutPanel();
                mainPanel.Dock = DockStyle.Fill;
                // New rows are added as controls are placed, so the number of rows grows with the
                // descriptors and is not fixed in advance.
                mainPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
                mainPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                mainPanel.AutoScroll = true;


                // The comparison is case-sensitive here. GetSortProperties, SetCaseStatus and
                // SetSortProperties instead compare the lowered name with "default".
                switch (rdPage.Key)
                {
                    case "Default":
                        // Column widths split the grid 35/30/35 per cent among label, operator
                        // combo and value editor.
                        mainPanel.ColumnCount = 3;
                        mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35));
                        mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
                        mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35));
                        break;
                    default:
                        mainPanel.ColumnCount = 1;
                        mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                        break;
                }

                page.AutoScroll = true;

                #endregion Panel

                // In the three-column grid every descriptor takes one row. In the single column,
                // the label takes the current row and the editor the next. For example, two plain
                // items give label 0 at row 0, editor at row 1, label 1 at row 2 and editor at row
                // 3.
                int rowIndex = 0;
                foreach (var descriptor in rdPage.Value)
                {
                    // skip adding roles for any other user than GroupManager(Administrator)
                    if (descriptor.IsSpecialItem && descriptor.SpecialItem == DashboardFilterSpecialItem.clsCompetentCRD)
                    {
                        if (!Messaging.GroupMap.Elements.Any(e => e.HasRole))
                        {
                            // A skipped item places no label or editor and does not advance
                            // rowIndex. It still counts when the sorting panel's property list is
                            // collected further down.
                            continue;
                        }
                    }

                    #region Label

                    // OpIdSelector items get no label of their own, because all of them on a page
                    // share one selector control.
                    if (descriptor.ControlType != FilterControlType.OpIdSelector)
                    {
                        string operatorText = null;
                        string tooltip = null;

                        // Operator text comes from an "op" parameter or, failing that, an
                        // "operator" parameter. It is shown in brackets after the title, for
                        // example "Amount (>=)" when the translation of m_operator_ gives ">=".
                        if (descriptor.Parameters != null)
                        {
                            if (descriptor.Parameters.ContainsParameter("op"))
                            {
                                operatorText = _T(string.Format("m_operator_{0}", descriptor.Parameters["op"]));
                            }
                            else if (descriptor.Parameters.ContainsParameter("operator"))
                            {
                                operatorText = _T(string.Format("m_operator_{0}", descriptor.Parameters["operator"]));
                            }
                        }

                        string title;

                        // Special items are titled from "m_" plus the item name, and that title
                        // also serves as their tooltip. Ordinary items take their title from the
                        // property definition.
                        if (descriptor.SpecialItem != DashboardFilterSpecialItem.None)
                        {
                            title = _T(string.Format("m_{0}", descriptor.SpecialItem));
                            tooltip = title;
                        }
                        else
                        {
                            // SortProperty is replaced by whatever SetTitleAndCloneOrReturnThis
                            // returns for the descriptor's Title. From here on, every read of
                            // SortProperty, such as the operator combo's name, FindControl and
                            // filter building, sees that returned definition.
                            descriptor.SortProperty = descriptor.SortProperty.SetTitleAndCloneOrReturnThis(descriptor.Title);

                            // An empty title on the property falls back to the translation of
                            // "m_property_" plus the property name.
                            title = string.IsNullOrEmpty(descriptor.SortProperty.Title)
                                ? _T(string.Format("m_property_{0}", descriptor.SortProperty.Name))
                                : _T(descriptor.SortProperty.Title);

                            var description = _T(string.Format("m_propdesc_{0}", descriptor.SortProperty.Name));

                            // When the translated "m_propdesc_" text starts with "*", the label's
                            // tooltip shows the title instead of that text.
                            tooltip = description.StartsWith("*") ? title : description;
                        }

                        var label = this.CreateLabel(title, tooltip, operatorText);

                        // The three-column grid pushes the label down four pixels so it lines up
                        // with the taller editors beside it.
                        if (mainPanel.ColumnCount == 3)
                        {
                            label.Margin = new Padding(0, 4, 0, 0);
                        }

                        // In the single-column layout the post-increment moves rowIndex past the
                        // label, so the editor lands on the next row.
                        mainPanel.Controls.Add(label, 0, mainPanel.ColumnCount == 1 ? rowIndex++ : rowIndex);
                    }

                    #endregion Label

                    #region Operator

                    Control operatorControl = null;

                    // An operator combo is built only for SubString items in the three-column
                    // grid. In the single column, operatorControl stays null and
                    // CreateBOAtomicFilter then receives no operator for them.
                    if (mainPanel.ColumnCount == 3 && descriptor.ControlType == FilterControlType.SubString)
                    {
                        var operatorCombo = GenericFilterControl.GetOperatorDynamicComboBox(AtomicOperatorEnum.None, true, AtomicOperatorEnum.None, descriptor.SortProperty.IndexType);
                        // The Operator instance in Tag is only a marker. ProcessApplyFilter
                        // recognises a combo by it and passes that combo along with the next
                        // editor in the table.
                        operatorCombo.Tag = new Operator();
                        operatorCombo.Name = "operator_";
                        // The name becomes "operator_" plus the property name, or plus the special
                        // item name. LocateOperator(BOPropertyDef) looks for exactly this name
                        // when presets are applied, and the text box handler looks it up by name
                        // too.
                        operatorCombo.Name += descriptor.SpecialItem == DashboardFilterSpecialItem.None ? descriptor.SortProperty.Name : descriptor.SpecialItem.ToString();
                        operatorCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        operatorControl = operatorCombo;
                    }

                    #endregion Operator

                    #region Control factory

                    Control control = null;

                    switch (descriptor.ControlType)
                    {
                        #region switch-case FilterControlType

                        #region case FilterControlType.AlarmOperator

                        case FilterControlType.AlarmOperator:
                            // Alarm items become a two-thumb RangeSelector built by
                            // CreateAlarmSlider.
                            control = this.CreateAlarmSlider(descriptor, mainPanel);
                            break;

                        #endregion

                        #region case FilterControlType.IntegerInterval:

                        case FilterControlType.IntegerInterval:
                            // Double properties show two decimals and other types none.
                            // CreateBOAtomicFilter forces two decimals whenever it reads the
                            // control.
                            var interval = new InBetweenControl
                            {
                                DecimalPlaces = descriptor.SortProperty.TypeDef.BaseType == BOBaseTypeEnum.BODOUBLE ? 2 : 0
                            };

                            decimal? fullLowerValue = null;
                            decimal? lowerLimit = null;
                            decimal? upperLimit = null;

                            // Limits prefer the type definition's MinVal and MaxVal and fall back
                            // to "min" and "max" parameters. Those are read with decimal.Parse,
                            // which uses the current culture and throws on text it cannot read.
                            if (descriptor.SortProperty.TypeDef.MinVal != null)
                            {
                                lowerLimit = Convert.ToDecimal(descriptor.SortProperty.TypeDef.MinVal);
                            }
                            else if (descriptor.Parameters != null && descriptor.Parameters.ContainsParameter("min"))
                            {
                                lowerLimit = decimal.Parse(descriptor.Parameters["min"]);
                            }

                            if (descriptor.SortProperty.TypeDef.MaxVal != null)
                            {
                                upperLimit = Convert.ToDecimal(descriptor.SortProperty.TypeDef.MaxVal);
                            }
                            else if (descriptor.Parameters != null && descriptor.Parameters.ContainsParameter("max"))
                            {
                                upperLimit = decimal.Parse(descriptor.Parameters["max"]);
                            }

                            // An "upper" parameter becomes the interval's DefaultUpperNullValue.
                            if (descriptor.Parameters != null && descriptor.Parameters.ContainsParameter("upper"))
                            {
                                fullLowerValue = decimal.Parse(descriptor.Parameters["upper"]);
                            }

                            // Without configured limits the range runs from -999999999999 to
                            // decimal.MaxValue.
                            interval.UpperLimit = upperLimit ?? decimal.MaxValue;
                            interval.LowerLimit = lowerLimit ?? -999999999999m;

                            if (fullLowerValue.HasValue)
                            {
                                interval.DefaultUpperNullValue = fullLowerValue;
                            }

                            interval.Tag = descriptor;
                            interval.Height = 25;
                            // The interval starts disabled. CreateBOAtomicFilter emits nothing for
                            // it until ValueEnabled becomes true, which ApplyToControl sets when a
                            // preset bound is loaded.
                            interval.ValueEnabled = false;
                            interval.Dock = DockStyle.Fill;

                            interval.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            control = interval;
                            break;

                        #endregion

                        #region case FilterControlType.DateInterval:

                        case FilterControlType.DateInterval:
                            // The date interval has only its descriptor Tag and layout set here.
                            // CreateBOAtomicFilter reads its two picker values only while
                            // ValueEnabled is true.
                            control = new DateInterval
                            {
                                Tag = descriptor,
                                Dock = DockStyle.Fill,
                                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                            };
                            break;

                        #endregion

                        #region case FilterControlType.SubString:

                        case FilterControlType.SubString:
                            // The text box is made through reflection from the assembly that
                            // defines Control. The cast below expects a TextBox.
                            control = (Control)Assembly.GetAssembly(typeof(Control)).CreateInstance("System.Windows.Forms.TextBox", true);
                            control.Tag = descriptor;
                            control.BackColor = Color.White;

                            control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                            var tf = (TextBox)control;
                            // Keeps the operator combo in step with the text. Clearing the text
                            // moves the combo back to index 0. Typing while the combo is still at
                            // index 0 picks the item whose value reads "contains"
                            // case-insensitively, or index 1 if there is none. An operator the
                            // user has already picked is left alone.
                            tf.TextChanged +=
                                delegate
                                {
                                    // operatorControl is captured from this iteration. It is null
                                    // for text boxes without an operator combo, and then the
                                    // handler does nothing.
                                    if (operatorControl == null)
                                    {
                                        return;
                                    }

                                    // The combo is looked up by name among the current pages'
                                    // direct table children each time the text changes. If it
                                    // cannot be found, the text change leaves every combo
                                    // untouched.
                                    var opControl = this.LocateOperator(operatorControl.Name);

                                    if (opControl != null)
                                    {
                                        var opCombo = opControl as ComboBox;

                                        if (string.IsNullOrEmpty(tf.Text))
                                        {
                                            opCombo.SelectedIndex = 0; //"Any";
                                        }
                                        else if (opCombo.SelectedIndex == 0)
                                        {
                                            // set default to CONTAINS If it is found inside
                                            // otherwise, set to EQUALTO
                                            foreach (var lst in opCombo.Items)
                                            {
                                                var comboItem = (ComboBoxElement)lst;
                                                if (comboItem.Value != null &&
                                                    comboItem.Value.ToString().ToLower() == "contains")
                                                {
                                                    opCombo.SelectedItem = comboItem;
                                                    return;
                                                }
                                            }

                                            if (opCombo.SelectedIndex == 0)
                                            {
                                                opCombo.SelectedIndex = 1; // "="; 0 is "Any"
                                            }
                                        }
                                    }
                                };

                            break;

                        #endregion

                        #region case FilterControlType.ComboBox:
                        // Both combo types share this branch. ComboOrTree means only values that
                        // actually occur are listed: distinct enum values, or distinct values of
                        // an indexed property. Combobox on an enum lists every enum member.
                        case FilterControlType.Combobox:
                        case FilterControlType.ComboOrTree:
                            ComboBox cb = null;

                            if (descriptor.IsSpecialItem)
                            {
                                cb = new ComboBox();
                                // The special item case passes false for sorting, so the
                                // case-status combo keeps its enum order.
                                this.FillComboBox(cb, descriptor.SpecialItem, false);
                            }
                            else if (descriptor.SortProperty.TypeDef.IsEnum)
                            {
                                cb = new ComboBox();
                                this.FillComboBox(cb, descriptor.SortProperty, descriptor.ControlType == FilterControlType.ComboOrTree, descriptor.SortMembers);
                            }
                            else if (descriptor.SortProperty.IsIndexed && descriptor.ControlType == FilterControlType.ComboOrTree)
                            {
                                // Non-enum indexed properties reach FillComboBoxNonEnum through
                                // FillComboBox because onlyDistinct is true here.
                                cb = new ComboBox();
                                this.FillComboBox(cb, descriptor.SortProperty, descriptor.ControlType == FilterControlType.ComboOrTree, descriptor.SortMembers);
                            }
                            else if (descriptor.SortProperty.TypeDef.BaseType == BOBaseTypeEnum.BOBOOLEAN && descriptor.ControlType == FilterControlType.Combobox)
                            {
                                // A boolean property gets three ComboBoxElement<bool?> entries:
                                // null for Any, then true and false. CreateBOAtomicFilter
                                // recognises the combo by that exact element type.
                                cb = new ComboBox();
                                cb.Items.Add(new ComboBoxElement<bool?>(null, _T("m_Any")));
                                cb.Items.Add(new ComboBoxElement<bool?>(true, _T("m_True")));
                                cb.Items.Add(new ComboBoxElement<bool?>(false, _T("m_False")));

                                cb.SelectedIndex = 0;
                            }
                            else
                            {
                                // With no usable source no editor is created. The label, if any,
                                // is already placed, and rowIndex still advances below.
                                TraceLog.Append(Severity.INFO, "Cannot create combo box with non-enum or non-indexed property {0}", descriptor.SortProperty.Name);
                            }

                            if (cb != null)
                            {
                                // DropDownList prevents free text, so SelectedItem is always one
                                // of the added elements.
                                cb.DropDownStyle = ComboBoxStyle.DropDownList;

                                control = cb;
                                cb.Tag = descriptor;

                                cb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            }

                            break;

                        #endregion

                        #region case FilterControlType.MultipleSelection:

                        case FilterControlType.MultipleSelection:
                            EnumMultipleSelectionControl selectionControl = null;

                            if (descriptor.IsSpecialItem)
                            {
                                // The "not available" label is replaced only for clsCompetentCRD.
                                // Any other special item keeps the label as its editor.
                                control = this.CreateErrorLabel();

                                switch (descriptor.SpecialItem)
                                {
                                    case DashboardFilterSpecialItem.clsCompetentCRD:
                                        var prop = this.GetCMPropertyDef();
                                        // The case-status picker lists the synthetic enum from
                                        // GetCMPropertyDef, so its selected values are
                                        // BOEnumDefData or ints carrying CmStatusEnum values.
                                        selectionControl = new EnumMultipleSelectionControl(prop.TypeDef, false);
                                        selectionControl.Tag = descriptor;

                                        selectionControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                                        control = selectionControl;
                                        break;
                                }
                            }
                            else if (descriptor.SortProperty != null && descriptor.SortProperty.TypeDef.IsEnum)
                            {
                                selectionControl = new EnumMultipleSelectionControl(descriptor.SortProperty.TypeDef, false);
                                selectionControl.AutoSizeMode = AutoSizeMode.GrowOnly;

                                // With parameters present, each flag is true only if its key
                                // exists and Boolean.Parse reads "true", and Boolean.Parse throws
                                // on other text. Without any parameters, items are sorted by
                                // default. With parameters but no "sort" key, sorting is off.
                                if (descriptor.Parameters != null)
                                {
                                    selectionControl.ShowAsTree = descriptor.Parameters.ContainsParameter("astree") &&
                                                                  Boolean.Parse(descriptor.Parameters["astree"]);
                                    selectionControl.ShowNullValue = descriptor.Parameters.ContainsParameter("shownull") &&
                                                                     Boolean.Parse(descriptor.Parameters["shownull"]);
                                    selectionControl.SortItems = descriptor.Parameters.ContainsParameter("sort") &&
                                                                 Boolean.Parse(descriptor.Parameters["sort"]);

                                    selectionControl.ShortListMode = descriptor.Parameters.ContainsParameter("shortlist") &&
                                                        Boolean.Parse(descriptor.Parameters["shortlist"]);
                                }
                                else
                                {
                                    selectionControl.ShowAsTree = false;
                                    selectionControl.ShowNullValue = false;
                                    selectionControl.SortItems = true;
                                    selectionControl.ShortListMode = false;

                                }

                                selectionControl.Tag = descriptor;

                                selectionControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                                control = selectionControl;
                            }
                            else
                            {
                                control = this.CreateErrorLabel();
                            }

                            break;

                        #endregion

                        #region case FilterControlType.OpIdSelector

                        case FilterControlType.OpIdSelector:
                            // The search covers direct children of this page's table only, so each
                            // page gets at most one selector named "OpIdSelector".
                            var opsControl = mainPanel.Controls.Find("OpIdSelector", false);

                            if (opsControl.Length > 0)
                            {
                                var opSel = opsControl[0] as OpIdSelector;
                                // Later OpIdSelector items on the same page only add their
                                // property definition to the existing selector. Its Tag keeps the
                                // first item's descriptor.
                                opSel.BOPropertiesDef.Add(descriptor.SortProperty);
                            }
                            else
                            {
                                // A new selector is placed at the current row and spans all three
                                // columns.
                                var opSel = new OpIdSelector(false);
                                opSel.BOPropertiesDef.Add(descriptor.SortProperty);
                                opSel.Name = "OpIdSelector";
                                opSel.Tag = descriptor;

                                opSel.Dock = DockStyle.Fill;

                                opSel.Margin = new Padding(0, 0, 0, 0);
                                opSel.Padding = new Padding(0, 0, 0, 0);

                                mainPanel.SetCellPosition(opSel, new TableLayoutPanelCellPosition(0, rowIndex));
                                mainPanel.SetColumnSpan(opSel, 3);

                                // The selector is added directly, so control stays null and the
                                // common placement step below skips it. rowIndex still advances
                                // for each OpIdSelector item even though later ones add nothing.
                                mainPanel.Controls.Add(opSel);
                            }
                            break;

                        #endregion

                        #region case FilterControlType.NumericUpDown

                        case FilterControlType.NumericUpDown:
                            // Only integer properties get a numeric box. Its limits come from the
                            // type definition, or the Int32 range when none is set.
                            if (descriptor.SortProperty.TypeDef.BaseType == BOBaseTypeEnum.BOINTEGER)
                            {
                                var numI = new NullableNumericUpDown();

                                numI.Minimum = descriptor.SortProperty.TypeDef.MinVal != null ? Convert.ToDecimal(descriptor.SortProperty.TypeDef.MinVal) : Int32.MinValue;
                                numI.Maximum = descriptor.SortProperty.TypeDef.MaxVal != null ? Convert.ToDecimal(descriptor.SortProperty.TypeDef.MaxVal) : Int32.MaxValue;
                                
                                numI.Value = 0;
                                numI.ValueAlign = HorizontalAlignment.Right;
                                // The box ends empty, so CreateBOAtomicFilter adds no condition
                                // until the user types a number.
                                numI.Value = null;
                                numI.Tag = descriptor;

                                control = numI;
                            }
                            else
                            {
                                // Other base types only log a warning, and the row is left without
                                // an editor.
                                TraceLog.Append(Severity.WARNING,
                                    "Cannot create NumericUpDown control for property {0} (not of type integer)",
                                    descriptor.SortProperty.Name);
                            }
                            break;

                        #endregion

                        #endregion switch-case FilterControlType
                    }

                    #endregion Control factory

                    #region Add controls
                    if (control != null)
                    {
                        // In the three-column grid a value editor with an operator goes into
                        // column 2, after the combo in column 1. Without an operator, the editor
                        // starts in column 1 and spans two columns.
                        if (mainPanel.ColumnCount == 3)
                        {
                            if (operatorControl != null)
                            {
                                mainPanel.Controls.Add(operatorControl, 1, rowIndex);
                                mainPanel.Controls.Add(control, 2, rowIndex);
                            }
                            else
                            {
                                mainPanel.Controls.Add(control, 1, rowIndex);
                                mainPanel.SetCellPosition(control, new TableLayoutPanelCellPosition(1, rowIndex));
                                mainPanel.SetColumnSpan(control, 2);
                            }
                        }
                        else
                        {
                            // In the single column the editor goes into column 0 at the row after
                            // its label.
                            mainPanel.Controls.Add(control, 0, rowIndex);
                        }
                    }

                    #endregion
                    // The row counter moves on once per descriptor, including ones that produced
                    // no editor.
                    rowIndex++;
                }

                // A three-column page collects the properties the sorting panel may sort by. Each
                // descriptor's SortProperty is added, and clsCompetentCRD items without one
                // contribute the synthetic case-status definition. Other items without a property
                // are left out.
                if (mainPanel.ColumnCount == 3)
                {
                    var filterOn = new List<BOPropertyDef>();
                    foreach (var fDesc in rdPage.Value)
                    {
                        if (fDesc.SortProperty == null)
                        {
                            if (fDesc.SpecialItem == DashboardFilterSpecialItem.clsCompetentCRD)
                            {
                                filterOn.Add(GetCMPropertyDef());
                            }
                        }
                        else
                        {
                            filterOn.Add(fDesc.SortProperty);
                        }
                    }
                    // The shared sorting panel is set up for the dashboard's entity and name and
                    // then placed below the last descriptor row, spanning all three columns.
                    this._csf.InitializeFilterPanel(this._descriptor.EntityFocus, filterOn, this._descriptor.Name);
                    this._csf.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    this._csf.Dock = DockStyle.Fill;

                    this._csf.Margin = new Padding(0, 0, 0, 0);
                    this._csf.Padding = new Padding(0, 0, 0, 0);

                    mainPanel.Controls.Add(this._csf);
                    mainPanel.SetCellPosition(this._csf, new TableLayoutPanelCellPosition(0, rowIndex));
                    mainPanel.SetColumnSpan(this._csf, 3);

                    // The table's right padding is the system scroll bar width minus eight. A
                    // 17-pixel scroll bar, for example, gives 9 pixels.
                    int expectedScrollWidth = SystemInformation.VerticalScrollBarWidth - 8;

                    mainPanel.Padding = new Padding(0, 0, expectedScrollWidth, 0);
                }

                // The table is the page's only child. ProcessApplyFilter, FindControl,
                // LocateOperator(string), GetSortProperties and the other page walkers read
                // pageViewPage.Controls[0] and rely on this.
                page.Controls.Add(mainPanel);

                this.mainPageView1.Pages.Add(page);
            }
        }

        /// <summary>
        /// Shown in place of an editor that cannot be built. It has no Tag, so the filter builders
        /// never match it to a descriptor.
        /// </summary>
        private Label CreateErrorLabel()
        {
            return new Label { Text = _T("m_NotAvailable") };
        }

        /// <summary>
        /// Fills a combo for a property. A non-enum property with onlyDistinct goes to
        /// FillComboBoxNonEnum. Otherwise enum values are listed, either those the server reports
        /// as present or every enum key. Each entry is a ComboBoxElement&lt;int&gt; whose text is
        /// the translation of "m_{type}_{value}". The list may be sorted, and an "Any" entry is put
        /// first and selected.
        /// </summary>
        private void FillComboBox(ComboBox cb, BOPropertyDef pdef, bool onlyDistinct, bool sortMembers)
        {
            if (!pdef.TypeDef.IsEnum)
            {
                if (onlyDistinct)
                {
                    this.FillComboBoxNonEnum(cb, pdef, sortMembers);
                    return;
                }
            }
            var enumeration = pdef.TypeDef.Enumeration;

            var items = new List<IComboBoxElement>();

            if (onlyDistinct)
            {
                MessagingError me;
                // The distinct values come from the server for the dashboard's entity. On a failed
                // call only a warning is logged, and the combo ends up holding just the "Any"
                // entry.
                var vals = Messaging.GetDistinctEnumPropertyValues(this._descriptor.EntityFocus, pdef, out me);

                if (me.Status == ResponseStatus.SUCCESS)
                {
                    foreach (var val in vals)
                    {
                        enumeration.KeyForValue(val);
                        var textStr = _T(string.Format("m_{0}_{1}", pdef.TypeDef.Name, val));
                        var item = new ComboBoxElement<int>(val, textStr);
                        items.Add(item);
                    }
                }
                else if (me.Exception != null)
                {
                    TraceLog.Append(Severity.WARNING, me.Exception);
                }
                else
                {
                    TraceLog.Append(Severity.WARNING, "Status {0} returned when seeking distinct property values for {1}", me.Status, pdef.Name);
                }
            }
            else
            {
                foreach (var key in enumeration.Keys)
                {
                    var val = enumeration[key].Value;
                    var textStr = _T(string.Format("m_{0}_{1}", pdef.TypeDef.Name, val));
                    var item = new ComboBoxElement<int>(val, textStr);
                    items.Add(item);
                }
            }

            if (sortMembers)
            {
                items.Sort(new ComboBoxElementComparer());
            }

            // CreateBOAtomicFilter treats an int element with Value 0 as this "Any" entry and adds
            // no condition for it.
            var anyOption = new ComboBoxElement<int>(_T("m_Any"));
            cb.Items.Add(anyOption);

            foreach (var item in items)
            {
                cb.Items.Add(item);
            }

            // Index 0 is the "Any" entry, because it was added before the other items.
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds, once, an enum definition from every CmStatusEnum value except
        /// CRD_STATUS_UNKNOWN, each stored with its integer value. The property is named after the
        /// clsCompetentCRD special item. Every later call returns the cached instance, so the
        /// multi-select editor and the sorting panel use the same object.
        /// </summary>
        BOPropertyDef GetCMPropertyDef()
        {
            if (this._CMPropertyDef == null)
            {
                var def = new BOEnumDef();

                Array values = Enum.GetValues(typeof(CmStatusEnum));

                foreach (CmStatusEnum val in values)
                {
                    if (val != CmStatusEnum.CRD_STATUS_UNKNOWN)
                    {
                        var eval = new BOEnumDefData((int)val, double.MinValue);
                        def.Add(val.ToString(), eval);
                    }
                }


                var type = new BOTypeDef("CmStatusEnum", def);

                this._CMPropertyDef = new BOPropertyDef(string.Format("{0}", DashboardFilterSpecialItem.clsCompetentCRD), type);
            }

            return this._CMPropertyDef;
        }

        /// <summary>
        /// Lists the distinct values the server returns for a non-enum property. Each value is
        /// wrapped in a ComboBoxElement&lt;object&gt; and shown with the type's FormatValue and the
        /// program's number format. A failed query disables the combo, but it still receives the
        /// "Any" entry at index 0, with a null value, and that entry is selected.
        /// </summary>
        private void FillComboBoxNonEnum(ComboBox cb, BOPropertyDef pdef, bool sortMembers)
        {
            MessagingError me = null;

            var vals = Messaging.GetConvertedDistinctPropertyValues(this._descriptor.EntityFocus, pdef, out me);

            if (me.Status == ResponseStatus.SUCCESS)
            {
                foreach (var val in vals)
                {
                    var item = new ComboBoxElement<object>(val, pdef.TypeDef.FormatValue(val, Program.NumberFormat));
                    cb.Items.Add(item);
                }
            }
            else
            {
                cb.Enabled = false; // invalid query
            }

            // Its null value makes IsNullValue true, which CreateBOAtomicFilter reads as "Any" and
            // adds no condition.
            var anyOption = new ComboBoxElement<object>(null, _T("m_Any"));
            cb.Items.Insert(0, anyOption);

            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the case-status combo for the clsCompetentCRD special item. It lists each
        /// CmStatusEnum value except the created, closed and unknown statuses, labelled with the
        /// translated enum description and wrapped in a CaseStatusItem. An "Any" entry holding a
        /// null status goes at index 0 and is selected. Any other special item leaves the combo
        /// empty.
        /// </summary>
        private void FillComboBox(ComboBox cb, DashboardFilterSpecialItem specialItem, bool sortMembers)
        {
            switch (specialItem)
            {
                case DashboardFilterSpecialItem.clsCompetentCRD:
                    var items = Enum.GetValues(typeof(CmStatusEnum));

                    foreach (CmStatusEnum pdef in items)
                    {
                        if (pdef != CmStatusEnum.CRD_STATUS_CREATED && pdef != CmStatusEnum.CRD_STATUS_CLOSED && pdef != CmStatusEnum.CRD_STATUS_UNKNOWN)
                        {
                            var item = new ComboBoxElement<CaseStatusItem>(new CaseStatusItem(pdef), _T(CmCommon.GetEnumDescription(pdef).ToString()));
                            cb.Items.Add(item);
                        }
                    }

                    if (sortMembers)
                    {
                        cb.Sorted = true;
                    }

                    var anyOption = new ComboBoxElement<CaseStatusItem>(new CaseStatusItem(null), _T("m_Any"));
                    cb.Items.Insert(0, anyOption);

                    cb.SelectedIndex = 0;

                    break;
            }
        }

        /// <summary>
        /// Wraps a nullable case status so the combo can carry an "Any" entry, which has a null
        /// status. CreateBOAtomicFilter and SetCaseStatus read Status to tell the two apart.
        /// </summary>
        private class CaseStatusItem : IComparable
        {
            private readonly CmStatusEnum? status;

            public CaseStatusItem(CmStatusEnum? status)
            {
                this.status = status;
            }

            public CmStatusEnum? Status { get { return this.status; } }

            /// <summary>
            /// Compares by status with the other's value minus this one's, so higher statuses come
            /// first. For example, 5 comes before 2. An item without a status sorts after every
            /// item that has one, and anything that is not a CaseStatusItem gives -1.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null || obj.GetType() != typeof(CaseStatusItem)) return -1;

                CaseStatusItem el = obj as CaseStatusItem;

                if (el.Status == null && this.Status == null)
                    return 0;
                if (el.Status == null)
                    return -1;
                if (this.Status == null)
                    return 1;

                return el.Status.Value - this.Status.Value;
            }
        }

        /// <summary>
        /// Builds a two-thumb range for an alarm property, running from the type's MinVal to
        /// MaxVal, or from 0 to 20 when they are unset, with both thumbs at the ends. Ticks are
        /// spaced at a twentieth of the range, so the default 0 to 20 gives a step of 1.
        /// CreateBOAtomicFilter only emits bounds for thumbs moved inward.
        /// </summary>
        public Control CreateAlarmSlider(DashboardFilterItemDescriptor descriptor, TableLayoutPanel panel)
        {
            var prop = descriptor.SortProperty.TypeDef;

            decimal low = prop.MinVal != null ? Convert.ToDecimal(prop.MinVal) : 0;
            decimal high = prop.MaxVal != null ? Convert.ToDecimal(prop.MaxVal) : 20;

            return new RangeSelector(low, high, low, high)
            {
                Tag = new DashboardFilterItemDescriptor(descriptor, null),
                NumberOfDecimals = 0,
                ShowTicks = true,
                TicksAlignment = VerticalAlignment.Top,
                TickStep = (high - low) / 20,
                Margin = new Padding(10, 0, 10, 10),

                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                Dock = DockStyle.Top,
                Height = 25,
            };
        }

        /// <summary>
        /// Used by the Apply button and after a reset. It builds the filter with applyNext true.
        /// </summary>
        public void ApplyFilterAdShowResult()
        {
            ProcessApplyFilter(true);
        }

        /// <summary>
        /// Sets a track bar thumb's tooltip to the bar's value, minimum and maximum. Any sender
        /// that is not a TrackBarThumb is ignored.
        /// </summary>
        void OnRadTrackBarTooltipNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            var element = sender as TrackBarThumb;

            if (element == null) return;

            var parent = element.ParentTrackBarElement;

            e.ToolTipText = string.Format("{0} ({1}) - {2})", parent.Value, parent.Minimum, parent.Maximum);
        }

        /// <summary>
        /// Makes a label that fills its cell and truncates with an ellipsis. When an operator text
        /// is given it is appended in brackets, for example "Status (=)". The label is registered
        /// with the shared tooltip.
        /// </summary>
        private Label CreateLabel(string text, string tooltip, string oper = null)
        {
            var label = new Label
            {
                AutoEllipsis = true,
                Dock = DockStyle.Fill
            };

            if (string.IsNullOrEmpty(oper))
            {
                label.Text = text;
            }
            else
            {
                label.Text = string.Format("{0} ({1})", text, oper);
            }

            if (String.IsNullOrEmpty(this.tt.GetToolTip(label)))
            {
                this.tt.SetToolTip(label, tooltip);
            }

            label.Margin = new Padding(10, 4, 10, 0);

            return label;
        }

        /// <summary>
        /// Carries what one editor contributes. List holds ordinary condition nodes. CaseStatuses
        /// carries the selected case statuses by name, which ProcessApplyFilter passes to
        /// FilterEventArgs apart from the conditions.
        /// </summary>
        class FilterCap
        {
            readonly List<BOCondition> list;
            string[] statuses;

            public FilterCap()
            {
                this.list = new List<BOCondition>();
                this.statuses = null;
            }

            public IList<BOCondition> List { get { return this.list; } }

            public string[] CaseStatuses { get { return this.statuses; } set { this.statuses = value; } }
        }

        /// <summary>
        /// Turns one editor's current state into conditions for its descriptor. An editor left in
        /// its neutral state yields an empty list: an "Any" combo, an untouched range, a disabled
        /// interval or empty text. Some branches only set boFilter, and it is added at the end when
        /// nothing else was added. The operator comes from the paired combo's selected element and
        /// stays None without one.
        /// </summary>
        private FilterCap CreateBOAtomicFilter(DashboardFilterItemDescriptor desc, Control c, Control operatorControl)
        {
            // if this is a normal filter then operatorControl is null, otherwise a combo selector
            var op = AtomicOperatorEnum.None;
            if (operatorControl != null)
            {
                var opCombo = operatorControl as ComboBox;

                var currentCBItem = opCombo.SelectedItem as ComboBoxElement;

                if (currentCBItem != null)
                {
                    op = (AtomicOperatorEnum)currentCBItem.Value;
                }
            }

            FilterCap filterCap = new FilterCap();

            BOCondition boFilter = null;
            switch (desc.ControlType)
            {
                // For a track bar marked IsMin false and moved above its minimum, the result is
                // LTE its value, or nothing when it sits at the maximum. Otherwise the result is
                // GT its value whenever it is above the minimum. With a 0 to 10 bar, for example,
                // IsMin false at 7 gives LTE 7, and IsMin null at 3 gives GT 3.
                case FilterControlType.TrackBar:
                    var tb = c as RadTrackBar;

                    if (desc.IsMin.HasValue && !desc.IsMin.Value && tb.Value > tb.Minimum)
                    {
                        if (tb.Value != tb.Maximum)
                        {
                            boFilter = new BOAtomicFilterNode(
                                desc.SortProperty,
                                AtomicOperatorEnum.LTE,
                                tb.Value
                            );
                        }
                        break;
                    }

                    if (tb.Value != tb.Minimum)
                    {
                        boFilter = new BOAtomicFilterNode(
                            desc.SortProperty,
                            AtomicOperatorEnum.GT,
                            tb.Value
                        );
                    }
                    break;

                case FilterControlType.Combobox:
                case FilterControlType.ComboOrTree:
                    var cb = (c as ComboBox);

                    // The special case-status combo sets CaseStatuses to the selected status name
                    // and adds no condition. "Any", having a null status, leaves CaseStatuses
                    // null.
                    if (desc.IsSpecialItem)
                    {
                        var comboItem = cb.SelectedItem as IComboBoxElement;

                        if (comboItem != null)
                        {
                            switch (desc.SpecialItem)
                            {
                                case DashboardFilterSpecialItem.clsCompetentCRD:
                                    var item = comboItem.Value as CaseStatusItem;

                                    if (item != null)
                                    {

                                        if (item.Status != null)
                                        {
                                            filterCap.CaseStatuses = new[] { item.Status.Value.ToString() };
                                        }
                                    }

                                    break;
                            }
                        }
                        else
                        {
                            filterCap.CaseStatuses = null;
                        }
                    }
                    else
                    {
                        // Ordinary combos are read by the exact type of the selected element,
                        // which matches the three kinds of lists built in CreateControls: int enum
                        // values, object distinct values and bool? tri-state entries. Each non-Any
                        // choice becomes an EQU condition.
                        if (cb.SelectedItem != null && cb.SelectedItem is ComboBoxElement<int>)
                        {
                            var cbItem = cb.SelectedItem as ComboBoxElement<int>;

                            if (cbItem.Value != 0) // not Any
                            {
                                boFilter = new BOAtomicFilterNode(
                                    desc.SortProperty,
                                    AtomicOperatorEnum.EQU,
                                    cbItem.Value
                                );

                                filterCap.List.Add(boFilter);
                            } // else boFilter remains null
                        }
                        else if (cb.SelectedItem != null && cb.SelectedItem.GetType() == typeof(ComboBoxElement<object>))
                        {
                            var cbItem = cb.SelectedItem as ComboBoxElement<object>;

                            if (!cbItem.IsNullValue) // not Any
                            {
                                boFilter = new BOAtomicFilterNode(
                                    desc.SortProperty,
                                    AtomicOperatorEnum.EQU,
                                    cbItem.Value
                                );

                                filterCap.List.Add(boFilter);
                            }
                        }
                        else if (cb.SelectedItem != null && cb.SelectedItem.GetType() ==
                                 typeof(ComboBoxElement<bool?>))
                        {
                            var cbItem = cb.SelectedItem as ComboBoxElement<bool?>;

                            if (cbItem.Value != null) // not Any
                            {
                                boFilter = new BOAtomicFilterNode(
                                    desc.SortProperty,
                                    AtomicOperatorEnum.EQU,
                                    (bool)cbItem.Value
                                );

                                filterCap.List.Add(boFilter);
                            }
                        }
                    }
                    break;

                // Each thumb moved inward adds its own bound, so a range can produce two separate
                // conditions. For a 0 to 20 range with thumbs at 5 and 20, only GTE 5 is added.
                case FilterControlType.AlarmOperator:
                    var range = c as RangeSelector;

                    var lowValue = range.LowValue;
                    var highValue = range.HighValue;

                    if (lowValue > range.MinimumValue)
                    {
                        boFilter = new BOAtomicFilterNode(
                            desc.SortProperty,
                            AtomicOperatorEnum.GTE,
                            lowValue
                            );
                        filterCap.List.Add(boFilter);
                    }

                    if (highValue < range.MaximumValue)
                    {
                        boFilter = new BOAtomicFilterNode(
                            desc.SortProperty,
                            AtomicOperatorEnum.LTE,
                            highValue
                            );
                        filterCap.List.Add(boFilter);
                    }
                    break;

                case FilterControlType.IntegerInterval:
                    var interval = c as InBetweenControl;

                    // This sets two decimals on the control itself each time it is read.
                    interval.DecimalPlaces = 2;

                    // Nothing is emitted while the interval is disabled. With both bounds the
                    // result is an AND of GTE and LTE. With one bound the result is that single
                    // condition, so lower 10 and an empty upper gives GTE 10.
                    if (interval.ValueEnabled)
                    {
                        if (interval.LowerNullValue != null && interval.UpperNullValue != null)
                        {

                            var boBooleanFilter = new BOBooleanFilterNode(CombinationOperatorEnum.AND);

                            var loWerBirdge = new BOAtomicFilterNode(
                                  desc.SortProperty,
                                  AtomicOperatorEnum.GTE,
                                  interval.LowerNullValue.Value
                                  );

                            var upperBridge = new BOAtomicFilterNode(
                                  desc.SortProperty,
                                  AtomicOperatorEnum.LTE,
                                  interval.UpperNullValue.Value
                                  );

                            boBooleanFilter.Add(loWerBirdge);
                            boBooleanFilter.Add(upperBridge);

                            filterCap.List.Add(boBooleanFilter);
                        }
                        else
                        {
                            if (interval.LowerNullValue != null)
                            {
                                var bf = new BOAtomicFilterNode(
                                      desc.SortProperty,
                                      AtomicOperatorEnum.GTE,
                                      interval.LowerNullValue.Value
                                      );
                                filterCap.List.Add(bf);
                            }
                            else
                            {
                                if (interval.UpperNullValue != null)
                                {
                                    var bf = new BOAtomicFilterNode(
                                        desc.SortProperty,
                                        AtomicOperatorEnum.LTE,
                                        interval.UpperNullValue.Value
                                        );
                                    filterCap.List.Add(bf);
                                }
                            }
                        }
                    }
                    break;

                case FilterControlType.BOOLEAN:
                    if ((c as TriStateControl).SelectedValue != null)
                    {
                        boFilter = new BOAtomicFilterNode(
                            desc.SortProperty,
                            AtomicOperatorEnum.EQU,
                            (c as ComboBox).SelectedValue
                            );
                    }
                    break;

                case FilterControlType.SubString:
                    // Text needs a non-empty value and an operator other than None. The text goes
                    // into the condition unchanged, with the operator chosen in the paired combo.
                    if (!string.IsNullOrEmpty(c.Text) && op != AtomicOperatorEnum.None)
                    {
                        boFilter = new BOAtomicFilterNode(
                            desc.SortProperty,
                            op,
                            (c as TextBox).Text
                            );
                    }
                    break;

                case FilterControlType.DateInterval:
                    var di = c as DateInterval;
                    if (di != null)
                    {
                        // An enabled date interval always yields both bounds together: GTE the
                        // left picker and LTE the right one, combined with AND.
                        if (di.ValueEnabled)
                        {
                            var boolean = new BOBooleanFilterNode(CombinationOperatorEnum.AND);
                            var left = new BOAtomicFilterNode(desc.SortProperty, AtomicOperatorEnum.GTE, di.DtpLeftValue);
                            var right = new BOAtomicFilterNode(desc.SortProperty, AtomicOperatorEnum.LTE, di.DtpRightValue);
                            boolean.Add(left);
                            boolean.Add(right);
                            filterCap.List.Add(boolean);
                        }
                    }
                    break;

                case FilterControlType.MultipleSelection:
                    var selControl = c as EnumMultipleSelectionControl;

                    #region case DashboardFilterSpecialItem

                    if (desc.IsSpecialItem)
                    {
                        switch (desc.SpecialItem)
                        {
                            case DashboardFilterSpecialItem.clsCompetentCRD:
                                // The array has one slot per selected entry. Entries that are
                                // neither BOEnumDefData nor int stay null. An empty selection
                                // gives an empty, non-null array, which still replaces earlier
                                // statuses in ProcessApplyFilter.
                                var selectedVals = selControl.SelectedValues;

                                filterCap.CaseStatuses = new string[selectedVals.Count];

                                for (int i = 0; i < selectedVals.Count; i++)
                                {
                                    var val = selectedVals[i] as BOEnumDefData;

                                    if (val != null)
                                    {
                                        filterCap.CaseStatuses[i] = Enum.GetName(typeof(CmStatusEnum), val.Value);
                                    }
                                    else if (selectedVals[i] is int)
                                    {
                                        filterCap.CaseStatuses[i] = Enum.GetName(typeof(CmStatusEnum), selectedVals[i]);
                                    }
                                }
                                break;
                        }
                    }

                    #endregion case DashboardFilterSpecialItem

                    #region case property

                    else
                    {
                        // DBNull in the selection means "no value" and becomes an IsNull
                        // condition, and enum data or ints are gathered for an INLIST. For
                        // example, a selection of DBNull, 3 and 5 gives (IsNull OR INLIST 3, 5). A
                        // selection holding only DBNull gives IsNull, and an empty selection gives
                        // nothing.
                        var selectedValues = selControl.SelectedValues;

                        var vals = new List<object>();

                        BOAtomicFilterNode nullCondition = null;

                        if (selectedValues != null && selectedValues.Count > 0)
                        {
                            foreach (var item in selectedValues)
                            {
                                if (item == DBNull.Value)
                                {
                                    nullCondition = new BOAtomicFilterNode(
                                        desc.SortProperty,
                                        AtomicOperatorEnum.IsNull);
                                }
                                else
                                {
                                    var enumDef = item as BOEnumDefData;

                                    if (enumDef != null)
                                    {
                                        vals.Add(enumDef.Value);
                                    }
                                    else if (item is int)
                                    {
                                        vals.Add(item);
                                    }
                                }
                            }

                            if (vals.Count > 0)
                            {
                                var filter = new BOAtomicFilterNode(
                                    desc.SortProperty,
                                    AtomicOperatorEnum.INLIST,
                                    vals.ToArray());

                                if (nullCondition != null)
                                {
                                    var bridge = new BOBooleanFilterNode(nullCondition, filter, CombinationOperatorEnum.OR);

                                    filterCap.List.Add(bridge);
                                } else
                                {
                                    filterCap.List.Add(filter);
                                }
                            }
                            else if (nullCondition != null)
                            {
                                filterCap.List.Add(nullCondition);
                            }
                        }
                    }

                    #endregion case property

                    break;

                case FilterControlType.OpIdSelector:
                    var opctl = c as OpIdSelector;

                    if (opctl != null)
                    {
                        // Null entries are dropped, and an INLIST is emitted only if at least one
                        // operation ID remains.
                        var opids = opctl.SelectedOpIds.Where(s => s != null);

                        if (opids.Any())
                        {
                            var bridge = new BOAtomicFilterNode(
                                                desc.SortProperty,
                                                AtomicOperatorEnum.INLIST,
                                                opids.ToArray());

                            filterCap.List.Add(bridge);
                        }
                    }

                    break;

                case FilterControlType.NumericUpDown:
                    var nud = c as NullableNumericUpDown;

                    if (nud.Value != null)
                    {
                        // The entered decimal is converted to the property's CLR base type before
                        // it is used in the EQU condition.
                        var bridge = new BOAtomicFilterNode(
                            desc.SortProperty,
                            AtomicOperatorEnum.EQU,
                            Convert.ChangeType(nud.Value, desc.SortProperty.TypeDef.BaseCsType)
                            );

                        filterCap.List.Add(bridge);
                    }
                    break;
            }

            // Covers the branches that only set boFilter, the track bar and the text box. Branches
            // that filled the list are not changed.
            if (filterCap.List.Count == 0 && boFilter != null)
                filterCap.List.Add(boFilter);

            return filterCap;
        }

        private void btnApplyFilter_Click(object sender, EventArgs e)
        {
            ApplyFilterAdShowResult();
        }

        /// <summary>
        /// Builds the dashboard filter from all editors. For each descriptor item it finds the page
        /// named by the item's group key and scans that page's table children in order. An operator
        /// combo is remembered and passed with the next editor. An editor whose Tag equals the item
        /// is converted by CreateBOAtomicFilter. Case statuses take the last non-null value found,
        /// and sort criteria come from the "default" page.
        /// </summary>
        private BOFilter ProcessApplyFilter(bool applyNext)
        {
            var list = new List<BOCondition>();
            var sal = new List<BOFilterSortCriterion>();

            string[] allowedStatuses = null;


            if (this.ApplyFilter == null) return null;

            // Read from the current "default" page's sorting panel, or an empty list when there is
            // none.
            sal = GetSortProperties();

            foreach (var item in this._descriptor.DashboardFilter)
            {

                // True when the group has any OpIdSelector item. The page's selector then
                // contributes its FilterNode once, on the first pass that meets it, after which
                // the flag is cleared so later items do not add it again.
                var indexTypesOnly = item.Value.Any(f => f.ControlType == FilterControlType.OpIdSelector);

                foreach (var desc in item.Value)
                {
                    foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
                    {
                        if (pageViewPage.Name == item.Key)
                        {
                            Control operatorControl = null;

                            foreach (Control c in pageViewPage.Controls[0].Controls)
                            {
                                var opControl = c as OpIdSelector;

                                if (opControl != null)
                                {
                                    if (indexTypesOnly)
                                    {
                                        // A selector that has not been loaded yet is loaded first,
                                        // so its FilterNode reflects its current state.
                                        if (opControl.FilterNode == null)
                                        {
                                            opControl.LoadAndInit();
                                        }

                                        indexTypesOnly = false;

                                        var bf = opControl.FilterNode;
                                        if (bf != null)
                                        {
                                            list.Add(bf);
                                        }
                                    }
                                }
                                else
                                {
                                    if (c.Tag is Operator)
                                    {
                                        // A marked operator combo is kept and handed to the next
                                        // non-operator control in the table, which in the
                                        // three-column grid is the value editor on the same row.
                                        operatorControl = c;
                                    }
                                    else // normal case
                                    {
                                        // Controls without a Tag, such as labels, the sorting
                                        // panel and "not available" labels, are compared as a new
                                        // empty descriptor.
                                        var descriptor = c.Tag == null ? new DashboardFilterItemDescriptor() : (DashboardFilterItemDescriptor)c.Tag;

                                        if (desc.Equals(descriptor))
                                        {
                                            #region processApplyFilter

                                            var res = this.CreateBOAtomicFilter(descriptor, c, operatorControl);
                                            if (res.CaseStatuses != null)
                                            {
                                                allowedStatuses = res.CaseStatuses;
                                            }

                                            if (res.List.Count != 0)
                                                foreach (var bond in res.List)
                                                    list.Add(bond);

                                            // Other editor types stop the scan at the first match
                                            // for this item. Alarm items keep scanning the rest of
                                            // the table.
                                            if (desc.ControlType != FilterControlType.AlarmOperator)
                                                break;

                                            #endregion processApplyFilter
                                        }

                                        // The remembered combo is dropped after every non-operator
                                        // control, so it can only pair with the control right
                                        // after it.
                                        operatorControl = null;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // The delegate's return value becomes this method's result. applyNext is passed
            // through unchanged.
            return this.ApplyFilter(new FilterEventArgs(allowedStatuses, list, sal, applyNext));
        }

        private void resetFilterBtn_Click(object sender, EventArgs e)
        {
            // As the "no preset" entry does, the reset forgets the preset last picked, so the
            // list is rebuilt with none chosen.
            this.UpdateLatestFilterSelected(null);
            // Clears the pages and has the host rebuild them. The filter applied next is read from
            // whatever pages exist at that point.
            this.Reset();
            ApplyFilterAdShowResult();
        }

        /// <summary>
        /// Clears every page and then calls ResetDashboardFilter, which throws if
        /// RefreshDashboardDescription is unset. Nothing happens when the descriptor has no
        /// DashboardFilter.
        /// </summary>
        private void Reset()
        {
            if (this._descriptor.DashboardFilter != null)
            {
                this.mainPageView1.Pages.Clear();
                this.ResetDashboardFilter();
            }
        }

        /// <summary>
        /// Loads the pick list's current preset into the existing editors without clearing them. It
        /// records the preset as the latest for the dashboard, then sets case statuses, then sort
        /// fields, then the conditions. A null selection does nothing.
        /// </summary>
        public void ApplyCurrentUserFilter()
        {
            var selUserFilter = this._fpl.SelectedUserFilter;

            if (selUserFilter != null)
            {
                this.UpdateLatestFilterSelected(selUserFilter);

                // Converts the stored preset into a BOFilter whose CaseStatuses, sort settings and
                // RootCondition are loaded in turn below.
                var bOf = UserFilter.FromUserFilter(selUserFilter);

                if (bOf.CaseStatuses != null)
                {
                    this.SetCaseStatus(bOf.CaseStatuses);
                }

                this.SetSortProperties(bOf);

                UserFilterHelper.ApplyUserPreset(bOf.RootCondition, FindControl,
                    this.LocateOperator, this.ApplyToControl);
            }
        }

        /// <summary>
        /// Runs when the pick list's position changes. The new selection is recorded, or a null one
        /// removes the record. The pages are then rebuilt by Reset, even for a null selection, and
        /// a non-null preset's case statuses, sorts and conditions are loaded into the fresh
        /// editors. Reset must come first so values land on the rebuilt controls.
        /// </summary>
        private void ddPresets_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            var cb = sender as RadDropDownList;

            if (cb == null) return;

            // A "no preset" entry carries no UserFilter, so this is null and the pane is only
            // reset.
            var selUserFilter = cb.SelectedItem.Value as UserFilter;

            this.UpdateLatestFilterSelected(selUserFilter);

            this.Reset();

            if (selUserFilter != null)
            {
                var bOf = UserFilter.FromUserFilter(selUserFilter);

                if (bOf.CaseStatuses != null)
                {
                    this.SetCaseStatus(bOf.CaseStatuses);
                }

                this.SetSortProperties(bOf);

                UserFilterHelper.ApplyUserPreset(bOf.RootCondition, FindControl,
                    this.LocateOperator, this.ApplyToControl);
            }
        }

        /// <summary>
        /// if the selected is null then remove dashboard
        /// </summary>
        /// <param name="selected"></param>
        private void UpdateLatestFilterSelected(UserFilter selected)
        {
            // The dashboard name is taken from the parent form, which this method expects to be a
            // DashboardWindow2.
            var dashboardWindow = this.ParentForm as DashboardWindow2;

            var dashboardName = dashboardWindow.Descriptor.Name;

            // The setting holds every dashboard's last preset as a string of name-to-ID pairs
            // parsed with ';' and '=' as separators. Selecting ID 15 for "Sales" in
            // "Sales=12;Ops=7" changes only the Sales pair. Passing null for "Ops" removes that
            // pair.
            var parametersStr = Messaging.SettingsData.GetValueOrDefault<string>("Dashboards.DefaultUserFilters", string.Empty);

            var parameters = new Parameters(parametersStr, ';', "=");

            var updated = false;

            if (parameters.ContainsParameter(dashboardName))
            {
                if (selected == null)
                {
                    parameters.Remove(dashboardName);
                    updated = true;
                } else if (parameters[dashboardName] != selected.ID.ToString())
                {
                    // Only reached with a non-null selection whose ID differs from the stored one,
                    // so the stored value becomes that ID.
                    parameters.Change(dashboardName, selected == null ? "none" : selected.ID.ToString());
                    updated = true;
                }
            }
            else
            {
                if (selected != null)
                {
                    parameters.Add(dashboardName, selected.ID.ToString());
                    updated = true;
                }
            }

            // Settings are written and saved only when a pair was added, changed or removed. A
            // failed save is logged, with the exception added for a FAIL status, and the change is
            // kept in the in-memory settings.
            if (updated)
            {
                string paramsStore = parameters.ToString();

                Messaging.SettingsData.SetValue<string>("Dashboards.DefaultUserFilters", paramsStore);

                MessagingError me;

                Messaging.SaveUserSettings(out me);

                if (me.Status != ResponseStatus.SUCCESS)
                {
                    TraceLog.Append(Severity.INFO, "Failed to save user settings: {0} ({1})", me.Status,
                        me.Message);

                    if (me.Status == ResponseStatus.FAIL)
                    {
                        TraceLog.Append(Severity.INFO, me.Exception);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one atomic condition from a preset into the editor FindControl returned, choosing
        /// by the editor's runtime type. Range-like editors take GT/GTE as their lower bound and
        /// LT/LTE as their upper bound, so a preset with both bounds reaches this method twice,
        /// once per node. An editor type not handled here is only logged.
        /// </summary>
        private void ApplyToControl(Control c, BOAtomicFilterNode node)
        {
            if (c is RadTrackBar)
            {
                var trackBarCtl = c as RadTrackBar;

                // A track bar takes the condition's value only when the node carries exactly one
                // value.
                if (node.Values.Length == 1)
                {
                    trackBarCtl.Value = Convert.ToSingle(node.Values[0]);
                }
                return;
            }

            if (c is ComboBox || c is TriStateControl)
            {
                var index = -1;
                var cboCtl = c as ComboBox;
                // Items are matched by comparing the string forms of their values with the
                // condition's first value. Every item is checked, so if several match, the last
                // one is selected. With no match the current selection is kept.
                foreach (var item in cboCtl.Items)
                {
                    var cbElement = (IComboBoxElement)item;
                    if (cbElement.Value != null && Convert.ToString(cbElement.Value) ==
                        Convert.ToString(node.Values[0]))
                    {
                        index = cboCtl.Items.IndexOf(cbElement);
                    }
                }

                if (index > -1)
                {
                    cboCtl.SelectedIndex = index;
                    return;
                }
                return;
            }

            RangeSelector trackbarAndComboCtl = null;

            if (c is RangeSelector)
            {
                trackbarAndComboCtl = c as RangeSelector;

                if ((node.Operator == AtomicOperatorEnum.GT) ||
                    (node.Operator == AtomicOperatorEnum.GTE))
                {
                    trackbarAndComboCtl.LowValue = Convert.ToDecimal(node.Values[0]);
                }
                if ((node.Operator == AtomicOperatorEnum.LT) ||
                    (node.Operator == AtomicOperatorEnum.LTE))
                {
                    trackbarAndComboCtl.HighValue = Convert.ToDecimal(node.Values[0]);
                }
                return;
            }

            if (c is TextBox)
            {
                (c as TextBox).Text = node.Values[0].ToString();
                return;
            }

            InBetweenControl inBetWeenCtl = null;

            if (c is InBetweenControl)
            {
                inBetWeenCtl = c as InBetweenControl;

                if ((node.Operator == AtomicOperatorEnum.GT) || (node.Operator == AtomicOperatorEnum.GTE))
                {
                    inBetWeenCtl.ValueEnabled = true;
                    inBetWeenCtl.LowerNullValue = Convert.ToDecimal(node.Values[0]);
                }

                if ((node.Operator == AtomicOperatorEnum.LT) || (node.Operator == AtomicOperatorEnum.LTE))
                {
                    inBetWeenCtl.ValueEnabled = true;
                    inBetWeenCtl.UpperNullValue = Convert.ToDecimal(node.Values[0]);
                }
                return;
            }

            if (c is EnumMultipleSelectionControl)
            {
                var msc = c as EnumMultipleSelectionControl;

                if (node.Operator == AtomicOperatorEnum.INLIST)
                {
                    // An INLIST condition preselects its listed values.
                    msc.Preselect((object[])node.Values);
                    return;
                }

                if (node.Operator == AtomicOperatorEnum.LIKE || node.Operator == AtomicOperatorEnum.NOTLIKE || node.Operator == AtomicOperatorEnum.EQU)
                {
                    // An equality or LIKE condition also preselects its values and passes them to
                    // the editor's Tag when that Tag is a UIFormFilterElement.
                    var dfd = msc.Tag as UIFormFilterElement;

                    msc.Preselect((object[])node.Values);

                    if (dfd != null)
                    {

                        dfd.SetValues((object[])node.Values);
                    }
                }
                return;
            }

            if (c is OpIdSelector)
            {
                ((OpIdSelector)c).LoadAndInit();
                (c as OpIdSelector).FilterNode = node;
                return;
            }

            if (c is DateInterval)
            {
                var di = c as DateInterval;
                // Each call disables the interval first and then enables it again for a recognised
                // bound. A picker value set by an earlier call for the other bound is kept.
                di.ValueEnabled = false;
                if (node.Operator == AtomicOperatorEnum.GT || node.Operator == AtomicOperatorEnum.GTE)
                {
                    di.ValueEnabled = true;
                    di.DtpLeftValue = (DateTime)node.Values[0];
                }

                if (node.Operator == AtomicOperatorEnum.LT || node.Operator == AtomicOperatorEnum.LTE)
                {
                    di.ValueEnabled = true;
                    di.DtpRightValue = (DateTime)node.Values[0];
                }
                return;
            }

            TraceLog.Append(Severity.WARNING, "Illegal control type {0} found when applying user filter preset", c.GetType().FullName);
        }

        /// <summary>
        /// Returns the first editor on any page for a property name, in page order. An OpIdSelector
        /// is found by checking whether it holds the property's definition, and any other editor by
        /// the name of its tagged descriptor's SortProperty. Returns null when nothing matches.
        /// </summary>
        private Control FindControl(BOPropertyDef pdef)
        {
            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                foreach (Control c in pageViewPage.Controls[0].Controls)
                {
                    var osc = c as OpIdSelector;

                    if (osc != null)
                    {
                        if (osc.ContainsPropDef(pdef.Name))
                        {
                            return osc;
                        }
                    }

                    var desc = c.Tag as DashboardFilterItemDescriptor;

                    if (desc != null && desc.SortProperty != null && desc.SortProperty.Name == pdef.Name)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// An empty Control subclass whose instances serve only as a Tag marking operator combos
        /// for ProcessApplyFilter.
        /// </summary>
        class Operator : Control
        {
            public Operator()
            {

            }
        }

        /// <summary>
        /// Clears the text boxes of every interval editor on every page.
        /// </summary>
        private void ResetAllInBetweenControls()
        {
            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                foreach (Control control in pageViewPage.Controls[0].Controls)
                {
                    var inBetweenControl = control as InBetweenControl;
                    if (inBetweenControl != null)
                    {
                        inBetweenControl.ClearTextBoxes();
                    }
                }
            }
        }

        /// <summary>
        /// Searches each page recursively for a control named "operator_" plus the property name,
        /// as given to combos built for non-special items. Returns the first hit or null.
        /// </summary>
        private Control LocateOperator(BOPropertyDef pdef)
        {
            var name = "operator_" + pdef.Name;

            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                var ctls = pageViewPage.Controls.Find(name, true);

                if (ctls.Length > 0)
                {
                    return ctls[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Looks only at the direct children of each page's table, where CreateControls places the
        /// operator combos. Returns the first control with that exact name, or null.
        /// </summary>
        private Control LocateOperator(string name)
        {
            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                foreach (Control c in pageViewPage.Controls[0].Controls)
                {
                    if (c.Name == name)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        private void pbSavePreset_Click(object sender, EventArgs e)
        {
            if (this._manageFiltersButtonClickedEventHandler != null)
                this._manageFiltersButtonClickedEventHandler(this, new EventArgs());
        }

        /// <summary>
        /// Returns the sort criteria of the first sorting panel on the page whose lowered name is
        /// "default", or an empty list when there is no such page or panel.
        /// </summary>
        private List<BOFilterSortCriterion> GetSortProperties()
        {
            var sort = new List<BOFilterSortCriterion>();

            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                if (pageViewPage.Name.ToLower() == "default")
                {
                    foreach (Control c in pageViewPage.Controls[0].Controls)
                    {
                        var sf = c as SortingFields;

                        if (sf != null)
                        {
                            sort = sf.GetSortProperties();
                            break;
                        }
                    }
                    break;
                }
            }

            return sort;
        }

        /// <summary>
        /// Loads preset case statuses into the clsCompetentCRD editor on the "default" page. A
        /// combo selects the entry whose status name equals the first status, and stops at the
        /// first match. A multi-select editor parses every name case-insensitively into its integer
        /// value and preselects them. Enum.Parse throws on a name CmStatusEnum does not define.
        /// </summary>
        private void SetCaseStatus(string[] statuses)
        {
            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                if (pageViewPage.Name.ToLower() == "default")
                {
                    foreach (var c in pageViewPage.Controls[0].Controls)
                    {
                        var ctl = c as Control;

                        var pv = ctl.Tag as DashboardFilterItemDescriptor;

                        if (pv != null)
                        {
                            if (ctl is ComboBox)
                            {
                                var cb = ctl as ComboBox;

                                switch (pv.SpecialItem)
                                {
                                    case DashboardFilterSpecialItem.clsCompetentCRD:

                                        foreach (var li in cb.Items)
                                        {
                                            var elem = li as IComboBoxElement;
                                            var item = elem.Value as CaseStatusItem;

                                            // The "Any" entry carries a null status and is passed
                                            // over.
                                            if (item.Status != null)
                                            {
                                                if (item.Status.Value.ToString() == statuses[0])
                                                {
                                                    cb.SelectedItem = li;
                                                    return;
                                                }
                                            }
                                        }

                                        break;
                                }
                            }
                            else if (ctl is EnumMultipleSelectionControl)
                            {
                                var msc = ctl as EnumMultipleSelectionControl;

                                switch (pv.SpecialItem)
                                {
                                    case DashboardFilterSpecialItem.clsCompetentCRD:
                                        var opt = new List<object>();

                                        foreach (var item in statuses)
                                        {
                                            var evalu = Enum.Parse(typeof(CmStatusEnum), item, true);

                                            if (evalu != null)
                                            {
                                                opt.Add((int)evalu);
                                            }
                                        }

                                        msc.Preselect(opt);

                                        break;
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// True when the property name or its type's name contains "amount" in any letter case, for
        /// example "TotalAmount" or a type named "AmountType".
        /// </summary>
        private bool IsAmount(BOPropertyDef prop)
        {
            var propName = prop.Name.ToLower();
            if (propName.IndexOf("amount") > -1)
                return true;

            propName = prop.TypeDef.Name.ToLower();
            if (propName.IndexOf("amount") > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Hands the preset's filter to the first sorting panel on the "default" page, if there is
        /// one.
        /// </summary>
        private void SetSortProperties(BOFilter bof)
        {
            foreach (RadPageViewPage pageViewPage in this.mainPageView1.Pages)
            {
                if (pageViewPage.Name.ToLower() == "default")
                {
                    foreach (var c in pageViewPage.Controls[0].Controls)
                    {
                        var sf = c as SortingFields;

                        if (sf != null)
                        {
                            sf.Set(bof);
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from the messaging layer's user filters. It selects those
        /// targeting this dashboard's entity, whose TargetPostfix equals the dashboard name and
        /// whose task is DashboardFilter.
        /// </summary>
        private IEnumerable<UserFilter> MyPresets
        {
            get
            {
                return Messaging.UserFilters.FindAll(i =>
                    i.TargetEntity == this._descriptor.EntityFocus.Name && i.TargetPostfix == this._descriptor.Name && i.Task == UserFilterTask.DashboardFilter);
            }
        }

        /// <summary>
        /// Asks the host to rebuild the pane after Reset cleared it. Throws when no callback is
        /// set.
        /// </summary>
        private void ResetDashboardFilter()
        {
            if (this.RefreshDashboardDescription != null)
                this.RefreshDashboardDescription();
            else throw new Exception("RefreshDashboardDescription cannot be null!");
        }

        /// <summary>
        /// ApplyFilter's signature: it takes the built arguments and returns the filter produced
        /// from them.
        /// </summary>
        public delegate BOFilter DelegateApplyFilter(FilterEventArgs args);

        /// <summary>
        /// Forgets the recorded preset and rebuilds the pages like the reset button does, but does
        /// not apply the now-empty filter. That waits until Apply is pressed.
        /// </summary>
        private void btnClearFilterOnly_Click(object sender, EventArgs e)
        {
            this.UpdateLatestFilterSelected(null);
            this.Reset();
        }
    }
}
