using System.Linq;
using System.Reflection;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Windows;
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
    }
}
