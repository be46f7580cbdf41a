/*
 * Draws a radar chart of risk scores by category. On the first ShowChart call, InitChart replaces
 * the designer's series with one bound to a private DataTable. Each later call refills that table
 * and rescales the polar axis to the largest score.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Com.Sydevan.GET.ClientApp.Controls;
using Telerik.WinControls.UI;
using CategoricalDataPoint = Telerik.Charting.CategoricalDataPoint;


namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult
{
    public partial class UcRadarChart : GETUserControl
    {

        private DataTable _sourceTable;
        
        private bool _inited;

        public UcRadarChart()
        {
            InitializeComponent();
            Load += UcRadarChart_Load;
        }


        private void UcRadarChart_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears any series built in the designer and adds one line series bound to _sourceTable,
        /// so rows added later appear as points.
        /// </summary>
        private void InitChart()
        {
            _sourceTable = new DataTable();
            _sourceTable.Columns.Add("DataType");
            _sourceTable.Columns.Add("Category");
            _sourceTable.Columns.Add("RiskScore", typeof(int));

            radChart.Series.Clear();

            var radarLineSeries = new RadarLineSeries();
            radarLineSeries.ForeColor = Color.SteelBlue;
            radarLineSeries.ShowLabels = true;
            radarLineSeries.DataSource = _sourceTable;
            radarLineSeries.CategoryMember = "Category";
            radarLineSeries.ValueMember = "RiskScore";
            radarLineSeries.LabelDistanceToPoint = 10;
            radChart.Series.Add(radarLineSeries);
        }
        public void ShowChart(Dictionary<string, string> data)
        {
            if (!_inited)
            {
                InitChart();
                _inited = true;
            }
            _sourceTable.Clear();

            foreach (var keyValuePair in data)
            {
                // Empty or null scores plot as 0. Any other value must parse as an int, or
                // int.Parse throws.
                if (string.IsNullOrEmpty(keyValuePair.Value))
                {
                    _sourceTable.Rows.Add("DataType",keyValuePair.Key,0);
                }
                else
                {
                    _sourceTable.Rows.Add("DataType",keyValuePair.Key, int.Parse(keyValuePair.Value));
                }
            }
            int maximum = 50;

            // With no rows, max returns DBNull, whose text is empty, so the default of 50 stays.
            string strMaxValue = _sourceTable.Compute("max(RiskScore)", "").ToString();
            if (strMaxValue!="")
            {
                // Rounds up to a multiple of ten: a max of 37 gives ceiling(3.7) = 4, times 10 is
                // 40, and 40.1 converts to 40.
                maximum =Convert.ToInt32(0.1M+Math.Ceiling(decimal.Parse(strMaxValue)/10.0M)* 10);
            }

            foreach (PolarAxis axis in radChart.Axes.Get<PolarAxis>())
            {
                axis.Minimum = 0;
                // A zero maximum becomes 1 so the axis has a range. The step uses integer
                // division, for example 40 / 5 = 8.
                axis.Maximum = maximum==0?1:maximum;
                axis.MajorStep = maximum / 5;
            }
            radChart.Refresh();
        }
    }
}
