// Stand-in for the GET server: the case-management work (cases, their states and actions, comments, links,
// lists and counts) on the cases held by Store.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;

namespace GETServer
{
    /// <summary>A case-management filter saved by a user.</summary>
    public class CaseMgmtFilterEntry
    {
        public int Owner;
        public CaseMgmtFilter Filter;
    }

    public static class CaseBook
    {
        // states and actions by the numbers of the client's CmStatusEnum and CmActionEnum (a state is named in capitals,
        // its status in the case lists in small letters), and the entry of the case history each action makes
        static readonly string[] States = { "None", "unassigned", "assigned", "open", "reopen", "closing", "closed", "cancelled" };
        static readonly string[] Actions = { "None", "ACT_ACCEPT", "ACT_REFUSE", "ACT_ASSIGN", "ACT_CANCEL", "ACT_REASSIGN", "ACT_REOPEN", "ACT_CLOSING", "ACT_DECLINE", "ACT_CREATE" };
        public static readonly string[] HistoryActions = { "None", "CaseAccept", "CaseRefuse", "CaseAssign", "CaseCancel", "CaseReAssign", "CaseReopen", "ClosingProposal", "CaseDecline", "CaseCreated" };
        // the values of the case lists' status filter (the client's CaseMgmtStateFilter) that a case in each state answers
        // to: a case not yet assigned is new (created) and submitted, work in progress is open or reopened
        static readonly int[][] Filters = { new int[0], new[] { 1, 0, 10 }, new[] { 2 }, new[] { 3, 12 }, new[] { 4, 12 }, new[] { 5 }, new[] { 6 }, new[] { 9 } };
        // the entries of a case's history (the client's CmStatusChangeActionEnum) that each action of the home page's search
        // (its CaseMgmtActionType, by number) finds: none, updated, any change of state, created, assigned, refused, closing
        // proposed, white listed, black listed, reopened, cancelled, description changed, comment added, link added
        static readonly string[] Searched = { "", "CaseUpdated", "CaseAccept CaseRefuse CaseAssign CaseCancel CaseReAssign CaseReopen ClosingProposal CaseDecline",
            "CaseCreated", "CaseAssign CaseReAssign", "CaseRefuse", "ClosingProposal", "CaseWhiteList", "CaseBlackList", "CaseReopen", "CaseCancel",
            "CaseDescriptionChanged", "CommentAdded", "LinkAdded" };
        // state action id, from state, action, to state
        static readonly int[,] Moves = { { 1, 1, 3, 2 }, { 2, 1, 4, 7 }, { 3, 2, 1, 3 }, { 4, 2, 2, 1 }, { 5, 2, 5, 2 }, { 6, 3, 7, 5 }, { 7, 3, 5, 2 },
            { 8, 4, 7, 5 }, { 9, 4, 5, 2 }, { 10, 5, 1, 6 }, { 11, 5, 8, 3 }, { 12, 6, 6, 4 }, { 13, 7, 6, 4 }, { 14, 0, 9, 1 } };

        /// <summary>Every change of every case (case id, change), oldest first.</summary>
        public static readonly List<KeyValuePair<int, CmCaseChange>> History = new List<KeyValuePair<int, CmCaseChange>>();

        public static CmState State(int id)
        {
            return new CmState { StateId = id, Name = States[id].ToUpperInvariant(), Description = "m_" + States[id] };
        }

        static CmStateAction Move(int row)
        {
            return new CmStateAction
            {
                StateActionId = Moves[row, 0], CurrentState = State(Moves[row, 1]), TargetState = State(Moves[row, 3]),
                Action = new CmAction { ActionId = Moves[row, 2], Name = Actions[Moves[row, 2]], Description = "m_" + Actions[Moves[row, 2]].ToLowerInvariant() },
                RoleType = new CmRoleType { RoleTypeId = (int)CmRoleTypeEnum.SUPERVISOR, Name = "SUPERVISOR" },
            };
        }

        public static IEnumerable<CmStateAction> AllMoves
        {
            get { return Enumerable.Range(0, Moves.GetLength(0)).Select(Move); }
        }

        public static List<CmStateAction> From(int state)
        {
            return AllMoves.Where(m => m.CurrentState.StateId == state && m.Action.ActionId != (int)CmActionEnum.act_create).ToList();
        }

