// Stand-in for the GET server: the first case web methods of the authentication service (AuthService.asmx), as the
// client's AuthServiceProxy calls them (Case, CaseComment, case reports), served from the same cases as the
// case-management ones (CaseBook): the states map onto CaseStatus; titles and descriptions travel in clear here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Helpers;

namespace GETServer
{
    public partial class AuthService
    {
        // case-management state (by number) to CaseStatus, and back
        static readonly CaseStatus[] Legacy = { CaseStatus.Unassigned, CaseStatus.Unassigned, CaseStatus.Opened, CaseStatus.Ongoing, CaseStatus.Ongoing, CaseStatus.Closing, CaseStatus.Closed, CaseStatus.Closed };
        static readonly int[] CmState = { 1, 2, 3, 5, 6 };

        static CaseStatus StatusOf(CmCase c)
        {
            return Legacy[CaseBook.StateOf(c)];
        }

        static UserInfo InfoOf(CmUserInfo p)
        {
            User u = p == null ? null : Store.UserById(p.ID);
            return u == null ? null : Info(u);
        }

        static Case ToCase(CmCase c, bool withComments)
        {
            CmCaseChange ch = c.LatestCaseChange;
            Case k = new Case(c.CaseId.Value, c.TargetBoEntity, StatusOf(c), CaseClosedStatus.None, InfoOf(c.CreatedBy), InfoOf(ch.AssignedUser), InfoOf(c.CreatedBy),
                Store.UserById(c.CreatedBy.ID).Group, c.CreatedDate.Value.DateTime, c.ModifiedDate.Value.DateTime, ch.AssignmentDate.HasValue ? ch.AssignmentDate.Value.DateTime : DateTime.MinValue,
                c.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String(), c.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String(), c.BoEntityInitialStateString, 0, (int)(DateTimeOffset.Now - c.CreatedDate.Value).TotalDays);
            if (withComments)
                k.Comments = Comments(c).ToList();
            return k;
        }

