using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Telerik.WinControls.UI;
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

        /// <summary>A shipped dashboard (their dependencies are read once per process, as the program does), as its menu item opens it.</summary>
        DashboardWindow2 Open(string name)
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            DashboardLoadError error;
            Assert.True(DashboardDescriptor.LoadDashboardDescriptors(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "Dashboards.xml"), out error));
            return new DashboardWindow2(DashboardDescriptor.MenuDescriptors.Single(d => d.Name == name), null, null);
        }

        [Fact]
        public void ADashboardShowsTheValuesOfItsEntityColumns()
        {
            DashboardWindow2 window = Open("CompanyRisk");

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
        public void ADashboardsTextFilterIsSavedAsAPresetThatIsListedAndPickedBackAfterAReset()
        {
            ClientSettings.EnableFilterPresets = true;
            DashboardWindow2 window = Open("ProjectRisk");
            MessagingError error;
            Assert.True(Messaging.GetUserSettings(out error));
            Func<TextBox> name = () => SignedIn.All(window).OfType<TextBox>().SingleOrDefault(t => (t.Tag as DashboardFilterItemDescriptor)?.SortProperty.Name == "NAME");
            try
            {
                window.Show();
                name().Text = "Rail";
                SignedIn.Answering(f =>
                {
                    SignedIn.All(f).OfType<TextBox>().Single().Text = "Rail only";
                    f.DialogResult = DialogResult.OK;
                }, () =>
                {
                    window.BeginInvoke((Action)((Button)window.Controls.Find("btnNewItem", true).Single()).PerformClick);
                    SignedIn.PumpUntil(() => Messaging.UserFilters.Any(f => f.Name == "Rail only"));
                });

                // Reset rebuilds the fields empty, no preset chosen; the preset, listed for this dashboard, picked gives its text back.
                ((Button)window.Controls.Find("resetFilterBtn", true).Single()).PerformClick();
                Assert.Equal("", name().Text);
                RadDropDownList presets = SignedIn.All(window).OfType<RadDropDownList>().Single();
                presets.SelectedIndex = presets.Items.IndexOf(presets.Items.Single(i => i.Text == "Rail only"));
                Assert.Equal("Rail", name().Text);
            }
            finally
            {
                window.Dispose();
                ClientSettings.EnableFilterPresets = false;
                Messaging.UserFilters.Where(f => f.Name == "Rail only").ToList().ForEach(f => Messaging.RemoveUserFilter(f, out error));
            }
        }
    }
}