        public static int StateOf(CmCase c)
        {
            return c.LatestCaseChange.StateAction != null ? c.LatestCaseChange.StateAction.TargetState.StateId ?? (int)CmStatusEnum.unassigned : (int)CmStatusEnum.unassigned;
        }

        public static CmCase Get(int? id)
        {
            return Store.Cases.FirstOrDefault(c => c.CaseId == id);
        }

        public static CmCase New(User creator, string botype, int boid, string title, string description, string opid, DateTimeOffset when)
        {
            CmCase c = new CmCase
            {
                CaseId = Store.Cases.Count == 0 ? 1 : Store.Cases.Max(x => x.CaseId.Value) + 1, CaseBoId = boid, CaseBoTypeName = botype ?? "",
                OpProgId = opid ?? "", CreatedDate = when, ModifiedDate = when, CreatedBy = creator.Info, ModifiedBy = creator.Info,
                TargetBoEntity = Store.Entity(boid),
            };
            c.LatestCaseMapping = new CmCaseMapping { CaseId = c.CaseId, CaseMappingDate = when, RoleTypeId = (int)CmRoleTypeEnum.SUPERVISOR, User = creator.Info };
            SetInfo(c, creator, title, description, when);
            Initial(c, c.TargetBoEntity);
            // the entity carries its case (cid), as the client's "Display case" reads it
            if (c.TargetBoEntity != null)
                c.TargetBoEntity.CaseID = c.CaseId;
            Store.Cases.Add(c);
            SetState(c, creator, AllMoves.Last(), null, when);
            return c;
        }

        /// <summary>Gives the case its title and description (kept Base64-encoded, as the client decodes them), as set by that user then.</summary>
        public static void SetInfo(CmCase c, User by, string title, string description, DateTimeOffset when)
        {
            c.LatestCaseInfo = new CmCaseInfo { CaseId = c.CaseId, CaseInfoTitle = title, CaseInfoDescription = description, CaseDate = when, ModifiedBy = by.Info };
        }

        /// <summary>Keeps the entity as it stands when the case is opened, as the client reads the case's initial state.</summary>
        public static void Initial(CmCase c, BO initial)
        {
            if (initial == null || initial.Properties.Count == 0)
                return;
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                w.WriteStartElement("Elmt");
                initial.WriteXml(w);
                w.WriteEndElement();
            }
            c.BoEntityInitialStateString = sb.ToString();
            c.TargetBoEntity = c.TargetBoEntity ?? initial;
        }

        /// <summary>Applies a state action to a case (assignment optional), as its latest change; the change's state action
        /// names the state the case is now in as its CurrentState, as the client reads it.</summary>
        public static void SetState(CmCase c, User by, CmStateAction move, User assigned, DateTimeOffset when)
        {
            CmCaseChange last = c.LatestCaseChange;
            CmStateAction done = new CmStateAction { StateActionId = move.StateActionId, CurrentState = move.TargetState, TargetState = move.TargetState, Action = move.Action, RoleType = move.RoleType };
            c.LatestCaseChange = new CmCaseChange
            {
                CaseChangeDate = when, ModifiedBy = by.Info, StateAction = done, NextStateActions = From(move.TargetState.StateId.Value),
                AssignedUser = assigned != null ? assigned.Info : last != null ? last.AssignedUser : null,
                AssignmentDate = assigned != null ? when : last != null ? last.AssignmentDate : null,
            };
            // the entity carries its case's status (cst) too, as the business card shows it
            if (c.TargetBoEntity != null)
                c.TargetBoEntity.CaseStatus = States[move.TargetState.StateId.Value];
            History.Add(new KeyValuePair<int, CmCaseChange>(c.CaseId.Value, c.LatestCaseChange));
            c.ModifiedDate = when;
            c.ModifiedBy = by.Info;
        }

        public static bool IsOpen(CmCase c)
        {
            return StateOf(c) < (int)CmStatusEnum.closed;
        }

        /// <summary>The state's status as the case lists show it.</summary>
        public static string Status(int state)
        {
            return States[state];
        }

