/*
 * Checks that SpringLayMulti keeps the nodes of small undirected graphs apart. After
 * CreateGraphSkeleton and either RunMultiSpringLayFR or ReShuffle, no two positions read back
 * through Results may be within 0.1 of each other.
 */
using System.Linq;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout;
using NGenerics.DataStructures.General;
using Xunit;

namespace GET.Tests.Graph
{
    public class SpringLayoutTests
    {
        [Fact]
        public void RunMultiSpringLayFR_GivesEveryNodeItsOwnPlace()
        {
            var g = new Graph<NodeDir>(false);
            var ring = Enumerable.Range(0, 6).Select(i => g.AddVertex(new NodeDir())).ToList();
            for (int i = 0; i < ring.Count; i++)
                g.AddEdge(ring[i], ring[(i + 1) % ring.Count]);
            var lay = new SpringLayMulti();
            lay.CreateGraphSkeleton(g);
            lay.RunMultiSpringLayFR();
            var pos = lay.Results().Select(n => n.Orig).ToList();
            for (int i = 0; i < pos.Count; i++)
                for (int j = i + 1; j < pos.Count; j++)
                    Assert.True(new Vector3D(pos[i], pos[j]).Length > 0.1);
        }

        [Fact]
        public void ReShuffle_TakesNodesLyingOnAStraightLine()
        {
            var g = new Graph<NodeDir>(false);
            // Five nodes start at x = 0 to 4 on one axis and are linked in a chain. ReShuffle must
            // still leave every pair at least 0.1 apart.
            var line = Enumerable.Range(0, 5).Select(i => g.AddVertex(new NodeDir { Orig = new Vector3D(i, 0, 0) })).ToList();
            for (int i = 0; i + 1 < line.Count; i++)
                g.AddEdge(line[i], line[i + 1]);
            var lay = new SpringLayMulti();
            lay.CreateGraphSkeleton(g);
            lay.ReShuffle();
            var pos = lay.Results().Select(n => n.Orig).ToList();
            for (int i = 0; i < pos.Count; i++)
                for (int j = i + 1; j < pos.Count; j++)
                    Assert.True(new Vector3D(pos[i], pos[j]).Length > 0.1);
        }
    }
}
