/*
 * Computes case-management statistics and hands them to a statistics view as DataTables. The
 * constructor binds the view and stores a static snapshot of the filtered operation ids. Load
 * fills in default filter values and calls Search, which checks the interval, case types and date
 * range, then runs the loaders in a fixed order. Each loader asks Messaging for one table and
 * writes it to a view property, storing an empty table when there are no operation ids or no rows.
 * Messaging errors are rewrapped with a translated prefix and gathered into a list, while caught
 * exceptions appear as view warnings and are not rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers
{
    public class CaseManagementStatisticsController : ICmStatsController
    {
        /// <summary>
        /// Assigned once in the constructor; every loader reads the filter and interval from it and
        /// writes its result tables back to it.
        /// </summary>
        ICmStatsView _view;

		/// <summary>
		/// Gets the stats cases.
		/// </summary>
		/// <param name="dtSearch">The dt search.</param>
		/// <param name="property">The property.</param>
		/// <returns></returns>
		public Dictionary<string, double> GetStatsCases(DataTable dtSearch, string property)
		{
			// Counts how many rows hold each distinct text value of the column named by property;
			// for example, values "A", "A", "B" give {"A": 2, "B": 1}. A null property gives an
			// empty dictionary, and an unknown column name makes the row indexer throw.
			Dictionary<string, double> resultStats = new Dictionary<string, double>();
			if (property != null)
			{
				foreach (DataRow dr in dtSearch.Rows)
				{
					// The row indexer returns DBNull.Value rather than null for an empty cell, so
					// empty cells pass this check and are counted under the text DBNull.ToString()
					// gives.
					if (dr[property] != null)
					{
						string entity = dr[property].ToString();
						if (resultStats.ContainsKey(entity))
						{
							// Counts are kept as doubles so this method returns the same
							// dictionary type as the per-user method below.
							resultStats[entity] = resultStats[entity] + 1;
						}
						else
						{
							resultStats.Add(entity, 1);
						}
					}
				}
			}
			return resultStats;
        }


        public Dictionary<string, double> GetPerUserOutStandingStatsCases(DataTable dtSearch, string entityType)
        {
            // Maps each m_user to the parsed value of the entityType column; for example, a row
            // with m_user "u1", m_total "3" and an entityType value of "2" gives {"u1": 2}.
            Dictionary<string, double> resultStats = new Dictionary<string, double>();
            // Keeps only rows whose m_total parses to more than zero. int.Parse throws on a
            // non-numeric total; rows with an empty total or entity value are skipped.
            var dataRows = dtSearch.Rows.Cast<DataRow>().ToList().Where(x => x["m_user"] != null && x["m_total"] != null && x["m_total"] != DBNull.Value && x[entityType] != null && x[entityType] != DBNull.Value && int.Parse(x["m_total"].ToString()) > 0).ToList();
            if (dataRows.Any())
            {
                // Each value is parsed to double here and again when added, so a non-numeric
                // entityType value throws a FormatException.
                var resultStatsList =
                    dataRows.Select(
                        x => new DictionaryEntry(x["m_user"].ToString(), double.Parse(x[entityType].ToString()))).ToList();
                // Dictionary.Add throws ArgumentException when the same m_user appears in two kept
                // rows.
                resultStatsList.ForEach(x => resultStats.Add(x.Key.ToString(), double.Parse(x.Value.ToString())));
            }
            return resultStats;
        }

        /// <summary>
        /// Translates the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private string _T(string name)
        {
            return TranslationDictionary.TranslateKey(name);
        }


        /// <summary>
        /// Recomputed from the view's current filter on every read, so each loader sees the ids for
        /// the filter as it stands at that moment.
        /// </summary>
        private List<string> _filteredOpIds
        {
            get
            {
                return CaseManagementHelper.GetFilteredOpIds(_view.CmFilter, null);
            }
        }

        /// <summary>
        /// Static, so every instance shares one value, and each constructor call overwrites it;
        /// Load copies this snapshot into the filter rather than recomputing it.
        /// </summary>
        private static List<string> FilteredOpIds { get; set; }

        public CaseManagementStatisticsController(ICmView view)
        {
            // Throws InvalidCastException if the view does not implement ICmStatsView; the view is
            // registered with the controller before the id snapshot is taken.
            _view = (ICmStatsView)view;
            _view.SetController(this);
            FilteredOpIds = _filteredOpIds;
        }

        public void Load(out List<MessagingError> errList)
        {
            errList = new List<MessagingError>();

            // The filter is created if missing, and the case types are always reset to Project and
            // Contract, replacing any earlier selection.
            _view.CmFilter = _view.CmFilter ?? new CaseMgmtFilter();
            _view.CmFilter.BoTypeNameList = new List<string>() { "Project", "Contract" };
            _view.CmFilter.OpIdList = FilteredOpIds;
            // A missing start date defaults to one year before the current UTC time, and a missing
            // end date defaults to now, so Search's date check passes after Load.
            _view.CmFilter.DateFrom = _view.CmFilter.DateFrom.HasValue ? _view.CmFilter.DateFrom : DateTimeOffset.UtcNow.AddYears(-1);
            _view.CmFilter.DateTo = _view.CmFilter.DateTo.HasValue ? _view.CmFilter.DateTo : DateTimeOffset.UtcNow;
            // Search assigns a new list to errList, so the list created above is not the one the
            // caller receives.
            Search(out errList);
        }

        public void Reload(out List<MessagingError> errList)
        {
            errList = new List<MessagingError>();
            // Goes through Load, so default case types and the id snapshot are applied again on
            // every reload.
            Load(out errList);
        }

        public void DisplayData()
        {
            _view.FillData();
            _view.Refresh();
        }

        public MessagingError GetCasesEvolutionPerLongPeriodStatsTable()
        {
            MessagingError err = null;
            try
            {
                // Reads _filteredOpIds live, unlike Load, which uses the static snapshot.
                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.CasesEvolutionPerLongPeriodStatsTable = new DataTable();
                    return null;
                }

                _view.CmFilter.OpIdList = _filteredOpIds;

                DataTable tableResult = Messaging.GetEvolutionCasesStatsTablePerLongPeriod(_view.IntervalType, _view.CmFilter, out err);

                // Unlike the private long-period loader, this wraps err.Message rather than the
                // exception message and still stores the table when an error is present.
                if (err != null && err.Exception != null && !string.IsNullOrEmpty(err.Exception.ToString()))
                {
                    err = new MessagingError(ResponseStatus.Failure, default(ResponseIsolationStatus), null,
                                                    string.Format("{0}{1}{2}", _T("m_cmTotalStatsFailed"), "\n", err.Message), 0);
                }
                _view.CasesEvolutionPerLongPeriodStatsTable = tableResult ?? new DataTable();
            }
            catch (Exception ex)
            {
                // On an exception the view shows a warning, and the return value is whatever err
                // held when the exception was thrown.
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
            return err;
        }

        public void Search(out List<MessagingError> errList)
        {
            MessagingError err = null;
            errList = new List<MessagingError>();

            // Each validation failure shows a warning and returns with an empty errList, so
            // callers see no error objects for bad input.
            if (string.IsNullOrEmpty(_view.IntervalType))
            {
                _view.SetWarningMessage(_T("m_selectStatsInterval"), string.Empty);
                return;
            }

            if (_view.CmFilter.BoTypeNameList == null || !_view.CmFilter.BoTypeNameList.Any())
            {
                _view.SetWarningMessage(_T("m_selectCaseTypes"), string.Empty);
                return;
            }

            if (!_view.CmFilter.DateFrom.HasValue || !_view.CmFilter.DateTo.HasValue)
            {
                _view.SetWarningMessage(_T("m_selectValidRangeFromTo"), string.Empty);
                return;
            }

            try
            {
                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    // With no operation ids, six result tables are replaced with empty ones and no
                    // Messaging call is made.
                    _view.OldestOutStandingCasesTable = new DataTable();
                    _view.TopUsersWithOutStandingCasesTable = new DataTable();
                    _view.OutstandingTotalsPerProject = new DataTable();
                    _view.CaseEvolutionPerPeriodStatsTable = new DataTable();
                    _view.CasesEvolutionPerLongPeriodStatsTable = new DataTable();
                    _view.CasesAverageTime = new DataTable();
                    return;
                }


                // The first three loaders report only through view warnings; only the last three
                // feed errList.
                LoadOldestOutStandingCases();
                LoadTopUsersWithOutStandingCases();
                LoadTopUsersWithOutStandingCasesTotalsEntityBased();
                err = null;
                LoadTotalAndAveragePerPeriodStats(out err);
                if (err != null)
                {
                    errList.Add(err);
                    err = null;
                }


                // The method both returns its error and sets it through out; in the paths shown
                // both hold the same reference, and the Contains check keeps one object from being
                // listed twice.
                err = LoadEvolutionCasesStatsTablePerLongPeriod(out err);
                if (err != null && !errList.Contains(err))
                {
                    errList.Add(err);
                    err = null;
                }

                LoadEvolutionCasesStatsPerPeriod(out err);
                if (err != null && !errList.Contains(err))
                {
                    errList.Add(err);
                    err = null;
                }
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
        }

        private void LoadEvolutionCasesStatsPerPeriod(out MessagingError err)
        {
            err = null;
            try
            {
                _view.CmFilter.OpIdList = _filteredOpIds;
                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.CasesAverageTime = new DataTable();
                    return;
                }

                // Fills CasesAverageTime from the total and average state-time query.
                DataTable tableResult = Messaging.GetTotalAndAvgStateTimeStats(_view.IntervalType, _view.CmFilter, out err);

                if (err != null && err.Exception != null && !string.IsNullOrEmpty(err.Exception.ToString()))
                {
                    err = new MessagingError(ResponseStatus.Failure, default(ResponseIsolationStatus), null,
                                                    string.Format("{0}{1}{2}", _T("m_cmTotalAveragesInDaysStatsFailed"), "\n", err.Exception.Message), 0);
                }

                // A null or row-less result becomes an empty table, so the view never gets null
                // here unless an exception is thrown.
                _view.CasesAverageTime = tableResult != null && tableResult.Rows.Count > 0 ? tableResult : new DataTable();
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
        }

        private MessagingError LoadEvolutionCasesStatsTablePerLongPeriod(out MessagingError err)
        {
            err = null;
            try
            {
                // Cleared first; when no error comes back and the result is null or empty, neither
                // branch below runs and the property stays null.
                _view.CasesEvolutionPerLongPeriodStatsTable = null;

                _view.CmFilter.OpIdList = _filteredOpIds;
                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.CasesEvolutionPerLongPeriodStatsTable = new DataTable();
                    return null;
                }

                DataTable tableResult = Messaging.GetEvolutionCasesStatsTablePerLongPeriod(_view.IntervalType, _view.CmFilter, out err);


                // An error without an Exception, or with an empty message, is passed on as
                // Messaging returned it.
                if (err != null && err.Exception != null && !String.IsNullOrEmpty(err.Message))
                {
                    err = new MessagingError(ResponseStatus.Failure, default(ResponseIsolationStatus), null,
                                                    string.Format("{0}{1}{2}", _T("m_cmTotalStatsFailed"), "\n", err.Exception.Message), 0);
                }

                if (err != null)
                {
                    _view.CasesEvolutionPerLongPeriodStatsTable = new DataTable();
                    return err;
                }
                else if (tableResult != null && tableResult.Rows.Count > 0)
                {
                    _view.CasesEvolutionPerLongPeriodStatsTable = tableResult;
                    return null;
                }
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
            return err;
        }

        public void ReloadOldestOutstandingCases()
        {
            LoadOldestOutStandingCases();
        }

        public void ReloadTopUsersWithOutStandingCases()
        {
            LoadTopUsersWithOutStandingCases();
        }

        private void LoadOldestOutStandingCases()
        {
            try
            {
                // Requests page 1 with 10 rows; the total page and row counts come back through
                // out parameters.
                int? pageIndex = 1;
                int? pageSize = 10;
                int? totalRowCount = 0;
                int? totalPageCount = 0;
                // A new filter is built instead of using the view's, so only the operation ids and
                // case types carry over.
                var filter = new CaseMgmtFilter()
                {
                    OrderByType = (int)OrderDirectionEnum.Ascending,
                    OrderByField = "m_creationDate",
                    ApplyDefaultFilter = true,
                    OpIdList = _filteredOpIds
                };

                // Clear ensures only these two sort keys are used: oldest creation date first,
                // then case id to order rows with the same date.
                filter.OrderByTypeDict.Clear();
                filter.OrderByTypeDict.Add("m_creationDate", OrderDirectionEnum.Ascending.GetEnumDescription());
                filter.OrderByTypeDict.Add("m_caseid", OrderDirectionEnum.Ascending.GetEnumDescription());

                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.OldestOutStandingCasesTable = new DataTable();
                    return;
                }

                filter.BoTypeNameList = _view.CmFilter != null && _view.CmFilter.BoTypeNameList.Count > 0 ?
                                            _view.CmFilter.BoTypeNameList :
                                            new List<string>() { "Project", "Contract" };

                DataTable tableResult = Messaging.GetOldestOutstandingCases(pageIndex, pageSize, filter, out totalPageCount, out totalRowCount);

                // The table is used only when it has rows and both out counts have values;
                // otherwise an empty table is stored.
                if (tableResult != null && tableResult.Rows.Count > 0 && totalPageCount.HasValue && totalRowCount.HasValue)
                {
                    _view.OldestOutStandingCasesTable = tableResult;
                    return;
                }
                _view.OldestOutStandingCasesTable = new DataTable();
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
        }

        private void LoadTopUsersWithOutStandingCases()
        {
            try
            {
                // Passed as the pageSize argument to the top-users query, with a filter holding
                // only the operation ids.
                int? pageSize = 1;
                var filter = new CaseMgmtFilter { OpIdList = _filteredOpIds };

                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.TopUsersWithOutStandingCasesTable = new DataTable();
                    return;
                }


                DataTable tableResult = Messaging.GetUsersWithMostOutStandingCasesStats(pageSize, filter);


                if (tableResult != null && tableResult.Rows.Count > 0)
                {
                    _view.TopUsersWithOutStandingCasesTable = tableResult;
                    return;
                }
                _view.TopUsersWithOutStandingCasesTable = new DataTable();
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
        }

        private void LoadTopUsersWithOutStandingCasesTotalsEntityBased()
        {
            try
            {
                var filter = new CaseMgmtFilter { OpIdList = _filteredOpIds };

                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.OutstandingTotalsPerProject = new DataTable();
                    _view.OutstandingTotalsPerContract = new DataTable();
                    return;
                }

                // The same filter is queried twice: first restricted to Project, then cleared and
                // restricted to Contract, so the second call does not include Project.
                filter.BoTypeNameList.Add("Project");
                DataTable tableResult = Messaging.TotalsFromUsersWithMostOutstEntityBasedStats(filter);

                // Rows.Count is never negative, so any non-null table is kept, even one with zero
                // rows.
                _view.OutstandingTotalsPerProject = tableResult != null && tableResult.Rows.Count >= 0 ? tableResult : new DataTable();

                filter.BoTypeNameList.Clear();
                filter.BoTypeNameList.Add("Contract");

                DataTable tableContractsResult = Messaging.TotalsFromUsersWithMostOutstEntityBasedStats(filter);
                _view.OutstandingTotalsPerContract = tableContractsResult != null && tableContractsResult.Rows.Count >= 0 ? tableContractsResult : new DataTable();
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
        }

        private void LoadTotalAndAveragePerPeriodStats(out MessagingError err)
        {
            err = null;
            try
            {
                // Cleared before the query so an exception leaves no earlier result in place.
                _view.CaseEvolutionPerPeriodStatsTable = null;
                _view.CmFilter.OpIdList = _filteredOpIds;

                if (_filteredOpIds == null || !_filteredOpIds.Any())
                {
                    _view.CaseEvolutionPerPeriodStatsTable = new DataTable();
                    return;
                }

                // Fills CaseEvolutionPerPeriodStatsTable from the single-period evolution query,
                // passing an empty string as its second argument.
                DataTable tableResult = Messaging.GetEvolutionCasesStatsTablePerSinglePeriod(_view.IntervalType, string.Empty, _view.CmFilter, out err);

                if (err != null && err.Exception != null && !string.IsNullOrEmpty(err.Exception.ToString()))
                {
                    err = new MessagingError(ResponseStatus.Failure, default(ResponseIsolationStatus), null,
                                                    string.Format("{0}{1}{2}", _T("m_cmTotalAndAveragesStatsFailed"), "\n", err.Exception.Message), 0);
                }

                _view.CaseEvolutionPerPeriodStatsTable = tableResult != null && tableResult.Rows.Count > 0 ? tableResult : new DataTable();
            }
            catch (Exception ex)
            {
                _view.SetWarningMessage("m_defErrContact", (ex.InnerException ?? ex).Message);
            }
        }
    }
}
