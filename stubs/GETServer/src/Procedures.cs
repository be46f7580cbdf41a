// Stand-in for the GET server: the named procedures that the client asks for through FetchDataSetGeneric, answered
// from the data file's entities and cases. The stand-in keeps one version of the data (the dictionary's "Orbis" date):
// a programme (OPID) is the cases' operating programme, its projects the entities of its cases, a project's
// contracts the entities linked to it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;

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
            DataTable t;
            if (name.StartsWith("sp_Hist_Get") && name.EndsWith("RiskEvolution"))
            {
                t = CaseBook.Columns("RiskEvolution", "VersionID:int", "Date:date", "alertName", "alertValue:double", "alertNorm:double", "alertMax:double");
                foreach (var a in Alerts(Entity(p, name.Substring(11, name.Length - 24) + "Id")))
                    t.Rows.Add(1, version, a.Key, a.Value, a.Value / 3, 3.0);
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
                        t = CaseBook.Columns("OPHistory", "VersionID:int", "Date:date", "m_newTotalCases:int", "m_closedTotal:int");
                        CmCase[] cases = Cases(Get(p, "operationProgram")).ToArray();
                        t.Rows.Add(1, version, cases.Length, cases.Count(c => !CaseBook.IsOpen(c)));
                        break;
                    case "sp_Hist_Get_Project_TopN":
                        t = CaseBook.Columns("ProjectNumber", "ProjectNumber:int");
                        t.Rows.Add(Projects(p).Count());
                        break;
                    case "sp_Hist_Get_Project_TopN_Lst":
                    case "sp_Hist_Get_ProjectNameLst":
                        t = Named("Projects", "Project", Projects(p));
                        break;
                    case "sp_Hist_Get_ContractNameLst":
                        t = Named("Contracts", "Contract", Contracts(p));
                        break;
                    case "sp_Hist_Get_ProjectHistory":
                    case "sp_Hist_Get_ContractHistory":
                        BO e = Entity(p, name.Contains("Contract") ? "ContractID" : "ProjectID");
                        t = CaseBook.Columns("History", "VersionID:int", "Date:date", "Property", "Value");
                        if (e != null)
                            foreach (var kv in e.Properties)
                                t.Rows.Add(1, version, kv.Key, Convert.ToString(kv.Value));
                        break;
                    case "sp_Hist_Get_ProjectDateLst":
                    case "sp_Hist_Get_ContractDateLst":
                        t = CaseBook.Columns("Dates", "VersionID:int", "Date:date");
                        if (Entity(p, name.Contains("Contract") ? "ContractID" : "ProjectID") != null)
                            t.Rows.Add(1, version);
                        break;
                    case "sp_GetNewsBroadcastByMS":
                        // the news of a member state: the cases on its entities
                        string[] ms = Get(p, "msList").Split(',');
                        t = CaseBook.Columns("News", "Id", "Ms", "Message", "StartDate:date", "EndDate:date");
                        t.Columns["Id"].DataType = typeof(long);
                        foreach (CmCase c in Store.Cases.Where(c => c.TargetBoEntity != null && ms.Contains(Value(c.TargetBoEntity, "COUNTRY"))))
                            t.Rows.Add((long)c.CaseId, Value(c.TargetBoEntity, "COUNTRY"), c.LatestCaseInfo.CaseInfoTitle, c.CreatedDate.Value.DateTime, c.CreatedDate.Value.DateTime.AddDays(30));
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

        /// <summary>The entity's numeric and enumerated properties, as its alerts.</summary>
        static IEnumerable<KeyValuePair<string, double>> Alerts(BO b)
        {
            if (b == null)
                yield break;
            foreach (var kv in b.Properties)
                if (kv.Value is int || kv.Value is double || kv.Value is float || kv.Value is long)
                    yield return new KeyValuePair<string, double>(kv.Key, Convert.ToDouble(kv.Value));
        }

        static IEnumerable<CmCase> Cases(string opid)
        {
            return Store.Cases.Where(c => string.IsNullOrEmpty(opid) || c.OpProgId == opid);
        }

        static IEnumerable<BO> Projects(Dictionary<string, string> p)
        {
            return Cases(Get(p, "OPID")).Where(c => c.TargetBoEntity != null).Select(c => (BO)Store.Entity(c.TargetBoEntity.ID) ?? c.TargetBoEntity).Distinct();
        }

        static IEnumerable<BO> Contracts(Dictionary<string, string> p)
        {
            BO project = Entity(p, "ProjectID");
            return project == null ? new BO[0] : Graph.Around(null, new[] { project.ID }, Com.Sydevan.GET.BusinessLayer.BusinessObjects.BORole.Any)
                .Select(r => r.SourceID == project.ID ? r.DestEntity : r.SourceEntity).Distinct().Cast<BO>();
        }

        static DataTable Named(string table, string kind, IEnumerable<BO> bos)
        {
            DataTable t = CaseBook.Columns(table, kind + "ID:int", kind + "Name");
            foreach (BO b in bos)
                t.Rows.Add(b.ID, b.Name);
            return t;
        }
    }
}
