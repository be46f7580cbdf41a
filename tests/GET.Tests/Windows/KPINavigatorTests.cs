/*
 * Signs in, loads the business dictionary, shows a one-company entity table with its row selected
 * inside an on-screen DockPanel, opens the KPI navigator through the frame's menu handler, then
 * selects the company node and checks its Risk figure.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.GETServer;
using GET.Tests.Start;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class KPINavigatorTests
    {
        readonly StandIn server;

        public KPINavigatorTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void EntitiesNavigatorShowsTheKeyFiguresOfTheSelectionInFront()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // The false argument is passed as the test's own comment gives it.
                Reflect.Call(fw, "LoadDictionnaries", false); // the business dictionary, as the sign-in's worker loads it
                // Arbelo Trading (1), listed and selected in the window in front
                DockPanel panel = new DockPanel();
                // The panel is on screen only within this block; the navigator opened here is then
                // read from the frame's dock panel.
                using (SignedIn.OnScreen(panel))
                {
                    EntityTableWindow list = new EntityTableWindow(new BOEntityList(new[] { new BOEntity(BODictionary.GetEntityDef("Company"), 1) }));
                    list.Show(panel, DockState.Document);
                    // The row is selected before the menu handler runs, so the navigator takes
                    // that selection.
                    SignedIn.All(list).OfType<DataGridView>().Single().Rows[0].Selected = true;
                    Reflect.Call(fw, "NavigatorMenuClicked", null, EventArgs.Empty);
                }

                KPINavigatorWindow navigator = fw.frameworkDockPanel.Contents.OfType<KPINavigatorWindow>().Single();
                TreeNode company = navigator.Nodes.Cast<TreeNode>().Single();
                // Selecting the node is what fills the key figures list.
                company.TreeView.SelectedNode = company;
                ListView figures = SignedIn.All(navigator).OfType<ListView>().Single();
                // The figures must include a Risk item whose second column reads High.
                Assert.Contains(figures.Items.Cast<ListViewItem>(), i => i.Text == "Risk" && i.SubItems[1].Text == "High");
            });
        }
    }
}
