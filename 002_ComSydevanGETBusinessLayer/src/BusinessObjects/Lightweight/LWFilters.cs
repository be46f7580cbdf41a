/*
 * Converts business filters (BOFilter with its tree of BOFilterNode) into flat lightweight objects
 * marked for DataContract and Json.NET serialization, and rebuilds business filters from them.
 * LWFilter.From copies the header fields and sort criteria, then hands the root condition to
 * LWFilterNode.From, which dispatches on node kind and recurses through boolean subnodes. The
 * reverse path looks up the BODef by botypename in BODictionary and binds every atomic node's
 * ptyname against that definition, with the isatomic flag choosing which rebuild runs. Several
 * branches return null instead of throwing when input is missing, empty or can't be resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Runtime.Serialization;
using Newtonsoft.Json;
namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Lightweight
{
    [Serializable]
    [DataContract]
    public class LWFilterNode : ILWFilterNode
    {
        public LWFilterNode()
        {
            isatomic = false;
            // The base constructor leaves an empty, non-atomic node, so a default instance
            // converts back to null through FromLWBoolean rather than failing.
            subnodes = new List<LWFilterNode>().ToArray();
            values = new List<object>().ToArray();
        }

        /// <summary>
        /// IsReference makes Json.NET write $id/$ref references for the recursive subnodes, and
        /// ReferenceLoopHandling.Ignore skips a looping reference instead of throwing.
        /// </summary>
        [JsonProperty(ReferenceLoopHandling = ReferenceLoopHandling.Ignore, IsReference = true)]
        [DataMember]
        public LWFilterNode[] subnodes { get; set; }

        [DataMember]
        [JsonProperty]
        public object[] values { get; set; }

        /// <summary>
        /// Selects the rebuild path in From(BODef, LWFilterNode): true goes to FromLWAtomic, which
        /// reads op, ptyname and values; false goes to FromLWBoolean, which reads op1 and subnodes.
        /// </summary>
        [JsonProperty]
        [DataMember]
        public bool isatomic { get; set; }

        [JsonProperty]
        [DataMember]
        public AtomicOperatorEnum op { get; set; }

        [DataMember]
        [JsonProperty]
        public CombinationOperatorEnum op1 { get; set; }

        [JsonProperty]
        [DataMember]
        public string ptyname { get; set; }

        /// <summary>
        /// Any node that isn't a BOAtomicFilterNode is cast to BOBooleanFilterNode, so another node
        /// subclass throws InvalidCastException here; a null node passes the cast and FromBoolean
        /// returns null for it.
        /// </summary>
        public LWFilterNode From(BOFilterNode node)
        {
            if (node is BOAtomicFilterNode)
            {
                return new LWAtomicFilterNode().FromAtomic((BOAtomicFilterNode)node);
            }
            return new LWBooleanFilterNode().FromBoolean((BOBooleanFilterNode)node);
        }

        public BOFilterNode From(BODef def, LWFilterNode lwnode)
        {
            // A null input is replaced by a default node, which is non-atomic with no subnodes, so
            // FromLWBoolean returns null for it.
            lwnode = lwnode == null ? new LWFilterNode() : lwnode;
            if (lwnode.isatomic)
            {
                return new LWAtomicFilterNode().FromLWAtomic(def, lwnode);
            }
            return new LWBooleanFilterNode().FromLWBoolean(def, lwnode);
        }
    }

    [Serializable]
    [DataContract]
    public class LWAtomicFilterNode : LWFilterNode
    {
        /// <summary>
        /// Backs the hidden isatomic member. The base constructor runs first and sets the base
        /// isatomic to false; this constructor then sets this field to true, so the two members
        /// differ on a fresh instance.
        /// </summary>
        private bool _isatomic;

        public LWAtomicFilterNode()
        {
            _isatomic = true;
            values = new List<object>().ToArray();
        }

        /// <summary>
        /// These members hide the base ones with new, so a reference typed as LWFilterNode reads
        /// and writes the base op, ptyname and values, not these; FromAtomic fills only these
        /// hidden members.
        /// </summary>
        [DataMember]
        public new AtomicOperatorEnum op { get; set; }

        [DataMember]
        public new string ptyname { get; set; }

        [DataMember]
        public new object[] values { get; set; }

        public LWAtomicFilterNode FromAtomic(BOAtomicFilterNode node)
        {
            if (node == null)
            {
                return null;
            }
            return new LWAtomicFilterNode() { ptyname = node.Property.Name, op = node.Operator, values = node.Values };
        }

        /// <summary>
        /// Binds ptyname only through def.Properties, with no special case for ID, SrcID or DestID,
        /// and returns null when the name is empty or not found. The node is built with the
        /// no-value constructor and its values are set through the Values property, so the range
        /// check of the array constructor does not run.
        /// </summary>
        public BOAtomicFilterNode FromLWAtomic(BODef def, LWFilterNode lwnode)
        {
            if (lwnode == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(lwnode.ptyname))
            {
                return null;
            }
            BOAtomicFilterNode result = null;
            if (def.Properties.ContainsKey(lwnode.ptyname))
            {
                result = new BOAtomicFilterNode(def.Properties[lwnode.ptyname], lwnode.op);
                // An empty values array becomes null; otherwise the values are copied into a new
                // array, e.g. { 3, 5 } gives a separate two-element array holding the same
                // objects.
                result.Values = lwnode.values.Length > 0 ? new object[lwnode.values.Length] : null;
                if (result.Values != null && result.Values.Any())
                {
                    lwnode.values.CopyTo(result.Values, 0);
                }
            }
            return result;
        }

        [DataMember]
        public new bool isatomic
        {
            get
            {
                return _isatomic;
            }
            set
            {
                _isatomic = value;
            }
        }
    }

    [Serializable]
    [DataContract]
    public class LWBooleanFilterNode : LWFilterNode
    {
        private bool _isatomic;

        public LWBooleanFilterNode()
        {
            subnodes = new List<LWFilterNode>().ToArray();
            _isatomic = false;
        }

        [DataMember]
        public new CombinationOperatorEnum op1 { get; set; }

        [DataMember]
        public new LWFilterNode[] subnodes { get; set; }

        /// <summary>
        /// Returns null for a null node or one with no child nodes. Each child converts through
        /// LWFilterNode.From, recursing to any depth, and the results go into the hidden op1 and
        /// subnodes members.
        /// </summary>
        public LWBooleanFilterNode FromBoolean(BOBooleanFilterNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (node.Nodes == null || node.Nodes.Length == 0)
            {
                return null;
            }
            LWBooleanFilterNode result = new LWBooleanFilterNode();
            result.op1 = node.Operator;
            LWFilterNode[] nodes = new LWFilterNode[node.Nodes.Length];
            for (int i = 0; i < nodes.Length; ++i)
            {
                nodes[i] = new LWFilterNode().From(node.Nodes[i]);
            }
            result.subnodes = nodes;
            return result;
        }

        /// <summary>
        /// Returns null when def, node or its subnodes are missing. Each subnode is rebuilt through
        /// From(def, subnode) and added in order, so a child that converts to null, such as an
        /// atomic node whose ptyname isn't in def, is still passed to Add.
        /// </summary>
        public BOBooleanFilterNode FromLWBoolean(BODef def, LWFilterNode node)
        {
            if (def == null)
            {
                return null;
            }
            if (node == null)
            {
                return null;
            }
            if (node.subnodes == null || node.subnodes.Length == 0)
            {
                return null;
            }
            BOBooleanFilterNode result = new BOBooleanFilterNode(node.op1);
            foreach (LWFilterNode subnode in node.subnodes)
            {
                result.Add(new LWFilterNode().From(def, subnode));
            }
            return result;
        }

        [DataMember]
        public new bool isatomic
        {
            get
            {
                return _isatomic;
            }
            set
            {
                _isatomic = value;
            }
        }
    }

    [Serializable]
    [DataContract]
    public class LWFilter
    {
        /// <summary>
        /// Chaining to the parameterless constructor first creates the empty sorts list; a null
        /// root is then replaced by an empty node.
        /// </summary>
        public LWFilter(LWFilterNode filterNode)
            : this()
        {
            rootcond = filterNode == null ? new LWFilterNode() : filterNode;
        }

        public LWFilter()
        {
            sorts = new List<LWSort>();
            rootcond = new LWFilterNode();
        }

        [DataMember]
        [JsonProperty]
        public string botypename { get; set; }

        [JsonProperty]
        [DataMember]
        public int id { get; set; }

        [DataMember]
        [JsonProperty]
        public bool mustsave { get; set; }

        [DataMember]
        [JsonProperty]
        public string name { get; set; }

        [DataMember]
        [JsonProperty]
        public LWFilterNode rootcond { get; set; }

        [DataMember]
        [JsonProperty]
        public List<LWSort> sorts { get; set; }

        [DataMember]
        [JsonProperty]
        public int sorttop { get; set; }

        /// <summary>
        /// Copies id, name, save flag, type name and TopRecords (as sorttop), converts the root
        /// condition when present and keeps only sort criteria that LWSort.From turns into non-null
        /// values. Returns null for a null filter.
        /// </summary>
        public static LWFilter From(BOFilter filter)
        {
            if (filter == null)
            {
                return null;
            }
            LWFilter result = new LWFilter();
            result.id = filter.FilterId;
            result.name = filter.FilterName;
            result.mustsave = filter.MustSave;
            result.botypename = filter.BOType.Name;
            result.sorttop = filter.TopRecords;
            if (filter.RootCondition != null)
            {
                result.rootcond = new LWFilterNode().From(filter.RootCondition);
            }
            result.sorts.Clear();
            if (filter.Sorts != null && filter.Sorts.Any())
            {
                foreach (BOFilterSortCriterion criterion in filter.Sorts)
                {
                    LWSort sort = LWSort.From(criterion);
                    if (sort != null)
                    {
                        result.sorts.Add(sort);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when the type name is missing or BODictionary has no definition for it.
        /// With no sorts the filter is returned right after the root condition is rebuilt;
        /// otherwise each sort is bound to def and non-null criteria are added in list order.
        /// </summary>
        public static BOFilter From(LWFilter filter)
        {
            if (filter == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(filter.botypename))
            {
                return null;
            }
            BODef def = BODictionary.GetBODef(filter.botypename);
            if (def == null)
            {
                return null;
            }
            BOFilter result = new BOFilter(def, filter.id, filter.name);
            result.MustSave = filter.mustsave;
            result.TopRecords = filter.sorttop;
            // The definition is cast to BOEntityDef, so a type name that resolves to another kind
            // of BODef throws InvalidCastException here.
            result.BOType = (BOEntityDef)def;
            if (filter.rootcond != null)
            {
                result.RootCondition = new LWFilterNode().From(def, filter.rootcond);
            }
            if (filter.sorts == null || filter.sorts.Count == 0)
            {
                return result;
            }
            foreach (LWSort sort in filter.sorts)
            {
                BOFilterSortCriterion criterion = LWSort.From(def, sort);
                if (criterion != null)
                {
                    result.AddSort(criterion);
                }
            }
            return result;
        }
    }
}
