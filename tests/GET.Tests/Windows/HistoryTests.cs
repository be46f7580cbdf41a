/*
 * Tests two history windows. RiskEvolutionVM builds one series per category on a RadChartView from
 * a DsRiskEvolution dataset, and ToggleDisplay takes a category's series off.
 * DataDeliveryStatisticsWindow, after a signed-in search over a wide period, shows the detail of
 * the delivery selected in its history grid and gives its details chart at least the overall
 * chart's width.
 */
using System.Data;
using System.Linq;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution;
using Telerik.WinControls.UI;
using Xunit;

namespace GET.Tests.Windows
{
    public class HistoryTests
    {
        [Fact]
        public void RiskEvolutionShowsOneSeriesPerVisibleCategoryOverItsRows()
        {
            DsRiskEvolution ds = new DsRiskEvolution();
            // Row values are category, period and risk score, in that order.
            ds.RiskEvolution.Rows.Add(RiskCategory.Procurement, "2024-01", 3.0);
            ds.RiskEvolution.Rows.Add(RiskCategory.Procurement, "2024-02", 5.0);
            ds.RiskEvolution.Rows.Add(RiskCategory.Overall, "2024-01", 4.0);
            RadChartView chart = new RadChartView();

            RiskEvolutionVM vm = new RiskEvolutionVM(chart, ds, RiskEvolutionType.Project);

            // Eight series are expected although only two categories have rows: one per category
            // shown, not per category with data.
            Assert.Equal(8, chart.Series.Count);
            ChartSeries procurement = chart.Series.Single(s => s.Name == RiskCategory.Procurement);
            // Each series is bound to a DataView of its category's rows, so the procurement scores
            // come back in row order, 3 then 5.
            Assert.Equal(new[] { 3.0, 5.0 }, ((DataView)procurement.DataSource).Cast<DataRowView>().Select(r => (double)r["RiskScore"]));
            Assert.Equal("Period", procurement.CategoryMember);

            vm.ToggleDisplay(RiskCategory.Overall);
            // Toggling a shown category removes its series: eight becomes seven.
            Assert.Equal(7, chart.Series.Count);
            Assert.DoesNotContain(chart.Series, s => s.Name == RiskCategory.Overall);
        }
    }
}

namespace GET.Tests.Windows
{
    using System;
    using System.Windows.Forms;
    using Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics;
    using GET.Tests.GETServer;

    [Collection("GETServer")]
    public class DataDeliveryStatisticsTests
    {
        readonly StandIn server;

        public DataDeliveryStatisticsTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void SelectingADeliveryShowsItsDetailInTheGrid()
        {
            server.SignIn();
            // The grid's default columns read the window settings, which must be loaded first.
            SignedIn.LoadWindowSettings();
            DataDeliveryStatisticsWindow window = new DataDeliveryStatisticsWindow { Size = new System.Drawing.Size(840, 560) };
            window.Show();
            // The two pickers are the period's start and end; a wide span makes the search return
            // every delivery.
            DateTimePicker[] period = SignedIn.All(window).OfType<DateTimePicker>().ToArray();
            period[0].Value = new DateTime(2000, 1, 1);
            period[1].Value = DateTime.Today.AddYears(5);
            window.Search();

            DataGridView[] grids = SignedIn.All(window).OfType<DataGridView>().ToArray();
            DataGridView history = grids.Single(g => g.DataSource == window.Data.OP_History);
            // Moving the current cell to row 1 and back to row 0 makes sure the selection really
            // changes, so the detail grid is refilled for row 0; the history needs at least two
            // rows.
            history.CurrentCell = history.Rows[1].Cells[0];
            history.CurrentCell = history.Rows[0].Cells[0];

            // The detail grid is found by its binding to the ProjectNumber table.
            DataGridView detail = grids.Single(g => g.DataSource == window.Data.ProjectNumber);
            Assert.NotEmpty(detail.Columns);
            Assert.Equal(window.Data.ProjectNumber.Rows.Count, detail.Rows.Count);
            Assert.NotEqual(0, window.Data.ProjectNumber.Rows.Count);
            // beside the overall chart, the details chart (one bar pair per category) has as much room at least
            Assert.InRange(window.Controls.Find("radChartViewDetails", true).Single().Width, window.Controls.Find("radChartViewOverall", true).Single().Width, int.MaxValue);
            window.Close();
        }
    }
}
