/*
 * Shows a drop-down of saved user filter presets, with buttons to create, overwrite and delete
 * them, and passes selection changes on to the host through PositionChangedEventHandlerEvent. The
 * host calls the public Initialize with its form, task and name. It supplies the current filter
 * and the preset list through the GetCurrentFilter and GetPresents events. Each button sends its
 * change through Messaging, updates the shared Messaging.UserFilters list on success, and refills
 * the drop-down from GetPresents with the affected preset selected. When presets are disabled in
 * client settings, the four controls are disabled and the drop-down is not filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public class FilteringPickList : GETUserControl
    {
        /// <summary>
        /// Owner form for the name prompt in btnNewItem_Click; it stays null until the public
        /// Initialize runs.
        /// </summary>
        private Form _form ;
        /// <summary>
        /// Combined with _task to build the translation key of the first entry's label, and stored
        /// as TargetPostfix on new viewer and dashboard presets.
        /// </summary>
        private string _name;
        /// <summary>
        /// Task of the presets this control manages; every new UserFilter gets this task.
        /// </summary>
        private UserFilterTask _task;  
        /// <summary>
        /// Holds the tooltips set on the three buttons in the constructor.
        /// </summary>
        private ToolTip tt;

        private IContainer components = null;
        private Button btnEraseItem;
        private Button btnSaveItem;
        private Button btnNewItem;
        private RadDropDownList ddPresets;

        /// <summary>
        /// Происходит при изменении текущего фильтра
        /// </summary>
        public event PositionChangedEventHandler PositionChangedEventHandlerEvent;

        /// <summary>
        /// Происходит при добавлении нового фильтра
        /// </summary>
        public event EventHandler<EventArgs<UserFilter>> FilterAdded;


        public FilteringPickList()
        {
            _form = null;
            InitializeComponent();
            InitializeFilterPresets();
            tt = new ToolTip();
            tt.SetToolTip(btnNewItem, _T("m_tt_NewFilter"));
            tt.SetToolTip(btnSaveItem, _T("m_tt_SaveFilter"));
            tt.SetToolTip(btnEraseItem, _T("m_tt_DeleteFilter"));
        }

        /// <summary>
        /// Switches all four child controls together, so the drop-down's Enabled state can serve as
        /// the on/off flag read by FilterIsEnbaled.
        /// </summary>
        private void EnabledControl(bool enabled)
        {
            btnEraseItem.Enabled = enabled;
            btnSaveItem.Enabled = enabled;
            btnNewItem.Enabled = enabled;
            ddPresets.Enabled = enabled;
        }

        /// <summary>
        /// Reflects whatever EnabledControl last set, including the settings check made at
        /// construction.
        /// </summary>
        private bool FilterIsEnbaled
        {
            get
            {
                return ddPresets.Enabled;
            }
        }

        /// <summary>
        /// Заполняет список пресетов
        /// </summary>        
        private void InitializeFilterPresets()
        {
            // Without a ClientSettings instance the controls stay enabled; otherwise the
            // EnableFilterPresets setting decides.
            if (ClientSettings.Instance != null)
            {
                EnabledControl(ClientSettings.EnableFilterPresets);
            }
            else
            {
                EnabledControl(true);
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the selected item's value is not a UserFilter.
        /// </summary>
        public UserFilter SelectedUserFilter
        {
            get
            {
                return ddPresets.SelectedItem == null ? null : ddPresets.SelectedItem.Value as UserFilter;
            }
        }

        /// <summary>
        /// Asks the host for the preset list; null when no handler is attached, and a null list
        /// makes the private Initialize clear the drop-down instead of filling it.
        /// </summary>
        private IEnumerable<UserFilter> MyPresents
        {
            get { return GetPresents == null ? null : GetPresents(); }
        }

        /// <summary>
        /// Инициализирует компонент
        /// </summary>
        public void Initialize(Form form, UserFilterTask task, string name, IEnumerable<UserFilter> filters = null, UserFilter focus = null)
        {
            // These values feed the entry label and new presets, so this overload must run before
            // the buttons are used.
            this._form = form;
            this._name = name;
            this._task = task;            
            Initialize(filters, focus);
        }

        /// <summary>
        /// Инициализирует компонент
        /// </summary>
        private void Initialize(IEnumerable<UserFilter> filters = null, UserFilter focus = null)
        {
            if (!FilterIsEnbaled) return;
            // Фильтры
            string postFixName = _task.ToString() + _name;
            // The key is "m_cb" followed by the task's string form and _name, and the translated
            // text is wrapped in angle brackets to form the label.
            String myFilter = "<" + TranslationDictionary.TranslateKey("m_cb" + postFixName) + ">";
            // With a list, the presets are added and focus is selected; without one, the drop-down
            // is cleared. Both helpers are given the drop-down together with
            // ddPresets_SelectedIndexChanged.
            if (filters != null)
            {
                UserFilterHelper.AddPresets(myFilter, ddPresets, ddPresets_SelectedIndexChanged, filters, focus);
            }
            else
            {
                UserFilterHelper.ClearPresets(myFilter, ddPresets, ddPresets_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Сбрасывает фильтры
        /// </summary>
        public void Reset()
        {
            // The handler is detached while index 0 is set, so a reset does not raise
            // PositionChangedEventHandlerEvent; it is attached again afterwards.
            ddPresets.SelectedIndexChanged -= ddPresets_SelectedIndexChanged;
            ddPresets.SelectedIndex = 0;
            ddPresets.SelectedIndexChanged += ddPresets_SelectedIndexChanged;
        }

        private void ddPresets_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Forwards the drop-down's sender and arguments unchanged to the host; nothing happens
            // when no handler is attached.
            if (PositionChangedEventHandlerEvent != null)
            {
                PositionChangedEventHandlerEvent(sender, e);
            }
        }

        public delegate BOFilter DelegateGetCurrentFilter();

        public delegate IEnumerable<UserFilter> DelegateGetPresents();

        /// <summary>
        /// Метод для получения текущего фильтра
        /// </summary>
        public event DelegateGetCurrentFilter GetCurrentFilter;

        /// <summary>
        /// Метод для получения списка пресетов
        /// </summary>
        public event DelegateGetPresents GetPresents;

        /// <summary>
        /// Null when the host attached no GetCurrentFilter handler, in which case a new preset is
        /// not created.
        /// </summary>
        private BOFilter CurrentFilter
        {
            get
            {
                return GetCurrentFilter == null ? null : GetCurrentFilter();
            }
        }

        #region EventHandler

        /// <summary>
        /// Создание нового пресета
        /// </summary>
        private void btnNewItem_Click(object sender, EventArgs e)
        {
            String name = "";
            if (TextInputBox.Show(_form, _T("m_NameYourPreset_title"), _T("m_NameYourPreset_text"), null, 50,
                                  false, out name) == DialogResult.OK)
            {
                // A blank name is rejected with a warning, and nothing is sent.
                if (String.IsNullOrEmpty(name))
                {
                    GETMessageBox.Show(_T("m_WarningFilterNameEmpty"), MessageBoxButtons.OK, MessageBoxIcon.Warning, null,
                                       false);
                    return;
                }

                // Names are compared exactly against the text of every entry, the first entry
                // included, so a duplicate name is refused before anything is sent.
                foreach (RadListDataItem item in ddPresets.Items)
                {
                    if (item != null && item.Text == name)
                    {
                        GETMessageBox.Show(_T("m_WarningFilterNameExist"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                           null, false);
                        return;
                    }
                }
                

                BOFilter filter = CurrentFilter;
                
                if (filter != null)
                {
                    // The preset is built from the host's current filter with id -1. The copy
                    // returned by the server, not this object, is the one stored and selected.
                    UserFilter userFilter = new UserFilter(-1, filter, _task, name);
                    // Viewer and dashboard presets carry the control's name as TargetPostfix,
                    // which ties them to one particular viewer or dashboard.
                    if (_task == UserFilterTask.Viewer || _task == UserFilterTask.DashboardFilter)
                    {
                        userFilter.TargetPostfix = _name;
                    }

                    MessagingError error;

                    UserFilter f = Messaging.CreateUpdateFilter(userFilter, out error);
                    // On a non-Norm status or a null result, the preset is dropped and the local
                    // list is left unchanged.
                    if (error.Status != ResponseStatus.Norm || f == null)
                    {
                        return;
                    }

                    // The preset is added to the shared list before the refill, so GetPresents
                    // returns it and it can be focused.
                    Messaging.UserFilters.Add(f);

                    Initialize(MyPresents, f);

                    if (FilterAdded != null)
                    {
                        FilterAdded(this, new EventArgs<UserFilter>(f));
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет изменения пресета
        /// </summary>
        private void btnSaveItem_Click(object sender, EventArgs e)
        {
            if (ddPresets.SelectedItem == null)
                return;
            
            // Only an entry whose value is a UserFilter can be overwritten, and the user must
            // confirm first.
            UserFilter uf = ddPresets.SelectedItem.Value as UserFilter;
            if (uf != null && GETMessageBox.Show(_T("m_ConfirmUpdatePreset"), MessageBoxButtons.YesNo, null, false) == DialogResult.Yes)
            {

                BOFilter of = CurrentFilter;
                // A clone receives the new content, so the cached uf stays unchanged unless the
                // server accepts the update.
                UserFilter f = (UserFilter)uf.Clone();
                f.ContentString = UserFilter.CreateContentFromFilter(of);

                MessagingError error;
                UserFilter nf = Messaging.CreateUpdateFilter(f, out error);
                if (error.Status == ResponseStatus.Norm)
                {
                    // The returned preset replaces the old one at the same position in
                    // Messaging.UserFilters, which keeps the list order.
                    int index = Messaging.UserFilters.IndexOf(uf);
                    Messaging.UserFilters.RemoveAt(index);
                    Messaging.UserFilters.Insert(index, nf);

                    Initialize(MyPresents, nf);
                }
            }
        }

        /// <summary>
        /// Кнопка удаления фильтра
        /// </summary>
        private void btnEraseItem_Click(object sender, EventArgs e)
        {
            if (ddPresets.SelectedItem == null)
                return;

            // Only an entry holding a UserFilter can be deleted, after a Yes in the warning box.
            UserFilter uf = ddPresets.SelectedItem.Value as UserFilter;

            if (uf != null)
            {
                DialogResult result = GETMessageBox.Show(_T("m_UserFilterConfirmDelete"), MessageBoxButtons.YesNo,
                                                         MessageBoxIcon.Warning, null, false);

                if (result == DialogResult.Yes)
                {
                    MessagingError messagingError;
                    // The local list is changed only after the server reports success.
                    bool success = Messaging.RemoveUserFilter(uf, out messagingError);
                    if (success)
                    {
                        int index = Messaging.UserFilters.IndexOf(uf);
                        Messaging.UserFilters.RemoveAt(index);

                        // The drop-down is refilled with no focus. The handler is then called with
                        // null arguments, so the host is told the selection changed.
                        Initialize(MyPresents);
                        ddPresets_SelectedIndexChanged(ddPresets, null);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes designer components when disposing is true, then lets the base class release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Places the drop-down on the left and the new, save and delete buttons to its right. It
        /// also wires each button's click handler and the drop-down's selection handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnEraseItem = new System.Windows.Forms.Button();
            this.btnSaveItem = new System.Windows.Forms.Button();
            this.btnNewItem = new System.Windows.Forms.Button();
            this.ddPresets = new Telerik.WinControls.UI.RadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.ddPresets)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEraseItem
            // 
            this.btnEraseItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEraseItem.Image = GeneralResources.eraser;
            this.btnEraseItem.Location = new System.Drawing.Point(266, 3);
            this.btnEraseItem.Name = "btnEraseItem";
            this.btnEraseItem.Size = new System.Drawing.Size(23, 23);
            this.btnEraseItem.TabIndex = 54;
            this.btnEraseItem.UseVisualStyleBackColor = true;
            this.btnEraseItem.Click += new System.EventHandler(this.btnEraseItem_Click);
            // 
            // btnSaveItem
            // 
            this.btnSaveItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSaveItem.Image = GeneralResources.disksave;
            this.btnSaveItem.Location = new System.Drawing.Point(237, 3);
            this.btnSaveItem.Name = "btnSaveItem";
            this.btnSaveItem.Size = new System.Drawing.Size(23, 23);
            this.btnSaveItem.TabIndex = 53;
            this.btnSaveItem.UseVisualStyleBackColor = true;
            this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);
            // 
            // btnNewItem
            // 
            this.btnNewItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNewItem.Image = GeneralResources.newitem;
            this.btnNewItem.Location = new System.Drawing.Point(208, 3);
            this.btnNewItem.Name = "btnNewItem";
            this.btnNewItem.Size = new System.Drawing.Size(23, 23);
            this.btnNewItem.TabIndex = 52;
            this.btnNewItem.UseVisualStyleBackColor = true;
            this.btnNewItem.Click += new System.EventHandler(this.btnNewItem_Click);
            // 
            // ddPresets
            // 
            this.ddPresets.AutoCompleteDisplayMember = null;
            this.ddPresets.AutoCompleteValueMember = null;
            this.ddPresets.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.ddPresets.Location = new System.Drawing.Point(3, 3);
            this.ddPresets.Name = "ddPresets";
            this.ddPresets.Size = new System.Drawing.Size(199, 20);
            this.ddPresets.TabIndex = 55;
            this.ddPresets.Text = "ddPresets";
            this.ddPresets.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.ddPresets_SelectedIndexChanged);
            // 
            // FilteringPickList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ddPresets);
            this.Controls.Add(this.btnEraseItem);
            this.Controls.Add(this.btnSaveItem);
            this.Controls.Add(this.btnNewItem);
            this.Name = "FilteringPickList";
            this.Size = new System.Drawing.Size(293, 29);
            ((System.ComponentModel.ISupportInitialize)(this.ddPresets)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
