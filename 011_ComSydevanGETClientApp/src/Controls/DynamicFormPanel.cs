/*
 * Shows a UIFormFilter as a table with one row per element: a label, an operator (a fixed label
 * or, for dynamic operators, a combo box) and a value prompt from UIControlFactory, under a
 * radio-button header per group when there are several groups. Setting UIFilter raises
 * evtFilterChanged, which clears and rebuilds every control; setting IsAdvanced raises
 * evtIsAdvancedChanged, which shows or hides rows. AddControl records each cell's unsplit position
 * so SetWidth can later move rows from the split point onward into columns three to five. Handlers
 * copy user input back into the filter elements, and Filter builds a BOFilter from them.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.Utilities;

#endregion

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// That panel display a UIFormFilter object.
    /// </summary>
    internal sealed class DynamicFormPanel : TableLayoutPanel,IFilterControl
    {
        #region events
        /// <summary>
        /// Raised by the IsAdvanced setter; the constructor subscribes OnAdvancedChanged, which
        /// applies the row visibility.
        /// </summary>
        public event EventHandler evtIsAdvancedChanged;
        /// <summary>
        /// Raised only when a group's radio button becomes checked, after UIFilter.SelectGroup has
        /// recorded that group.
        /// </summary>
        public event EventHandler evtSelectedGroupChanged;
        /// <summary>
        /// Raised by the UIFilter setter; the constructor subscribes OnFilterChanged so each new
        /// filter rebuilds all controls.
        /// </summary>
        public event EventHandler evtFilterChanged;
        #endregion

        public Action<Size> ActionResizeWindow;

        #region private fields
        /// <summary>
        /// Source of groups and elements for BuildSubComponents; it stays null after the
        /// parameterless constructor, and then no rows are built.
        /// </summary>
        private UIFormFilter _filter; // the filter to display
        /// <summary>
        /// Read by OnAdvancedChanged: when true every row is visible, when false the rows of
        /// advanced elements are hidden.
        /// </summary>
        private bool _advanced; // tells if we have to display the advanced controls
        /// <summary>
        /// Value prompts in build order, used by Reset; an element whose prompt could not be
        /// created is not added here.
        /// </summary>
        private List<Control> _fields; // fields
        /// <summary>
        /// Reset puts each of these combos back on its first entry.
        /// </summary>
        private List<Control> _freeOps; // operators that are not attached to any value prompt (dynamic mode only)
        /// <summary>
        /// One tooltip shared by all element labels, carrying the translated property description
        /// wrapped at 60 characters.
        /// </summary>
        private ToolTip _tt;
        /// <summary>
        /// Unsplit cell of each control, in the order AddControl added them; SetWidth relies on
        /// this order matching the Controls collection.
        /// </summary>
        private List<TableLayoutPanelCellPosition> _originPostitionList;
        #endregion
        //
        // resize policy
        //
        private int _noRowsToTwoColumns = 0;
        private int _minRowsForSplitTable = 10;
        /// <summary>
        /// Rows of the unsplit layout: one per element plus one per group header when there is more
        /// than one group; the trailing notice label sits one row below them.
        /// </summary>
        private int _nrows = 0;

        /// <summary>
        /// construct a filter panel. Instantiate an empty filterpanel with the standard mode by default.
        /// </summary>
        public DynamicFormPanel()
        {
            // Wiring the panel's own events to its handlers means the property setters on this
            // instance drive the rebuild and visibility passes.
            evtIsAdvancedChanged += OnAdvancedChanged;
            evtFilterChanged += OnFilterChanged;
            Resize += OnResize;
            // Double buffering reduces flicker when OnResize invalidates the panel.
            DoubleBuffered = true;
            _fields = new List<Control>();
            _freeOps = new List<Control>();
            _tt = new ToolTip();
            _tt.ShowAlways = true;
            _tt.IsBalloon = false;
            _minRowsForSplitTable = 10;
            _noRowsToTwoColumns = 0;
            _nrows = 0;
        }

        /// <summary>
        /// Looks up UI text by key through the shared UIDictionary instance; headers, labels and
        /// operator texts all go through it.
        /// </summary>
        private string _T(string key)
        {
            return UIDictionary.Instance.Translate(key);
        }

        /// <summary>
        /// resize form handler
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            // Only requests a repaint; the column layout is changed by SetWidth, not here.
            Invalidate();
        }

        /// <summary>
        /// construct a filter panel. Instantiate a filterpanel with the passed filter and the passed advanced mode
        /// </summary>
        /// <param name="filter">UIFormFilter to display</param>
        /// <param name="isAdvanced">true: advanced controls are visible by default</param>
        public DynamicFormPanel(UIFormFilter filter, bool isAdvanced)
            : this()
        {
            // Unlike the parameterless constructor, this one needs a filter because it builds the
            // controls at once.
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            _filter = filter;
            _advanced = isAdvanced;
            // The mode is stored but the visibility pass is not run here, so rows of advanced
            // elements stay visible until IsAdvanced is set.
            BuildSubComponents();
        }

        /// <summary>
        /// replaces the current UIFormFilter object
        /// </summary>
        /// <param name="filter">the target new UIFormFilter object</param>
        /// <param name="advanced">true: the advanced mode is activated</param>
        public void SetFilter(UIFormFilter filter, bool advanced)
        {
            // The filter is set first so the rebuild happens before IsAdvanced runs its visibility
            // pass over the new controls; the IsAdvanced setter raises its event even when the
            // value is unchanged.
            UIFilter = filter;
            IsAdvanced = advanced;
        }

        /// <summary>
        /// Applies a filter preset given as parameter. 
        /// </summary>
        /// <param name="bof"></param>
        /// <remarks>the filter object must be of the same type as the present filter fields</remarks>
        public void ApplyUserPreset(BOFilter bof)
        {
            // A preset applies only when it has a root condition and its business-object type name
            // equals the filter's target definition name; a null preset is ignored without a log
            // entry.
            if (bof != null && bof.RootCondition != null && bof.BOType.Name == _filter.TargetBODefName)
            {
                // The text boxes of each InBetweenControl among the direct children are emptied
                // first, so earlier values do not remain beside the preset's values.
                ResetAllInBetweenControls();
                // The condition tree is handed to UserFilterHelper together with three callbacks
                // of this panel: finding the value control for a property, finding its operator
                // control, and writing a node onto a found control.
                UserFilterHelper.ApplyUserPreset(bof.RootCondition, LocateControl, LocateOperator, ApplyToControl);
            }
            else if(bof != null)
            {
                TraceLog.Append(Severity.Warning, "Selected user filter preset \"{0}\" is null, has an invalid BO type or has no root condition");
            }
        }

        /// <summary>
        /// Called after each control was found and after it was instantiated during preset
        /// </summary>
        /// <param name="c"></param>
        /// <param name="node"></param>
        public void ApplyToControl(Control c, BOAtomicFilterNode node)
        {
            // Writing the node's values onto the control is left to UIControlFactory, the same
            // factory that builds these controls.
            UIControlFactory.ApplyFilterNodeOnControl(c, node);
        }

        public Control LocateControl(BOPropertyDef pdef)
        {
            string name = "";

            // Merged selector elements have no "field" control of their own, so the shared
            // OpIdSelector is checked first; ContainsKey looks only at direct children by name.
            if (Controls.ContainsKey("OpIdSelector"))
            {
                OpIdSelector opId;
                opId = Controls.Find("OpIdSelector", true)[0] as OpIdSelector;
                if (opId != null && opId.ContainsPropDef(pdef.Name))
                {
                    return opId;
                }
            }

            // determines field name
            name = "field" + pdef.Name;
            // Otherwise the prompt is found by the "field" prefix plus property name set in
            // BuildSubComponents; null is returned when no such control exists, e.g. after its
            // creation failed.
            if (Controls.Find(name, true) is Control[] found && found.Length > 0)
            {
                return found[0];
            }
            return null;
        }

        /// <summary>
        /// Walks the panel's direct children and clears the text boxes of each InBetweenControl
        /// among them.
        /// </summary>
        private void ResetAllInBetweenControls()
        {
            foreach (Control ctrl in Controls)
            {
                if (ctrl is InBetweenControl ic)
                {
                    ic.ClearTextBoxes();
                }
            }
        }
        public Control LocateOperator(BOPropertyDef pdef)
        {
            // The name matches both the dynamic operator combo and the fixed operator label, so
            // the result may be a Label rather than a ComboBox.
            string _name = "operator_" + pdef.Name;
            if (Controls.Find(_name, true) is Control[] found && found.Length > 0)
            {
                return found[0];
            }
            return null;
        }
        #region public interface


        #region Public Properties

        [Browsable(false)]
        public UIFormFilter UIFilter
        {
            get => _filter;
            // Assigning null also raises the event; OnFilterChanged then clears all controls and
            // builds nothing.
            set
            {
                _filter = value;
                if (evtFilterChanged != null)
                {
                    evtFilterChanged(this, new EventArgs()); // force filter recomposition
                }

            }
        }

        [Browsable(false)]
        public UIFormFilterGroup SelectedGroup => UIFilter.SelectedGroup;

        public int CountProperties => _filter.CountProperties;

        #endregion
        #region Public Methods
        /// <summary>
        /// A new BOFilter is generated from the current element values on each read.
        /// </summary>
        public BOFilter Filter => _filter.GenerateBOFilter();

        /// <summary>
        /// Reset all filter fields
        /// </summary>
        public void Reset()
        {
            //
            // we do not apply the filter, we just reset all the input controls
            //
            //
            // reset the fields
            //
            UIFormFilterElement tmp;
            // Each prompt is handed to UIControlFactory.ResetValue; the filter object is not
            // changed directly here.
            foreach (Control ctrl in _fields)
            {
                tmp = (UIFormFilterElement)Tag;
                UIControlFactory.ResetValue(ctrl);
            }
            //
            // reset the free operators
            //
            ComboBox co;
            // Dynamic operator combos go back to their first entry, the same entry the text-change
            // handler picks for an empty prompt.
            foreach (Control op in _freeOps)
            {
                co = op as ComboBox;
                co.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns or sets the advanced view properties of the filter.
        /// </summary>
        [Browsable(false)]
        public bool IsAdvanced
        {
            get => _advanced;
            set
            {
                // The event is raised on every assignment, even with the same value, so the
                // visibility pass always runs again.
                _advanced = value;
                if (evtIsAdvancedChanged != null)
                {
                    evtIsAdvancedChanged(this, new EventArgs());
                }
            }
        }

        #endregion
        #endregion
        #region GUI component elements handling

        private void OnGroupSelectionChanged(object sender, EventArgs args)
        {
            // Layout is suspended while many controls change state so the table is laid out once
            // at ResumeLayout.
            this.SuspendLayout();
            // The handler fires for the button being unchecked as well as for the one being
            // checked, so one handler disables the old group's rows and enables the new group's.
            RadioButton _rb = (RadioButton)sender;
            UIFormFilterGroup myGroup = (UIFormFilterGroup)_rb.Tag;
            bool enabled = _rb.Checked;
            if(myGroup == null)
            {
                throw new UserInterfaceException(Resources._uex_GROUPISNULL);
            }
            //
            // we disable / enable all corresponding components
            //
            foreach (Control groupCtrl in Controls)
            {
                // Element labels carry their group as Tag; the operator and prompt one and two
                // columns to the right of a label follow it, which also holds in the right half of
                // a split table.
                if (groupCtrl is Label && groupCtrl.Tag == _rb.Tag)
                {
                    int fieldColumn = GetColumn(groupCtrl);
                    int fieldRowIndex = GetRow(groupCtrl);
                    groupCtrl.Enabled = enabled;
                    for (int k = 1; k <= 2; k++)
                    {
                        Control rowCtrl = GetControlFromPosition(fieldColumn + k, fieldRowIndex);
                        if (rowCtrl != null)
                        {
                            rowCtrl.Enabled = enabled;
                        }
                    }
                }
                else if (groupCtrl is OpIdSelector && groupCtrl.Tag is List<UIFormFilterElement> merged)
                {
                    foreach (UIFormFilterElement groupElmt in myGroup.Values)
                    {
                        if (merged.Contains(groupElmt))
                        {
                            groupCtrl.Enabled = enabled;
                            break;
                        }
                    }
                }
            }
            this.ResumeLayout();

            // Only the newly checked button updates the filter's selected group and notifies
            // listeners.
            if (_rb.Checked)
            {
                UIFilter.SelectGroup(myGroup);
                if (evtSelectedGroupChanged != null)
                {
                    evtSelectedGroupChanged(this, new EventArgs()); // the new selected group changed
                }
            }
        }

        private void OnAdvancedChanged(object sender, EventArgs args)
        {
            this.SuspendLayout();

            // locates field lines to be changed
            int row;
            bool shallView;
            UIFormFilterElement element;
            // Only the value prompts sit in column 2, or 5 in the right half of a split table; the
            // label and operator in the two columns before it on the same row follow the prompt's
            // visibility.
            foreach (Control ctrl in Controls)
            {
                int column = GetColumn(ctrl);
                if (column == 2 || column == 5)
                {
                    row = GetRow(ctrl);
                    element = (UIFormFilterElement)ctrl.Tag;
                    // Same as IsAdvanced || !element.IsAdvanced; e.g. in standard mode (IsAdvanced
                    // false) an element with IsAdvanced true gives false, so its row is hidden.
                    shallView = (IsAdvanced ? true : element.IsAdvanced ? false : true);
                    ctrl.Visible = shallView;
                    // Label and operator are expected at column - 2 and column - 1 of the same
                    // row, where AddControl places them.
                    GetControlFromPosition(column - 2, row).Visible = shallView;
                    GetControlFromPosition(column - 1, row).Visible = shallView;
                }
            }

            this.ResumeLayout();

            // The mode is also stored on the filter object itself when one is set.
            if (UIFilter != null)
                UIFilter.DisplayMode = IsAdvanced ? FilterDisplayMode.Advanced : FilterDisplayMode.Standard;
        }

        /// <summary>
        /// forces complete rebuild
        /// </summary>
        public void OnFilterChanged(object sender, EventArgs e)
        {
            // All controls are removed before rebuilding, so a null filter leaves the panel empty.
            Controls.Clear();
            if (UIFilter == null) return;
            BuildSubComponents();
        }


        /// <summary>
        /// handles the text box changes
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            // Prompts are tagged with their element in BuildSubComponents;
            // UIControlFactory.MapValue copies the control's current value into that element.
            Control ctrl = (Control)sender;
            UIFormFilterElement element = (UIFormFilterElement)ctrl.Tag;
            if (element == null)
            {
                throw new UserInterfaceException(Resources._uex_ELMTISNULL);
            }

            UIControlFactory.MapValue(ctrl, element);
        }
        #endregion

        #region gui initialization

        /// <summary>
        /// Granular composition of the interface
        /// </summary>
        private void BuildSubComponents()
        {
            // The lists and recorded positions start fresh so they describe only the controls
            // built in this pass.
            _fields.Clear();
            _freeOps.Clear();
            _originPostitionList = new List<TableLayoutPanelCellPosition>();
            _nrows = 0;

            SuspendLayout();
            if (_filter == null) return; // no filter to build controls from
            // One bold font is shared by group headers and advanced-element labels.
            Font bold = new Font(Font, FontStyle.Bold);

            RadioButton firstRB = null;
            foreach (UIFormFilterGroup filterGroup in _filter)
            {
                // Example: two groups with 3 and 5 elements give 2 header rows plus 8 element
                // rows, so _nrows is 10; a single group of 4 elements gives 4.
                _nrows += (_filter.Count > 1 ? 1 : 0) + filterGroup.Count;
            }
            RowCount = _nrows;
            // Tables under 14 rows are never split.
            if (_nrows < 14) _noRowsToTwoColumns = 0;

            RadioButton _rb;
            int _i = 0;
            int groupNum = 1;
            // Becomes true only for a single group; it then also serves as the initial Enabled
            // state of labels, operators and prompts, since no radio button will enable them.
            bool skipGroupLabels = false;
            Control _ctrl = null;
            // Missing row styles are added up to the row count and the trailing label's row (Mono gives
            // the free height to the last styled row); an extra one is added otherwise.
            if (RowStyles.Count < _nrows)
            {
                for (int kk = RowStyles.Count; kk <= _nrows; kk++)
                {
                    RowStyles.Add(new RowStyle(SizeType.AutoSize));
                }
            }
            else
            {
                RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }


            int maxLabelWidth = 0;
            foreach (UIFormFilterGroup myGroup in _filter)
            {
                // The row at the start of each group, header or first element, gets auto sizing.
                RowStyles[_i].SizeType = SizeType.AutoSize;

                if (_filter.Count > 1) // widget displayed only when there are more than 1 group
                {
                    // Groups label
                    _rb = new RadioButton();
                    _rb.Font = bold;
                    if (myGroup.Name != null)
                    {
                        _rb.Text = _T(myGroup.Name);
                    }
                    else
                    {
                        // Unnamed groups are numbered from 1 in order of appearance, through a
                        // translated format string.
                        _rb.Text = string.Format(_T("m_FilterGroup"), groupNum++);
                    }

                    _rb.AutoSize = false;
                    _rb.Dock = DockStyle.Fill;
                    _rb.BackColor = Color.LightSteelBlue;
                    _rb.ForeColor = Color.White;
                    _rb.Padding = new Padding(10, 0, 0, 0);
                    _rb.Margin = new Padding(0);
                    _rb.Tag = myGroup; // tag each component with its group
                    _rb.AutoSize = true;


                    _rb.CheckedChanged += OnGroupSelectionChanged;
                    // The header spans the label, operator and prompt columns.
                    AddControl(_rb, 0, _i);
                    SetColumnSpan(_rb, 3, _i);
                    // Only the first header is kept; once all rows exist it is checked, which
                    // raises CheckedChanged and enables that group's rows.
                    if (firstRB == null)
                    {
                        firstRB = _rb;
                    }
                    _i++;
                }
                else
                {
                    skipGroupLabels = true;
                }


                foreach (UIFormFilterElement elmt in myGroup.Values) // generates elmt controls
                {
                    //
                    // special case: opIdSelector controls (checkboxtree <=> optionSet and not comboBoxes)
                    // must be merged to operate a single control only
                    //
                    switch (elmt.ControlClassName)
                    {
                        case "OpIdSelector":
                            // we verify if the control was already created
                            Control[] found;
                            OpIdSelector opIdSelector;
                            // Searches direct children by name: the first such element creates the
                            // selector, later ones add their property definition and element to
                            // it, so the control sits only on the first element's row.
                            found = Controls.Find("OpIdSelector", false);
                            if (found.Length > 0)
                            {
                                opIdSelector = found[0] as OpIdSelector;
                                opIdSelector.BOPropertiesDef.Add(elmt.PropertyDef);
                                (opIdSelector.Tag as List<UIFormFilterElement>).Add(elmt);
                            }
                            else
                            {
                                // we create the OpIdSelector
                                opIdSelector = new OpIdSelector(false);
                                // The Tag holds the list of merged elements, read by
                                // OnGroupSelectionChanged, LocateControl's caller chain and
                                // OnOpIdSelector_SelectionChanged.
                                opIdSelector.Tag = new List<UIFormFilterElement>(new UIFormFilterElement[] { elmt });
                                opIdSelector.BOPropertiesDef.Add(elmt.PropertyDef);
                                opIdSelector.SelectionChanged += OnOpIdSelector_SelectionChanged;
                                _ctrl = opIdSelector;
                                _ctrl.Name = "OpIdSelector";
                                // It starts enabled only when there is a single group; otherwise
                                // it follows the selection of a group holding one of its elements.
                                _ctrl.Enabled = skipGroupLabels;
                                _ctrl.Margin = new Padding(3, 0, 0, 0);
                                _ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                                _ctrl.Dock = DockStyle.Fill;
                                AddControl(_ctrl, 0, _i);
                                SetColumnSpan(_ctrl, 3, _i);
                            }
                            break;

                        default:
                            EventHandler tb_TextChangedHandle = null;

                            Label _lbl = new Label();
                            // Labels of advanced elements are bold, marking the rows that standard
                            // mode hides.
                            if (elmt.IsAdvanced)
                            {
                                _lbl.Font = bold;
                            }
                            // we determine label text
                            string _text;
                            // Label text comes from a "translkey" parameter when given, else an
                            // entity or relation caption for the ID property, else the property's
                            // own caption key.
                            if (elmt.ParametersList.ContainsKey("translkey"))
                            {
                                _text = _T(elmt.ParametersList["translkey"]);
                            }
                            else if (elmt.PropertyDef == BOPropertyDef.ID)
                            {
                                if (myGroup.OwnerFilter.TargetBODef is BOEntityDef)
                                {
                                    _text = _T("m_entity_" + myGroup.OwnerFilter.TargetBODefName);
                                }
                                else
                                {
                                    _text = _T("m_relation_" + myGroup.OwnerFilter.TargetBODefName);
                                }
                            }
                            else
                            {
                                _text = _T("m_property_" + elmt.PropertyName);
                            }

                            _lbl.Text = _text;
                            _lbl.Anchor = AnchorStyles.Left;
                            _lbl.AutoSize = true;
                            _lbl.Tag = myGroup;
                            _lbl.TextAlign = ContentAlignment.MiddleRight;
                            _lbl.Enabled = skipGroupLabels;
                            _tt.SetToolTip(_lbl, Util.AddLineFeeds(_T("m_propdesc_" + elmt.PropertyName), 60));
                            AddControl(_lbl, 0, _i);
                            maxLabelWidth = _lbl.Width > maxLabelWidth ? _lbl.Width : maxLabelWidth;

                            // if it's a dynamic operator, we add a combobox
                            if (elmt.DynamicOperator)
                            {
                                ComboBox _co = GenericFilterControl.GetOperatorDynamicComboBox(AtomicOperatorEnum.None, true, AtomicOperatorEnum.FreeText, elmt.PropertyDef.IndexType);
                                _co.Name = "operator_" + elmt.PropertyName;
                                // The combo is tagged with its element so
                                // OnOperatorComboSelectionChanged can write the chosen operator
                                // into it.
                                _co.Tag = elmt;
                                // The handler is run once by hand before subscribing, so the
                                // element's Operator matches the combo's initial selection even if
                                // the user never changes it.
                                OnOperatorComboSelectionChanged(_co, new EventArgs());
                                _co.SelectedValueChanged += OnOperatorComboSelectionChanged;
                                AddControl(_co, 1, _i);
                                _freeOps.Add(_co);
                            }
                            else // fixed operator, we add a label
                            {
                                Label _op = new Label();
                                _op.Text = _T("m_operator_" + elmt.Operator.ToString());
                                _op.Anchor = AnchorStyles.None;
                                _op.AutoSize = true;
                                _op.TextAlign = ContentAlignment.MiddleRight;
                                _op.Enabled = skipGroupLabels;
                                // The fixed label gets the same name a dynamic combo would, so
                                // LocateOperator finds either kind.
                                _op.Name = "operator_" + elmt.PropertyName;
                                AddControl(_op, 1, _i);
                            }

                            // we create the value prompt (textbox, combobox, datepicker...)
                            _ctrl = null;
                            try
                            {
                                // The prompt is created with OnValueChanged passed as its change
                                // handler and the label text passed along.
                                _ctrl = UIControlFactory.CreateControl(elmt, OnValueChanged, _text);
                            }
                            catch (Exception e)
                            {
                                TraceLog.Append(Severity.Error, e);
                                TraceLog.Append(Severity.Warning, "Control skipped: {0}", new object[] { elmt });
                                // When the value prompt cannot be created the element is not added
                                // to the fields; the row counter still advances because its label
                                // and operator are already in the table.
                                _i++;
                                continue; 
                            }
                        
                            // The operator picked when typing starts defaults to "contains" and
                            // can be set by a "cb" parameter, lowercased so it compares with the
                            // lowercased item values.
                            string defautCb = elmt.ParametersList.ContainsKey("cb") ?
                                elmt.ParametersList["cb"].ToLower() : "contains";

                           
                            if (_ctrl is TextBox t)
                            {
                                if (tb_TextChangedHandle == null)
                                {
                                    // The operator control of the same property is looked up by
                                    // name on every change; when it is a fixed Label nothing
                                    // happens.
                                    tb_TextChangedHandle = (sender, e) =>
                                        {
                                            TextBox tb = (TextBox)sender;
                                            string _name = "operator_" + elmt.PropertyName;
                                            if (Controls.ContainsKey(_name))
                                            {
                                                if(Controls.Find(_name, true)[0] is ComboBox cb)
                                                {
                                                    // Emptying the text puts the operator combo back on
                                                    // its first entry.
                                                    if (string.IsNullOrEmpty(tb.Text))
                                                    {
                                                        cb.SelectedIndex = 0 ;
                                                    }
                                                    else
                                                    {
                                                        // Typing changes the operator only while it still
                                                        // sits on the first entry, so an operator the user
                                                        // picked is kept.
                                                        if (cb.SelectedIndex == 0)
                                                        {
                                                            foreach (ComboBoxElement cbe in cb.Items)
                                                            {
                                                                // Example: with no "cb" parameter the entry whose
                                                                // value lowercases to "contains" is selected; if no
                                                                // entry matches, index 1 is used.
                                                                if (cbe.Value != null && cbe.Value.ToString().ToLower() == defautCb)
                                                                {
                                                                    cb.SelectedItem = cbe;
                                                                    break;
                                                                }
                                                            }
                                                            if (cb.SelectedIndex == 0)
                                                            {
                                                                cb.SelectedIndex = 1;
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        };
                                }
                                t.TextChanged += tb_TextChangedHandle;
                            }
                            // The "field" prefix is what LocateControl searches for.
                            _ctrl.Name = "field" + elmt.PropertyName;
                            _ctrl.Tag = elmt;
                            _ctrl.Enabled = skipGroupLabels;
                            _ctrl.Margin = new Padding(3);
                            _ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                            _ctrl.Dock = DockStyle.Fill;
                            AddControl(_ctrl, 2, _i);
                            break;
                    }
                    _fields.Add(_ctrl);
                    // Every element advances the row, so each merged OpIdSelector element after
                    // the first leaves an empty row.
                    _i++;
                }
            }

            //
            // we set the first radiobutton to be checked
            //
            if (firstRB != null) firstRB.Checked = true;

            // if no filter element, we add a notification label
            Label _l = new Label();
            // The label is always added below the last row but gets its gray notice text only when
            // no row was produced; otherwise it stays empty.
            if (_i == 0)
            {
                _l.Text = _T("m_NoSearchCriterionAvailable");
                _l.ForeColor = Color.Gray;
                _l.AutoSize = true;
                _l.TextAlign = ContentAlignment.MiddleLeft;
                _l.Anchor = AnchorStyles.None;
            }
            // Its row is _i, one past the last element row, which the extra row style added above
            // covers.
            AddControl(_l, 0, _i);
            SetColumnSpan(_l, 3, _i);

            ResumeLayout();
        }

        private void OnOpIdSelector_SelectionChanged(object sender, EventArgs e)
        {

            // Every element merged into this selector is refreshed, not only the one whose
            // property changed.
            OpIdSelector selector = sender as OpIdSelector;
            // for each filter element in that control
            foreach (UIFormFilterElement elmt in selector.Tag as List<UIFormFilterElement>)
            {
                // Each element's values are replaced by the selection for its own property; a null
                // result leaves them empty.
                object[] newValues = selector.SelectedValues(elmt.PropertyDef);
                elmt.Values.Clear();
                if (newValues != null)
                {
                    elmt.Values.AddRange(newValues);
                }
            }
        }
        /// <summary>
        /// shows the newly selected operator filter in the associated filter structure (optiion only) in the dynamic operator mode
        /// </summary>
        private void OnOperatorComboSelectionChanged(object sender, EventArgs e)
        {
            ComboBox _CB = sender as ComboBox;
            ComboBoxElement _CBE = _CB.SelectedItem as ComboBoxElement;
            UIFormFilterElement _tag = _CB.Tag as UIFormFilterElement;
            // With no selected item the element keeps its previous operator.
            if (_CBE != null)
            {
                // The combo items carry AtomicOperatorEnum values, written straight into the
                // element's Operator.
                _tag.Operator = (AtomicOperatorEnum)_CBE.Value;
            }
        }
        #endregion
        /// <summary>
        /// Records the unsplit position before applying the split last computed by SetWidth, so
        /// later width changes can recompute every cell.
        /// </summary>
        private void AddControl(Control c, int column, int row)
        {
            //
            // we split the table if necessary
            //
            _originPostitionList.Add(new TableLayoutPanelCellPosition(column, row));
            // Example: with _noRowsToTwoColumns at 10, a prompt asked for at column 2, row 13
            // lands at column 5, row 3, while its recorded position stays column 2, row 13.
            if (_noRowsToTwoColumns > 0 && row >= _noRowsToTwoColumns)
            {
                row -= _noRowsToTwoColumns;
                column += 3;
            }

            Controls.Add(c, column, row);
        }

        /// <summary>
        /// The column argument is used as the span count; for rows at or past the split point it is
        /// raised by three before being applied.
        /// </summary>
        private void SetColumnSpan(Control c, int column, int row)
        {

            if (_noRowsToTwoColumns > 0 && row >= _noRowsToTwoColumns)
            {
                column += 3;
                
            }
            base.SetColumnSpan(c, column);
        }

        /// <summary>
        /// Under 14 rows the table stays at three columns; otherwise it uses six columns from a
        /// width of 920 upward and three below, recomputes the split and moves every control to
        /// match.
        /// </summary>
        public void SetWidth(int width)
        {
            if (_nrows < 14)
            {
                if (ColumnCount != 3)
                {
                    ColumnStyles.Clear();
                    ColumnCount = 3;
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                }
            }
            else
            {
                ColumnStyles.Clear();
                if (width < 920)
                {
                    ColumnCount = 3;
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                }
                else
                {
                    ColumnCount = 6;
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                    ColumnStyles.Add(new ColumnStyle());
                }


                if (ColumnCount == 6)
                {
                    // Example: 20 rows give a split at row 10, so rows 10 to 19 move to the right
                    // half as rows 0 to 9.
                    _noRowsToTwoColumns = _nrows / 2;
                }
                else
                {
                    _noRowsToTwoColumns = 0;
                }

                // Positions are applied by index, so they are used only when every child was
                // placed through AddControl; otherwise the current cells are kept.
                if (Controls.Count != _originPostitionList.Count)
                {
                    return;
                }


                SuspendLayout();

                int i = 0;
                // Controls keeps the order in which AddControl added children, which is the order
                // of _originPostitionList.
                foreach (Control ctrl in Controls)
                {
                    TableLayoutPanelCellPosition cp = _originPostitionList[i++];
                    TableLayoutPanelCellPosition cp_new = new TableLayoutPanelCellPosition(cp.Column, cp.Row);

                    // split the table
                    if (_noRowsToTwoColumns > 0 && cp_new.Row >= _noRowsToTwoColumns)
                    {
                        // New cells are always derived from the unsplit ones, so switching back to
                        // three columns restores the original layout.
                        cp_new.Row = cp_new.Row - _noRowsToTwoColumns;
                        cp_new.Column = cp_new.Column + 3;
                    }
                    SetCellPosition(ctrl, cp_new);
                }
                ResumeLayout();
            }
        }
    }
}
