/*
 * Sets up the case-management home view: event wiring for the main cases grid and its pager,
 * column layouts for the outstanding-cases and main cases grids, the saved-filter dropdown and the
 * status check list. InitializeHomeComponents runs the grid and filter setup in a fixed order, and
 * InitializeEvents attaches the handlers separately. The methods share the form's fields: the
 * _rgCasesPagingElement pager, the CasesTable data, CmFilter, ApplyTemporalFilter and
 * _defaultOutstandingCasesFilter. The pager's page label is set in two places: InitializeEvents
 * empties it and InitializeMainCasesGrid sets it to the translated page text, so whichever runs
 * later decides what is shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    /// <summary>
    /// Vista de Home, siendo la página principal de Case Management
    /// </summary>
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView
    {
        #region Private

        #region Eventos

        #region Grilla de Casos

        /// <summary>
        /// Método de inicialización de eventos GridView y Paginación 
        /// </summary>
        private void InitializeEvents()
        {
            // This local name and _rgCasesPagingElement refer to the same pager object, so a
            // handler removed through one name is the same subscription added through the other.
            PagingPanelElement _rgCasesPagingElementExtra = _rgCasesPagingElement;
            // Every handler in the first block is removed and then added again in the second
            // block. With standard delegate events, removing a handler that is not attached does
            // nothing, so each handler ends up attached once even if this method runs more than
            // once.
            radDropDownListActions.SelectedIndexChanged -= new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListActions_SelectedIndexChanged);
            // Sets the page-number box to 30 pixels wide and keeps its current height.
            _rgCasesPagingElementExtra.PageNumberTextBox.Size = new Size(30, _rgCasesPagingElementExtra.PageNumberTextBox.Size.Height);
            // These three handlers sit on the inner TextBoxItem, not on the outer page-number box,
            // so they are detached from that inner item.
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Validating -= TextBoxItem_Validating;
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Validated -= TextBoxItem_Validated;
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.PreviewKeyDown -= HandlePreviewKeyDownEventHandler;
            _rgCasesPagingElementExtra.PageNumberTextBox.KeyPress -= PageNumberTextBox_KeyPress;
            _rgCasesPagingElementExtra.PageNumberTextBox.KeyDown -= PageNumberTextBox_KeyDown;
            _rgCasesPagingElementExtra.PageNumberTextBox.TextChanging -= PageNumberTextBox_TextChanging;
            _rgCasesPagingElementExtra.PageNumberTextBox.LostFocus -= PageNumberTextBox_LostFocus;
            _rgCasesPagingElementExtra.NextButton.Click -= NextButton_Click;
            _rgCasesPagingElementExtra.PreviousButton.Click -= PreviousButton_Click;
            _rgCasesPagingElementExtra.FirstButton.Click -= FirstButton_Click;
            _rgCasesPagingElementExtra.LastButton.Click -= LastButton_Click;

            // The selector's SelectionChanged handler follows the same remove-then-add pattern as
            // the pager handlers.
            opIdSelector.SelectionChanged -= opIdSelector_SelectionChanged;

            this.radTextBoxCaseID.TextChanged -= new System.EventHandler(this.radTextBoxCaseID_TextChanged);
            this.radTextBoxCaseID.Validated -= new System.EventHandler(this.radTextBoxCaseID_Validated);
            this.radTextBoxCaseName.TextChanged -= new System.EventHandler(this.radTextBoxCaseName_TextChanged);
            this.radTextBoxCaseName.Validated -= new System.EventHandler(this.radTextBoxCaseName_Validated);

            // The grid's sort, filter and page handlers are detached here and re-attached at the
            // end of the method.
            rgCases.SortChanged -= rgCases_SortChanged;
            rgCases.FilterChanged -= rgCases_FilterChanged;
            rgCases.PageChanged -= rgCases_PageChanged;
            // Re-attaches the actions dropdown handler that was removed at the top of the method.
            radDropDownListActions.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListActions_SelectedIndexChanged);

            _rgCasesPagingElement.PageNumberTextBox.Size = new Size(30, _rgCasesPagingElement.PageNumberTextBox.Size.Height);
            // With AcceptsReturn and AcceptsTab set, the text box receives Enter and Tab itself,
            // so those keys reach the key handlers below instead of moving focus or pressing a
            // default button.
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.AcceptsReturn = true;
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.AcceptsTab = true;
            // Validation and preview-key handlers go on the inner TextBoxItem, where the Accepts
            // settings above apply.
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Validating += TextBoxItem_Validating;
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Validated += TextBoxItem_Validated;
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.PreviewKeyDown += HandlePreviewKeyDownEventHandler;

            // KeyPress and KeyDown are attached to the outer page-number box, so the same
            // keystroke can reach both the inner and the outer handlers.
            _rgCasesPagingElement.PageNumberTextBox.KeyPress += PageNumberTextBox_KeyPress;
            _rgCasesPagingElement.PageNumberTextBox.KeyDown += PageNumberTextBox_KeyDown;

            // Empties the page label. InitializeMainCasesGrid writes the translated page text into
            // the same label.
            _rgCasesPagingElement.PageLabel.Text = string.Empty;
            _rgCasesPagingElement.PageNumberTextBox.TextChanging += PageNumberTextBox_TextChanging;
            _rgCasesPagingElement.PageNumberTextBox.LostFocus += PageNumberTextBox_LostFocus;
            // The pager's four navigation buttons are routed to this view's own click handlers.
            _rgCasesPagingElement.NextButton.Click += NextButton_Click;
            _rgCasesPagingElement.PreviousButton.Click += PreviousButton_Click;
            _rgCasesPagingElement.FirstButton.Click += FirstButton_Click;
            _rgCasesPagingElement.LastButton.Click += LastButton_Click;

            opIdSelector.SelectionChanged += opIdSelector_SelectionChanged;

            // Both case ID and case name boxes get a TextChanged and a Validated handler.
            this.radTextBoxCaseID.TextChanged += new System.EventHandler(this.radTextBoxCaseID_TextChanged);
            this.radTextBoxCaseID.Validated += new System.EventHandler(this.radTextBoxCaseID_Validated);
            this.radTextBoxCaseName.TextChanged += new System.EventHandler(this.radTextBoxCaseName_TextChanged);
            this.radTextBoxCaseName.Validated += new System.EventHandler(this.radTextBoxCaseName_Validated);

            // Ordenamiento
            rgCases.SortChanged += rgCases_SortChanged;
            // Filter and page changes on the main grid go to this view's handlers, as sort changes
            // do.
            rgCases.FilterChanged += rgCases_FilterChanged;
            rgCases.PageChanged += rgCases_PageChanged;
            // Each of the three grids gets a tooltip handler that shows the full header text.
            rgCases.ToolTipTextNeeded += rgCases_ToolTipTextNeeded;
            rgMyOutstandingCases.ToolTipTextNeeded += rgMyOutstandingCases_ToolTipTextNeeded;
            rgUnassignedEntries.ToolTipTextNeeded += rgUnassignedEntries_ToolTipTextNeeded;
        }

        /// <summary>
        /// Sets the tooltip only for header cells whose text is not empty. Other cells leave
        /// e.ToolTipText unchanged, so no tooltip text is set for them here.
        /// </summary>
        private void rgUnassignedEntries_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridHeaderCellElement && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text) && ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }

        /// <summary>
        /// Works the same way as the other two tooltip handlers. The three bodies are identical, so
        /// a change to one usually belongs in all three.
        /// </summary>
        private void rgMyOutstandingCases_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridHeaderCellElement && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text) && ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }

        /// <summary>
        /// Gives main-grid header cells their own text as the tooltip. This lets headers that are
        /// narrowed by Fill sizing be read in full.
        /// </summary>
        private void rgCases_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridHeaderCellElement && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text) && ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }

        #endregion Grilla de Casos

        #region Action y filter

        /// <summary>
        /// Does nothing when the filter dropdown has no items, and the save and erase buttons are
        /// then left as they were. Otherwise the dropdown always shows the default
        /// outstanding-cases filter's name. The ApplyTemporalFilter flag decides whether CmFilter
        /// is replaced by that default or kept as it is.
        /// </summary>
        private void InitializeFilter()
        {
            if (radDropDownListFilter.Items.Count > 0)
            {
                // When no temporary filter is pending, CmFilter becomes the default filter and its
                // values are pushed to the filter controls.
                if (!ApplyTemporalFilter)
                {
                    radDropDownListFilter.SelectedIndex = radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName);
                    CmFilter = _defaultOutstandingCasesFilter;
                    SetFilterValues(CmFilter);
                }
                else if (ApplyTemporalFilter)
                {
                    // The selection handler is detached before the index changes, so moving to the
                    // default name does not run that handler. The handler stays detached when this
                    // method returns. SetFilterValues then shows the values of the current
                    // CmFilter, not the default filter, even though the dropdown shows the default
                    // name.
                    radDropDownListFilter.SelectedIndexChanged -= new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListFilter_SelectedIndexChanged);
                    radDropDownListFilter.SelectedIndex = radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName);
                    SetFilterValues(CmFilter);
                }
                else
                {
                    SetFilterValues(_defaultOutstandingCasesFilter);
                }
                // The save and erase buttons start disabled after either branch runs.
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        #endregion Acciones

        #endregion Eventos

        /// <summary>
        /// Método de inicialización general del HomeView
        /// </summary>
        private void InitializeHomeComponents()
        {
            // Tooltips come first and the filter comes last, so the filter values are set only
            // after every grid has its columns.
            InitializeToolTips();
            InitializeMyOutstandingCasesGrid();
            InitializeUnassignedCases();
            InitializeMainCasesGrid();
            InitializeFilter();
        }

        /// <summary>
        /// Método de Inicialización de Grilla Principal
        /// </summary>
        private void InitializeMainCasesGrid()
        {
            // The fast-forward and fast-back buttons are turned off both by hiding their elements
            // and by clearing their Show flags. The numbered page buttons and the button strip
            // stay visible.
            _rgCasesPagingElement.FastForwardButton.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            _rgCasesPagingElement.FastBackButton.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            _rgCasesPagingElement.ShowFastBackButton = false;
            _rgCasesPagingElement.ShowFastForwardButton = false;
            _rgCasesPagingElement.ShowNumericalButtons = true;
            _rgCasesPagingElement.ButtonsStripElement.Text = string.Empty;
            _rgCasesPagingElement.PageLabel.Text = _T("m_page");
            _rgCasesPagingElement.ShowButtonsStripElement = true;

            // This exclusion list is read only in the data-driven branch below, where it hides
            // these columns even when they have a translation.
            List<string> lstColumnNotToShow = new List<string>();
            lstColumnNotToShow.Add("m_assignmentdate");
            lstColumnNotToShow.Add("m_statusDate");
            lstColumnNotToShow.Add("m_new_reopen");
            lstColumnNotToShow.Add("m_casedescription");

            // The grid is rebuilt from scratch. With auto-generation off, only the columns added
            // below exist. In Fill mode the widths set later act as relative weights: for example,
            // 20 for the case ID against 100 for the title gives the title five times the width.
            rgCases.AutoGenerateColumns = false;
            rgCases.Columns.Clear();
            rgCases.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

                    // Holds the header text for the column currently being added.
                    string columnText = string.Empty;

                    // The grid's row count chooses the branch. When the grid already has rows, one
                    // column is built for each CasesTable column; otherwise a fixed set of columns
                    // is used.
                    if (rgCases != null && rgCases.Rows.Count > 0)
                    {
                        foreach (System.Data.DataColumn column in CasesTable.Columns)
                        {
                            // The entity-type and case-title columns take their headers from the
                            // m_Type and m_CaseName keys. Any other column uses its translated
                            // name, or its raw column name when the translation is empty.
                            if (column.ColumnName.Equals("m_entitytype"))
                                columnText = _T("m_Type");
                            else if (column.ColumnName.Equals("m_casetitle"))
                                columnText = _T("m_CaseName");
                            else
                                columnText = !String.IsNullOrEmpty(_T(column.ColumnName)) ? _T(column.ColumnName) : column.ColumnName;
                            // A column is visible only when its translation is not empty, does not
                            // start with "m_", "__" or "*", and the column is not in the exclusion
                            // list. For example, if _T("m_amount") gives "Amount", m_amount is
                            // shown, while m_casedescription is hidden whatever its translation
                            // is.
                            bool isVisible = !String.IsNullOrEmpty(_T(column.ColumnName)) && !_T(column.ColumnName).StartsWith("m_") && !_T(column.ColumnName).StartsWith("__") && !_T(column.ColumnName).StartsWith("*") && !lstColumnNotToShow.Contains(column.ColumnName);

                            // Every CasesTable column is added, hidden or not, and is bound to the
                            // data field with the same name.
                            rgCases.MasterTemplate.Columns.Add(column.ColumnName, columnText, column.ColumnName);
                            var newColumn = rgCases.Columns[column.ColumnName];
                            newColumn.IsVisible = isVisible;
                            // The column chooser uses the same visibility flag, so a hidden column
                            // cannot be brought back through the chooser.
                            newColumn.VisibleInColumnChooser = isVisible;
                            newColumn.WrapText = false;
                        }
                    }
                    else
                    {
                        // Adds 13 fixed columns. Each field name must match a column of the bound
                        // table for its cells to fill.
                        rgCases.Columns.Add("m_caseid", _T("m_caseid"), "m_caseid");
                        rgCases.Columns.Add("m_casetitle", _T("m_CaseName"), "m_casetitle");
                        rgCases.Columns.Add("m_entitytype", _T("m_Type"), "m_entitytype");
                        rgCases.Columns.Add("m_targetname", _T("m_targetname"), "m_targetname");
                        rgCases.Columns.Add("m_casestatus", _T("m_casestatus"), "m_casestatus");
                        rgCases.Columns.Add("m_blackwhitelistedind", _T("m_blackwhitelistedind"), "m_blackwhitelistedind");
                        rgCases.Columns.Add("m_overallscore", _T("m_overallscore"), "m_overallscore");
                        rgCases.Columns.Add("m_assignedTo", _T("m_assignedTo"), "m_assignedTo");
                        rgCases.Columns.Add("m_amount", _T("m_amount"), "m_amount");
                        rgCases.Columns.Add("m_modifieddate", _T("m_modifieddate"), "m_modifieddate");
                        rgCases.Columns.Add("m_creationdate", _T("m_creationdate"), "m_creationdate");
                        rgCases.Columns.Add("m_createdby", _T("m_createdby"), "m_createdby");
                        rgCases.Columns.Add("m_OperatingProgram", _T("m_OperatingProgram"), "m_OperatingProgram");
                    }

                    // The widths and formats below look columns up by name, so in the data-driven
                    // branch every name used here must exist among CasesTable's columns.
                    if (rgCases.Columns != null && rgCases.Columns.Count > 0)
                    {
                        rgCases.Columns["m_caseid"].Width = 20;
                        rgCases.Columns["m_casetitle"].Width = 100;
                        rgCases.Columns["m_entitytype"].Width = 25;
                        rgCases.Columns["m_targetname"].Width = 100;
                        rgCases.Columns["m_casestatus"].Width = 30;
                        rgCases.Columns["m_blackwhitelistedind"].Width = 20;
                        rgCases.Columns["m_overallscore"].Width = 35;

                        // The amount column gets currency formatting with the "fr-FR" culture
                        // name, and the two date columns get the shared display date format.
                        rgCases.Columns["m_amount"].SetCurrencyFormat("fr-FR");
                        rgCases.Columns["m_modifieddate"].SetDisplayDateFormat();
                        rgCases.Columns["m_creationdate"].SetDisplayDateFormat();
                        rgCases.Columns["m_modifieddate"].Width = 30;
                        rgCases.Columns["m_creationdate"].Width = 30;
                
                        // Gives the grid an empty DataTable when it has no data source, so it has
                        // a binding before paging is switched on.
                        if (rgCases.DataSource == null)
                            rgCases.DataSource = new DataTable();

                        rgCases.SetDataGridViewContentAlignment(null,
                          ContentAlignment.MiddleCenter, ContentAlignment.MiddleLeft,
                          ContentAlignment.MiddleLeft, ContentAlignment.MiddleLeft);

                        // Case IDs, amounts and scores are right-aligned, the title is
                        // left-aligned, and the dates and operating program are centered.
                        rgCases.Columns["m_caseid"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                        rgCases.Columns["m_caseid"].TextAlignment = ContentAlignment.MiddleRight;

                        rgCases.Columns["m_casetitle"].HeaderTextAlignment = ContentAlignment.MiddleLeft;
                        rgCases.Columns["m_casetitle"].TextAlignment = ContentAlignment.MiddleLeft;

                        rgCases.Columns["m_amount"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                        rgCases.Columns["m_amount"].TextAlignment = ContentAlignment.MiddleRight;

                        rgCases.Columns["m_modifieddate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                        rgCases.Columns["m_modifieddate"].TextAlignment = ContentAlignment.MiddleCenter;

                        rgCases.Columns["m_creationdate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                        rgCases.Columns["m_creationdate"].TextAlignment = ContentAlignment.MiddleCenter;

                        rgCases.Columns["m_OperatingProgram"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                        rgCases.Columns["m_OperatingProgram"].TextAlignment = ContentAlignment.MiddleCenter;

                        rgCases.Columns["m_overallscore"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                        rgCases.Columns["m_overallscore"].TextAlignment = ContentAlignment.MiddleRight;
                
                    };

            rgCases.TableElement.Text = rgCases.Rows.Count == 0 ? _T("m_NoCases") : string.Empty;
            rgCases.TableElement.Text = string.Empty;
            // Sets the translated header of the search panel.
            cpSearchCases.HeaderText = _T("m_SearchCases");
            if (rgCases.DataSource == null)
                rgCases.DataSource = new DataTable();
            // Turns on paging for the main template. The pager panel is then invalidated so it
            // redraws with the button settings made at the top of the method.
            rgCases.MasterTemplate.EnablePaging = true;
            rgCases.GridViewElement.PagingPanelElement.Invalidate();

            // The refresh, binding reset and invalidate calls rebuild and redraw the grid's rows
            // against the new set of columns.
            rgCases.MasterTemplate.Refresh(null);            
            rgCases.ResetBindings();
            rgCases.Invalidate();
        }

        /// <summary>
        /// Método de Inicialización de Grilla de Cases Asignados
        /// </summary>
        private void InitializeMyOutstandingCasesGrid()
        {
            // The outstanding-cases grid always has the same eight columns. Its exclusion list
            // below is not consulted when those columns are added.
            rgMyOutstandingCases.AutoGenerateColumns = false;
            rgMyOutstandingCases.Columns.Clear();
            rgMyOutstandingCases.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            List<string> lstColumnNotToShow = new List<string>();
            lstColumnNotToShow.Add("m_blackwhitelistedind");
            lstColumnNotToShow.Add("m_overallScore");
            lstColumnNotToShow.Add("m_assignedTo");
            lstColumnNotToShow.Add("m_updatedate");
            lstColumnNotToShow.Add("m_modifieddate");
            lstColumnNotToShow.Add("m_creationdate");
            lstColumnNotToShow.Add("m_createdby");
            lstColumnNotToShow.Add("m_operatingprogram");
            lstColumnNotToShow.Add("m_overallscore");
            lstColumnNotToShow.Add("m_overallscorerevised");
            lstColumnNotToShow.Add("m_assignedUserId");
            lstColumnNotToShow.Add("m_new_reopen");
            lstColumnNotToShow.Add("m_casedescription");

            // Makes sure the grid has a DataTable before any columns are added.
            if (rgMyOutstandingCases.DataSource == null)
                rgMyOutstandingCases.DataSource = new DataTable();
            
                // ID de Caso
                rgMyOutstandingCases.Columns.Add("m_caseid", _T("m_caseid"), "m_caseid");                

                // Nombre de Caso
                rgMyOutstandingCases.Columns.Add("m_casetitle", _T("m_CaseName"), "m_casetitle");
                // Tipo de caso
                rgMyOutstandingCases.Columns.Add("m_entitytype", _T("m_Type"), "m_entitytype");
                // Nombre de Persona
                rgMyOutstandingCases.Columns.Add("m_targetname", _T("m_targetname"), "m_targetname");
                // Status del caso
                rgMyOutstandingCases.Columns.Add("m_casestatus", _T("m_casestatus"), "m_casestatus");

                // Fecha de cambio de estado
                rgMyOutstandingCases.Columns.Add("CaseChangeDate", _T("m_statusDate"), "CaseChangeDate");

                // Monto
                rgMyOutstandingCases.Columns.Add("m_amount", _T("m_amount"), "m_amount");

                // Fecha de asignación
                rgMyOutstandingCases.Columns.Add("m_assignmentdate", _T("m_assignmentdate"), "m_assignmentdate");

            // ID de Caso
            rgMyOutstandingCases.Columns["m_caseid"].Width = 20;
            // Nombre de caso
            rgMyOutstandingCases.Columns["m_casetitle"].Width = 100;
            // Tipo Caso
            rgMyOutstandingCases.Columns["m_entitytype"].Width = 25;
            // Nombre Persona
            rgMyOutstandingCases.Columns["m_targetname"].Width = 100;
            // Estatus de caso
            rgMyOutstandingCases.Columns["m_casestatus"].Width = 30;
            // fecha asignación
            rgMyOutstandingCases.Columns["m_assignmentdate"].Width = 35;
            // fecha de cambio de estado
            rgMyOutstandingCases.Columns["CaseChangeDate"].Width = 35;

            // Monto
            rgMyOutstandingCases.Columns["m_amount"].SetCurrencyFormat("fr-FR");

            // The status-change date and assignment date columns use the shared display date
            // format.
            rgMyOutstandingCases.Columns["CaseChangeDate"].SetDisplayDateFormat();
            rgMyOutstandingCases.Columns["m_assignmentdate"].SetDisplayDateFormat();

            // Sets the translated header of the outstanding-cases panel.
            cpMyOutstandingCases.HeaderText = _T("m_MyOutstandingCases");
            if (rgMyOutstandingCases.DataSource == null)
                rgMyOutstandingCases.DataSource = new DataTable();
            // The grid's text shows the "no outstanding cases" message when there are no rows and
            // is cleared otherwise.
            rgMyOutstandingCases.TableElement.Text = rgMyOutstandingCases.Rows.Count == 0 ? _T("m_NoOutstanding") : string.Empty;
                

            rgCases.SetDataGridViewContentAlignment(null,
                          ContentAlignment.MiddleRight, ContentAlignment.MiddleLeft,
                          ContentAlignment.MiddleLeft, ContentAlignment.MiddleLeft);

            rgMyOutstandingCases.Columns["m_caseId"].Width = 20;
            rgMyOutstandingCases.Columns["m_casetitle"].Width = 100;
            rgMyOutstandingCases.Columns["m_entitytype"].Width = 25;
            rgMyOutstandingCases.Columns["m_targetname"].Width = 100;
            rgMyOutstandingCases.Columns["CaseChangeDate"].Width = 35;
            rgMyOutstandingCases.Columns["m_assignmentdate"].Width = 35;

            // Status and the two date columns are centered, and the case ID and amount are
            // right-aligned.
            rgMyOutstandingCases.Columns["m_casestatus"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgMyOutstandingCases.Columns["m_casestatus"].TextAlignment = ContentAlignment.MiddleCenter;

            rgMyOutstandingCases.Columns["m_caseId"].HeaderTextAlignment = ContentAlignment.MiddleLeft;
            rgMyOutstandingCases.Columns["m_caseId"].TextAlignment = ContentAlignment.MiddleRight;

            rgMyOutstandingCases.Columns["m_amount"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgMyOutstandingCases.Columns["m_amount"].TextAlignment = ContentAlignment.MiddleRight;

            rgMyOutstandingCases.Columns["m_assignmentdate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgMyOutstandingCases.Columns["m_assignmentdate"].TextAlignment = ContentAlignment.MiddleCenter;

            rgMyOutstandingCases.Columns["CaseChangeDate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgMyOutstandingCases.Columns["CaseChangeDate"].TextAlignment = ContentAlignment.MiddleCenter;

            // Sorting is enabled on both the master template and the grid.
            rgMyOutstandingCases.MasterTemplate.EnableSorting = true;
            rgMyOutstandingCases.EnableSorting = true;

            // The same refresh, binding reset and invalidate sequence as the main grid, applied to
            // the outstanding-cases grid.
            rgMyOutstandingCases.MasterTemplate.Refresh(null);
            rgMyOutstandingCases.ResetBindings();
            rgMyOutstandingCases.Invalidate();
        }

        /// <summary>
        /// Binds the status check list to a new empty list of status filters. Items show their
        /// description property and carry their id property as the value.
        /// </summary>
        private void InitializeStatus()
        {
            this.checkedListBoxStatus.DataSource = new List<CaseMgmtStateFilter>();
            this.checkedListBoxStatus.DisplayMember = "description";
            this.checkedListBoxStatus.ValueMember = "id";

            //Hack to get ListBox horizontal scrollbar
            if (checkedListBoxStatus.Items.Count > 0)
            {
                // Measures the text of the last item with the list's font, treating it as the
                // longest. The column width is that text width plus 20 pixels, so a 180-pixel
                // entry gives a 200-pixel column. The whole block is skipped when the list is
                // empty.
                var indexOfTheLongestString = checkedListBoxStatus.Items.Count - 1;
                var width = (int)checkedListBoxStatus.CreateGraphics().MeasureString(checkedListBoxStatus.Items[indexOfTheLongestString].ToString(), checkedListBoxStatus.Font).Width;
                checkedListBoxStatus.ColumnWidth = width + 20;
            }
            // Redraws the list box so it uses the new binding and column width.
            checkedListBoxStatus.Invalidate();
        }
        #endregion

    }
}
