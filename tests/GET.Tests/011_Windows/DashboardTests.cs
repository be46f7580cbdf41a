using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.ClientApp.Windows.Specific.MvcControllers;
using Com.Sydevan.GET.ClientComponents;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class DashboardTests
    {
        readonly StandIn server;

        public DashboardTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void ADashboardShowsTheValuesOfItsEntityColumns()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // The shipped dashboards: their dependencies are read once per process, as the program does.
            DashboardLoadError error;
            Assert.True(DashboardDescriptor.LoadDashboardDescriptors(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "Dashboards.xml"), out error));
            DashboardWindow2 window = new DashboardWindow2(DashboardDescriptor.MenuDescriptors.Single(d => d.Name == "CompanyRisk"), null, null);

            // the window's search, its worker's two halves run in place
            BOFilter filter = (BOFilter)Reflect.Call(window, "BuildFilter", new BOFilterNode[0], null);
            DoWorkEventArgs work = new DoWorkEventArgs(filter);
            Reflect.Call(window, "bw_DoWork", null, work);
            Reflect.Call(window, "bw_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            DataGridView grid = SignedIn.All(window).OfType<DataGridView>().Single();
            string[] arbelo = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray())
                .Single(cells => cells.Contains("Arbelo Trading"));
            Assert.Contains("3", arbelo);
            Assert.Contains("120", arbelo);
            window.Dispose();
        }

        [Fact]
        public void TheEcWelcomeWindowListsTheClosedAndTheCancelledProjects()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // as TEST > ECWW opens it, loaded on the user's programmes
            using (WelcomeWindowEC view = new WelcomeWindowEC())
            {
                new WelcomeWindowEcController(view);
                view.WelcomeWindowEC_Load();

                Assert.Equal(new[] { "Valley Rail Link" }, view.ProjectsClosed.Cast<BOEntity>().Select(b => b.DisplayName));
                Assert.Equal(new[] { "Upland Schools" }, view.ProjectsCanceled.Cast<BOEntity>().Select(b => b.DisplayName));
            }
        }
    }
}
