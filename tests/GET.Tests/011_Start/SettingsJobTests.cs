using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Start
{
    /// <summary>The user's settings between the settings dialog, the settings file and the server, over a sign-in and a sign-out.</summary>
    [Collection("GETServer")]
    public class SettingsJobTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public SettingsJobTests(StandIn server)
        {
            // the program's entry assembly, as StartTests gives it
            RuntimeHelpers.RunClassConstructor(typeof(StartTests).TypeHandle);
        }

        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        /// <summary>
        /// Starts the frame on the program's runtime files and a user settings file of its own, and signs the user in as
        /// the frame does once its worker has authenticated them; then runs the test and restores the client settings.
        /// </summary>
        static void SignedIn(string user, Action<FrameworkWindow, string> test)
        {
            string standIn = ClientSettings.ApplicationPath, bin = AppDomain.CurrentDomain.BaseDirectory;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string settings = Path.Combine(dir, "ClientSettings.xml"), userSettings = Path.Combine(dir, "UserSettings.xml");
            File.Copy(Path.Combine(bin, "config", "UserSettings.xml"), userSettings);
            File.WriteAllText(settings, File.ReadAllText(Path.Combine(bin, "ClientSettings.xml"))
                .Replace(">8080<", ">" + new Uri(ClientSettings.ServerURL).Port + "<")
                .Replace("</Settings>", "<Section name=\"Files\"><Value key=\"UserSettingsFile\">" + userSettings + "</Value></Section></Settings>"));
            ClientSettings.Load(settings, bin, bin, bin);
            typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.ApplicationArguments")
                .GetMethod("SetArguments").Invoke(null, new object[] { new string[0] });
            try
            {
                using (FrameworkWindow fw = new FrameworkWindow())
                {
                    FieldInfo details = typeof(FrameworkWindow).GetField("expDetails", Any);
                    details.SetValue(fw, Activator.CreateInstance(details.FieldType, true)); // as WindowLoad does
                    Call(fw, "LoadUserSettings");
                    Call(fw, "LoadDictionnaries", true);
                    typeof(UIMenuParser).GetMethod("Reset", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                    Messaging.Disconnect();
                    Type login = typeof(FrameworkWindow).GetNestedType("Login", BindingFlags.NonPublic);
                    object credentials = Activator.CreateInstance(login, Any, null, new object[] { user, user + "-pass", true, null }, null);
                    UserDescriptor descriptor = (UserDescriptor)Call(fw, "AuthenticateUser", credentials);
                    Messaging.CheckDictionary();
                    Call(fw, "bwInit_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(descriptor, null, false));
                    test(fw, userSettings);
                }
            }
            finally
            {
                ClientSettings.Load(Path.Combine(standIn, "ClientSettings.xml"), standIn, standIn, standIn);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ASettingChangedInTheDialogStaysInTheFileAndReachesTheServerAtSignOut()
        {
            SignedIn("alice", (fw, file) =>
            {
                using (SettingsDialog dialog = new SettingsDialog())
                {
                    Func<Control, CheckBox> find = null;
                    find = c => c as CheckBox != null && c.Name == "cbEnableAutoUpdate" ? (CheckBox)c : c.Controls.Cast<Control>().Select(find).FirstOrDefault(x => x != null);
                    find(dialog).Checked = true;
                    // OK, as a click on the button (the dialog is not on screen, so PerformClick would not click it)
                    typeof(Button).GetMethod("OnClick", Any).Invoke(typeof(SettingsDialog).GetField("btnOk", Any).GetValue(dialog), new object[] { EventArgs.Empty });
                }
                Assert.Equal("True", Messaging.SettingsData["General.EnableAutoUpdate"].Value);
                Call(fw, "DisconnectUser");

                UserSettings.Load(file);
                Assert.True(UserSettings.EnableAutoUpdate);
                Assert.True(Messaging.Authenticate("alice", "alice-pass", false).Succeeded);
                MessagingError error;
                Assert.True(Messaging.GetUserSettings(out error));
                Assert.Equal("True", Messaging.SettingsData["General.EnableAutoUpdate"].Value);
                // the next sign-ins of this user (other tests) check for no update
                Messaging.SettingsData.SetValue("General.EnableAutoUpdate", false);
                Messaging.SaveUserSettings(out error);
                Messaging.Disconnect();
            });
        }

        [Fact]
        public void WithoutTheSettingsRightTheDialogOffersTheWindowOptionsOnly()
        {
            SignedIn("alice", (fw, file) =>
            {
                PropertyInfo rights = typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program").GetProperty("FnRights");
                object signedIn = rights.GetValue(null);
                rights.SetValue(null, new FunctionRights<EUFunctionsEnum>());
                try
                {
                    using (SettingsDialog dialog = new SettingsDialog())
                    {
                        ListBox pages = (ListBox)typeof(SettingsDialog).GetField("listPages", Any).GetValue(dialog);
                        Assert.Equal(new object[] { SettingsDialogPanelsEnum.WindowsSettings }, pages.Items.Cast<Com.BelroNex.Elements.ComboBoxElement>().Select(e => e.Value));
                    }
                }
                finally
                {
                    rights.SetValue(null, signedIn);
                    Call(fw, "DisconnectUser");
                }
            });
        }

        [Fact]
        public void TheColumnsPagesGiveTheirColumnListsTheHeightOfThePage()
        {
            SignedIn("alice", (fw, file) =>
            {
                try
                {
                    using (SettingsDialog dialog = new SettingsDialog())
                    {
                        ListBox pages = (ListBox)typeof(SettingsDialog).GetField("listPages", Any).GetValue(dialog);
                        var panels = (System.Collections.IDictionary)typeof(SettingsDialog).GetField("panels", Any).GetValue(dialog);
                        foreach (SettingsDialogPanelsEnum page in new[] { SettingsDialogPanelsEnum.ColumnSettings, SettingsDialogPanelsEnum.DashboardColumnSettings })
                        {
                            pages.SelectedItem = pages.Items.Cast<Com.BelroNex.Elements.ComboBoxElement>().Single(e => (SettingsDialogPanelsEnum)e.Value == page);
                            Control shown = (Control)panels[page];
                            Control list = (Control)shown.GetType().GetField("listActiveProperties", Any).GetValue(shown);
                            Assert.True(list.Height > shown.Height / 2, page + ": " + list.Height + " of " + shown.Height);
                        }
                    }
                }
                finally
                {
                    Call(fw, "DisconnectUser");
                }
            });
        }

        [Fact]
        public void TheUserSignedInIsTheLastLoginTheFileKeepsAfterSignOut()
        {
            SignedIn("bruno", (fw, file) =>
            {
                Call(fw, "DisconnectUser");

                UserSettings.Load(file);
                Assert.Equal("bruno", UserSettings.LastLoginName);
            });
        }
    }
}