        /// <summary>The cases a case-management filter selects (statuses, operating programmes, entity types, number, title, dates of
        /// creation or of the action picked, people).</summary>
        public static IEnumerable<CmCase> Select(CaseMgmtFilter f)
        {
            IEnumerable<CmCase> q = Store.Cases;
            if (f == null)
                return q;
            // a case closed to the white or black list answers to its list's status as well as to closed
            if (f.StatusList != null && f.StatusList.Count > 0)
                q = q.Where(c => Filters[StateOf(c)].Any(f.StatusList.Contains) || f.StatusList.Contains(ClosedTo(c)));
            if (f.OpIdList != null && f.OpIdList.Count > 0)
                q = q.Where(c => f.OpIdList.Contains(c.OpProgId));
            if (f.BoTypeNameList != null && f.BoTypeNameList.Count > 0)
                q = q.Where(c => f.BoTypeNameList.Contains(c.CaseBoTypeName));
            if (!string.IsNullOrEmpty(f.CaseId))
                q = q.Where(c => c.CaseId.ToString() == f.CaseId.Trim());
            if (!string.IsNullOrEmpty(f.CaseName))
                q = q.Where(c => (c.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String() ?? "").IndexOf(f.CaseName, StringComparison.OrdinalIgnoreCase) >= 0);
            // the dates bound the case's creation, or the entries of its history that hold the action picked
            Func<DateTimeOffset?, bool> within = d => (f.DateFrom == null || d >= f.DateFrom) && (f.DateTo == null || d < f.DateTo.Value.AddDays(1));
            if (f.ActionType > 0 && f.ActionType != (int)CaseMgmtActionType.CaseCreated)
            {
                CmStatusChangeActionEnum[] actions = Searched[f.ActionType.Value].Split(' ').Select(n => (CmStatusChangeActionEnum)Enum.Parse(typeof(CmStatusChangeActionEnum), n)).ToArray();
                q = q.Where(c => Holds(c, actions, within));
            }
            else
                q = q.Where(c => within(c.CreatedDate));
            if (f.CaseCreatedBy != null && f.CaseCreatedBy.ID != null)
                q = q.Where(c => c.CreatedBy.ID == f.CaseCreatedBy.ID);
            if (f.CaseUpdatedBy != null && f.CaseUpdatedBy.ID != null)
                q = q.Where(c => c.ModifiedBy.ID == f.CaseUpdatedBy.ID);
            if (f.CaseAssignedTo != null && f.CaseAssignedTo.ID != null)
                q = q.Where(c => c.LatestCaseChange.AssignedUser != null && c.LatestCaseChange.AssignedUser.ID == f.CaseAssignedTo.ID);
            return q;
        }

        /// <summary>Whether the case's history holds one of the actions on a date within: its changes of state, its comments and
        /// links (by the action a title names), as its history (GetAllCommentsAndLinksToDate) lists them.</summary>
        static bool Holds(CmCase c, CmStatusChangeActionEnum[] actions, Func<DateTimeOffset?, bool> within)
        {
            Func<string, CmStatusChangeActionEnum, CmStatusChangeActionEnum> named = (title, dflt) => { CmStatusChangeActionEnum a; return Enum.TryParse(title, out a) ? a : dflt; };
            string list = c.LatestBlackWhiteListedCase != null ? c.LatestBlackWhiteListedCase.Mode : null;
            CmStatusChangeActionEnum listed = list == "W" ? CmStatusChangeActionEnum.CaseWhiteList : list == "B" ? CmStatusChangeActionEnum.CaseBlackList : 0;
            List<CmCaseChange> changes = History.Where(h => h.Key == c.CaseId).Select(h => h.Value).ToList();
            return changes.Select(h => new { a = named(HistoryActions[h.StateAction.Action.ActionId.Value], 0), d = h.CaseChangeDate })
                .Concat(c.CaseCommentList.Select(m => new { a = named(m.CommentTitle, CmStatusChangeActionEnum.CommentAdded), d = m.CommentDate }))
                .Concat(c.CaseLinkList.Select(l => new { a = named(l.LinkTitle, CmStatusChangeActionEnum.LinkAdded), d = l.LinkDate }))
                // a case closed to the white or black list was put on it the day it was closed
                .Concat(changes.Where(h => h.StateAction.TargetState.StateId == (int)CmStatusEnum.closed).Select(h => new { a = listed, d = h.CaseChangeDate }))
                .Any(e => within(e.d) && actions.Contains(e.a));
        }

        /// <summary>The status of the list a closed case was closed to: 7 (white), 8 (black), or none (-1).</summary>
        public static int ClosedTo(CmCase c)
        {
            string list = StateOf(c) == (int)CmStatusEnum.closed && c.LatestBlackWhiteListedCase != null ? c.LatestBlackWhiteListedCase.Mode : null;
            return list == "W" ? 7 : list == "B" ? 8 : -1;
        }

