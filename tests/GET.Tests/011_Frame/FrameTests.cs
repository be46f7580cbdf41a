using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.Windows;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GET.Tests.Frame
{
    [Collection("GETServer")]
    public class FrameTests
    {
        // Program is internal to the client, so it is reached by reflection.
        private static readonly Type ProgramType = typeof(UIMenuParser).Assembly.GetType("Com.Sydevan.GET.ClientApp.Program");

        [Fact]
        public void ProcessKnownExceptionsSwallowsTheTelerikGridFaultOnly()
        {
            MethodInfo process = ProgramType.GetMethod("ProcessKnownExceptions");
            NullReferenceException known = new NullReferenceException();
            known.Source = "Telerik.WinControls.GridView";
            Assert.True((bool)process.Invoke(null, new object[] { known }));
            Assert.False((bool)process.Invoke(null, new object[] { new ArgumentException("unknown") }));
        }

        [Fact]
        public void EntityContextMenuComesFromTheFlowsFileAndAClickRaisesItsTask()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(file, "<FlowDefinition version=\"2.0\"><ContextEntity target=\"Company\"><One>" +
                "<MenuEntry name=\"m_Card\" task=\"BusinessCard\" parms=\"mode=dynamic\"/><MenuEntry name=\"m_X\" task=\"NoSuchTask\"/>" +
                "</One><Many/></ContextEntity></FlowDefinition>");
            FunctionRights<EUFunctionsEnum> rights = new FunctionRights<EUFunctionsEnum>();
            rights.SetRight(EUFunctionsEnum.USE_BUSINESS_CARDS, true);
            ProgramType.GetProperty("FnRights").SetValue(null, rights);
            var map = new Dictionary<string, FrameworkWindow.TaskMapElement>
            {
                { "BusinessCard", new FrameworkWindow.TaskMapElement(EUFunctionsEnum.USE_BUSINESS_CARDS, (w, l, p, d) => { }) }
            };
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
                ToolStripMenuItem item = strip.Items.OfType<ToolStripMenuItem>().Single();
                Assert.True(item.Enabled);
                UIMenuParser.ContextMenuOptionClicked(item, EventArgs.Empty);

                Assert.Equal("BusinessCard", raised.Task);
                Assert.Equal("mode=dynamic", raised.TaskParameters);
                Assert.Same(company, raised.Entities[0]);
            }
            finally
            {
                UIMenuParser.evtTaskSelected -= handler;
                File.Delete(file);
            }
        }

        [Fact]
        public void TheFrameKeepsMaxOpenedTabsDocumentsAndClosesTheNextWithAWarning()
        {
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            {
                List<string> boxes = new List<string>();
                Timer close = new Timer { Interval = 100 };
                close.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { boxes.Add(f.Text); f.Close(); });
                close.Start();
                // the frame closes a document over its MaxOpenedTabs as it comes (frameworkDockPanel_ContentAdded)
                for (int i = 0; i <= ClientSettings.MaxOpenedTabs; i++)
                    new BasketWindow().Show(fw.frameworkDockPanel, DockState.Document);
                close.Stop();

                Assert.Equal(ClientSettings.MaxOpenedTabs, fw.frameworkDockPanel.DocumentsCount);
                Assert.Single(boxes);
            }
        }

        [Fact]
        public void AWindowPickedInTheWindowsMenuComesToTheFront()
        {
            SignedIn.LoadWindowSettings();
            using (FrameworkWindow fw = new FrameworkWindow())
            using (Form screen = new Form())
            {
                // the frame's panel on screen, where its windows load and are listed (showing the frame would start it)
                screen.Controls.Add(fw.frameworkDockPanel);
                screen.Show();
                BasketWindow first = new BasketWindow();
                first.Show(fw.frameworkDockPanel, DockState.Document);
                new BasketWindow().Show(fw.frameworkDockPanel, DockState.Document);
                ToolStripMenuItem windows = (ToolStripMenuItem)typeof(FrameworkWindow).GetField("menuToolsRoot", Reflect.Any).GetValue(fw);

                Reflect.Call(fw, "menuToolsRoot_DropDownOpening", windows, EventArgs.Empty);
                windows.DropDownItems.Cast<ToolStripItem>().Single(i => i.Tag == first).PerformClick();

                Assert.Same(first, fw.frameworkDockPanel.ActiveContent);
            }
        }

        [Fact]
        public void ARefusalAndALostSessionGetTheirOwnMessages()
        {
            SignedIn.LoadWindowSettings();
            MethodInfo message = typeof(GETWindow).GetMethod("GetStatusMessage", BindingFlags.Static | BindingFlags.NonPublic);
            // the graphs' refusal (Messaging.10) and the session the server has ended (the frame's task handler)
            Assert.Equal(TranslationDictionary.TranslateKey("m_AccessForbidden"), message.Invoke(null, new object[] { new MessagingError(ResponseStatus.PermissionDeniedError), 0, null }));
            object[] lost = { new MessagingError(ResponseStatus.Failed), 0, null };
            Assert.Equal(TranslationDictionary.TranslateKey("m_SessionExpired"), message.Invoke(null, lost));
            Assert.Equal(MessageBoxIcon.Information, lost[2]);
        }
    }
}
