// Stand-in for the GET server: the searches over the data file's entities and relations (filters, sorts, pages,
// neighbours, walks along relations) that the data service answers with.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GETServer
{
    public static class Graph
    {
        /// <summary>The entities, or the relations, of that type (its name as the dictionary finds it).</summary>
        public static IEnumerable<BO> OfType(string type)
        {
            string name = NameOf(type);
            return Store.Entities.Cast<BO>().Concat(Store.Relations).Where(b => b.TypeName == name);
        }

        /// <summary>The type's name as the dictionary finds it (it finds "COMPANY" as "Company"); the name itself when it
        /// finds none.</summary>
        static string NameOf(string type)
        {
            BODef def = string.IsNullOrEmpty(type) ? null : BODictionary.GetBODef(type);
            return def != null ? def.Name : type;
        }

        /// <summary>Whether the filter selects the object: an empty filter (or side of a relation filter) selects all.</summary>
        public static bool Selects(BOFilter f, BO b)
        {
            BORelationFilter rf = f as BORelationFilter;
            BORelation r = b as BORelation;
            if (rf != null && r != null && (rf.SourceFilter != null && !Selects(rf.SourceFilter, r.SourceEntity) || rf.TargetFilter != null && !Selects(rf.TargetFilter, r.DestEntity)))
                return false;
            return f.RootCondition == null || Selects(f.RootCondition, b);
        }

        /// <summary>Whether the node selects the object, as the client means its nodes: an Equal with several values selects
        /// any of them (Monitoring's selection by ids, a form's list of values).</summary>
        static bool Selects(BOFilterNode n, BO b)
        {
            BOAtomicFilterNode a = n as BOAtomicFilterNode;
            BOBooleanFilterNode c = n as BOBooleanFilterNode;
            if (a != null && a.Operator == AtomicOperatorEnum.Equal && a.Values != null && a.Values.Length > 1)
                return a.Values.Any(v => new BOAtomicFilterNode(a.Property, AtomicOperatorEnum.Equal, v).Match(b));
            if (c == null)
                return n.Match(b);
            if (c.Operator == CombinationOperatorEnum.Not)
                return !Selects(c.Nodes[0], b);
            return c.Operator == CombinationOperatorEnum.And ? c.Nodes.All(x => Selects(x, b)) : c.Nodes.Any(x => Selects(x, b));
        }

        /// <summary>What a filter selects, in the order of its sorts, at most its top count.</summary>
        public static List<BO> Match(BOFilter f)
        {
            IEnumerable<BO> q = OfType(f.BOType.Name).Where(b => Selects(f, b));
            IOrderedEnumerable<BO> sorted = null;
            foreach (BOFilterSortCriterion s in f.Sorts)
            {
                string p = s.SortProperty.Name;
                Func<BO, object> key = b => b.HasPropertyValue(p) ? b[p] : null;
                bool down = s.SortDirection == SortDirection.Descending;
                sorted = sorted == null ? (down ? q.OrderByDescending(key) : q.OrderBy(key)) : (down ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
            }
            q = sorted ?? q.OrderBy(b => b.ID);
            return (f.TopRecords > 0 ? q.Take(f.TopRecords) : q).ToList();
        }

        /// <summary>A copy of the object with only the asked properties (all when none are asked).</summary>
        public static BO Project(BO b, string[] properties)
        {
            if (properties == null || properties.Length == 0)
                return b;
            BO copy;
            if (b is BORelation)
            {
                BORelation r = (BORelation)b;
                copy = new BORelation((BORelationDef)r.Type, r.ID, r.SourceEntity, r.DestEntity);
            }
            else
                copy = new BOEntity((BOEntityDef)b.Type, b.ID);
            copy.CaseID = b.CaseID;
            copy.CaseStatus = b.CaseStatus;
            foreach (string p in properties.Where(b.HasPropertyValue))
                copy.Properties[p] = b[p];
            return copy;
        }

        public static BO[] Project(IEnumerable<BO> bos, string[] properties)
        {
            return bos.Select(b => Project(b, properties)).ToArray();
        }

        /// <summary>The relations of that type (any type, under its first name, when empty) whose entity at the role (either
        /// end for Any) is one of the ids.</summary>
        public static IEnumerable<BORelation> Around(string type, IEnumerable<int> ids, BORole role)
        {
            HashSet<int> set = new HashSet<int>(ids ?? new int[0]);
            string name = NameOf(type);
            return Store.Relations.Where(r => (string.IsNullOrEmpty(name) ? !Store.OtherNames.Contains(r.TypeName) : r.TypeName == name)
                && (role != BORole.Dest && set.Contains(r.SourceID) || role != BORole.Source && set.Contains(r.DestID)));
        }

        /// <summary>Walks from the origins along the relations of the given types (any, under its first name, when none),
        /// depth steps at most, stopping at maxNodes entities; gives the entities reached and the relations walked.</summary>
        public static HashSet<int> Walk(IEnumerable<int> origins, ICollection<string> types, int depth, int maxNodes, List<BORelation> walked)
        {
            HashSet<int> reached = new HashSet<int>(origins);
            IEnumerable<int> front = reached.ToList();
            for (int step = 0; step < depth && front.Any(); step++)
            {
                List<int> next = new List<int>();
                foreach (BORelation r in Store.Relations.Where(r => types == null || types.Count == 0 ? !Store.OtherNames.Contains(r.TypeName) : types.Contains(r.TypeName)))
                {
                    bool s = front.Contains(r.SourceID), d = front.Contains(r.DestID);
                    if (!s && !d)
                        continue;
                    int other = s ? r.DestID : r.SourceID;
                    if (!reached.Contains(other))
                    {
                        if (reached.Count >= maxNodes)
                            continue;
                        reached.Add(other);
                        next.Add(other);
                    }
                    // a relation and its copy under another name are one relation: one id in a network
                    if (walked != null && !walked.Any(w => w.ID == r.ID))
                        walked.Add(r);
                }
                front = next;
            }
            return reached;
        }

        /// <summary>Relation types named in an expression such as "rel=A+B", "A>B", "A,B" or "A B" (as the dictionary names
        /// them; a name may hold a space, as "Legal Link" does).</summary>
        public static List<string> Names(string expr)
        {
            if (string.IsNullOrEmpty(expr))
                return new List<string>();
            return expr.Split(new[] { '+', '>', ',', ';', '/', '`', '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (s.Contains('=') ? s.Substring(s.IndexOf('=') + 1) : s).Trim())
                .SelectMany(s => BODictionary.GetRelationDef(s) != null ? new[] { s } : s.Split(' '))
                .Select(BODictionary.GetRelationDef).Where(d => d != null).Select(d => d.Name).ToList();
        }

        /// <summary>A "name=value" parameter of a parameter string, or the default.</summary>
        public static int Parm(string parms, string name, int dflt)
        {
            foreach (string p in (parms ?? "").Split('&', ';', '`'))
            {
                string[] kv = p.Split('=', ':');
                int v;
                if (kv.Length == 2 && kv[0].Trim() == name && int.TryParse(kv[1], out v))
                    return v;
            }
            return dflt;
        }
    }
}
