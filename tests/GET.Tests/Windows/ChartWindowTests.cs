/*
 * Feeds small DataTables to the chart helpers of the case statistics and to the radar control of
 * the risk calculation result, renders each chart to a bitmap as its window would paint it, and
 * checks the series and points built.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Graphs;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult;
using Telerik.WinControls.UI;
using Xunit;

namespace GET.Tests.Windows
{
    /// <summary>The charts of the case statistics and the risk calculation result, drawn as their windows draw them.</summary>
    public class ChartWindowTests
    {
        static void Draw(Control c)
        {
            // Math.Max keeps the bitmap at least one pixel each way, since Bitmap rejects a zero
            // width or height.
            using (Bitmap b = new Bitmap(Math.Max(1, c.Width), Math.Max(1, c.Height)))
                c.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
        }

        [Fact]
        public void CaseStatisticsDrawTheOutstandingCasesPieAndStackedBars()
        {
            DataTable perEntity = new DataTable();
            foreach (string c in new[] { "m_entityType", "m_assigned", "m_open_reopen", "m_closing" })
                perEntity.Columns.Add(c);
            // One entity row with three count columns; the pie is expected to hold one point per
            // count column, three here.
            perEntity.Rows.Add("Project", "2", "1", "0");
            DataTable cases = new DataTable();
            cases.Columns.Add("m_entityType");
            cases.Columns.Add("m_casestatus");
            cases.Rows.Add("Project", "Assigned");
            cases.Rows.Add("Contract", "Open");
            RadChartView pie = new RadChartView { Size = new Size(300, 200) }, bars = new RadChartView { Size = new Size(300, 200) };

            CaseManagementGraph.DrawMostOutstandingCasesPieChartSeriesPerEntity(pie, perEntity);
            CaseManagementGraph.DrawMyOutStandingCasesStackChartSeries(bars, cases);
            Draw(pie);
            Draw(bars);

            Assert.Equal(3, pie.Series.Single().DataPoints.Count);
            // The stacked chart is expected to have six series, each with its two axes.
            Assert.Equal(6, bars.Series.Count);
            Assert.All(bars.Series, s => Assert.Equal(2, s.Axes.Count));
        }

        [Fact]
        public void RiskCalculationRadarDrawsItsFirstSinglePointAndThenTheScores()
        {
            UcRadarChart radar = new UcRadarChart { Size = new Size(400, 300) };
            RadChartView chart = (RadChartView)radar.Controls.Find("radChart", true).Single();
            Draw(chart);
            // Before ShowChart the radar already holds one series with a single point.
            Assert.Equal(1, chart.Series.Single().DataPoints.Count);

            // An empty score is drawn as 0, and the points follow the dictionary's order.
            radar.ShowChart(new System.Collections.Generic.Dictionary<string, string> { { "Procurement", "12" }, { "Eligibility", "37" }, { "Fraud", "" } });
            Draw(chart);
            Assert.Equal(new[] { 12.0, 37.0, 0.0 }, chart.Series.Single().DataPoints.Cast<Telerik.Charting.CategoricalDataPoint>().Select(p => p.Value.Value));
        }

    }
}
