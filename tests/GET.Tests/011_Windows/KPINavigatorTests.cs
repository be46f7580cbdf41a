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
        public void ACompanyHandedToTheNavigatorListsItsPeople()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // as the Navigator task builds it (group, company, person), on the relations of the stand-in's data
            KPINavigatorWindow navigator = new KPINavigatorWindow(BODictionary.GetEntityDef("Group"), BODictionary.GetEntityDef("Company"),
                BODictionary.GetEntityDef("Person"), BODictionary.GetRelationDef("MEMBERSHIP"), DirectionEnum.Reverse, null, DirectionEnum.Unset,
                BODictionary.GetRelationDef("AFFINITY"), DirectionEnum.Reverse);

            navigator.RefreshTableFromEntity(new BOEntity(BODictionary.GetEntityDef("Company"), 1));

            TreeNode company = navigator.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { 6 }, company.Nodes.Cast<TreeNode>().Select(n => ((BOEntity)n.Tag).ID));
            navigator.Dispose();
        }

        [Fact]
        public void EntitiesNavigatorShowsTheKeyFiguresOfTheSelectionInFront()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                Reflect.Call(fw, "LoadDictionnaries", false); // the business dictionary, as the sign-in's worker loads it
                // Arbelo Trading (1), listed and selected in the window in front
                using (Form front = new Form())
                {
                    DockPanel panel = new DockPanel { Dock = DockStyle.Fill };
                    front.Controls.Add(panel);
                    front.Show();
                    EntityTableWindow list = new EntityTableWindow(new BOEntityList(new[] { new BOEntity(BODictionary.GetEntityDef("Company"), 1) }));
                    list.Show(panel, DockState.Document);
                    SignedIn.All(list).OfType<DataGridView>().Single().Rows[0].Selected = true;
                    Reflect.Call(fw, "NavigatorMenuClicked", null, EventArgs.Empty);
                }

                KPINavigatorWindow navigator = fw.frameworkDockPanel.Contents.OfType<KPINavigatorWindow>().Single();
                TreeNode company = navigator.Nodes.Cast<TreeNode>().Single();
                company.TreeView.SelectedNode = company;
                ListView figures = SignedIn.All(navigator).OfType<ListView>().Single();
                Assert.Contains(figures.Items.Cast<ListViewItem>(), i => i.Text == "Risk" && i.SubItems[1].Text == "High");
            });
        }
    }
}
