using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Start
{
    /// <summary>The start-up behind the licence check, on the runtime files that ship with the program.</summary>
    [Collection("GETServer")]
    public class StartTests
    {
        const BindingFlags Any = Reflect.Any;

        public StartTests(StandIn server)
        {
        }

        // The runner's test domain has no entry assembly, which the program always has (its exe) and reads for its
        // version: running an empty program in the domain gives it one.
        static StartTests()
        {
            string dir = Path.GetTempPath(), exe = "GETStartEntry" + Guid.NewGuid().ToString("N") + ".exe";
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(Path.GetFileNameWithoutExtension(exe)), AssemblyBuilderAccess.Save, dir);
            TypeBuilder tb = ab.DefineDynamicModule(exe, exe).DefineType("Entry");
            MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            tb.CreateType();
            ab.SetEntryPoint(main);
            ab.Save(exe);
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, exe));
            File.Delete(Path.Combine(dir, exe));
        }

        /// <summary>
        /// Starts the frame on the program's runtime files and a user settings file of its own, and signs the user in as
        /// the frame does once its worker has authenticated them; then runs the test and restores the client settings.
        /// </summary>
        internal static void SignedIn(string user, Action<FrameworkWindow, string> test)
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
                    Reflect.Call(fw, "LoadUserSettings");
                    Reflect.Call(fw, "LoadDictionnaries", true);
                    typeof(UIMenuParser).GetMethod("Reset", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                    Messaging.Disconnect();
                    Type login = typeof(FrameworkWindow).GetNestedType("Login", BindingFlags.NonPublic);
                    object credentials = Activator.CreateInstance(login, Any, null, new object[] { user, user + "-pass", true, null }, null);
                    UserDescriptor descriptor = (UserDescriptor)Reflect.Call(fw, "AuthenticateUser", credentials);
                    Assert.True(descriptor.Succeeded);
                    Messaging.CheckDictionary();
                    Reflect.Call(fw, "bwInit_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(descriptor, null, false));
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
        public void SignsInADataFileUserBuildsTheEntitiesMenuFromTheFlowsAndGetsTheAlertsDescriptions()
        {
            SignedIn("alice", (fw, file) =>
            {
                ToolStripMenuItem entities = (ToolStripMenuItem)typeof(FrameworkWindow).GetField("menuEntitiesRoot", Any).GetValue(fw);
                // One search per SearchForEntities entry, each on its UI.Filters.xml form; the code adds the rest.
                ToolStripItem[] searches = entities.DropDownItems.Cast<ToolStripItem>().Take(3).ToArray();
                Assert.Equal(new[] { "Company", "Person", "Group" }, searches.Select(i => ((UIMenu)i.Tag).Filter.Name));
                Assert.All(searches, i => Assert.True(i.Enabled));
                // the alerts' descriptions, which the alert window shows, come with the sign-in
                Assert.Contains("overall risk of the project", Com.Sydevan.GET.BusinessLayer.Dictionary.BODictionary.GetEntityDef("Project").Properties["AR_PRJ_OverallAlert"].HtmlDescription);
            });
        }

        [Fact]
        public void AChangeOfPasswordGivenAWrongCurrentOneIsRefusedWithItsReason()
        {
            SignedIn("bruno", (fw, file) =>
            {
                // the user types a wrong current password and a new one that follows the rule, reads the answer, then gives up
                string told = null;
                Action user = () =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top is GETMessageBox)
                    {
                        told = string.Join(" ", Windows.SignedIn.All(top).OfType<System.Windows.Forms.Label>().Select(l => l.Text));
                        top.DialogResult = DialogResult.OK;
                    }
                    else if (top is ChangePwdDialog && told == null)
                    {
                        TextBox[] fields = Windows.SignedIn.All(top).OfType<TextBox>().ToArray();
                        fields[1].Text = "not-brunos";
                        fields[2].Text = fields[3].Text = "Newer-pass-123";
                        top.DialogResult = DialogResult.OK;
                    }
                    else if (top is ChangePwdDialog)
                        top.DialogResult = DialogResult.Cancel;
                };
                try
                {
                    Windows.SignedIn.Answering(user, () => Reflect.Call(fw, "ChangeUserPassword", true));
                }
                finally
                {
                    Reflect.Call(fw, "DisconnectUser");
                }
                Assert.Equal("The current password is wrong.", told);
            });
        }

        [Fact]
        public void TheNotificationsWindowOffersToRestartForANotificationThatNeedsIt()
        {
            SignedIn("bruno", (fw, file) =>
            {
                FieldInfo main = typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program").GetField("_mainWnd", BindingFlags.Static | BindingFlags.NonPublic);
                main.SetValue(null, fw); // as Program.Main runs it
                try
                {
                    // as Windows > Notifications shows it, on the newest notification
                    using (NotificationsDialog dialog = new NotificationsDialog())
                    {
                        dialog.Show();
                        Assert.True(((Control)typeof(NotificationsDialog).GetField("btnRestart", Any).GetValue(dialog)).Enabled);
                    }
                }
                finally
                {
                    main.SetValue(null, null);
                    Reflect.Call(fw, "DisconnectUser");
                }
            });
        }
    }
}
