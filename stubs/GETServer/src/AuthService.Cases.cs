// Stand-in for the GET server: the case-management web methods of the authentication service (AuthService.asmx),
// as the client's AuthServiceProxy calls them: cases, their states, comments, links, black/white lists, filters,
// users, lists, history and statistics, on the cases held by Store (see CaseBook). Titles and descriptions are kept
// as the proxy sends most of them, Base64-encoded, and the client decodes them where it shows them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Helpers;

namespace GETServer
{
    public partial class AuthService
    {
        static DataResponsePaged<DataTable> Paged(IEnumerable<CmCase> cases, int? page, int? rows, bool encodedNames, string statusDate)
        {
            int total, pages;
            DataTable t = CaseBook.Page(CaseBook.Table(cases, encodedNames, statusDate), page, rows, out total, out pages);
            return new DataResponsePaged<DataTable>(ResponseStatus.NoError, ResponseIsolationStatus.NoStatus, t, TimeSpan.Zero, null, 0, false, null, pages, total);
        }

        static DataResponsePaged<DataTable> PagedRun(string cid, Func<User, IEnumerable<CmCase>> cases, int? page, int? rows, bool encodedNames = false, string statusDate = "m_statusDate")
        {
            lock (Store.Lock)
            {
                User u = Store.Session(cid);
                return u == null ? new DataResponsePaged<DataTable>(ResponseStatus.ClientSessionNotFound, ResponseIsolationStatus.NoStatus, null, TimeSpan.Zero, "No session", 0, false, null, 0, 0)
                    : Paged(cases(u), page, rows, encodedNames, statusDate);
            }
        }

        /// <summary>Runs the work on the case of that id (false when there is none).</summary>
        static bool OnCase(string cid, int? caseId, Action<User, CmCase> work)
        {
            return Do(cid, u =>
            {
                CmCase c = CaseBook.Get(caseId);
                if (c == null)
                    return false;
                work(u, c);
                c.ModifiedDate = DateTimeOffset.Now;
                c.ModifiedBy = u.Info;
                return true;
            });
        }

        static bool AssignedTo(CmCase c, long? userId)
        {
            return c.LatestCaseChange.AssignedUser != null && c.LatestCaseChange.AssignedUser.ID == userId;
        }

        [WebMethod] public bool CheckExistsCaseId(string cid, int? caseId) { return Do(cid, u => CaseBook.Get(caseId) != null); }

        [WebMethod]
        public DataResponse<ArrayContainer<CmCase>> CreateAndGetCase(string clientid, string typeName, int boId, BOEntity bo, string title, string description, string opProgId)
        {
            return Run(clientid, u =>
            {
                // the proxy sends the title and description Base64-encoded, and they are kept so
                CmCase c = CaseBook.New(u, typeName, boId, title, description, opProgId, DateTimeOffset.Now);
                // the entity as it stands when the case is opened: the stored one (New keeps it), else the client's
                if (c.BoEntityInitialStateString == null)
                    CaseBook.Initial(c, bo);
                return List(new[] { c });
            });
        }

        [WebMethod] public DataResponse<ArrayContainer<CmCase>> GetCaseInformation(string clientId, int? caseId) { return Run(clientId, u => List(Store.Cases.Where(c => c.CaseId == caseId))); }
        [WebMethod] public DataResponse<BooleanContent> IsCaseCreatedForBo(string cid, int boId) { return Run(cid, u => Bool(Store.Cases.Any(c => c.CaseBoId == boId))); }

        [WebMethod]
        public bool CreateBlackWhiteListCase(string clientId, int? caseId, string mask, string mode, string caseConclusion)
        {
            return OnCase(clientId, caseId, (u, c) => c.LatestBlackWhiteListedCase = new CmCaseBlackWhiteList
                { CaseId = caseId, Mask = mask, Mode = mode, CaseConclusion = caseConclusion, BlackWhiteListDate = DateTimeOffset.Now, CreatedBy = u.Info });
        }

        /// <summary>The proxy sends the title and description in clear: they are kept Base64-encoded.</summary>
        [WebMethod]
        public bool CreateCaseInfo(string cid, int caseId, DateTimeOffset createdDate, string caseTitle, string caseDescription)
        {
            return SetCaseInfo(cid, caseId, caseTitle.EncodeToBase64String(), caseDescription.EncodeToBase64String());
        }

