/*
 * Builds a filter editor as a grid of rows in a six-column TableLayoutPanel: column 0 holds a
 * property picker, column 1 an operator combo, column 2 a value control, columns 3 and 4 the clear
 * and delete buttons, and column 5 the add button, which always sits on the last row. A row fills
 * from left to right. Choosing a property locks the picker and adds an operator combo; committing
 * an operator locks the combo and adds a value control that suits the property's base type and the
 * operator. The field topRow is the index of the last row in use, and the add, delete and Reset
 * paths keep it in step with the panel. GetFilter walks rows 0 to topRow and turns each complete
 * row into a filter node, and LoadTemplate rebuilds the grid and fills it from a template file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.Config;
using System.Drawing;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Any change of Definition clears the grid and starts again from a single empty row, so rows
    /// never mix properties of two definitions.
    /// </summary>
    internal class GenericFilterControl : GETUserControl, IFilterControl
    {
        /// <summary>
        /// The constructor subscribes OnDefinitionChanged to this event, so it is never null when
        /// the Definition setter invokes it directly; outside subscribers are notified after that
        /// handler has run Reset.
        /// </summary>
        public event EventHandler evtDefinitionChanged;
        /// <summary>
        /// Index of the last row in use, where the add button sits in column 5; -1 means no rows
        /// exist, either before the first InitializePanel or while the definition is null.
        /// </summary>
        private int topRow = -1;

        /// <summary>
        /// Type whose properties every picker offers; while it is null, InitializePanel builds
        /// nothing and the panel stays empty.
        /// </summary>
        private BODef definition;
        /// <summary>
        /// Kept after LoadTemplate; only its TypeDef and Rows are read.
        /// </summary>
        DynamicFormTemplate template;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tablePanel;

        public GenericFilterControl()
        {
            InitializeComponent();
            // This subscription must exist before the chained constructor assigns Definition,
            // because the setter invokes the event without a null check and would otherwise throw.
            evtDefinitionChanged += new EventHandler(OnDefinitionChanged);
        }

        /// <summary>
        /// this() runs first, so the panel and the subscription are in place when the setter fires
        /// and Reset builds row 0.
        /// </summary>
        public GenericFilterControl(BODef definition)
            : this()
        {
            this.Definition = definition;
        }

        /// <summary>
        /// Handed to each picker when AddPicker creates it, so a new collection only affects rows
        /// created afterwards; existing pickers keep the reference they were given.
        /// </summary>
        private ICollection<BOPropertyDef> onlythese;

        public ICollection<BOPropertyDef> OnlyTheseProperties
        {
            get
            {
                return onlythese;
            }
            set
            {
                onlythese = value;
            }
        }

        public Com.Sydevan.GET.BusinessLayer.Dictionary.BODef Definition
        {
            get { return definition; }
            set
            {
                // Assigning the same reference keeps the current rows; any other value, null
                // included, raises the event and so clears every row through Reset.
                if (definition == value) return;
                definition = value;
                evtDefinitionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Only row 0's picker receives this as its onlyindexed flag; rows added later always pass
        /// false, and a change takes effect at the next Reset.
        /// </summary>
        private bool firstFieldIndexed = true;
        [DefaultValue(true)]
        public bool FirstFieldIndexed {
            get { return firstFieldIndexed; }
            set { firstFieldIndexed = value; }
        }

        private void OnDefinitionChanged(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Expects topRow to be -1, as Reset leaves it, so that AddAddButton creates a fresh add
        /// button at row 0 instead of moving one. Row 0's delete button comes out disabled because
        /// only one row exists.
        /// </summary>
        private void InitializePanel()
        {
            if (definition == null) return;
            AddPicker(0, firstFieldIndexed);
            AddClearButton(0);
            AddDeleteButton(0);
            AddAddButton();
        }

        /// <summary>
        /// Has two modes. With rows present, it takes the next row index from CreateNewRow, moves
        /// the existing add button there and advances topRow, so callers then fill the other
        /// columns at the new topRow. With no rows, it creates the button at cell (5, 0).
        /// </summary>
        private void AddAddButton()
        {
            int r;
            if (topRow >= 0)
            {
                r = CreateNewRow();
                // Relies on the add button being at column 5 of topRow, which every path that
                // changes rows keeps true.
                Button oldbutton = tablePanel.GetControlFromPosition(5, topRow) as Button;
                tablePanel.SetRow(oldbutton, r);
                topRow = r;
                return;
            }

            Button addButton = new Button();
            addButton.Name = "AddButton";
            addButton.Width = addButton.Height = 25;
            addButton.Image = GeneralResources.plus;
            addButton.TextImageRelation = TextImageRelation.Overlay;
            addButton.Text = string.Empty;
            addButton.Click += new EventHandler(OnAddButtonClicked);
            tablePanel.Controls.Add(addButton,5,0);
            topRow = 0;
        }

        /// <summary>
        /// Reuses a spare panel row when RowCount already exceeds topRow + 1, because deleting and
        /// Reset move or clear controls but never lower RowCount. Example: RowCount 1 and topRow 0
        /// gives 1 &lt; 2, so RowCount grows to 2 and 1 is returned; after deletions, RowCount 3
        /// and topRow 0 simply returns 1.
        /// </summary>
        private int CreateNewRow()
        {
             if (tablePanel.RowCount < topRow + 2)
            {
                tablePanel.RowCount++;
                tablePanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                return tablePanel.RowCount - 1;
            }
            return topRow + 1;
        }

        /// <summary>
        /// Row 0's delete starts disabled so the only row cannot be removed. AddNewRow enables it
        /// once a second row exists, and OnDeleteButtonClicked disables it again when topRow falls
        /// back to 0. The name keeps the creation row even after rows shift; handlers find the row
        /// with GetRow, not by name.
        /// </summary>
        private void AddDeleteButton(int row)
        {
            Button delButton = new Button();
            delButton.Name = string.Format("ButtonDelete_{0}", row);
            delButton.Width = delButton.Height = 25;
            delButton.Image = GeneralResources.delete;
            delButton.TextImageRelation = TextImageRelation.Overlay;
            delButton.Enabled = row > 0;
            delButton.Text = string.Empty;
            delButton.Click += new EventHandler(OnDeleteButtonClicked);
            tablePanel.Controls.Add(delButton, 4, row);
        }

        private void AddClearButton(int row)
        {
            Button eraseButton = new Button();
            eraseButton.Name = string.Format("ButtonClear_{0}", row);
            eraseButton.Width = eraseButton.Height = 25;
            eraseButton.Image = GeneralResources.eraser;
            eraseButton.TextImageRelation = TextImageRelation.Overlay;
            eraseButton.Text = string.Empty;
            eraseButton.Click += new EventHandler(OnEraseButtonClicked);
            tablePanel.Controls.Add(eraseButton, 3, row);
        }

        /// <summary>
        /// Undoes one step per click, working from the right. If a value control is present, it is
        /// removed and the operator combo is unlocked. Otherwise an operator combo is removed and
        /// the picker unlocked. A complete row therefore takes two clicks to return to just its
        /// picker. The row comes from the button's current cell, so this still works after rows
        /// have shifted.
        /// </summary>
        private void OnEraseButtonClicked(object sender, EventArgs e)
        {
            Button b = sender as Button;
            int i = tablePanel.GetRow(b);
            Control c = tablePanel.GetControlFromPosition(2, i);
            if (c != null)
            {  //cetva e popolneta
                //iztrii c, razneblokiraj 1
                tablePanel.Controls.Remove(c);
                c = tablePanel.GetControlFromPosition(1, i);
                // Column 1 is filled whenever column 2 is, because value controls are only added
                // after an operator combo exists.
                c.Enabled = true;
                return;
            }

            c = tablePanel.GetControlFromPosition(1, i);
            if (c != null)
            {
                //iztrii c, razneblokiraj 0
                tablePanel.Controls.Remove(c);
                c = tablePanel.GetControlFromPosition(0, i);
                c.Enabled = true;
            }
        }     

        /// <summary>
        /// Rows after the first always offer every property, not just indexed ones.
        /// </summary>
        private PropertyPickerControl AddPicker(int rownum)
        {
            return AddPicker(rownum, false);
        }
        private PropertyPickerControl AddPicker(int rownum, bool onlyindexed)
        {
            PropertyPickerControl ppc = new PropertyPickerControl(definition, onlyindexed);
            ppc.OnlyTheseProperties = onlythese;
            ppc.Dock = DockStyle.Fill;
            ppc.PropertiesVisibility = VisibilityEnum.Visible;
            // The pattern matches identifiers ending in _XML at a word boundary, such as Body_XML.
            ppc.ExclusionRegEx = @"[A-Za-z0-9_]+_XML\b";
            ppc.evtPropertySelected += new EventHandler(OnPickerPropertyChanged);
            tablePanel.Controls.Add(ppc, 0, rownum);
            return ppc;
        }

        private void OnAddButtonClicked(object sender, EventArgs e)
        {
            AddNewRow();
        }

        /// <summary>
        /// AddAddButton must run first, because it advances topRow to the new row that the
        /// following three calls fill. Layout is suspended so the four additions are laid out once.
        /// </summary>
        private void AddNewRow()
        {
            tablePanel.SuspendLayout();
            AddAddButton();
            AddClearButton(topRow);
            AddDeleteButton(topRow);
            AddPicker(topRow);
            // The grid now has at least two rows, so the first row may be deleted.
            Control delbutton = tablePanel.GetControlFromPosition(4, 0);
            if (delbutton != null) delbutton.Enabled = true;
            tablePanel.ResumeLayout();
        }

        /// <summary>
        /// Removes columns 0 to 4 of the clicked row, moves the add button up if it was on that
        /// row, then shifts every later row up by one. Example: with rows 0 to 2, deleting row 1
        /// moves all of row 2, add button included, into row 1, and topRow goes from 2 to 1.
        /// </summary>
        private void OnDeleteButtonClicked(object sender, EventArgs e)
        {
            tablePanel.SuspendLayout();
            Button delButton = sender as Button;
            int whichrow = tablePanel.GetRow(delButton);
            Control c;
            for (int i = 0; i < 5; i++)
            {
                c = tablePanel.GetControlFromPosition(i, whichrow);
                if (c != null) tablePanel.Controls.Remove(c);
            }
            
            c = tablePanel.GetControlFromPosition(5, whichrow);
            // Only the last row carries the add button; for row 0 it stays put, which cannot
            // happen while row 0 is the only row, because its delete button is then disabled.
            if (c != null && whichrow > 0) tablePanel.SetRow(c, whichrow - 1);
            if (whichrow < tablePanel.RowCount - 1)
            {
                // The loop runs upward so that each target row r - 1 has already been emptied
                // before row r moves into it; running downward would stack two rows' controls in
                // one cell.
                for (int r = whichrow + 1; r < tablePanel.RowCount; r++)
                {
                    for (int col = 0; col < 6; col++)
                    {
                        c = tablePanel.GetControlFromPosition(col, r);
                        if (c != null) tablePanel.SetRow(c, r - 1);
                    }
                }
            }
            tablePanel.ResumeLayout();
            topRow--;
            // With a single row left, its delete button is disabled again, whichever row was
            // removed.
            if (topRow == 0)
            {
                c = tablePanel.GetControlFromPosition(4, 0);
                if (c != null) c.Enabled = false;
            }
        }

        /// <summary>
        /// Ignores a cleared selection. Otherwise it locks the picker and adds the operator combo
        /// in the picker's current row. The combo's Tag carries the property so OnOperatorChanged
        /// needs no lookup. SelectionChangeCommitted is raised only by a user's choice, so the
        /// preselection made in GetOperatorComboBox does not trigger it.
        /// </summary>
        private void OnPickerPropertyChanged(object sender, EventArgs e)
        {
            PropertyPickerControl ppc = sender as PropertyPickerControl;
            int whichrow = tablePanel.GetRow(ppc);
            BOPropertyDef prop = ppc.SelectedProperty;
            if (prop == null) return;
            ppc.Enabled = false;

            if (prop == null) return;
            ComboBox comboOperators = GetOperatorComboBox(prop.TypeDef, prop.IndexType);
            comboOperators.Tag = prop;
            comboOperators.SelectionChangeCommitted += new EventHandler(OnOperatorChanged);
            comboOperators.DropDownStyle = ComboBoxStyle.DropDownList;
            tablePanel.SuspendLayout();
            tablePanel.Controls.Add(comboOperators,1 , whichrow);
            tablePanel.ResumeLayout();
        }

        /// <summary>
        /// Locks the combo and adds the value control at column 2 of the same row. When
        /// CreateValueControl returns null, as for IsNull on most types, the row is complete with
        /// columns 0 and 1 alone.
        /// </summary>
        private void OnOperatorChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.Enabled = false;
            int whichrow = tablePanel.GetRow(combo);
            BOPropertyDef property = combo.Tag as BOPropertyDef;
            ComboBoxElement element = combo.SelectedItem as ComboBoxElement;
            // The placeholder entry carries AtomicOperatorEnum.None; GetFilter skips a row with
            // that operator, even if a value control was added for it.
            AtomicOperatorEnum op = (AtomicOperatorEnum)element.Value;
            Control c = CreateValueControl(property, op);
            if (c != null)
            {
                UIDictionary.Instance.ApplyOnControl(c);
                // Tag carries the property, as it does for the operator combo.
                c.Tag = property;
                tablePanel.SuspendLayout();
                tablePanel.Controls.Add(c,2,whichrow);
                tablePanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Chooses the control first by the property's base type and then by operator. It returns
        /// null when the pair needs no value or has no case here: IsNull on strings and numbers,
        /// enumeration operators other than Equals_To and IsContainedIn, and InBetween or
        /// NotInBetween on dates. A boolean always gets a TriStateControl, even for IsNull. Callers
        /// treat null as "no value control".
        /// </summary>
        private Control CreateValueControl(BOPropertyDef property, AtomicOperatorEnum op)
        {
            Control c = null;
            switch (property.TypeDef.BaseType)
            {
                case BOBaseTypeEnum.String:
                    if (op != AtomicOperatorEnum.IsNull)
                    {
                        c = new TextBox();
                        (c as TextBox).TextChanged += new EventHandler(OnTextValueChanged);
                    }
                    break;
                case BOBaseTypeEnum.Boolean:
                    c = new TriStateControl();
                    UIDictionary.Instance.ApplyOnControl(c);
                    (c as TriStateControl).SelectionChangeCommitted += new EventHandler(OnComboValueChanged);
                    break;
                case BOBaseTypeEnum.Enumeration:
                    if (op == AtomicOperatorEnum.Equals_To)
                    {
                        ComboBox comboEnum = new ComboBox();
                        comboEnum.DropDownStyle = ComboBoxStyle.DropDownList;
                        c = comboEnum;
                        foreach (BOEnumDefData da in property.TypeDef.Enumeration.Values)
                        {
                            // Item text comes from a key built as "m_", the type name, "_" and the
                            // value; the raw value is kept as the item's Value for GetFilter.
                            ComboBoxElement cbelement = new ComboBoxElement(GETUserControl._T("m_" + property.TypeDef.Name + "_" + da.Value.ToString()), da.Value);
                            comboEnum.Items.Add(cbelement);
                        }
                        comboEnum.SelectionChangeCommitted += new EventHandler(OnComboValueChanged);
                        // Sorting orders the items by their text, so the order of the
                        // enumeration's values does not set the display order.
                        comboEnum.Sorted = true;
                        Font font = comboEnum.Font;
                        Graphics graphic = Graphics.FromHwnd(Program.MainWindow.Handle);
                        int addmax = 0;
                        foreach (object o in comboEnum.Items)
                        {
                            // Measures each item's text with the main window's Graphics, wrapping
                            // at 300 pixels, and keeps the widest. Example: a widest item of 120
                            // pixels makes the combo 136 wide.
                            addmax = Math.Max( addmax ,(int)graphic.MeasureString(o.ToString(), font, 300).Width);
                        }
                        comboEnum.Width = addmax + 16;
                    }
                    else if (op == AtomicOperatorEnum.IsContainedIn)
                    {
                        // Starts with no features and adds ShortList when the enumeration has a
                        // short list and TreeViewButton when ClientSettings lists the type name,
                        // so both can be set together.
                        EnumMultipleSelectionControlFunctions functions = EnumMultipleSelectionControlFunctions.None;
                        if (property.TypeDef.Enumeration.HasShortList)
                            functions |= EnumMultipleSelectionControlFunctions.ShortList;
                        if (ClientSettings.IsTreeEnumeration(property.TypeDef.Name))
                            functions |= EnumMultipleSelectionControlFunctions.TreeViewButton;
                        c = new EnumMultipleSelectionControl(property.TypeDef, functions);
                    }
                    break;
                case BOBaseTypeEnum.Date:
                    if (op != AtomicOperatorEnum.InBetween && op != AtomicOperatorEnum.NotInBetween)
                    {
                        // Starts at the current date and time, so a date row with no change still
                        // filters on the moment it was created.
                        c = new DateTimePicker() { Value = DateTime.Now };
                    }
                    break;
                default:
                    switch (op)
                    {
                        // Every operator except IsNull, InBetween and NotInBetween gets a
                        // NumericUpDown.
                        default:
                            // A number defaults to 0, moved into the allowed range when needed,
                            // unless both MinVal and MaxVal are set, in which case it starts at Minimum.
                            c = new NumericUpDown();
                            (c as NumericUpDown).MaximumSize = new Size(120, 0);
                            (c as NumericUpDown).TextAlign = HorizontalAlignment.Right;
                            // Floating-point types fall back to the full decimal range with two
                            // decimals and a 0.01 step; integer types fall back to the Int32 range
                            // with the default settings.
                            if (property.TypeDef.IsFloatingPoint)
                            {
                                if (property.TypeDef.MinVal != null)
                                    (c as NumericUpDown).Minimum = Convert.ToDecimal(property.TypeDef.MinVal);
                                else
                                    (c as NumericUpDown).Minimum = Decimal.MinValue;

                                if (property.TypeDef.MaxVal != null)
                                    (c as NumericUpDown).Maximum = Convert.ToDecimal(property.TypeDef.MaxVal);
                                else
                                    (c as NumericUpDown).Maximum = System.Decimal.MaxValue;
                                (c as NumericUpDown).Increment = Convert.ToDecimal(0.01);
                                (c as NumericUpDown).DecimalPlaces = 2;
                            }
                            else
                            {
                                if (property.TypeDef.MinVal != null)
                                    (c as NumericUpDown).Minimum = Convert.ToDecimal(property.TypeDef.MinVal);
                                else
                                    (c as NumericUpDown).Minimum = Convert.ToDecimal(Int32.MinValue);

                                if (property.TypeDef.MaxVal != null)
                                    (c as NumericUpDown).Maximum = Convert.ToDecimal(property.TypeDef.MaxVal);
                                else
                                    (c as NumericUpDown).Maximum = Convert.ToDecimal(Int32.MaxValue);
                            }
                            // Examples: MinVal null and MaxVal -5 gives Maximum -5 and Value
                            // min(0, -5) = -5; MinVal 10 and MaxVal null gives Value max(0, 10) =
                            // 10; bounds 3 and 7 start at 3.
                            if (property.TypeDef.MinVal == null && property.TypeDef.MaxVal == null)
                            {
                                (c as NumericUpDown).Value = Convert.ToDecimal(0);
                            }
                            else if (property.TypeDef.MinVal == null)
                            {
                                (c as NumericUpDown).Value = Math.Min(0M, (c as NumericUpDown).Maximum);
                            }
                            else  if (property.TypeDef.MaxVal == null)
                            {
                                (c as NumericUpDown).Value = Math.Max(0M, (c as NumericUpDown).Minimum);
                            }
                            else
                            {
                                (c as NumericUpDown).Value = (c as NumericUpDown).Minimum;
                            }
                            (c as NumericUpDown).ValueChanged += new EventHandler(OnNumericUpDownValueChanged);
                            break;
                        case AtomicOperatorEnum.IsNull:
                            break;
                        // Limits come from MinVal and MaxVal when set, otherwise from the
                        // UserSettings defaults; floating types step by 0.01 with two decimals,
                        // integers step by 1.
                        case AtomicOperatorEnum.InBetween:
                        case AtomicOperatorEnum.NotInBetween:
                            c = new InBetweenControl();
                            if (property.TypeDef.IsFloatingPoint)
                            {
                                if (property.TypeDef.MaxVal != null) (c as InBetweenControl).UpperLimit = Convert.ToDecimal(property.TypeDef.MaxVal);
                                else (c as InBetweenControl).UpperLimit = UserSettings.DefaultMaxValue;
                                if (property.TypeDef.MinVal != null) (c as InBetweenControl).LowerLimit = Convert.ToDecimal(property.TypeDef.MinVal);
                                else (c as InBetweenControl).LowerLimit = UserSettings.DefaultMinValue;
                                (c as InBetweenControl).Increment = 0.01M;
                                (c as InBetweenControl).DecimalPlaces = 2;
                            }
                            else
                            {
                                if (property.TypeDef.MaxVal != null) (c as InBetweenControl).UpperLimit = Convert.ToDecimal(property.TypeDef.MaxVal);
                                else (c as InBetweenControl).UpperLimit = UserSettings.DefaultMaxValue;
                                if (property.TypeDef.MinVal != null) (c as InBetweenControl).LowerLimit = Convert.ToDecimal(property.TypeDef.MinVal);
                                else (c as InBetweenControl).LowerLimit = UserSettings.DefaultMinValue;
                                (c as InBetweenControl).Increment = 1;
                            }
                            break;
                    }
                    break;
            }
            return c;
        }

        void OnNumericUpDownValueChanged(object sender, EventArgs e)
        {
        }

        void OnTextValueChanged(object sender, EventArgs e)
        {
        }

        void OnComboValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Walks rows 0 to topRow. A row is skipped when it lacks an operator, has None, or has no
        /// value control while its operator is not IsNull. The nodes that rows produce are combined
        /// as follows: none gives null, one is used as is, and more are joined by AND. The result
        /// is wrapped with the current definition.
        /// </summary>
        public BOFilter GetFilter()
        {
            List<BOFilterNode> nodes = new List<BOFilterNode>();
            BOFilterNode node = null;
            for (int i = 0; i <= topRow; i++)
            {
                PropertyPickerControl ppc = tablePanel.GetControlFromPosition(0, i) as PropertyPickerControl;
                ComboBox cop = tablePanel.GetControlFromPosition(1, i) as ComboBox;
                if (cop == null || cop.SelectedItem == null) continue;
                AtomicOperatorEnum op = (AtomicOperatorEnum)(cop.SelectedItem as ComboBoxElement).Value;
                if (op == AtomicOperatorEnum.None) continue;
                Control f = tablePanel.GetControlFromPosition(2, i);
                if (f == null && op!=AtomicOperatorEnum.IsNull)continue;
                object fval = null;
                // IsNull needs no value, so the node holds only the property and operator.
                if (op == AtomicOperatorEnum.IsNull)
                    node=new BOAtomicFilterNode(ppc.SelectedProperty, op);
                else if (op == AtomicOperatorEnum.NotInBetween || op == AtomicOperatorEnum.InBetween){
                    InBetweenControl c = f as InBetweenControl;
                    // The range becomes two comparisons. Example: bounds 5 and 10 give x >= 5 AND
                    // x <= 10 for InBetween, and x < 5 OR x > 10 for NotInBetween. When only one
                    // bound is set, only that comparison is used.
                    AtomicOperatorEnum opb = op == AtomicOperatorEnum.InBetween ? AtomicOperatorEnum.GreaterThanOrEqual : AtomicOperatorEnum.LessThan;
                    AtomicOperatorEnum ope = op == AtomicOperatorEnum.InBetween ? AtomicOperatorEnum.LessThanOrEqual : AtomicOperatorEnum.GreaterThan;
                    if (c.LowerNullValue != null && c.UpperNullValue != null)
                    {
                        BOAtomicFilterNode lowerAtom = new BOAtomicFilterNode(ppc.SelectedProperty, opb, BOBaseTypeInfo.Cast(ppc.SelectedProperty.TypeDef.BaseType, c.LowerNullValue));
                        BOAtomicFilterNode upperAtom = new BOAtomicFilterNode(ppc.SelectedProperty, ope, BOBaseTypeInfo.Cast(ppc.SelectedProperty.TypeDef.BaseType, c.UpperNullValue));
                        node = new BOBooleanFilterNode(lowerAtom, upperAtom, op == AtomicOperatorEnum.InBetween ? CombinationOperatorEnum.AND : CombinationOperatorEnum.OR);
                    }
                    else if (c.LowerNullValue != null)
                    {
                        node = new BOAtomicFilterNode(ppc.SelectedProperty, opb, BOBaseTypeInfo.Cast(ppc.SelectedProperty.TypeDef.BaseType, c.LowerNullValue));
                    }
                    else if (c.UpperNullValue != null)
                    {
                        node = new BOAtomicFilterNode(ppc.SelectedProperty, ope, BOBaseTypeInfo.Cast(ppc.SelectedProperty.TypeDef.BaseType, c.UpperNullValue));
                    }
                }
                else if (op == AtomicOperatorEnum.IsContainedIn)
                {
                    // A null selection yields no node. If every element is exactly a
                    // BOEnumDefData, their Value fields are collected; otherwise the elements are
                    // copied as they are. TrueForAll is true for an empty list, so an empty
                    // selection gives a node with an empty array.
                    EnumMultipleSelectionControl enumc = f as EnumMultipleSelectionControl;
                    if (enumc.SelectedValues == null)
                    {
                        node = null;
                    }
                    else
                    {
                        object[] enumvalues = new object[enumc.SelectedValues.Count];
                        if (enumc.SelectedValues.TrueForAll((object elmt) => { return elmt.GetType() == typeof(BOEnumDefData); }))
                        {
                            for (int j = 0; j < enumc.SelectedValues.Count; j++)
                            {
                                enumvalues[j] = (enumc.SelectedValues[j] as BOEnumDefData).Value;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < enumc.SelectedValues.Count; j++)
                            {
                                enumvalues[j] = enumc.SelectedValues[j];
                            }
                        }
                        node = new BOAtomicFilterNode(ppc.SelectedProperty, op, enumvalues);
                    }
                }
                else 
                {
                    // Reads the value by control type. An empty TextBox gives null and so no node;
                    // a combo needs a selected item; NumericUpDown and DateTimePicker always give
                    // a value; a control of any other type skips the row.
                    if (f is TextBox)
                        fval = (f as TextBox).Text.Length > 0 ? (f as TextBox).Text : null;
                    else if (f is ComboBox && (f as ComboBox).SelectedItem != null)
                        fval = ((f as ComboBox).SelectedItem as ComboBoxElement).Value;
                    else if (f is NumericUpDown)
                        fval = (f as NumericUpDown).Value;
                    else if (f is DateTimePicker)
                        fval = (f as DateTimePicker).Value;
                    else
                        continue;
                    if (fval == null)
                    {
                        node = null;
                    }
                    else
                    {
                        // The raw value is converted through BOBaseTypeInfo.Cast for the
                        // property's base type before it goes into the node.
                        fval = BOBaseTypeInfo.Cast(ppc.SelectedProperty.TypeDef.BaseType, fval);
                        node = new BOAtomicFilterNode(ppc.SelectedProperty, op, fval);
                    }
                }
                if (node != null)
                    nodes.Add(node);
            }
            if (nodes.Count == 0) return null;
            BOFilterNode result;
            // A single condition is used directly rather than wrapped in a one-item AND node.
            if (nodes.Count == 1) result = nodes[0];
            else
               result = new BOBooleanFilterNode( nodes.ToArray(), CombinationOperatorEnum.AND);

            return new BOFilter(definition, result);
        }

        /// <summary>
        /// No preselection and no limit, so the full list for the type is offered.
        /// </summary>
        private ComboBox GetOperatorComboBox(BOTypeDef type, IndexType idxtype)
        {
            return GetOperatorComboBox(type, AtomicOperatorEnum.None, false, AtomicOperatorEnum.None, idxtype);
        }

        /// <summary>
        /// Builds a fixed text-operator list that does not depend on a type; limited drops EndsWith
        /// and IsNull. Sorted is set before items are added, so the displayed order follows item
        /// text, not the order of the operators list.
        /// </summary>
        public static ComboBox GetOperatorDynamicComboBox(AtomicOperatorEnum selected, bool limited,
            AtomicOperatorEnum dflt,IndexType idxType)
        {
            ComboBox comboOperators = new ComboBox();
            comboOperators.DropDownStyle = ComboBoxStyle.DropDownList;
            comboOperators.Dock = DockStyle.Fill;
            comboOperators.Sorted = true;
            comboOperators.Items.Add(new ComboBoxElement(GETUserControl._T("m_SelectOperator"), AtomicOperatorEnum.None));

            List<AtomicOperatorEnum> operators = new List<AtomicOperatorEnum>();
            operators.Add(AtomicOperatorEnum.Equals_To);
            operators.Add(AtomicOperatorEnum.StartsWith);
            operators.Add(AtomicOperatorEnum.Like);
            if (!limited) operators.Add(AtomicOperatorEnum.EndsWith);
            if (!limited) operators.Add(AtomicOperatorEnum.IsNull);

            ComboBoxElement element;
            ComboBoxElement selectedelement = null;
            // Any FullWords bit in the index type makes Like use the text key with the FullWords
            // suffix.
            bool supportsfullwordssearch = (idxType & IndexType.FullWords) > 0;
            foreach (AtomicOperatorEnum op in operators)
            {
                if (op == AtomicOperatorEnum.Like && supportsfullwordssearch)
                    element = new ComboBoxElement(GETUserControl._T("m_operator_" + op.ToString()+"FullWords"), op);
                else
                    element = new ComboBoxElement(GETUserControl._T("m_operator_" + op.ToString()), op);
                comboOperators.Items.Add(element);
                // If both selected and dflt appear, the one later in the list wins. Example:
                // selected Equals_To and dflt Like picks Like.
                if (op == selected || op == dflt) selectedelement = element;
            }

            if (selectedelement != null)
                comboOperators.SelectedItem = selectedelement;
            else
                comboOperators.SelectedIndex = 0;

            return comboOperators;
        }


        /// <summary>
        /// Picks operators by base type. A string always gets Equals_To; its other operators appear
        /// only when the index type is neither Other nor NO. Then Like is added for FullWords,
        /// Contains, StartsWith and EndsWith for SimpleWords, and IsNull, the last three groups
        /// only when not limited. Example: FullWords|SimpleWords with limited gives Equals_To and
        /// Like. Enumeration, boolean and numeric lists ignore limited; dates get no IsNull.
        /// </summary>
        public static ComboBox GetOperatorComboBox(BOTypeDef type, AtomicOperatorEnum selected, bool limited,
            AtomicOperatorEnum dflt, IndexType idxType)
        {
            ComboBox comboOperators = new ComboBox();
            comboOperators.DropDownStyle = ComboBoxStyle.DropDownList;
            comboOperators.Dock = DockStyle.Fill;
            comboOperators.Sorted = true;
            comboOperators.Items.Add(new ComboBoxElement(GETUserControl._T("m_SelectOperator"), AtomicOperatorEnum.None));

            List<AtomicOperatorEnum> operators = new List<AtomicOperatorEnum>();

            switch (type.BaseType)
            {
                case BOBaseTypeEnum.String:
                    operators.Add(AtomicOperatorEnum.Equals_To);
                    if (idxType != IndexType.Other && idxType != IndexType.NO)
                    {
                        if(idxType.HasFlag(IndexType.FullWords))
                            operators.Add(AtomicOperatorEnum.Like);
                        if (idxType.HasFlag(IndexType.SimpleWords))
                        {
                            if (!limited) operators.Add(AtomicOperatorEnum.Contains);
                            if (!limited) operators.Add(AtomicOperatorEnum.StartsWith);
                            if (!limited) operators.Add(AtomicOperatorEnum.EndsWith);
                        }
                        if (!limited) operators.Add(AtomicOperatorEnum.IsNull);
                    }
                    break;
                case BOBaseTypeEnum.Enumeration:
                    operators.Add(AtomicOperatorEnum.Equals_To);
                    operators.Add(AtomicOperatorEnum.IsContainedIn);
                    operators.Add(AtomicOperatorEnum.IsNull);
                    break;
                case BOBaseTypeEnum.Boolean:
                    operators.Add(AtomicOperatorEnum.Equals_To);
                    operators.Add(AtomicOperatorEnum.IsNull);
                    break;
                case BOBaseTypeEnum.Date:
                    operators.Add(AtomicOperatorEnum.Equals_To);
                    operators.Add(AtomicOperatorEnum.LessThan);
                    operators.Add(AtomicOperatorEnum.GreaterThanOrEqual);
                    operators.Add(AtomicOperatorEnum.GreaterThan);
                    operators.Add(AtomicOperatorEnum.LessThanOrEqual);
                    break;
                default:
                    operators.Add(AtomicOperatorEnum.Equals_To);
                    operators.Add(AtomicOperatorEnum.LessThan);
                    operators.Add(AtomicOperatorEnum.GreaterThanOrEqual);
                    operators.Add(AtomicOperatorEnum.GreaterThan);
                    operators.Add(AtomicOperatorEnum.LessThanOrEqual);
                    operators.Add(AtomicOperatorEnum.IsNull);
                    break;
            }

            ComboBoxElement element;
            ComboBoxElement selectedelement = null;
            bool supportsfullwordssearch = (idxType & IndexType.FullWords) > 0;
            foreach (AtomicOperatorEnum op in operators)
            {
                if (op == AtomicOperatorEnum.Like && supportsfullwordssearch)
                    element = new ComboBoxElement(GETUserControl._T("m_operator_" + op.ToString()+"FullWords"), op);
                else
                    element = new ComboBoxElement(GETUserControl._T("m_operator_" + op.ToString()), op);
                comboOperators.Items.Add(element);
                // Matches on selected or dflt; when both occur, the later operator in the list
                // wins, and None matches nothing because it is never in the list.
                if (op == selected || op == dflt) selectedelement = element;
            }

            if (selectedelement != null)
                comboOperators.SelectedItem = selectedelement;
            else
                comboOperators.SelectedIndex = 0;

            return comboOperators;
        }

        /// <summary>
        /// An ArgumentException while reading the file becomes a UserInterfaceException. The rows
        /// are always rebuilt before the template rows are filled in.
        /// </summary>
        public void LoadTemplate(string filename)
        {
            try
            {
                template = new DynamicFormTemplate(filename);
            }
            catch (ArgumentException exc) {
                throw new UserInterfaceException(UserInterfaceException.typeComponent, "Cannot load template", exc);
            }
            // When the template's type equals the current Definition, the setter would return
            // without firing the event, so Reset is called here; otherwise the assignment below
            // triggers Reset through the event.
            if (this.Definition == template.TypeDef) Reset();
            this.Definition = template.TypeDef;
            int r = 0;
            // The template rows are copied into a list before the grid is filled.
            List<TemplateRow> items = new List<TemplateRow>(template.Rows);
            foreach (TemplateRow row in items)
            {
                // Template row r fills grid row r, which exists because AddNewRow at the end of
                // the previous pass created it.
                PropertyPickerControl ppc = tablePanel.GetControlFromPosition(0, r) as PropertyPickerControl;
                if (ppc != null)
                {
                    // The handler is detached while SelectedProperty is set, so any
                    // evtPropertySelected raised by the assignment does not reach
                    // OnPickerPropertyChanged and add a second operator combo.
                    ppc.evtPropertySelected -= new EventHandler(OnPickerPropertyChanged);
                    ppc.SelectedProperty = row.PropertyDef;
                    ppc.evtPropertySelected += new EventHandler(OnPickerPropertyChanged);
                    ppc.Enabled = false;
                    // The template's operator is preselected and the combo locked, matching the
                    // state a user reaches by hand.
                    ComboBox comboOperators = GetOperatorComboBox(row.PropertyDef.TypeDef, row.Operator, false, AtomicOperatorEnum.None, row.PropertyDef.IndexType);
                    if (comboOperators != null)
                    {
                        comboOperators.Enabled = false;
                        comboOperators.Tag = row.PropertyDef;
                        comboOperators.SelectionChangeCommitted += new EventHandler(OnOperatorChanged);
                        comboOperators.DropDownStyle = ComboBoxStyle.DropDownList;
                        tablePanel.Controls.Add(comboOperators, 1, r);
                    }
                    Control value = CreateValueControl(row.PropertyDef, row.Operator);
                    if (value != null)
                    {
                        value.Tag = row.PropertyDef;
                        value.Dock = DockStyle.Fill;
                        tablePanel.Controls.Add(value, 2, r);
                    }

                    // Each filled row appends an empty one. Example: two template rows leave rows
                    // 0 and 1 filled, row 2 empty, and topRow 2.
                    AddNewRow();
                }
                r++;
            }

        }

        #region IGenericFilterControl Members

        /// <summary>
        /// When no row yields a condition, an unrestricted BOFilter for Definition is returned
        /// instead of null, so callers always get an object.
        /// </summary>
        public BOFilter Filter
        {
            get {
                BOFilter filter = GetFilter();
                if (filter == null)
                {
                    return new BOFilter(Definition, -1, (string)null);
                }
                return filter;
            }
        }
        /// <summary>
        /// Clears every control and sets topRow to -1, then rebuilds row 0 when a definition is
        /// set. RowCount is not lowered, so CreateNewRow later reuses the panel rows that are left.
        /// </summary>
        public void Reset()
        {
            tablePanel.Controls.Clear();
            topRow = -1;
            InitializePanel();
        }

        #endregion

        #region IFilterControl Members

        /// <summary>
        /// Always reports true; the setter ignores the value.
        /// </summary>
        public bool IsAdvanced
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets six columns: three that size to their content for picker, operator and value, then
        /// fixed widths of 30, 30 and 32 pixels for the clear, delete and add buttons. The panel
        /// starts with one row.
        /// </summary>
        private void InitializeComponent()
        {
            this.tablePanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tablePanel
            // 
            this.tablePanel.AutoScroll = true;
            this.tablePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePanel.ColumnCount = 6;
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel.Location = new System.Drawing.Point(0, 0);
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.RowCount = 1;
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablePanel.Size = new System.Drawing.Size(574, 280);
            this.tablePanel.TabIndex = 0;
            // 
            // GenericFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tablePanel);
            this.Name = "GenericFilterControl";
            this.Size = new System.Drawing.Size(574, 280);
            this.ResumeLayout(false);
        }
    }
}
