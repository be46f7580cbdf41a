/*
 * Reads the runtime files copied beside the test assembly (flows, dictionaries, dashboards and
 * report layouts) the way the program reads them, and checks that they agree with the code and
 * with the business dictionary. The first class needs no server: it compares the frame's task map
 * with the menu entries of the flows file and checks that their names translate. The second class
 * runs in the GETServer collection and signs in first, so that BODictionary is filled before
 * context menus are built for the relation types and every dashboard and report file is loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ConfigurationLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Runtime
{
    /// <summary>The runtime files that ship with the program (copied beside the tests), read as the program reads them.</summary>
    public class RuntimeFilesTests
    {
        /// <summary>
        /// Base directory of the test run; the UI, config and Reports folders are looked up under
        /// it.
        /// </summary>
        internal static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Builds a translation dictionary from the main UI dictionary, then appends the tooltip
        /// and business-object dictionaries; only the first call passes true.
        /// </summary>
        static TranslationDictionary Dictionary()
        {
            TranslationDictionary d = new TranslationDictionary("test");
            d.AppendFromXML(Path.Combine(Bin, "UI", "UI.Dictionary.en.xml"), true);
            foreach (string f in new[] { "UI/UI.Dictionary.TT.en.xml", "config/BO.Dictionary.en.xml", "config/BOTT.Dictionary.en.xml" })
                d.AppendFromXML(Path.Combine(Bin, f), false);
            return d;
        }

        [Fact]
        public void EveryTaskOfTheTaskMapIsOfferedByANamedContextMenuEntry()
        {
            // The task map the frame builds at start; the basket and case-management entries are added to every menu by UIMenuParser itself.
            object frame = FormatterServices.GetUninitializedObject(typeof(FrameworkWindow));
            // GetUninitializedObject gives a FrameworkWindow whose constructor never ran, so no
            // window is built; InitializeDelegates is then invoked by reflection to fill the task
            // map.
            typeof(FrameworkWindow).GetMethod("InitializeDelegates", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frame, null);
            // _taskMap is static, so the instance passed to GetValue is ignored and the map read
            // is the one shared by every frame.
            var map = (Dictionary<string, FrameworkWindow.TaskMapElement>)typeof(FrameworkWindow).GetField("_taskMap", BindingFlags.Static | BindingFlags.NonPublic).GetValue(frame);
            // Only menu entries below the ContextEntity and ContextRelation elements directly
            // under the root are collected.
            XElement[] entries = XDocument.Load(Path.Combine(Bin, "config", "UI.Flows.xml")).Root.Elements()
                .Where(e => e.Name == "ContextEntity" || e.Name == "ContextRelation").Descendants("MenuEntry").ToArray();

            // Every task key except the three UIMenuParser adds itself must be the task attribute
            // of at least one menu entry; an empty difference means none is left unoffered.
            Assert.Empty(map.Keys.Except(new[] { "ToBasket", "RemoveFromBasket", "CaseManagement" }).Except(entries.Select(e => (string)e.Attribute("task"))));
            TranslationDictionary d = Dictionary();
            // A translation starting with an asterisk is treated here as a missing one, so every
            // menu entry name must have a real translation.
            Assert.Empty(entries.Select(e => (string)e.Attribute("name")).Where(n => d.TranslateInternal(n).StartsWith("*")));
        }
    }

    [Collection("GETServer")]
    public class RuntimeFilesOnTheDataTests
    {
        /// <summary>
        /// Server fixture shared by the GETServer collection and handed in by xUnit.
        /// </summary>
        readonly StandIn server;

        public RuntimeFilesOnTheDataTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void ARowOfEachRelationTypeTheClientAsksForHasAContextMenu()
        {
            // The lists of Shareholders, Related people ... hold relations of the types the client asks by its own names.
            server.SignIn();
            object frame = FormatterServices.GetUninitializedObject(typeof(FrameworkWindow));
            typeof(FrameworkWindow).GetMethod("InitializeDelegates", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frame, null);
            var map = (Dictionary<string, FrameworkWindow.TaskMapElement>)typeof(FrameworkWindow).GetField("_taskMap", BindingFlags.Static | BindingFlags.NonPublic).GetValue(frame);
            // Program is reached through the assembly by its full name; empty rights are set
            // before the menus are parsed.
            typeof(UIMenuParser).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program").GetProperty("FnRights").SetValue(null, new FunctionRights<EUFunctionsEnum>());
            string flows = Path.Combine(RuntimeFilesTests.Bin, "config", "UI.Flows.xml");
            // The icons and the menus are both read from the same flows file, icons first, then
            // the menus with the task map.
            UIIconProvider.LoadIcons(flows);
            UIMenuParser.Initialize(flows, map);
            foreach (string name in new[] { Resources._relation_LEGALLINK, Resources._relation_P2P, Resources._relation_G2G, Resources._relation_MEMBERSHIP, Resources._relation_AFFINITY })
                Assert.NotEmpty(UIMenuParser.GetContextMenu(new BORelation(BODictionary.GetRelationDef(name), 1), false).Items);
        }

        [Fact]
        public void EachDashboardLoadsWithTheDependenciesOfItsTypeAndEachReportNamesPropertiesOfItsType()
        {
            server.SignIn();
            DashboardLoadError error;
            // LoadDashboardDescriptors returns false on failure and reports the reason through
            // error.
            Assert.True(DashboardDescriptor.LoadDashboardDescriptors(Path.Combine(RuntimeFilesTests.Bin, "config", "Dashboards.xml"), out error));
            // Separator entries of the menu list are dropped so the count can be compared with the
            // Dashboard elements of the file.
            DashboardDescriptor[] dashboards = DashboardDescriptor.MenuDescriptors.Where(d => d != DashboardDescriptor.SeparatorDescriptor).ToArray();
            // Every Dashboard element of the file gave a descriptor (a faulty one is logged and left out).
            Assert.Equal(XDocument.Load(Path.Combine(RuntimeFilesTests.Bin, "config", "Dashboards.xml")).Root.Elements("Dashboard").Count(), dashboards.Length);
            // DashboardBuilder reads the dependencies of the dashboard's type.
            Assert.All(dashboards, d => Assert.NotNull(DashboardDescriptor.Dependencies.GetDependencies(d.EntityFocus)));

            // Business cards, the enhanced report and the risk calculation result read <type>WindowReport.xml.
            foreach (BOEntityDef type in BODictionary.EntityTypes)
            {
                // ReportsFileFormat carries an asterisk that is replaced by the type name; only
                // the resulting file name is kept and read from the Reports folder beside the
                // tests.
                string report = Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", type.Name));
                XDocument doc = XDocument.Load(Path.Combine(RuntimeFilesTests.Bin, "Reports", Path.GetFileName(report)));
                // Every property element outside Neighbors must name a property of the type; the
                // failure message gives type and property as Type.name.
                Assert.All(doc.Root.Elements().Where(e => e.Name != "Neighbors").Descendants("property"), p => Assert.True(type.Properties.ContainsKey((string)p.Attribute("name")), type.Name + "." + p.Attribute("name")));
                // Each Relation under Neighbors must resolve to a relation definition; a report
                // without a Neighbors element would make this line throw.
                Assert.All(doc.Root.Element("Neighbors").Elements("Relation"), r => Assert.NotNull(BODictionary.GetRelationDef((string)r.Attribute("type"))));
            }
        }
    }
}
