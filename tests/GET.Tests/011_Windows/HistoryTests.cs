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
            ds.RiskEvolution.Rows.Add(RiskCategory.Procurement, "2024-01", 3.0);
            ds.RiskEvolution.Rows.Add(RiskCategory.Procurement, "2024-02", 5.0);
            ds.RiskEvolution.Rows.Add(RiskCategory.Overall, "2024-01", 4.0);
            RadChartView chart = new RadChartView();

            RiskEvolutionVM vm = new RiskEvolutionVM(chart, ds, RiskEvolutionType.Project);

            Assert.Equal(8, chart.Series.Count);
            ChartSeries procurement = chart.Series.Single(s => s.Name == RiskCategory.Procurement);
            Assert.Equal(new[] { 3.0, 5.0 }, ((DataView)procurement.DataSource).Cast<DataRowView>().Select(r => (double)r["RiskScore"]));
            Assert.Equal("Period", procurement.CategoryMember);

            vm.ToggleDisplay(RiskCategory.Overall);
            Assert.Equal(7, chart.Series.Count);
            Assert.DoesNotContain(chart.Series, s => s.Name == RiskCategory.Overall);
        }
    }
}

namespace GET.Tests.Windows
{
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
        public void ViewModelFillsTheDataSetTablesFromTheServer()
        {
            server.SignIn();
            DsDataDeliveryStatistice ds = new DsDataDeliveryStatistice();
            DataDeliveryStatisticsVM vm = new DataDeliveryStatisticsVM(ds);

            vm.GetDetail("OP1", 1, 2);
            Assert.True(vm.GetProjectList("OP1", "N", 1, 2));

            Assert.Same(ds.ProjectNumber, vm.dtProjectDetail);
            Assert.Equal(1, ds.ProjectNumber.Rows.Count);
            Assert.NotEmpty(ds.ProjectList.Rows);
            vm.ResetDatasource();
            Assert.Empty(ds.ProjectList.Rows);
        }
    }
}
