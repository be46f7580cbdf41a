using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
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
            string standIn = ClientSettings.ApplicationPath, bin = AppDomain.CurrentDomain.BaseDirectory, port = new Uri(ClientSettings.ServerURL).Port.ToString();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string settings = Path.Combine(dir, "ClientSettings.xml"), userSettings = Path.Combine(dir, "UserSettings.xml");
            File.Copy(Path.Combine(bin, "config", "UserSettings.xml"), userSettings);
            File.WriteAllText(settings, File.ReadAllText(Path.Combine(bin, "ClientSettings.xml"))
                .Replace(">8080<", ">" + port + "<").Replace("localhost:8080/", "localhost:" + port + "/")
                .Replace("</Settings>", "<Section name=\"Files\"><Value key=\"UserSettingsFile\">" + userSettings + "</Value></Section></Settings>"));
            ClientSettings.Load(settings, bin, bin, bin);
            typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.ApplicationArguments")
                .GetMethod("SetArguments").Invoke(null, new object[] { new string[0] });
            try
            {
                using (FrameworkWindow fw = new FrameworkWindow())
                {
                    OnlyFrame(fw);
                    typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program").GetField("_mainWnd", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, fw); // as Main does
                    FieldInfo details = typeof(FrameworkWindow).GetField("expDetails", Any);
                    details.SetValue(fw, Activator.CreateInstance(details.FieldType, true)); // as WindowLoad does
                    Reflect.Call(fw, "LoadUserSettings");
                    Reflect.Call(fw, "LoadDictionnaries", true);
                    Reflect.Call(fw, "LoadDictionnaries", false); // the business texts, as the start's worker loads them
                    typeof(UIMenuParser).GetMethod("Reset", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                    SignIn(fw, user);
                    test(fw, userSettings);
                }
            }
            finally
            {
                OnlyFrame(null);
                ClientSettings.Load(Path.Combine(standIn, "ClientSettings.xml"), standIn, standIn, standIn);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The program has one frame: the static events keep the handlers of that one only (of none: null).</summary>
        static void OnlyFrame(FrameworkWindow fw)
        {
            foreach (FieldInfo e in new[] { typeof(UIMenuParser).GetField("evtTaskSelected", BindingFlags.Static | BindingFlags.NonPublic),
                typeof(GETWindow).GetField("SessionExpiredWarningDisplayed", BindingFlags.Static | BindingFlags.NonPublic),
                typeof(EventResponseBase).GetField("NotificationReceivedFromResponse", BindingFlags.Static | BindingFlags.NonPublic) })
            {
                Delegate handlers = (Delegate)e.GetValue(null);
                if (handlers != null)
                    e.SetValue(null, Delegate.Combine(handlers.GetInvocationList().Where(h => !(h.Target is FrameworkWindow) || h.Target == fw).ToArray()));
            }
        }

        /// <summary>Signs the user in as the frame does once its worker has authenticated them.</summary>
        internal static void SignIn(FrameworkWindow fw, string user)
        {
            Messaging.Disconnect();
            Type login = typeof(FrameworkWindow).GetNestedType("Login", BindingFlags.NonPublic);
            object credentials = Activator.CreateInstance(login, Any, null, new object[] { user, user + "-pass", true, null }, null);
            UserDescriptor descriptor = (UserDescriptor)Reflect.Call(fw, "AuthenticateUser", credentials);
            Assert.True(descriptor.Succeeded);
            Messaging.CheckDictionary();
            Reflect.Call(fw, "bwInit_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(descriptor, null, false));
        }

        /// <summary>
        /// Puts the signed-in frame on screen, as after its start (WindowLoad, which runs when it is first shown, is done);
        /// the windows that the sign-in opened while it was not are closed first, a window is listed once it has been on
        /// screen.
        /// </summary>
        internal static void OnScreen(FrameworkWindow fw)
        {
            object basket = typeof(FrameworkWindow).GetField("_basketWindow", Any).GetValue(fw);
            fw.frameworkDockPanel.Contents.OfType<Form>().Where(w => w != basket).ToList().ForEach(w => w.Close());
            fw.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), fw, "WindowLoad");
            fw.Show();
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
        public void AStartupWorkerErrorOtherThanAMessagingOneIsShownAndClosesTheSplash()
        {
            Windows.SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                // the splash the start shows while its worker runs
                Form splash = new Com.Sydevan.GET.ClientApp.Windows.SplashScreen();
                splash.Show();
                typeof(FrameworkWindow).GetField("_splash", Any).SetValue(fw, splash);

                List<string> shown = Windows.SignedIn.Answering(f => f.Close(), () => Reflect.Call(fw, "bwInit_RunWorkerCompleted", null,
                    new RunWorkerCompletedEventArgs(null, new IOException("The user settings file is locked"), false)));
                Assert.Contains(shown, t => t.Contains("The user settings file is locked"));
                Assert.True(splash.IsDisposed);
            }
        }

        [Fact]
        public void AChangeOfPasswordGivenAWrongCurrentOneIsRefusedWithItsReason()
        {
            SignedIn("alice", (fw, file) =>
            {
                // the user types a wrong current password and a new one that follows the rule, reads the answer, then gives up
                bool told = false;
                List<string> shown;
                try
                {
                    shown = Windows.SignedIn.Answering(f =>
                    {
                        if (f is ChangePwdDialog && !told)
                        {
                            TextBox[] fields = Windows.SignedIn.All(f).OfType<TextBox>().ToArray();
                            fields[1].Text = "not-alices";
                            fields[2].Text = fields[3].Text = "Newer-pass-123";
                        }
                        told |= !(f is ChangePwdDialog);
                        f.DialogResult = f is ChangePwdDialog && told ? DialogResult.Cancel : DialogResult.OK;
                    }, () => Reflect.Call(fw, "ChangeUserPassword", true));
                }
                finally
                {
                    Reflect.Call(fw, "DisconnectUser");
                }
                Assert.Contains(shown, t => t.Contains("The current password is wrong."));
            });
        }

        [Fact]
        public void HelpFindUpdatesStartsTheUpdaterFromTheProgramFolderWithTheReleaseAddress()
        {
            // the program folder (the working one, as the start script sets it) with its updater
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), current = Environment.CurrentDirectory;
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe"), Path.Combine(folder, "Updater.exe"));
            // bruno's settings enable updates, the stand-in offers 1.1.0 patch 1: his sign-in asks (No), the menu asks (Yes)
            bool fromMenu = false;
            List<string> asked = Windows.SignedIn.Answering(f => f.DialogResult = fromMenu ? DialogResult.Yes : DialogResult.No, () => SignedIn("bruno", (fw, file) =>
            {
                fromMenu = true;
                Environment.CurrentDirectory = folder;
                try
                {
                    Reflect.Call(fw, "menuAboutFindUpdates_Click", null, EventArgs.Empty);
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }
                Assert.Equal(1, UserSettings.LastPatchNumber);
            }));
            Assert.Equal(2, asked.Count);
            Assert.All(asked, a => Assert.StartsWith("The version 1.1.0.0 patch 1 is available. Install it now?", a));
            // the updater got the release's address: it lists the release's files beside itself
            for (int i = 0; i < 300 && !File.Exists(Path.Combine(folder, "RELEASE.txt.updated")); i++)
                System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(folder, "RELEASE.txt.updated")));
            Directory.Delete(folder, true);
        }
    }
}
