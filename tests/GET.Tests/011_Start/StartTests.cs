using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Start
{
    /// <summary>The start-up behind the licence check, on the runtime files that ship with the program.</summary>
    [Collection("GETServer")]
    public class StartTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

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

        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        [Fact]
        public void SignsInADataFileUserAndBuildsTheEntitiesMenuFromTheFlows()
        {
            // The program's own ClientSettings.xml (copied beside the tests), pointed at the stand-in's port.
            string standIn = ClientSettings.ApplicationPath, bin = AppDomain.CurrentDomain.BaseDirectory;
            string settings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(settings, File.ReadAllText(Path.Combine(bin, "ClientSettings.xml"))
                .Replace(">8080<", ">" + new Uri(ClientSettings.ServerURL).Port + "<"));
            ClientSettings.Load(settings, bin, bin, bin);
            typeof(FrameworkWindow).Assembly.GetType("Com.Sydevan.GET.ClientApp.ApplicationArguments")
                .GetMethod("SetArguments").Invoke(null, new object[] { new string[0] });
            try
            {
                using (FrameworkWindow fw = new FrameworkWindow())
                {
                    Call(fw, "LoadUserSettings");
                    Call(fw, "LoadDictionnaries", true);
                    typeof(UIMenuParser).GetMethod("Reset", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                    Messaging.Disconnect();
                    Type login = typeof(FrameworkWindow).GetNestedType("Login", BindingFlags.NonPublic);
                    object alice = Activator.CreateInstance(login, Any, null, new object[] { "alice", "alice-pass", true, null }, null);
                    Assert.True(((UserDescriptor)Call(fw, "AuthenticateUser", alice)).Succeeded);
                    Messaging.CheckDictionary();
                    Call(fw, "InitAfterLogin");

                    ToolStripMenuItem entities = (ToolStripMenuItem)typeof(FrameworkWindow).GetField("menuEntitiesRoot", Any).GetValue(fw);
                    // One search per SearchForEntities entry, each on its UI.Filters.xml form; the code adds the rest.
                    ToolStripItem[] searches = entities.DropDownItems.Cast<ToolStripItem>().Take(3).ToArray();
                    Assert.Equal(new[] { "Company", "Person", "Group" }, searches.Select(i => ((UIMenu)i.Tag).Filter.Name));
                    Assert.All(searches, i => Assert.True(i.Enabled));
                }
            }
            finally
            {
                ClientSettings.Load(Path.Combine(standIn, "ClientSettings.xml"), standIn, standIn, standIn);
                File.Delete(settings);
            }
        }
    }
}
