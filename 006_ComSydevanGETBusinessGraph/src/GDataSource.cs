/*
 * Loads one group's data from SQL Server into a GraphData. It reads the weighted links between
 * member companies, the company names, the group's ultimate company, the other groups its members
 * also belong to, and which member belongs to each such group. Every query filters through grmgg
 * by the same @groupId. Results go into parallel lists that callers read by index.
 */
using System;
using System.Data.SqlClient;
using NGenerics.DataStructures.General;

namespace Com.Sydevan.GET.Business.Graph {
    public class GDataSource{
        public static string DbConnection = "server=dbserver.example;uid=<db-user>;pwd=<db-password>;database=MMAAGme_Refetch";

        SqlConnection sqlConn;

        public GDataSource() {
            sqlConn = new SqlConnection(DbConnection);
        }

        /// <summary>
        /// Runs five queries in order on one open connection; each reader is closed before the next
        /// command, since a connection allows one open reader at a time. If a query throws, the
        /// connection is still closed.
        /// </summary>
        public GraphData loadData(int groupId) {
            // Keeps only relations where both ends are members of the group and part_dir is not
            // -1.
            String ParamString = "select companyid, sb_companyid, part_dir from relations where companyid in ("
                + "SELECT companyid FROM grmgg where gr_id5 = @groupId) "
                + "and sb_companyid in (SELECT companyid FROM grmgg where gr_id5 = @groupId) "
                + "and part_dir <> -1";

            sqlConn.Open();
            try {
            SqlCommand sqlComm = new SqlCommand(ParamString, sqlConn);
            sqlComm.Parameters.AddWithValue("@groupId", groupId);
            SqlDataReader dataReader = sqlComm.ExecuteReader();

            GraphData rsltGraph = new GraphData();
            while (dataReader.Read()) {
                // The three lists stay parallel: row i gives the link FromNodes[i] -> ToNodes[i]
                // with weight EdgeWeights[i]. The casts unbox directly, so the columns must hold
                // int and float values, not NULL.
                rsltGraph.FromNodes.Add((int)dataReader["companyid"]);
                rsltGraph.ToNodes.Add((int)dataReader["sb_companyid"]);
                // Divided by 100, so a part_dir of 50 becomes 0.5.
                rsltGraph.EdgeWeights.Add(((double)dataReader["part_dir"]) / 100);
            }
            dataReader.Close();

            string entitiesQuery = "select companyid, compname from companies "
                + "where companyid in (select companyid from grmgg where gr_id5 = @groupId)";

            sqlComm = new SqlCommand(entitiesQuery , sqlConn);
            sqlComm.Parameters.AddWithValue("@groupId", groupId);
            // Only this query gets a 120-second timeout; the others keep the command default.
            sqlComm.CommandTimeout = 120;
            dataReader = sqlComm.ExecuteReader();

            while (dataReader.Read())
            {
                rsltGraph.EntityIds.Add((int)dataReader["companyid"]);
                rsltGraph.EntityNames.Add((string)dataReader["compname"]);
            }
            dataReader.Close();

            string ultimateQuery = "select companyid from grmgg where gr_id5 = @groupId and comp_id = ultimate_gme_id";

            sqlComm = new SqlCommand(ultimateQuery, sqlConn);
            sqlComm.Parameters.AddWithValue("@groupId", groupId);
            dataReader = sqlComm.ExecuteReader();

            // Only the first row is read. If no row matches, idUltimate keeps its default of 0.
            if (dataReader.Read())
            {
                rsltGraph.idUltimate = (int)dataReader["companyid"];
            }
            dataReader.Close();

            // Lists each other group once, by id and name, and excludes the requested group
            // itself.
            string relatedGroupQuery = "select distinct gr_id5, ultimate_name from grmgg where companyid in ("
                + "select companyid from grmgg where gr_id5 = @groupId) "
                + "and gr_id5 <> @groupId";

            sqlComm = new SqlCommand(relatedGroupQuery, sqlConn);
            sqlComm.Parameters.AddWithValue("@groupId", groupId);
            dataReader = sqlComm.ExecuteReader();

            while (dataReader.Read()) {
                rsltGraph.groupId.Add((int)dataReader["gr_id5"]);
                rsltGraph.groupName.Add((string)dataReader["ultimate_name"]);
            }
            dataReader.Close();

            // Uses the same filter as the previous query but without distinct. This gives one row
            // per member company per other group it belongs to, so relGroupId and
            // relGroupCompanyId pair up by index.
            string apicesQuery = "select gr_id5, companyid from grmgg where companyid in ("
                + "select companyid from grmgg where gr_id5 = @groupId) "
                + "and gr_id5 <> @groupId";

            sqlComm = new SqlCommand(apicesQuery, sqlConn);
            sqlComm.Parameters.AddWithValue("@groupId", groupId);
            dataReader = sqlComm.ExecuteReader();

            while (dataReader.Read()) {
                rsltGraph.relGroupId.Add((int)dataReader["gr_id5"]);
                rsltGraph.relGroupCompanyId.Add((int)dataReader["companyid"]);
            }
            dataReader.Close();

            return rsltGraph;
            } finally {
                sqlConn.Close();
            }
        }
    }
}
