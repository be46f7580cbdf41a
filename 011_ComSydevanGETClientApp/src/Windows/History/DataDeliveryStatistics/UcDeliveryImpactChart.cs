/*
 * Shows risk scores as two bar charts side by side: a narrow one for the overall score and a wide
 * one for the other risk categories, each with a "before" and an "after" series. When the control
 * loads, it builds one in-memory table, creates four filtered DataViews over it and binds each
 * chart's two bar series to two of those views. ShowChart then fills the table from one history
 * row, and the views and the bound series follow it. ClearChart empties the table and hides the
 * axes and grid. Both public methods use the table created in the Load handler, so they need that
 * handler to have run first.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Telerik.WinControls.UI;
using Telerik.Charting;

namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
    public partial class UcDeliveryImpactChart : Controls.GETUserControl
    {
        /// <summary>
        /// The table, views and real series are built in the Load handler rather than here, so
        /// until the control has loaded, _sourceTable is still null.
        /// </summary>
        public UcDeliveryImpactChart()
        {
            InitializeComponent();

            // Each chart gets its own tooltip controller, and both handlers call FormatTooltip, so
            // tooltips read the same on both charts.
            ChartTooltipController ttc_Overall = new ChartTooltipController();
            ttc_Overall.DataPointTooltipTextNeeded += new DataPointTooltipTextNeededEventHandler(ttc_Overall_DataPointTooltipTextNeeded);
            radChartViewOverall.Controllers.Add(ttc_Overall);

            ChartTooltipController ttc_Details = new ChartTooltipController();
            ttc_Details.DataPointTooltipTextNeeded += new DataPointTooltipTextNeededEventHandler(ttc_Details_DataPointTooltipTextNeeded);
            radChartViewDetails.Controllers.Add(ttc_Details);  

            Load += new EventHandler(UcDeliveryImpactChart_Load);
        }

        private void ttc_Details_DataPointTooltipTextNeeded(object sender, DataPointTooltipTextNeededEventArgs e)
        {
            FormatTooltip(e);            
        }

        private void ttc_Overall_DataPointTooltipTextNeeded(object sender, DataPointTooltipTextNeededEventArgs e)
        {
            FormatTooltip(e);
        }

        /// <summary>
        /// Builds a two-line tooltip with localized labels, value first and then category. For
        /// example, a bar with value 42 reads "&lt;m_Value text&gt;: 42", then on a new line
        /// "&lt;m_Category text&gt;: &lt;category name&gt;".
        /// </summary>
        private void FormatTooltip(DataPointTooltipTextNeededEventArgs e)
        {
            StringBuilder mystring = new StringBuilder();

            CategoricalDataPoint dataPoint = e.DataPoint as CategoricalDataPoint;
            mystring.AppendFormat("{0}: {1}\n", _T("m_Value"), dataPoint.Value);
            mystring.AppendFormat("{0}: {1}", _T("m_Category"), dataPoint.Category);
            e.Text = mystring.ToString();
        }

        /// <summary>
        /// InitDataSource must run first, because InitChartViews binds the series to the views it
        /// creates.
        /// </summary>
        private void UcDeliveryImpactChart_Load(object sender, EventArgs e)
        {
            InitDataSource();
            InitChartViews();
        }

        /// <summary>
        /// Each row of _sourceTable holds a translated before/after label, a translated category
        /// name and an int score. The four views split the rows by that label and by whether the
        /// category equals the translated Overall name.
        /// </summary>
        DataTable _sourceTable;
        DataView _dvOverallBefore, _dvDetailsBefore, _dvOverallAfter, _dvDetailsAfter;

        /// <summary>
        /// Doubles single quotes so that a translated text containing an apostrophe stays a valid
        /// quoted literal in a RowFilter expression. For example, l'avant becomes l''avant. Null is
        /// returned as null, which string.Format writes as empty text.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The first two columns have no type given, so they are string columns. The views are
        /// created with CurrentRows and no sort, so rows added or cleared later show up in them
        /// without rebuilding them.
        /// </summary>
        private void InitDataSource()
        {
            _sourceTable = new DataTable();
            _sourceTable.Columns.Add("DataType");
            _sourceTable.Columns.Add("Category");
            _sourceTable.Columns.Add("RiskScore", typeof(int));

            #region initial data view
            // Each filter compares against _T output, so ShowChart must add rows using the same _T
            // keys or they will match no view. The overall views take only the Overall category.
            // The details views take every other category, so each row falls into exactly one view
            // of one chart.
            _dvOverallBefore = new DataView(_sourceTable, string.Format("DataType = '{0}' and Category = '{1}'", EscapeFilterValue(_T("m_Hist_ChartBefore")), EscapeFilterValue(_T("m_" + Windows.History.RiskEvolution.RiskCategory.Overall))), "", DataViewRowState.CurrentRows);
            _dvOverallAfter = new DataView(_sourceTable, string.Format("DataType = '{0}' and Category = '{1}'", EscapeFilterValue(_T("m_Hist_ChartAfter")), EscapeFilterValue(_T("m_" + Windows.History.RiskEvolution.RiskCategory.Overall))), "", DataViewRowState.CurrentRows);

            _dvDetailsBefore = new DataView(_sourceTable, string.Format("DataType = '{0}' and Category <> '{1}'", EscapeFilterValue(_T("m_Hist_ChartBefore")), EscapeFilterValue(_T("m_" + Windows.History.RiskEvolution.RiskCategory.Overall))), "", DataViewRowState.CurrentRows);
            _dvDetailsAfter = new DataView(_sourceTable, string.Format("DataType = '{0}' and Category <> '{1}'", EscapeFilterValue(_T("m_Hist_ChartAfter")), EscapeFilterValue(_T("m_" + Windows.History.RiskEvolution.RiskCategory.Overall))), "", DataViewRowState.CurrentRows);
            #endregion
        }

        /// <summary>
        /// Clearing the series removes the designer's sample series, with their fixed A–E points,
        /// before the data-bound ones are added.
        /// </summary>
        private void InitChartViews()
        {
            #region reset 
            radChartViewOverall.Series.Clear();
            radChartViewDetails.Series.Clear();
            #endregion

            #region overall
            // ValueMember and CategoryMember name table columns: each row becomes one bar,
            // RiskScore gives its height and Category gives its label.
            BarSeries barOverallBefore = new BarSeries();
            barOverallBefore.Name = _T("m_Hist_ChartBefore");//previous overall
            barOverallBefore.LegendTitle = _T("m_Hist_ChartBefore");
            barOverallBefore.DataSource = _dvOverallBefore;
            barOverallBefore.ValueMember = "RiskScore";
            barOverallBefore.CategoryMember = "Category";
            this.radChartViewOverall.Series.Add(barOverallBefore);

            BarSeries barOverallAfter = new BarSeries();
            barOverallAfter.Name = _T("m_Hist_ChartAfter");//overall
            barOverallAfter.LegendTitle = _T("m_Hist_ChartAfter");
            barOverallAfter.DataSource = _dvOverallAfter;
            barOverallAfter.ValueMember = "RiskScore";
            barOverallAfter.CategoryMember = "Category";
            this.radChartViewOverall.Series.Add(barOverallAfter);

            // The axes stay hidden while no data is shown. ShowChart makes them visible again.
            this.radChartViewOverall.Axes.ToList().ForEach(ax => ax.IsVisible = false);
            #endregion overall

            #region details
            // The variables are reused, but new BarSeries objects are created so that the details
            // chart gets its own pair of series, bound to the details views.
            barOverallBefore = new BarSeries();
            barOverallBefore.Name = _T("m_Hist_ChartBefore");
            barOverallBefore.LegendTitle = barOverallBefore.Name;
            barOverallBefore.DataSource = _dvDetailsBefore;
            barOverallBefore.ValueMember = "RiskScore";
            barOverallBefore.CategoryMember = "Category";
            this.radChartViewDetails.Series.Add(barOverallBefore);

            barOverallAfter = new BarSeries();
            barOverallAfter.Name = _T("m_Hist_ChartAfter");
            barOverallAfter.LegendTitle = barOverallAfter.Name;
            barOverallAfter.DataSource = _dvDetailsAfter;
            barOverallAfter.ValueMember = "RiskScore";
            barOverallAfter.CategoryMember = "Category";
            this.radChartViewDetails.Series.Add(barOverallAfter);

            this.radChartViewDetails.Axes.ToList().ForEach(ax => ax.IsVisible = false);
            #endregion
            // The grid is shown only when one of the chart's views has rows. Right after
            // InitDataSource the table is empty, so both flags start false.
            radChartViewOverall.ShowGrid = _dvOverallBefore.Count > 0 || _dvOverallAfter.Count > 0;
            radChartViewDetails.ShowGrid = _dvDetailsBefore.Count > 0 || _dvDetailsAfter.Count > 0;
        }
        /// <summary>
        /// Rebuilds the data from one history row. For each category it adds up to two rows: the
        /// previous average as "before" and the current average as "after". It skips any column
        /// that is null, so a category with only a current score shows a single bar. Eight sources
        /// give at most 16 rows: the Overall pair feeds the overall chart, and the other seven
        /// pairs feed the details chart.
        /// </summary>
        public void ShowChart(DsDataDeliveryStatistice.OP_HistoryRow hrow)
        {
            // Clearing first means rows from an earlier call don't stay in the views and add extra
            // bars.
            _sourceTable.Clear();

            #region prepare data

            #region Procumrment
            // The category text goes through the same _T("m_" + category) pattern used in the view
            // filters, so these rows land in the details views.
            if (!hrow.IsOP_AR_PRJ_Procurement_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Procurement),
                hrow.OP_AR_PRJ_Procurement_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_Procurement_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Procurement),
                hrow.OP_AR_PRJ_Procurement_OverallScore_Avg});
            }
            #endregion

            #region Contract

            if (!hrow.IsOP_AR_PRJ_ContractManagement_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.ContractMgt),
                hrow.OP_AR_PRJ_ContractManagement_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_ContractManagement_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.ContractMgt),
                hrow.OP_AR_PRJ_ContractManagement_OverallScore_Avg});
            }
            #endregion


            #region Eligibility
            if (!hrow.IsOP_AR_PRJ_Eligibility_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Eligibility),
                hrow.OP_AR_PRJ_Eligibility_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_Eligibility_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Eligibility),
                hrow.OP_AR_PRJ_Eligibility_OverallScore_Avg});
            }
            #endregion


            #region Performance
            if (!hrow.IsOP_AR_PRJ_Performance_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Performance),
                hrow.OP_AR_PRJ_Performance_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_Performance_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Performance),
                hrow.OP_AR_PRJ_Performance_OverallScore_Avg});
            }
            #endregion

            #region Concentration
            if (!hrow.IsOP_AR_PRJ_Concentration_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Concentration),
                hrow.OP_AR_PRJ_Concentration_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_Concentration_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Concentration),
                hrow.OP_AR_PRJ_Concentration_OverallScore_Avg});
            }
            #endregion

            #region Other
            // The Reasonability score columns are charted under the Other category.
            if (!hrow.IsOP_AR_PRJ_Reasonability_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Other),
                hrow.OP_AR_PRJ_Reasonability_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_Reasonability_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Other),
                hrow.OP_AR_PRJ_Reasonability_OverallScore_Avg});
            }
            #endregion

            #region Fraud
            // The ReputationalFraudAlerts columns are charted under the ReputationAndFraud
            // category.
            if (!hrow.IsOP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.ReputationAndFraud),
                hrow.OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_ReputationalFraudAlerts_OverallScore_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.ReputationAndFraud),
                hrow.OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg});
            }
            #endregion


            #region Overall
            // This pair reads the OverallAlert_Avg columns rather than an OverallScore column.
            // These are the only rows that pass the overall views' Category filter.
            if (!hrow.IsOP_AR_PRJ_OverallAlert_Avg_PreviousNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartBefore"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Overall),
                hrow.OP_AR_PRJ_OverallAlert_Avg_Previous});
            }
            if (!hrow.IsOP_AR_PRJ_OverallAlert_AvgNull())
            {
                _sourceTable.Rows.Add(new object[] { _T("m_Hist_ChartAfter"),
                    _T("m_" + Windows.History.RiskEvolution.RiskCategory.Overall),
                hrow.OP_AR_PRJ_OverallAlert_Avg});
            }
            #endregion


            #endregion

            #region refresh
            // Makes the axes visible again after InitChartViews or ClearChart hid them. The axes
            // are shown even when no row was added. The grid is then worked out from the view
            // counts: if only the current Overall value was non-null, the overall grid turns on
            // and the details grid stays off.
            this.radChartViewDetails.Axes.ToList().ForEach(ax => ax.IsVisible = true);
            this.radChartViewOverall.Axes.ToList().ForEach(ax => ax.IsVisible = true);
            radChartViewOverall.ShowGrid = _dvOverallBefore.Count > 0 || _dvOverallAfter.Count > 0;
            radChartViewDetails.ShowGrid = _dvDetailsBefore.Count > 0 || _dvDetailsAfter.Count > 0;
            // Repaints both charts so the new axis, grid and series state shows at once.
            this.radChartViewOverall.Refresh();
            this.radChartViewDetails.Refresh();
            #endregion
        }

        /// <summary>
        /// Puts both charts back in the no-data look that InitChartViews sets up: the emptied table
        /// leaves the bound views and series with no rows, and the axes and grid are hidden. A
        /// later ShowChart call restores them.
        /// </summary>
        public void ClearChart()
        {
            _sourceTable.Clear();
            this.radChartViewDetails.Axes.ToList().ForEach(ax => ax.IsVisible = false);
            this.radChartViewOverall.Axes.ToList().ForEach(ax => ax.IsVisible = false);
            radChartViewOverall.ShowGrid = false;
            radChartViewDetails.ShowGrid = false;
            this.radChartViewOverall.Refresh();
            this.radChartViewDetails.Refresh();
        }
    }
}
