using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using Xunit;

namespace GET.Tests.Frame
{
    [Collection("GETServer")]
    public class CompositeTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;
        readonly StandIn server;

        public CompositeTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void TheCompositeTaskOnACompanyOpensItsPage()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                BOEntity company = new BOEntity(BODictionary.GetEntityDef("Company"), 1);
                // as a context menu runs the task on the company, with no parameters
                typeof(FrameworkWindow).GetMethod("ContextTaskCompositeWindow", Any).Invoke(fw, new object[] { "Composite", new BOList(company), null, null });

                CompositeWindow page = fw.frameworkDockPanel.Contents.OfType<CompositeWindow>().Single();
                Assert.Same(company, page.Entity);
                // the page of its bvdid, AA1001, shipped with the program
                Assert.Equal("AA1001", ((BrowserWindow.QueryParms)typeof(CompositeWindow).GetProperty("Parameters", Any).GetValue(page))["bvdid"]);
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Alert_AA1001.html")));

                // the page's link to its owner's page, Corvalen Holding (3)
                Reflect.Call(page, "pnlBrowser_Navigating", null, new WebBrowserNavigatingEventArgs(new Uri("get:CompositeWindow?bvdid=AA1003"), null));
                Assert.Equal(3, fw.frameworkDockPanel.Contents.OfType<CompositeWindow>().Last().Entity.ID);
            }
        }

        [Fact]
        public void TheHistoricalRiskIndicatorsOfAContractOpenOnTheProjectThatRequestedIt()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                // Quay wall works (16) was requested by Harbour Renewal (13)
                BOList contract = new BOList(new BOEntity(BODictionary.GetEntityDef("Contract"), 16));
                typeof(FrameworkWindow).GetMethod("ContextTaskHistoricalRiskEvolution", Any).Invoke(fw, new object[] { "HRI", contract, null, fw.frameworkDockPanel });

                RiskCalculationResultWindow window = fw.frameworkDockPanel.Contents.OfType<RiskCalculationResultWindow>().Single();
                Assert.Equal("13", window.ProjectID);
                Assert.Equal("CTR-001", window.ContractID);
            }
        }

        [Fact]
        public void TheDirectHierarchyViewOpensEachCompanysGroupAndTheRiskEvolutionAsContractorOpensOnACompany()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                // Arbelo Trading (1) is a member of Arbelo Group (11) and the contractor of Track supply (17); Bristane
                // Works (2) is a member of Northwind Circle (12)
                BOList company = new BOList(new BOEntity(BODictionary.GetEntityDef("Company"), 1));
                BOList companies = new BOList(new BO[] { company.First, new BOEntity(BODictionary.GetEntityDef("Company"), 2) });
                typeof(FrameworkWindow).GetMethod("DirectHGFromCompany", Any).Invoke(fw, new object[] { "HG", companies, null, fw.frameworkDockPanel });
                Assert.Equal(new[] { 11, 12 }, fw.frameworkDockPanel.Contents.OfType<HierarchicalViewWindow>().Select(w => w.GroupEntity.ID));

                // a type the task does not know gets a warning box instead of the window: it is closed and counted
                List<string> boxes = new List<string>();
                Timer close = new Timer { Interval = 100 };
                close.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { boxes.Add(f.Text); f.Close(); });
                close.Start();
                typeof(FrameworkWindow).GetMethod("ContextTaskRiskEvolutionContractor", Any).Invoke(fw, new object[] { "REC", company, null, fw.frameworkDockPanel });
                close.Stop();
                Assert.Empty(boxes);
                Assert.Single(fw.frameworkDockPanel.Contents.OfType<RiskEvolutionWindow>());
            }
        }
    }
}
