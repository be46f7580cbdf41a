using System;
using System.Data;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Model.WelcomeWindow;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        #region Welcome window

        /// <summary>
        /// Project evolution for the welcome window, in five tables: the evolution grid, the totals,
        /// then the loaded, closed and cancelled projects.
        /// </summary>
        public static DataSet GetProjectsEvolution(WelcomeGlobalFilter f, out MessagingError err)
        {
            return FetchWelcomeDataSet("GetProjectsEvolution", "dbo.sp_Hist_GetProjectsEvolution", f, string.Empty, out err);
        }

        /// <summary>
        /// One page of the projects of one evolution panel mode; the first table's rows carry
        /// __Total_Rows and __Total_Pages.
        /// </summary>
        public static DataSet GetProjectsEvolutionPanelMode(WelcomeGlobalFilter f, int mode, int pageNumber, int rowsPerPage, out MessagingError err)
        {
            return FetchWelcomeDataSet("GetProjectsEvolutionPanelMode", "dbo.sp_Hist_GetProjectsEvolutionPanelMode", f,
                string.Format("`mode:{0}`pageNumber:{1}`rowsPerPage:{2}", mode, pageNumber, rowsPerPage), out err);
        }

        /// <summary>
        /// Case statistics of the projects and contracts of the filter's operational programmes.
        /// </summary>
        public static DataTable FetchStatsFmProjectContractCases(WelcomeGlobalFilter f, out MessagingError err)
        {
            DataSet ds = FetchWelcomeDataSet("FetchStatsFmProjectContractCases", "dbo.sp_GetWlcWndCaseStats", f, string.Empty, out err);
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// Runs a welcome window query on the server with the filter's values as parameters. Any
        /// exception comes back as a communication error with a null result.
        /// </summary>
        private static DataSet FetchWelcomeDataSet(string opDesc, string spName, WelcomeGlobalFilter f, string moreParams, out MessagingError err)
        {
            try
            {
                string[] opIds = f.OpId.OpIdList ?? new string[0];
                string parms = string.Format("versionId:{0}`concentration:{1}`alertCategory:{2}`managingAuthority:{3}`memberState:{4}`opIdList:[{5}]",
                    f.Evolution.ComputedVersionId, f.Evolution.ConcentrationInterval, f.Evolution.AlertCategory,
                    f.OpId.ManagingAuthority, f.OpId.MemberState, string.Join(",", opIds)) + moreParams;

                DataSet ds = _dataProxy.FetchDataSetGeneric(UserID.Chunk, opDesc, spName, parms);
                err = new MessagingError(ResponseStatus.Ok);
                return ds;
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
                return null;
            }
        }

        #endregion
    }
}
