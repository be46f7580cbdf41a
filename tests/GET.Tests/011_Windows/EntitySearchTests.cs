using System.ComponentModel;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class EntitySearchTests
    {
        readonly StandIn server;

        public EntitySearchTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void ASearchThatMatchesNothingSaysNoRecordsWereFound()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            BOEntityDef company = BODictionary.GetEntityDef("Company");
            using (EntitySearchWindow window = new EntitySearchWindow(new UIFormFilter("Company")))
            {
                string said = null;
                window.FrameworkMessageSent += (s, e) => said = e.Message;
                DoWorkEventArgs work = new DoWorkEventArgs(new BOFilter(company, new BOAtomicFilterNode(company.Properties["NAME"], AtomicOperatorEnum.Contains, new object[] { "zzz" })));
                Reflect.Call(window, "bw_DoWork", null, work);
                Reflect.Call(window, "bw_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(work.Result, null, false));
                Assert.Equal("0 records found", said);
            }
        }
    }
}
