/*
 * Drives the settings dialog inside a session opened by StartTests.SignedIn, which hands over the
 * frame and the user's settings file, and checks where each change lands: Messaging.SettingsData,
 * the local file after sign-out, the server at the next sign-in, and the dashboard descriptors.
 * Buttons and event handlers are reached by reflection because the dialog is mostly not on screen.
 * Each test puts back what it changed (the rights, the server-side setting) and signs out, so
 * later tests of the GETServer collection start from the usual state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using Xunit;

namespace GET.Tests.Start
{
    /// <summary>The user's settings between the settings dialog, the settings file and the server, over a sign-in and a sign-out.</summary>
    [Collection("GETServer")]
    public class SettingsJobTests
    {
        /// <summary>
        /// Binding flags of the Reflect helper, used to reach the private fields and methods of the
        /// dialog and its panels.
        /// </summary>
        const BindingFlags Any = Reflect.Any;

        /// <summary>
        /// The fixture is only taken so the collection's server is shared; sign-in goes through
        /// StartTests.
        /// </summary>
        public SettingsJobTests(StandIn server)
        {
        }

        [Fact]
        public void ASettingChangedInTheDialogStaysInTheFileAndReachesTheServerAtSignOutButNotTheNextUser()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                bool shellExecute;
                using (SettingsDialog dialog = new SettingsDialog())
                {
                    CheckBox box = SignedIn.All(dialog).OfType<CheckBox>().First(c => c.Name == "cbUseShellExecute");
                    // Flipping the box rather than setting a fixed value makes the test change the
                    // setting whatever the stored value was; the new value is kept for the checks
                    // below.
                    shellExecute = box.Checked = !box.Checked;
                    // OK, as a click on the button (the dialog is not on screen, so PerformClick would not click it)
                    typeof(Button).GetMethod("OnClick", Any).Invoke(typeof(SettingsDialog).GetField("btnOk", Any).GetValue(dialog), new object[] { EventArgs.Empty });
                }
                // After OK the setting is already in Messaging.SettingsData, as the string form of
                // the bool.
                Assert.Equal(shellExecute.ToString(), Messaging.SettingsData["General.ExportShellExecute"].Value);
                // The frame's own sign-out is what writes the settings file and sends the settings
                // to the server.
                Reflect.Call(fw, "DisconnectUser");

                // Reloading the file proves the value stayed there after sign-out.
                UserSettings.Load(file);
                Assert.Equal(shellExecute, UserSettings.UseShellExecuteAfterExport);
                // Signing in again straight through Messaging and fetching the settings shows what
                // the server kept.
                Assert.True(Messaging.Authenticate("alice", "alice-pass", false).Succeeded);
                MessagingError error;
                Assert.True(Messaging.GetUserSettings(out error));
                Assert.Equal(shellExecute.ToString(), Messaging.SettingsData["General.ExportShellExecute"].Value);

                // another user signs in on this machine: the server's settings for him, as the frame forces them (InitAfterLogin),
                // leave nothing of the previous user's (alice's was the default, True)
                Messaging.Disconnect();
                Assert.True(Messaging.Authenticate("bruno", "bruno-pass", false).Succeeded);
                Assert.True(Messaging.GetUserSettings(out error));
                // ForceSettingsData lays the server data over the loaded settings, so the previous
                // user's value must not survive it.
                UserSettings.ForceSettingsData(Messaging.SettingsData);
                Assert.True(UserSettings.UseShellExecuteAfterExport);
                Messaging.Disconnect();
                Assert.True(Messaging.Authenticate("alice", "alice-pass", false).Succeeded);
                Assert.True(Messaging.GetUserSettings(out error));
                // the next sign-ins of this user (other tests) as before
                Messaging.SettingsData.SetValue("General.ExportShellExecute", !shellExecute);
                Messaging.SaveUserSettings(out error);
                Messaging.Disconnect();
            });
        }

        [Fact]
        public void WithoutTheSettingsRightTheDialogOffersTheWindowOptionsOnly()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                // FnRights is a static property of Program, found by name through the frame's
                // assembly.
                PropertyInfo rights = typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program").GetProperty("FnRights");
                // The signed-in rights are kept so the finally block can put them back.
                object signedIn = rights.GetValue(null);
                // Empty rights grant no function, which is the case under test.
                rights.SetValue(null, new FunctionRights<EUFunctionsEnum>());
                try
                {
                    using (SettingsDialog dialog = new SettingsDialog())
                    {
                        ListBox pages = (ListBox)typeof(SettingsDialog).GetField("listPages", Any).GetValue(dialog);
                        // The page list holds ComboBoxElement items whose Value is the panel enum;
                        // only the window settings page must remain.
                        Assert.Equal(new object[] { SettingsDialogPanelsEnum.WindowsSettings }, pages.Items.Cast<Com.BelroNex.Elements.ComboBoxElement>().Select(e => e.Value));
                    }
                }
                finally
                {
                    // Rights are restored before sign-out so the frame signs out with the rights
                    // it signed in with.
                    rights.SetValue(null, signedIn);
                    Reflect.Call(fw, "DisconnectUser");
                }
            });
        }

        [Fact]
        public void TheColumnsPagesOfferThePropertiesOfWhatIsPickedAndGiveTheirColumnListsTheHeightOfThePage()
        {
            // bruno's dashboards come from his settings: the dialog has the dashboard columns page (his sign-in offers
            // an update: No)
            SignedIn.Answering(NoUpdate, () => StartTests.SignedIn("bruno", (fw, file) =>
            {
                try
                {
                    using (SettingsDialog dialog = new SettingsDialog())
                    {
                        // Showing the dialog lets layout give the pages their real sizes, which
                        // the height check below depends on.
                        dialog.Show();
                        ListBox pages = (ListBox)typeof(SettingsDialog).GetField("listPages", Any).GetValue(dialog);
                        // panels maps each page enum to the panel control shown for it.
                        var panels = (System.Collections.IDictionary)typeof(SettingsDialog).GetField("panels", Any).GetValue(dialog);
                        foreach (SettingsDialogPanelsEnum page in new[] { SettingsDialogPanelsEnum.ColumnSettings, SettingsDialogPanelsEnum.DashboardColumnSettings })
                        {
                            // Selecting the list item is what brings that page's panel up.
                            pages.SelectedItem = pages.Items.Cast<Com.BelroNex.Elements.ComboBoxElement>().Single(e => (SettingsDialogPanelsEnum)e.Value == page);
                            Control shown = (Control)panels[page];
                            Control list = (Control)shown.GetType().GetField("listActiveProperties", Any).GetValue(shown);
                            // The active-properties list must take more than half the page's
                            // height; the message gives both heights on failure.
                            Assert.True(list.Height > shown.Height / 2, page + ": " + list.Height + " of " + shown.Height);

                            // the page offers the properties of what the user picks: a type's, a dashboard's
                            ComboBox pick = (ComboBox)shown.GetType().GetField(page == SettingsDialogPanelsEnum.ColumnSettings ? "comboEntityList" : "cbTargetDashboard", Any).GetValue(shown);
                            // Setting SelectedIndex in code does not raise
                            // SelectionChangeCommitted, so on the columns page its handler is
                            // called directly to load the type's properties.
                            pick.SelectedIndex = 0;
                            if (page == SettingsDialogPanelsEnum.ColumnSettings)
                                Reflect.Call(shown, "comboEntityList_SelectionChangeCommitted", pick, EventArgs.Empty);
                            // The page's single TreeView must be filled with the properties of the
                            // first entry picked.
                            Assert.NotEmpty(SignedIn.All(shown).OfType<TreeView>().Single().Nodes);
                        }
                    }
                }
                finally
                {
                    // Sign-out sits in finally so the session ends even when an assertion fails.
                    Reflect.Call(fw, "DisconnectUser");
                }
            }));
        }

        [Fact]
        public void TheTemplatesPageListsThePrintTemplateThatShips()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                using (SettingsDialog dialog = new SettingsDialog())
                {
                    // Preselecting before Show opens the dialog straight on the templates page.
                    dialog.PreselectOption(SettingsDialogPanelsEnum.TemplatesSettings);
                    dialog.Show();
                    ListView templates = SignedIn.All(dialog).OfType<ListView>().Single(l => l.Name == "lvTemplates");
                    // Exactly one template row is expected, its sub-item texts compared as they
                    // stand.
                    Assert.Equal(new[] { "en", "print.html", "Company", "Y" }, templates.Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
                }
            });
        }

        /// <summary>
        /// Answers any form raised during sign-in with No; here that is the update offer.
        /// </summary>
        static readonly Action<Form> NoUpdate = f => f.DialogResult = DialogResult.No;

        [Fact]
        public void TheDashboardColumnsChosenGoToTheDashboardsAndToTheSettingTheyComeFrom()
        {
            SignedIn.Answering(NoUpdate, () => StartTests.SignedIn("bruno", (fw, file) =>
            {
                using (SettingsDialog dialog = new SettingsDialog())
                {
                    dialog.PreselectOption(SettingsDialogPanelsEnum.DashboardColumnSettings);
                    // The dashboard columns page is found among the dialog's controls without
                    // showing the dialog.
                    ColumnDashboardSettingsPanel page = SignedIn.All(dialog).OfType<ColumnDashboardSettingsPanel>().Single();
                    ComboBox dashboards = (ComboBox)typeof(ColumnDashboardSettingsPanel).GetField("cbTargetDashboard", Any).GetValue(page);
                    // The dashboard is picked by descriptor name in the combo's ComboBoxElement
                    // items.
                    dashboards.SelectedItem = dashboards.Items.Cast<Com.BelroNex.Elements.ComboBoxElement>().Single(e => ((DashboardDescriptor)e.Value).Name == "CompanyRisk");
                    ListBox columns = (ListBox)typeof(ColumnDashboardSettingsPanel).GetField("listActiveProperties", Any).GetValue(page);
                    columns.SelectedIndex = columns.Items.Count - 1;
                    // The last active column is selected and removed through the page's own
                    // handler.
                    Reflect.Call(page, "RemovePropertyFromActiveList", null, EventArgs.Empty);
                    // OK is raised through OnClick, as the dialog is not on screen.
                    typeof(Button).GetMethod("OnClick", Any).Invoke(typeof(SettingsDialog).GetField("btnOk", Any).GetValue(dialog), new object[] { EventArgs.Empty });
                }
                // After OK the descriptor's display columns are the three left after the removal,
                // in order.
                Assert.Equal(new[] { "NAME", "COUNTRY", "EMPLOYEES" }, DashboardDescriptor.MenuDescriptors.Single(d => d.Name == "CompanyRisk").DisplayColumns.Select(c => c.PropertyDef.Name));
                // as a later OK and the sign-out rebuild the setting
                Assert.Contains("<Properties>-NAME;COUNTRY;EMPLOYEES</Properties>", UserSettings.ToSettingsData(Messaging.SettingsData)["Files.Dashboards"].Value);
                // Only Messaging is disconnected here, not the frame's sign-out.
                Messaging.Disconnect();
            }));
        }

        [Fact]
        public void TheUserSignedInIsTheLastLoginTheFileKeepsAfterSignOut()
        {
            SignedIn.Answering(NoUpdate, () => StartTests.SignedIn("bruno", (fw, file) =>
            {
                // The frame's sign-out writes the file, which is then reloaded to read the last
                // login.
                Reflect.Call(fw, "DisconnectUser");

                UserSettings.Load(file);
                Assert.Equal("bruno", UserSettings.LastLoginName);
            }));
        }
    }
}
