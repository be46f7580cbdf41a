/*
 * Handles the main frame's menu items, status bar and open-window list, and sends each choice to a
 * dialog, a docked window or the sign-in worker. Most handlers read the window in front through
 * WinLister.ActiveForm and act only when it implements the matching type: IExportableContainer for
 * export and pools, GETWindow for printing and navigation. Signing in from the menu takes the
 * start-up path: a splash screen, then the login dialogs, then a BackgroundWorker wired to the
 * bwInit handlers. Side windows hide when the user closes them, and _closingSideWindows lets a
 * close-all from the frame through. The status-bar helpers move their calls onto the UI thread,
 * and the graph-conversion callbacks end the wait state before showing a result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Arachne;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// The handlers of the main menus, the status bar and the window list, and the helpers they
    /// share with the rest of the frame.
    /// </summary>
    public sealed partial class FrameworkWindow
    {
        #region File menu

        /// <summary>
        /// Runs each time the File menu opens, so both items match the current connection and front
        /// window. Both need a connected user and their Program.FnRights entry. Print also needs a
        /// GETWindow whose HasPrintFunction is true. Export only needs a window that implements
        /// IExportableContainer.
        /// </summary>
        private void menuFileRoot_DropDownOpening(object sender, EventArgs e)
        {
            // Print and export follow the window in front, within the rights set at sign-in.
            Form active = WinLister.ActiveForm;
            menuFilePrint.Enabled = Messaging.UserConnected && Program.FnRights[EUFunctionsEnum.Print, false]
                && active is GETWindow && (active as GETWindow).HasPrintFunction;
            menuFileExport.Enabled = Messaging.UserConnected && Program.FnRights[EUFunctionsEnum.Export, false]
                && active is IExportableContainer;
        }

        /// <summary>
        /// Signs in, or signs out when a user is connected (the item then reads "Disconnect").
        /// </summary>
        private void menuFileAuthenticate_Click(object sender, EventArgs e)
        {
            // The same item toggles. A connected user is signed out through DisconnectUser;
            // otherwise the standard login runs with forceEcas false.
            if (Messaging.UserConnected)
                DisconnectUser();
            else
                AuthenticateFromMenu(false);
        }

        /// <summary>
        /// Toggles like the plain authenticate item, but a new sign-in passes true as forceEcas,
        /// which AuthenticateFromMenu hands on to GetLogin.
        /// </summary>
        private void menuFileAuthenticateEcas_Click(object sender, EventArgs e)
        {
            if (Messaging.UserConnected)
                DisconnectUser();
            else
                AuthenticateFromMenu(true);
        }

        private void menuFileChangePass_Click(object sender, EventArgs e)
        {
            // Without a connection there is no account to change, so the click does nothing.
            if (!Messaging.UserConnected)
                return;
            // Asked from the menu, the change may be cancelled.
            ChangeUserPassword(true);
        }

        private void menuFileProfile_Click(object sender, EventArgs e)
        {
            // Both checks guard the reads below: Descriptor.Profile is read only when HasProfile
            // is true.
            if (!Messaging.UserConnected || !Messaging.Descriptor.HasProfile)
                return;
            UserProfile profile = Messaging.Descriptor.Profile;
            StringBuilder sb = new StringBuilder();
            // Each line pairs a translated label from _T with a value. The access level is itself
            // translated through a key built from its numeric value; for example, level 2 looks up
            // "m_AccessLevel_2".
            sb.AppendLine(String.Format("{0}: {1}", _T("m_UserName"), Messaging.UserID.Login));
            sb.AppendLine(String.Format("{0}: {1}", _T("m_Profile"), profile.Name));
            sb.AppendLine(String.Format("{0}: {1}", _T("m_ProfileType"), profile.ProfileType));
            sb.AppendLine(String.Format("{0}: {1}", _T("m_AccessLevel"), _T("m_AccessLevel_" + (int)Messaging.Descriptor.AccessLevel)));
            sb.AppendLine(String.Format("{0}: {1}", _T("m_CaseManagementRole"), profile.CaseManagementRole));
            GETMessageBox.Show(_T("m_CurrentProfile"), sb.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Exports the items of the window in front through the export wizard.
        /// </summary>
        private void menuFileExport_Click(object sender, EventArgs e)
        {
            // If the front window is not exportable, or it returns null or an empty list, the
            // warning box is shown and no wizard opens.
            IExportableContainer container = WinLister.ActiveForm as IExportableContainer;
            BOList items = container == null ? null : container.GetExportableItems();
            if (items == null || items.Count == 0)
            {
                GETMessageBox.Show(_T("m_NoItemsTitle"), _T("m_NoItemsMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The using block disposes the wizard once its modal run ends, whatever the dialog
            // result.
            using (ExportWizardDialog wizard = new ExportWizardDialog(items))
            {
                wizard.ShowDialog(this);
            }
        }

        private void menuFilePrint_Click(object sender, EventArgs e)
        {
            // The click checks the front window again instead of relying on the item's Enabled
            // state.
            GETWindow active = WinLister.ActiveForm as GETWindow;
            if (active != null && active.HasPrintFunction)
                active.Print();
        }

        private void menuFileQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves the chosen entities of one type as an entity pool file.
        /// </summary>
        private void menuCreatePool_Clicked(object sender, EventArgs e)
        {
            // The entity type comes from the Tag of the clicked item, so each pool menu item must
            // carry a BOEntityDef. Only entities whose Type is that definition go into the pool.
            BOEntityDef def = (sender as ToolStripItem).Tag as BOEntityDef;
            IExportableContainer container = WinLister.ActiveForm as IExportableContainer;
            BOList items = container == null ? null : container.GetExportableItems();
            EntityPool pool = new EntityPool();
            if (items != null)
                pool.Append(items.Entities.FindAll(en => en.Type == def));
            // The pool stays empty, and the method ends here, when there is no container, when the
            // list is null or when the list has no entity of that type.
            if (pool.Count == 0)
            {
                GETMessageBox.Show(_T("m_NoItemsTitle"), _T("m_NoItemsMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Entity pool (*.pool)|*.pool";
                // Saving runs only after OK. If SaveToFile returns false, pool.LastError goes to
                // the exception dialog. A cancelled file dialog does nothing.
                if (dlg.ShowDialog(this) == DialogResult.OK && !pool.SaveToFile(dlg.FileName, true))
                    ManageExceptionDialog(pool.LastError);
            }
        }

        #endregion

        #region Sign-in

        /// <summary>
        /// Signs in again after a sign-out or an expired session, through the same steps as the
        /// start-up: the login dialogs, then the authentication worker.
        /// </summary>
        private void AuthenticateFromMenu(bool forceEcas = false)
        {
            // Prevents a second sign-in while a user is connected.
            if (Messaging.UserConnected)
                return;
            // The splash is kept in _splash so that GetLogin and the worker can report on it. This
            // method closes it only when the login is cancelled.
            _splash = new SplashScreen();
            _splash.Show(this);
            if (!Messaging.IsInitialized)
            {
                // The pre-phase connects first; its end asks for the login.
                StartInitWorker(new StartupParameters());
                return;
            }
            // Progress is set before GetLogin, so the splash shows the authenticating message
            // while the login dialogs are open.
            _splash.SetProgress(95, _T("m_Authenticating"));
            Login login = GetLogin(_splash, forceEcas);
            // A null login means the dialogs ended without credentials. The splash is closed and
            // the field cleared, so a later attempt creates a new one.
            if (login == null)
            {
                _splash.Close();
                _splash = null;
                return;
            }
            // The login's name, password, licence flag and service ticket are copied into the
            // StartupParameters handed to the worker.
            StartInitWorker(new StartupParameters(false, login.LoginName, login.Password, login.FullLicense, login.ServiceTicket));
        }

        private void StartInitWorker(StartupParameters parms)
        {
            // A new worker is made for each run and wired to the shared bwInit handlers.
            // WorkerReportsProgress must be on for bwInit_ProgressChanged to receive reports, and
            // RunWorkerAsync passes parms to DoWork as its Argument.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += bwInit_DoWork;
            bw.ProgressChanged += bwInit_ProgressChanged;
            bw.RunWorkerCompleted += bwInit_RunWorkerCompleted;
            bw.RunWorkerAsync(parms);
        }

        /// <summary>
        /// Setting BypassCloseDialog makes WindowClosing skip its Yes/No question.
        /// </summary>
        private void OnApplicationShutdownRequestedFromErrorDialog(object sender, EventArgs e)
        {
            // The user already chose to quit in the error dialog: no second confirmation.
            BypassCloseDialog = true;
        }

        private void WindowClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when the user closes the frame while connected and no
            // bypass is set. Closes for other reasons, such as a Windows shutdown, go straight
            // through. Any answer other than Yes cancels the close.
            if (!BypassCloseDialog && e.CloseReason == CloseReason.UserClosing && Messaging.UserConnected &&
                GETMessageBox.Show(_T("m_Quit"), _T("m_ConfirmQuit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            // A close that is not cancelled signs the user out and hides the tray icon, so the
            // icon does not stay in the notification area.
            DisconnectUser();
            frameworkNotifyIcon.Visible = false;
        }

        #endregion

        #region Searches

        /// <summary>
        /// Opens an entity search window on the named search form of the filters file.
        /// </summary>
        private void InitializeSearchWindow(string filterName)
        {
            // The search form is read from the filters file named in ClientSettings, and the
            // window docks as a tabbed document in the main panel.
            UIFormFilter filter = new UIFormFilter(filterName, ClientSettings.FiltersFileName);
            EntitySearchWindow wnd = new EntitySearchWindow(filter);
            wnd.Show(frameworkDockPanel, DockState.Document);
        }

        /// <summary>
        /// Opens a relation search window on the named link filter of the filters file.
        /// </summary>
        private void InitializeSearchOnRelationsWindow(string filterName)
        {
            RelationSearchWindow wnd = new RelationSearchWindow(filterName);
            wnd.Show(frameworkDockPanel, DockState.Document);
        }

        private void OnExpertSearchMenuClicked(object sender, EventArgs e)
        {
            // The item holds the mode itself: its check mark flips, is stored in
            // UserSettings.ExpertSearch, and then decides which search entries are shown.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;
            UserSettings.ExpertSearch = item.Checked;
            RefreshMenuVisibility(item.Checked);
        }

        /// <summary>
        /// Shows the search entries of the mode chosen (expert or standard) in the Entities and
        /// Relations menus; entries that are not searches stay as they are.
        /// </summary>
        private void RefreshMenuVisibility(bool expert)
        {
            foreach (ToolStripItem root in new ToolStripItem[] { menuEntitiesRoot, menuRelationsRoot })
            {
                ToolStripDropDownItem menu = root as ToolStripDropDownItem;
                if (menu == null || !menu.HasDropDownItems) continue;
                // Only the direct children of each root are visited, so an entry inside a submenu
                // keeps its visibility. Items whose Tag is not a UIMenu are left alone.
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    UIMenu tag = item.Tag as UIMenu;
                    // A UIMenu flagged both IsAdvanced and IsStandard shows in both modes, and one
                    // flagged neither is hidden in both.
                    if (tag != null)
                        item.Visible = expert ? tag.IsAdvanced : tag.IsStandard;
                }
            }
        }

        private void NavigatorMenuClicked(object sender, EventArgs e)
        {
            // on the selection of the window in front, as its context menu hands it to the task
            GETWindow active = WinLister.ActiveForm as GETWindow;
            // When no GETWindow is in front, an empty BOList is passed instead of null.
            ContextTaskNavigator(null, active == null ? new BOList() : active.SelectedEntities, null, frameworkDockPanel);
        }

        #endregion

        #region Settings and help menus

        private void ShowSettings(SettingsDialogPanelsEnum panel)
        {
            // The dialog opens modally, owned by the frame, with the requested panel selected
            // first.
            SettingsDialog dlg = new SettingsDialog();
            dlg.Owner = this;
            dlg.PreselectOption(panel);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Each settings item opens the same dialog on its own panel.
        /// </summary>
        private void menuSettingsGeneral_Click(object sender, EventArgs e) { ShowSettings(SettingsDialogPanelsEnum.GeneralSettings); }
        private void menuSettingsWindows_Click(object sender, EventArgs e) { ShowSettings(SettingsDialogPanelsEnum.WindowsSettings); }
        private void menuSettingsColors_Click(object sender, EventArgs e) { ShowSettings(SettingsDialogPanelsEnum.ColorsSettings); }
        private void menuSettingsTemplates_Click(object sender, EventArgs e) { ShowSettings(SettingsDialogPanelsEnum.TemplatesSettings); }
        private void menuSettingsLanguage_Click(object sender, EventArgs e) { ShowSettings(SettingsDialogPanelsEnum.LanguageSettings); }
        private void menuSettingsColumns_Click(object sender, EventArgs e) { ShowSettings(SettingsDialogPanelsEnum.ColumnSettings); }

        private void menuHelpRoot_DropDownOpening(object sender, EventArgs e)
        {
            // The online help and the update check are served by the server.
            menuHelpIndex.Enabled = menuHelpSearch.Enabled = menuHelpDataInfo.Enabled = menuAboutFindUpdates.Enabled = Messaging.IsInitialized;
        }

        private void menuHelpAbout_Click(object sender, EventArgs e)
        {
            using (ArachneAboutDlg dlg = new ArachneAboutDlg())
            {
                dlg.ShowDialog(this);
            }
        }

        private void menuHelpIntro_Click(object sender, EventArgs e)
        {
            ShowIntroPage(false);
        }

        private void menuHelpIndex_Click(object sender, EventArgs e)
        {
            // new Uri throws UriFormatException when the configured string is not an absolute URI.
            ShowBrowser(new Uri(ClientSettings.MetaHelpIndex));
        }

        private void menuHelpSearch_Click(object sender, EventArgs e)
        {
            ShowBrowser(new Uri(ClientSettings.MetaHelpSearch));
        }

        private void menuHelpDataInfo_Click(object sender, EventArgs e)
        {
            ShowBrowser(new Uri(ClientSettings.GenericHelpUrl));
        }

        private void menuHelpSupport_Click(object sender, EventArgs e)
        {
            ShowBrowser(new Uri(ClientSettings.SupportWebsiteURL));
        }

        private void menuAboutFindUpdates_Click(object sender, EventArgs e)
        {
            CheckForUpdates(true);
        }

        private void stripLogoSydevan_Click(object sender, EventArgs e)
        {
            // UseShellExecute true lets the shell open the URL in the default browser; on .NET
            // Core its default is false.
            Process.Start(new ProcessStartInfo(ClientSettings.WebsiteURL) { UseShellExecute = true });
        }

        private void stripLogoSynovex_Click(object sender, EventArgs e)
        {
            // Without a configured branding URL the user sees a message, and Process.Start is not
            // called.
            if (String.IsNullOrEmpty(ClientSettings.BrandingUrl))
                GETMessageBox.Show(_T("m_NoBrandingUrl"), null, false);
            else
                Process.Start(new ProcessStartInfo(ClientSettings.BrandingUrl) { UseShellExecute = true });
        }

        #endregion

        #region Windows menu

        private void menuToolsRoot_DropDownOpening(object sender, EventArgs e)
        {
            // A mark is updated only for a side window that exists; while the field is null, its
            // item keeps its previous mark.
            if (_basketWindow != null) menuWindowsBasket.Checked = !_basketWindow.IsHidden;
            if (_seWindow != null) menuWindowsSEWindow.Checked = !_seWindow.IsHidden;
            if (_legenddlg != null) menuWindowsLegends.Checked = !_legenddlg.IsHidden;
            menuWindowsTaskPane.Checked = ShowTaskPane;
            // The window list is rebuilt each time the menu opens, so it matches the windows open
            // at that moment.
            UpdateWindowsMenu();
        }

        /// <summary>
        /// Lists the open windows after the separator of the Windows menu; a click brings one to
        /// the front.
        /// </summary>
        private void UpdateWindowsMenu()
        {
            ToolStripItemCollection items = menuToolsRoot.DropDown.Items;
            // Every item after the separator is removed and rebuilt. Example: separator at index 5
            // gives first = 6; with 9 items, the entries at indices 6 to 8 are removed one by one
            // at index 6. If the separator were missing, IndexOf would give -1, first would be 0,
            // and the whole menu would be cleared.
            int first = items.IndexOf(menuWindowsSeparator) + 1;
            while (items.Count > first)
                items.RemoveAt(first);
            foreach (Form form in WinLister.Forms)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(WinLister.GetFormTitle(form));
                item.Tag = form;
                // The active-window image marks the form that is currently in front.
                item.Image = form == WinLister.ActiveForm ? GeneralResources.window_active : GeneralResources.window;
                // The handler reads the form back from the clicked item's Tag. Assigning it to
                // WinLister.ActiveForm brings it to the front.
                item.Click += (s, a) => WinLister.ActiveForm = (Form)((ToolStripItem)s).Tag;
                items.Add(item);
            }
            // With no open windows, the list gets a single disabled placeholder item.
            if (items.Count == first)
                items.Add(new ToolStripMenuItem(_T("m_NoWindowOpen")) { Enabled = false });
        }

        /// <summary>
        /// Closes the windows of the list; when the frame itself closes them all (before a restart), the side
        /// windows close too, instead of hiding.
        /// </summary>
        private void MenuCloseAllwindowsClicked(object sender, EventArgs e)
        {
            // The flag is true only when the frame passes itself as sender; a menu click leaves it
            // false, so side windows keep hiding. It is cleared straight after, so later user
            // closes are caught again.
            _closingSideWindows = sender == this;
            WinLister.CloseAll();
            _closingSideWindows = false;
        }

        /// <summary>
        /// Read by ToggleSideWindow while a side window is closing.
        /// </summary>
        private bool _closingSideWindows;

        /// <summary>
        /// Shows or hides a side window from its menu item. When the user closes the window itself,
        /// it is hidden instead, so that the menu can bring it back.
        /// </summary>
        private void ToggleSideWindow(DockContent wnd, ToolStripMenuItem item, EventArgs e)
        {
            // The same method serves the menu click and the window's FormClosing; the type of the
            // event args tells which one this is.
            FormClosingEventArgs closing = e as FormClosingEventArgs;
            if (closing != null)
            {
                // Only a user close outside a frame close-all becomes a hide. Other close reasons,
                // and a close-all from the frame, let the window close.
                if (closing.CloseReason == CloseReason.UserClosing && !_closingSideWindows)
                {
                    closing.Cancel = true;
                    wnd.Hide();
                }
            }
            else if (wnd.IsHidden)
                wnd.Show(frameworkDockPanel, DockState.DockRightAutoHide);
            else
                wnd.Hide();
            // The check mark is refreshed on every path. After a close turned into a hide, it ends
            // unchecked.
            item.Checked = !wnd.IsHidden;
        }

        private void EnableDisableBasket(object sender, EventArgs e)
        {
            ToggleSideWindow(_basketWindow, menuWindowsBasket, e);
        }

        private void EnableDisableSEWindow(object sender, EventArgs e)
        {
            ToggleSideWindow(_seWindow, menuWindowsSEWindow, e);
        }

        private void menuWindowsLegends_Click(object sender, EventArgs e)
        {
            // Unlike the other side windows, the legend window opens docked on the right, not
            // auto-hidden. This handler expects _legenddlg to exist already.
            if (_legenddlg.IsHidden)
                _legenddlg.Show(frameworkDockPanel, DockState.DockRight);
            else
                _legenddlg.Hide();
            menuWindowsLegends.Checked = !_legenddlg.IsHidden;
        }

        private void menuWindowsWelcome_Click(object sender, EventArgs e)
        {
            CreateOrShowWelcomeWindow(true);
        }

        /// <summary>
        /// Creates the welcome window once, and docks it in front when asked to.
        /// </summary>
        private void CreateOrShowWelcomeWindow(bool show)
        {
            // When the welcome window is turned off in the settings, nothing is created or shown,
            // even from the menu.
            if (!Config.ClientSettings.ShowWelcomeWindow)
                return;
            // welcomeWnd is created once and kept; OnWelcomeWindowClosed is subscribed when it is
            // created.
            if (welcomeWnd == null)
            {
                WelcomeWindow wnd = new WelcomeWindow();
                wnd.FormClosed += OnWelcomeWindowClosed;
                welcomeWnd = wnd;
            }
            // With show false the window is only prepared, so a later call with true can dock it.
            if (show)
                welcomeWnd.AsGETWindow().Show(frameworkDockPanel, DockState.Document);
        }

        /// <summary>
        /// Docks a report window, such as the case report, in the main panel.
        /// </summary>
        public void ShowReport(GenericReportContainer report)
        {
            report.Show(frameworkDockPanel, DockState.Document);
        }

        #endregion

        #region Status bar and progress

        private void ShowProgress(int percentage, string message)
        {
            // May be called from worker threads. The call is then repeated on the UI thread
            // through Invoke, which waits until it has run.
            if (InvokeRequired)
            {
                Invoke(new ShowProgressDelegate(ShowProgress), percentage, message);
                return;
            }
            // The value is clamped to the bar's range, since the bar throws on values outside it.
            // With a range of 0 to 100, 130 becomes 100 and -5 becomes 0.
            stripFrameworkProgress.Value = Math.Max(stripFrameworkProgress.Minimum, Math.Min(stripFrameworkProgress.Maximum, percentage));
            stripFrameworkProgress.Visible = true;
            // A null message keeps the current status text, so callers can update only the
            // percentage.
            if (message != null)
                stripStatus.Text = message;
        }

        private void HideProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new HideProgressDelegate(HideProgress));
                return;
            }
            stripFrameworkProgress.Visible = false;
        }

        public void SetStatusText(string text)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStatusTextDelegate(SetStatusText), text);
                return;
            }
            stripStatus.Text = text;
        }

        public void ClearStatusText()
        {
            if (InvokeRequired)
            {
                Invoke(new ClearStatusTextDelegate(ClearStatusText));
                return;
            }
            stripStatus.Text = String.Empty;
        }

        /// <summary>
        /// Shows the wait cursor on a form while work runs in the background; EndWait ends it.
        /// </summary>
        private void Wait(Form form)
        {
            // _waitingForm holds the single form that EndWait will restore. A second Wait before
            // EndWait replaces it.
            form.UseWaitCursor = true;
            _waitingForm = form;
        }

        private void EndWait()
        {
            // The form may have been closed during the wait, so a disposed form is skipped; the
            // field is cleared in both cases.
            if (_waitingForm != null && !_waitingForm.IsDisposed)
                _waitingForm.UseWaitCursor = false;
            _waitingForm = null;
        }

        private Form _waitingForm;

        #endregion

        #region Graph conversion

        /// <summary>
        /// The converted graph is shown in a new graph window.
        /// </summary>
        private void conv_Done(object sender, EventArgs e)
        {
            // The wait cursor, progress bar and status text are reset before the result window
            // opens, in the same order as on failure.
            EndWait();
            HideProgress();
            ClearStatusText();
            GraphConverter conv = sender as GraphConverter;
            GenericGraphWindow wnd = new GenericGraphWindow(null);
            // The converter's network is cast to BONetwork<BOEntity>. The data of its inside nodes
            // whose TypeName equals MessagingSettings.DefaultGroupEntityName becomes the window's
            // Origins.
            wnd.GraphConverter = conv;
            // the group whose graph it is names the window
            wnd.Origins = new BOList(((BONetwork<BOEntity>)conv.Network).InsideNodes.OfType<BONode<BOEntity>>()
                .Select(n => (BO)n.Data).Where(bo => bo.TypeName == MessagingSettings.DefaultGroupEntityName));
            wnd.Show(frameworkDockPanel, DockState.Document);
            // The default KPIs from ClientSettings are applied once the window is docked.
            wnd.SetDefaultKPIs(ClientSettings.DefaultKPIs);
        }

        private void conv_Fail(object sender, EventArgs e)
        {
            EndWait();
            HideProgress();
            ClearStatusText();
            GraphConverter conv = sender as GraphConverter;
            // A converter with no Error ends quietly after the reset.
            if (conv != null && conv.Error != null)
                ManageExceptionDialog(conv.Error);
        }

        private void conv_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is shown only when it is a string; any other value passes null, which
            // leaves the status text unchanged.
            ShowProgress(e.ProgressPercentage, e.UserState as string);
        }

        #endregion
    }
}
