/*
 * Adds the test menu to the framework window: each click handler opens one window, dialog or
 * message of the client, or starts a side action such as a garbage collection or a fake
 * notification. The relation, graph, group and network items all take their input from
 * TestSelection, which reads the exportable items of the active window, and pass it on with the
 * frameworkDockPanel to the matching ContextTask method. The search items open their windows
 * docked in the same panel, while the dialog items show modal dialogs owned by this window.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// The TEST menu (hidden at start-up): each item opens one window or dialog of the client on
    /// the items of the window in front.
    /// </summary>
    public sealed partial class FrameworkWindow
    {
        /// <summary>
        /// The items of the window in front, or an empty list.
        /// </summary>
        private BOList TestSelection()
        {
            // The active form gives items only when it implements IExportableContainer; any other
            // form, or none, leaves container null.
            IExportableContainer container = WinLister.ActiveForm as IExportableContainer;
            BOList items = container == null ? null : container.GetExportableItems();
            // Either a missing container or a null item list gives an empty BOList, so the
            // ContextTask callers never receive null.
            return items ?? new BOList();
        }

        private void menuTESTTestWindow_Click(object sender, EventArgs e)
        {
            // An empty GETWindow titled TestWindow, docked as a document tab.
            new GETWindow { Text = "TestWindow" }.Show(frameworkDockPanel, DockState.Document);
        }

        private void menuTESTSearchWindow_Click(object sender, EventArgs e)
        {
            InitializeSearchWindow("CompanyBasicFilter");
        }

        private void menuTESTFastSearch_Click(object sender, EventArgs e)
        {
            InitializeSearchWindow("CompanyBasicFilter");
        }

        private void menuTESTAdvancedSearch_Click(object sender, EventArgs e)
        {
            // Opens with the COMPANY entity definition and no condition yet.
            new AdvancedSearchWindow(BODictionary.GetEntityDef(Resources._entity_COMPANY)).Show(frameworkDockPanel);
        }

        private void menuTESTExpertTemplate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The file picker starts in the client's configuration folder; cancelling it opens
                // no window.
                dlg.InitialDirectory = ClientSettings.ConfigurationPath;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    new AdvancedSearchWindow(dlg.FileName).Show(frameworkDockPanel);
            }
        }

        private void loginDialogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prefilled with the last login name from the user settings; the dialog's result is
            // not used.
            using (LoginDialog dlg = new LoginDialog(UserSettings.LastLoginName, true, true))
            {
                dlg.ShowDialog(this);
            }
        }

        private void menuTEST_LoginDialogEcas_Click(object sender, EventArgs e)
        {
            using (EcasLoginDialog dlg = new EcasLoginDialog())
            {
                dlg.ShowDialog(this);
            }
        }

        private void menuTESTSplashScreen_Click(object sender, EventArgs e)
        {
            SplashScreen splash = new SplashScreen();
            splash.Show(this);
            splash.SetProgress(50, "SplashScreen (5 secs)");
            // A 5000 ms timer closes the splash after five seconds; the Tick handler stops the
            // timer first so it fires only once.
            Timer timer = new Timer { Interval = 5000 };
            timer.Tick += delegate { timer.Stop(); splash.Close(); };
            timer.Start();
        }

        private void ShowTestError(Severity severity)
        {
            // Every severity item goes through here, so the four handlers below differ only in the
            // Severity they pass.
            ErrorDialog.ShowError(this, String.Format("Test message of severity {0}", severity), severity, ApplicationClosingModeEnum.DisableNoClose);
        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e) { ShowTestError(Severity.Informational); }
        private void warningToolStripMenuItem_Click(object sender, EventArgs e) { ShowTestError(Severity.Warning); }
        private void errorToolStripMenuItem_Click(object sender, EventArgs e) { ShowTestError(Severity.Error); }
        private void severeToolStripMenuItem_Click(object sender, EventArgs e) { ShowTestError(Severity.Critical); }

        private void menuTESTMessageBox_Click(object sender, EventArgs e)
        {
            // Yes/No/Cancel question with a check box that starts unchecked; the answer is
            // ignored.
            GETMessageBox.Show("MessageBox", "Test message", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, "Check box", false);
        }

        private void menuTESTHintDialog_Click(object sender, EventArgs e)
        {
            // The hint panel opens at the current mouse position in screen coordinates.
            new MessagePanel(Cursor.Position, "Hint dialog").Show(this);
        }

        private void menuTESTRelationTableWindow_Click(object sender, EventArgs e)
        {
            // With no exportable window in front, the relation view gets an empty list.
            ContextTaskDirectList(null, TestSelection(), null, frameworkDockPanel);
        }

        private void TESTHierarchicalGraphClicked(object sender, EventArgs e)
        {
            ContextTaskHierarchyView("HG", TestSelection(), null, frameworkDockPanel);
        }

        private void menuTESTKPINavigator_Click(object sender, EventArgs e)
        {
            ContextTaskNavigator(null, TestSelection(), null, frameworkDockPanel);
        }

        private void menuTESTTestGroupGroupView_Click(object sender, EventArgs e)
        {
            ContextTaskGroupMap("GM", TestSelection(), null, frameworkDockPanel);
        }

        private void groupViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContextTaskTwoGroupsMap("TGM", TestSelection(), null, frameworkDockPanel);
        }

        private void groupViewDebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BOList selection = TestSelection();
            // Same as the group view item above, but the selection is first written to the trace
            // log at Debug severity.
            TraceLog.Append(Severity.Debug, "2GroupView on {0}", selection);
            ContextTaskTwoGroupsMap("TGM", selection, null, frameworkDockPanel);
        }

        private void menuTEST_BONetwork_Click(object sender, EventArgs e)
        {
            ContextTaskLocalViewV2(null, TestSelection(), null, frameworkDockPanel);
        }

        private void menuTestGC_Click(object sender, EventArgs e)
        {
            // Waiting for pending finalizers after the collection lets objects held only by
            // finalizers run them before memory is measured.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // GetTotalMemory(false) does not collect again; N0 prints the count with group
            // separators, e.g. 12,345,678.
            SetStatusText(String.Format("GC: {0:N0} bytes in use", GC.GetTotalMemory(false)));
        }

        private void menuTESTStartActivity_Click(object sender, EventArgs e)
        {
            // This item and the next start and stop the same ticker field.
            ticker.Start();
        }

        private void menuTESTStopActiviry_Click(object sender, EventArgs e)
        {
            ticker.Stop();
        }

        private void menuTEST_FalseNotification_Click(object sender, EventArgs e)
        {
            // Adds a warning notification built from fixed keys, with no server involved.
            AppendNotification(new Notification(NotificationType.Warning, "m_TestNotification", "m_TestNotificationText"));
        }

        private void menuTEST_TestFileUpload_Click(object sender, EventArgs e)
        {
            // Opens the XML upload selection window, passing true.
            CreateOrShowUploadSelectXMLWindow(true);
        }
    }
}
