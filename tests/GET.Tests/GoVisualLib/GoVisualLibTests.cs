/*
 * Checks drawing in GoVisualLib: VisualOperation's layered layout of a DataGraph, the count label
 * on an aggregated GoNodeH, and ViewGraphForce's force layout and its incremental redraw. Graphs
 * are built in memory from Company entities whose display format is a short name. Only the GoView
 * document is inspected, and nothing is shown on screen.
 */
using System.Linq;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using GoVisualLib;
using GoVisualLib.Classes;
using NGenerics.DataStructures.General;
using Northwoods.Go;
using Xunit;

namespace GET.Tests.GoVisualLib
{
    public class GoVisualLibTests
    {
        private static BOEntity Entity(string name, int id)
        {
            // Each entity gets its own "Company" definition, whose display format string is the
            // given name.
            return new BOEntity(new BOEntityDef("Company") { DisplayFormatString = name }, id);
        }

        [Fact]
        public void VisualOperation_RenderLayout_PutsNodesOnTheirLevels()
        {
            var g = new DataGraph();
            // v0, v1 and v2 get levels 4, 3 and 3 and ids 1, 2 and 3, from their position in the
            // list plus one.
            var v = new[] { 4, 3, 3 }.Select((level, i) => new AVertex(new VEntity(Entity("N" + i, i + 1)) { level = level })).ToList();
            v.ForEach(g.AddVertex);
            // an owner is a level above what it owns (LevelGraph), and the higher layers are drawn first, from the top;
            // v2 -> v0 runs against the levels: the levels, not the links, decide the layers.
            g.AddEdge(v[0], v[1], 1, null);
            g.AddEdge(v[2], v[0], 1, null);
            var view = new GoView();

            var layout = new VisualOperation().RenderLayout(g, view, null);

            // Matches each vertex to its drawn node by id, and Single requires exactly one node
            // per vertex.
            var n = v.Select(x => view.Document.OfType<GoNodeH>().Single(h => h.id == x.Data.ID)).ToList();
            // Level 4 puts v0 on layer 1 and the two level-3 nodes on layer 0. Layer 0 is drawn
            // lower: v1 starts below v0's bottom edge and shares its top with v2, and the two do
            // not overlap.
            Assert.Equal(new[] { 1, 0, 0 }, n.Select(x => layout.Network.FindNode(x).Layer));
            Assert.True(n[1].Top > n[0].Bottom && n[1].Top == n[2].Top);
            Assert.False(n[1].Bounds.IntersectsWith(n[2].Bounds));
        }

        [Fact]
        public void GoNodeH_ShowsHowManyVerticesItAggregates()
        {
            var inner = new[] { new AVertex(new VEntity(Entity("B", 2))), new AVertex(new VEntity(Entity("C", 3))) };
            // The node wraps A and carries two inner vertices, so it counts as aggregated and
            // shows a text of "2".
            var node = new GoNodeH(Entity("A", 1), inner, new NodeTemplate());

            Assert.True(node.IsAggregated);
            Assert.Contains(node.OfType<GoText>(), t => t.Text == "2");
        }

        /// <summary>A star: the first entity linked to each of the others.</summary>
        private static Graph<MEntity> Star(params int[] ids)
        {
            // false makes the graph undirected.
            var g = new Graph<MEntity>(false);
            var v = ids.Select(i =>
            {
                var m = new MEntity(i);
                m.AddEntity(Entity("E" + i, i));
                return g.AddVertex(m);
            }).ToList();
            // Star(0, 1, 2, 3) therefore has three edges, all from vertex 0.
            foreach (var x in v.Skip(1)) g.AddEdge(v[0], x);
            return g;
        }

        [Fact]
        public void ViewGraphForce_RenderLayout_SpreadsEveryNode()
        {
            var view = new ViewGraphForce { graph = Star(0, 1, 2, 3) };

            view.RenderLayout(false);

            var nodes = view.Document.OfType<GoNodeF>().ToList();
            Assert.Equal(4, nodes.Count);
            // Checks all six pairs of the four nodes for overlapping bounds.
            for (int i = 0; i < 4; i++)
                for (int j = i + 1; j < 4; j++)
                    Assert.False(nodes[i].Bounds.IntersectsWith(nodes[j].Bounds));
        }

        [Fact]
        public void ViewGraphForce_RenderLayoutDiff_KeepsOnlyTheNewGraph()
        {
            var view = new ViewGraphForce { graph = Star(0, 1, 2, 3) };
            view.RenderLayout(false);

            // The new star drops 1, 2 and 3 and adds 9. After the diff, only nodes 0 and 9 and
            // their single edge may remain.
            view.graph = Star(0, 9);
            view.RenderLayoutDiff();

            Assert.Equal(new[] { 0, 9 }, view.Document.OfType<GoNodeF>().Select(n => n.m.Id).OrderBy(i => i));
            Assert.Single(view.Document.OfType<GoEdgeF>());
        }

        [Fact]
        public void ViewGraphForce_RenderLayoutDiff_DrawsAKeptLinkOnce()
        {
            var view = new ViewGraphForce { graph = Star(0, 1, 2) };
            view.RenderLayout(false);

            // The link 0–1 exists in both stars, while 0–2 is replaced by 0–9. Two edges in total
            // means the kept link was not drawn a second time.
            view.graph = Star(0, 1, 9);
            view.RenderLayoutDiff();

            Assert.Equal(2, view.Document.OfType<GoEdgeF>().Count());
        }
    }
}
