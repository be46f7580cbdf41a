/*
 * Signs a user in against the test server through StartTests.SignedIn and drives the frame's menu
 * items and the tasks of a company's context menu. Boxes are answered through SignedIn.Answering,
 * and the windows that open are found in the dock panel's contents. RunOnCompany loads company 1
 * from the server and clicks the context-menu entry whose tag is the task. OnlyRow builds on it to
 * read the single row of the grid in the window the task opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Start;
using GET.Tests.Windows;
using Xunit;

namespace GET.Tests.Frame
{
    /// <summary>The jobs of the frame's menus and of the tasks of an entity's context menu, for a signed-in user.</summary>
    [Collection("GETServer")]
    public class FrameJobTests
    {
        /// <summary>
        /// Taking the server fixture makes xUnit start the server before these tests run.
        /// </summary>
        public FrameJobTests(StandIn server)
        {
        }

        static T Field<T>(FrameworkWindow fw, string name)
        {
            // The frame's menu items and status strip are private fields, read by name through
            // reflection and cast to the type the caller asks for.
            return (T)typeof(FrameworkWindow).GetField(name, Reflect.Any).GetValue(fw);
        }

        /// <summary>Clicks the entry of Arbelo Trading's context menu (of the shipped UI.Flows.xml) that runs the task.</summary>
        static void RunOnCompany(string task)
        {
            BOEntityDef company = BODictionary.GetEntityDef("Company");
            BOEntity target = new BOEntity(company, 1);
            MessagingError error;
            // All the company's properties are loaded first, so the menu sees a complete entity.
            // The error output is not checked.
            Messaging.LoadBO(target, company.Properties.Values.ToList(), out error);
            // Single fails the test if the menu has no entry tagged with the task, or more than
            // one.
            UIMenuParser.GetContextMenu(target, false).Items.OfType<ToolStripMenuItem>().Single(i => (string)i.Tag == task).PerformClick();
        }

        [Fact]
        public void AnExpiredSessionSignsTheUserOutAndAsksForTheLoginAgain()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // a window shows a reply of the server that has ended the session
                List<string> boxes = SignedIn.Answering(f => f.Close(), () => GETWindow.ManageMessagingErrorStatic(null, new MessagingError(ResponseStatus.NotLogged, null, null, 0)));

                // Handling that error signs the user out on the client.
                Assert.False(Messaging.UserConnected);
                // the login starts again (AutoLoginOnSessionExpiration) with the licence check, which the stand-in refuses
                Assert.Equal(2, boxes.Count);
                Assert.Contains(TranslationDictionary.TranslateKey("m_LICERR_InvalidServerLicense"), boxes[1]);
            });
        }

        [Fact]
        public void FileCurrentProfileShowsTheUserAndTheProfile()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // The profile item shows exactly one box. Its text is returned and the box is
                // closed.
                string profile = Assert.Single(SignedIn.Answering(f => f.Close(), Field<ToolStripItem>(fw, "menuFileProfile").PerformClick));

                Assert.Contains(TranslationDictionary.TranslateKey("m_UserName") + ": alice", profile);
                Assert.Contains(TranslationDictionary.TranslateKey("m_AccessLevel") + ": Full access", profile);
                // The role line uses the profile the server sent at sign-in.
                Assert.Contains(TranslationDictionary.TranslateKey("m_CaseManagementRole") + ": " + Messaging.Descriptor.Profile.CaseManagementRole, profile);
            });
        }

        [Fact]
        public void ExpertModeOffersTheExpertSearchesOneOpensOnItsType()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // The frame is put on screen first, so its menus and windows are laid out for
                // clicking.
                StartTests.OnScreen(fw);
                ToolStripItemCollection entities = Field<ToolStripMenuItem>(fw, "menuEntitiesRoot").DropDownItems;
                // Turning expert mode on makes expert search entries appear in the Entities menu.
                entities.OfType<ToolStripMenuItem>().Single(i => i.Name == "menuActivateExpert").PerformClick();
                // The first visible entry tagged with a UIMenu is the first expert search.
                // Available excludes hidden items.
                ToolStripItem first = entities.Cast<ToolStripItem>().First(i => i.Tag is UIMenu && i.Available);
                first.PerformClick();
                // Expert search is switched back off in the user settings, so later tests start in
                // standard mode.
                UserSettings.ExpertSearch = false;

                Assert.True(((UIMenu)first.Tag).IsAdvanced);
                // The window title ends in the plural name of the menu's entity type, looked up
                // under the key m_entity_<name>_p.
                string type = TranslationDictionary.TranslateKey("m_entity_" + ((UIMenu)first.Tag).BOName + "_p");
                AdvancedSearchWindow window = fw.frameworkDockPanel.Contents.OfType<AdvancedSearchWindow>().Single();
                Assert.EndsWith(" - " + type, window.Text);

                // the first condition's field, one line high; a click offers the type's indexed properties (Name), and the
                // one picked shows in it and is followed by its operators
                PropertyPickerControl picker = SignedIn.All(window).OfType<PropertyPickerControl>().Single();
                // The picker's single Label is the condition's field, and clicking it opens the
                // property tree.
                Label field = picker.Controls.OfType<Label>().Single();
                SignedIn.Answering(f =>
                {
                    TreeView tree = SignedIn.All(f).OfType<TreeView>().Single();
                    typeof(PropertyTreeControl).GetMethod("NodeDoubleClicked", Reflect.Any).Invoke(SignedIn.All(f).OfType<PropertyTreeControl>().Single(),
                        new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes.Cast<TreeNode>().Single(), MouseButtons.Left, 2, 0, 0) });
                }, () => typeof(Control).GetMethod("OnClick", Reflect.Any).Invoke(field, new object[] { EventArgs.Empty }));
                // Once a property is picked, the picker is exactly as tall as its maximum height,
                // which is one line.
                Assert.Equal(picker.MaximumSize.Height, picker.Height);
                Assert.Equal(TranslationDictionary.TranslateKey("m_property_NAME"), field.Text);
                // Exactly one ComboBox appears after the pick: the operator list of the chosen
                // property.
                ComboBox op = Assert.Single(SignedIn.All(window).OfType<ComboBox>());

                // Name contains "Arbelo": the search writes its count in the status bar, as the standard search does
                op.SelectedIndex = op.FindStringExact(TranslationDictionary.TranslateKey("m_operator_Contains"));
                // Setting SelectedIndex does not raise SelectionChangeCommitted, so the protected
                // raiser is invoked to let the window react to the operator.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Reflect.Any).Invoke(op, new object[] { EventArgs.Empty });
                SignedIn.All(window).OfType<TextBox>().Single().Text = "Arbelo";
                // The expected status text formats the translated count message with 1 record.
                string found = string.Format(TranslationDictionary.TranslateKey("m_RecordsFound"), 1);
                // The click and the wait run on the UI thread. PumpUntil keeps processing messages
                // until the status strip shows the count, so the search's asynchronous result can
                // arrive.
                SignedIn.OnUIThread(() =>
                {
                    SignedIn.All(window).OfType<Button>().Single(b => b.Text == TranslationDictionary.TranslateKey("m_Search")).PerformClick();
                    SignedIn.PumpUntil(() => Field<ToolStripItem>(fw, "stripStatus").Text == found);
                });
                Assert.Equal(found, Field<ToolStripItem>(fw, "stripStatus").Text);
            });
        }

        [Fact]
        public void TheWebBrowserTaskOpensABrowserWindowOnItsAddress()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // The BrowserWindow count is taken before the task, because other tests may
                // already have opened some.
                int before = fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Count();

                // The task's tag holds the task name, a backslash, then its url parameter.
                RunOnCompany(@"WebBrowser\url=http://localhost:8080/DataInformation.html");

                // the window has no engine to load the address with here: given one, it says it is loading it
                Assert.Equal(before + 1, fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Count());
                // The status strip shows the translated loading message once the browser window is
                // opened.
                Assert.Equal(TranslationDictionary.TranslateKey("m_LoadingPage"), Field<ToolStripItem>(fw, "stripStatus").Text);
            });
        }

        /// <summary>Runs the task on Arbelo Trading (a box it shows fails the test): the window of type T that it opens lists
        /// one row, whose values are given.</summary>
        static IEnumerable<string> OnlyRow<T>(FrameworkWindow fw, string task) where T : Control
        {
            // Assert.Empty fails if the task shows any box. Such a box is closed so the test does
            // not hang.
            Assert.Empty(SignedIn.Answering(f => f.Close(), () => RunOnCompany(task)));
            // Exactly one window of type T must be docked, holding exactly one grid.
            DataGridView grid = SignedIn.All(fw.frameworkDockPanel.Contents.OfType<T>().Single()).OfType<DataGridView>().Single();
            // The grid must have exactly one row. Its cells are turned into strings with
            // Convert.ToString, so a null becomes an empty string.
            return Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value));
        }

        [Fact]
        public void ShareholdersListsTheCompanysOwner()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                IEnumerable<string> owner = OnlyRow<RelationTableWindow>(fw, "Shareholders");
                Assert.Contains("Corvalen Holding", owner);
                // The share appears as the text of the stored number.
                Assert.Contains("0.6", owner); // its share: the relation's default column
            });
        }

        [Fact]
        public void DirectListListsTheCompany()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                IEnumerable<string> arbelo = OnlyRow<EntityTableWindow>(fw, "DirectList");
                Assert.Contains("Arbelo Trading", arbelo);
                Assert.Contains("High", arbelo); // its RISK by the enumeration's name, in the user's default columns
            });
        }

        [Fact]
        public void CopyValuesPutsTheCompanysPropertiesOnTheClipboard()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // The parameter after the backslash asks for the company's current state.
                RunOnCompany(@"CopyToClipboard\content=CurrentState");

                // The clipboard text starts with the entity type and name and uses bare '\n' line
                // breaks. Each property follows on its own line, starting with a tab.
                Assert.StartsWith("Company Arbelo Trading\n", Clipboard.GetText());
                Assert.Contains("\tNAME=Arbelo Trading\n", Clipboard.GetText());
                Assert.Contains("\tRISK=High\n", Clipboard.GetText()); // as the grids show it, not its key
            });
        }

        [Fact]
        public void MonitoringOpensTheCompanysDashboardOnItAlone()
        {
            // The whole test runs on the UI thread, because the dashboard fills its grid
            // asynchronously and PumpUntil processes messages until rows arrive.
            StartTests.SignedIn("alice", (fw, file) => SignedIn.OnUIThread(() =>
            {
                StartTests.OnScreen(fw);
                RunOnCompany("Monitoring");

                DataGridView grid = SignedIn.All(fw.frameworkDockPanel.Contents.OfType<MonitoringWindow>().Single()).OfType<DataGridView>().Single();
                SignedIn.PumpUntil(() => grid.Rows.Count > 0);
                // The dashboard opened from one company lists that company alone.
                DataGridViewRow company = Assert.Single(grid.Rows.Cast<DataGridViewRow>());
                Assert.Contains("Arbelo Trading", company.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
            }));
        }

        [Fact]
        public void EntitiesNavigatorOpensTheNavigatorOnAClick()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                StartTests.OnScreen(fw);
                Field<ToolStripItem>(fw, "menuEntitiesNavigator").PerformClick();

                // Exactly one navigator window is docked after the click.
                Assert.Single(fw.frameworkDockPanel.Contents.OfType<KPINavigatorWindow>());
            });
        }

        [Fact]
        public void WindowsNotificationsShowsWhatTheServerCarriedAtSignIn()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // one more, in the afternoon, as a server response carries it
                fw.PendingNotifications.Enqueue((Notification)new XmlSerializer(typeof(Notification)).Deserialize(new StringReader(
                    "<Notification type='ClientRestartNeeded' when='2026-01-01T15:30:00'><Title>Late</Title><Text>Restart</Text></Notification>")));
                // The restart flag and the list are captured from inside the callback, before the
                // dialog is closed.
                bool restart = false;
                string[] listed = null;
                Assert.Single(SignedIn.Answering(f =>
                {
                    // btnRestart is enabled when a listed notification needs a client restart.
                    restart = ((Control)typeof(NotificationsDialog).GetField("btnRestart", Reflect.Any).GetValue(f)).Enabled;
                    // Each row is read as its first column's text followed by the second column's
                    // text.
                    listed = ((ListView)typeof(NotificationsDialog).GetField("lvEvents", Reflect.Any).GetValue(f)).Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
                    f.Close();
                }, Field<ToolStripItem>(fw, "menuWindowsNotifications").PerformClick));

                // the newest first, at its time, with the restart it needs offered; then the one carried at sign-in
                Assert.Equal("20260101 15:30 Late", listed[0]);
                // The second row is the notification the server carried at sign-in.
                Assert.EndsWith(" Data delivery loaded", listed[1]);
                Assert.True(restart);
            });
        }

        [Fact]
        public void HelpAboutShowsTheVersionAndDataInfoAndSupportOpenTheirPages()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                Color copyright = Color.Empty;
                string about = Assert.Single(SignedIn.Answering(f => { copyright = f.Controls.Find("lblCopyright", true).Single().ForeColor; f.Close(); }, Field<ToolStripItem>(fw, "menuHelpAbout").PerformClick));
                // The version line is followed by the data's month in parentheses.
                Assert.Contains(string.Format(TranslationDictionary.TranslateKey("m_VersionPlaceholder"), Application.ProductVersion) + " (2026-01)", about); // the data's month
                Assert.Equal(Color.Black, copyright); // over the light branding picture

                // a page's window opens once the page is read from the server
                int before = fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Count();
                // Both items read their page from the server and each opens a window, so the count
                // grows by two.
                Field<ToolStripItem>(fw, "menuHelpDataInfo").PerformClick();
                Field<ToolStripItem>(fw, "menuHelpSupport").PerformClick();
                Assert.Equal(before + 2, fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Count());
            });
        }

        [Fact]
        public void HelpReleaseNotesOpensThemInABrowserWindow()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                int before = fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Count();

                // No box may appear while the release notes open.
                Assert.Empty(SignedIn.Answering(f => f.Close(), Field<ToolStripItem>(fw, "menuHelpReleaseNotes").PerformClick));

                Assert.Equal(before + 1, fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Count());
                // The newest browser window is last in the dock panel's contents and carries the
                // translated title.
                Assert.Equal(TranslationDictionary.TranslateKey("m_ReleaseNotes"), fw.frameworkDockPanel.Contents.OfType<BrowserWindow>().Last().Text);
            });
        }
    }
}
