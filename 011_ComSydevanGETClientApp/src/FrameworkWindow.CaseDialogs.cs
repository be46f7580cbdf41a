/*
 * Handles menu and dock-panel events for the main framework window. It caps how many document tabs
 * frameworkDockPanel may hold. It opens case-management create and detail views as modal dialogs
 * and refreshes the calling window afterwards. It docks home page, statistics, history, XML
 * validation and release-notes windows as document tabs. The create and detail helpers share the
 * fields createcaseWnd and casedetailWnd, and every call replaces them with a new view wired to a
 * new controller. The history menu items first ask Messaging whether data exists, and the
 * release-notes item retries in English before giving up.
 */
namespace Com.Sydevan.GET.ClientApp
{
    using System;
    using System.Windows.Forms;
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
    using Com.Sydevan.GET.BusinessLayer.Communication;
    using Com.Sydevan.GET.BusinessLayer.Other;
    using Com.Sydevan.GET.MessagingLayer;
    using Com.Sydevan.GET.ConfigurationLayer;
    using Com.Sydevan.GET.ExportLayer;
    using ClientApp.Config;
    using ClientApp.FrameworkDialogs;
    using ClientApp.FrameworkDialogs.UploadXml;
    using ClientApp.Windows;
    using ClientApp.Windows.Abstract;
    using ClientApp.Windows.History.DataDeliveryStatistics;
    using ClientApp.Windows.History.RiskCalculationResult;
    using ClientApp.Windows.Specific;
    using ClientApp.Windows.Specific.MvcControllers;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;

    public sealed partial class FrameworkWindow
    {
        /// <summary>
        /// Runs after content is docked. The &gt;= test means that once DocumentsCount reaches
        /// ClientSettings.MaxOpenedTabs, the newly added window is rejected. For example, with a
        /// limit of 10 and DocumentsCount at 10 when the event fires, the new tab is closed and a
        /// warning is shown. Every document opened with Show(frameworkDockPanel,
        /// DockState.Document) in this class passes through this check.
        /// </summary>
        private void frameworkDockPanel_ContentAdded(object sender, WeifenLuo.WinFormsUI.Docking.DockContentEventArgs e)
        {
            Int32 maxTabs = ClientSettings.MaxOpenedTabs;

            if (frameworkDockPanel.DocumentsCount >= maxTabs)
            {
                // Content that is not a GETWindow is never closed here, even when the limit is
                // exceeded.
                GETWindow w = e.Content as GETWindow;
                if (w != null)
                {
                    try
                    {
                        // If Close throws inside the event, the window is hidden and closed later
                        // by a one-shot timer instead.
                        w.Close();
                    }
                    catch (Exception)
                    {
                        w.Hide();
                        // A due time of 2000 ms and a period of -1 make the callback fire once, on
                        // a thread-pool thread, about two seconds later.
                        new System.Threading.Timer(AutoCloseTabCallback, w, 2000, -1);
                    }

                    // Shown on both the immediate-close and the deferred-close path; maxTabs fills
                    // the placeholder in the localized text.
                    GETMessageBox.Show(String.Format(_T("m_WarningMaxTabs"), maxTabs), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null, false);
                }
            }
        }

        /// <summary>
        /// Timer callback that finishes the deferred close. It runs off the UI thread, so the Close
        /// is posted to this form's thread through BeginInvoke.
        /// </summary>
        private void AutoCloseTabCallback(object state)
        {
            GETWindow wnd = state as GETWindow;
            if (wnd != null && !wnd.IsDisposed)
            {
                try
                {
                    this.BeginInvoke(new MethodInvoker(delegate
                    {
                        // Checked again inside the delegate, because the window may have been
                        // disposed between the outer check and the delegate running.
                        if (!wnd.IsDisposed)
                        {
                            wnd.Close();
                        }
                    }));
                }
                catch (Exception)
                {
                }
            }
        }

