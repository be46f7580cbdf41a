/*
 * Builds WinForms and Telerik input controls for filter elements (UIFormFilterElement) and moves
 * values between the two. CreateControl turns a class name into a control by reflection, then
 * configures it from the element's parameter list, its property type definition and its defaults,
 * and attaches the caller's handler to the control's change events. MapValue later copies the
 * control's state back into the element, ApplyFilterNodeOnControl pushes a stored filter node onto
 * the control, and ResetValue restores both sides to their defaults. These three find the element
 * through the control's Tag, which CreateControl does not set, so the Tag must hold the element
 * before they run. Every text box built here shares one static autocomplete list, which grows when
 * a box loses focus and is trimmed to 100 entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientApp.Controls;

using Com.BelroNex.Elements;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// All members are static, and the only shared state is the autocomplete collection, which
    /// every text box created here uses as its suggestion source.
    /// </summary>
    public static class UIControlFactory
    {
        #region Static fields and ctor
        /// <summary>
        /// Translation key for the placeholder shown when a date picker holds no date; the
        /// translated text is wrapped in single quotes so the picker's custom format prints it
        /// literally.
        /// </summary>
        private const string DATETIME_NULLMESSAGE = "m_PickSomeDate";
        /// <summary>
        /// Zero-padded year-month-day pattern, used whenever the element supplies no FormatString.
        /// </summary>
        private const string DATETIME_DEFAULTFMT = "yyyy-MM-dd";

        /// <summary>
        /// Keys looked up in the element's parameter list; the numeric branches parse them with
        /// decimal.Parse, which throws on malformed text.
        /// </summary>
        private const string PARAM_MIN = "min";
        private const string PARAM_MAX = "max";
        private const string PARAM_STEP = "step";
        /// <summary>
        /// Read through GetParameter into a bool; a missing parameter is treated as false.
        /// </summary>
        private const string PARAM_NULLABLE = "nullable";

        /// <summary>
        /// Single suggestion source assigned to every TextBox built by CreateControl;
        /// PopulateAutoCompleteList appends entries and OnTextBoxLostFocus trims from the front, so
        /// index 0 holds the earliest entry.
        /// </summary>
        private static readonly AutoCompleteStringCollection autocomplete = new AutoCompleteStringCollection();     

        static UIControlFactory()
        {
            // Empties the collection at type initialization, before any text box can use it.
            UIControlFactory.autocomplete.Clear();

        }
        #endregion

        #region AutoComplete management

        //creates the autocompletion source using a dictionary that contains the most frequently used textboxes
        public static void PopulateAutoCompleteList(string[] strings)
        {
            // Hands each string to the single-string overload, so duplicates inside the array are
            // dropped as well.
            foreach (string s in strings)
            {
                PopulateAutoCompleteList(s);
            }
        }

        public static void PopulateAutoCompleteList(string str)
        {

            // Strings already present are skipped, so each entry keeps the position of its first
            // insertion and the trim in OnTextBoxLostFocus removes the earliest distinct entries.
            if (UIControlFactory.autocomplete.Contains(str) == false)
                UIControlFactory.autocomplete.Add(str);
        }

        #endregion

        #region UI Component Creation
        /// <summary>
        /// A leading $ selects the application's own control library, so "$Foo" becomes
        /// Com.Sydevan.GET.ClientApp.Controls.Foo; any other name goes to the WinForms or Telerik
        /// lookup.
        /// </summary>
        public static Control CreateControl(string controlClassName)
        {
            if (controlClassName.StartsWith("$"))
                return CreateSydevanControl(controlClassName.Substring(1));

            else
                return CreateWindowsControl(controlClassName);
        }

        /// <summary>
        /// Resolves a name with the $ already stripped, inside the assembly that holds
        /// GETUserControl.
        /// </summary>
        private static Control CreateSydevanControl(string controlClassName)
        {
            string className = @"Com.Sydevan.GET.ClientApp.Controls." + controlClassName;
            // Assembly.CreateInstance returns null when no type of that name exists, and the next
            // check turns that case into a red TextBox instead of an exception; a type that is not
            // a Control makes the cast throw.
            Control ctrl = (Control)Assembly.GetAssembly(typeof(GETUserControl)).CreateInstance(className);

            if (ctrl == null)
            {
                ctrl = UIControlFactory.CreateWindowsControl("TextBox");
                // The red background marks the substitute on screen, so an unknown class name
                // shows up visibly rather than failing.
                ctrl.BackColor = Color.Red;
            }

            return ctrl;
        }

        private static Control CreateWindowsControl(string controlClassName)
        {
            string className = null;
            Assembly asm = null;
            Control ctrl = null;

            // The prefix test ignores case and looks only at the start of the name, so any name
            // beginning with Rad, RadioButton included, is looked up in the Telerik.WinControls.UI
            // namespace of the assembly that holds RadFormControlBase.
            if (controlClassName.StartsWith("Rad", StringComparison.InvariantCultureIgnoreCase))
            {
                asm = Assembly.GetAssembly(typeof(Telerik.WinControls.UI.RadFormControlBase));
                className = string.Format(@"Telerik.WinControls.UI.{0}", controlClassName);
            }
            else
            {
                asm = Assembly.GetAssembly(typeof(Control));
                className = string.Format(@"System.Windows.Forms.{0}", controlClassName);
            }

            // The second argument makes the type lookup case-insensitive, so "textbox" finds
            // System.Windows.Forms.TextBox; unlike the $ path, an unknown name raises
            // UserInterfaceException.
            ctrl = (Control)asm.CreateInstance(className, true);
            if (ctrl == null)
            {
                throw new UserInterfaceException(
                    string.Format(Properties.Resources._uex_CTRL_FAILCREATE, className)
                );
            }

            return ctrl;
        }

        /// <summary>
        /// Creates and configures the control for one filter element. Branch order matters where
        /// types derive from each other: DateTimePicker is tested before RadDateTimePicker,
        /// TriStateControl is handled inside the ComboBox branch, and RatingUpDown is rejected
        /// inside the numeric branch. Each branch subscribes handler to the control's change event,
        /// and labelText is used only in the range validation message. A "width" parameter is
        /// applied last and overrides any width a branch set, except for TriStateControl, which
        /// returns early.
        /// </summary>
        public static Control CreateControl(UIFormFilterElement fel,
            EventHandler handler, string labelText)
        {
            // Create a WinForms or Telerik Rad control based on the filter information
            Control control = UIControlFactory.CreateControl(fel.ControlClassName);

            if (control == null)
            {
                throw new UserInterfaceException(
                    string.Format(Properties.Resources._uex_CTRL_FAILCREATE, fel.ControlClassName)
                );
            }

            // IS IT A RANGE (IN BETWEEN) CONTROL?
            if (control is InBetweenControl)
            {
                InBetweenControl ctrl = control as InBetweenControl;

                // Callback the range control calls to warn that the second value is below the
                // first; the translated format string receives the field label as {0}, and nothing
                // is shown while UIDictionary.Instance is null.
                ctrl.EvShowMessageValidation = new Action(() =>
                {
                    // avoid the crush
                    if (UIDictionary.Instance != null)
                    {
                        string formatMsg = TranslationDictionary.TranslateKey(
                            "m_SecondValueGreaterEqualFirstValueAlert");
                        formatMsg = string.Format(formatMsg, labelText);

                        GETMessageBox.Show(formatMsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                });


                // check for nullability
                bool b;
                // GetParameter reports whether the key was found; when the nullable parameter is
                // missing, blank values are disallowed.
                if (!fel.GetParameter(PARAM_NULLABLE, out b))
                    b = false;
                ctrl.AllowBlankValue = b;

                // set the precision depending on the theoretic type
                ctrl.DecimalPlaces = fel.PropertyDef.TypeDef.IsFloatingPoint ? 2 : 0;

                // configuration parameters 
                decimal? min = null;
                decimal? max = null;
                decimal? def = null;
                decimal? step = null;

                // from parameters
                if (fel.ParametersList != null)
                {
                    // The min and step parameters are read here, but the max parameter goes into
                    // def, which later becomes DefaultUpperNullValue; the upper limit itself comes
                    // only from the type definition or decimal.MaxValue.
                    if (fel.ParametersList.ContainsKey(PARAM_MIN))
                        min = decimal.Parse(fel.ParametersList[PARAM_MIN]);

                    if (fel.ParametersList.ContainsKey(PARAM_MAX))
                        def = decimal.Parse(fel.ParametersList[PARAM_MAX]);

                    if (fel.ParametersList.ContainsKey(PARAM_STEP))
                        step = decimal.Parse(fel.ParametersList[PARAM_STEP]);

                    // Reads the same nullable flag again, so ShowCheckbox ends up equal to
                    // AllowBlankValue whether or not the list exists.
                    if (!fel.GetParameter(PARAM_NULLABLE, out b))
                        b = false;
                }
                ctrl.ShowCheckbox = b;

                // from type definitions
                if (fel.PropertyDef.TypeDef.MaxVal != null)
                    max = Convert.ToDecimal(fel.PropertyDef.TypeDef.MaxVal);

                // Type-definition bounds are applied after the parameters, so they win: a min
                // parameter of 5 with a type MinVal of 10 gives a lower limit of 10.
                if (fel.PropertyDef.TypeDef.MinVal != null)
                    min = Convert.ToDecimal(fel.PropertyDef.TypeDef.MinVal);

                // Special override of max (not applicable for filters), determine positive infinity
                max = max ?? decimal.MaxValue;
                // An unbounded side defaults to 0 below and decimal.MaxValue above, so negatives
                // are rejected unless a min is configured.
                min = min ?? 0;

                // assign upper and lower bounds
                ctrl.UpperLimit = (decimal)max;
                ctrl.LowerLimit = (decimal)min;

                //increment and upper null value
                if (step.HasValue)
                    ctrl.Increment = (decimal)step;
                if(def.HasValue)
                    ctrl.DefaultUpperNullValue = def;

                // set the initial values
                if (fel.DefaultCount == 0)
                {
                    // With no defaults the range starts disabled and the element's value list is
                    // emptied to match.
                    ctrl.ValueEnabled = false;
                    fel.Values.Clear();
                }
                else
                {
                    ctrl.ValueEnabled = true;
                    // Only a pair of defaults is used; any other count leaves the control enabled
                    // with no preset bounds.
                    List<object> defaults = new List<object>(fel.DefaultValues);
                    if (defaults.Count == 2)
                    {
                        decimal v1, v2;
                        bool success = true;
                        // Both defaults are parsed from their ToString text, so defaults held as
                        // strings, ints or decimals all work; if either parse fails, neither bound
                        // is set.
                        success &= decimal.TryParse(defaults[0].ToString(), out v1);
                        success &= decimal.TryParse(defaults[1].ToString(), out v2);

                        // they must make sense
                        if (success)
                        {
                            // dont allow predefined values outside of [min,max] boundaries
                            if (v1 < min || v2 < min || v1 > max || v2 > max)
                            {
                                // Each default is clamped into [min, max]: with min 0 and max 100,
                                // the defaults (-5, 150) become (0, 100).
                                v1 = v1 < (decimal)min ? (decimal)min : v1 > (decimal)max ? (decimal)max : v1;
                                v2 = v2 < (decimal)min ? (decimal)min : v2 > (decimal)max ? (decimal)max : v2;
                            }

                            ctrl.LowerNullValue = v1;
                            ctrl.UpperNullValue = v2;

                            // set filter values, to allow further operator operations
                            fel.SetValues(v1, v2);
                        }
                    }
                }

                // register event handlers
                ctrl.evtLowerValueChanged += new EventHandler(handler);
                ctrl.evtUpperValueChanged += new EventHandler(handler);
                ctrl.evtEnableChanged += new EventHandler(handler);
            }

            // OR IS IT AN ENUMERATION SELECTOR?
            else if (control is EnumMultipleSelectionControl)
            {
                EnumMultipleSelectionControl ctrl = control as EnumMultipleSelectionControl;

                // Each option is read only when its entry is non-null, and is parsed with
                // bool.Parse, which throws on any text other than true or false in some letter
                // case.
                if (fel.ParametersList["shortlist"] != null)
                    ctrl.ShortListMode = bool.Parse(fel.ParametersList["shortlist"]);
                
                // determine which enumeration type will be loaded/displayed (may default to property type)
                string typedefName = null;
                // The older "def" key wins over "typedef" when both are present.
                if (fel.ParametersList.ContainsKey("def")) // old style param
                {
                    typedefName = fel.ParametersList["def"];
                }
                else if (fel.ParametersList.ContainsKey("typedef"))
                {
                    typedefName = fel.ParametersList["typedef"];
                }

                // default value
                if (string.IsNullOrEmpty(typedefName))
                {
                    TraceLog.Append(
                        Severity.MEDIUM,
                        "No type definition provided as parameter, assuming property type {0} instead",
                        fel.PropertyDef.TypeDef.Name);

                    typedefName = fel.PropertyDef.TypeDef.Name;
                }

                // If the named type is missing or is not an enumeration, the property's own type
                // is tried instead, and an exception is raised only when that type is not an
                // enumeration either.
                BOTypeDef typedef = BODictionary.GetTypeDef(typedefName);
                if (typedef != null && typedef.IsEnum)
                {
                    ctrl.TypeDef = typedef;
                }
                else
                {
                    TraceLog.Append(
                        Severity.MEDIUM,
                        "Failed to get correct type [{0}] for EnumMultipleSelectionControl, type doesn't exist or is not an enum, assuming property type [{1}] will be used ",
                        typedefName, fel.PropertyDef.TypeDef.Name);

                    // Use the default type then, or throw an exception if the typedef is not correct
                    typedef = fel.PropertyDef.TypeDef;
                    if (!typedef.IsEnum)
                        throw new UserInterfaceException(
                            string.Format("BOType [{0}] is not an enumeration", typedef.Name));

                    ctrl.TypeDef = typedef;
                }

                // Each display flag stays false when its parameter is absent.
                bool useKeys = false;
                bool showNull = false;
                bool asTree = false;

                if (fel.ParametersList["usekeys"] != null)
                    useKeys = bool.Parse(fel.ParametersList["usekeys"]);

                // "missing" takes precedence over "shownull"; both decide whether a null choice is
                // offered.
                if (fel.ParametersList["missing"] != null)
                    showNull = bool.Parse(fel.ParametersList["missing"]);
                else if (fel.ParametersList["shownull"] != null)
                    showNull = bool.Parse(fel.ParametersList["shownull"]);

                if (fel.ParametersList["astree"] != null)
                    asTree = bool.Parse(fel.ParametersList["astree"]);


                ctrl.UseKeys = useKeys;
                ctrl.ShowNullValue = showNull;
                ctrl.ShowAsTree = asTree;

                // Defaults are only preselected in the control; this branch does not write them
                // into the element.
                if (fel.DefaultCount > 0)
                    ctrl.Preselect(fel.DefaultValues);

                ctrl.evtSelectionChanged += new EventHandler(handler);
            }

            // OR IS IT AN ENTITY SELECTOR?
            else if (control is EntitySelector)
            {
                // Without a "def" parameter the selector gets no entity definition, no width and
                // no change handler.
                if (fel.ParametersList.ContainsKey("def"))
                {
                    (control as EntitySelector).EntityDef =
                        BODictionary.GetEntityDef(fel.ParametersList["def"]);
                    control.Width = 150;
                    (control as EntitySelector).evtEntitySelectionChanged += new EventHandler(handler);
                }
            }

            // OR IS IT A COLOR PICKER?
            else if (control is ColorPicker)
            {
                // Fixed small size for a swatch with no label text; a stored value must be a
                // Color, or the cast throws.
                control.Height = 22;
                control.Width = 30;
                (control as ColorPicker).LabelText = string.Empty;
                if (fel.GetValue() != null)
                    (control as ColorPicker).SelectedColor = (Color)fel.GetValue();
                (control as ColorPicker).ColorChanged += new EventHandler(handler);
            }

            // OR IS IT A CHECKBOX?
            else if (control is CheckBox)
            {
                // The caption is cleared, and a stored value must be a bool, or the unboxing cast
                // throws.
                control.Text = string.Empty;
                if (fel.GetValue() != null)
                    (control as CheckBox).Checked = (bool)fel.GetValue();
                (control as CheckBox).CheckedChanged += new EventHandler(handler);
            }

            else if (control is DateTimePicker)
            {
                // The plain picker has no null state, so MaxDate acts as the sentinel for no date:
                // the control holds MaxDate and its custom format shows the translated placeholder
                // in quotes. picker_DropDown, picker_KeyUp, MapValue and ResetValue all rely on
                // this sentinel.
                DateTimePicker ctrl = control as DateTimePicker;

                ctrl.Format = DateTimePickerFormat.Custom;
                ctrl.Width = 160;

                // determine whether the date/time picker should display the check box
                // NOTE: this is used ONLY for filter forms
                bool isChecked = false;
                // "checked" only decides whether the checkbox is shown, not its initial state.
                if (fel.GetParameter<bool>("checked", out isChecked))
                    ctrl.ShowCheckBox = isChecked;
                else
                    ctrl.ShowCheckBox = false;


                // Check if there are any predefined min/max values
                // NOTE: when minimum and maximum are the same, it is assumed that
                //       the control represents a date, and will always have the date shown
                ctrl.CustomFormat = string.Empty;

                DateTime minDate;
                // Missing min or max parameters fall back to wide fixed bounds; MaxDate matters
                // because it doubles as the no-date sentinel below.
                if (!fel.GetParameter<DateTime>(PARAM_MIN, out minDate))
                    minDate = new DateTime(1801, 1, 1);

                DateTime maxDate;
                if (!fel.GetParameter<DateTime>(PARAM_MAX, out maxDate))
                    maxDate = new DateTime(3001, 12, 31);

                ctrl.MinDate = minDate;
                ctrl.MaxDate = maxDate;


                // Set the appropriate value
                if (fel.GetValue() != null)
                {
                    DateTime val = (DateTime)fel.GetValue();
                    // A stored value equal to MaxDate is treated like null and shows the
                    // placeholder instead of a formatted date.
                    if (val != ctrl.MaxDate)
                    {
                        string fmt = fel.FormatString;
                        if (string.IsNullOrEmpty(fmt)) fmt = DATETIME_DEFAULTFMT;

                        ctrl.CustomFormat = fmt;
                        ctrl.Value = val;
                    }
                    else
                    {
                        ctrl.CustomFormat = string.Format("'{0}'", TranslationDictionary.TranslateKey(DATETIME_NULLMESSAGE));
                        ctrl.Value = ctrl.MaxDate;
                    }
                }
                else
                {
                    ctrl.CustomFormat = string.Format("'{0}'", TranslationDictionary.TranslateKey(DATETIME_NULLMESSAGE));
                    ctrl.Value = ctrl.MaxDate;
                }


                // Hookup a dropdown event to load a date: otherwise it will show the minimum date

                ctrl.DropDown += new EventHandler(picker_DropDown);
                // ValueChanged also fires when picker_DropDown or Ctrl+NumPad0 replaces the
                // sentinel, so handler sees those changes too.
                ctrl.ValueChanged += new EventHandler(handler);
                // Ctrl+NumPad0 clears the date; see picker_KeyUp.
                ctrl.KeyUp += new KeyEventHandler(picker_KeyUp);
            }
            else if (control is RadDateTimePicker)
            {
                // The Telerik picker has a real null value, so no sentinel is needed: NullText
                // shows the translated placeholder and NullableValue carries null.
                RadDateTimePicker ctrl = control as RadDateTimePicker;

                // With the invariant culture, the names produced by the custom format do not
                // depend on the user's locale.
                ctrl.Culture = System.Globalization.CultureInfo.InvariantCulture;
                ctrl.NullText = TranslationDictionary.TranslateKey(DATETIME_NULLMESSAGE);
                ctrl.Font = System.Drawing.SystemFonts.DefaultFont;
                ctrl.AutoSize = false;
                ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                ctrl.Width = 160;

                // config formatting
                string fmt = fel.FormatString;
                if (string.IsNullOrEmpty(fmt)) fmt = DATETIME_DEFAULTFMT;
                ctrl.Format = DateTimePickerFormat.Custom;
                ctrl.CustomFormat = fmt;

                // determine whether the date/time picker should display the check box
                // NOTE: this is used ONLY for filter forms
                bool isChecked = false;
                if (fel.GetParameter<bool>("checked", out isChecked))
                    ctrl.ShowCheckBox = isChecked;
                else
                    ctrl.ShowCheckBox = false;

                //set the value
                if (fel.GetValue() != null && fel.GetValue() is DateTime)
                    ctrl.NullableValue = (DateTime)fel.GetValue();
                else
                    ctrl.NullableValue = null;

                ctrl.NullableValueChanged += new EventHandler(handler);
                ctrl.KeyUp += new KeyEventHandler(picker_KeyUp);
            }

            else if (control is NumericUpDown || control is NullableNumericUpDown)
            {
                // Always null, so the TextChanged subscription below always installs the anonymous
                // fallback handler.
                EventHandler textChanged = null;        // default text event handler

                // parameters assumed
                decimal min = 0;
                // These bounds apply only when the element has no parameter list; a list, even one
                // without min or max, opens those sides to decimal.MinValue and decimal.MaxValue.
                decimal max = 100;
                decimal step = 1;
                decimal? def = null;
                int decimals = 0;

                // special control, rating up down ...
                if (control is RatingUpDown)
                {
                    throw new System.NotImplementedException("RatingUpDown control was not implemented");
                }

                // parameterization - overrides the type definition
                if (fel.ParametersList != null)
                {
                    if (fel.ParametersList.ContainsKey(PARAM_MIN))
                        min = decimal.Parse(fel.ParametersList[PARAM_MIN]);
                    else
                        min = decimal.MinValue;

                    if (fel.ParametersList.ContainsKey(PARAM_MAX))
                        max = decimal.Parse(fel.ParametersList[PARAM_MAX]);
                    else
                        max = decimal.MaxValue;

                    if (fel.ParametersList.ContainsKey("decimals"))
                        decimals = int.Parse(fel.ParametersList["decimals"]);
                    else
                        decimals = 0;

                    if (fel.ParametersList.ContainsKey(PARAM_STEP))
                        step = decimal.Parse(fel.ParametersList[PARAM_STEP]);
                    else
                        step = 1;
                }
                else // defaults
                {
                    // Without parameters only the decimal count is chosen, from the base type (2
                    // for Float, 5 for String, 0 otherwise), while min, max and step keep 0, 100
                    // and 1.
                    switch (fel.PropertyDef.TypeDef.BaseType)
                    {
                        case BOBaseTypeEnum.Int:
                            decimals = 0;
                            break;

                        case BOBaseTypeEnum.Float:
                            decimals = 2;
                            break;

                        case BOBaseTypeEnum.String:
                            decimals = 5;
                            break;

                        default:
                            decimals = 0;
                            break;
                    }
                }

                // As in the range branch, type-definition bounds override both the parameters and
                // the defaults.
                if (fel.PropertyDef.TypeDef.MaxVal != null)
                    max = Convert.ToDecimal(fel.PropertyDef.TypeDef.MaxVal);

                if (fel.PropertyDef.TypeDef.MinVal != null)
                    min = Convert.ToDecimal(fel.PropertyDef.TypeDef.MinVal);

                // set initial value, if available
                if (fel.DefaultCount == 1)
                {
                    // DBNull as the single default means no concrete value: nullable controls
                    // start empty, and regular ones start at the midpoint, computed as min/2 +
                    // max/2 so extreme bounds cannot overflow. For example, 0 and 100 give 50, and
                    // decimal.MinValue with decimal.MaxValue gives 0. Any default count other than
                    // one leaves def null.
                    if (fel.FirstDefaultValue == DBNull.Value)
                    {
                        // nullable numeric
                        if (control is NullableNumericUpDown)
                            def = null;

                        // regular numeric
                        else
                            def = min / 2 + max / 2;
                    }
                    else // concrete value
                        def = (decimal)Convert.ChangeType(fel.FirstDefaultValue, typeof(decimal));
                }

                // force default value in the filter info as well
                fel.SetValue(def);

                // Configure the control depending on its type
                if (control is NumericUpDown)
                {
                    // By this point the element already holds def, which is null unless exactly
                    // one default exists.
                    NumericUpDown ctrl = control as NumericUpDown;

                    // The limits are set before Value because NumericUpDown rejects a Value
                    // outside Minimum..Maximum with ArgumentOutOfRangeException, so a default
                    // outside the type bounds throws here.
                    ctrl.Maximum = max;
                    ctrl.Minimum = min;
                    ctrl.DecimalPlaces = decimals;
                    ctrl.Increment = step;

                    if (def != null)
                        ctrl.Value = (decimal)def;

                    ctrl.ValueChanged += new EventHandler(handler);
                    ctrl.TextChanged += textChanged ?? delegate(object sender, EventArgs e)
                    {
                        // Runs when the user empties the text: the value and the text are both put
                        // back to min, formatted with the control's decimal places in the current
                        // culture, so min 0 with 2 decimals shows 0.00.
                        NumericUpDown x = sender as NumericUpDown;
                        if (x != null && x.Text == "")
                        {
                            x.Value = min;

                            string format = "F" + x.DecimalPlaces;
                            string text = min.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
                            x.Text = text;
                        }
                    };
                }
                else if (control is NullableNumericUpDown)
                {
                    // Unlike NumericUpDown, Value may be null here, so def is assigned even when
                    // empty; drag-and-drop is switched off.
                    NullableNumericUpDown ctrl = control as NullableNumericUpDown;

                    ctrl.Maximum = max;
                    ctrl.Minimum = min;
                    ctrl.DecimalPlaces = decimals;
                    ctrl.Increment = step;
                    ctrl.Value = def;
                    ctrl.AllowDrop = false;

                    ctrl.ValueChanged += new EventHandler(handler.Invoke);
                }
            }

            // OR IS IT A MASKED TEXT BOX
            else if (control is MaskedTextBox)
            {
                (control as MaskedTextBox).Mask = fel.Mask;
                // The element's Mask is applied before the stored value's text is written, so the
                // text is taken in under that mask.
                control.Height = 22;
                if (fel.GetValue() != null)
                    (control as MaskedTextBox).Text = fel.GetValue().ToString();
                control.TextChanged += new EventHandler(handler);
                (control as MaskedTextBox).TextAlign = HorizontalAlignment.Center;
            }

            // OR IS IT A COMBO BOX
            else if (control is ComboBox)
            {
                ComboBox ctrl = (ComboBox)control;

                // An exact type check, so subclasses of TriStateControl take the general combo
                // path. The tri-state combo is translated, given the first default as a bool?
                // (which must be a bool or null, or the cast throws), and returned before the
                // width parameter and the generic combo setup run.
                if (ctrl.GetType() == typeof(TriStateControl))
                {
                    UIDictionary.Instance.ApplyOnControl(ctrl);
                    (control as TriStateControl).State = (bool?)fel.FirstDefaultValue;
                    ctrl.SelectedValueChanged += new EventHandler(handler);

                    return control;
                }

                // Handle all combo controls
                if (fel.ParametersList["width"] != null)
                    ctrl.Width = int.Parse(fel.ParametersList["width"]);

                // sorted and usekeys are optional booleans, parsed with bool.Parse when present.
                bool sorted = false;
                bool useKeys = false;

                if (fel.ParametersList["sorted"] != null)
                    sorted = bool.Parse(fel.ParametersList["sorted"]);

                if (fel.ParametersList["usekeys"] != null)
                    useKeys = bool.Parse(fel.ParametersList["usekeys"]);

                ctrl.Sorted = sorted;
                ctrl.DropDownStyle = ComboBoxStyle.DropDownList;
                // The translated "any" entry, with a null value, is always item 0 and is selected
                // first; ResetValue relies on index 0 being this entry.
                ctrl.SelectedIndex = ctrl.Items.Add(
                    new ComboBoxElement(
                    TranslationDictionary.TranslateKey(@"m_Any"), null)
                );

                // ANY VALUE: combo without typedef specified in the parameters field
                if (fel.Parameters == string.Empty)
                    throw new UserInterfaceException(Properties.Resources._uex_COMBO_NOVAL);

                // use default typedef depending on the user parameters list
                string typename = fel.ParametersList["values"] != null ? null : fel.PropertyDef.TypeDef.Name;
                // Starts from the property's type name unless a "values" parameter is given, in
                // which case the "values" branch runs when no typedef parameter names an enumeration.
                if (fel.ParametersList.ContainsKey("typedef")) // string-based enumerations or integer-based
                    typename = fel.ParametersList["typedef"];
                else if (fel.ParametersList.ContainsKey("def")) // type-ref based - provided for backwards compatibility - future sunset
                    typename = fel.ParametersList["def"];

                //
                // ENUMERATION DEFINITION BASED COMBOS
                //
                if (typename != null)
                {
                    // get the enumeration
                    BOTypeDef type = BODictionary.GetTypeDef(typename);
                    // Lookup failures are errors here, unlike the multi-selection branch, which
                    // falls back to the property type.
                    if (type == null)
                        throw new UserInterfaceException(Properties.Resources._uex_COMBO_NOTYPEDEF);

                    if (type.IsEnum == false)
                        throw new UserInterfaceException(Properties.Resources._uex_COMBO_NOTENUM);

                    // for each value of the enumeration ...
                    IEnumerable<string> enumValues = type.Enumeration.Keys;
                    // The shortlist flag restricts the items to the enumeration's ShortList
                    // subset.
                    if (fel.ParametersList["shortlist"] != null && bool.Parse(fel.ParametersList["shortlist"]))
                        enumValues = type.Enumeration.ShortList;

                    ComboBoxElement selectedItem = null;
                    // switch between a key (string) based or a number based
                    if (useKeys)
                    {
                        // With usekeys the item value is the key string; otherwise it is the
                        // enumeration entry itself. Labels use the translation key m_ + type name
                        // + _ + entry in both cases, and the first default is compared with
                        // whichever value is stored; if several items match, the last one is
                        // selected.
                        foreach (string key in enumValues)
                        {
                            ComboBoxElement element = new ComboBoxElement(
                                TranslationDictionary.TranslateKey(
                                    @"m_" + type.Name + "_" + type.Enumeration[key]), key);

                            if (Object.Equals(fel.FirstDefaultValue, key))
                                selectedItem = element;

                            ctrl.Items.Add(element);
                        }
                    }
                    else
                    {
                        foreach (string key in enumValues)
                        {
                            ComboBoxElement element = new ComboBoxElement(
                                TranslationDictionary.TranslateKey(@"m_" + type.Name + "_" + type.Enumeration[key]),
                                type.Enumeration[key]);

                            if (Object.Equals(fel.FirstDefaultValue, type.Enumeration[key]))
                                selectedItem = element;

                            ctrl.Items.Add(element);
                        }
                    }

                    // select the default value, if provided
                    if (selectedItem != null)
                        ctrl.SelectedItem = selectedItem;
                }
                // OR: VALUES USED BY PARAMETER
                else
                {
                    // The values parameter holds label=value pairs separated by commas, so
                    // "Low=1,High=2" gives the items Low (1) and High (2). Each value must parse
                    // as a decimal and each pair needs an =, or Substring throws; labels are not
                    // translated and no default is preselected.
                    string[] vals = fel.ParametersList["values"].Split(',');
                    foreach (string val in vals)
                    {
                        string label = val.Substring(0, val.IndexOf('='));
                        string value = val.Substring(val.IndexOf('=') + 1);
                        ComboBoxElement element = new ComboBoxElement(label, decimal.Parse(value));
                        ctrl.Items.Add(element);
                    }
                }

                // AUTOSIZE USING VALUES
                Font font = ctrl.Font;
                // Measures each item's text with the combo's font on the main window's graphics,
                // capped at 300 pixels, and sizes the combo to the widest text plus 16, so a
                // widest label of 120 gives 136. This replaces the width parameter applied above,
                // which the common block at the end applies again.
                Graphics g = Graphics.FromHwnd(Program.MainWindow.Handle);

                int w = 0;
                foreach (object item in ctrl.Items)
                {
                    int width = (int)g.MeasureString(item.ToString(), font, 300).Width;
                    w = Math.Max(w, width);
                }

                ctrl.Width = w + 16;
                
                ctrl.SelectedValueChanged += new EventHandler(handler);
            }
            else if (control is TextBox)
            {
                // The handler is attached before the stored value is written, so setting the text
                // here already raises it.
                TextBox ctrl = (TextBox)control;
                ctrl.TextChanged += new EventHandler(handler);

                if (fel.GetValue() != null)
                {
                    control.Text = fel.GetValue().ToString();
                }
                ctrl.AcceptsReturn = false; // don't accept, funny behaviour in Results tab
                ctrl.AcceptsTab = false;
                
                // Suggestions come from the shared list, so words entered in one field are offered
                // in every text box built here.
                ctrl.AutoCompleteMode = AutoCompleteMode.Suggest;
                ctrl.AutoCompleteSource = AutoCompleteSource.CustomSource;
                ctrl.AutoCompleteCustomSource = autocomplete;

                ctrl.LostFocus += new EventHandler(OnTextBoxLostFocus);                
                
                ctrl.Width = 200;
                // A positive type length wins over the maxlen parameter.
                if (fel.PropertyDef.TypeDef.Length > 0)
                {
                    ctrl.MaxLength = fel.PropertyDef.TypeDef.Length;
                }
                else if (fel.ParametersList.ContainsKey("maxlen"))
                {
                    ctrl.MaxLength = int.Parse(fel.ParametersList["maxlen"]);
                }
            }
            else
            {
                // Any other control gets a default size, the stored value as its text and a
                // TextChanged subscription.
                control.Width = 160;
                control.Height = 22;
                if (fel.GetValue() != null)
                    control.Text = fel.GetValue().ToString();
                control.TextChanged += new EventHandler(handler);
            }

            // CUSTOM CONTROL WIDTH
            if (fel.ParametersList.ContainsKey("width"))
                control.Width = int.Parse(fel.ParametersList["width"]);

            return control;
        }
        #endregion

        #region Control <-> Value Mapping
        /// <summary>
        /// Pushes one stored filter node onto an existing control. Only some branches also update
        /// the element found in Tag (NullableNumericUpDown, and the multi-selection control for In
        /// and NotIn); the others change only the control. Entity, color and date controls are left
        /// untouched.
        /// </summary>
        public static void ApplyFilterNodeOnControl(Control ctrl, BOAtomicFilterNode node)
        {
            // WIN CONTROLS
            if (ctrl is InBetweenControl)
            {
                InBetweenControl actrl = ctrl as InBetweenControl;

                // IS NULL
                if (node.Operator == AtomicOperatorEnum.IsNull)
                {
                    actrl.ValueEnabled = false;
                }
                    // BETWEEN [IN INCLUSIVE]
                else if (node.Operator == AtomicOperatorEnum.Between ||
                    node.Operator == AtomicOperatorEnum.BetwIn)
                {
                    // Between operators carry two values: the first goes to the lower field and
                    // the second to the upper field.
                    actrl.LowerNullValue = Convert.ToDecimal(node.Values[0]);
                    actrl.UpperNullValue = Convert.ToDecimal(node.Values[1]);
                    actrl.ValueEnabled = true;
                }

                    // LE, LT
                else if (node.Operator == AtomicOperatorEnum.LE ||
                    node.Operator == AtomicOperatorEnum.LT)
                {
                    // LE and LT put their single value in the lower field, while GE and GT below
                    // put it in the upper field.
                    actrl.LowerNullValue = Convert.ToDecimal(node.Values[0]);
                    actrl.ValueEnabled = true;
                }

                    // GE, GT
                else if (node.Operator == AtomicOperatorEnum.GE ||
                    node.Operator == AtomicOperatorEnum.GT)
                {
                    actrl.UpperNullValue = Convert.ToDecimal(node.Values[0]);
                    actrl.ValueEnabled = true;
                }
            }
            else if (ctrl is EnumMultipleSelectionControl && node.Values.Length > 0)
            {
                EnumMultipleSelectionControl actrl = ctrl as EnumMultipleSelectionControl;

                // IsEmpty preselects the node's values in the control only; In and NotIn also
                // write them into the element found in Tag.
                if (node.Operator == AtomicOperatorEnum.IsEmpty)
                    actrl.Preselect(node.Values);

                else if (node.Operator == AtomicOperatorEnum.In ||
                    node.Operator == AtomicOperatorEnum.NotIn)
                {

                    UIFormFilterElement fel = actrl.Tag as UIFormFilterElement;

                    actrl.Preselect(node.Values);
                    fel.SetValues(node.Values);

                }
            }

            else if (ctrl is EntitySelector)
            {
                // NOT SUPPORTED
            }
            else if (ctrl is ColorPicker)
            {
                // NOT SUPPORTED
            }
            else if (ctrl is CheckBox)
            {
                // Only the first value is used; Convert.ToBoolean accepts a bool or text such as
                // "True".
                Boolean bval = Convert.ToBoolean(node.Values[0]);
                (ctrl as CheckBox).Checked = bval;
            }
            else if (ctrl is NullableDateTimePicker)
            {
                // NOT SUPPORTED
            }
            else if (ctrl is RadDateTimePicker)
            {
                // NOT SUPPORTED
            }
            else if (ctrl is NullableNumericUpDown)
            {
                NullableNumericUpDown actrl = ctrl as NullableNumericUpDown;

                // IS NULL
                if (node.Operator == AtomicOperatorEnum.IsNull)
                {
                    // IsNull clears both the control and the element, a single value is copied to
                    // both, and any other shape is ignored.
                    actrl.Value = null;
                    (actrl.Tag as UIFormFilterElement).ResetValue();
                }
                else if (node.Values.Length == 1)
                {
                    actrl.Value = Convert.ToDecimal(node.Values[0]);
                    (actrl.Tag as UIFormFilterElement).SetValue(actrl.Value);
                }
            }
            else if (ctrl is NumericUpDown && node.Values.Length == 1)
            {
                NumericUpDown actrl = ctrl as NumericUpDown;

                // A value outside the control's Minimum..Maximum range throws
                // ArgumentOutOfRangeException.
                actrl.Value = Convert.ToDecimal(node.Values[0]);
            }
            else if (ctrl is MaskedTextBox && node.Values.Length > 0)
            {
                MaskedTextBox actrl = ctrl as MaskedTextBox;
                actrl.Text = Convert.ToString(node.Values[0]);
            }
            else if (ctrl is ComboBox && node.Values.Length > 0)
            {
                ComboBox actrl = ctrl as ComboBox;
                int index = -1;

                // if the property is a boolean, we need to match for both logical values or LOV values
                object value = null;
                // For a Boolean property the node holds a bool while the combo may list numeric
                // entries: for the property Flag_CE, true maps to 1 and false to 2, and other
                // property names keep the raw value.
                if (node.Property != null && node.Values[0] != null && node.Property.TypeDef.BaseType == BOBaseTypeEnum.Boolean)
                {
                    UIFormFilterElement fel = actrl.Tag as UIFormFilterElement;
                    if (fel != null)
                    {
                        switch (fel.PropertyDef.Name)
                        {
                            case "Flag_CE":
                                value = (((bool)node.Values[0]) == true) ? 1 : 2;
                                break;

                        }
                    }
                }

                value = value ?? node.Values[0];

                // Items match by reference or by equal ToString text, so an item holding decimal 1
                // matches an int 1 value. The loop keeps the last match, and when nothing matches
                // the selection stays as it was.
                foreach (ComboBoxElement item in actrl.Items)
                {
                    // match by value means be matched by type or content
                    if (item.Value == value || (item.Value != null && value != null && item.Value.ToString() == value.ToString()))
                        index = actrl.Items.IndexOf(item);
                }
                
                // Impose selected item in combo
                if (index > -1)
                    (ctrl as ComboBox).SelectedIndex = index;
            }
            else if (ctrl is TextBox && node.Values.Length > 0)
            {
                (ctrl as TextBox).Text = Convert.ToString(node.Values[0]);
            }
            else if (ctrl is OpIdSelector)
            {
                // The selector receives the whole node and interprets it itself.
                OpIdSelector actrl = ctrl as OpIdSelector;
                actrl.FilterNode = node;
            }
        }

        /// <summary>
        /// When the user opens a picker that holds the MaxDate sentinel, the calendar starts at the
        /// current date instead of the far-future bound.
        /// </summary>
        private static void picker_DropDown(object sender, EventArgs e)
        {
            DateTimePicker pick = sender as DateTimePicker;
            if (pick.Value == pick.MaxDate)
                pick.Value = DateTime.Now;
        }

        private static void picker_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+NumPad0 without Shift or Alt clears the date. For the Telerik picker the event
            // comes from its hosted text box, whose Parent is the picker, and NullableValue is set
            // to null; for the plain picker the MaxDate sentinel and the placeholder format are
            // restored. Marking the event handled stops further processing of the key.
            if (e.Control && e.Shift == false && e.Alt == false && e.KeyCode == Keys.NumPad0)
            {
                if (sender is HostedTextBoxBase)
                {
                    RadDateTimePicker pick = (sender as HostedTextBoxBase).Parent as RadDateTimePicker;
                    pick.NullableValue = null;
                }
                else
                {
                    DateTimePicker pick = sender as DateTimePicker;
                    pick.CustomFormat = string.Format("'{0}'", TranslationDictionary.TranslateKey(DATETIME_NULLMESSAGE));
                    pick.Value = pick.MaxDate;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds the words of at least 5 characters and the whole text of the textbox to the
        /// master autocompletion list, keeping only the 100 most recent entries.
        /// </summary>
        private static void OnTextBoxLostFocus(Object sender, EventArgs e)
        {
            //split into substrings
            TextBox txt = sender as TextBox;
            // Splits on space, comma, period and semicolon and drops empty pieces. For example,
            // "Old harbour, pier 12" yields Old, harbour, pier and 12, of which only harbour (five
            // or more characters) is kept, and the whole text is added afterwards.
            string[] substrings = txt.Text.Split(new char[] { ' ' , ',', '.', ';'}, StringSplitOptions.RemoveEmptyEntries);
            
            List<string> possibleCandidates = new List<string>();

            if (substrings != null)
            {
                for (int i = 0; i < substrings.Length; i++)
                {
                    if (substrings[i].Length >= 5)
                        possibleCandidates.Add(substrings[i]);
                }
                substrings = null;
                //add if there is
                UIControlFactory.PopulateAutoCompleteList(possibleCandidates.ToArray<string>());
                //clear
                possibleCandidates.Clear();
                //add the field to the list of possibly repeating tokens
                UIControlFactory.PopulateAutoCompleteList(txt.Text);

            }

            // delete oldest items and free resources as needed
            if (UIControlFactory.autocomplete.Count > 100)
            {
                // Removes the surplus from the front, where the earliest entries sit: with 103
                // entries the loop runs 3 times and keeps the latest 100.
                for (int i = UIControlFactory.autocomplete.Count - 100; i > 0; i--)
                    UIControlFactory.autocomplete.RemoveAt(0);
            }
        }


        /// <summary>
        /// Copies the control's current state into fel and returns true; it returns false, changing
        /// nothing, when the control's Tag is not this element, and a Tag of any other type makes
        /// the cast throw.
        /// </summary>
        public static bool MapValue(Control control, UIFormFilterElement fel)
        {
            if (control.Tag == null)
                return false;

            if ((UIFormFilterElement)control.Tag != fel)
                return false;

            // InBetweenControl
            if (control is InBetweenControl)
            {
                decimal? from = (control as InBetweenControl).LowerNullValue;
                decimal? to = (control as InBetweenControl).UpperNullValue;
                bool enabled = (control as InBetweenControl).ValueEnabled;

                // Cleared first, so a disabled range leaves the element with no values at all.
                fel.Values.Clear();

                // filter expects: a list of two values, always (null or not) when the checkbox is enabled
                if (enabled)
                {
                    fel.Values.Add(from);
                    fel.Values.Add(to);
                }

            }
            //EnumMultipleSelectionControl
            else if (control is EnumMultipleSelectionControl)
            {
                EnumMultipleSelectionControl actrl = control as EnumMultipleSelectionControl;

                // A null selection list resets the element, while an empty list still goes through
                // SetValues with a zero-length array.
                List<object> selItems = actrl.SelectedValues;
                if(selItems != null)
                {
                    object[] values = new object[selItems.Count];

                    for(int i = 0; i < selItems.Count; i++)
                    {
                        values[i] = selItems[i];
                    }
                    fel.SetValues(values);
                }
                else
                {
                    fel.ResetValue();
                }
                
            }
            else if (control is EntitySelector)
            {
                // the entity selector always use the ID to be added in a filter!
                int selectedId = (control as EntitySelector).SelectedEntity.ID;
                fel.SetValue(selectedId);
            }

            // ColorPicker
            else if (control is ColorPicker)
            {
                Color selection = (control as ColorPicker).SelectedColor;
                fel.SetValue(selection);
            }

                // CheckBox: don't assume the control was enabled but no value chose (treated as tri-state)
            else if (control is CheckBox)
            {
                // Only Checked is read, so an unchecked box stores false rather than no value.
                bool selection = (control as CheckBox).Checked;
                fel.SetValue(selection);
            }

                // NullableNumericChooser
            else if (control is NullableNumericUpDown)
            {
                // A null Value is stored as null.
                decimal? val = (control as NullableNumericUpDown).Value;
                fel.SetValue(val);
            }

                // NumericUpDown
            else if (control is NumericUpDown)
            {
                // RatingUpDown stores its NormalizedValue. A plain NumericUpDown value is
                // converted back to the CLR type of the element's current value by calling that
                // type's static Parse(string) through reflection, with decimal used when the
                // element holds null. For example, an element holding int 5 with the control at 7
                // ends up holding int 7; the target passed to Invoke is ignored for a static
                // method.
                if (control is RatingUpDown)
                {
                    fel.SetValue((control as RatingUpDown).NormalizedValue);
                }
                else
                {
                    // numeric up/down can change the filter value temporarily
                    Type clrtype = fel.GetValue() == null ? typeof(decimal) : fel.GetValue().GetType();
                    Type[] allowedparams = new Type[] { typeof(string) };
                    MethodInfo parser = clrtype.GetMethod("Parse", allowedparams);

                    // let it fail with an exception if the parse method does not exist
                    if (parser != null)
                    {
                        object[] pars = new object[] { (control as NumericUpDown).Value.ToString() };
                        fel.SetValue(parser.Invoke(fel.GetValue(), pars));
                    }
                    else
                    {
                        throw new UserInterfaceException(
                            string.Format(Properties.Resources._uex_NOPARSEMETHOD, fel.GetValue().GetType().Name, fel.PropertyName)
                        );
                    }
                }
            }

                // DateTimePicker
            else if (control is DateTimePicker)
            {
                DateTimePicker pick = control as DateTimePicker;

                // The date counts when there is no checkbox or it is ticked. The MaxDate sentinel
                // or an unticked box resets the element and redraws the placeholder; otherwise the
                // element gets the date and the picker returns to the configured format, read from
                // its own Tag, which equals fel after the check above.
                if (pick.ShowCheckBox == false || (pick.ShowCheckBox == true && pick.Checked == true))
                {
                    if (pick.Value == pick.MaxDate)
                    {
                        pick.CustomFormat = string.Format("'{0}'", TranslationDictionary.TranslateKey(DATETIME_NULLMESSAGE));
                        pick.Refresh();
                        fel.ResetValue();
                    }
                    else
                    {
                        string fmt = (pick.Tag as UIFormFilterElement).FormatString;
                        if (string.IsNullOrEmpty(fmt)) fmt = DATETIME_DEFAULTFMT;

                        pick.CustomFormat = fmt;
                        fel.SetValue(pick.Value);
                    }
                }
                else // nulled checkbox: null value
                {
                    pick.CustomFormat = string.Format("'{0}'", TranslationDictionary.TranslateKey(DATETIME_NULLMESSAGE));
                    pick.Refresh();
                    fel.ResetValue();
                }
            }

                // RadDateTimePicker
            else if (control is RadDateTimePicker)
            {
                RadDateTimePicker pick = control as RadDateTimePicker;

                // With a checkbox, unticking means no value; without one, NullableValue, possibly
                // null, is stored directly.
                if (pick.ShowCheckBox == true)
                {
                    if (pick.Checked)
                        fel.SetValue(pick.NullableValue);
                    else
                        fel.ResetValue();
                }
                else
                    fel.SetValue(pick.NullableValue);

            }
            // TRISTATE CONTROL
            else if (control is TriStateControl)
            {
                // Tested before the ComboBox branch because a TriStateControl also passes the
                // ComboBox test; State may be null.
                TriStateControl actrl = control as TriStateControl;
                fel.SetValue(actrl.State);
            }


            //Simple ComboBox
            else if (control is ComboBox)
            {
                object itemSelected = (control as ComboBox).SelectedItem;
                
                // Only ComboBoxElement items carry a value, so any other selection, or none,
                // leaves the element unchanged; selecting the "any" entry stores null.
                if (itemSelected as ComboBoxElement != null)
                {
                    //set value
                    fel.SetValue((itemSelected as ComboBoxElement).Value);                    
                }
            }
            // TEXTBOX
            else
            {
                // The remaining controls store trimmed text, with blank text stored as null.
                string value = control.Text.Trim();
                fel.SetValue(string.IsNullOrEmpty(value) ? null : value);
            }

            return true;
        }

        /// <summary>
        /// For an enumeration, returns the key whose entry Value equals the integer value, so value
        /// 2 gives the key of the entry with Value 2; if none matches, or the type is not an
        /// enumeration, the value's own text is returned. The (int) unboxing requires value to be a
        /// boxed int.
        /// </summary>
        public static string GetVisualRepresentation(BOTypeDef type, object value)
        {
            if (type.IsEnum)
            {
                // cache to do rapid lookup
                string visual = value.ToString();

                // find visual representation of the enumeration item
                foreach (string item in type.Enumeration.Keys)
                {
                    if (type.Enumeration[item].Value == (int)value)
                    {
                        visual = item;
                        break;
                    }
                }

                return visual;
            }
            else
                return value.ToString();
        }
        #endregion

        #region Static Controller Interface
        /// <summary>
        /// Returns a control and its element to their defaults. Range and checkbox controls reset
        /// only the control, and OpIdSelector resets its own selection; the other branches also
        /// reset the element found in Tag and restore configured defaults where they exist.
        /// </summary>
        public static void ResetValue(Control ctrl)
        {
            // WIN CONTROLS
            if (ctrl is InBetweenControl)
            {
                (ctrl as InBetweenControl).Reset();
            }

            else if (ctrl is EntitySelector)
            {
                (ctrl as EntitySelector).Reset();
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;
                fel.ResetValue();
            }

            else if (ctrl is ComboBox)
            {
                // reset according to what value has been set
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;

                // IF THE FILTER HAD DEFAULT VALUES FOR THE CONTROL, RESTORE IT
                if (fel.FirstDefaultValue != null)
                {
                    ComboBoxElement selectedItem = null;
                    foreach (ComboBoxElement item in (ctrl as ComboBox).Items)
                    {
                        // Defaults are matched with Object.Equals, so the stored default must have
                        // the same type as the item value: an int 1 does not match an item holding
                        // decimal 1.
                        if (Object.Equals(fel.FirstDefaultValue, item.Value))
                            selectedItem = item;
                    }

                    // preselected item is fixed ...
                    if (selectedItem != null)
                    {
                        (ctrl as ComboBox).SelectedItem = selectedItem;
                        // The element is put back to its defaults rather than emptied, so it
                        // agrees with the restored item.
                        fel.ResetDefault();
                    }
                    else
                    {
                        (ctrl as ComboBox).SelectedIndex = 0;
                        fel.ResetValue();
                    }
                }
                else
                {
                    (ctrl as ComboBox).SelectedIndex = 0;
                    fel.ResetValue();
                }
            }
            else if (ctrl is TextBox)
            {
                (ctrl as TextBox).Text = string.Empty;
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;
                fel.ResetValue();
            }
            else if (ctrl is DateTimePicker)
            {
                (ctrl as DateTimePicker).Value = (ctrl as DateTimePicker).MaxDate;
                // The plain picker returns to the MaxDate sentinel, which MapValue reads as no
                // date.
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;
                fel.ResetValue();
            }
            else if (ctrl is NumericUpDown)
            {
                // If the filter has a default value, pre-load the value in the control
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;
                // The default is parsed from its text into the control. Without a default the
                // control keeps its current value while the element receives Minimum.
                if (fel.FirstDefaultValue != null)
                {
                    (ctrl as NumericUpDown).Value = System.Decimal.Parse(fel.FirstDefaultValue.ToString());
                    fel.SetValue(fel.FirstDefaultValue);
                }
                else
                {
                    fel.SetValue((ctrl as NumericUpDown).Minimum);
                }
            }
            else if (ctrl is NullableNumericUpDown)
            {
                // If the filter has a default value, pre-load the value in the control
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;
                // DBNull counts as no default, as in CreateControl, so the control and the element
                // are both emptied.
                if (fel.FirstDefaultValue != DBNull.Value && fel.FirstDefaultValue != null)
                {
                    (ctrl as NullableNumericUpDown).Value = System.Decimal.Parse(fel.FirstDefaultValue.ToString());
                    fel.SetValue(fel.FirstDefaultValue);
                }
                else
                {
                    (ctrl as NullableNumericUpDown).Value = null;
                    fel.ResetValue();
                }
            }
            else if (ctrl is EnumMultipleSelectionControl)
            {
                UIFormFilterElement fel = ctrl.Tag as UIFormFilterElement;
                (ctrl as EnumMultipleSelectionControl).Reset();

                // The element is emptied first, then refilled with the defaults that are also
                // preselected in the control.
                fel.ResetValue();
                if (fel.DefaultCount > 0)
                {
                    (ctrl as EnumMultipleSelectionControl).Preselect(fel.DefaultValues);
                    fel.SetValues(fel.DefaultValues);
                }
            }
            else if (ctrl is CheckBox)
            {
                (ctrl as CheckBox).Checked = false;
            }
            else if (ctrl is OpIdSelector)
            {
                OpIdSelector actrl = ctrl as OpIdSelector;
                actrl.ResetSelection();
            }
        }
        #endregion

        #region Internal logic
        /// <summary>
        /// Counts the characters after the first period: "#,##0.00" gives 2, while "0" or null
        /// gives 0; with more than one period only the text between the first and second counts.
        /// </summary>
        private static int GetDecimalNumberFromMask(string mask)
        {
            if (mask != null)
            {
                string[] tokens = mask.Split(new char[] { '.' });
                if (tokens.Length > 1)
                {
                    return tokens[1].Length;
                }
            }
            return 0;
        }

        /// <summary>
        /// True when the property name or its type name contains "amount" in any letter case, for
        /// example NetAmount or AMOUNT_TOTAL.
        /// </summary>
        private static bool IsAmount(BOPropertyDef prop)
        {
            string buf = prop.Name.ToLower();
            if (buf.IndexOf("amount") > -1)
                return true;

            buf = prop.TypeDef.Name.ToLower();
            if (buf.IndexOf("amount") > -1)
                return true;
            return false;
        }
        #endregion
    }
}
