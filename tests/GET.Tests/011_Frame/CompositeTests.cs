using System.Collections.Generic;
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

                Assert.Same(company, fw.frameworkDockPanel.Contents.OfType<CompositeWindow>().Single().Entity);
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
                Assert.Equal("16", window.ContractID);
                // on screen (its Load, the frame being off screen), in contract mode on that contract
                Reflect.Call(window, "RiskCalculationResultWindow_Load", null, System.EventArgs.Empty);
                Assert.True(((Telerik.WinControls.UI.RadRadioButton)typeof(RiskCalculationResultWindow).GetField("radRBContract", Any).GetValue(window)).IsChecked);
            }
        }

        [Fact]
        public void TheDirectHierarchyViewAndTheRiskEvolutionAsContractorOpenOnACompany()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                // Arbelo Trading (1) is a member of Arbelo Group (11) and the contractor of Track supply (17)
                BOList company = new BOList(new BOEntity(BODictionary.GetEntityDef("Company"), 1));
                typeof(FrameworkWindow).GetMethod("DirectHGFromCompany", Any).Invoke(fw, new object[] { "HG", company, null, fw.frameworkDockPanel });
                Assert.Equal(11, fw.frameworkDockPanel.Contents.OfType<HierarchicalViewWindow>().Single().GroupEntity.ID);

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
