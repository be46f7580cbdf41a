using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Executors;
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
        public void ExplorationLoadsTheSurroundingsAlongTheChosenRelationsAndConvertsThem()
        {
            // Arbelo Trading (1) is owned by Corvalen Holding (3), owns Dunmerit Supplies (4) and is a member of Arbelo Group (11),
            // of which the legal links are walked
            BOList items = new BOList(new BO[] { new BOEntity(BODictionary.GetEntityDef("Company"), 1) });
            GraphConverter conv = new GraphConverter(null) { NodeConverter = new GETNodeConverter(), EdgeConverter = new GETEdgeConverter() };
            using (ExplorationExecutor executor = new ExplorationExecutor(null, items, null, conv, "rel=Legal Link;depth=1", null, false))
            {
                // the parameters panel reads its label's translation
                ExplorationGraphParametersControl panel = new ExplorationGraphParametersControl();
                Reflect.Call(panel, "ExplorationGraphParametersControl_Load", null, System.EventArgs.Empty);
                Assert.Equal("Append neighbors", panel.Controls.OfType<Label>().Single().Text);

                DoWorkEventArgs args = new DoWorkEventArgs(null);
                executor.BackgroundProcess(new BackgroundWorker { WorkerReportsProgress = true }, args);

                // the executor's graph window put a Windows Forms context on this thread, which no message loop pumps here
                SynchronizationContext.SetSynchronizationContext(null);
                conv.Network = (BONetwork<BOEntity>)args.Result;
                ManualResetEvent done = new ManualResetEvent(false);
                conv.Done += (s, a) => done.Set();
                conv.Fail += (s, a) => done.Set();
                conv.ConvertAsync();
                Assert.True(done.WaitOne(20000));
                Assert.Null(conv.Error);
            }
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

        /// <summary>Runs a task in a frame whose workers report back on this thread, as in the program.</summary>
        private static void InFrame(System.Action<FrameworkWindow> test)
        {
            SignedIn.LoadWindowSettings();
            SignedIn.OnUIThread(() =>
            {
                using (FrameworkWindow fw = new FrameworkWindow())
                    test(fw);
            });
        }

        [Fact]
        public void AFullAccessUsersAffinityGraphAndLocalViewTasksOpenTheirGraphs()
        {
            InFrame(fw =>
            {
                // Ilsa Mornay (6) directs Arbelo Trading (1), which Corvalen Holding (3) owns and which owns Dunmerit Supplies (4)
                Reflect.Call(fw, "ContextTaskAffinityGraph", "AG", new BOList(new BOEntity(BODictionary.GetEntityDef("Person"), 6)), null, fw.frameworkDockPanel);
                GoView affinity = SignedIn.All(fw.frameworkDockPanel.Contents.OfType<AffinityViewWindow>().Single()).OfType<GoView>().Single();
                Assert.Equal(new[] { "Arbelo Trading", "Corvalen Holding", "Dunmerit Supplies", "Ilsa Mornay" }, affinity.Document.OfType<GoNodeF>().SelectMany(n => n.m.listEntity).Select(e => e.DisplayName).OrderBy(n => n));
                // its company nodes read their names, as the user's settings ask (Settings > General, by default)
                Assert.Contains(affinity.Document.OfType<GoNodeF>(), n => n.Label.Text == "Corvalen Holding");

                // the local view asks for the top access level, which alice has (FullAccess)
                fw.ContextTaskLocalViewV2("LV", new BOList(new BOEntity(BODictionary.GetEntityDef("Company"), 1)), "depth=2;maxnodes=100", fw.frameworkDockPanel);
                SignedIn.PumpUntil(() => fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Any(w => w.View.Document.OfType<GoEntityNode>().Any()));
                Assert.Equal(new[] { "Arbelo Trading", "Bristane Works", "Corvalen Holding", "Dunmerit Supplies" },
                    fw.frameworkDockPanel.Contents.OfType<GenericGraphWindow>().Single().View.Document.OfType<GoEntityNode>().Select(n => n.Entity.DisplayName).OrderBy(n => n));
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
