// Stand-in for the GET server: the named procedures that the client asks for through FetchDataSetGeneric, answered
// from the data file's entities and cases. The stand-in keeps one version of the data (the dictionary's "Orbis" date,
// its VersionID yyyyMMdd): a programme (OPID) has the Project entities of that OPID, a project the Contract entities
// naming it (PROJECT), and their risk scores are their AR_... properties.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Helpers;

namespace GETServer
{
    public static class Procedures
    {
        /// <summary>Runs the procedure with its "name:value`name:value" parameters; an unknown name is refused.</summary>
        public static DataSet Run(string spName, string spParams)
        {
            Dictionary<string, string> p = (spParams ?? "").Split('`').Select(s => s.Split(new[] { ':' }, 2)).Where(kv => kv.Length == 2)
                .ToDictionary(kv => kv[0].TrimStart('@'), kv => kv[1].Trim('[', ']'), StringComparer.OrdinalIgnoreCase);
            string name = spName.Replace("dbo.", "");
            DateTime version = Store.Dictionary.DataVersion["Orbis"] != null ? Store.Dictionary.DataVersion["Orbis"].Date : DateTime.Today;
            int versionId = int.Parse(version.ToString("yyyyMMdd"));
            DataTable t;
            if (name.StartsWith("sp_Hist_Get") && name.EndsWith("RiskEvolution"))
            {
                // Project, Contract, or the company's role (Beneficiary, Contractor: the average of the projects or
                // contracts that name it so by the relation of that name): one point per category, at the version
                t = CaseBook.Columns("RiskEvolution", "Category", "Period", "RiskScore:double");
                string kind = name.Substring(11, name.Length - 24);
                BO target = Entity(p, kind + "Id");
                BO[] scored = Store.Relations.Where(r => target != null && r.TypeName == kind && r.DestID == target.ID).Select(r => (BO)Store.Entity(r.SourceID)).DefaultIfEmpty(target).ToArray();
                foreach (string[] c in Categories)
                {
                    double?[] scores = scored.Select(b => Score(b, c[1])).Where(v => v != null).ToArray();
                    if (scores.Length > 0)
                        t.Rows.Add(c[0], version.ToString(Get(p, "isWeekly") == "Y" ? "yyyy-MM-dd" : "yyyy-MM"), scores.Average().Value);
                }
            }
            else
                switch (name)
                {
                    case "sp_Hist_GetRiskEvolutionTargetInfo":
                        BO target = Entity(p, "TargetId");
                        t = CaseBook.Columns("TargetInfo", "TargetId:int", "TargetType", "Name", "Country");
                        if (target != null)
                            t.Rows.Add(target.ID, target.TypeName, target.Name, Value(target, "COUNTRY"));
                        break;
                    case "sp_Hist_GetOP_History":
                        // one delivery (the version) per allowed programme with a project of the member state and managing
                        // authority asked (yyyyMMdd bounds): its projects' average scores, none before it
                        t = CaseBook.Columns("OP_History", "OPID", "VersionFrom:int", "VersionTo:int");
                        foreach (string[] c in Categories)
                        {
                            t.Columns.Add("OP_AR_PRJ_" + c[1] + "_Avg_Previous", typeof(double));
                            t.Columns.Add("OP_AR_PRJ_" + c[1] + "_Avg", typeof(double));
                        }
                        DateTime day;
                        bool inPeriod = (!DateTime.TryParseExact(Get(p, "startDay"), "yyyyMMdd", null, 0, out day) || day <= version) && (!DateTime.TryParseExact(Get(p, "endDay"), "yyyyMMdd", null, 0, out day) || version <= day);
                        foreach (string op in Get(p, "allowedOPIDs").Split(',').Select(o => o.Trim().Trim('\'')).Where(o => o != "" && inPeriod && (Get(p, "operationProgram") == "" || o == Get(p, "operationProgram"))))
                        {
                            BO[] projects = Graph.OfType("Project").Where(b => Value(b, "OPID") == op).ToArray();
                            if (!projects.Any(b => (Get(p, "memberState") == "" || Value(b, "MS") == Get(p, "memberState")) && (Get(p, "manageingAth") == "" || Value(b, "MA") == Get(p, "manageingAth"))))
                                continue;
                            DataRow r = t.Rows.Add(op, versionId, versionId);
                            foreach (string[] c in Categories)
                            {
                                double?[] scores = projects.Select(b => Score(b, c[1])).Where(v => v != null).ToArray();
                                r["OP_AR_PRJ_" + c[1] + "_Avg"] = scores.Length > 0 ? (object)scores.Average().Value : DBNull.Value;
                            }
                        }
                        break;
                    case "sp_Hist_Get_Project_TopN":
                        t = CaseBook.Columns("ProjectNumber", "ProjectNumber:int");
                        t.Rows.Add(Projects(p).Count());
                        break;
                    case "sp_Hist_Get_Project_TopN_Lst":
                        t = CaseBook.Columns("ProjectList", "ID:int", "ProjectID", "projectName");
                        foreach (string[] c in Categories)
                            t.Columns.Add("$HH$AR_PRJ_" + c[1], typeof(double));
                        foreach (BO b in Projects(p))
                        {
                            DataRow r = t.Rows.Add(b.ID, Value(b, "ProjectID"), b.Name);
                            foreach (string[] c in Categories)
                                r["$HH$AR_PRJ_" + c[1]] = (object)Score(b, c[1]) ?? DBNull.Value;
                        }
                        break;
                    case "sp_Hist_Get_ProjectNameLst":
                        t = Named("Projects", "Project", Projects(p));
                        break;
                    case "sp_Hist_Get_ContractNameLst":
                        t = Named("Contracts", "Contract", Contracts(p));
                        break;
                    case "sp_Hist_Get_ProjectHistory":
                    case "sp_Hist_Get_ContractHistory":
                        // the entity at that version: one row, a column per property, and its scores at that version
                        // under the "$HH$" names the dictionary gives them (the window's radar and alerts read those)
                        BO e = Entity(p, name.Contains("Contract") ? "ContractID" : "ProjectID");
                        t = new DataTable("History");
                        if (e != null && (Get(p, "ProjectDate") == "" || Get(p, "ProjectDate") == versionId.ToString()))
                        {
                            var values = e.Properties.Concat(e.Properties.Where(kv => e.Type.Properties.ContainsKey("$HH$" + kv.Key))
                                .Select(kv => new KeyValuePair<string, object>("$HH$" + kv.Key, kv.Value))).ToList();
                            foreach (var kv in values)
                                t.Columns.Add(kv.Key, kv.Value != null ? kv.Value.GetType() : typeof(string));
                            t.Rows.Add(values.Select(kv => kv.Value ?? DBNull.Value).ToArray());
                        }
                        break;
                    case "sp_Hist_Get_ProjectDateLst":
                    case "sp_Hist_Get_ContractDateLst":
                        t = CaseBook.Columns("Dates", "VersionID:int");
                        if (Entity(p, name.Contains("Contract") ? "ContractID" : "ProjectID") != null)
                            t.Rows.Add(versionId);
                        break;
                    case "sp_Hist_GetProjectsEvolution":
                        // the welcome window's grid, totals, then the loaded, closed and cancelled projects: the stand-in's
                        // projects of the programmes are all loaded at the version, and open, closed or cancelled by their status
                        BO[] loaded = Programme(p).ToArray();
                        t = ProjectTable("Evolution", loaded);
                        DataTable totals = CaseBook.Columns("Totals");
                        foreach (string kind in new[] { "Loaded", "Opened", "Closed", "Cancelled" })
                        {
                            int rows = kind == "Loaded" ? loaded.Length : WithStatus(loaded, kind == "Opened" ? "Open" : kind).Length;
                            totals.Columns.Add(kind + "_Projects__Total_Rows", typeof(int)).DefaultValue = rows;
                            totals.Columns.Add(kind + "_Projects__Total_Pages", typeof(short)).DefaultValue = (short)(rows == 0 ? 0 : 1);
                        }
                        totals.Rows.Add(totals.NewRow());
                        DataSet evolution = new DataSet(name);
                        evolution.Tables.AddRange(new[] { t, totals, ProjectTable("Loaded", loaded), ProjectTable("Closed", WithStatus(loaded, "Closed")), ProjectTable("Cancelled", WithStatus(loaded, "Cancelled")) });
                        return evolution;
                    case "sp_Hist_GetProjectsEvolutionPanelMode":
                        // one page of the projects of a panel (mode 0 loaded, 2 closed, 3 cancelled), each row with the totals
                        BO[] inMode = Get(p, "mode") == "0" ? Programme(p).ToArray() : WithStatus(Programme(p), Get(p, "mode") == "2" ? "Closed" : "Cancelled");
                        int size = Math.Max(int.Parse(Get(p, "rowsPerPage")), 1), page = Math.Max(int.Parse(Get(p, "pageNumber")), 1);
                        t = ProjectTable("Projects", inMode.Skip((page - 1) * size).Take(size));
                        t.Columns.Add("__Total_Rows", typeof(int)).DefaultValue = inMode.Length;
                        t.Columns.Add("__Total_Pages", typeof(int)).DefaultValue = (inMode.Length + size - 1) / size;
                        foreach (DataRow r in t.Rows)
                        {
                            r["__Total_Rows"] = inMode.Length;
                            r["__Total_Pages"] = (inMode.Length + size - 1) / size;
                        }
                        break;
                    case "sp_GetWlcWndCaseStats":
                        // the cases on the projects and contracts of the programmes: per type, all, open and closed ones
                        string[] ops = OpIds(p);
                        t = CaseBook.Columns("GetWlcWndCaseStats", "m_EntityType", "m_total:int", "m_open:int", "m_closed:int");
                        foreach (string type in new[] { "Project", "Contract" })
                        {
                            CmCase[] cases = Store.Cases.Where(c => c.CaseBoTypeName == type && ops.Contains(c.OpProgId)).ToArray();
                            t.Rows.Add(type, cases.Length, cases.Count(CaseBook.IsOpen), cases.Count(c => CaseBook.StateOf(c) == (int)CmStatusEnum.closed));
                        }
                        break;
                    case "sp_GetNewsBroadcastByMS":
                        // the news of a member state: the cases on its entities (a project's MS, a contract's CCT_MemberStates)
                        string[] ms = Get(p, "msList").Split(',');
                        t = CaseBook.Columns("News", "Id:long", "Ms", "Message", "StartDate:date", "EndDate:date");
                        foreach (CmCase c in Store.Cases.Where(c => c.TargetBoEntity != null && ms.Contains(MemberState(c.TargetBoEntity))))
                            t.Rows.Add((long)c.CaseId, MemberState(c.TargetBoEntity), c.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String(), c.CreatedDate.Value.DateTime, c.CreatedDate.Value.DateTime.AddDays(30));
                        break;
                    default:
                        throw new ArgumentException("Unknown procedure " + spName);
                }
            DataSet ds = new DataSet(name);
            ds.Tables.Add(t);
            return ds;
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : "";
        }

