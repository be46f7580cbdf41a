using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Reports;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult;
using Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution;
using Com.Sydevan.GET.ClientApp.Windows.Reporting;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using GET.Tests.GETServer;
using GET.Tests.Runtime;
using GET.Tests.Windows;
using Xunit;

namespace GET.Tests.Frame
{
    /// <summary>
    /// The collection puts these tests with the others that share the one StandIn fixture; xUnit
    /// runs the tests of one collection one after another, so the static session and settings are
    /// never used by two of them at once.
    /// </summary>
    [Collection("GETServer")]
    public class CompositeTests
    {
        /// <summary>
        /// Instance and NonPublic only: GetMethod and GetField with these flags find private
        /// instance members, and for a public or static one they return null, so the Invoke or
        /// GetValue on the result throws.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;
        readonly StandIn server;

        public CompositeTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void TheCompositeTaskOnACompanyOpensItsPage()
        {
            // The session and the window settings are in place before the frame is built, since
            // the frame and its tasks read them.
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                BOEntity company = new BOEntity(BODictionary.GetEntityDef("Company"), 1);
                // as the company's context menu runs the task on it, with the menu's parameters "?"
                typeof(FrameworkWindow).GetMethod("ContextTaskCompositeWindow", Any).Invoke(fw, new object[] { "Composite", new BOList(company), "?", null });

                // Single also checks that the task docked exactly one page.
                CompositeWindow page = fw.frameworkDockPanel.Contents.OfType<CompositeWindow>().Single();
                // Same, not Equal: the page keeps the very entity object it was handed.
                Assert.Same(company, page.Entity);
                // the page of its bvdid, AA1001, shipped with the program
                Assert.Equal("AA1001", ((BrowserWindow.QueryParms)typeof(CompositeWindow).GetProperty("Parameters", Any).GetValue(page))["bvdid"]);
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Alert_AA1001.html")));

                // the page's link to its owner's page, Corvalen Holding (3)
                Reflect.Call(page, "pnlBrowser_Navigating", null, new WebBrowserNavigatingEventArgs(new Uri("get:CompositeWindow?bvdid=AA1003"), null));
                // The get: link opens a second CompositeWindow; Last takes the one docked most
                // recently, whose entity was found from the bvdid in the link.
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
                // No menu parameters here, and the dock panel is passed as the place the task
                // shows its window.
                typeof(FrameworkWindow).GetMethod("ContextTaskHistoricalRiskEvolution", Any).Invoke(fw, new object[] { "HRI", contract, null, fw.frameworkDockPanel });

                RiskCalculationResultWindow window = fw.frameworkDockPanel.Contents.OfType<RiskCalculationResultWindow>().Single();
                // Both IDs are kept as strings; the project is the one that requested the
                // contract, not one named in the call.
                Assert.Equal("13", window.ProjectID);
                Assert.Equal("16", window.ContractID);
                // on screen (its Load, the frame being off screen), in contract mode on that contract
                Reflect.Call(window, "RiskCalculationResultWindow_Load", null, System.EventArgs.Empty);
                // radRBContract is a private field of the window, read by reflection.
                Assert.True(((Telerik.WinControls.UI.RadRadioButton)typeof(RiskCalculationResultWindow).GetField("radRBContract", Any).GetValue(window)).IsChecked);
            }
        }

