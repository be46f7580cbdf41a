/*
 * A WinForms control that shows a multi-valued selection from an enumeration type definition as
 * one semicolon-separated label, next to a button that opens a modal popup for editing it. The
 * popup receives the type definition, the current selection and the display flags. When the popup
 * closes with OK, its checked values replace the selection, the label and tooltip are rebuilt, and
 * evtSelectionChanged is raised. A context menu on the button switches between short-list and
 * full-list modes, and the two menu check marks are kept opposite to each other.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;

using Com.BelroNex.Helpers;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    internal sealed class EnumMultipleSelectionControl : GETUserControl
    {
        public event EventHandler	evtEnumDefinitionChanged;
        public event EventHandler	evtSelectionChanged;

        private ToolTip						tip;
        private BOTypeDef					_def;
        private bool						_shortlist;
        private bool						_usekeys;
        private bool						_shownull;
        private bool                        _asTree;
        /// <summary>
        /// The selection list can be null until SelectedValues, Preselect or the popup assigns it,
        /// and Reset sets it back to null, so every reader here checks for null first.
        /// </summary>
        public List<object>					_selection;
        private bool _sortItems= true;

        private System.ComponentModel.IContainer	components;
        private Button								btnOpenPopup;
        private Label								textSelecion;
        private ContextMenuStrip					stipMenuMode;
        private ToolStripMenuItem					stripShortList;
        private ToolStripMenuItem					stripFullList;

        public BOTypeDef					TypeDef
        {
            get
            {
                return _def;
            }
            set
            {
                // A non-enumeration throws before anything changes. Assigning the same definition
                // again returns early, so the selection is not cleared and no event is raised.
                if (!value.IsEnum)
                {
                    throw new ArgumentException("Must be an enumeration", "TypeDef");
                }
                else
                {
                    if (_def == value)
                    {
                        return;
                    }
                    _def = value;
                    // The existing list is emptied in place, so a list obtained earlier from
                    // SelectedValues is emptied too.
                    if (_selection != null)
                    {
                        _selection.Clear();
                    }
                    if (evtEnumDefinitionChanged != null)
                    {
                        evtEnumDefinitionChanged(this, new EventArgs());
                    }
                }
            }
        }

        public bool			UseKeys
        {
            get { return _usekeys; }
            set { _usekeys = value; }
        }

        public bool			ShowNullValue
        {
            get { return _shownull; }
            set { _shownull = value; }
        }

        public bool SortItems
        {
            get { return this._sortItems; }
            set { this._sortItems = value; }
        }
        /// <summary>
        /// Only the flag and the menu check marks change; no event is raised and the label is not
        /// rebuilt.
        /// </summary>
        public bool			ShortListMode
        {
            get { return _shortlist; }
            set 
            { 
                _shortlist = value;
                stripShortList.Checked	= _shortlist;
                stripFullList.Checked	= !_shortlist;
            }
        }

        public bool ShowAsTree
        {
            get { return _asTree; }
            set { _asTree = value; }
        }

        /// <summary>
        /// The list is created lazily so callers never get null. The returned object is the live
        /// selection, so changing it edits the selection without refreshing the label or raising
        /// evtSelectionChanged.
        /// </summary>
        public List<object>		SelectedValues
        {
            get 
            {
                if (_selection == null)
                {
                    _selection = new List<object>();
                }	
                return _selection; 
            }
        }

        /// <summary>
        /// The values are copied into a new list, so later changes to the caller's sequence do not
        /// affect the selection.
        /// </summary>
        public void Preselect(System.Collections.Generic.IEnumerable<object> values)
        {
            this._selection = new List<object>(values);
            UpdateDisplay();
            if(evtSelectionChanged != null)
                evtSelectionChanged(this, new EventArgs());
        }

        /// <summary>
        /// The tooltip's ReshowDelay is 0. It starts with empty text and is later given the label's
        /// text by UpdateDisplay.
        /// </summary>
        public EnumMultipleSelectionControl() : base()
        {
            InitializeComponent();

            this.stripShortList.Click += new EventHandler(OnListModeClicked);
            this.stripFullList.Click += new EventHandler(OnListModeClicked);

            this.tip = new ToolTip();
            this.tip.ReshowDelay = 0;
            this.tip.SetToolTip(this.textSelecion, string.Empty);
        }

        /// <summary>
        /// The definition is stored directly in the field rather than through TypeDef, so
        /// evtEnumDefinitionChanged is not raised during construction.
        /// </summary>
        public EnumMultipleSelectionControl(BOTypeDef def, bool shortlist) : this() 
        {
            if (def == null) 
            {
                throw new ArgumentNullException("def");
            }
            else 
            {
                if (!def.IsEnum)
                {
                    throw new ArgumentException("Type definition must be an enumeration", "def");
                }
                else
                {
                    _def = def;
                    _shortlist = shortlist;
                    stripShortList.Checked	= _shortlist;
                    stripFullList.Checked	= !_shortlist;
                }
            }
        }

        public EnumMultipleSelectionControl(BOTypeDef def, EnumMultipleSelectionControlFunctions functions) : this()
        {
            if (def == null) 
            {
                throw new ArgumentNullException("def");
            }
            else 
            {
                if (!def.IsEnum)
                {
                    throw new ArgumentException("Type definition must be an enumeration", "def");
                }
                else
                {
                    _def		= def;
                    // Each flag is tested by masking the byte value, so a functions value that
                    // combines ShortList and AsTree sets both fields to true.
                    _shortlist	= ((byte)functions & (byte)EnumMultipleSelectionControlFunctions.ShortList) > 0;
                    _asTree		= ((byte)functions & (byte)EnumMultipleSelectionControlFunctions.AsTree) > 0;
                    stripShortList.Checked	= _shortlist;
                    stripFullList.Checked	= !_shortlist;
                }
            }
        }

        /// <summary>
        /// Starts in full-list mode.
        /// </summary>
        public EnumMultipleSelectionControl(BOTypeDef def) : this(def, false)
        {}

        /// <summary>
        /// Any sender other than the short-list item selects full-list mode.
        /// </summary>
        private void OnListModeClicked(object sender, EventArgs e)
        {
            if (sender == stripShortList)
            {
                _shortlist	= true;
            }
            else
            {
                _shortlist	= false;
            }

            stripShortList.Checked	= _shortlist;
            stripFullList.Checked	= !_shortlist;
        }

        private void PopupButtonClicked(object sender, EventArgs e)
        {
            // The popup gets the live selection, which may still be null, along with every display
            // flag.
            EnumMultipleSelectionPopup	popup = new EnumMultipleSelectionPopup(this._def, this._selection, _shortlist, _usekeys, _shownull, _sortItems, _asTree);
            popup.Resize							+= popup_SizeChanged;
            popup.Location							= PopupLocationHelper.GetLocation(this, popup);
            if (popup.ShowDialog(this) == DialogResult.OK)
            {
                _selection							= popup.CheckedValues;
                UpdateDisplay();
                if (evtSelectionChanged != null)
                    evtSelectionChanged(this, new EventArgs());
            }
            // Whether the dialog was confirmed or cancelled, focus moves forward to the next
            // control. Nested controls are included and the search wraps around.
            if (this.Parent != null)
            {
                this.Parent.SelectNextControl(this, true, false, true, true);
            }
        }

        /// <summary>
        /// If the popup was placed above the control, its bottom edge is anchored to the control's
        /// top after each resize. For example, with the control's screen top at 500 and a popup
        /// height of 300, the popup's Y becomes 200.
        /// </summary>
        private void popup_SizeChanged(object sender, EventArgs e)
        {
            Control		popup		= sender as Control;
            System.Drawing.Point	pnt			= popup.Location;
            // This converts the control's position into screen coordinates through its Parent, so
            // the control must have a parent at that point.
            System.Drawing.Point	btnScrnLoc	= this.Parent.PointToScreen(this.Location);
            if (popup.Location.Y < btnScrnLoc.Y)
            {
                pnt.Y = btnScrnLoc.Y - popup.Height;
                popup.Location = pnt;
            }
        }

        /// <summary>
        /// Each item, followed by "; ", is appended in selection order, and the final two
        /// characters are then removed. For example, [DBNull, "A"] with UseKeys set produces the
        /// translated is-null text in parentheses, then "; A".
        /// </summary>
        private void UpdateDisplay()
        {
            if (_selection == null || _selection.Count == 0)
            {
                this.textSelecion.Text = string.Empty;
            }
            else
            {
                System.Text.StringBuilder	bldr = new System.Text.StringBuilder();
                foreach (object o in _selection)
                {
                    if (o == DBNull.Value)
                    {
                        bldr.AppendFormat("({0})", _T("m_operator_IsNull"));
                    }
                    else
                    {
                        if (_usekeys)
                        {
                            bldr.Append(o.ToString());
                        }
                        else
                        {
                            // The translation key is built as "m_", the definition name, "_", and
                            // the value. A definition named Color with the value Red gives
                            // "m_Color_Red".
                            bldr.Append(TranslationDictionary.TranslateKey("m_" + _def.Name + "_" + o));
                        }
                    }
                    bldr.Append("; ");
                }
                bldr.Remove(bldr.Length - 2, 2);

                this.textSelecion.Text = bldr.ToString();
            }
            // The tooltip always gets the same text as the label, and that text is empty when
            // nothing is selected.
            this.tip.SetToolTip(this.textSelecion, this.textSelecion.Text);
        }

        private void btnOpenPopup_KeyPress(object sender, KeyPressEventArgs e)
        {}

        /// <summary>
        /// Clearing before setting to null also empties any list previously returned by
        /// SelectedValues. No selection event is raised.
        /// </summary>
        public void Reset()
        {
            if (_selection != null)
            {
                _selection.Clear();
                _selection = null;
            }

            UpdateDisplay();
        }

        /// <summary>
        /// The container owns the context menu, because the menu was created with components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The MinimumSize and MaximumSize settings fix the control's height at 22 while letting
        /// its width vary from 120 upward.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOpenPopup = new Button();
            this.stipMenuMode = new ContextMenuStrip(this.components);
            this.stripShortList = new ToolStripMenuItem();
            this.stripFullList = new ToolStripMenuItem();
            this.textSelecion = new Label();
            this.stipMenuMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpenPopup
            // 
            this.btnOpenPopup.ContextMenuStrip = this.stipMenuMode;
            this.btnOpenPopup.Dock = DockStyle.Right;
            this.btnOpenPopup.Image = GeneralResources.popdown;
            this.btnOpenPopup.Location = new System.Drawing.Point(101, 1);
            this.btnOpenPopup.Name = "btnOpenPopup";
            this.btnOpenPopup.Size = new System.Drawing.Size(18, 20);
            this.btnOpenPopup.TabIndex = 0;
            this.btnOpenPopup.UseVisualStyleBackColor = true;
            this.btnOpenPopup.Click += new EventHandler(this.PopupButtonClicked);
            this.btnOpenPopup.KeyPress += new KeyPressEventHandler(this.btnOpenPopup_KeyPress);
            // 
            // stipMenuMode
            // 
            this.stipMenuMode.Items.AddRange(new ToolStripItem[] {
                this.stripShortList,
                this.stripFullList});
            this.stipMenuMode.Name = "stipMenuMode";
            this.stipMenuMode.ShowCheckMargin = true;
            this.stipMenuMode.ShowImageMargin = false;
            this.stipMenuMode.Size = new System.Drawing.Size(142, 48);
            // 
            // stripShortList
            // 
            this.stripShortList.Name = "stripShortList";
            this.stripShortList.Size = new System.Drawing.Size(141, 22);
            this.stripShortList.Text = "m_ShortList";
            // 
            // stripFullList
            // 
            this.stripFullList.Name = "stripFullList";
            this.stripFullList.Size = new System.Drawing.Size(141, 22);
            this.stripFullList.Text = "m_FullList";
            // 
            // textSelecion
            // 
            this.textSelecion.BackColor = System.Drawing.SystemColors.Window;
            this.textSelecion.Dock = DockStyle.Fill;
            this.textSelecion.Location = new System.Drawing.Point(1, 1);
            this.textSelecion.Name = "textSelecion";
            this.textSelecion.Padding = new Padding(1);
            this.textSelecion.Size = new System.Drawing.Size(100, 20);
            this.textSelecion.TabIndex = 1;
            this.textSelecion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EnumMultipleSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.textSelecion);
            this.Controls.Add(this.btnOpenPopup);
            this.CustomBorder = true;
            this.MaximumSize = new System.Drawing.Size(0, 22);
            this.MinimumSize = new System.Drawing.Size(120, 22);
            this.Name = "EnumMultipleSelectionControl";
            this.Padding = new Padding(1);
            this.Size = new System.Drawing.Size(120, 22);
            this.stipMenuMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