        /// <summary>The proxy sends the title and description Base64-encoded, as they are kept.</summary>
        [WebMethod]
        public bool UpdateCaseInfo(string cid, int caseId, string sCreatedDate, string caseTitle, string caseDescription)
        {
            return SetCaseInfo(cid, caseId, caseTitle, caseDescription);
        }

        static bool SetCaseInfo(string cid, int caseId, string caseTitle, string caseDescription)
        {
            return OnCase(cid, caseId, (u, c) => CaseBook.SetInfo(c, u, caseTitle, caseDescription, DateTimeOffset.Now));
        }

        [WebMethod]
        public bool CreateCaseLink(string clientId, int caseId, string linkTitle, string link)
        {
            return OnCase(clientId, caseId, (u, c) => c.CaseLinkList.Add(new CmCaseLink { LinkTitle = linkTitle, Link = link, LinkDate = DateTimeOffset.Now, ModifiedBy = u.Info }));
        }

        [WebMethod]
        public bool CreateCmCaseComment(string clientId, int caseId, string commentTitle, string comment)
        {
            return OnCase(clientId, caseId, (u, c) => c.CaseCommentList.Add(new CmCaseComment { CommentTitle = commentTitle, CommentDescription = comment, CommentDate = DateTimeOffset.Now, UserCommentInfo = u.Info }));
        }

        /// <summary>Changes the user's latest comment on the case (adds one when there is none).</summary>
        [WebMethod]
        public bool UpdateCaseComment(string clientId, int caseId, string commentTitle, string comment)
        {
            return OnCase(clientId, caseId, (u, c) =>
            {
                CmCaseComment last = c.CaseCommentList.LastOrDefault(m => m.UserCommentInfo != null && m.UserCommentInfo.ID == u.Id);
                if (last == null)
                    c.CaseCommentList.Add(last = new CmCaseComment { UserCommentInfo = u.Info });
                last.CommentTitle = commentTitle;
                last.CommentDescription = comment;
                last.CommentDate = DateTimeOffset.Now;
            });
        }

        [WebMethod]
        public bool UpdateCaseLink(string clientId, int caseId, string linkTitle, string link)
        {
            return OnCase(clientId, caseId, (u, c) =>
            {
                CmCaseLink last = c.CaseLinkList.LastOrDefault(l => l.LinkTitle == linkTitle) ?? c.CaseLinkList.LastOrDefault();
                if (last == null)
                    c.CaseLinkList.Add(last = new CmCaseLink());
                last.LinkTitle = linkTitle;
                last.Link = link;
                last.LinkDate = DateTimeOffset.Now;
                last.ModifiedBy = u.Info;
            });
        }

        [WebMethod] public DataResponse<ArrayContainer<CmCaseComment>> GetLatestCaseComments(string clientId, int? caseId) { return Run(clientId, u => List(Items(caseId, c => c.CaseCommentList.AsEnumerable().Reverse()))); }
        [WebMethod] public DataResponse<ArrayContainer<CmCaseLink>> GetLatestCaseLinks(string clientId, int? caseId) { return Run(clientId, u => List(Items(caseId, c => c.CaseLinkList.AsEnumerable().Reverse()))); }

        static IEnumerable<T> Items<T>(int? caseId, Func<CmCase, IEnumerable<T>> items)
        {
            CmCase c = CaseBook.Get(caseId);
            return c == null ? new T[0] : items(c);
        }

        [WebMethod]
        public DataResponse<DataTable> GetCaseCommentsTable(string clientId, int? caseId)
        {
            return Run(clientId, u =>
            {
                DataTable t = CaseBook.Columns("Comments", "m_case_id:int", "m_title", "m_details", "m_user", "m_case_comment_link_state_date:date");
                foreach (CmCaseComment m in Items(caseId, c => c.CaseCommentList))
                    t.Rows.Add(caseId, m.CommentTitle, m.CommentDescription, m.UserCommentInfo != null ? m.UserCommentInfo.FullName : "", m.CommentDate.Value.DateTime);
                return Ok(t);
            });
        }

