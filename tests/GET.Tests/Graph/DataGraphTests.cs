/*
 * Tests the ownership-graph algorithms on small hand-built DataGraphs: levels around a central
 * node, offspring counts when there is a cycle, loading an empty group, compacting and folding
 * leaves, and the largest clique of a plain NGenerics graph. The helpers add vertices with IDs 1,
 * 2 and so on in the order given, and owner-to-owned edges with a weight.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm;
using NGenerics.DataStructures.General;
using Xunit;

namespace GET.Tests.Graph
{
    public class DataGraphTests
    {
        // X owns P; P owns A and B; A owns C. P is the central node.
        private static DataGraph Group(out Dictionary<string, LVertex> v)
        {
            var g = new DataGraph();
            v = new Dictionary<string, LVertex>();
            foreach (var name in new[] { "X", "P", "A", "B", "C" })
                g.AddVertex(v[name] = new LVertex(new VEntity(name, v.Count + 1)));
            // Owner first, owned second, with the weight of the holding.
            g.AddEdge(v["X"], v["P"], 0.7, null);
            g.AddEdge(v["P"], v["A"], 0.6, null);
            g.AddEdge(v["P"], v["B"], 0.5, null);
            g.AddEdge(v["A"], v["C"], 0.9, null);
            // ID 2 is P.
            g.centralNodeId = 2;
            return g;
        }

        [Fact]
        public void Level_PutsOwnersAboveAndHoldingsBelowTheCentre()
        {
            Dictionary<string, LVertex> v;
            var g = Group(out v);
            new LevelGraph(g).level();
            // P is at 0, its owner X one above at 1, its holdings A and B at -1, and C, held by A,
            // at -2.
            Assert.Equal(new[] { 1, 0, -1, -1, -2 }, new[] { "X", "P", "A", "B", "C" }.Select(n => v[n].Data.level));
            // Four levels, from 1 down to -2; levelling leaves all four edges in place.
            Assert.Equal(4, g.levelCount);
            Assert.Equal(4, g.Edges.Count);
        }

        [Fact]
        public void SetNbOffspring_CutsTheWeakestLinkOfACycleAndPutsItBack()
        {
            Dictionary<string, LVertex> v;
            var g = Group(out v);
            // Closes the cycle P, A, C, P with the weakest weight of the cycle.
            g.AddEdge(v["C"], v["P"], 0.1, null);
            g.SetNbOffspring();
            // With C to P cut, X owns four below it, P three, A one, and B and C none.
            Assert.Equal(new[] { 4, 3, 1, 0, 0 }, new[] { "X", "P", "A", "B", "C" }.Select(n => v[n].Data.NbOffspring));
            // The cut edge is back: five edges and the cycle again.
            Assert.Equal(5, g.Edges.Count);
            Assert.True(g.IsCyclic());
        }

        [Fact]
        public void Load_AGroupWithNoCompaniesGivesAnEmptyGraph()
        {
            var g = new DataGraph();
            g.load(new BOEntityList(), new BORelationList(), null);
            Assert.Equal(0, g.Vertices.Count);
            // With no companies there is no central node, and int.MinValue is kept.
            Assert.Equal(int.MinValue, g.centralNodeId);
        }
    }

    public class AggregateGraphTests
    {
        // One vertex per letter of names, in that order, and for each pair "xy" an edge from x to y.
        private static DataGraph Build(string names, out Dictionary<char, LVertex> v, params string[] edges)
        {
            var g = new DataGraph();
            v = new Dictionary<char, LVertex>();
            foreach (char c in names)
                g.AddVertex(v[c] = new LVertex(new VEntity(c.ToString(), v.Count + 1)));
            foreach (var e in edges)
                g.AddEdge(v[e[0]], v[e[1]], 0.5, null);
            return g;
        }

        [Fact]
        public void PrepareHierarchical_LeavesTheGraphWholeWhenItsOnlyLeafHasTwoParents()
        {
            Dictionary<char, LVertex> v;
            // C owns A and B, which both own D: D alone is on the lowest level and may not fold.
            var g = Build("CABD", out v, "CA", "CB", "AD", "BD");
            g.centralNodeId = 1;
            // All four vertices remain after the preparation.
            Assert.Equal(4, new CompactGraph().PrepareHierarchical(g, 1, 1, -1, false, false, true).Vertices.Count);
        }

        [Fact]
        public void Aggregate_FoldsALeafWhenEveryLevelIsAboveZero()
        {
            Dictionary<char, LVertex> v;
            var g = Build("RL", out v, "RL");
            // Levels set by hand, both above zero.
            v['R'].Data.level = 1;
            v['L'].Data.level = 2;
            new AggregateGraph(g).aggregate();
            // L is folded into R, its only owner.
            Assert.Same(v['R'], v['L'].aggregator);
        }

        [Fact]
        public void Aggregate_FoldsOneLayerOfLeavesPerIteration()
        {
            Dictionary<char, LVertex> v;
            // No levels are assigned, so every node is a candidate; B, the leaf, folds and A stays.
            var ag = new AggregateGraph(Build("RAB", out v, "RA", "AB")) { iterations = 1 };
            ag.aggregate();
            // Three vertices less the folded leaf B leave two.
            Assert.Equal(2, ag.currentGraphSize);
        }
    }

    public class MaxCliqueTests
    {
        [Fact]
        public void MaxClic_FindsTheFourClique()
        {
            // Undirected, so each edge joins its two vertices both ways.
            var g = new Graph<string>(false);
            var v = "abcdef".Select(c => g.AddVertex(c.ToString())).ToList();
            // Every pair of a, b, c and d is joined: six edges making a four-clique, then d to e
            // and e to f as a tail.
            for (int i = 0; i < 4; i++)
                for (int j = i + 1; j < 4; j++)
                    g.AddEdge(v[i], v[j]);
            g.AddEdge(v[3], v[4]);
            g.AddEdge(v[4], v[5]);
            // The clique's names are sorted and joined so the check ignores the order found.
            Assert.Equal("abcd", string.Concat(MaxClique.MaxClic(g).Select(x => x.Data).OrderBy(x => x)));
        }
    }
}
