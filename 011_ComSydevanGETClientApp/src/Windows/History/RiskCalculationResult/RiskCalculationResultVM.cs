/*
 * Holds the data behind a risk calculation history view as five DataTables: project and contract
 * lists, their version-date lists, and an entity data source. The constructor seeds the four list
 * tables from a typed dataset. Each Get method fetches a DataSet through Messaging and replaces
 * one table with that DataSet's first table. The date-list methods also derive a Date column from
 * VersionID. Null results are logged to TraceLog instead of being thrown.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ConfigurationLayer;
namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult
{
    public class RiskCalculationResultVM
    {
        #region Private Variables

        private DataTable _dtProjectList;
        private DataTable _dtContractList;
        private DataTable _dtProjectDateList;
        private DataTable _dtContractDateList;
        /// <summary>
        /// Not set by the constructor, so it stays null until a history fetch succeeds. Both
        /// history methods write to it, so the most recent successful call decides its content.
        /// </summary>
        private DataTable _dtEntityDataSource;
        #endregion

        #region Constructors

        public RiskCalculationResultVM(dsRiskCalculationResult dsSource)
        {
            _dtProjectList = dsSource.ProjectList;
            _dtContractList = dsSource.ContractList;
            _dtProjectDateList = dsSource.ProjectDateList;
            _dtContractDateList = dsSource.ContractDateList;
        }
        #endregion

        #region Function Definition

        #region Get Project-Contract List
        public void GetProjectList(string OPID)
        {
            // A fresh empty table replaces the old one first, so when the fetch returns null or no
            // tables, the property shows an empty list instead of stale rows.
            _dtProjectList = new DataTable();
            _dtProjectList.Clear();
            DataSet ds = Messaging.FetchProjectList(OPID);
            if (ds != null && ds.Tables.Count > 0)
            {
                _dtProjectList = ds.Tables[0];
            }
        }

        public void GetProjectDateList(string OPID,string ProjectID)
        {
            _dtProjectDateList = new DataTable();
            _dtProjectDateList.Clear();
            DataSet ds = Messaging.FetchProjectDateList(OPID, ProjectID, string.Empty, string.Empty);
            if (ds == null)
            {
                TraceLog.Append(Severity.ERROR, "Returned data set is null");
                return;
            }
            // Unlike GetProjectList, there is no empty check here, so a DataSet with no tables
            // throws instead of leaving an empty list.
            _dtProjectDateList = ds.Tables[0];
            // Adds the derived Date column to the fetched table.
            _dtProjectDateList.Columns.Add("Date");
            string dt = string.Empty;
            foreach(DataRow dr in _dtProjectDateList.Rows)
            {
                dt = dr["VersionID"].ToString();
                // Characters 0–3, 4–5 and 6–7 are joined with hyphens, so VersionID "12345678xy"
                // gives "1234-56-78". A VersionID shorter than eight characters makes Substring
                // throw, which stops the loop partway through.
                dr["Date"] = dt.Substring(0, 4) + "-" + dt.Substring(4, 2) + "-" + dt.Substring(6, 2);
            }
        }

        public void GetContractList(string OPID,string ProjectID)
        {
            _dtContractList = new DataTable();
            _dtContractList.Clear();
            DataSet ds = Messaging.FetchContractList(OPID, ProjectID);
            // Only null is checked here. A DataSet with zero tables makes Tables[0] throw, whereas
            // GetProjectList leaves an empty list in that case.
            if (ds != null)
            {
                _dtContractList = ds.Tables[0];
            }
            else
            {
                TraceLog.Append(Severity.ERROR, "Returned data set is null");
            }
        }

        public void GetContractDateList(string OPID, string ProjectID,string ContractID)
        {
            _dtContractDateList = new DataTable();
            _dtContractDateList.Clear();
            DataSet ds = Messaging.FetchContractDateList(OPID, ProjectID, ContractID, string.Empty);
            // As in GetContractList, a null DataSet leaves an empty list and is logged.
            if (ds == null)
            {
                TraceLog.Append(Severity.ERROR, "Returned data set is null");
                return;
            }
            _dtContractDateList = ds.Tables[0];
            // Same Date derivation as in GetProjectDateList, so each VersionID needs at least
            // eight characters.
            _dtContractDateList.Columns.Add("Date");
            string dt = string.Empty;
            foreach (DataRow dr in _dtContractDateList.Rows)
            {
                dt = dr["VersionID"].ToString();
                dr["Date"] = dt.Substring(0, 4) + "-" + dt.Substring(4, 2) + "-" + dt.Substring(6, 2); 
            }
        }
        #endregion

        #region Get Data Set
        public void GetProjectHistory(string OPID, string ProjectID, string ProjectDate)
        {
            // Unlike the list methods, this does not reset the table before fetching. On a null
            // result, the previous entity data, possibly from a contract history call, stays
            // visible.
            DataSet ds = Messaging.FetchProjectHistory(OPID, ProjectID, ProjectDate);
            if (ds != null)
            {
                _dtEntityDataSource = ds.Tables[0];
            }
            else
            {
                TraceLog.Append(Severity.ERROR, "Returned data set is null");
            }
        }
        /// <summary>
        /// Mirrors GetProjectHistory with an added contract ID and writes to the same entity table.
        /// </summary>
        public void GetContracttHistory(string OPID, string ProjectID,string contractID,string ProjectDate)
        {
            DataSet ds = Messaging.FetchContractHistory(OPID, ProjectID,contractID, ProjectDate);
            if (ds != null)
            {
                _dtEntityDataSource = ds.Tables[0];
            }
            else
            {
                TraceLog.Append(Severity.ERROR, "Returned data set is null");
            }
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// The properties return the field references. Because each Get call swaps in a new table
        /// object instead of refilling the old one, callers must read the property again after
        /// every fetch.
        /// </summary>
        public DataTable dtProjectList
        {
            get
            {
                return _dtProjectList;
            }
        }
        public DataTable dtContractList
        {
            get
            {
                return _dtContractList;
            }
        }
        public DataTable dtProjectDateList
        {
            get
            {
                return _dtProjectDateList;
            }
        }
        public DataTable dtContractDateList
        {
            get
            {
                return _dtContractDateList;
            }
        }
        /// <summary>
        /// Returns null until GetProjectHistory or GetContracttHistory has received a non-null
        /// DataSet.
        /// </summary>
        public DataTable dtEntityDataSource
        {
            get
            {
                return _dtEntityDataSource;
            }
        }
        #endregion
    }
}