        /// <summary>The comments, links and state changes of the case, by date, as the client's history grid reads them: the
        /// action by its CmStatusChangeActionEnum name (a comment's or link's title when it names one), the details in
        /// a CaseModificationDetail form it decodes (a comment's Base64 text, a link or a change of state as escaped text).</summary>
        [WebMethod]
        public DataResponse<DataTable> GetAllCommentsAndLinksToDate(string clientId, int? caseId)
        {
            return Run(clientId, u =>
            {
                // an action by the first name the client's enum gives it (the client titles a comment with the value's ToString(),
                // which may be another name of it, as CASE_COMMENTED_ADDED is of CommentAdded)
                Func<string, string, string> action = (title, dflt) => { CmStatusChangeActionEnum a; return Enum.TryParse(title, out a)
                    ? typeof(CmStatusChangeActionEnum).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => a.Equals(f.GetValue(null))).Name : dflt; };
                Func<string, string, XElement> detail = (name, value) => new XElement("CaseModificationDetail", new XElement(name, value));
                List<CmCaseChange> changes = CaseBook.History.Where(h => h.Key == caseId).Select(h => h.Value).ToList();
                var rows = Items(caseId, c => c.CaseCommentList.Select(m => new { date = m.CommentDate.Value, who = m.UserCommentInfo, action = action(m.CommentTitle, "CommentAdded"),
                        details = detail("ModificationBase64Text", Detail(m.CommentDescription) ?? (m.CommentTitle + ": " + m.CommentDescription).EncodeToBase64String()), table = "comment" })
                    .Concat(c.CaseLinkList.Select(l => new { date = l.LinkDate.Value, who = l.ModifiedBy, action = action(l.LinkTitle, "LinkAdded"),
                        details = detail("ModificationEscapedText", Detail(l.Link) ?? Uri.EscapeDataString(l.Link + "|" + l.LinkTitle)), table = "link" }))
                    .Concat(changes.Select((h, i) => new { date = h.CaseChangeDate.Value, who = h.ModifiedBy, action = CaseBook.HistoryActions[h.StateAction.Action.ActionId.Value],
                        details = detail("ModificationEscapedText", Uri.EscapeDataString(CaseBook.Status(i == 0 ? 0 : changes[i - 1].StateAction.TargetState.StateId.Value) + " > "
                            + CaseBook.Status(h.StateAction.TargetState.StateId.Value) + (h.AssignedUser != null ? " (" + h.AssignedUser.FullName + ")" : ""))), table = "state" })));
                DataTable t = CaseBook.Columns("History", "m_principal_ref_table_id:long", "m_case_id:long", "m_case_comment_link_state_date:offset", "m_user_id:long", "m_user_full_name",
                    "m_action", "m_details", "m_ref_table");
                foreach (var r in rows.OrderBy(r => r.date))
                    t.Rows.Add(t.Rows.Count + 1, caseId, r.date, r.who.ID, r.who.FullName, r.action, r.details.ToString(SaveOptions.DisableFormatting), r.table);
                return Ok(t);
            });
        }