        private void frameworkDockPanel_ContentRemoved(object sender, WeifenLuo.WinFormsUI.Docking.DockContentEventArgs e)
        {
        }

        /// <summary>
        /// Opens the settings dialog owned by this window, already showing the dashboard column
        /// panel, and blocks until it closes.
        /// </summary>
        private void menuSettingsDashboardColumns_Click(object sender, EventArgs e)
        {
            SettingsDialog dlg = new SettingsDialog();
            dlg.Owner = this;
            dlg.PreselectOption(SettingsDialogPanelsEnum.DashboardColumnSettings);
            dlg.ShowDialog();
        }

        private void menuTEST_CaseManagementCreateCase_Click(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Every ShowCreateCaseWindow overload builds the view and its controller even when show is
        /// false, so createcaseWnd is replaced either way. The controller is built from the view
        /// and not assigned to anything here. This overload refreshes the dashboard only when the
        /// dialog returns OK and a dashboard was supplied.
        /// </summary>
        private void ShowCreateCaseWindow(Boolean show, BOEntity entity, DashboardWindow2 dashboardWnd)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            new CaseManagementCreateCaseController(createcaseWnd);

            if (show)
            {
                createcaseWnd.Entity = entity;

                DialogResult dlgRes = createcaseWnd.ShowDialog();

                if (dlgRes == DialogResult.OK && dashboardWnd != null)
                {
                    // Marks the dashboard as stale before asking it to refresh its content.
                    dashboardWnd.NeedsRefresh = true;
                    dashboardWnd.RefreshContent();
                }
            }
        }

        /// <summary>
        /// Reloads the welcome window only when a case was confirmed with OK and a window was
        /// passed in.
        /// </summary>
        private void ShowCreateCaseWindow(Boolean show, BOEntity entity, WelcomeWindow Wnd)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            new CaseManagementCreateCaseController(createcaseWnd);

            if (show)
            {
                createcaseWnd.Entity = entity;

                DialogResult dlgRes = createcaseWnd.ShowDialog();

                if (dlgRes == DialogResult.OK && Wnd != null)
                {
                    Wnd.ReloadWelcomeWindow();
                }
            }
        }

        /// <summary>
        /// Same flow as the WelcomeWindow overload, but calls the EC reload method.
        /// </summary>
        private void ShowCreateCaseWindow(Boolean show, BOEntity entity, WelcomeWindowEC Wnd)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            new CaseManagementCreateCaseController(createcaseWnd);

