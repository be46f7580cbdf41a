/*
 * Checks that GraphConverter turns a three-company ownership chain into Go nodes and links, and
 * that a top-to-bottom hierarchical layout stacks those nodes by ownership. It also checks how the
 * KPI bar and the colour managers turn values into colours. Network builds the chain, Convert runs
 * the asynchronous conversion and blocks until it ends, and Node finds a converted node by its
 * display name. The three graph tests call Convert and then Node.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using GET.Tests.BusinessLayer;
using Northwoods.Go.Layout;
using Xunit;

namespace GET.Tests.ClientAppGraph
{
    public class GraphTests
    {
        // Holding owns Acme, Acme owns Sub; the nodes' levels are their depths, 0, 1 and 2.
        private static BONetwork<BOEntity> Network()
        {
            // Node ids run 1 to 3 and the third argument grows by ten per company (10, 20 and 30),
            // so Holding carries the 10 that the KPI test reads.
            var n = new[] { "Holding", "Acme", "Sub" }.Select((name, i) => new BONode<BOEntity>(i + 1, TestDictionary.NewCompany(i + 1, name, 10 * (i + 1))) { Level = i }).ToList();
            var owns = BODictionary.GetRelationDef("Owns");
            // Edge i links node i to node i+1, so edge 1 runs from Holding to the middle company
            // and edge 2 runs from it to Sub.
            var e = new[] { 0, 1 }.Select(i => new BOEdge<BORelation>(i + 1, new BORelation(owns, i + 1, n[i].Data, n[i + 1].Data), n[i], n[i + 1], true, 1f)).ToList();
            return new BONetwork<BOEntity>(0, null, 0, n.Cast<INetNode>(), e.Cast<INetEdge>());
        }

        /// <summary>Converts the network (these three companies by default) with the layout, as the graph tasks do.</summary>
        internal static GraphConverter Convert(IGoLayout layout, BONetwork<BOEntity> network = null)
        {
            var conv = new GraphConverter(network ?? Network()) { NodeConverter = new GETNodeConverter(), EdgeConverter = new GETEdgeConverter(), Layout = layout };
            // Both Done and Fail set the event, so a failed conversion ends the wait at once and
            // the Error check reports it, instead of the wait running out after 20 seconds.
            var done = new ManualResetEvent(false);
            conv.Done += (s, a) => done.Set();
            conv.Fail += (s, a) => done.Set();
            conv.ConvertAsync();
            Assert.True(done.WaitOne(20000));
            Assert.Null(conv.Error);
            return conv;
        }

        private static GoEntityNode Node(GraphConverter conv, string name)
        {
            // Single throws when no node or more than one node has the name, so display names in
            // the network must be unique.
            return conv.Document.OfType<GoEntityNode>().Single(x => x.Entity.DisplayName == name);
        }

        [Fact]
        public void ConverterTurnsEntitiesIntoNodesAndRelationsIntoLinksBetweenThem()
        {
            var conv = Convert(null);

            Assert.Equal(3, conv.Document.OfType<GoEntityNode>().Count());
            var links = conv.Document.OfType<GoRelationEdge>().ToList();
            Assert.Equal(2, links.Count);
            // The links are expected in the order the edges were given: edge 1, then edge 2.
            Assert.Same(Node(conv, "Holding"), links[0].FromNode);
            Assert.Same(Node(conv, "Acme"), links[0].ToNode);
            Assert.Same(Node(conv, "Sub"), links[1].ToNode);
        }

        [Fact]
        public void HierarchicalLayoutPutsOwnersAboveWhatTheyOwn()
        {
            var layout = new GoLayoutHierarchical { DirectionOption = GoLayoutDirection.TopToBottom };
            Convert(layout);
            // a second run with the same layout (the graph window's Apply, its history) lays out the new document
            var conv = Convert(layout);

            float[] y = new[] { "Holding", "Acme", "Sub" }.Select(name => Node(conv, name).Center.Y).ToArray();
            // Y grows downward, so owners above what they own means Y strictly rises from Holding
            // to Sub; on failure the message prints the three values.
            Assert.True(y[0] < y[1] && y[1] < y[2], string.Join(" ", y));
        }

        [Fact]
        public void AKPIChartWithoutAColourManagerShowsTheNormalizedValueInSteelBlue()
        {
            GoEntityNode holding = Node(Convert(null), "Holding");
            // the turnover on a scale of 0 to 100: Holding's 10 fills a tenth of the bar
            holding.UpdateKPIChart(new BOPropertyDef("Turnover", new BOTypeDef("Percent", 0d, 100d)), null);

            GoBarChart bar = (GoBarChart)typeof(GoEntityNode).GetProperty("KPIBarChart", Reflect.Any).GetValue(holding);
            Assert.True(bar.Visible);
            // A value of 10 on a 0 to 100 scale normalizes to (10 - 0) / (100 - 0) = 0.1, compared
            // to three decimals.
            Assert.Equal(0.1f, bar.Value, 3);
            Assert.Equal(Color.SteelBlue, ((SolidBrush)bar.JaugeBrush).Color);
        }

        [Fact]
        public void ColourManagersMapValuesToTheirGradientOrPalette()
        {
            var def = TestDictionary.Company;
            var gradient = new GradientColorManager(def, new float[] { 0, 50, 100 }, new[] { Color.Red, Color.Yellow, Color.Green }, Color.LightGray);
            // 25 lies halfway between the stops 0 and 50, so red (255, 0, 0) and yellow (255, 255,
            // 0) blend to a green of 127.5, expected as 128. 150 lies past the last stop and is
            // expected to take green, and null takes the light-grey default.
            Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), gradient[25].ToArgb());
            Assert.Equal(Color.Green.ToArgb(), gradient[150].ToArgb());
            Assert.Equal(Color.LightGray, gradient[null]);

            var palette = new PaletteColorManager(def, new object[] { "b", "a", "c" }, PaletteColorManager.ColorMode.GradientBased);
            // "a" is given second but is expected to take red, the gradient's start; the reversed
            // manager gives it green, the end. "z" is outside the palette and is expected to get
            // silver.
            Assert.Equal(Color.Red.ToArgb(), palette["a"].ToArgb());
            Assert.Equal(3, new[] { "a", "b", "c" }.Select(k => palette[k]).Distinct().Count());
            Assert.Equal(Color.Silver, palette["z"]);
            var reversed = new PaletteColorManager(def, new object[] { "b", "a", "c" }, PaletteColorManager.ColorMode.GradientBased, true);
            Assert.Equal(Color.Green.ToArgb(), reversed["a"].ToArgb());
        }
    }
}
