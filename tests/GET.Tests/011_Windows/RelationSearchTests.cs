using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class RelationSearchTests
    {
        readonly StandIn server;

        public RelationSearchTests(StandIn server)
        {
            this.server = server;
        }

        sealed class Fixed : IFilterControl
        {
            public Fixed(BOFilter f) { Filter = f; }
            public BOFilter Filter { get; private set; }
            public void Reset() { }
            public bool IsAdvanced { get; set; }
        }

        /// <summary>
        /// Under Mono every BackgroundWorker of the process reports back through one control, made on the thread that
        /// first built a control (another test's, which no longer pumps): here the search reports back to the test's thread.
        /// </summary>
        sealed class TestThread : SynchronizationContext
        {
            readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
            public override void Post(SendOrPostCallback d, object state) { posted.Enqueue(() => d(state)); }
            public void Run() { Action a; while (posted.TryDequeue(out a)) a(); }
        }

        static BOFilter Where(BODef def, string property, AtomicOperatorEnum op, object value)
        {
            return new BOFilter(def, new BOAtomicFilterNode(def.Properties[property], op, new[] { value }));
        }

        [Fact]
        public void SearchSendsTheLinkParentAndChildFiltersAsOneRelationFilter()
        {
            server.SignIn();
            // as the frame at start: the icons of UI.Flows.xml (none here) and, for a user without a file, default settings
            UIIconProvider.LoadIcons(ClientSettings.FlowDefinitionFileName);
            if (UserSettings.FileName == null)
            {
                try { UserSettings.Load(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName())); }
                catch (Exception) { UserSettings.SetDefaults(null); }
            }
            BORelationDef legal = BODictionary.GetRelationDef("LEGALLINK");
            RelationSearchWindow window = new RelationSearchWindow(legal, true);
            window.Show();
            Set(window, "_relationPanel", Where(legal, "SHARE", AtomicOperatorEnum.GreaterOrEqual, 0.2));
            Set(window, "_parentEntityPanel", Where(legal.SrcType, "COUNTRY", AtomicOperatorEnum.Equal, "AA"));
            Set(window, "_childentityPanel", Where(legal.DestType, "COUNTRY", AtomicOperatorEnum.Equal, "CC"));

            TestThread thread = new TestThread();
            SynchronizationContext saved = SynchronizationContext.Current;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(thread);
            try
            {
                typeof(RelationSearchWindow).GetMethod("SearchButtonClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
            // the result tree (RelationTreeViewControl) is internal to 011: its Relations are read by reflection
            object results = typeof(RelationSearchWindow).GetField("tcRelations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            Func<BORelationList> relations = () => (BORelationList)results.GetType().GetProperty("Relations").GetValue(results);
            DateTime end = DateTime.Now.AddSeconds(30);
            while ((relations() == null || relations().Count == 0) && DateTime.Now < end)
            {
                thread.Run();
                Application.DoEvents();
            }

            // 3 -> 1 (0.6) has a child in AA, 2 -> 5 (0.3) a parent in BB: only 1 -> 4 (1.0) matches all three filters
            Assert.Equal(new[] { 102 }, relations().Cast<BORelation>().Select(r => r.ID));
            window.Close();
        }

        static void Set(RelationSearchWindow window, string field, BOFilter filter)
        {
            typeof(RelationSearchWindow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, new Fixed(filter));
        }
    }
}
