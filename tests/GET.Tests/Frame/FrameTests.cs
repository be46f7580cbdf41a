/*
 * Tests the client frame's pieces: the program's filter for known exceptions, the context menus
 * built from a flows file, the parsing of task parameters, the limit on open tabs, the windows
 * menu, the status messages and the menu commands run on a signed-in frame. Internal types and
 * private handlers are reached by reflection, and dialogs and message boxes are answered by
 * SignedIn.Answering callbacks, which also return the texts shown. The tests that use
 * StartTests.SignedIn get a frame with its own settings file, and most of them end by
 * disconnecting the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.Start;
using GET.Tests.Windows;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GET.Tests.Frame
{
    /// <summary>
    /// Shares the one StandIn fixture and runs one test at a time with the other tests of the
    /// collection.
    /// </summary>
    [Collection("GETServer")]
    public class FrameTests
    {
        // Program is internal to the client, so it is reached by reflection.
        private static readonly Type ProgramType = typeof(UIMenuParser).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program");

        [Fact]
        public void ProcessKnownExceptionsSwallowsTheTelerikGridFaultOnly()
        {
            // GetMethod with no flags finds only a public member, and Invoke with a null target
            // requires it to be static.
            MethodInfo process = ProgramType.GetMethod("ProcessKnownExceptions");
            NullReferenceException known = new NullReferenceException();
            // Paired with an ArgumentException that has no Source, so the two cases differ in both
            // type and Source.
            known.Source = "Telerik.WinControls.GridView";
            Assert.True((bool)process.Invoke(null, new object[] { known }));
            Assert.False((bool)process.Invoke(null, new object[] { new ArgumentException("unknown") }));
        }

        [Fact]
        public void EntityContextMenuComesFromTheFlowsFileAndAClickRaisesItsTask()
        {
            // A unique file in the temp folder, deleted in the finally block.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // One Company context with two single-entity entries; the second names a task the map
            // below does not hold.
            File.WriteAllText(file, "<FlowDefinition version=\"2.0\"><ContextEntity target=\"Company\"><One>" +
                "<MenuEntry name=\"m_Card\" task=\"BusinessCard\" parms=\"mode=dynamic\"/><MenuEntry name=\"m_X\" task=\"NoSuchTask\"/>" +
                "</One><Many/></ContextEntity></FlowDefinition>");
            // Only the business-card right is granted; FnRights is static, so this stays set for
            // later tests in the same process.
            FunctionRights<EUFunctionsEnum> rights = new FunctionRights<EUFunctionsEnum>();
            rights.SetRight(EUFunctionsEnum.USE_BUSINESS_CARDS, true);
            ProgramType.GetProperty("FnRights").SetValue(null, rights);
            // Each task name maps to the right it needs and a handler, here one that does nothing.
            var map = new Dictionary<string, FrameworkWindow.TaskMapElement>
            {
                { "BusinessCard", new FrameworkWindow.TaskMapElement(EUFunctionsEnum.USE_BUSINESS_CARDS, (w, l, p, d) => { }) }
            };
            // Holds the arguments of the event once the click below raises it.
            TaskSelectedEventArgs raised = null;
            EventHandler<TaskSelectedEventArgs> handler = (s, a) => raised = a;
            try
            {
                // At sign-in the icons of the flows file are loaded before the menus are built.
                UIIconProvider.LoadIcons(file);
                UIMenuParser.Initialize(file, map);
                UIMenuParser.evtTaskSelected += handler;
                BOEntity company = new BOEntity(new BOEntityDef("Company"), 7);

                ContextMenuStrip strip = UIMenuParser.GetContextMenu(company, false);
                // Single: only the mapped task gets a menu item, so the NoSuchTask entry adds
                // none.
                ToolStripMenuItem item = strip.Items.OfType<ToolStripMenuItem>().Single();
                // Enabled because the granted right is the one the task's map element requires.
                Assert.True(item.Enabled);
                // The click handler is called directly, with the item as its sender.
                UIMenuParser.ContextMenuOptionClicked(item, EventArgs.Empty);

                // The event carries the task name, the entry's parms text as written, and the same
                // entity object.
                Assert.Equal("BusinessCard", raised.Task);
                Assert.Equal("mode=dynamic", raised.TaskParameters);
                Assert.Same(company, raised.Entities[0]);
            }
            finally
            {
                // evtTaskSelected is static, so without this the handler would stay subscribed and
                // keep catching later tests' events.
                UIMenuParser.evtTaskSelected -= handler;
                File.Delete(file);
            }
        }

        [Fact]
        public void ATasksParametersSkipAnEmptyPartKeepAFurtherEqualsAndTheLastOfARepeatedKey()
        {
            // as the groups map and the exploration tasks read the parameters of their menu entries
            ContextParameters parms = new ContextParameters("relation=Group-to-group;postfilter=NAME=Acme;relation=Owns;");
            Assert.Equal("Owns", parms["relation"]);
            Assert.Equal("NAME=Acme", parms["postfilter"]);
        }

        [Fact]
        public void TheFrameKeepsMaxOpenedTabsDocumentsAndClosesTheNextWithAWarning()
        {
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                // the frame closes a document over its MaxOpenedTabs as it comes (frameworkDockPanel_ContentAdded)
                List<string> boxes = SignedIn.Answering(f => f.Close(), () =>
                {
                    // The loop runs MaxOpenedTabs + 1 times because i goes from 0 through
                    // MaxOpenedTabs; with a limit of 10, eleven windows are opened and the
                    // eleventh is closed.
                    for (int i = 0; i <= ClientSettings.MaxOpenedTabs; i++)
                        new BasketWindow().Show(fw.frameworkDockPanel, DockState.Document);
                });

                // The limit holds, and one warning box was shown for the one window turned away.
                Assert.Equal(ClientSettings.MaxOpenedTabs, fw.frameworkDockPanel.DocumentsCount);
                Assert.Single(boxes);
            }
        }

        [Fact]
        public void AWindowPickedInTheWindowsMenuComesToTheFront()
        {
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                // OnScreen shows the frame after closing the docked windows other than the basket,
                // so the menu lists just the two windows opened below.
                StartTests.OnScreen(fw);
                BasketWindow first = new BasketWindow();
                first.Show(fw.frameworkDockPanel, DockState.Document);
                new BasketWindow().Show(fw.frameworkDockPanel, DockState.Document);
                // menuToolsRoot is private; its drop-down is filled by
                // menuToolsRoot_DropDownOpening, which is why that handler runs before the items
                // are looked up.
                ToolStripMenuItem windows = (ToolStripMenuItem)typeof(FrameworkWindow).GetField("menuToolsRoot", Reflect.Any).GetValue(fw);

                Reflect.Call(fw, "menuToolsRoot_DropDownOpening", windows, EventArgs.Empty);
                // Each item's Tag is its window; the first window, behind the second, is the one
                // picked.
                windows.DropDownItems.Cast<ToolStripItem>().Single(i => i.Tag == first).PerformClick();

                Assert.Same(first, fw.frameworkDockPanel.ActiveContent);
            }
        }

        [Fact]
        public void ARefusalAndALostSessionGetTheirOwnMessages()
        {
            SignedIn.LoadWindowSettings();
            // GetStatusMessage is private and static; its third argument is an out or ref icon,
            // which Invoke writes back into the argument array.
            MethodInfo message = typeof(GETWindow).GetMethod("GetStatusMessage", BindingFlags.Static | BindingFlags.NonPublic);
            // the graphs' refusal (Messaging.Graphs) and the session the server has ended (the frame's task handler)
            Assert.Equal(TranslationDictionary.TranslateKey("m_AccessForbidden"), message.Invoke(null, new object[] { new MessagingError(ResponseStatus.PermissionDeniedError), 0, null }));
            // The array is kept so the icon written back by Invoke can be read after the call.
            object[] lost = { new MessagingError(ResponseStatus.Failed), 0, null };
            Assert.Equal(TranslationDictionary.TranslateKey("m_SessionExpired"), message.Invoke(null, lost));
            Assert.Equal(MessageBoxIcon.Information, lost[2]);
        }

        [Fact]
        public void ChangePasswordSendsTheNewPasswordAndBeforeSignInDoesNothing()
        {
            // SignedIn signs the test user in with the password made of the user name plus
            // "-pass", which is the current one typed below.
            StartTests.SignedIn("alice", (fw, file) =>
            {
                List<string> shown = SignedIn.Answering(f =>
                {
                    // The text boxes in the order All lists them: index 1 takes the current
                    // password, 2 and 3 the new one and its confirmation.
                    List<TextBox> boxes = SignedIn.All(f).OfType<TextBox>().ToList();
                    if (f is ChangePwdDialog)
                    {
                        boxes[1].Text = "alice-pass";
                        boxes[2].Text = boxes[3].Text = "Alice-pass22";
                    }
                    // Every box, the dialog and any message after it, is answered with OK.
                    f.DialogResult = DialogResult.OK;
                }, () => Reflect.Call(fw, "menuFileChangePass_Click", null, EventArgs.Empty));
                // A sign-in with the new password shows that it was saved.
                bool changed = Messaging.Authenticate("alice", "Alice-pass22", false).Succeeded;
                // Puts the old password back, new then old in the command, so later sign-ins with
                // the usual password still work.
                Assert.True(Messaging.ExecuteCommand(string.Format("SETPWD;{0};{1}", Messaging.UserID._stod("Alice-pass22"), Messaging.UserID._stod("alice-pass"))).Succeeded);
                Assert.Contains(shown, t => t.Contains("Password changed"));
                // Asserted only after the reset command, so a failed change does not stop the
                // password from being put back.
                Assert.True(changed);

                // Once disconnected, the same menu command shows no box at all.
                Reflect.Call(fw, "DisconnectUser");
                Assert.Empty(SignedIn.Answering(f => f.Close(), () => Reflect.Call(fw, "menuFileChangePass_Click", null, EventArgs.Empty)));
            });
        }

        [Fact]
        public void RestartClosesEveryWindowTheBasketTooAndQuitSignsOut()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                StartTests.OnScreen(fw);
                // Opens the basket window, which the frame keeps in its private _basketWindow
                // field.
                Reflect.Call(fw, "EnableDisableBasket", null, EventArgs.Empty);
                Form basket = (Form)typeof(FrameworkWindow).GetField("_basketWindow", Reflect.Any).GetValue(fw);
                Assert.Contains(basket, WinLister.Forms);
                // as the restart asked from the notifications does, before the client starts again
                Reflect.Call(fw, "MenuCloseAllwindowsClicked", fw, EventArgs.Empty);
                // The basket is closed as well, not only the docked windows.
                Assert.DoesNotContain(basket, WinLister.Forms);

                Button[] buttons = null;
                List<string> asked = SignedIn.Answering(f =>
                {
                    // The buttons are kept for the layout check after the box has gone.
                    buttons = SignedIn.All(f).OfType<Button>().ToArray();
                    // Enter, as the box takes the key: the button that has the focus answers
                    Message enter = Message.Create(f.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Enter, IntPtr.Zero);
                    // PreProcessMessage handles the key press as the box would when it gets it.
                    f.PreProcessMessage(ref enter);
                }, () => Reflect.Call(fw, "menuFileQuit_Click", null, EventArgs.Empty));
                // One question only, the one asking whether to quit.
                Assert.Single(asked);
                // Yes and No side by side, within the box
                Assert.All(buttons, b => Assert.True(b.Top == buttons[0].Top && b.Left >= 0));
                // Enter answered Yes: the program quits, signing out
                Assert.False(Messaging.UserConnected);
            });
        }

        [Fact]
        public void TheCompanySearchShowsEachConditionsFieldOnItsRow()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                StartTests.OnScreen(fw);
                // Opens the search the Entities menu opens for Company, as the active form.
                Reflect.Call(fw, "InitializeSearchWindow", "Company");
                // The form's dynamicForm panel holds the search conditions in rows.
                TableLayoutPanel form = (TableLayoutPanel)SignedIn.All(WinLister.ActiveForm).Single(c => c.Name == "dynamicForm");
                // The control in column 0 of the country field's row, that is the label beside it.
                Control field = form.Controls["fieldCOUNTRY"], country = form.GetControlFromPosition(0, form.GetRow(field));
                // The label's middle must lie within the field's top and bottom: a label at 100
                // with height 20 has its middle at 110, inside a field from 98 to 121.
                Assert.InRange(country.Top + country.Height / 2, field.Top, field.Bottom);
                Reflect.Call(fw, "DisconnectUser");
            });
        }

        /// <summary>Opens the Company search as the Entities menu does and lets it find the companies of country AA.</summary>
        static EntitySearchWindow CompaniesFound(FrameworkWindow fw)
        {
            StartTests.OnScreen(fw);
            Reflect.Call(fw, "InitializeSearchWindow", "Company");
            EntitySearchWindow search = (EntitySearchWindow)WinLister.ActiveForm;
            BOEntityDef company = BODictionary.GetEntityDef("Company");
            // A filter on Company with COUNTRY equal to AA.
            DoWorkEventArgs work = new DoWorkEventArgs(new BOFilter(company, new BOAtomicFilterNode(company.Properties["COUNTRY"], AtomicOperatorEnum.Equal, new[] { "AA" })));
            // the search's worker, run here
            Reflect.Call(search, "bw_DoWork", null, work);
            // The worker's result is handed to the completion handler with no error and not
            // cancelled, as a finished worker would hand it over.
            Reflect.Call(search, "bw_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(work.Result, null, false));
            return search;
        }

        [Fact]
        public void CreatePoolSavesTheCompaniesASearchFound()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                EntitySearchWindow search = CompaniesFound(fw);
                // A unique .pool path in the temp folder, deleted at the end.
                string pool = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pool");
                ToolStripMenuItem pools = (ToolStripMenuItem)typeof(FrameworkWindow).GetField("menuFilePools", Reflect.Any).GetValue(fw);
                // Available is true only when the pools menu is shown.
                Assert.True(pools.Available);
                // Each item's Tag is the entity definition it creates a pool for; the Company one
                // is picked.
                ToolStripItem companies = pools.DropDownItems.Cast<ToolStripItem>().Single(i => ((BOEntityDef)i.Tag).Name == "Company");
                SignedIn.Answering(f =>
                {
                    // the save dialog: the file's name, then Save
                    SignedIn.All(f).OfType<ComboBox>().First(c => c.Text == "").Text = pool;
                    SignedIn.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }, () => Reflect.Call(fw, "menuCreatePool_Clicked", companies, EventArgs.Empty));

                EntityPool saved = new EntityPool();
                // LoadFromFile returns whether the file could be read.
                Assert.True(saved.LoadFromFile(pool));
                // Both ID lists are sorted, so the pool may store the entities in any order.
                Assert.Equal(search.GetExportableItems().Entities.Cast<BOEntity>().Select(e => e.ID).OrderBy(i => i), saved.Entities.Cast<BOEntity>().Select(e => e.ID).OrderBy(i => i));
                // Non-empty, so a search that found nothing cannot pass the comparison above.
                Assert.NotEmpty(saved.Entities);
                File.Delete(pool);
                Reflect.Call(fw, "DisconnectUser");
            });
        }

        [Fact]
        public void ExportOffersTheEntitiesASearchFound()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                EntitySearchWindow search = CompaniesFound(fw);
                List<int> offered = null;
                SignedIn.Answering(f =>
                {
                    CheckedListBox entities = SignedIn.All(f).OfType<CheckedListBox>().Single();
                    // Each item wraps an entity in its Value; the IDs are kept in the list's
                    // order.
                    offered = entities.Items.Cast<object>().Select(i => ((BOEntity)((Com.BelroNex.Elements.ComboBoxElement)i).Value).ID).ToList();
                    f.Close();
                }, () => Reflect.Call(fw, "menuFileExport_Click", null, EventArgs.Empty));

                // Unlike the pool check, the order offered must match the search's order.
                Assert.Equal(search.GetExportableItems().Entities.Cast<BOEntity>().Select(e => e.ID), offered);
                Reflect.Call(fw, "DisconnectUser");
            });
        }
    }
}
