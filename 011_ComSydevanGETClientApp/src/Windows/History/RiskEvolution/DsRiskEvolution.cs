using System.Data;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    /// <summary>
    /// Typed data set of the risk evolution chart: one row per risk category (RiskCategory codes) and period, with its score.
    /// Filled by merging what Messaging.FetchRiskEvolution returns; each RiskCategory views its own rows.
    /// </summary>
    public class DsRiskEvolution : DataSet
    {
        public DsRiskEvolution()
        {
            DataSetName = "DsRiskEvolution";
            RiskEvolution = new DataTable("RiskEvolution");
            RiskEvolution.Columns.Add("Category");
            RiskEvolution.Columns.Add("Period");
            RiskEvolution.Columns.Add("RiskScore", typeof(double));
            Tables.Add(RiskEvolution);
        }

        public DataTable RiskEvolution { get; private set; }
    }
}
