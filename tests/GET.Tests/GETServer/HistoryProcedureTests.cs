using System.Data;
using System.Linq;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution;
using Telerik.WinControls.UI;
using Xunit;

namespace GET.Tests.GETServer
{
    /// <summary>The history windows' view models, on what the stand-in's named procedures answer.</summary>
    [Collection("GETServer")]
    public class HistoryProcedureTests
    {
        readonly StandIn server;

        public HistoryProcedureTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void RiskCalculationListsProjectsContractsAndTheirDates()
        {
            server.SignIn();
            RiskCalculationResultVM vm = new RiskCalculationResultVM(new dsRiskCalculationResult());
            vm.GetProjectList("OP1");
            // The names are sorted before comparison, so the order of the rows does not matter.
            Assert.Equal(new[] { "Harbour Renewal", "Valley Rail Link" }, vm.dtProjectList.Rows.Cast<DataRow>().Select(r => (string)r["ProjectName"]).OrderBy(n => n));
            // The later calls take the row's ID column, not ProjectID. That ID is read from the
            // single row whose ProjectID is PRJ-001.
            string project = vm.dtProjectList.Select("ProjectID = 'PRJ-001'")[0]["ID"].ToString();
            vm.GetContractList("OP1", project);
            // Assert.Single fails unless exactly one contract row exists, and that row's
            // ContractID must be the string "16".
            Assert.Equal("16", Assert.Single(vm.dtContractList.Rows.Cast<DataRow>())["ContractID"]);
            vm.GetProjectDateList("OP1", project);
            Assert.Equal("2026-01-01", Assert.Single(vm.dtProjectDateList.Rows.Cast<DataRow>())["Date"]);
            // the window's radar and alerts read the scores at that version under their "$HH$" names
            vm.GetProjectHistory("OP1", project, vm.dtProjectDateList.Rows[0]["VersionID"].ToString());
            // The score comes back as some numeric type and is converted to double before being
            // compared with 55.
            Assert.Equal(55.0, System.Convert.ToDouble(vm.dtEntityDataSource.Rows[0]["$HH$AR_PRJ_Procurement_OverallScore"]));
        }

        [Fact]
        public void RiskEvolutionGivesAPointPerCategory()
        {
            server.SignIn();
            DsRiskEvolution ds = new DsRiskEvolution();
            // ShowChart fills the dataset passed to the constructor. Project "15" must give eight
            // rows, one per category.
            new RiskEvolutionVM(new RadChartView(), ds, RiskEvolutionType.Project).ShowChart("15", false);
            Assert.Equal(8, ds.RiskEvolution.Rows.Count);
            // The filter is built from the enum value's text, and RiskScore is compared as the
            // double 9.0.
            Assert.Equal(9.0, ds.RiskEvolution.Select("Category = '" + RiskCategory.ReputationAndFraud + "'")[0]["RiskScore"]);
        }

        [Fact]
        public void ACompanysRiskEvolutionFollowsWhatItIsBeneficiaryOrContractorOf()
        {
            server.SignIn();
            // Arbelo Trading (1) is a beneficiary of Harbour Renewal (13) and the contractor of Track supply (17)
            DsRiskEvolution ds = new DsRiskEvolution();
            // The same company id "1" gives different Overall scores with the two subtypes (42 as
            // beneficiary, 77 as contractor). This shows the subtype selects which relation the
            // chart follows.
            new RiskEvolutionVM(new RadChartView(), ds, RiskEvolutionType.Company, RiskEvolutionSubType.Beneficiary).ShowChart("1", false);
            Assert.Equal(42.0, ds.RiskEvolution.Select("Category = '" + RiskCategory.Overall + "'")[0]["RiskScore"]);
            // A fresh dataset is used so that the rows from the first chart cannot mix with the
            // second.
            ds = new DsRiskEvolution();
            new RiskEvolutionVM(new RadChartView(), ds, RiskEvolutionType.Company, RiskEvolutionSubType.Contractor).ShowChart("1", false);
            Assert.Equal(77.0, ds.RiskEvolution.Select("Category = '" + RiskCategory.Overall + "'")[0]["RiskScore"]);
        }
    }
}
