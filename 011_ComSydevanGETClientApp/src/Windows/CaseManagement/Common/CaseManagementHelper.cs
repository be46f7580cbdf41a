/*
 * Works out which OPID values a case-management user may use, and picks a major axis step for
 * graphs. GetOpIdList reads the distinct OPID values of the default project entity through
 * Messaging. The filter methods then check those values, or a list the caller passes in, against
 * the user's OpidRoleDict from GetCmUserInfo. They keep only ids that are keys in that dictionary
 * and whose role value parses to zero or more. Each public method queries Messaging again, so
 * Messaging must be initialized first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;

using Com.Sydevan.GET.MessagingLayer;

using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common
{
    public static class CaseManagementHelper
    {
        #region Opid Helper

        //Get currently active opids from global config
        private static List<string> GetOpIdList()
        {
            // When messaging is not initialized this gives null rather than an empty list, unlike
            // the empty-result case below.
            if (!Messaging.IsInitialized)
            {
                return null;
            }

            BOEntityDef projEntityDef = BODictionary.GetEntityDef(Com.Sydevan.GET.ClientApp.Config.MessagingSettings.DefaultProjectEntityName);

            // Only the OPID property is queried, so the call yields that column's distinct values
            // across the default project entity.
            BOPropertyDef[] boPropertyDefs = { projEntityDef.Properties["OPID"] };
            MessagingError error;
            string[] opis = Messaging.GetDistinctPropertyValues(projEntityDef,
                                        boPropertyDefs.ToList().FirstOrDefault(),out error);

            // A null or empty result becomes an empty list. Otherwise null and empty strings are
            // dropped and the order is kept.
            return (opis == null || !opis.ToList().Any()) ? new List<string>() :
                                            opis.ToList().Where(x => { return x != null && !string.IsNullOrEmpty(x); }).ToList();
        }

      

        /// <summary>
        /// Create list from  objects empty or selectedopids and owner role dict
        /// </summary>
        public static List<string> GetFilteredOpIds(this List<string> opIdList, List<string> noAccessOpIds = null)
        {
            var currentOpIds = GetOpIdList();
            // The user info is fetched on every call. Its OpidRoleDict maps each OPID to a role
            // value that decides access.
            var cmUserInfo = Messaging.GetCmUserInfo(null, null);
            List<string> returnOpList = new List<string>();
            noAccessOpIds = new List<string>();
            if (opIdList == null)
            {
                opIdList = new List<string>();
                // For each dictionary entry whose role parses to zero or more and whose key is
                // non-empty, the configured OPIDs equal to that key are kept. Example: dictionary
                // {A:"1", B:"-1"} with configured [A,B,C] gives [A]. A role value whose text is
                // not an integer makes int.Parse throw FormatException.
                opIdList = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Keys != null && cmUserInfo.OpidRoleDict.Keys.Any() ? cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                        { return currentOpIds.Where(y => { int i; return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                        ToList() : new List<string>();
            }

            else if (opIdList != null && opIdList.Any())
            {
                // Filters the caller's ids with the same role test, so [A,B,C] against {A:"1",
                // B:"-1"} gives [A]. The result follows dictionary order, and an id repeated in
                // the input appears that many times.
                var existingOpIds = cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                      { return opIdList.Where(y => { return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                      ToList();

                // Lists ids that are not keys at all, so the example gives [C]. B is a key with a
                // negative role, so it is dropped from the result but not listed here.
                noAccessOpIds = opIdList.Where(x => !cmUserInfo.OpidRoleDict.Keys.ToList().Contains(x)).Distinct().ToList();
                opIdList = existingOpIds;


            }

            else if (opIdList != null && !opIdList.Any())
            {
                // An empty input list is handled exactly like a null one and falls back to all
                // configured OPIDs the user holds.
                opIdList = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Keys != null && cmUserInfo.OpidRoleDict.Keys.Any() ? cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                        { return currentOpIds.Where(y => { int i; return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                        ToList() : new List<string>();
            }

            // The result is always a new list; the caller's list object is not changed.
            return opIdList;

        }

        /// <summary>
        /// Create list from cmfilter objects empty or selectedopids and owner role dict
        /// </summary>
        public static List<string> GetFilteredOpIds(this CaseMgmtFilter cmFilter, List<string> noAccessOpIds = null)
        {
            List<string> returnOpList = new List<string>();
            var currentOpIds = GetOpIdList();
            var cmUserInfo = Messaging.GetCmUserInfo(null, null);
            returnOpList = new List<string>();
            noAccessOpIds = new List<string>();
            if (cmFilter == null)
            {
                cmFilter = new CaseMgmtFilter();
                // A null filter gets a fresh filter whose OpIdList is set, but only the list is
                // returned to the caller.
                returnOpList = cmFilter.OpIdList = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Keys != null && cmUserInfo.OpidRoleDict.Keys.Any() ? cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                        { return currentOpIds.Where(y => { int i; return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                        ToList() : new List<string>();

            }

            else if (cmFilter != null && cmFilter.OpIdList != null && cmFilter.OpIdList.Any())
            {
                var existingOpIds = cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                      { return cmFilter.OpIdList.Where(y => { return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                      ToList();

                returnOpList = existingOpIds;

                // Same no-access rule as the list overload: only ids absent from the dictionary
                // keys are listed.
                noAccessOpIds = cmFilter.OpIdList.Where(x => !cmUserInfo.OpidRoleDict.Keys.ToList().Contains(x)).Distinct().ToList();

                // When none of the requested ids is allowed, an empty list is returned.
                if (returnOpList.Count == 0)
                {
                    return new List<string>();
                }
            }

            else if (cmFilter != null && cmFilter.OpIdList != null && !cmFilter.OpIdList.Any())
            {
                // An empty OpIdList is replaced in the caller's filter itself, so the filter
                // afterwards holds the ids the user may use.
                returnOpList = cmFilter.OpIdList = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Keys != null && cmUserInfo.OpidRoleDict.Keys.Any() ? cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                        { return currentOpIds.Where(y => { int i; return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                        ToList() : new List<string>();
            }

            // A non-null filter whose OpIdList is null matches no branch and gets an empty list,
            // with the filter left unchanged.
            return returnOpList;

        }

        public static List<string> GetCmFilteredOpIds(this List<string> opids)
        {
            var currentOpIds = GetOpIdList();
            var cmUserInfo = Messaging.GetCmUserInfo(null, null);
            List<string> returnOpList = new List<string>();

            // Ids the caller passes in take priority and are filtered by the same role test as the
            // other methods.
            if (opids != null && opids.Any())
            {
                returnOpList = cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                    { return opids.Where(y => { int i; return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                    ToList();
            }
            else if (currentOpIds != null && currentOpIds.Any() && cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Any())
            {
                returnOpList = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Keys != null && cmUserInfo.OpidRoleDict.Keys.Any() ? cmUserInfo.OpidRoleDict.SelectMany(x =>
                                                                        { return currentOpIds.Where(y => { int i; return (int.Parse(x.Value.ToString()) > -1 && !string.IsNullOrEmpty(x.Key)) ? (y != null ? y.Equals(x.Key) : false) : false; }); }).
                                                                        ToList() : new List<string>();
            }
            // Returns an empty list when neither source yields ids.
            return returnOpList;
        }

        #endregion

        #region Case Helper
        /// <summary>
        /// Maps the largest graph value to a fixed step band. The minimum plays no part in the
        /// result.
        /// </summary>
        public static int? CalculateMajorStepForGraph(int? minValue, int? maxValue)
        {
            // A missing maximum gives a step of 1.
            if (!maxValue.HasValue)
            {
                return 1;
            }

            int? step = 1;

            int? minDif = (minValue.HasValue) ? minValue.Value : 0;
            int? maxDif = (maxValue.HasValue) ? maxValue.Value : 0;

            // The bands are tested top-down and this first band includes its lower bound, so
            // exactly 100000 gives 250000 and not 25000. Other bands exclude their lower bound:
            // 1000 gives 250 and 750 also gives 250. Values above 1000000 or at most 1 match no
            // band and keep the step of 1.
            if (maxValue <= 1000000 && maxValue >= 100000)
            {
                step = 250000;
            }
            else if (maxValue <= 100000 && maxValue > 10000)
            {
                step = 25000;
            }
            else if (maxValue <= 10000 && maxValue > 5000)
            {
                step = 2500;
            }
            else if (maxValue <= 5000 && maxValue > 1000)
            {
                step = 1000;
            }
            else if (maxValue <= 1000 && maxValue > 500)
            {
                step = 250;
            }
            else if (maxValue <= 500 && maxValue > 100)
            {
                step = 100;
            }
            else if (maxValue <= 100 && maxValue > 25)
            {
                step = 25;
            }
            else if (maxValue <= 25 && maxValue > 10)
            {
                step = 5;
            }
            else if (maxValue <= 10 && maxValue > 5)
            {
                step = 2;
            }
            else if (maxValue <= 5 && maxValue > 1)
            {
                step = 1;
            }

            // The step is already a whole number, so rounding through double returns it unchanged,
            // for example 250 stays 250.
            return (int)Math.Round(double.Parse(step.Value.ToString()));
        }
        #endregion
    }
}