        [Fact]
        public void TheRiskCalculationResultOffersTheContractsOfTheProjectShown()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // as History > Risk calculation result opens it: the first program, its first project (Harbour Renewal, one contract)
            using (RiskCalculationResultWindow window = new RiskCalculationResultWindow())
            {
                // Show runs the window's Load, which fills the contract list for the project it
                // starts on.
                window.Show();
                // Find searches the nested controls too, and Single requires exactly one control
                // of that name.
                Control contracts = window.Controls.Find("radddlContractName", true).Single();
                Assert.Equal("Quay wall works", contracts.Text);
                // The list is enabled because that project has a contract to offer.
                Assert.True(contracts.Enabled);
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
                // The first element is the same object as in company, so both calls below work on
                // one entity instance.
                BOList companies = new BOList(new BO[] { company.First, new BOEntity(BODictionary.GetEntityDef("Company"), 2) });
                typeof(FrameworkWindow).GetMethod("DirectHGFromCompany", Any).Invoke(fw, new object[] { "HG", companies, null, fw.frameworkDockPanel });
                // One HierarchicalViewWindow per company, in the list's order; the sequence
                // comparison checks that order as well as the group IDs.
                Assert.Equal(new[] { 11, 12 }, fw.frameworkDockPanel.Contents.OfType<HierarchicalViewWindow>().Select(w => w.GroupEntity.ID));

                // a type the task does not know gets a warning box instead of the window
                Assert.Empty(SignedIn.Answering(f => f.Close(), () => typeof(FrameworkWindow).GetMethod("ContextTaskRiskEvolutionContractor", Any).Invoke(fw, new object[] { "REC", company, null, fw.frameworkDockPanel })));
                // The task docked exactly one RiskEvolutionWindow.
                Assert.Single(fw.frameworkDockPanel.Contents.OfType<RiskEvolutionWindow>());
            }
        }

        [Fact]
        public void TheReportEntryOfEachTypeOpensItsReport()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // the shipped layouts, where the reports look for them
            Directory.CreateDirectory(ClientSettings.ReportsPath);
            foreach (string file in Directory.GetFiles(Path.Combine(RuntimeFilesTests.Bin, "Reports")))
                File.Copy(file, Path.Combine(ClientSettings.ReportsPath, Path.GetFileName(file)), true);
            // The entity each type's report runs on; a Reporting entry for any other type would
            // throw KeyNotFoundException at first[entry.Type] below.
            Dictionary<string, int> first = new Dictionary<string, int> { { "Company", 1 }, { "Person", 6 }, { "Project", 13 }, { "Contract", 16 } };
            // Every MenuEntry with task Reporting found at any depth under each ContextEntity of
            // the shipped flows file, with the entity type it targets and its parms text.
            var entries = XDocument.Load(Path.Combine(RuntimeFilesTests.Bin, "config", "UI.Flows.xml")).Root.Elements("ContextEntity")
                .SelectMany(c => c.Descendants("MenuEntry").Where(e => (string)e.Attribute("task") == "Reporting").Select(e => new { Type = (string)c.Attribute("target"), Parms = (string)e.Attribute("parms") })).ToList();
            // Both sides are sorted, so order does not count, but a type with two Reporting
            // entries appears twice and the sequences then differ, so this also requires one entry
            // per type.
            Assert.Equal(first.Keys.OrderBy(k => k), entries.Select(e => e.Type).OrderBy(k => k));

            // the report's worker reports back to this thread, as the program's report back to its UI thread
            SignedIn.OnUIThread(() =>
            {
                using (FrameworkWindow fw = new FrameworkWindow())
                {
                    // Counts both kinds of report window docked so far.
                    Func<int> reports = () => fw.frameworkDockPanel.Contents.Count(c => c is EntityBusinessCardReportWindow || c is EnhanceReportWindow);
                    // the sections dialog is answered with the overall scores, the only box shown
                    Assert.Single(SignedIn.Answering(f =>
                    {
                        // SingleOrDefault gives null for any box with no CheckedListBox, which is
                        // then cancelled.
                        CheckedListBox sections = f.Controls.OfType<CheckedListBox>().SingleOrDefault();
                        for (int i = 0; sections != null && i < sections.Items.Count; i++)
                            sections.SetItemChecked(i, (optReportSection)sections.Items[i] == optReportSection.projectoverallscores);
                        // OK for the sections dialog, Cancel for every other box.
                        f.DialogResult = sections == null ? DialogResult.Cancel : DialogResult.OK;
                    }, () =>
                    {
                        foreach (var entry in entries)
                            typeof(FrameworkWindow).GetMethod("ContextTaskReporting", Any).Invoke(fw, new object[] { "Reporting", new BOList(new BOEntity(BODictionary.GetEntityDef(entry.Type), first[entry.Type])), entry.Parms, fw.frameworkDockPanel });
                        // The report windows appear only as the worker reports back, so messages
                        // are pumped until one window exists per entry.
                        SignedIn.PumpUntil(() => reports() == entries.Count);
                    }));
                    // Checked again after Answering returns, once the pumping has finished.
                    Assert.Equal(entries.Count, reports());
                    // the contract report has a label for each field its layout prints, and its case's own name and status
                    List<Telerik.Reporting.Report> shown = fw.frameworkDockPanel.Contents.OfType<EntityBusinessCardReportWindow>().Select(w =>
                        ((Telerik.ReportViewer.WinForms.ReportViewer)typeof(EntityBusinessCardReportWindow).GetField("reportViewer1", Any).GetValue(w)).ReportSource.ReportDocument).ToList();
                    Telerik.Reporting.Report contract = shown.Single(r => r is ContractPrintableReport);
                    // A local recursive function that flattens an item and all its nested Items
                    // depth-first, the item itself first.
                    IEnumerable<Telerik.Reporting.ReportItemBase> all(Telerik.Reporting.ReportItemBase i) => new[] { i }.Concat(i.Items.SelectMany(all));
                    // Each TextBox whose Value names Parameters.X.Text needs a non-empty text for
                    // parameter X; for a value such as "=Parameters.Status.Text" the group is
                    // "Status", and the matched text is the failure message.
                    Assert.All(all(contract).OfType<Telerik.Reporting.TextBox>().Select(t => Regex.Match(t.Value, @"Parameters\.(\w+)\.Text")).Where(m => m.Success),
                        m => Assert.False(string.IsNullOrEmpty(contract.ReportParameters[m.Groups[1].Value].Text), m.Value));
                    // The two hidden parameters are read by name, in this order.
                    Assert.Equal(new object[] { "Late amendment", "Unassigned" }, new[] { "__CaseName", "__CaseStatus" }.Select(p => contract.ReportParameters[p].Value));
                    // the company report's alert rows: bullet, name and value, once
                    Assert.Equal(3, all(shown.Single(r => r is CompanyPrintableReport)).OfType<Telerik.Reporting.Table>().Single(t => t.DataSource != null).Body.Columns.Count);
                }
            });
        }
    }
}
