using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GET.Tests.Windows
{
    public class DockedWindowTests
    {
        public DockedWindowTests()
        {
            // the tables' default columns read the user settings: defaults, as the frame sets them for a user without a file
            if (UserSettings.FileName == null)
            {
                try { UserSettings.Load(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())); }
                catch (Exception) { UserSettings.SetDefaults(null); }
            }
        }

        [Fact]
        public void AWindowShownInThePanelIsLoadedBeforeShownFillsItsTabAndIsListedByItsTitle()
        {
            using (Form frame = new Form())
            {
                DockPanel panel = new DockPanel { Dock = DockStyle.Fill };
                frame.Controls.Add(panel);
                frame.Show();
                // another document is open: the new one's page is not the first of the pane
                DockContent other = new DockContent();
                other.Show(panel, DockState.Document);
                BasketWindow basket = new BasketWindow();
                // the translation at construction leaves every window an empty tab text (UIDictionary.ApplyOnGETWindow)
                basket.TabText = string.Empty;
                // a window is listed when it loads (GETWindow.OnLoad); its Shown handlers rely on what Load did
                bool loadedWhenShown = false;
                basket.Shown += (s, e) => loadedWhenShown = WinLister.Forms.Contains(basket);

                basket.Show(panel, DockState.Document);

                Assert.True(loadedWhenShown);
                Assert.Equal(basket.Parent.ClientSize, basket.Size);
                Assert.Equal(basket.Text, WinLister.GetFormTitle(basket));
                // a click on a window of the Windows menu's list (WinLister.ActiveForm) brings its tab to the front
                WinLister.ActiveForm = other;
                Assert.Same(other, panel.ActiveContent);
                basket.Close();
                Assert.DoesNotContain(basket, WinLister.Forms);
            }
        }

        [Fact]
        public void TheSelectedLastDocumentClosesWhileTheFocusIsInIt()
        {
            using (Form frame = new Form())
            {
                DockPanel panel = new DockPanel { Dock = DockStyle.Fill };
                frame.Controls.Add(panel);
                frame.Show();
                new BasketWindow().Show(panel, DockState.Document);
                BasketWindow last = new BasketWindow();
                last.Show(panel, DockState.Document);
                frame.ActiveControl = last.Controls[0];
                Assert.True(last.ContainsFocus);

                // as the frame closes a document over its MaxOpenedTabs (frameworkDockPanel_ContentAdded)
                last.Close();
                frame.Refresh();

                Assert.Equal(1, panel.DocumentsCount);
            }
        }
    }
}