        /// <summary>The value the client put in the details it writes for a comment or a link (an element holding one
        /// element: the Base64 comment, or the escaped "link|description"); null for text that is not such XML.</summary>
        static string Detail(string text)
        {
            try
            {
                return XElement.Parse(text).Elements().Select(e => e.Value).FirstOrDefault();
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>The rights of the role (of every role when none is named), as the data file gives them.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<CmRoleRight>> GetCaseManagementRoleRightsFunctions(string clientId, int? roleTypeId)
        {
            return Run(clientId, u => List(Store.RoleRights.Where(r => roleTypeId == null || r.RoleType.RoleTypeId == roleTypeId)));
        }

        [WebMethod] public DataResponse<ArrayContainer<CmStateAction>> GetCaseManagementStateActions(string clientId, int? roleTypeId) { return Run(clientId, u => List(CaseBook.AllMoves)); }

        [WebMethod]
        public DataResponse<ArrayContainer<CmStateAction>> GetNextStateActionByTargetStateId(string clientId, int? caseId, int? stateId)
        {
            return Run(clientId, u => List(CaseBook.From(stateId ?? (CaseBook.Get(caseId) != null ? CaseBook.StateOf(CaseBook.Get(caseId)) : 1))));
        }

        /// <summary>Applies the state action (or the move to the state), the assignment, the new title and description, the
        /// black/white list mark and the reason of the change.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<CmCase>> UpdateCmCase(string clientId, int? caseId, int? assignedUserId, string caseTitle, string caseDescription, int? stateActionId, int? stateId, int? actionId, string mask, string mode, string caseConclusion, CmStateChangeReason stateChangeReason)
        {
            return Run(clientId, u =>
            {
                CmCase c = CaseBook.Get(caseId);
                if (c == null)
                    return No<ArrayContainer<CmCase>>(ResponseStatus.NoRecord, "No such case");
                int from = CaseBook.StateOf(c);
                CmStateAction move = CaseBook.From(from).FirstOrDefault(m => m.StateActionId == stateActionId || stateActionId == null
                    && (m.Action.ActionId == actionId || actionId == null && m.TargetState.StateId == stateId));
                if (move == null && (stateActionId != null || actionId != null || stateId != null && stateId != from))
                    return No<ArrayContainer<CmCase>>(ResponseStatus.AccessForbidden, "No such move from state " + from);
                User assigned = Store.UserById(assignedUserId);
                if (move != null || assigned != null)
                    CaseBook.SetState(c, u, move ?? c.LatestCaseChange.StateAction, assigned, DateTimeOffset.Now);
                if (caseTitle != null || caseDescription != null)
                    CaseBook.SetInfo(c, u, caseTitle ?? c.LatestCaseInfo.CaseInfoTitle, caseDescription ?? c.LatestCaseInfo.CaseInfoDescription, DateTimeOffset.Now);
                if (!string.IsNullOrEmpty(mode))
                    c.LatestBlackWhiteListedCase = new CmCaseBlackWhiteList { CaseId = caseId, Mask = mask, Mode = mode, CaseConclusion = caseConclusion, BlackWhiteListDate = DateTimeOffset.Now, CreatedBy = u.Info };
                if (stateChangeReason != null)
                    AddReason(u, c, stateChangeReason);
                return List(new[] { c });
            });
        }

        static void AddReason(User u, CmCase c, CmStateChangeReason r)
        {
            r.CaseId = c.CaseId;
            r.CmCaseStateReasonChangeId = c.StateChangeReasonList.Count + 1;
            r.CmCaseStateReasonChangeDate = DateTimeOffset.Now;
            r.StateChangeUserInfo = u.Info;
            c.StateChangeReasonList.Add(r);
        }

        [WebMethod]
        public DataResponse<BooleanContent> CmCreateCaseStateChangeReason(string clientId, CmStateChangeReason stateChangeReason)
        {
            return Run(clientId, u =>
            {
                CmCase c = CaseBook.Get((int?)stateChangeReason.CaseId);
                if (c != null)
                    AddReason(u, c, stateChangeReason);
                return Bool(c != null);
            });
        }

        [WebMethod]
        public DataResponse<BooleanContent> CmUpdateCaseStateChangeReason(string clientId, CmStateChangeReason stateChangeReason)
        {
            return Run(clientId, u =>
            {
                CmCase c = CaseBook.Get((int?)stateChangeReason.CaseId);
                int i = c == null ? -1 : c.StateChangeReasonList.FindIndex(r => r.CmCaseStateReasonChangeId == stateChangeReason.CmCaseStateReasonChangeId);
                if (i >= 0)
                    c.StateChangeReasonList[i] = stateChangeReason;
                return Bool(i >= 0);
            });
        }

        [WebMethod]
        public DataResponse<ArrayContainer<CaseMgmtFilter>> GetCaseManagementUserFilters(string clientId, List<string> userOpIds)
        {
            return Run(clientId, u => List(Store.CaseFilters.Where(f => f.Owner == u.Id).Select(f => f.Filter)));
        }

        [WebMethod]
        public DataResponse<BooleanContent> SaveCaseManagementUserFilter(string clientId, CaseMgmtFilter cmFilter)
        {
            return Run(clientId, u =>
            {
                Store.CaseFilters.RemoveAll(f => f.Owner == u.Id && f.Filter.FilterName == cmFilter.FilterName);
                Store.CaseFilters.Add(new CaseMgmtFilterEntry { Owner = u.Id, Filter = cmFilter });
                return Bool(true);
            });
        }

        [WebMethod] public DataResponse<BooleanContent> DeleteCaseManagementUserFilter(string clientId, string filterName) { return Run(clientId, u => Bool(Store.CaseFilters.RemoveAll(f => f.Owner == u.Id && f.Filter.FilterName == filterName) > 0)); }

        [WebMethod] public DataResponsePaged<DataTable> GetCasesList(string clientId, int? pageNumber, int? rowsPerPage, CaseMgmtFilter cmFilter) { return PagedRun(clientId, u => CaseBook.Select(cmFilter), pageNumber, rowsPerPage); }
        [WebMethod] public DataResponsePaged<DataTable> GetWelcomeWindowCasesList(string clientId, int? pageNumber, int? rowsPerPage, CaseMgmtFilter cmFilter) { return PagedRun(clientId, u => CaseBook.Select(cmFilter).Where(c => AssignedTo(c, u.Id) && CaseBook.IsOpen(c)), pageNumber, rowsPerPage); }
        /// <summary>The user's outstanding cases: open and assigned to the user (as the statistics count them).</summary>
        [WebMethod] public DataResponsePaged<DataTable> GetOutstandingCasesList(string clientId, int? pageNumber, int? rowsPerPage, CaseMgmtFilter cmFilter) { return PagedRun(clientId, u => CaseBook.Select(cmFilter).Where(c => AssignedTo(c, u.Id) && CaseBook.IsOpen(c)), pageNumber, rowsPerPage, false, "CaseChangeDate"); }
        [WebMethod] public DataResponsePaged<DataTable> GetUnassignedCasesList(string clientId, int? pageNumber, int? rowsPerPage, CaseMgmtFilter cmFilter) { return PagedRun(clientId, u => CaseBook.Select(cmFilter).Where(c => CaseBook.StateOf(c) == (int)CmStatusEnum.unassigned), pageNumber, rowsPerPage); }
        [WebMethod] public DataResponsePaged<DataTable> GetOldestOutstandingCases(string clientId, int? pageNumber, int? rowsPerPage, CaseMgmtFilter cmFilter) { return PagedRun(clientId, u => CaseBook.Select(cmFilter).Where(CaseBook.IsOpen).OrderBy(c => c.CreatedDate), pageNumber, rowsPerPage, true); }

        /// <summary>The users of the case's operating programme (all users without one), in the columns the assign dialog reads.</summary>
        [WebMethod]
        public DataResponse<DataTable> GetUsersForAssign(string clientId, string caseOpProgId)
        {
            return Run(clientId, u =>
            {
                DataTable t = CaseBook.Columns("UsersForAssign", "UserId:int", "m_firstName", "m_lastName", "m_roleName", "GroupId:int", "m_company", "m_department",
                    "m_contact", "m_fullname", "RoleTypeId:int", "profile_id:int", "login");
                foreach (User x in Store.Users.Where(x => string.IsNullOrEmpty(caseOpProgId) || x.OpIds.Contains(caseOpProgId)))
                {
                    CmUserInfo i = x.Info;
                    t.Rows.Add(x.Id, x.First, x.Last, x.Descriptor.Profile.CaseManagementRole.ToString(), x.Group, i.Company, i.Department, i.ContactAddress, i.FullName,
                        i.OpidRoleDict.Values.FirstOrDefault(), x.Id, x.Login);
                }
                return Ok(t);
            });
        }

        [WebMethod] public List<CmUserInfo> GetCaseCreatorUsers(string clientId, List<string> opidList) { return Do(clientId, u => People(opidList, c => c.CreatedBy)); }
        [WebMethod] public List<CmUserInfo> GetUpdatedByUsers(string clientId, List<string> opidList) { return Do(clientId, u => People(opidList, c => c.ModifiedBy)); }
        [WebMethod] public List<CmUserInfo> GetUsersAssignedToCases(string clientId) { return Do(clientId, u => People(null, c => c.LatestCaseChange.AssignedUser)); }

        /// <summary>The people of the cases (of those operating programmes, all without).</summary>
        static List<CmUserInfo> People(List<string> opids, Func<CmCase, CmUserInfo> who)
        {
            return Store.Cases.Where(c => opids == null || opids.Contains(c.OpProgId)).Select(who).Where(p => p != null).Select(p => p.ID).Distinct().Select(id => Store.UserById(id).Info).ToList();
        }

        [WebMethod]
        public DataResponse<UserInfo> CheckAndGetUserAssignedToCase(string clientId, int? userId, int? caseId)
        {
            return Run(clientId, u =>
            {
                CmCase c = CaseBook.Get(caseId);
                return c != null && AssignedTo(c, userId) ? Ok(Info(Store.UserById(userId))) : No<UserInfo>(ResponseStatus.NoRecord, "Not assigned");
            });
        }

        [WebMethod] public DataResponse<BooleanContent> IsUserAssignedToCase(string clientId, long? caseId) { return Run(clientId, u => Bool(Store.Cases.Any(c => c.CaseId == caseId && AssignedTo(c, u.Id)))); }
        [WebMethod] public DataResponse<BooleanContent> IsUserSupervisor(string clientId, long? caseId) { return Run(clientId, u => Bool(u.Descriptor.Profile.CaseManagementRole.ToString() == "Supervisor")); }

        [WebMethod]
        public DataResponse<CmUserInfo> GetUserDetails(string clientId, long? requiredUserId, int? caseId)
        {
            return Run(clientId, u =>
            {
                User x = Store.UserById(requiredUserId ?? u.Id);
                return x == null ? No<CmUserInfo>(ResponseStatus.NoRecord, "No such user") : Ok(x.Info);
            });
        }

        [WebMethod] public CmUserInfo GetCmUserInfo(string clientId, List<string> opIdList, int? userId) { return Do(clientId, u => (Store.UserById(userId ?? u.Id) ?? u).Info); }

        /// <summary>Per user: the outstanding cases assigned, on projects and on contracts, and how many of them are assigned,
        /// open or reopened, and closing (ordered by a column), in the columns of the client's grid.</summary>
        [WebMethod]
        public DataResponse<DataTable> GetUsersWithMostOutStandingCasesStats(string clientId, int? orderBy, CaseMgmtFilter cmFilter)
        {
            return Run(clientId, u =>
            {
                DataTable t = CaseBook.Columns("Outstanding", "m_user", "m_total:int", "m_project:int", "m_contract:int", "m_assigned:int", "m_open_reopen:int", "m_closing:int");
                foreach (User x in Store.Users)
                {
                    CmCase[] open = CaseBook.Select(cmFilter).Where(c => AssignedTo(c, x.Id) && CaseBook.IsOpen(c)).ToArray();
                    int[] s = open.Select(CaseBook.StateOf).ToArray();
                    t.Rows.Add(x.Info.FullName, s.Length, open.Count(c => c.CaseBoTypeName == "Project"), open.Count(c => c.CaseBoTypeName == "Contract"),
                        s.Count(i => i == 2), s.Count(i => i == 3 || i == 4), s.Count(i => i == 5));
                }
                t.DefaultView.Sort = t.Columns[Math.Min(Math.Max(orderBy ?? 2, 0), t.Columns.Count - 1)].ColumnName + " DESC";
                return Ok(t.DefaultView.ToTable("Outstanding"));
            });
        }

        /// <summary>Per entity type: cases, and of the outstanding ones those assigned, open or reopened, and closing; closed ones.</summary>
        [WebMethod]
        public DataResponse<DataTable> TotalsFromUsersWithMostOutstEntityBasedStats(string clientId, CaseMgmtFilter cmFilter)
        {
            return Run(clientId, u =>
            {
                DataTable t = CaseBook.Columns("Totals", "m_entityType", "m_total:int", "m_assigned:int", "m_open_reopen:int", "m_closing:int", "m_closedTotal:int");
                foreach (var g in CaseBook.Select(cmFilter).GroupBy(c => c.CaseBoTypeName))
                    t.Rows.Add(g.Key, g.Count(), g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.assigned), g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.open || CaseBook.StateOf(c) == (int)CmStatusEnum.reopen),
                        g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.closing), g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.closed));
                return Ok(t);
            });
        }

        /// <summary>Per period (day, week, month or year of creation): new, closed, reopened and cancelled cases.</summary>
        static DataTable Evolution(CaseMgmtFilter f, string intervalType)
        {
            DataTable t = CaseBook.Columns("Evolution", "m_date:date", "m_newTotalCases:int", "m_closedTotal:int", "m_reopenTotal:int", "m_totalCancelled:int");
            string i = (intervalType ?? "").ToLowerInvariant();
            Func<DateTime, DateTime> period = d => i.StartsWith("y") ? new DateTime(d.Year, 1, 1) : i.StartsWith("m") ? new DateTime(d.Year, d.Month, 1)
                : i.StartsWith("w") ? d.Date.AddDays(-(int)d.DayOfWeek) : d.Date;
            foreach (var g in CaseBook.Select(f).GroupBy(c => period(c.CreatedDate.Value.DateTime)).OrderBy(g => g.Key))
                t.Rows.Add(g.Key, g.Count(), g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.closed), g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.reopen), g.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.cancelled));
            return t;
        }

        [WebMethod] public DataTable GetEvolutionCasesStatsTablePerLongPeriod(string clientId, string intervalType, CaseMgmtFilter cmFilter) { return Do(clientId, u => Evolution(cmFilter, intervalType)); }

        /// <summary>Totals and average ages in days of the cases by state, over the whole period (to 4 decimals, as a database's
        /// decimal: the client reads no exponent form).</summary>
        [WebMethod]
        public DataTable GetEvolutionCasesStatsTablePerSinglePeriod(string clientId, string intervalType, string tempTableName, CaseMgmtFilter cmFilter)
        {
            return Do(clientId, u =>
            {
                CmCase[] all = CaseBook.Select(cmFilter).ToArray();
                Func<int[], double> age = s => Math.Round(all.Where(c => s.Contains(CaseBook.StateOf(c))).Select(c => (DateTimeOffset.Now - c.CreatedDate.Value).TotalDays).DefaultIfEmpty(0).Average(), 4);
                Func<int[], int> count = s => all.Count(c => s.Contains(CaseBook.StateOf(c)));
                DataTable t = CaseBook.Columns("StateTime", "m_newTotalCases:int", "m_newAvg:double", "m_reopenTotal:int", "m_reopenAvg:double", "m_closedTotal:int", "m_closedAvg:double",
                    "m_totalCancelled:int", "m_cancelledAvg:double", "m_totalClosedWhiteListed:int", "m_totalClosedBlackListed:int");
                t.Rows.Add(count(new[] { 1, 2, 3 }), age(new[] { 1, 2, 3 }), count(new[] { 4 }), age(new[] { 4 }), count(new[] { 6 }), age(new[] { 6 }), count(new[] { 7 }), age(new[] { 7 }),
                    all.Count(c => CaseBook.ClosedTo(c) == 7), all.Count(c => CaseBook.ClosedTo(c) == 8));
                return t;
            });
        }

        /// <summary>Average times in days between the steps of the cases' lives: creation to assignment, assignment to
        /// acceptance or refusal, acceptance to the closing proposal, that proposal to the closing, creation to the end (each
        /// average to 4 decimals, as a database's decimal: the client reads no exponent form).</summary>
        [WebMethod]
        public DataTable GetTotalAndAvgStateTimeStats(string clientId, string intervalType, CaseMgmtFilter cmFilter)
        {
            return Do(clientId, u =>
            {
                CmCase[] all = CaseBook.Select(cmFilter).ToArray();
                // the average over the cases of the time from their first change by one of the actions to the next change by the other
                Func<int[], int[], double> between = (from, to) => Math.Round(all.Select(c =>
                {
                    var changes = CaseBook.History.Where(h => h.Key == c.CaseId).Select(h => h.Value).ToList();
                    CmCaseChange a = changes.FirstOrDefault(h => from.Contains(h.StateAction.Action.ActionId.Value));
                    CmCaseChange b = a == null ? null : changes.Skip(changes.IndexOf(a) + 1).FirstOrDefault(h => to.Contains(h.StateAction.Action.ActionId.Value));
                    return b == null ? (double?)null : (b.CaseChangeDate.Value - a.CaseChangeDate.Value).TotalDays;
                }).Where(d => d != null).Select(d => d.Value).DefaultIfEmpty(0).Average(), 4);
                DataTable t = CaseBook.Columns("StateTimes", "m_avgtimeassigncase:double", "m_avgdiffaccrefcase:double", "m_avgpropclosingcase:double", "m_avgacceptclosingcase:double", "m_avglifetimecycle:double");
                t.Rows.Add(between(new[] { 9 }, new[] { 3, 5 }), between(new[] { 3, 5 }, new[] { 1, 2 }), between(new[] { 1 }, new[] { 7 }), between(new[] { 7 }, new[] { 1, 4 }), between(new[] { 9 }, new[] { 1, 4 }));
                return t;
            });
        }
    }
}
