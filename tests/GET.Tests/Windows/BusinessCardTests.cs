using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.GETServer;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class BusinessCardTests
    {
        readonly StandIn server;

        public BusinessCardTests(StandIn server)
        {
            this.server = server;
        }

        /// <summary>A card as the BusinessCard task shows it, in a tab smaller than the card's design: a company's with a
        /// one-field layout, or (shipped) the type's layout as it ships, e.g. Quay wall works (16), a contract with a case and alerts.</summary>
        static EntityBusinessCardWindow2 ShowCard(Form frame, string type = null, int id = 1, bool shipped = false, string groups = "")
        {
            type = type ?? MessagingSettings.DefaultCompanyEntityName;
            string layout = Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", type));
            Directory.CreateDirectory(Path.GetDirectoryName(layout));
            if (shipped && !File.Exists(layout))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", Path.GetFileName(layout)), layout, true);
            else if (!shipped)
                File.WriteAllText(layout, "<DetailScreen><Signaletics><property name=\"NAME\"/></Signaletics><Radar/><ExtraGroups>" + groups + "</ExtraGroups><Alerts/><Neighbors/></DetailScreen>");
            DockPanel panel = new DockPanel();
            frame.Size = new System.Drawing.Size(700, 500);
            SignedIn.OnScreen(panel, frame);
            EntityBusinessCardWindow2 card = new EntityBusinessCardWindow2(new BOEntity(BODictionary.GetEntityDef(type), id), type);
            card.Show(panel, DockState.Document);
            Application.DoEvents();
            return card;
        }

        [Fact]
        public void ACardInASmallerTabKeepsTheWidthOfItsTitleAndFields()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (Form frame = new Form())
            {
                EntityBusinessCardWindow2 card = ShowCard(frame);

                // the flow of the card's panels stretches them to its widest one; none may collapse (Mono hides a control of no width)
                foreach (string name in new[] { "pnlTitle", "pnlSignaletics" })
                    Assert.Equal(800, card.Controls.Find(name, true)[0].Width);
                Assert.Equal(BODictionary.GetEntityDef(MessagingSettings.DefaultCompanyEntityName), card.Entity.Type);
            }
        }

        [Fact]
        public void AnExtraGroupOfThreeFieldsIsTallEnoughForItsSecondRow()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (Form frame = new Form())
            {
                EntityBusinessCardWindow2 card = ShowCard(frame, groups: "<Group label=\"Facts\"><property name=\"COUNTRY\"/><property name=\"EMPLOYEES\"/><property name=\"FOUNDED\"/></Group>");

                // its title and two rows of two fields, the second half filled
                ReportTableControl group = SignedIn.All(card).OfType<ReportTableControl>().Single();
                Assert.Equal(30 + 2 * 25, group.Height);
            }
        }

        [Fact]
        public void ARelationsTopInTheLayoutLimitsTheNeighboursShown()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // the group's shipped layout, its members limited to two
            string layout = Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", "Group"));
            Directory.CreateDirectory(ClientSettings.ReportsPath);
            File.WriteAllText(layout, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", Path.GetFileName(layout)))
                .Replace("<Relation type=\"MEMBERSHIP\" role=\"Dest\">", "<Relation type=\"MEMBERSHIP\" role=\"Dest\" top=\"2\">"));
            try
            {
                using (Form frame = new Form())
                {
                    // Arbelo Group (11) has three members
                    EntityBusinessCardWindow2 card = ShowCard(frame, "Group", 11, true);
                    Control members = SignedIn.All(card).OfType<BOTableControlEx>().Single(t => t.DisplayType.Name == "MEMBERSHIP");
                    Assert.Equal(2, SignedIn.All(members).OfType<DataGridView>().Single().Rows.Count);
                }
            }
            finally
            {
                File.Delete(layout);
            }
        }

        [Fact]
        public void CardsCloseWithoutError()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            Exception thrown = null;
            ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (Form frame = new Form())
                    // as WinLister.CloseAll does at sign-out: the card's labels go before the bold font of its fields
                    ShowCard(frame).Close();
                using (Form frame = new Form())
                {
                    EntityBusinessCardWindow2 card = ShowCard(frame, "Contract", 16, true);
                    Assert.NotEqual(0, ((DataGridView)card.Controls.Find("rgvAlerts", true)[0]).Rows.Count);

                    // Mono's grid clears its selection as it is disposed: the alerts' selection handler must not run then
                    card.Close();
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Null(thrown);
        }

        [Fact]
        public void ACardShowsTheStatusOfItsEntitysCase()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            using (Form frame = new Form())
            {
                EntityBusinessCardWindow2 card = ShowCard(frame, "Contract", 16, true);

                Assert.Equal("Unassigned", card.Controls.Find("lblCaseStatus", true)[0].Text);
            }
        }

        [Fact]
        public void ARightClickOnAnAlertsValueShowsTheScoresItsDetailsHold()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            SignedIn.OnUIThread(() =>
            {
                using (Form frame = new Form())
                {
                    // Harbour Renewal (13): its overall alert, the first row, is detailed by the other scores of the project
                    DataGridView alerts = (DataGridView)ShowCard(frame, "Project", 13, true).Controls.Find("rgvAlerts", true)[0];
                    string[] scores = null;
                    DateTime until = DateTime.Now.AddSeconds(20);
                    // the details box is closed once its worker has listed the scores (or, failing that, after 20 s)
                    SignedIn.Answering(f =>
                    {
                        DataGridView values = f.Controls.Find("lstVwAlertValues", true).OfType<DataGridView>().SingleOrDefault();
                        if (values != null && values.Rows.Count == 0 && DateTime.Now < until)
                            return;
                        scores = values?.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)).ToArray();
                        f.Close();
                    }, () => typeof(DataGridView).GetMethod("OnCellMouseClick", Reflect.Any).Invoke(alerts, new object[] {
                        new DataGridViewCellMouseEventArgs(alerts.Columns["colValue"].Index, 0, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)) }));

                    Assert.Equal(new[] { "55.00", "30.00", "61.00", "38.00", "47.00", "20.00", "12.00" }, scores);
                }
            });
        }
    }
}