        static BO Entity(Dictionary<string, string> p, string key)
        {
            int id;
            return int.TryParse(Get(p, key), out id) ? Store.Entity(id) : null;
        }

        static string Value(BO b, string prop)
        {
            return b.HasPropertyValue(prop) ? Convert.ToString(b[prop]) : "";
        }

        static string MemberState(BO b)
        {
            return new[] { "MS", "CCT_MemberStates", "COUNTRY" }.Select(k => Value(b, k)).FirstOrDefault(v => v != "") ?? "";
        }

        /// <summary>The risk categories of the history charts, each with the score it is read from: the entity's
        /// property that ends with it (AR_PRJ_... for a project).</summary>
        static readonly string[][] Categories = {
            new[] { "overall", "OverallAlert" }, new[] { "procurement", "Procurement_OverallScore" },
            new[] { "contractMgt", "ContractManagement_OverallScore" }, new[] { "elegibility", "Eligibility_OverallScore" },
            new[] { "performance", "Performance_OverallScore" }, new[] { "concentration", "Concentration_OverallScore" },
            new[] { "other", "Reasonability_OverallScore" }, new[] { "reputationAndFraud", "ReputationalFraudAlerts_OverallScore" } };

        static double? Score(BO b, string score)
        {
            string key = b == null ? null : b.Properties.Keys.FirstOrDefault(k => k.EndsWith("_" + score) && b[k] != null);
            return key == null ? (double?)null : Convert.ToDouble(b[key]);
        }

