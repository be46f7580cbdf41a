using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Executors;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.GenericGraph;
using Com.Sydevan.GET.MessagingLayer;
using GoVisualLib;
using GoVisualLib.Classes;
using Northwoods.Go;
using Northwoods.Go.Layout;
using GET.Tests.GETServer;
using GET.Tests.Start;
using GET.Tests.Windows;
using Xunit;

namespace GET.Tests.ClientAppGraph
{
    [Collection("GETServer")]
    public class GraphJobTests
    {
        public GraphJobTests(StandIn server)
        {
            server.SignIn();
            // the executors load the columns the user's settings name for each type
            SignedIn.LoadWindowSettings();
        }

        [Fact]
        public void TheGroupsMapLabelsItsNodesWithTheGroupsNamesAndItsLinksWithTheirShares()
        {
            GroupGroupGraph g = new GroupGroupGraph(11, 0, 2, 10);
            Messaging.LoadGroupGroupGraph(g);
            // as the groups map's view draws it
            ViewGraphForce view = new ViewGraphForce { graph = GraphConv.CpGroupGroup2MEntity(g, true) };
            view.RenderLayout(true);
            GoView go = view.Controls.OfType<GoView>().Single();
            Assert.Equal(new[] { "Arbelo Group", "Northwind Circle" }, go.Document.OfType<GoNodeF>().Select(n => n.Label.Text).OrderBy(n => n));
            // the link reads its share (0.2) as its weight
            Assert.Equal("20.00 %", ((GoText)go.Document.OfType<GoEdgeF>().Single().MidLabel).Text);
        }

        /// <summary>Runs a task in the signed-in frame of the shipped settings, whose workers report back on this thread, as in the program.</summary>
        private static void InFrame(System.Action<FrameworkWindow> test)
        {
            StartTests.SignedIn("alice", (fw, file) => SignedIn.OnUIThread(() => test(fw)));
        }

        /// <summary>The colour a node's icon lights.</summary>
        private static Color Lit(GoEntityNode node)
        {
            return ((Bitmap)node.Image.Image).GetPixel(8, 8);
        }

        [Fact]
        public void AFullAccessUsersAffinityGraphAndLocalViewTasksOpenTheirGraphs()
        {
            InFrame(fw =>
            {
                // Ilsa Mornay (6) directs Arbelo Trading (1), which Corvalen Holding (3) owns and which owns Dunmerit Supplies (4)
                // (its layout is random, seeded once a run: this seed lays the companies out left of her)
                typeof(VisualOperationForce).GetField("_seed", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, 1);
                Reflect.Call(fw, "ContextTaskAffinityGraph", "AG", new BOList(new BOEntity(BODictionary.GetEntityDef("Person"), 6)), null, fw.frameworkDockPanel);
                GoView affinity = SignedIn.All(fw.frameworkDockPanel.Contents.OfType<AffinityViewWindow>().Single()).OfType<GoView>().Single();
                Assert.Equal(new[] { "Arbelo Trading", "Corvalen Holding", "Dunmerit Supplies", "Ilsa Mornay" }, affinity.Document.OfType<GoNodeF>().SelectMany(n => n.m.listEntity).Select(e => e.DisplayName).OrderBy(n => n));
                // its company nodes read their names, as the user's settings ask (Settings > General, by default), whole on first view
                Assert.Contains(affinity.Document.OfType<GoNodeF>(), n => n.Label.Text == "Corvalen Holding");
                Assert.All(affinity.Document.OfType<GoNodeF>(), n => Assert.True(n.Label.Left >= affinity.DocPosition.X, n.Label.Text));

                // the local view asks for the top access level, which alice has (FullAccess)
                fw.ContextTaskLocalViewV2("LV", new BOList(new BOEntity(BODictionary.GetEntityDef("Company"), 1)), "depth=2;maxnodes=100", fw.frameworkDockPanel);
                SignedIn.PumpUntil(() => fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Any(w => w.View.Document.OfType<GoEntityNode>().Any()));
                Assert.Equal(new[] { "Arbelo Trading", "Bristane Works", "Corvalen Holding", "Dunmerit Supplies" },
                    fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Single().View.Document.OfType<GoEntityNode>().Select(n => n.Entity.DisplayName).OrderBy(n => n));
                // each lights the colour of its risk (the settings' KPI of companies) in the order of its values: Arbelo Trading and
                // Dunmerit Supplies high, red; Bristane Works low, green; Corvalen Holding medium, yellow
                Assert.Equal(new[] { Color.Red, Color.Green, Color.Yellow, Color.Red }.Select(c => c.ToArgb()),
                    fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Single().View.Document.OfType<GoEntityNode>().OrderBy(n => n.Entity.DisplayName).Select(n => Lit(n).ToArgb()));
            });
        }

