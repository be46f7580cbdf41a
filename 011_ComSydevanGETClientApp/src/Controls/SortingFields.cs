/*
 * Lets the user pick up to three successive sort criteria, each a property picker paired with an
 * ascending/descending radio panel. InitializeFilterPanel stores the business object definition,
 * the allowed properties and the filter name, hooks the pickers' selection events, then calls
 * ClearForm. ClearForm picks default sorts from the lowercased filter name through SetProperty,
 * which fills cached slot fields, and copies those fields into the pickers and radio buttons. Set
 * loads the slots from an existing BOFilter and GetSortProperties reads them back in slot order.
 * Each selection event calls UpdateSortProperties so that a property chosen in one slot is dropped
 * from the other two lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Control permettant de sélectionner 3 tris successifs.
    /// </summary>
    public partial class SortingFields : GETUserControl
    {
        /// <summary>
        /// Properties offered to the pickers. InitializeFilterPanel replaces this with the caller's
        /// collection, and ClearForm may then add the cached slot 1 and slot 2 properties to that
        /// same collection, so the caller sees the additions.
        /// </summary>
        private ICollection<BOPropertyDef> _sortProperties;
        /// <summary>
        /// Definition used by SetProperty when a name is not in _sortProperties. It stays null
        /// until InitializeFilterPanel runs.
        /// </summary>
        private BODef _bodef;

        /// <summary>
        /// Cached default for each slot. SetProperty and InitializeFilterPanel fill these, and
        /// ClearForm copies them into the pickers. Slot 3 is never reset here, so a value stays in
        /// place across ClearForm calls once it is set.
        /// </summary>
        private BOPropertyDef _sortProperty1;
        private SortDirection _sortDirection1;
        private BOPropertyDef _sortProperty2;
        private SortDirection _sortDirection2;
        private BOPropertyDef _sortProperty3;
        private SortDirection _sortDirection3;
        /// <summary>
        /// Holds the first non-null sortProperty given to InitializeFilterPanel. Example: a call
        /// with X, then a call with Y, then a call with null puts Y in slot 1 for the second call
        /// and X for the third.
        /// </summary>
        private BOPropertyDef _defaultSortProperty;
        /// <summary>
        /// Lowercased by ClearForm to choose default sorts. When it is null, no filter-specific
        /// defaults are applied.
        /// </summary>
        private string _filterName;

        /// <summary>
        /// Constructeur
        /// </summary>
        public SortingFields()
        {
            InitializeComponent();
            this.Translate();

            // An empty list lets ClearForm's Any checks and UpdateSortProperties run before
            // InitializeFilterPanel supplies the real collection.
            _sortProperties = new List<BOPropertyDef>();
            _bodef = null;

            _defaultSortProperty = null;
        }

        /// <summary>
        /// Sort property 1
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BOPropertyDef SortProperty1
        {
            // Reads the picker directly, not _sortProperty1, so the value reflects the user's
            // latest choice rather than the cached default.
            get { return ppSortProperty1.SelectedProperty; }
        }
        /// <summary>
        /// Sort property 2
        /// </summary>
        public BOPropertyDef SortProperty2
        {
            get { return ppSortProperty2.SelectedProperty; }
        }
        /// <summary>
        /// Sort property 3
        /// </summary>
        public BOPropertyDef SortProperty3
        {
            get { return ppSortProperty3.SelectedProperty; }
        }

        /// <summary>
        /// Get or set the Sort direction 1
        /// </summary>
        public SortDirection SortDirection1
        {
            get
            {
                // Descending is tested first. None is returned when neither button is checked,
                // which is the state the setter leaves for any value other than Ascending or
                // Descending.
                if (rbDesc1.Checked == true)
                    return SortDirection.Descending;
                else if (rbAsc1.Checked == true)
                    return SortDirection.Ascending;
                else
                    return SortDirection.None;
            }
            set
            {
                // Only a real direction enables the radio panel. Any other value disables it and
                // unchecks both buttons, so the getter then reads None. The two buttons share one
                // panel as their container, so checking one unchecks the other.
                switch (value)
                {
                    case SortDirection.Descending:
                        panelsortrb1.Enabled = true;
                        rbDesc1.Checked = true;
                        break;
                    case SortDirection.Ascending:
                        panelsortrb1.Enabled = true;
                        rbAsc1.Checked = true;
                        break;
                    default:
                        panelsortrb1.Enabled = false;
                        rbDesc1.Checked = false;
                        rbAsc1.Checked = false;
                        break;
                }
            }
        }
        /// <summary>
        /// Get or set the Sort direction 2
        /// </summary>
        public SortDirection SortDirection2
        {
            get
            {
                // Same mapping as SortDirection1, applied to the slot 2 buttons.
                if (rbDesc2.Checked == true)
                    return SortDirection.Descending;
                else if (rbAsc2.Checked == true)
                    return SortDirection.Ascending;
                else
                    return SortDirection.None;
            }
            set
            {
                // Same rules as the SortDirection1 setter, applied to panelsortrb2.
                switch (value)
                {
                    case SortDirection.Descending:
                        panelsortrb2.Enabled = true;
                        rbDesc2.Checked = true;
                        break;
                    case SortDirection.Ascending:
                        panelsortrb2.Enabled = true;
                        rbAsc2.Checked = true;
                        break;
                    default:
                        panelsortrb2.Enabled = false;
                        rbDesc2.Checked = false;
                        rbAsc2.Checked = false;
                        break;
                }
            }
        }
        /// <summary>
        /// Get or set the Sort direction 3
        /// </summary>
        public SortDirection SortDirection3
        {
            get
            {
                // Same mapping as SortDirection1, applied to the slot 3 buttons.
                if (rbDesc3.Checked == true)
                    return SortDirection.Descending;
                else if (rbAsc3.Checked == true)
                    return SortDirection.Ascending;
                else
                    return SortDirection.None;
            }
            set
            {
                // Same rules as the SortDirection1 setter, applied to panelsortrb3.
                switch (value)
                {
                    case SortDirection.Descending:
                        panelsortrb3.Enabled = true;
                        rbDesc3.Checked = true;
                        break;
                    case SortDirection.Ascending:
                        panelsortrb3.Enabled = true;
                        rbAsc3.Checked = true;
                        break;
                    default:
                        panelsortrb3.Enabled = false;
                        rbDesc3.Checked = false;
                        rbAsc3.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Set the Sort properties depending of the filter
        /// </summary>
        /// <param name="bof"></param>
        public void Set(BOFilter bof)
        {
            // A null filter or one without sort criteria falls back to ClearForm's defaults
            // instead of keeping the previous selections.
            if (bof == null || bof.SortCount == 0)
            {
                ClearForm();
                return;
            }

            // Criteria past the third are fetched but matched by no case in the switch. A null
            // criterion is skipped while the index still advances, so its slot keeps its current
            // value.
            for (int index = 0; index < bof.SortCount; index++)
            {
                BOFilterSortCriterion bofsc = bof.GetSort(index);
                if (bofsc == null) continue;

                BOPropertyDef prop = bofsc.SortProperty;

                if (bofsc.SortProperty != null)
                {
                    // Looks in the allowed list for a property with the same name. When that entry
                    // has a non-empty title, the title is applied through
                    // SetTitleAndCloneOrReturnThis so the picker shows the list's label.
                    var props = _sortProperties.Where(sp => sp.Name == bofsc.SortProperty.Name);
                    if (props.Any())
                    {
                        BOPropertyDef p = props.First();
                        if (!string.IsNullOrEmpty(p.Title))
                            prop = bofsc.SortProperty.SetTitleAndCloneOrReturnThis(p.Title);
                    }
                }

                switch (index)
                {
                    case 0:
                        ppSortProperty1.SelectedProperty = prop;
                        SortDirection1 = bofsc.SortDirection;
                        break;
                    case 1:
                        ppSortProperty2.SelectedProperty = prop;
                        SortDirection2 = bofsc.SortDirection;
                        break;
                    case 2:
                        ppSortProperty3.SelectedProperty = prop;
                        SortDirection3 = bofsc.SortDirection;
                        break;
                }
            }

            // Clears the slots the filter does not reach. Example: SortCount 1 empties slots 2 and
            // 3, and SortCount 2 empties only slot 3.
            if (bof.SortCount < 3)
            {
                ppSortProperty3.SelectedProperty = null;
                SortDirection3 = SortDirection.None;
            }
            if (bof.SortCount < 2)
            {
                ppSortProperty2.SelectedProperty = null;
                SortDirection2 = SortDirection.None;
            }
        }

        /// <summary>
        /// Get the sort properties
        /// </summary>
        /// <returns></returns>
        public List<BOFilterSortCriterion> GetSortProperties()
        {
            // The list is built in slot order and empty slots are skipped. Example: if slot 1 is
            // empty and slot 2 holds a property, the result is a one-item list taken from slot 2.
            // Each direction comes from the radio buttons.
            List<BOFilterSortCriterion> lbofsc = new List<BOFilterSortCriterion>();

            if (this.SortProperty1 != null)
                lbofsc.Add(new BOFilterSortCriterion(this.SortProperty1, this.SortDirection1, null));
            if (this.SortProperty2 != null)
                lbofsc.Add(new BOFilterSortCriterion(this.SortProperty2, this.SortDirection2, null));
            if (this.SortProperty3 != null)
                lbofsc.Add(new BOFilterSortCriterion(this.SortProperty3, this.SortDirection3, null));

            return lbofsc;
        }

        /// <summary>
        /// Initialisation des controles pour le tri.
        /// </summary>
        public void ClearForm()
        {
            // Sort
            SortDirection1 = SortDirection2 = SortDirection3 = SortDirection.None;
            // Resetting the directions disables all three radio panels. The slot 1 picker is not
            // cleared here; it changes only if _sortProperty1 is non-null below.
            ppSortProperty2.SelectedProperty = null;
            ppSortProperty3.SelectedProperty = null;

            // Initialisation des tris par défaut en fonction du filtre
            if (_filterName != null)
            {
                // Matching is case-insensitive, so "CE_Projects" selects the first case. An
                // unknown name adds no defaults, but slots cached by earlier calls are still
                // applied below.
                switch (_filterName.ToLower())
                {
                    case "ce_projects":
                    case "ce_projectx":
                    case "ce_projectsx":
                        {
                            // When a name is found neither in the allowed list nor in the BODef,
                            // SetProperty leaves that slot's cached value unchanged.
                            SetProperty("AR_PRJ_OverallAlert", 1, SortDirection.Descending);
                            SetProperty("ProjectName", 2, SortDirection.Ascending);
                            break;
                        }
                    case "ce_beneficiaries":
                        {
                            SetProperty("AR_CPY_OverallAlert", 1, SortDirection.Descending);
                            SetProperty("AR_Name", 2, SortDirection.Ascending);
                            break;
                        }
                    case "ce_contracts":
                        {
                            SetProperty("AR_CCT_OverallAlert", 1, SortDirection.Descending);
                            SetProperty("ContractName", 2, SortDirection.Ascending);
                            break;
                        }
                    case "ce_contractors":
                        {
                            SetProperty("AR_CCTR_OverallAlert", 1, SortDirection.Descending);
                            SetProperty("AR_Name", 2, SortDirection.Ascending);
                            break;
                        }
                    case "projectfilter":
                        {
                            // The one-argument form uses SetProperty's default direction,
                            // Ascending.
                            SetProperty("ProjectName", 1);
                            break;
                        }
                    case "companybasicfilter":
                    case "companyquickfilter":
                        {
                            SetProperty("company_name", 1);
                            break;
                        }
                    case "personfilter":
                        {
                            SetProperty("IntermFullName", 1);
                            break;
                        }
                    case "contractfilter":
                        {
                            SetProperty("ContractName", 1);
                            break;
                        }
                    case "groupfilter":
                        {
                            SetProperty("GRP_Prim_Gr_repr_name", 1);
                            break;
                        }
                }
            }

            // Vérification que les propriétés ne sont pas nulles, et que la 1er propriété se trouve également dans les filtres sélectionnés
            if (_sortProperty1 != null && !_sortProperties.Any(p => p != null && p.Name == _sortProperty1.Name))
                _sortProperties.Add(_sortProperty1);

            // Vérification que la 2ème propriété se trouve également dans les filtres sélectionnés
            if (_sortProperty2 != null && !_sortProperties.Any(p => p != null && p.Name == _sortProperty2.Name))
                _sortProperties.Add(_sortProperty2);


            // Slots 2 and 3 are filled only from the cached fields, which keep their values across
            // ClearForm calls (InitializeFilterPanel resets slot 2); a slot filled earlier is
            // restored even when the current filter sets no default for it.
            if (_sortProperty1 != null)
            {
                // All three pickers get the shared collection, but only when slot 1 has a cached
                // property. Otherwise their lists keep whatever they held before.
                ppSortProperty1.OnlyTheseProperties = ppSortProperty2.OnlyTheseProperties =
                    ppSortProperty3.OnlyTheseProperties = _sortProperties;
                ppSortProperty1.SelectedProperty = _sortProperty1;
                // Uses the cached direction. InitializeFilterPanel does not set it, so it comes
                // from an earlier SetProperty call or from the field's initial value.
                SortDirection1 = _sortDirection1;
            }
            if (_sortProperty2 != null)
            {
                ppSortProperty2.SelectedProperty = _sortProperty2;
                SortDirection2 = _sortDirection2;
            }
            if (_sortProperty3 != null)
            {
                ppSortProperty3.SelectedProperty = _sortProperty3;
                SortDirection3 = _sortDirection3;
            }
        }

        /// <summary>
        /// Pour chacun des tris, vérifie si la propriété est proposée, sinon on va la rechercher dans le BODef
        /// </summary>
        /// <param name="name">Le nom de la propriété</param>
        /// <param name="numProp">Le numéro du sort (1, 2 ou 3)</param>
        /// <param name="sortDir">Le sens des tris, par défaut Ascending</param>
        private void SetProperty(string name, int numProp, SortDirection sortDir = SortDirection.Ascending)
        {
            // Lookup order is the allowed list by name first, then the BODef's Properties
            // dictionary. ClearForm calls this only when _filterName is set, which happens only in
            // InitializeFilterPanel along with _bodef.
            BOPropertyDef prop = null;
            var props = _sortProperties.Where(p => p.Name == name);
            if (props.Any()) prop = props.First();
            else if (_bodef.Properties.ContainsKey(name)) prop = _bodef.Properties[name];

            if (prop == null) return;

            // A numProp outside 1 to 3 matches no case, so nothing is cached.
            switch (numProp)
            {
                case 1:
                    _sortProperty1 = prop;
                    _sortDirection1 = sortDir;
                    break;
                case 2:
                    _sortProperty2 = prop;
                    _sortDirection2 = sortDir;
                    break;
                case 3:
                    _sortProperty3 = prop;
                    _sortDirection3 = sortDir;
                    break;
            }
        }

        /// <summary>
        /// Met à jour les liste déroulantes de propriétés
        /// </summary>
        private void UpdateSortProperties()
        {
            // On récupère les propriétés qui ne sont pas sélectionnées
            var props = _sortProperties.Where(p =>
                (ppSortProperty1.SelectedProperty == null || p.Name != ppSortProperty1.SelectedProperty.Name) &&
                (ppSortProperty2.SelectedProperty == null || p.Name != ppSortProperty2.SelectedProperty.Name) &&
                (ppSortProperty3.SelectedProperty == null || p.Name != ppSortProperty3.SelectedProperty.Name));

            // Mise à jour du tri 1
            var noSelectedProperties = props.ToList();
            // Each picker's list is the unselected properties plus that picker's own selection,
            // sorted by Name. Example: with A, B, C and D allowed, slot 1 set to B and slot 2 set
            // to D, slot 1 lists A, B and C, slot 2 lists A, C and D, and the empty slot 3 lists A
            // and C.
            if (ppSortProperty1.SelectedProperty != null)
                noSelectedProperties.Add(ppSortProperty1.SelectedProperty);
            ppSortProperty1.OnlyTheseProperties = noSelectedProperties.OrderBy(p => p.Name).ToList();

            // Mise à jour du tri 2
            noSelectedProperties = props.ToList();
            if (ppSortProperty2.SelectedProperty != null)
                noSelectedProperties.Add(ppSortProperty2.SelectedProperty);
            ppSortProperty2.OnlyTheseProperties = noSelectedProperties.OrderBy(p => p.Name).ToList();

            // Mise à jour du tri 3
            noSelectedProperties = props.ToList();
            if (ppSortProperty3.SelectedProperty != null)
                noSelectedProperties.Add(ppSortProperty3.SelectedProperty);
            ppSortProperty3.OnlyTheseProperties = noSelectedProperties.OrderBy(p => p.Name).ToList();
        }

        /// <summary>
        /// Méthode d'initialisation du panel en fonction des propriétés dont on a besoin
        /// </summary>
        /// <param name="bodef"></param>
        /// <param name="properties"></param>
        /// <param name="sortProperty"></param>
        /// <param name="sortDirection"></param>
        public void InitializeFilterPanel(BODef bodef, ICollection<BOPropertyDef> properties, BOPropertyDef sortProperty, SortDirection sortDirection)
        {
            // Forwards with no filter name, so ClearForm applies only the given or remembered
            // sortProperty as the slot 1 default.
            InitializeFilterPanel(bodef, properties, sortProperty, sortDirection, null);
        }

        /// <summary>
        /// Méthode d'initialisation du panel en fonction des propriétés dont on a besoin
        /// </summary>
        /// <param name="bodef"></param>
        /// <param name="properties"></param>
        /// <param name="filterName"></param>
        public void InitializeFilterPanel(BODef bodef, ICollection<BOPropertyDef> properties, string filterName)
        {
            // Forwards with a null sortProperty. Slot 1 then falls back to _defaultSortProperty or
            // to the filter-name defaults set in ClearForm.
            InitializeFilterPanel(bodef, properties, null, SortDirection.Descending, filterName);
        }

        /// <summary>
        /// Méthode d'initialisation du panel en fonction des propriétés dont on a besoin
        /// </summary>
        /// <param name="bodef"></param>
        /// <param name="properties"></param>
        public void InitializeFilterPanel(BODef bodef, ICollection<BOPropertyDef> properties)
        {
            // Forwards with neither a sort property nor a filter name. Slot 1 can still come from
            // _defaultSortProperty.
            InitializeFilterPanel(bodef, properties, null, SortDirection.Descending, null);
        }

        /// <summary>
        /// Méthode d'initialisation du panel en fonction des propriétés dont on a besoin
        /// </summary>
        /// <param name="bodef"></param>
        /// <param name="properties"></param>
        /// <param name="sortProperty"></param>
        /// <param name="sortDirection"></param>
        /// <param name="filterName"></param>
        private void InitializeFilterPanel(BODef bodef, ICollection<BOPropertyDef> properties, BOPropertyDef sortProperty, SortDirection sortDirection, string filterName)
        {
            // On souhaite avoir les 3 propriétés de tri avec l'option None
            ppSortProperty1.UseNoneAsDefaultText = true;
            // Allows slots 2 and 3 to show the None text, as slot 1 does.
            ppSortProperty2.UseNoneAsDefaultText = true;
            ppSortProperty3.UseNoneAsDefaultText = true;

            // Only the first non-null sortProperty is kept, so later calls with null fall back to
            // it.
            if (_defaultSortProperty == null)
                _defaultSortProperty = sortProperty;

            _filterName = filterName;
            _sortProperties = properties;
            _bodef = bodef;
            // Slot 2 is reset on every initialisation so ClearForm refills it only from the
            // current filter's defaults. Slot 3 is not reset.
            _sortProperty1 = sortProperty == null ? _defaultSortProperty : sortProperty;
            _sortProperty2 = null;

            // Tri 1
            lblSortField1.Text = string.Format(_T("m_lblSortField"), 1);
            // Each picker gets the definition plus a handler that keeps its radio panel consistent
            // with its selection.
            ppSortProperty1.Definition = _bodef;
            ppSortProperty1.evtPropertySelected += (sender, e) =>
            {
                PropertyPickerControl ppc = sender as PropertyPickerControl;

                // Clearing the selection sets the direction to None and disables the panel.
                // Choosing a property keeps an existing direction, or starts at Ascending when
                // there was none.
                if (ppc == null || ppc.SelectedProperty == null)
                {
                    SortDirection1 = SortDirection.None;
                    panelsortrb1.Enabled = false;
                }
                else
                {
                    panelsortrb1.Enabled = true;
                    if (SortDirection1 == SortDirection.None)
                        SortDirection1 = SortDirection.Ascending;
                }

                // Refreshes the three lists so the new choice is removed from the other slots.
                UpdateSortProperties();
            };

            // Tri 2
            lblSortField2.Text = string.Format(_T("m_lblSortField"), 2);
            ppSortProperty2.Definition = _bodef;
            ppSortProperty2.evtPropertySelected += (sender, e) =>
            {
                PropertyPickerControl ppc = sender as PropertyPickerControl;

                // Unlike slot 1, the panel is only enabled in the None case. The direction setter
                // already enables the panel for Ascending or Descending, so the result is the
                // same.
                if (ppc == null || ppc.SelectedProperty == null)
                {
                    SortDirection2 = SortDirection.None;
                    panelsortrb2.Enabled = false;
                }
                else if (SortDirection2 == SortDirection.None)
                {
                    SortDirection2 = SortDirection.Ascending;
                    panelsortrb2.Enabled = true;
                }
                UpdateSortProperties();
            };

            // Tri 3
            lblSortField3.Text = string.Format(_T("m_lblSortField"), 3);
            ppSortProperty3.Definition = _bodef;
            ppSortProperty3.evtPropertySelected += (sender, e) =>
            {
                PropertyPickerControl ppc = sender as PropertyPickerControl;

                // Same rules as slot 2, applied to the slot 3 picker and panel.
                if (ppc == null || ppc.SelectedProperty == null)
                {
                    SortDirection3 = SortDirection.None;
                    panelsortrb3.Enabled = false;
                }
                else if (SortDirection3 == SortDirection.None)
                {
                    SortDirection3 = SortDirection.Ascending;
                    panelsortrb3.Enabled = true;
                }
                UpdateSortProperties();
            };

            // Sélection des propriétés en fonction du filtre lors de l'affichage du tabPage
            ClearForm();
        }

        /// <summary>
        /// The designer attaches this to tableLayoutPanel1.Paint. Its empty body leaves painting
        /// unchanged.
        /// </summary>
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