        /// <summary>The projects of the programme (all for none).</summary>
        static IEnumerable<BO> Projects(Dictionary<string, string> p)
        {
            return Graph.OfType("Project").Where(b => Get(p, "OPID") == "" || Value(b, "OPID") == Get(p, "OPID"));
        }

        /// <summary>The welcome filter's programmes ("opIdList:[A,B]").</summary>
        static string[] OpIds(Dictionary<string, string> p)
        {
            return Get(p, "opIdList").Split(',').Select(o => o.Trim()).Where(o => o != "").ToArray();
        }

        /// <summary>The projects of the welcome filter's programmes.</summary>
        static IEnumerable<BO> Programme(Dictionary<string, string> p)
        {
            string[] ops = OpIds(p);
            return Graph.OfType("Project").Where(b => ops.Contains(Value(b, "OPID")));
        }

        /// <summary>The projects of that status (PRJ_ProjectStatus: Open, Closed or Cancelled).</summary>
        static BO[] WithStatus(IEnumerable<BO> projects, string status)
        {
            return projects.Where(b => Value(b, "PRJ_ProjectStatus") == status).ToArray();
        }

        /// <summary>Projects as the welcome window maps them: ID and the properties of the project type.</summary>
        static DataTable ProjectTable(string name, IEnumerable<BO> projects)
        {
            DataTable t = CaseBook.Columns(name, "ID:int", "NAME", "ProjectID", "OPID");
            foreach (string[] c in Categories)
                t.Columns.Add("AR_PRJ_" + c[1], typeof(double));
            foreach (BO b in projects)
            {
                DataRow r = t.Rows.Add(b.ID, b.Name, Value(b, "ProjectID"), Value(b, "OPID"));
                foreach (string[] c in Categories)
                    r["AR_PRJ_" + c[1]] = (object)Score(b, c[1]) ?? DBNull.Value;
            }
            return t;
        }

        /// <summary>The contracts of the project.</summary>
        static IEnumerable<BO> Contracts(Dictionary<string, string> p)
        {
            return Graph.OfType("Contract").Where(b => Value(b, "PROJECT") == Get(p, "ProjectID"));
        }

        static DataTable Named(string table, string kind, IEnumerable<BO> bos)
        {
            DataTable t = CaseBook.Columns(table, "ID:int", kind + "ID", kind + "Name");
            foreach (BO b in bos)
                t.Rows.Add(b.ID, Value(b, kind + "ID"), b.Name);
            return t;
        }
    }
}