        /// <summary>The target's value of a property, 0 when it has none.</summary>
        static double Value(CmCase c, string property)
        {
            return c.TargetBoEntity != null && c.TargetBoEntity.Properties.ContainsKey(property) && c.TargetBoEntity[property] != null ? Convert.ToDouble(c.TargetBoEntity[property]) : 0;
        }

        /// <summary>The rows of a case list, with the columns the client's case grids read; titles as kept (Base64), the
        /// target's name Base64-encoded too where the grid decodes it (encodedNames); the target's overall score (on 0..100,
        /// reversed as its type is) and amount under the names the case window reads them; the status date as statusDate
        /// (the outstanding list's grid binds CaseChangeDate, the other lists are headed by their translated column names).</summary>
        public static DataTable Table(IEnumerable<CmCase> cases, bool encodedNames = false, string statusDate = "m_statusDate")
        {
            DataTable t = Columns("Cases", "m_caseid:int", "m_casetitle", "m_entitytype", "m_targetname", "m_casestatus", "m_blackwhitelistedind",
                "m_overallscore:int", "m_amount:double", "m_creationdate:date", "m_modifieddate:date", "m_assignmentdate:date", "m_createdby",
                "m_assignedTo", "m_OperatingProgram", "m_os_minval:int", "m_os_maxVal:int", "m_os_reverseGrad:bool", statusDate + ":date", "m_assignedUserId:long");
            foreach (CmCase c in cases)
            {
                CmCaseChange ch = c.LatestCaseChange;
                string target = c.TargetBoEntity != null ? c.TargetBoEntity.Name : "";
                bool project = c.CaseBoTypeName == "Project";
                string score = project ? "AR_PRJ_OverallAlert" : "AR_CCT_OverallAlert";
                BOPropertyDef def;
                bool reverse = BODictionary.GetBODef(c.CaseBoTypeName).Properties.TryGetValue(score, out def) && def.TypeDef.ReverseGradient;
                t.Rows.Add(c.CaseId, c.LatestCaseInfo.CaseInfoTitle, c.CaseBoTypeName, encodedNames ? target.EncodeToBase64String() : target,
                    States[StateOf(c)], c.LatestBlackWhiteListedCase != null ? c.LatestBlackWhiteListedCase.Mode : "",
                    (int)Math.Round(Value(c, score)), Value(c, project ? "ProjectCost" : "ContractAmount"),
                    c.CreatedDate.Value.DateTime, c.ModifiedDate.Value.DateTime, ch.AssignmentDate != null ? (object)ch.AssignmentDate.Value.DateTime : DBNull.Value,
                    c.CreatedByFullName, ch.AssignedUser != null ? ch.AssignedUser.FullName : "", c.OpProgId, 0, 100, reverse, ch.CaseChangeDate.Value.DateTime,
                    ch.AssignedUser != null ? (object)ch.AssignedUser.ID : DBNull.Value);
            }
            return t;
        }

        /// <summary>A table with columns "name" or "name:type" (int, long, double, date, offset, bool; string by default).</summary>
        public static DataTable Columns(string name, params string[] columns)
        {
            DataTable t = new DataTable(name);
            foreach (string c in columns)
            {
                string[] p = c.Split(':');
                Type type = p.Length == 1 ? typeof(string) : p[1] == "int" ? typeof(int) : p[1] == "long" ? typeof(long) : p[1] == "double" ? typeof(double)
                    : p[1] == "bool" ? typeof(bool) : p[1] == "offset" ? typeof(DateTimeOffset) : typeof(DateTime);
                t.Columns.Add(p[0], type);
            }
            return t;
        }

        /// <summary>One page of rows (pages count from 1), with the total row and page counts.</summary>
        public static DataTable Page(DataTable all, int? page, int? rows, out int totalRows, out int totalPages)
        {
            int size = rows.GetValueOrDefault() > 0 ? rows.Value : Math.Max(all.Rows.Count, 1);
            totalRows = all.Rows.Count;
            totalPages = (totalRows + size - 1) / size;
            DataTable t = all.Clone();
            foreach (DataRow r in all.Rows.Cast<DataRow>().Skip((Math.Max(page.GetValueOrDefault(1), 1) - 1) * size).Take(size))
                t.ImportRow(r);
            return t;
        }
    }
}
