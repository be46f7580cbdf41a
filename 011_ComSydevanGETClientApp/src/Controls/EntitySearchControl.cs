/*
 * Lets a user build a search over one entity type and hands the work of building the actual
 * BOFilter to the host. InitializeFilterPanel stores the UIFormFilter in the filter field, gives
 * it to the dynamic form panel, passes its property definitions to the sorting fields, loads
 * matching presets into the pick list, and then clears everything. The search button and the pick
 * list both go through the host's ApplyFilter handler, with true and false respectively. Picking a
 * preset clears the form and then refills the dynamic form and the sort fields from it. MyPresets
 * and the preset setup read the filter field, so InitializeFilterPanel must run before them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.MessagingLayer;

using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using System.Drawing;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    sealed partial class EntitySearchControl : GETUserControl
    {
        /// <summary>
        /// Handlers return the BOFilter built by the host; the flag is true when the search button
        /// fires it and false when the pick list asks for the current filter.
        /// </summary>
        public delegate BOFilter DelegateApplyFilter(bool applyNext);
        public event DelegateApplyFilter ApplyFilter;
        
        public event EventHandler evtStartSearch;
        public event EventHandler evtClearSearch;
        public event EventHandler ManagePresetsClicked;
        public event EventHandler<EventArgs<Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilter>> PresetSelected;
        public event EventHandler evtFilterChanged;

        /// <summary>
        /// Set only by InitializeFilterPanel; the Filter setter changes the panel's filter but not
        /// this field.
        /// </summary>
        private UIFormFilter filter;

        /// <summary>
        /// Starts false, flipped by SimpleOrAdvancedButtonClicked and passed to every SetFilter
        /// call.
        /// </summary>
        private bool advancedMode;
        
        public IEnumerable<Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilter> MyPresets
        {
            get
            {
                // Keeps user filters whose target entity equals the filter's business object name
                // and whose task is Search; throws NullReferenceException while filter is still
                // null.
                return Messaging.UserFilters.FindAll(i => i.TargetEntity == filter.TargetBODefName && i.Task == Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilterTask.Search);
            }
        }

        public EntitySearchControl()
        {
            InitializeComponent();
            dynamicForm.ActionResizeWindow += size => { };
            this.Resize += delegate(Object s, EventArgs e)
            {
                var forms = s as EntitySearchControl;
                // Keeps the dynamic form as wide as the control after every resize.
                if (forms != null) dynamicForm.SetWidth(forms.Size.Width);
            };
            dynamicForm.evtFilterChanged += OnFilterChanged;

            // The pick list pulls the current filter and the preset list on demand instead of
            // holding copies.
            _fpl.GetCurrentFilter += () => ApplyFilter(false);
            _fpl.GetPresents += () => MyPresets;
            _fpl.PositionChangedEventHandlerEvent += new PositionChangedEventHandler(ddPresets_SelectedIndexChanged);
        }


        private void OnFilterChanged(Object s, EventArgs e)
        {
            // Disables search when the filter has no properties; nothing in this method enables it
            // again.
            if (filter != null && filter.CountProperties == 0 )
                btnSearch.Enabled = false;
            if (filter != null)
                this.labelSearchFor.Text = String.Format(_T("m_SearchFor"), _T(String.Format("m_entity_{0}_p", filter.TargetBODefName)));
        }


        /// <summary>
        /// Initialisation du filtre courant
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIFormFilter Filter
        {
            get { return dynamicForm.UIFilter; }
            set
            {
                // Leaves the filter field, sort fields and presets untouched, then raises
                // evtFilterChanged.
                dynamicForm.SetFilter(value, advancedMode);
                if (this.evtFilterChanged != null)
                    this.evtFilterChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Current selcetd Group.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIFormFilterGroup SelectedGroup
        {
            get { return dynamicForm.SelectedGroup; }
        }

        [DefaultValue(false), Category(""), Description("Shows or hides the top / sort options panel")]
        public bool ShowPresetOptions
        { get { return presetoptionsenabled; } set { presetoptionsenabled = value; } }

        private bool presetoptionsenabled;

        public List<BOFilterSortCriterion> SortingList
        {
            get
            {
                return this._csf.GetSortProperties();
            }
        }

        private void SearchButtonClicked(object sender, EventArgs e)
        {
            btnSearch.Focus();
            ApplyFilter(true);
        }
        /// <summary>
        /// Get reference of DynamicPanel
        /// </summary>
        public DynamicFormPanel DynamicFormControl
        {
            get
            {
                return dynamicForm;
            }
        }

        void SimpleOrAdvancedButtonClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Leaving advanced mode sets every element flagged as advanced to null, so criteria no
            // longer shown stop applying.
            advancedMode = !advancedMode;
            if (!advancedMode)
            {
                foreach (var group in filter)
                    foreach (var element in group.Values)
                        if (element.IsAdvanced)
                            element.SetValue(null);
            }
            dynamicForm.IsAdvanced = advancedMode;
        }

        public void InitializeFilterPanel(UIFormFilter iFilter)
        {
            filter = iFilter;
            // MyPresets depends on the filter field assigned just above.
            _fpl.Initialize(null, Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilterTask.Search, filter.Name, MyPresets, null);
            dynamicForm.SetFilter(filter, advancedMode);
            ICollection<BOPropertyDef> lBOPropertyDefs = new List<BOPropertyDef>();
            foreach (var lGroup in filter)
                foreach (var lUIElement in lGroup.Values)
                {
                    // An element with a translkey parameter contributes the definition that
                    // SetTitleAndCloneOrReturnThis returns for that key.
                    if (lUIElement.ParametersList.ContainsKey("translkey"))
                        lBOPropertyDefs.Add(lUIElement.PropertyDef.SetTitleAndCloneOrReturnThis(lUIElement.ParametersList["translkey"]));
                    else
                        lBOPropertyDefs.Add(lUIElement.PropertyDef);
                }
            this._csf.InitializeFilterPanel(filter.TargetBODef ,lBOPropertyDefs, filter.Name);
            // Initialisation ends with an empty form and sort fields, and evtClearSearch raised.
            ClearForm();
        }

        /// <summary>
        /// Enable search button.
        /// </summary>
        /// <param name="enable">if true button is enable</param>
        public void EnableSearchButton(bool enable)
        {
            btnSearch.Enabled = enable;
        }

        public void ClearForm()
        {
            this.dynamicForm.Reset();
            this._csf.ClearForm();

            // Handlers receive null event arguments.
            if (this.evtClearSearch != null)
                this.evtClearSearch(this, null);

        }

        private void ddPresets_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            RadDropDownList dd = sender as RadDropDownList;
            if (dd == null) return;
            // The selected item's value must be a UserFilter or null.
            Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilter preset = (Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilter)dd.SelectedItem.Value;

            // Clearing first means fields the preset does not set end up empty.
            ClearForm();
            if (preset != null)
            {
                var lBOF = Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilter.FromUserFilter(preset);
                // When the conversion yields null, the form stays cleared.
                if (lBOF != null)
                {
                    this.dynamicForm.ApplyUserPreset(lBOF);
                    this._csf.Set(lBOF);
                }
            }
        }

        void FormLoad(object sender, EventArgs e)
        {
        }

        private void pbManagePresets_Click(object sender, EventArgs e)
        {
            if (ManagePresetsClicked != null)
                ManagePresetsClicked(this, new EventArgs());
        }

        private void tableLayoutPanel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void lblBy_Click(object sender, EventArgs e)
        {

        }

        private void cbUpdatePresetOnApply_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Resets the preset pick list as well; ClearForm then empties the form and sort fields
            // and raises evtClearSearch.
            _fpl.Reset();
            ClearForm();
        }

        private void _csf_Load(object sender, EventArgs e)
        {

        }

        private void labelEx1_Click(object sender, EventArgs e)
        {

        }
    }
}
