/*
 * Keeps three DataTables taken from a caller's dataset and refills them from Messaging queries:
 * operation history, project numbers for one operation, and a project list over a version range.
 * Each query method first clears its own table and then merges in the first table of the returned
 * DataSet. So a failed or null result leaves that table empty rather than holding earlier rows.
 * The properties return the same table instances the constructor took, so anything bound to them
 * sees each refill in place.
 */
using System;
using System.Data;
using System.Linq;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
    public  class DataDeliveryStatisticsVM
    {
        private DataTable _dtSourceTable;
        private DataTable _dtProjectDetail;
        private DataTable _dtProjectList;


        /// <summary>
        /// The fields point at dsSource's own tables rather than copies, so every clear and merge
        /// here also changes the caller's dataset.
        /// </summary>
        public DataDeliveryStatisticsVM(DsDataDeliveryStatistice dsSource)
        {
            _dtSourceTable = dsSource.OP_History;
            _dtProjectDetail = dsSource.ProjectNumber;
            _dtProjectList = dsSource.ProjectList;
        }

        public void ResetDatasource()
        {
            _dtSourceTable.Clear();
            _dtProjectDetail.Clear();
            _dtProjectList.Clear();
        }

        public void SearchOPHistory(string strMS, string strMA, string strOPID, string strStartDay, string strEndDay)
        {
            _dtSourceTable.Clear();
            BOEntityDef entDef = BODictionary.GetEntityDef(MessagingSettings.DefaultProjectEntityName);
            string[] opcodeList;
            MessagingError me;

            BOPropertyDef prop= entDef.Properties["OPID"];
            // The distinct OPID values fetched here become the list of allowed codes passed to the
            // history query below.
            opcodeList = Messaging.GetDistinctPropertyValues(entDef, prop, out me);
            // A Cancelled status is handled like Success, so the history is still fetched with
            // whatever codes came back.
            if (me.Status == ResponseStatus.Success || me.Status == ResponseStatus.Cancelled)
            {
                // Each code is wrapped in single quotes and joined by commas, so codes A1 and B2
                // become 'A1','B2', the list that limits the history to known operation codes. A
                // quote inside a code is doubled.
                string allowedOPIDs = String.Join(",", opcodeList.Select(opid => "'" + (opid ?? string.Empty).Replace("'", "''") + "'"));
                DataSet ds = Messaging.FetchOperationHistory(strMS, strMA, strOPID, strStartDay, strEndDay, allowedOPIDs);
                // Only the first table of the returned DataSet is merged into the table cleared at
                // the start.
                _dtSourceTable.Merge(ds.Tables[0]);
            }
            else
                TraceLog.Append(Severity.Warning, "Failed to load distinct items for property {0}", prop.Name);
        }

        public void GetDetail(string OPID, int versionFrom, int versionTo)
        {
            _dtProjectDetail.Clear();
            DataSet ds = Messaging.FetchOPProjectNumber(OPID, versionFrom, versionTo);
            // On a null result the error is logged and the detail table stays empty, because it
            // was cleared above.
            if (ds == null)
            {
                TraceLog.Append(Severity.Error, "Dataset returned is null");
                return;
            }
            else
            {
                _dtProjectDetail.Merge(ds.Tables[0]);
            }

        }

        /// <summary>
        /// Returns true when a dataset arrived, even an empty one, and false only when the fetch
        /// returned null.
        /// </summary>
        public bool GetProjectList(string OPID, string type, int versionFrom,int versionTo)
        {
            _dtProjectList.Clear();
            DataSet ds=Messaging.FetchOPProjectList(OPID, type, versionFrom,versionTo);
            if (ds != null)
            {
                dtProjectList.Merge(ds.Tables[0]);
                return true;
            }else
            {
                TraceLog.Append(Severity.Error, "Failed to retrieve project list");
                return false;
            }
        }

        /// <summary>
        /// Returns the live history table, not a snapshot, so later searches change what holders of
        /// this reference see.
        /// </summary>
        public DataTable dtOPHistory
        {
            get {return _dtSourceTable;}
        }

        public DataTable dtProjectDetail
        {
            get { return _dtProjectDetail; }
        }

        public DataTable dtProjectList
        {
            get { return _dtProjectList; }
        }
    }
}