        static IEnumerable<CaseComment> Comments(CmCase c)
        {
            return c.CaseCommentList.Select(m => new CaseComment(InfoOf(m.UserCommentInfo), m.CommentTitle, m.CommentDescription, null, m.CommentDate.Value.DateTime));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<Case>> GetCases(string clientid, int topNr, bool excludeClosed)
        {
            return Run(clientid, u => List(Store.Cases.Where(c => !excludeClosed || CaseBook.IsOpen(c)).Take(topNr > 0 ? topNr : int.MaxValue).Select(c => ToCase(c, false))));
        }

        [WebMethod] public DataResponse<ArrayContainer<Case>> GetCaseById(string clientid, int caseid, bool withComments) { return Run(clientid, u => List(Store.Cases.Where(c => c.CaseId == caseid).Select(c => ToCase(c, withComments)))); }
        [WebMethod] public bool CaseExists(string clientid, int boid) { return Do(clientid, u => Store.Cases.Any(c => c.CaseBoId == boid && CaseBook.IsOpen(c))); }
        [WebMethod] public DataResponse<ArrayContainer<CaseComment>> GetCaseComments(string clientid, int caseid) { return Run(clientid, u => List(Items(caseid, Comments))); }

        [WebMethod]
        public int CreateCase(string clientid, string typeName, int boId, BOEntity bo, string title, string description, long supervisorID, int mainStatus)
        {
            return CreateAssignCase(clientid, typeName, boId, bo, title, description, -1, supervisorID, (CaseStatus)mainStatus);
        }

        /// <summary>A new case, assigned to the follower when there is one, in the status asked; its number (-1 without a session).</summary>
        [WebMethod]
        public int CreateAssignCase(string clientid, string typeName, int boId, BOEntity bo, string title, string description, long followerID, long supervisorID, CaseStatus status)
        {
            return Do(clientid, u =>
            {
                CmCase c = CaseBook.New(u, typeName, boId, title.EncodeToBase64String(), description.EncodeToBase64String(), null, DateTimeOffset.Now);
                Move(u, c, status, Store.UserById(followerID));
                return c.CaseId.Value;
            }, -1);
        }

        static void Move(User u, CmCase c, CaseStatus status, User assigned)
        {
            int to = CmState[Math.Min((int)status, CmState.Length - 1)];
            if (to != CaseBook.StateOf(c) || assigned != null)
                CaseBook.SetState(c, u, CaseBook.AllMoves.FirstOrDefault(m => m.TargetState.StateId == to) ?? c.LatestCaseChange.StateAction, assigned, DateTimeOffset.Now);
        }

        [WebMethod]
        public bool AssignCase(string clientid, int followerID, int caseId)
        {
            User f = Store.UserById(followerID);
            return f != null && OnCase(clientid, caseId, (u, c) => Move(u, c, CaseStatus.Opened, f));
        }

        [WebMethod]
        public bool UpdateCaseStatus(string clientid, int caseId, CaseStatus status, CaseClosedStatus substatus, string caseComment)
        {
            return OnCase(clientid, caseId, (u, c) =>
            {
                Move(u, c, status, null);
                if (substatus == CaseClosedStatus.Blacklisted || substatus.ToString() == "Whitelisted")
                    c.LatestBlackWhiteListedCase = new CmCaseBlackWhiteList { CaseId = caseId, Mode = substatus == CaseClosedStatus.Blacklisted ? "B" : "W", BlackWhiteListDate = DateTimeOffset.Now, CreatedBy = u.Info };
                if (!string.IsNullOrEmpty(caseComment))
                    c.CaseCommentList.Add(new CmCaseComment { CommentTitle = status.ToString(), CommentDescription = caseComment, CommentDate = DateTimeOffset.Now, UserCommentInfo = u.Info });
            });
        }

        /// <summary>A new comment on the case; its number on the case (-1 when there is no such case).</summary>
        [WebMethod]
        public int CreateCaseComment(string clientid, int caseID, string title, string comment, string reference)
        {
            int n = -1;
            OnCase(clientid, caseID, (u, c) =>
            {
                c.CaseCommentList.Add(new CmCaseComment { CommentTitle = title, CommentDescription = comment + (string.IsNullOrEmpty(reference) ? "" : " (" + reference + ")"), CommentDate = DateTimeOffset.Now, UserCommentInfo = u.Info });
                n = c.CaseCommentList.Count;
            });
            return n;
        }

        [WebMethod]
        public DataResponse<DataTable> GetCaseChanges(string clientid, int caseid)
        {
            return Run(clientid, u =>
            {
                DataTable t = CaseBook.Columns("Changes", "m_case_id:int", "m_action", "m_casestatus", "m_user", "CaseChangeDate:date");
                foreach (var h in CaseBook.History.Where(h => h.Key == caseid))
                    t.Rows.Add(caseid, h.Value.StateAction.Action.Name, h.Value.StateAction.TargetState.Name, h.Value.ModifiedBy.FullName, h.Value.CaseChangeDate.Value.DateTime);
                return Ok(t);
            });
        }

        [WebMethod]
        public DataResponse<DataTable> GetCaseAssigns(string clientid, int caseid)
        {
            return Run(clientid, u =>
            {
                DataTable t = CaseBook.Columns("Assigns", "m_case_id:int", "m_user_id:int", "m_user_full_name", "m_assignmentdate:date");
                foreach (var h in CaseBook.History.Where(h => h.Key == caseid && h.Value.AssignedUser != null).GroupBy(h => h.Value.AssignmentDate).Select(g => g.First()))
                    t.Rows.Add(caseid, h.Value.AssignedUser.ID, h.Value.AssignedUser.FullName, h.Value.AssignmentDate.Value.DateTime);
                return Ok(t);
            });
        }

        /// <summary>The cases that every filter selects (by id, entity, entity type, status, follower, creation date).</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<Case>> GetCasesByFilters(string clientid, int topNr, ArrayContainer<CaseFilter> filters)
        {
            return Run(clientid, u => List(Store.Cases.Where(c => filters == null || filters.Array == null || filters.Array.All(f => Selects(f, c)))
                .Take(topNr > 0 ? topNr : int.MaxValue).Select(c => ToCase(c, false))));
        }

        static bool Selects(CaseFilter f, CmCase c)
        {
            string v = Convert.ToString(f.FilterValue);
            switch (f.FilterType)
            {
                case CaseFilterType.ByID: return c.CaseId.ToString() == v;
                case CaseFilterType.ByBOid: case CaseFilterType.ByBO: return c.CaseBoId.ToString() == v;
                case CaseFilterType.ByBOidList: return v.Split(',', ';').Contains(c.CaseBoId.ToString());
                case CaseFilterType.ByBOtypename: return c.CaseBoTypeName == v;
                case CaseFilterType.ByStatus: return StatusOf(c).ToString() == v || ((int)StatusOf(c)).ToString() == v;
                case CaseFilterType.ByFollower: return AssignedTo(c, long.Parse(v));
                case CaseFilterType.ByDateCreated:
                    DateTime d = Convert.ToDateTime(f.FilterValue), created = c.CreatedDate.Value.DateTime;
                    return f.FilterOperation.ToString().StartsWith("Greater") ? created >= d : f.FilterOperation.ToString().StartsWith("Less") ? created <= d : created.Date == d.Date;
                default: return true;
            }
        }

        [WebMethod] public DataResponse<Int32ArrayContainer> GetCaseStatuses(string clientid) { return Run(clientid, u => Ok(new Int32ArrayContainer(Enum.GetValues(typeof(CaseStatus)).Cast<int>().Distinct().ToArray()))); }

        [WebMethod]
        public DataResponse<ArrayContainer<UserInfo>> GetUsersCasesOutstanding(string clientid, int nr)
        {
            return Run(clientid, u => List(Store.Users.Select(Info).OrderByDescending(i => i.OutstandingCases).Take(nr > 0 ? nr : int.MaxValue)));
        }

        [WebMethod]
        public DataResponse<DictionaryContainer<string, int>> GetCaseEntities(string clientid)
        {
            return Run(clientid, u => Ok(new DictionaryContainer<string, int>(Store.Cases.GroupBy(c => c.CaseBoTypeName).ToDictionary(g => g.Key, g => g.Count()))));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<CaseEntityStat>> GetEntityAvg(string clientid)
        {
            return Run(clientid, u => List(Store.Cases.GroupBy(c => c.CaseBoTypeName).Select(g => new CaseEntityStat(g.Key, null, null, g.Count(),
                g.GroupBy(StatusOf).ToDictionary(s => s.Key, s => s.Count())))));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<CaseReportStatusCount>> GetCaseReportStatusCount(string clientid)
        {
            return Run(clientid, u => List(Store.Cases.GroupBy(StatusOf).Select(g => new CaseReportStatusCount(g.Key, g.Count()))));
        }

        static IEnumerable<IGrouping<int, CmCase>> ByGroup(Func<CmCase, bool> which)
        {
            return Store.Cases.Where(which).GroupBy(c => Store.UserById(c.CreatedBy.ID).Group);
        }

        [WebMethod]
        public DataResponse<ArrayContainer<CaseReportClosingByGroup>> GetCaseReportClosingByGroup(string clientid)
        {
            return Run(clientid, u => List(ByGroup(c => !CaseBook.IsOpen(c)).SelectMany(g => g.GroupBy(StatusOf).Select(s => new CaseReportClosingByGroup("Group " + g.Key, g.Key, s.Key, CaseClosedStatus.None, s.Count())))));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<CaseReportClosingByGroup>> GetCaseReportAssignedCases(string clientid)
        {
            return Run(clientid, u => List(ByGroup(c => c.LatestCaseChange.AssignedUser != null).SelectMany(g => g.GroupBy(StatusOf).Select(s => new CaseReportClosingByGroup("Group " + g.Key, g.Key, s.Key, CaseClosedStatus.None, s.Count())))));
        }

        /// <summary>Average age in days of the group's cases.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<CaseReportTimeByGroup>> GetCaseReportTimeByGroup(string clientid)
        {
            return Run(clientid, u => List(ByGroup(c => true).Select(g => new CaseReportTimeByGroup("Group " + g.Key, g.Key, (int)g.Average(c => (c.ModifiedDate.Value - c.CreatedDate.Value).TotalDays)))));
        }

        [WebMethod] public DataResponse<ArrayContainer<CaseReportOpenCases>> GetCaseReportOpenCases(string clientid) { return Run(clientid, u => List(ByGroup(CaseBook.IsOpen).Select(g => new CaseReportOpenCases("Group " + g.Key, g.Key, g.Count())))); }
    }
}
