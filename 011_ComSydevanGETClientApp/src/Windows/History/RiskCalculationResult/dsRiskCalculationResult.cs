using System.Data;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult
{
    /// <summary>
    /// Typed data set of the risk calculation result window: the lists its drop-downs bind to (projects and contracts of an
    /// operation programme, and the data versions of each), with the columns those drop-downs show and return.
    /// </summary>
    public class dsRiskCalculationResult : DataSet
    {
        public dsRiskCalculationResult()
        {
            DataSetName = "dsRiskCalculationResult";
            ProjectList = Table("ProjectList", "ID", "ProjectID", "ProjectName");
            ContractList = Table("ContractList", "ID", "ContractID", "ContractName");
            ProjectDateList = Table("ProjectDateList", "VersionID");
            ContractDateList = Table("ContractDateList", "VersionID");
        }

        public DataTable ProjectList { get; private set; }

        public DataTable ContractList { get; private set; }

        public DataTable ProjectDateList { get; private set; }

        public DataTable ContractDateList { get; private set; }

        private DataTable Table(string name, params string[] columns)
        {
            DataTable table = Tables.Add(name);
            foreach (string column in columns)
                table.Columns.Add(column);
            return table;
        }
    }
}