        [Fact]
        public void TheGroupGraphTaskShowsTheGroupAndItsMembersUnderTheGroupsName()
        {
            InFrame(fw =>
            {
                Reflect.Call(fw, "ContextTaskHierarchyViewV2", "GG", new BOList(new BOEntity(BODictionary.GetEntityDef("Group"), 11)), null, fw.frameworkDockPanel);
                SignedIn.PumpUntil(() => fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Any());
                GenericGraphWindow graph = fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Single();
                Assert.Equal("Arbelo Group", graph.Text);
                Assert.Equal(new[] { "Arbelo Group", "Arbelo Trading", "Corvalen Holding", "Dunmerit Supplies" }, graph.View.Document.OfType<GoEntityNode>().Select(n => n.Entity.DisplayName).OrderBy(n => n));
                // the companies light their risks as in every graph, though no company here is low: Arbelo Trading and Dunmerit
                // Supplies high, red; Corvalen Holding medium, yellow
                Assert.Equal(new[] { Color.Red, Color.Yellow, Color.Red }.Select(c => c.ToArgb()),
                    graph.View.Document.OfType<GoEntityNode>().Where(n => n.Entity.TypeName == "Company").OrderBy(n => n.Entity.DisplayName).Select(n => Lit(n).ToArgb()));
                // and Windows > Legends' Risk page gives every value its colour
                ColorPicker[] rows = SignedIn.All(fw.LegendWindow).OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single().Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<ColorPicker>().ToArray();
                Assert.Equal(new[] { "None", "Low", "Medium", "High" }, rows.Select(r => r.LabelText));
                Assert.Equal(new[] { Color.LightGray, Color.Green, Color.Yellow, Color.Red }.Select(c => c.ToArgb()), rows.Select(r => r.SelectedColor.ToArgb()));
            });
        }