            if (show)
            {
                createcaseWnd.Entity = entity;

                DialogResult dlgRes = createcaseWnd.ShowDialog();

                if (dlgRes == DialogResult.OK && Wnd != null)
                {
                    Wnd.ReloadWelcomeWindowEC();
                }
            }
        }

        /// <summary>
        /// Shows the dialog and discards its result. The business-card window is not refreshed
        /// afterwards.
        /// </summary>
        private void ShowCreateCaseWindow(Boolean show, BOEntity entity, EntityBusinessCardWindow2 Wnd)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            new CaseManagementCreateCaseController(createcaseWnd);

            if (show)
            {
                createcaseWnd.Entity = entity;

                createcaseWnd.ShowDialog();
            }
        }

        /// <summary>
        /// Unlike the dashboard and welcome overloads, this one reloads and repaints the search
        /// window whatever the dialog returned.
        /// </summary>
        private void ShowCreateCaseWindow(Boolean show, BOEntity entity, EntitySearchWindow Wnd)
        {
            createcaseWnd = new CaseManagementCreateCaseView();
            new CaseManagementCreateCaseController(createcaseWnd);

            if (show)
            {
                createcaseWnd.Entity = entity;

                createcaseWnd.ShowDialog();

                Wnd.ReloadEntitySearchWindow();
                Wnd.Refresh();
            }
        }

        /// <summary>
        /// Every ShowCaseDetailWindow overload shows the dialog only when show is true and entity
        /// is not null. The view receives both the entity and its CaseID. This overload refreshes
        /// the dashboard after any dialog result, while case creation refreshes only on OK.
        /// </summary>
        private void ShowCaseDetailWindow(Boolean show, BOEntity entity, DashboardWindow2 dashboardWnd)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            new CaseManagementUpdateCaseDetailsController(casedetailWnd);

            if (show && entity != null)
            {
                casedetailWnd.Entity = entity;
                casedetailWnd.CaseId = entity.CaseID;

                casedetailWnd.ShowDialog();

                if (dashboardWnd != null)
                {
                    dashboardWnd.NeedsRefresh = true;
                    dashboardWnd.RefreshContent();
                }
            }
        }

        /// <summary>
        /// Reloads and repaints the search window after the detail dialog closes, whatever dlgRes
        /// holds.
        /// </summary>
        private void ShowCaseDetailWindow(Boolean show, BOEntity entity, EntitySearchWindow Wnd)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            new CaseManagementUpdateCaseDetailsController(casedetailWnd);

            if (show && entity != null)
            {
                casedetailWnd.Entity = entity;
                casedetailWnd.CaseId = entity.CaseID;

                DialogResult dlgRes = casedetailWnd.ShowDialog();

                if (Wnd != null)
                {
                    Wnd.ReloadEntitySearchWindow();
                    Wnd.Refresh();
                }
            }
        }


        /// <summary>
        /// Reloads the welcome window after any dialog result, provided one was passed in.
        /// </summary>
        private void ShowCaseDetailWindow(Boolean show, BOEntity entity, WelcomeWindow Wnd)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            new CaseManagementUpdateCaseDetailsController(casedetailWnd);

            if (show && entity != null)
            {
                casedetailWnd.Entity = entity;
                casedetailWnd.CaseId = entity.CaseID;

                DialogResult dlgRes = casedetailWnd.ShowDialog();

                if (Wnd != null)
                {
                    Wnd.ReloadWelcomeWindow();
                }
            }
        }

        /// <summary>
        /// Shows the case details and refreshes nothing afterwards.
        /// </summary>
        private void ShowCaseDetailWindow(Boolean show, BOEntity entity, EntityBusinessCardWindow2 Wnd)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            new CaseManagementUpdateCaseDetailsController(casedetailWnd);

            if (show && entity != null)
            {
                casedetailWnd.Entity = entity;
                casedetailWnd.CaseId = entity.CaseID;

                DialogResult dlgRes = casedetailWnd.ShowDialog();
            }
        }

        /// <summary>
        /// Reloads the EC welcome window after any dialog result when one was supplied.
        /// </summary>
        private void ShowCaseDetailWindow(Boolean show, BOEntity entity, WelcomeWindowEC Wnd)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            new CaseManagementUpdateCaseDetailsController(casedetailWnd);

            if (show && entity != null)
            {
                casedetailWnd.Entity = entity;
                casedetailWnd.CaseId = entity.CaseID;

                DialogResult dlgRes = casedetailWnd.ShowDialog();

                if (Wnd != null)
                {
                    Wnd.ReloadWelcomeWindowEC();
                }
            }
        }

        /// <summary>
        /// Builds a new home page view and controller on every call and stores the view in
        /// casehomepageWnd. When show is true, it hides the task pane and loads the page content
        /// before docking it as a document tab, where the tab cap may still close it.
        /// </summary>
        private void ShowCaseHomePageWindow(Boolean show)
        {
            casehomepageWnd = new CaseManagementHomepageView();
            new CaseManagementHomePageController(casehomepageWnd);

            if (show)
            {
                this.ShowTaskPane = false;

                casehomepageWnd.RefreshHomePageWindow();

                casehomepageWnd.Show(frameworkDockPanel,
                           WeifenLuo.WinFormsUI.Docking.DockState.Document);
            }
        }

        /// <summary>
        /// Same flow as the home page, except no refresh call is made before docking.
        /// </summary>
        private void ShowStatisticsPageWindow(Boolean show)
        {
            casestatsWnd = new CaseManagementStatisticsView();
            new CaseManagementStatisticsController(casestatsWnd);

            if (show)
            {
                this.ShowTaskPane = false;

                casestatsWnd.Show(frameworkDockPanel,
                           WeifenLuo.WinFormsUI.Docking.DockState.Document);
            }
        }

        private void menuTEST_HomePageCaseManagement_Click(object sender, EventArgs e)
        {
            ShowCaseHomePageWindow(true);
        }

        private void menuTEST_StatisticsCaseManagement_Click(object sender, EventArgs e)
        {
            ShowStatisticsPageWindow(true);
        }
        /// <summary>
        /// Upload EU-file and validate it against XSD.
        /// </summary>
        private void menuDU_ValidateOnly_Click(object sender, EventArgs e)
        {
            // Asks for exactly one existing XML file. The filter comes from the localized
            // m_XmlOnlySelectionFilter text.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = _T("m_SelectXMLDataFileTitle");
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Filter = _T("m_XmlOnlySelectionFilter");
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;

            DialogResult res = dlg.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                // Guards against an OK result that still carries no file name, so no schema dialog
                // opens without a file.
                if (!String.IsNullOrEmpty(dlg.FileName))
                {
                    String selectedFile = dlg.FileName;

                    // This path builds the schema dialog with false and sets DisplayExAnte to
                    // true. The ex-ante path below passes true and leaves DisplayExAnte unset.
                    XsdDescriptionDialog xdd = new XsdDescriptionDialog(false);
                    xdd.StartPosition = FormStartPosition.CenterParent;
                    xdd.DisplayExAnte = true;

                    DialogResult resXsd = xdd.ShowDialog(this);

                    if (resXsd.Equals(DialogResult.OK))
                    {
                        // Validation runs in a docked window given the chosen schema's file name
                        // and id, the data file and true. Cancelling the schema dialog opens
                        // nothing.
                        var dlgErr = new ValidationDescriptionDialog(xdd.XsdFilename, xdd.XsdId, selectedFile, true);
                        dlgErr.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
                    }
                }
            }
        }

        private void menuTEST_ECWW_Click(object sender, EventArgs e)
        {
            // Wires a new EC welcome window to its controller before docking it.
            var welcomeWindow = new WelcomeWindowEC();
            new WelcomeWindowEcController(welcomeWindow);
            welcomeWindow.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
        }

        /// <summary>
        /// Upload EU-file and validate it against XSD given by the user.
        /// </summary>
        private void menuExAnte_ValidateOnly_Click(object sender, EventArgs e)
        {
            // Same file selection as menuDU_ValidateOnly_Click; only the setup of the schema
            // dialog differs.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = _T("m_SelectXMLDataFileTitle");
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Filter = _T("m_XmlOnlySelectionFilter");
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;

            DialogResult res = dlg.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(dlg.FileName))
                {
                    String selectedFile = dlg.FileName;

                    XsdDescriptionDialog xdd = new XsdDescriptionDialog(true);
                    xdd.StartPosition = FormStartPosition.CenterParent;

                    DialogResult resXsd = xdd.ShowDialog(this);

                    if (resXsd.Equals(DialogResult.OK))
                    {
                        var dlgErr = new ValidationDescriptionDialog(xdd.XsdFilename, xdd.XsdId, selectedFile, true);
                        dlgErr.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
                    }
                }
            }
        }

        private void projectRiskEvolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the statistics window without first checking that data exists, unlike
        /// mDataDeliveryStatisticsToolStripMenuItem_Click.
        /// </summary>
        private void dataDeliveryStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var window = new DataDeliveryStatisticsWindow();
            window.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
        }

        /// <summary>
        /// Opens the result window without the presence check done by
        /// mRiskCalculationResultToolStripMenuItem_Click.
        /// </summary>
        private void riskCalculationResultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var window = new RiskCalculationResultWindow();
            window.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
        }

        private void mRiskCalculationResultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessagingError messagingError;
            // Asks the service whether any risk calculation results exist. The status in
            // messagingError decides how the answer is used.
            bool hasRiskCalculationResult = Messaging.DataContainsInformation(DataInformationType.RiskCalculationResult, out messagingError);

            // Because && binds tighter than ||, this reads as (Success and data present) or
            // NotImplemented. Success with false, or any other status, shows the warning instead.
            // NotImplemented opens the window even though presence could not be checked.
            if (messagingError.Status == ResponseStatus.Success && hasRiskCalculationResult || messagingError.Status == ResponseStatus.NotImplemented)
            {
                if (messagingError.Status == ResponseStatus.NotImplemented)
                {
                    // The window still opens in this case; the log entry records that the check
                    // was skipped.
                    TraceLog.Append(Severity.Warning, "Cannot check presence of historical data, function not available on the web service");
                }

                var mWindow = new RiskCalculationResultWindow();
                mWindow.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            }
            else
            {
                GETMessageBox.Show(_T("m_err_NoHistoricalDataAvailable"), MessageBoxIcon.Warning, null, false);
            }
        }

        private void mDataDeliveryStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessagingError messagingError;
            // Same presence check as the risk calculation item, but for data delivery statistics.
            bool hasRiskDataDeliveryStatistics = Messaging.DataContainsInformation(DataInformationType.DataDeliveryStatistics, out messagingError);

            // Same precedence as above: (Success and data present) or NotImplemented opens the
            // window, and anything else warns.
            if (messagingError.Status == ResponseStatus.Success && hasRiskDataDeliveryStatistics || messagingError.Status == ResponseStatus.NotImplemented)
            {
                if (messagingError.Status == ResponseStatus.NotImplemented)
                {
                    TraceLog.Append(Severity.Warning, "Cannot check presence of data delivery statistics, function not available on the web service");
                }

                var mWindow = new DataDeliveryStatisticsWindow();
                mWindow.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            }
            else
            {
                GETMessageBox.Show(_T("m_err_NoDataDeliveryStatisticsAvailable"), MessageBoxIcon.Warning, null, false);
            }
        }

        private void menuHelpReleaseNotes_Click(object sender, EventArgs e)
        {
            // The relative URL template and the user's language code are passed to Messaging,
            // which returns the notes text through releaseNotes.
            string relativeReleaseNotesUri = ClientSettings.ReleaseNotesRelativeUrlTemplate;
            string currentLanguageCode = UserSettings.LanguageCode;

            string releaseNotes;
            bool success = Messaging.GetReleaseNotes(relativeReleaseNotesUri, currentLanguageCode, out releaseNotes);

            if (!success)
            {
                // Falls back to English when the user's language fails. When the language is
                // already EN, the same request is simply made twice.
                success = Messaging.GetReleaseNotes(relativeReleaseNotesUri, "EN", out releaseNotes);
            }

            if (!success)
            {
                // Reached only when both the user's language and English failed.
                GETMessageBox.Show(_T("m_ReleaseNotes"), _T("m_LoadReleaseNotesFailed"), MessageBoxButtons.OK, MessageBoxIcon.Warning, null, false);
            }
            else
            {
                // Shows the returned text in a browser window titled with the localized
                // m_ReleaseNotes, docked as a tab.
                BrowserWindow w = new BrowserWindow(_T("m_ReleaseNotes"), releaseNotes);
                w.Show(frameworkDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            }
        }

        private void stripConnection_DoubleClick(object sender, EventArgs e)
        {
        }

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not during
            // finalization. base.Dispose runs in both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion //Cleanup
    }
}
