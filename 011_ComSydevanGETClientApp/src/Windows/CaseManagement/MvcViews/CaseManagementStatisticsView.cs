/*
 * A Telerik WinForms window that shows case-management statistics: a grid of the oldest
 * outstanding cases, a grid and two pie charts of outstanding cases per user, project and
 * contract, total and average labels, average-time labels, and a cases-evolution chart. The data
 * comes from table properties such as OldestOutStandingCasesTable,
 * TopUsersWithOutStandingCasesTable, CaseEvolutionPerPeriodStatsTable and CasesAverageTime. The
 * constructor builds and translates the controls. InitializeStatsComponents then puts each area
 * into an empty placeholder state. FillComponent copies whatever those tables hold into the
 * controls. Each fill step handles a null or empty table, either by showing a translated message
 * or by leaving the control as it was, and ResetData sets every table back to null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Graphs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Telerik.Charting;
using System.ComponentModel;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementStatisticsView : GETEntityWindow, ICmStatsView
    {
        #region Private Iinstance

        protected int bulletWidth = 11;
        /// <summary>
        /// Three-stop gradient running from green through yellow to red; it is protected, so
        /// derived views can read or replace it.
        /// </summary>
        protected ColorGradient gradient = new ColorGradient(System.Drawing.Color.Green, System.Drawing.Color.Yellow, System.Drawing.Color.Red);

        private CaseManagementStatisticsController _controller;
        private CaseManagementUpdateCaseShowDetailView casedetailWnd;
        private System.ComponentModel.BackgroundWorker _bwWorker;

        #endregion

        #region Controls

        /// <summary>
        /// Designer container for non-visual components owned by this form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadCollapsiblePanel radCollapsiblePanelSearchForCases;
        private RadCollapsiblePanel radCollapsiblePanelTop10;
        private RadCollapsiblePanel radCollapsiblePanelMostOutstanding;
        private RadSplitContainer radSplitContainer1;
        private SplitPanel splitPanel1;
        private SplitPanel splitPanel2;
        private RadPanel radPanelSearchCases;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private RadDateTimePicker radDateTimePickerTo;
        private RadDateTimePicker radDateTimePickerFrom;
        private RadButton radButtonApply;
        private RadButton radButtonReset;
        private RadGroupBox radGrpBoxEntityTypes;
        private RadCheckBox radCheckBoxProject;
        private RadCheckBox radCheckBoxContract;
        private RadGridView rgTopTenOldest;
        private RadSplitContainer radSplitContainer2;
        private SplitPanel splitPanel3;
        private SplitPanel splitPanel4;
        private SplitPanel splitPanel5;
        private RadPanel radPanelGraphProjectCases;
        private RadGridView rgUsersHavingMostOutstandingCases;
        private RadSplitContainer radSplitContainer3;
        private SplitPanel splitPanel6;
        private RadGroupBox radGroupBoxEvolution;
        private RadRadioButton radRbtnYear;
        private RadRadioButton radRbtnMonth;
        private System.Windows.Forms.Label label6;
        private SplitPanel splitPanel7;
        private RadLabel radLabelAverageLifeCycleTime;
        private RadLabel radLabelAverageAcceptClosingOfACase;
        private RadLabel radLabelProposeClosingOfACase;
        private RadLabel radLabelAcceptRefuseACase;
        private RadLabel radLabelAverageAssignACase;
        private RadLabel radLabelAverageCancelled;
        private RadLabel radLabelAverageClosedCases;
        private RadLabel radLabelAverageReopenedCases;
        private RadLabel radLabelAverageNewCases;
        private RadLabel radLabelTotalCancelled;
        private RadLabel radLabelTotalBlackListed;
        private RadLabel radLabelTotalWhiteListed;
        private RadLabel radLabelClosedCases;
        private RadLabel radLabelTotalReopenedCases;
        private RadLabel radLabelTotalNewCases;
        private RadLabel radLabel18;
        private RadLabel radLabel19;
        private RadLabel radLabel16;
        private RadLabel radLabel17;
        private RadLabel radLabel14;
        private RadLabel radLabel15;
        private RadLabel radLabel12;
        private RadLabel radLabel13;
        private RadLabel radLabel10;
        private RadLabel radLabel11;
        private RadLabel radLabel8;
        private RadLabel radLabel9;
        private RadSeparator radSeparator1;
        private RadLabel radLabel7;
        private RadLabel radLabel6;
        private RadLabel radLabel5;
        private RadLabel radLabel4;
        private RadLabel radLabel3;
        private RadLabel radLabel2;
        private RadLabel radLblAverage;
        private RadLabel radLabelTotal;
        private RadPanel radPanelTopGraph;
        private RadPanel radPanelBottomGraph;
        private OpIdSelector opIdSelector;
        /// <summary>
        /// Cases-evolution chart; FillCasesEvolutionChart binds it to a rotated form of the
        /// long-period table, and InitializeCasesEvolutionChart binds it to an empty one.
        /// </summary>
        private ChartWithGrid chartWithGrid1;
        /// <summary>
        /// Pie chart for outstanding totals per project, drawn by CaseManagementGraph from
        /// OutstandingTotalsPerProject.
        /// </summary>
        private RadChartView totalsProjectChartView;
        /// <summary>
        /// Pie chart for outstanding totals per contract, drawn the same way from
        /// OutstandingTotalsPerContract.
        /// </summary>
        private RadChartView totalsContractChartView;
        private System.Windows.Forms.ToolTip tooltipControl;

        #endregion

        #region PROPERTY BINDING RELATED PROPERTIES

        /// <summary>
        /// Holds the evolution table as it was received, before rotation. It is only assigned when
        /// that table has rows, so after an empty refresh it still holds the previous table.
        /// </summary>
        protected System.Data.DataTable dtChartSource;

        #endregion

        #region Constructors

        public CaseManagementStatisticsView()
        {
            // The designer call creates every control field, so it must run first: before it,
            // rgTopTenOldest is null, and attaching the handlers below would throw.
            InitializeComponent();          
            Translate();
            InitializeWindow();
            // The paint and formatting handlers are attached once, here, so they stay in effect
            // across every later rebinding of the grid.
            rgTopTenOldest.CellPaint += new GridViewCellPaintEventHandler(rgTopTenOldest_CellPaint);
            rgTopTenOldest.CellFormatting += new CellFormattingEventHandler(rgTopTenOldest_CellFormatting);
        }       

        #endregion

        #region Methods definition

        /// <summary>
        /// Call this method to open the Statistics view
        /// </summary>
        public void InitializeStatsComponents()
        {
            // Puts every area into its empty state before any data is shown; call it before
            // FillComponent so the oldest-cases grid already has its columns.
            InitializeToolTips();
            InitializeCasesEvolutionChart();
            InitializeTotalAndAverageStatsPanel();
            InitializeTopUsersWithOutstandingCases();
            InitializeOldestOutstandingCases();
        }

        /// <summary>
        /// Each step reads the current table properties. Only the evolution chart step catches
        /// exceptions, so an exception in an earlier step propagates and skips the steps after it.
        /// </summary>
        public void FillComponent()
        {
            FillTopTenOldestOutstandingCases();
            FillUsersHavingMostOutstandingCases();
            FillAverageTimeStats();
            FillAverageAndTotalStats();
            FillCasesEvolutionChart();
        }

        /// <summary>
        /// Oldest Outstanding cases, if any, will be shown in this grid
        /// </summary>
        private void FillTopTenOldestOutstandingCases()
        {
            // Fill mode is set before binding so that columns generated from the new source also
            // stretch to the grid width.
            rgTopTenOldest.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            // Case title and target name go through CmCommon.DecryptBase64Elements before binding.
            // A null result falls back to an empty DataTable, so the grid is never bound to null.
            var fieldsToDecrypt = new List<string> { "m_casetitle", "m_targetname" };
            rgTopTenOldest.DataSource = (CmCommon.DecryptBase64Elements(OldestOutStandingCasesTable, fieldsToDecrypt) ?? new DataTable());
            // Whitelist of the columns the user may see. Any other column, including ones
            // generated from extra fields in the bound table and the three m_os_ helper columns,
            // is hidden below and kept out of the column chooser.
            var fieldsToShow = new List<string> { "m_caseid", "m_casetitle", "m_entitytype", "m_targetname", "m_casestatus",
                                        "m_overallscore", "m_assignedTo", "m_amount", "m_modifieddate", "m_creationdate",
                                        "m_createdby", "m_OperatingProgram" };


            rgTopTenOldest.Columns.ToList().ForEach(x =>
            {
                if (!fieldsToShow.Contains(x.Name))
                {
                    x.IsVisible = false;
                    x.VisibleInColumnChooser = false;
                }
            });

            // A null or row-less table leaves the grid bound to an empty source, so a translated
            // "no oldest outstanding cases" text is shown inside the table area.
            if (OldestOutStandingCasesTable == null || OldestOutStandingCasesTable.Rows.Count == 0)
            {
                rgTopTenOldest.TableElement.Text = _T("m_NoOldestOutstandingCases");
            }

            // Formatting only runs when there is data. The lookups by name below expect every
            // listed column to exist in the grid, whether added by
            // InitializeOldestOutstandingCases or generated from the bound table.
            if (OldestOutStandingCasesTable != null && OldestOutStandingCasesTable.Columns.Count > 0 && OldestOutStandingCasesTable.Rows.Count > 0)
            {
                rgTopTenOldest.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                rgTopTenOldest.TableElement.Text = string.Empty;

                // The three m_os_ helper columns are hidden again after binding, since the source
                // may bring or regenerate them.
                GridViewDataColumn grdViewColumn = rgTopTenOldest.Columns["m_os_reverseGrad"];
                grdViewColumn.IsVisible = false;
                grdViewColumn.VisibleInColumnChooser = false;
                grdViewColumn.WrapText = false;

                grdViewColumn = rgTopTenOldest.Columns["m_os_minval"];
                grdViewColumn.IsVisible = false;
                grdViewColumn.VisibleInColumnChooser = false;
                grdViewColumn.WrapText = false;

                grdViewColumn = rgTopTenOldest.Columns["m_os_maxVal"];
                grdViewColumn.IsVisible = false;
                grdViewColumn.VisibleInColumnChooser = false;
                grdViewColumn.WrapText = false;

                // The amount column uses the fr-FR currency format, and both date columns use the
                // shared display date format.
                rgTopTenOldest.Columns["m_amount"].SetCurrencyFormat("fr-FR");
                rgTopTenOldest.Columns["m_modifieddate"].SetDisplayDateFormat();
                rgTopTenOldest.Columns["m_creationdate"].SetDisplayDateFormat();

                //Re size the Main columns
                rgTopTenOldest.Columns["m_caseid"].Width = 50;
                rgTopTenOldest.Columns["m_casetitle"].Width = 250;
                rgTopTenOldest.Columns["m_entitytype"].Width = 70;
                rgTopTenOldest.Columns["m_targetname"].Width = 250;
                rgTopTenOldest.Columns["m_casestatus"].Width = 70;
                rgTopTenOldest.Columns["m_overallscore"].Width = 80;
                rgTopTenOldest.Columns["m_OperatingProgram"].Width = 110;

                // The grid-wide alignment call comes before the per-column settings below, so the
                // per-column HeaderTextAlignment and TextAlignment values are the last ones
                // applied.
                rgTopTenOldest.SetDataGridViewContentAlignment(null, ContentAlignment.MiddleLeft,
                                                                ContentAlignment.MiddleLeft,
                                                                ContentAlignment.MiddleLeft,
                                                                ContentAlignment.MiddleLeft);

                //CaseId
                rgTopTenOldest.Columns["m_caseid"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_caseid"].TextAlignment = ContentAlignment.MiddleRight;
                //Casename
                rgTopTenOldest.Columns["m_casetitle"].HeaderTextAlignment = ContentAlignment.MiddleLeft;
                rgTopTenOldest.Columns["m_casetitle"].TextAlignment = ContentAlignment.MiddleLeft;
                //Amount
                rgTopTenOldest.Columns["m_amount"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_amount"].TextAlignment = ContentAlignment.MiddleRight;
                //ModifiedDate
                rgTopTenOldest.Columns["m_modifieddate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_modifieddate"].TextAlignment = ContentAlignment.MiddleCenter;
                //CreationDate
                rgTopTenOldest.Columns["m_creationdate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_creationdate"].TextAlignment = ContentAlignment.MiddleCenter;
                //Operating program
                rgTopTenOldest.Columns["m_OperatingProgram"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_OperatingProgram"].TextAlignment = ContentAlignment.MiddleCenter;
                //Gradescore
                rgTopTenOldest.Columns["m_overallscore"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_overallscore"].TextAlignment = ContentAlignment.MiddleRight;

                rgTopTenOldest.TableElement.Text = string.Empty;
            }
        }

        /// <summary>
        /// Users having most outstandig cases will be shown in the grid 
        /// </summary>
        private void FillUsersHavingMostOutstandingCases()
        {
            // The users grid is bound to the table only when it has rows; otherwise it gets an
            // empty DataTable, which leaves zero grid rows for the message check at the end.
            rgUsersHavingMostOutstandingCases.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            //Fill with Users Having Most Outstanding Cases
            rgUsersHavingMostOutstandingCases.DataSource = (TopUsersWithOutStandingCasesTable != null && TopUsersWithOutStandingCasesTable.Rows.Count > 0) ? TopUsersWithOutStandingCasesTable : new DataTable();

            //Fill Charts
            if ((OutstandingTotalsPerProject != null && OutstandingTotalsPerProject.Rows.Count >= 0 &&
                OutstandingTotalsPerContract != null && OutstandingTotalsPerContract.Rows.Count >= 0))
            {
                CaseManagementGraph.DrawMostOutstandingCasesPieChartSeriesPerEntity(totalsProjectChartView, OutstandingTotalsPerProject);
                CaseManagementGraph.DrawMostOutstandingCasesPieChartSeriesPerEntity(totalsContractChartView, OutstandingTotalsPerContract);
            }

            //Regardless of any row; 
            //Show a message in the Grid saying that No Users match the Profile(Users)
            if (rgUsersHavingMostOutstandingCases.Rows.Count == 0)
            {
                rgUsersHavingMostOutstandingCases.TableElement.Text = _T("m_NoUserMatchProfile");
            }
        }
        /// <summary>
        /// Totals and averages will be shown in the Totals Panel group
        /// </summary>
        private void FillAverageAndTotalStats()
        {
            // With no evolution stats the method returns early, and the labels keep whatever text
            // they had before.
            if (CaseEvolutionPerPeriodStatsTable == null || CaseEvolutionPerPeriodStatsTable.Rows.Count == 0) return;

            // Only the first row is read. Totals are shown as plain ToString text, while averages
            // go through SetCurrencyTextFormat with fr-FR and 1.
            var caseEvolutionInformationRow = (from statRow in CaseEvolutionPerPeriodStatsTable.Rows.OfType<DataRow>() select statRow).First();
            if (caseEvolutionInformationRow != null)
            {
                radLabelTotalNewCases.Text = caseEvolutionInformationRow["m_newTotalCases"].ToString();
                radLabelAverageNewCases.Text = caseEvolutionInformationRow["m_newAvg"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelTotalReopenedCases.Text = caseEvolutionInformationRow["m_reopenTotal"].ToString();
                radLabelAverageReopenedCases.Text = caseEvolutionInformationRow["m_reopenAvg"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelAverageClosedCases.Text = caseEvolutionInformationRow["m_closedAvg"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelClosedCases.Text = caseEvolutionInformationRow["m_closedTotal"].ToString();
                radLabelTotalWhiteListed.Text = caseEvolutionInformationRow["m_totalClosedWhiteListed"].ToString();
                radLabelTotalBlackListed.Text = caseEvolutionInformationRow["m_totalClosedBlackListed"].ToString();
                radLabelTotalCancelled.Text = caseEvolutionInformationRow["m_totalCancelled"].ToString();
                radLabelAverageCancelled.Text = caseEvolutionInformationRow["m_cancelledAvg"].ToString().SetCurrencyTextFormat("fr-FR", 1);
            }
        }
        /// <summary>
        /// Average time taken for various activities will be shown in Average time panel 
        /// </summary>
        private void FillAverageTimeStats()
        {
            // With no average-time table the method returns early, and these labels keep their
            // previous text.
            if (CasesAverageTime == null || CasesAverageTime.Rows.Count == 0) return;

            // The first row holds the five average durations. Each one is formatted with
            // SetCurrencyTextFormat("fr-FR", 1), the same call used for the averages in the totals
            // panel.
            var averageTimeRow = (from averageRow in CasesAverageTime.Rows.OfType<DataRow>() select averageRow).First();
            if (averageTimeRow != null)
            {
                radLabelAverageAssignACase.Text = averageTimeRow["m_avgtimeassigncase"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelAcceptRefuseACase.Text = averageTimeRow["m_avgdiffaccrefcase"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelProposeClosingOfACase.Text = averageTimeRow["m_avgpropclosingcase"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelAverageAcceptClosingOfACase.Text = averageTimeRow["m_avgacceptclosingcase"].ToString().SetCurrencyTextFormat("fr-FR", 1);
                radLabelAverageLifeCycleTime.Text = averageTimeRow["m_avglifetimecycle"].ToString().SetCurrencyTextFormat("fr-FR", 1);
            }
        }
        /// <summary>
        /// Clear data set by the CM service and used to display charts and grids
        /// </summary>
        private void ResetData()
        {
            // Only the data properties and CmFilter are cleared; the controls are not touched. A
            // FillComponent call after this shows the no-data messages in both grids, skips the
            // pie charts, leaves the labels unchanged and keeps the evolution chart as it was.
            CaseEvolutionPerPeriodStatsTable = null;
            CasesEvolutionPerLongPeriodStatsTable = null;
            OutstandingTotalsPerContract = null;
            OutstandingTotalsPerProject = null;
            OldestOutStandingCasesTable = null;
            CmFilter = null;
            TopUsersWithOutStandingCasesTable = null;
        }
        /// <summary>
        /// Fill the CaseEvolution Grouped Bar chart
        /// </summary>
        private void FillCasesEvolutionChart()
        {
            // This is the only fill step that guards itself, so a failure while rotating or
            // binding the chart becomes a warning instead of an exception.
            try
            {
                // A null table and an empty table both become an empty DataTable here, so the
                // binding below is skipped and the chart keeps its previous data.
                DataTable dataTable = CasesEvolutionPerLongPeriodStatsTable != null && CasesEvolutionPerLongPeriodStatsTable.Rows.Count > 0 ? CasesEvolutionPerLongPeriodStatsTable : new DataTable();
                if (dataTable.Rows.Count > 0)
                {
                    dtChartSource = dataTable;
                    // The table is passed through RotateTableForChart before binding, while
                    // dtChartSource keeps the table as received.
                    chartWithGrid1.DataSource = RotateTableForChart(dataTable);
                }
            }
            catch (Exception ex) { SetWarningMessage("m_defErrContact", ex.Message); }
        }
        /// <summary>
        /// Initialize the cases evolution chart
        /// </summary>
        private void InitializeCasesEvolutionChart()
        {
            // Binds an empty table, then repaints at once, so the chart shows no stale series
            // before data arrives.
            chartWithGrid1.DataSource = new DataTable();
            chartWithGrid1.Invalidate();
            chartWithGrid1.Refresh();
        }
        /// <summary>
        /// Initialize the grid with the 10 oldest outstanding cases for the user (if any)
        /// </summary>
        private void InitializeOldestOutstandingCases()
        {
            // The column set is built only when the grid has no columns, so repeated calls do not
            // add duplicates. It adds twelve visible columns, each with a translated header and
            // the same name as its field, plus three hidden m_os_ helper columns.
            if (rgTopTenOldest.ColumnCount == 0)
            {
                // AutoSizeColumnsMode is None here, while FillTopTenOldestOutstandingCases
                // switches it to Fill when it binds data.
                rgTopTenOldest.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.None;
                rgTopTenOldest.TableElement.Text = _T("m_gridTableElementDefaultText");

                rgTopTenOldest.Columns.Add("m_caseid", _T("m_caseid"), "m_caseid");
                rgTopTenOldest.Columns.Add("m_casetitle", _T("m_caseName"), "m_casetitle");
                rgTopTenOldest.Columns.Add("m_entitytype", _T("m_Type"), "m_entitytype");
                rgTopTenOldest.Columns.Add("m_targetname", _T("m_targetname"), "m_targetname");
                rgTopTenOldest.Columns.Add("m_casestatus", _T("m_casestatus"), "m_casestatus");
                rgTopTenOldest.Columns.Add("m_overallscore", _T("m_overallscore"), "m_overallscore");
                rgTopTenOldest.Columns.Add("m_assignedTo", _T("m_assignedTo"), "m_assignedTo");
                rgTopTenOldest.Columns.Add("m_amount", _T("m_amount"), "m_amount");
                rgTopTenOldest.Columns.Add("m_modifieddate", _T("m_modifieddate"), "m_modifieddate");
                rgTopTenOldest.Columns.Add("m_creationdate", _T("m_creationdate"), "m_creationdate");
                rgTopTenOldest.Columns.Add("m_createdby", _T("m_createdby"), "m_createdby");
                rgTopTenOldest.Columns.Add("m_OperatingProgram", _T("m_OperatingProgram"), "m_OperatingProgram");

                // The m_os_ helper columns stay hidden and out of the column chooser, so the user
                // can never turn them on.
                rgTopTenOldest.Columns.Add("m_os_reverseGrad", _T("m_os_reverseGrad"), "m_os_reverseGrad");
                rgTopTenOldest.Columns["m_os_reverseGrad"].IsVisible = false;
                rgTopTenOldest.Columns["m_os_reverseGrad"].VisibleInColumnChooser = false;

                rgTopTenOldest.Columns.Add("m_os_minval", _T("m_os_minval"), "m_os_minval");
                rgTopTenOldest.Columns["m_os_minval"].IsVisible = false;
                rgTopTenOldest.Columns["m_os_minval"].VisibleInColumnChooser = false;

                rgTopTenOldest.Columns.Add("m_os_maxVal", _T("m_os_maxVal"), "m_os_maxVal");
                rgTopTenOldest.Columns["m_os_maxVal"].IsVisible = false;
                rgTopTenOldest.Columns["m_os_maxVal"].VisibleInColumnChooser = false;

                // The placeholder text set a few lines above is replaced by the "no oldest
                // outstanding cases" message before any data is bound.
                rgTopTenOldest.TableElement.Text = _T("m_NoOldestOutstandingCases");
            }
            // This only runs when the grid already has rows, for instance from an earlier binding.
            // It applies the same hiding, formats and alignments as the fill step, but with
            // AutoSizeColumnsMode set to None.
            if (rgTopTenOldest.RowCount > 0)
            {
                rgTopTenOldest.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.None;
                GridViewDataColumn grdViewColumn = rgTopTenOldest.Columns["m_os_reverseGrad"];
                grdViewColumn.IsVisible = false;
                grdViewColumn.VisibleInColumnChooser = false;
                grdViewColumn.WrapText = false;

                grdViewColumn = rgTopTenOldest.Columns["m_os_minval"];
                grdViewColumn.IsVisible = false;
                grdViewColumn.VisibleInColumnChooser = false;
                grdViewColumn.WrapText = false;

                grdViewColumn = rgTopTenOldest.Columns["m_os_maxVal"];
                grdViewColumn.IsVisible = false;
                grdViewColumn.VisibleInColumnChooser = false;
                grdViewColumn.WrapText = false;

                // Same fr-FR currency and date formats as in FillTopTenOldestOutstandingCases, so
                // the grid looks alike whichever method formats it last.
                rgTopTenOldest.Columns["m_amount"].SetCurrencyFormat("fr-FR");
                rgTopTenOldest.Columns["m_modifieddate"].SetDisplayDateFormat();
                rgTopTenOldest.Columns["m_creationdate"].SetDisplayDateFormat();


                rgTopTenOldest.SetDataGridViewContentAlignment(null, ContentAlignment.MiddleLeft,
                                                                ContentAlignment.MiddleLeft,
                                                                ContentAlignment.MiddleLeft,
                                                                ContentAlignment.MiddleLeft);

                //CaseId
                rgTopTenOldest.Columns["m_caseid"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_caseid"].TextAlignment = ContentAlignment.MiddleRight;
                //Casename
                rgTopTenOldest.Columns["m_casetitle"].HeaderTextAlignment = ContentAlignment.MiddleLeft;
                rgTopTenOldest.Columns["m_casetitle"].TextAlignment = ContentAlignment.MiddleLeft;
                //Amount
                rgTopTenOldest.Columns["m_amount"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_amount"].TextAlignment = ContentAlignment.MiddleRight;
                //ModifiedDate
                rgTopTenOldest.Columns["m_modifieddate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_modifieddate"].TextAlignment = ContentAlignment.MiddleCenter;
                //CreationDate
                rgTopTenOldest.Columns["m_creationdate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_creationdate"].TextAlignment = ContentAlignment.MiddleCenter;
                //Operating program
                rgTopTenOldest.Columns["m_OperatingProgram"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_OperatingProgram"].TextAlignment = ContentAlignment.MiddleCenter;
                //Gradescore
                rgTopTenOldest.Columns["m_overallscore"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
                rgTopTenOldest.Columns["m_overallscore"].TextAlignment = ContentAlignment.MiddleRight;

                // The table-area text is cleared because the grid has rows and no message should
                // overlay them.
                rgTopTenOldest.TableElement.Text = string.Empty;

                //Re size the Main columns
                rgTopTenOldest.Columns["m_caseid"].Width = 50;
                // Widths are set last in this block, under AutoSizeColumnsMode None, so the pixel
                // values below are kept as given.
                rgTopTenOldest.Columns["m_casetitle"].Width = 250;
                rgTopTenOldest.Columns["m_entitytype"].Width = 70;
                rgTopTenOldest.Columns["m_targetname"].Width = 250;
                rgTopTenOldest.Columns["m_casestatus"].Width = 70;
                rgTopTenOldest.Columns["m_overallscore"].Width = 80;
                rgTopTenOldest.Columns["m_OperatingProgram"].Width = 110;
            }
        }

        #endregion
    }
}