        [Fact]
        public void TheExplorationGraphLightsScoresOnTheirTypesBoundsAndItsLegendKeepsAPagePerKPIOnApplyAndHistory()
        {
            InFrame(fw =>
            {
                // Arbelo Trading (1) is Harbour Renewal's (13, at 42) beneficiary and Track supply's (17, at 77) contractor; then come
                // Corvalen Holding (3), Quay wall works (16, at 50) and Valley Rail Link (14, at 71)
                Reflect.Call(fw, "ContextTaskExplorationGraph", "EG", new BOList(new BOEntity(BODictionary.GetEntityDef("Company"), 1)), "rel=Beneficiary+Contractor+ContractRequestor;depth=2", fw.frameworkDockPanel);
                SignedIn.PumpUntil(() => fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Any(w => w.View.Document.OfType<GoEntityNode>().Any()));
                GenericGraphWindow graph = fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Single();
                // a score (high = risky) spans its type's bounds, 0 to 100: 50 lights their middle, yellow, whatever else is shown
                Assert.Equal(Color.Yellow.ToArgb(), Lit(graph.View.Document.OfType<GoEntityNode>().Single(n => n.Entity.DisplayName == "Quay wall works")).ToArgb());
                // its parameters, once shown, offer the relations of the types shown but the affinities, as the shipped settings ask,
                // under their label's translation
                Reflect.Call(graph.ParametersPanel, "ExplorationGraphParametersControl_Load", null, System.EventArgs.Empty);
                Assert.Equal("Append neighbors", graph.ParametersPanel.Controls.OfType<Label>().Single().Text);
                var offered = SignedIn.All(graph.ParametersPanel).OfType<ListBox>().Single().Items.Cast<Com.BelroNex.Elements.ComboBoxElement<BORelationDef>>().Select(i => i.Value.Name);
                Assert.Contains("Beneficiary", offered);
                Assert.DoesNotContain("AFFINITY", offered);

                // applied again, Windows > Legends keeps a page per KPI (of companies, projects, contracts); the scores' bars run from 0 green to 100 red
                GoView first = graph.View;
                ((ToolStripButton)typeof(GenericGraphWindow).GetField("btnApply", Reflect.Any).GetValue(graph)).PerformClick();
                SignedIn.PumpUntil(() => graph.View != first);
                TabPage[] pages = SignedIn.All(fw.LegendWindow).OfType<TabControl>().Single().TabPages.Cast<TabPage>().ToArray();
                Assert.Equal(3, pages.Length);
                Assert.Equal(new[] { "0-100 Green-Red", "0-100 Green-Red" }, pages.OfType<GradientTabPage>().Select(p => (Com.BelroNex.GradientLegendControl)p.Controls["GradientBar"])
                    .Select(b => string.Format("{0}-{1} {2}-{3}", b.LowerValue, b.UpperValue, b.StartColor.Name, b.EndColor.Name)));

                // History > first entry brings that graph back lit, with its legend pages: Arbelo Trading high, red; Corvalen
                // Holding medium, yellow; Quay wall works at 50, yellow
                GoView applied = graph.View;
                graph.HistoryContextMenuStrip.Items[0].PerformClick();
                SignedIn.PumpUntil(() => graph.View != applied);
                Assert.Equal(new[] { Color.Red, Color.Yellow, Color.Yellow }.Select(c => c.ToArgb()), new[] { "Arbelo Trading", "Corvalen Holding", "Quay wall works" }
                    .Select(name => Lit(graph.View.Document.OfType<GoEntityNode>().Single(n => n.Entity.DisplayName == name)).ToArgb()));
                Assert.Equal(3, SignedIn.All(fw.LegendWindow).OfType<TabControl>().Single().TabPages.Count);

                // Legal links alone, applied, show the companies only; History > first entry then brings that graph back as above,
                // its project and contracts lit too, with the same legend pages
                System.Func<List<string>> shown = () => graph.View.Document.OfType<GoEntityNode>().Select(n => n.Entity.DisplayName + " " + Lit(n))
                    .Concat(SignedIn.All(fw.LegendWindow).OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Text)).ToList();
                List<string> lit = shown();
                ListBox relations = SignedIn.All(graph.ParametersPanel).OfType<ListBox>().Single();
                relations.ClearSelected();
                relations.SelectedItem = relations.Items.Cast<Com.BelroNex.Elements.ComboBoxElement<BORelationDef>>().Single(i => i.Value.Name == "Legal Link");
                GoView back = graph.View;
                ((ToolStripButton)typeof(GenericGraphWindow).GetField("btnApply", Reflect.Any).GetValue(graph)).PerformClick();
                SignedIn.PumpUntil(() => graph.View != back);
                GoView legal = graph.View;
                graph.HistoryContextMenuStrip.Items[0].PerformClick();
                SignedIn.PumpUntil(() => graph.View != legal);
                Assert.Equal(lit, shown());
            });
        }

        [Fact]
        public void TheShortestPathFromAProjectJoinsItsBeneficiaries()
        {
            // Harbour Renewal (13) names Arbelo Trading (1) and Corvalen Holding (3) its beneficiaries; the legal links go on from them
            BOEntity project = new BOEntity(BODictionary.GetEntityDef("Project"), 13);
            using (ShortestPathExecutor executor = new ShortestPathExecutor(null, project, "Beneficiary>Legal Link", string.Empty, new GraphConverter(null), null))
            {
                DoWorkEventArgs args = new DoWorkEventArgs(null);
                executor.BackgroundProcess(new BackgroundWorker { WorkerReportsProgress = true }, args);
                SynchronizationContext.SetSynchronizationContext(null);
                BONetwork<BOEntity> network = (BONetwork<BOEntity>)args.Result;
                Assert.Equal(new[] { 1, 2, 3, 4, 13 }, network.InsideNodes.Cast<BONode<BOEntity>>().Select(n => n.Data.ID).OrderBy(i => i));
                Assert.Subset(network.InsideEdges.Cast<BOEdge<BORelation>>().Select(e => e.Data.ID).ToHashSet(), new HashSet<int> { 101, 102, 115, 119, 120 });
            }
        }
    }
}
