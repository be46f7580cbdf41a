/*
 * Reduces DataGraph size in two ways: PrepareHierarchical levels a graph and optionally aggregates
 * it into a new DataGraph, and Compact2 replaces groups of leaves sharing the exact same parents
 * with one placeholder vertex wired to those parents. ElementsCommon intersects two collections by
 * hash code, and the nested list type gives parent sets value equality so they can key a grouping
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.Business;
using Com.Sydevan.GET.Business.Graph.GraphInterface;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
    public class CompactGraph
    {
      public  DataGraph datagraph;
      
        public CompactGraph()
        {
        }
        public CompactGraph(DataGraph datagraph)
        {
            this.datagraph = datagraph;
        }
        public static List<T> ElementsCommon<T>(ICollection<T> list1, ICollection<T> list2)
        {
            // Returning here ensures both queues hold an element before the first Dequeue calls
            // below.
            if (list1.Count == 0 || list2.Count == 0)
                return new List<T>();

            NGenerics.DataStructures.Queues.PriorityQueue<T> pq1 = new NGenerics.DataStructures.Queues.PriorityQueue<T>(NGenerics.DataStructures.Queues.PriorityQueueType.Minimum);
            NGenerics.DataStructures.Queues.PriorityQueue<T> pq2 = new NGenerics.DataStructures.Queues.PriorityQueue<T>(NGenerics.DataStructures.Queues.PriorityQueueType.Minimum);

            // Both queues yield items by ascending hash code, so the loop is a merge walk: for
            // hashes {1,3,5} and {3,4}, second starts at 3, 1 is skipped, 3 matches and is kept,
            // and for 5 the walk moves to 4, empties pq2 and stops without a match.
            foreach (T entity in list1)
                pq1.Add(entity, entity.GetHashCode());

            foreach (T entity in list2)
                pq2.Add(entity, entity.GetHashCode());

            List<T> list = new List<T>();

            int first, second;
            pq2.Dequeue(out second);

            do
            {
                T entity = pq1.Dequeue(out first);

                while (second < first && pq2.Count > 0)
                    pq2.Dequeue(out second);

                // Only hash codes are compared, and second is not consumed on a match, so repeated
                // hashes in list1 are each kept.
                if (first == second)
                    list.Add(entity);
            }
            while (pq1.Count > 0);

            return list;
        }
        public DataGraph PrepareHierarchical(DataGraph _datGraph1, int _numPass, int _numLevel, int _numNodes, bool _aggregateAround, bool _multipleParents, bool _aggregation)
        {
            // Works on the given graph itself: levels and aggregation marks are set on it, and
            // only the result of aggregatedGraph is a new graph.
            DataGraph datGraph2 = _datGraph1;

            LevelGraph lv = new LevelGraph(datGraph2);
            lv.level();
           
            AggregateGraph ag = new AggregateGraph(datGraph2);
            // These setters ignore zero or negative values, keeping the defaults: no iteration
            // cap, every level in scope and a size floor of 1.
            ag.iterations = _numPass;
            ag.scope = _numLevel;
            ag.size = _numNodes;
            ag.aggregateAround = _aggregateAround;
            ag.multipleParents = _multipleParents;
            if (_aggregation == true)
                ag.aggregate();

            return ag.aggregatedGraph();

           
        }
        public void Compact2(bool freezeCarr)
        {
            HashList<CustomSortedList<LVertex>, LVertex> dicExactEntity = new HashList<CustomSortedList<LVertex>, LVertex>();
            
                foreach (LVertex current in datagraph.Vertices)
                {
                    // Zero Degree marks a leaf; its partners over incident edges that are not
                    // among its own emanating edges form its parent set, and leaves with no such
                    // partner are not grouped.
                    if (current.Degree == 0)
                    {
                        var d = new CustomSortedList<LVertex>();
                        foreach (var i in current.IncidentEdges)
                        {
                            if (!current.EmanatingEdges.Contains(i))
                            {
                                var x = (LVertex) i.GetPartnerVertex(current);
                                d.Add(x);
                            }
                        }
                        if (d.Count > 0)
                            dicExactEntity.Add(d, current);
                    }
                }
                int cpt = 0;
                int inc = -1;
                IList<LVertex> v;
                foreach (var key in dicExactEntity.Keys)
                {
                    // Only groups with two or more parents and two or more leaves are replaced.
                    // Example: leaves a, b, c each under {P, Q} are removed and become one vertex
                    // labelled carrousel 0 3, with edges from P and from Q.
                    if (key.Count > 1)
                    {
                        dicExactEntity.TryGetValue(key, out v);
                        if (v.Count > 1)
                        {
                            foreach (var l in v)
                                datagraph.RemoveVertex(l);
                            // for the experiment freeze the carrousel, don't move it
                            var g = new AVertex(new VEntity("carrousel " + cpt++ + " " + v.Count, inc--));
                            datagraph.AddVertex(g);
                            g.frozen = freezeCarr;
                            foreach (var current in key)
                            {
                                var e = new LEdge(current, g, 0, true, null);
                                datagraph.AddEdge((IEdge)e);
                            }


                        }
                    }
                }
           
        }

        class CustomSortedList<T> : SortedList<T>
            where T : Vertex<VEntity>
        {
            public override bool Equals(object obj)
            {
                // Equality compares the parent IDs themselves, so only identical parent sets are grouped together.
                var other = obj as CustomSortedList<T>;
                return other != null && other.Count == Count
                    && new HashSet<int>(this.Select(x => x.Data.ID)).SetEquals(other.Select(x => x.Data.ID));
            }

            public override int GetHashCode()
            {
                // XOR of the IDs does not depend on element order; IDs 3 and 5 give 6.
                int result = 0;

                foreach (var variable in this)
                {
                    result = result ^ variable.Data.ID;
                }

                return result;
            }
        }

    }
}
