/*
 * Builds an in-memory DataSet of three tables. OP_History has a typed column set and typed rows;
 * ProjectNumber and ProjectList are untyped, and their columns come only from the data merged into
 * them. OP_HistoryDataTable creates its columns from ScoreColumns, each score preceded by its
 * "_Previous" column. It overrides the DataTable factory methods so that every row it creates, and
 * every clone of it, is typed. OP_HistoryRow exposes each column as a converting getter plus an
 * IsNull check. Those properties hard-code the column names, so they must stay in step with
 * ScoreColumns.
 */
using System;
using System.Data;

namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
    /// <summary>
    /// Typed data set of the data delivery statistics: the operation programmes' history (one row per delivery, with the
    /// average risk scores before and after it), the number of projects a delivery touched, and their list.
    /// The tables are filled by merging what Messaging.FetchOperationHistory / FetchOPProjectNumber / FetchOPProjectList return
    /// (the columns those add are kept; OP_History declares the ones its typed rows read).
    /// </summary>
    public class DsDataDeliveryStatistice : DataSet
    {
        /// <summary>The score columns of OP_History; each has its "_Previous" twin (the score before the delivery).</summary>
        public static readonly string[] ScoreColumns = new string[] {
            "OP_AR_PRJ_OverallAlert_Avg", "OP_AR_PRJ_Procurement_OverallScore_Avg", "OP_AR_PRJ_ContractManagement_OverallScore_Avg",
            "OP_AR_PRJ_Eligibility_OverallScore_Avg", "OP_AR_PRJ_Performance_OverallScore_Avg", "OP_AR_PRJ_Concentration_OverallScore_Avg",
            "OP_AR_PRJ_Reasonability_OverallScore_Avg", "OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg" };

        public DsDataDeliveryStatistice()
        {
            DataSetName = "DsDataDeliveryStatistice";
            // The tables are added in this order, so Tables[0], [1] and [2] are OP_History,
            // ProjectNumber and ProjectList. The two untyped tables start with no columns at all.
            OP_History = new OP_HistoryDataTable();
            ProjectNumber = new DataTable("ProjectNumber");
            ProjectList = new DataTable("ProjectList");
            Tables.Add(OP_History);
            Tables.Add(ProjectNumber);
            Tables.Add(ProjectList);
        }

        /// <summary>
        /// Set once in the constructor; the private setter keeps callers from swapping in a table
        /// that is not registered in Tables.
        /// </summary>
        public OP_HistoryDataTable OP_History { get; private set; }

        public DataTable ProjectNumber { get; private set; }

        public DataTable ProjectList { get; private set; }

        /// <summary>
        /// Column layout, traced for the eight entries of ScoreColumns: OPID, VersionFrom,
        /// VersionTo, then eight pairs of name_Previous and name, 19 columns in all. OPID is added
        /// without a type and so holds strings.
        /// </summary>
        public class OP_HistoryDataTable : DataTable
        {
            public OP_HistoryDataTable()
            {
                TableName = "OP_History";
                Columns.Add("OPID");
                Columns.Add("VersionFrom", typeof(int));
                Columns.Add("VersionTo", typeof(int));
                foreach (string col in ScoreColumns)
                {
                    // Each "_Previous" column is added just before its score, so every pair sits
                    // side by side with the earlier value first.
                    Columns.Add(col + "_Previous", typeof(double));
                    Columns.Add(col, typeof(double));
                }
            }

            /// <summary>
            /// The cast holds only because GetRowType and NewRowFromBuilder below make the table
            /// produce OP_HistoryRow objects. An index out of range throws just as Rows[index]
            /// does.
            /// </summary>
            public OP_HistoryRow this[int index]
            {
                get { return (OP_HistoryRow)Rows[index]; }
            }

            /// <summary>
            /// Clone and Copy call this, so a copy of the table is again an OP_HistoryDataTable
            /// with the same typed rows.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new OP_HistoryDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(OP_HistoryRow);
            }

            /// <summary>
            /// Every new row, whether from NewRow, a load or a merge, is built here, so all rows of
            /// this table are OP_HistoryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new OP_HistoryRow(builder);
            }
        }

        /// <summary>
        /// Each getter reads its column by name at the time of the call and converts it, so nothing
        /// is cached and a later change to the cell is seen at once.
        /// </summary>
        public class OP_HistoryRow : DataRow
        {
            /// <summary>
            /// The constructor is internal, so callers outside the assembly get rows only through
            /// the table's NewRowFromBuilder.
            /// </summary>
            internal OP_HistoryRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Convert.ToString turns a null cell into a string instead of throwing. The version
            /// getters use Convert.ToInt32, which throws on a null cell.
            /// </summary>
            public string OPID { get { return Convert.ToString(this["OPID"]); } }
            public int VersionFrom { get { return Convert.ToInt32(this["VersionFrom"]); } }
            public int VersionTo { get { return Convert.ToInt32(this["VersionTo"]); } }

            public double OP_AR_PRJ_OverallAlert_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_OverallAlert_Avg"]); } }
            public double OP_AR_PRJ_OverallAlert_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_OverallAlert_Avg_Previous"]); } }
            public double OP_AR_PRJ_Procurement_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_Procurement_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_Procurement_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_Procurement_OverallScore_Avg_Previous"]); } }
            public double OP_AR_PRJ_ContractManagement_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_ContractManagement_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_ContractManagement_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_ContractManagement_OverallScore_Avg_Previous"]); } }
            public double OP_AR_PRJ_Eligibility_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_Eligibility_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_Eligibility_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_Eligibility_OverallScore_Avg_Previous"]); } }
            public double OP_AR_PRJ_Performance_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_Performance_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_Performance_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_Performance_OverallScore_Avg_Previous"]); } }
            public double OP_AR_PRJ_Concentration_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_Concentration_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_Concentration_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_Concentration_OverallScore_Avg_Previous"]); } }
            public double OP_AR_PRJ_Reasonability_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_Reasonability_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_Reasonability_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_Reasonability_OverallScore_Avg_Previous"]); } }
            public double OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg { get { return Convert.ToDouble(this["OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg"]); } }
            public double OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg_Previous { get { return Convert.ToDouble(this["OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg_Previous"]); } }

            /// <summary>
            /// These are the null checks by column name for every score and its previous value. Use
            /// them to test a cell that may be empty before calling its getter.
            /// </summary>
            public bool IsOP_AR_PRJ_OverallAlert_AvgNull() { return IsNull("OP_AR_PRJ_OverallAlert_Avg"); }
            public bool IsOP_AR_PRJ_OverallAlert_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_OverallAlert_Avg_Previous"); }
            public bool IsOP_AR_PRJ_Procurement_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_Procurement_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_Procurement_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_Procurement_OverallScore_Avg_Previous"); }
            public bool IsOP_AR_PRJ_ContractManagement_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_ContractManagement_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_ContractManagement_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_ContractManagement_OverallScore_Avg_Previous"); }
            public bool IsOP_AR_PRJ_Eligibility_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_Eligibility_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_Eligibility_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_Eligibility_OverallScore_Avg_Previous"); }
            public bool IsOP_AR_PRJ_Performance_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_Performance_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_Performance_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_Performance_OverallScore_Avg_Previous"); }
            public bool IsOP_AR_PRJ_Concentration_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_Concentration_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_Concentration_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_Concentration_OverallScore_Avg_Previous"); }
            public bool IsOP_AR_PRJ_Reasonability_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_Reasonability_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_Reasonability_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_Reasonability_OverallScore_Avg_Previous"); }
            public bool IsOP_AR_PRJ_ReputationalFraudAlerts_OverallScore_AvgNull() { return IsNull("OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg"); }
            public bool IsOP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg_PreviousNull() { return IsNull("OP_AR_PRJ_ReputationalFraudAlerts_OverallScore_Avg_Previous"); }
        }
    }
}
