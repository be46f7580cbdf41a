/*
 * Tests the table windows' row context menu and print document without a frame. Start writes a
 * throwaway folder holding empty client settings, a templates file and a one-entry flows file,
 * then loads client and window settings, sets the rights and initializes UIMenuParser with the
 * task map given. The context-menu test swaps the parser's static task event for its own handler
 * and puts it back; both tests delete the folder in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.BusinessLayer;
using Xunit;

namespace GET.Tests.Windows
{
    /// <summary>The jobs of the table windows: a row's context menu, and File > Print.</summary>
    [Collection("ClientSettings users")]
    public class TableJobTests
    {
        /// <summary>
        /// Every binding flag, to reach private and static members alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        // As the frame at sign-in: client settings (with the templates folder the print page points at), the user's
        // settings (defaults), the rights and the menus of a flows file.
        static string Start(Dictionary<string, FrameworkWindow.TaskMapElement> tasks)
        {
            // A random folder name under the temp path keeps runs apart.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            File.WriteAllText(Path.Combine(dir, "settings.xml"), "<Settings/>");
            // The templates path tpl is taken relative to the folder, which is where the print
            // stylesheet is expected below.
            File.WriteAllText(Path.Combine(dir, "config", "UI.Templates.xml"), "<templates path=\"tpl\"/>");
            // One Company context with a single BusinessCard entry for one entity and nothing for
            // many.
            File.WriteAllText(Path.Combine(dir, "flows.xml"), "<FlowDefinition version=\"2.0\"><ContextEntity target=\"Company\"><One>" +
                "<MenuEntry name=\"m_Card\" task=\"BusinessCard\"/></One><Many/></ContextEntity></FlowDefinition>");
            ClientSettings.Load(Path.Combine(dir, "settings.xml"), dir, dir, dir);
            SignedIn.LoadWindowSettings();
            FunctionRights<EUFunctionsEnum> rights = new FunctionRights<EUFunctionsEnum>();
            // Only the Basket right is granted.
            rights.SetRight(EUFunctionsEnum.Basket, true);
            typeof(UIMenuParser).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program").GetProperty("FnRights").SetValue(null, rights);
            UIIconProvider.LoadIcons(Path.Combine(dir, "flows.xml"));
            // The tasks map decides which task names the parsed menus can run.
            UIMenuParser.Initialize(Path.Combine(dir, "flows.xml"), tasks);
            return dir;
        }

        [Fact]
        public void ARightClickOnABasketRowOpensItsMenuWithRemoveFromBasket()
        {
            var tasks = new Dictionary<string, FrameworkWindow.TaskMapElement>
            {
                { "BusinessCard", new FrameworkWindow.TaskMapElement(EUFunctionsEnum.Basket, (w, l, p, d) => { }) }
            };
            string dir = Start(tasks);
            TaskSelectedEventArgs raised = null;
            // the task goes to this test only, not to a frame another test signed in
            FieldInfo evt = typeof(UIMenuParser).GetField("evtTaskSelected", Any);
            // The current handlers are kept so the finally block can restore them.
            object frames = evt.GetValue(null);
            // The static event field is replaced so only this test's handler records the task
            // raised.
            evt.SetValue(null, new EventHandler<TaskSelectedEventArgs>((s, a) => raised = a));
            try
            {
                BOEntity company = TestDictionary.NewCompany(1, "A", 1);
                BasketWindow basket = new BasketWindow();
                basket.AddManyEntities(new[] { company });
                DataGridView grid = SignedIn.All(basket).OfType<DataGridView>().First();
                // OnCellMouseClick is invoked directly with a right button on cell 0,0, as a
                // right-click on the first row would raise it.
                typeof(DataGridView).GetMethod("OnCellMouseClick", Any).Invoke(grid, new object[] {
                    new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)) });

                // Mono keeps every tool strip in ToolStripManager.toolstrips: the menu is the context menu shown.
                var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", Any).GetValue(null);
                // The last visible context menu tagged with a BOList is the one the click just
                // opened.
                ContextMenuStrip menu = strips.Select(w => w.Target).OfType<ContextMenuStrip>().Last(m => m.Visible && m.Tag is BOList);
                // Clicking RemoveFromBasket raises the task, which the handler above records.
                menu.Items["RemoveFromBasket"].PerformClick();
                menu.Close();

                Assert.Equal("RemoveFromBasket", raised.Task);
                Assert.Same(company, raised.Entities[0]);
                // A basket row's menu has no AddToBasket item.
                Assert.Null(menu.Items["AddToBasket"]);
            }
            finally
            {
                // Restoring the handlers returns the task events to any frame another test signed
                // in.
                evt.SetValue(null, frames);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ATableWindowCanBePrintedAndItsPrintDocumentListsItsRows()
        {
            string dir = Start(new Dictionary<string, FrameworkWindow.TaskMapElement>());
            try
            {
                EntityTableWindow window = new EntityTableWindow(new BOEntityList { TestDictionary.NewCompany(1, "Acme", 1), TestDictionary.NewCompany(2, "Brix", 2) });
                Assert.True(window.HasPrintFunction);

                // GetPrintDocument is private; its result exposes the HTML as an XmlDocument
                // through Document.
                object document = typeof(EntityTableWindow).GetMethod("GetPrintDocument", Any).Invoke(window, null);
                XmlDocument html = (XmlDocument)document.GetType().GetProperty("Document").GetValue(document);
                // The first cell of each table row holds the names in list order.
                Assert.Equal(new[] { "Acme", "Brix" }, html.SelectNodes("/html/body/table/tr/td[1]").Cast<XmlNode>().Select(n => n.InnerText));
                // styled by the templates folder's print stylesheet
                Assert.Equal("file://" + Path.Combine(dir, "tpl", "print.css"), html.SelectSingleNode("/html/head/link[@rel='stylesheet']/@href").Value);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
