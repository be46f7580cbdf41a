/*
 * Finishes start-up after the background worker has connected and logged in, and builds the parts
 * of the main window that depend on the user's profile. bwInit_RunWorkerCompleted is the hub: a
 * failure arrives in e.Error, a UserDescriptor result is an authentication answer, and any other
 * result is read as a StartupStatus. A connected status leads to the login prompt and a second
 * worker run with the same three handlers, whose result comes back into the same method. A
 * successful authentication calls InitAfterLogin, which syncs language settings, builds the menus,
 * closes the splash and runs the password and update checks. Every worker run reports its progress
 * on the shared _splash.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Net;
using System.Xml;

using WeifenLuo.WinFormsUI.Docking;
using Telerik.WinControls.UI;

using XPExplorerBar;
using Northwoods.Go;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;

using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;

using DashDescriptor = Com.Sydevan.GET.ClientComponents.DashboardDescriptor;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientComponents;



namespace Com.Sydevan.GET.ClientApp
{
    public sealed partial class FrameworkWindow : Form
    {
        /// <summary>
        /// Wraps the ol field. Here it is read to decide whether a Restricted access level ends
        /// start-up with an error box.
        /// </summary>
        private bool UseOrbisLicensing { get { return ol; } set { ol = value; } }

        /// <summary>
        /// Runs on the UI thread once the worker has authenticated the user. It returns true only
        /// when the user accepts the server-side language; the settings are then committed and
        /// every later step is skipped, so the caller can restart. Otherwise it builds the menus,
        /// closes the splash, runs the password and update checks, and returns false.
        /// </summary>
        private bool InitAfterLogin()
        {
            stripStatus.Text = _T("m_Authenticated");
            menuCustom.Text = _T("m_CustomMenu");
            MessagingError messagingError = null;

            // Both description lookups need an initialized messaging layer; without it no
            // descriptions are mapped at all.
            if (Messaging.IsInitialized)
            {
                #region Alert html descriptions

                messagingError = null;
                // Only EmptyDescriptorResult is left out of error handling. A Success carrying an
                // empty array also falls to the else branch and is passed to ManageMessagingError,
                // as is any failing status.
                DescriptionPair[] propDescPairs = Messaging.GetPropertyDescriptionPairs(UserSettings.LanguageCode,
                                                                                        out messagingError);
                if ((messagingError.Status == ResponseStatus.Success) && (propDescPairs.Length > 0))
                {
                    TraceLog.Append(Severity.Normal, "Mapping {0} property descriptions", propDescPairs.Length);
                    int cnt = BODictionary.Instance.MapDescriptions(propDescPairs);
                    TraceLog.Append(Severity.Normal, "{0} property descriptions mpped", cnt);
                }
                else if (messagingError.Status != ResponseStatus.EmptyDescriptorResult)
                {
                    ManageMessagingError(messagingError, 0);
                }

                messagingError = null;
                // The same pattern as above, for the HTML alert descriptions.
                DescriptionPair[] htmlDescPairs =
                    Messaging.GetHtmlAlertPropertyDescriptionsPairs(UserSettings.LanguageCode, out messagingError);
                if ((messagingError.Status == ResponseStatus.Success) && (htmlDescPairs.Length > 0))
                {
                    TraceLog.Append(Severity.Normal, "Mapping {0} html property descriptions", htmlDescPairs.Length);
                    int cnt = BODictionary.Instance.MapHtmlDescriptions(htmlDescPairs);
                    TraceLog.Append(Severity.Normal, "{0} html property descriptions mpped", cnt);
                }
                else if (messagingError.Status != ResponseStatus.EmptyDescriptorResult)
                {
                    ManageMessagingError(messagingError, 0);
                }

                #endregion
            }

            messagingError = null;
            // Any status other than Success skips the whole language check and the settings copy;
            // start-up goes on with the local settings.
            Messaging.GetUserSettings(out messagingError);

            if (messagingError.Status == ResponseStatus.Success)
            {
                // Force user interface language

                string forcedLang = ApplicationArguments.GetArgument("ForceLanguage");
                // Only a two-character value is accepted. For example, ForceLanguage=fr overrides
                // the local language code, while fra or an empty argument is ignored.
                if (!string.IsNullOrEmpty(forcedLang) && (forcedLang.Length == 2))

                {
                    UserSettings.LanguageCode = forcedLang;
                }

                string language = UserSettings.LanguageCode;
                string userLanguage = Messaging.SettingsData["General.LanguageCode"].Value;

                // Example: with a local code of en and a server General.LanguageCode of de, the
                // user is asked. Yes copies and commits the server settings and returns true so
                // the caller restarts. No commits nothing and goes on in the local language.
                if (language != userLanguage)
                {
                    DialogResult rc = GETMessageBox.Show(_T("m_LanguageMismatchTitle"), 
                                                        string.Format(_T("m_LanguageMismatchMessage"), language, userLanguage),
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question).Result;
                    if (rc == DialogResult.Yes)
                    {
                        Config.UserSettings.ForceSettingsData(Messaging.SettingsData);
                        Config.UserSettings.Commit();

                        return true;
                    }
                }
                else
                {
                    // The languages agree, so the server settings are copied and committed without
                    // asking.
                    Config.UserSettings.ForceSettingsData(Messaging.SettingsData);
                    Config.UserSettings.Commit();
                }
            }

            InitializeIconFactory();

            // The menu parser is set up once per process. The guard keeps a repeated login from
            // loading the icons again and from subscribing CustomTaskSelected a second time, which
            // would make it fire twice per task.
            if (!UIMenuParser.IsInitialized)
            {
                UIIconProvider.LoadIcons(Config.ClientSettings.FlowDefinitionFileName);
                UIMenuParser.Initialize(Config.ClientSettings.FlowDefinitionFileName, _taskMap);
                UIMenuParser.evtTaskSelected += CustomTaskSelected;
            }

            menuFileRoot.Enabled = true;

            // The custom menu is shown whenever the parser has one, but it stays disabled when no
            // drop-down is built for it.
            if (UIMenuParser.HasCustomMenu)
            {
                menuCustom.Visible = true;
                ContextMenuStrip ddl = UIMenuParser.CustomMenu();
                menuCustom.DropDown = ddl;

                if (ddl == null)
                {
                    menuCustom.Enabled = false;
                }
                else
                {
                    menuCustom.Enabled = true;
                }
            }
            else
            {
                menuCustom.Visible = false;
            }

            // The dashboard, case-management and ex-ante menus are built before the window
            // settings and rights are applied further down.
            UpdateSoftwareAndOrbisVersions();

            InitializeDashboards();

            InitializeCaseManagement();

            InitializeExAnte();

            CreateBasketAndBusinessCard();

            InitializeIconFactory();

            InitPoolsMenu();

            ApplyWindowUserSettings();
            ApplyRightsOnControls();
            RefreshMenuVisibility(UserSettings.ExpertSearch);

            // The splash is set to 100% with the welcome text and the message loop is pumped. The
            // thread then sleeps half a second so the text can be seen before the splash is closed
            // and the field cleared.
            if (_splash != null)
            {
                _splash.SetProgress(100, string.Format(_T("m_WelcomeMessage"), Messaging.UserID.Login));
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                _splash.Close();
                _splash = null;
            }

            // A null instance name is replaced by the unknown-server text, so the title always
            // gets a suffix. For example, the title X with the instance PROD becomes "X (PROD)".
            string name = Messaging.GetInstanceName();
            if (name == null)
            {
                name = _T("m_UnknownServer");
            }
            this.Text = this.Text + string.Format(" ({0})", name);

            // The password and update checks run only after the splash has been closed.
            HandlePasswordExpiration();

            CheckForUpdates(false);

            // A Restricted access level produces the error box only when UseOrbisLicensing is
            // true. Start-up continues either way.
            if (UseOrbisLicensing && (Messaging.Descriptor.AccessLevel == DataAccessLevel.Restricted))
            {
                GETMessageBox.Show(_T("m_RestrictedAccessTitle"), _T("m_RestrictedAccessMessage"),
                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The intro page and both XML selection windows are opened last. Returning false tells
            // the caller that no restart is needed.
            ShowIntroPage(true);
            CreateOrShowUploadSelectXMLWindow(false);
            CreateOrShowExAnteSelectXMLWindow(false);

            return false;
        }

        /// <summary>
        /// Handles an HTTP 407 from the first connection. The login dialog, titled with the
        /// response's Server header, collects proxy credentials, and the start-up worker is run
        /// again with them. Its first StartupParameters argument is true, where the normal login
        /// run passes false. Cancelling only closes the splash.
        /// </summary>
        private void RetryConnectionWithProxy(HttpWebResponse response)
        {
            TraceLog.Append(Severity.Warning, "Proxy authentication failure - request manual login");
            LoginDialog dlg = new LoginDialog();
            dlg.Text = string.Format(_T("m_ProxyAuthentication"), response.Server);
            dlg.DialogImage = GeneralResources.proxy84;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // A fresh worker carries the retry. Its completion comes back into
                // bwInit_RunWorkerCompleted, which calls this method again if the proxy answers
                // 407 once more.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.RunWorkerCompleted += bwInit_RunWorkerCompleted;
                bw.DoWork += bwInit_DoWork;
                bw.ProgressChanged += bwInit_ProgressChanged;

                bw.RunWorkerAsync(new StartupParameters(true, dlg.UserName, dlg.Password, false, ""));
            }
            else
                _splash.Close();
        }

        /// <summary>
        /// Runs on the UI thread whenever any start-up worker ends. The branch order matters:
        /// reading e.Result throws when e.Error is set, so every error case is handled before the
        /// result is touched.
        /// </summary>
        private void bwInit_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only the two messaging exception types get the network handling. The innermost
            // exception decides between the web-error path and TreatConnectionException.
            if (e.Error is MessagingException || e.Error is MessagingConnectionException)
            {
                stripStatus.Text = _T("m_Error");
                stripConnection.Image = GeneralResources.connected_fail;

                // GetBaseException walks to the innermost exception, so a WebException wrapped by
                // the messaging layer is still found.
                if (e.Error.GetBaseException() is WebException)
                {
                    WebException wEx = e.Error.GetBaseException() as WebException;
                    HttpWebResponse response = wEx.Response as HttpWebResponse;
                    // No HTTP response means no status came back, for example on a name-resolution
                    // failure or a timeout. ProcessKnownExceptions gets the first try, and only
                    // exceptions it does not handle reach the generic dialog.
                    if (response == null)
                    {
                        // improve standard error management when web exception
                        if (Program.ProcessKnownExceptions(wEx) == false)
                        {
                            ManageExceptionDialog(wEx);
                        }
                    }
                    else
                    {
                        HttpStatusCode status = response.StatusCode;
                        switch (status)
                        {
                            // Returning here skips the _splash.Close at the end of this branch, so
                            // the splash stays open for the retry.
                            case HttpStatusCode.ProxyAuthenticationRequired:
                                {
                                    // The retry's worker reports its progress on the splash, and closes it.
                                    RetryConnectionWithProxy(response);
                                    return;
                                }
                            // Any other HTTP status takes the same known-exception path as a
                            // missing response.
                            default:
                                {
                                    // improve standard error management when web exception
                                    if (Program.ProcessKnownExceptions(wEx) == false)
                                    {
                                        ManageExceptionDialog(wEx);
                                    }
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // Messaging failures with no web cause go to TreatConnectionException.
                    TreatConnectionException(e.Error as MessagingException);
                }

                // This is reached for every messaging error except the 407 retry, so the splash
                // closes after the error has been shown.
                _splash.Close();
            }
            else if (e.Error != null)
            {
                // Any other error of the worker is shown: there is no result to read.
                stripStatus.Text = _T("m_Error");
                ManageExceptionDialog(e.Error);
                _splash.Close();
            }
            else if (e.Result is UserDescriptor)
            {
                UserDescriptor descriptor = e.Result as UserDescriptor;

                // The login name is saved before InitAfterLogin, so it persists even when a
                // restart follows. Application.Restart starts a new instance, which picks up the
                // settings that InitAfterLogin committed.
                if (descriptor.Error == AuthenticationFailErrorCodeEnum.NoError)
                {
                    UserSettings.LastLoginName = Messaging.UserID.Login;
                    UserSettings.Save();
                    bool needRestart = InitAfterLogin();
                    if (needRestart)
                    {
                        Application.Restart();
                    }
                }
                else
                {
                    // On a failed login, DoEvents lets the status text repaint. The splash is then
                    // closed and nulled before the modal error dialog. The detailed dialog appears
                    // only when the client settings enable it; otherwise a generic message is
                    // shown.
                    stripStatus.Text = _T("m_AuthFailure");

                    Application.DoEvents();

                    _splash.Close();
                    _splash = null;

                    if (Config.ClientSettings.ShowCompleteAuthenticationErrors)
                    {
                        ShowAuthenticationErrorDialog(descriptor);
                    }
                    else
                    {
                        GETMessageBox.Show(_T("m_AuthFailure"),
                                                 _T("m_AuthFailedGenericMessage"),
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Connection result. Three statuses count as connected and lead to the login step;
                // Disconnected only switches the icon; every other status is fatal.
                StartupStatus status = (StartupStatus)e.Result;

                // The following status can occur with and without correct authentication
                if ((status == StartupStatus.Connected) ||
                    (status == StartupStatus.ConnectedClientNotLatestVersion) ||
                    (status == StartupStatus.NoClientValidation))
                {
                    // The translation key is built from the enum name, for example
                    // m_err_NoClientValidation. This status only produces a warning before login
                    // continues.
                    if (status == StartupStatus.NoClientValidation)
                    {
                        GETMessageBox.Show(_T(string.Format("m_err_{0}", status.ToString())),
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (status == StartupStatus.ConnectedClientNotLatestVersion)
                    {
                        // The not-latest-version warning has a checkbox. Ticking it turns the
                        // warning off in the saved user settings for later start-ups.
                        if (Config.UserSettings.ShowUpdateMessageAtStartup)
                        {
                            DialogResultEx chk = GETMessageBox.Show(_T(string.Format("m_err_{0}", status.ToString())),
                                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                                                    _T("m_CheckToHideMessage"), false);
                            if (chk.Checked)
                            {
                                Config.UserSettings.ShowUpdateMessageAtStartup = false;
                                Config.UserSettings.Save();
                            }
                        }
                    }


                    // 95% leaves the last step to InitAfterLogin, which sets 100%.
                    _splash.SetProgress(95, _T("m_Authenticating"));
                    Application.DoEvents();

                    SetConnectedIcon(true);

                    Login login = null;
                    // When GetLogin returns null, the icon shows the failure and the splash
                    // closes; no further worker runs.
                    login = GetLogin(_splash, false);

                    if (login != null)
                    {
                        // Second run with the same handlers, now carrying credentials. Its
                        // UserDescriptor result comes back into this method and leads to
                        // InitAfterLogin.
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += bwInit_DoWork;
                        bw.ProgressChanged += bwInit_ProgressChanged;
                        bw.RunWorkerCompleted += bwInit_RunWorkerCompleted;
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;

                        bw.RunWorkerAsync(new StartupParameters(false, login.LoginName, login.Password, login.FullLicense, login.ServiceTicket));
                    }
                    else
                    {
                        stripConnection.Image = GeneralResources.connected_fail;
                        _splash.Close();
                    }
                }
                else if (status != StartupStatus.Disconnected)
                {
                    _splash.Close();

                    GETMessageBox.Show(_T(string.Format("m_err_{0}", status.ToString())),
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);

                    Application.Exit();
                }
                else
                {
                    // Disconnected keeps the window open with the disconnected icon and attempts
                    // no login.
                    SetConnectedIcon(false);
                }
            }
        }

        #region Navigate->Menu init
        /// <summary>
        /// Builds the Ex-Ante menu: the fixed upload, transfer and validate items, then one entry
        /// per ex-ante dashboard descriptor. The root is visible only when the client setting is on
        /// and the user holds the upload or the licensing-XML right. The fixed items follow the
        /// upload right; the dashboard entries follow the licensing-XML right.
        /// </summary>
        private void InitializeExAnte()
        {
            menuExAnteRoot.Visible = Config.ClientSettings.ShowExAnteMenu && (Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.UploadXMLFile, false] || Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.AccessLicensingXMLFile, false]);

            // Clearing first lets the method run again without duplicating entries.
            menuExAnteRoot.DropDown.Items.Clear();
            if (Config.ClientSettings.ShowExAnteMenu)
            {
                menuExAnteRoot.DropDownItems.Clear();

                bool accessRight = Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.UploadXMLFile];
                bool licensingXMLAccessRight = Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.AccessLicensingXMLFile];

                menuExAnte_UploadXml.Text = _T("m_FileUpload_Select");
                menuExAnte_UploadXml.ToolTipText = _T("m_tt_FileUpload_Select");
                menuExAnte_UploadXml.Enabled = accessRight;
                menuExAnte_FileTransfer.Text = _T("m_FileUpload_Transfer");
                menuExAnte_FileTransfer.ToolTipText = _T("m_tt_FileUpload_Transfer");
                menuExAnte_ValidateOnly.Text = _T("m_ValidateXmlFile");
                menuExAnte_ValidateOnly.ToolTipText = _T("");

                // User right access to upload BCT XML file
                menuExAnte_UploadXml.Enabled = menuExAnte_FileTransfer.Enabled = menuExAnte_ValidateOnly.Enabled = accessRight;
                menuExAnteRoot.DropDownItems.AddRange(
                    new ToolStripItem[] {
                        menuExAnte_UploadXml, menuExAnte_FileTransfer, toolStripSeparator14, menuExAnte_ValidateOnly,
                        toolStripSeparator15 });

                // Separator descriptors become menu separators; every other descriptor becomes a
                // clickable dashboard entry.
                foreach (DashDescriptor descriptor in DashDescriptor.ExAnteDescriptors)
                {
                    if (descriptor == DashDescriptor.SeparatorDescriptor)
                    {
                        menuExAnteRoot.DropDown.Items.Add(new ToolStripSeparator());
                    }
                    else
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem();
                        string name = _T(descriptor.TitleMnemonic);
                        // Long titles are cut to 22 characters plus "...", so the menu text never
                        // exceeds 25. For example, a 30-character title shows its first 22
                        // characters and "...", while the tooltip keeps the full title.
                        tsmi.Text = name.Length > 25 ? name.Substring(0, 22) + "..." : name;
                        tsmi.ToolTipText = name;
                        tsmi.Name = string.Format("menuDashboard_{0}", descriptor.Name);
                        tsmi.Image = GeneralResources.dashboard;
                        // OnMenuDashboardClicked reads the descriptor back from Tag to open the
                        // dashboard.
                        tsmi.Tag = descriptor;
                        tsmi.Click += new EventHandler(OnMenuDashboardClicked);
                        tsmi.Enabled = licensingXMLAccessRight;

                        menuExAnteRoot.DropDown.Items.Add(tsmi);
                    }
                }
            }
            else
            {
                TraceLog.Append(Severity.Normal, "Ex-Ante function is disabled");
            }
        }

        /// <summary>
        /// Case management is shown only when the server returns user info with at least one role
        /// value above -1 and the profile grants CaseManagementInterface. The menu root and the
        /// navigation panel both follow that result.
        /// </summary>
        private void InitializeCaseManagement()
        {
            bool isDBConnectAvailable = false;

            CmUserInfo usrInfo = Messaging.GetCmUserInfo();
            // Example: roles {-1, -1} hide the feature, while {-1, 3} show it if the right is also
            // granted. A null info or a null or empty dictionary hides it.
            if(usrInfo != null && 
                usrInfo.OpidRoleDict != null && 
                usrInfo.OpidRoleDict.Any() && 
                usrInfo.OpidRoleDict.Values.Count(x=> x >-1) > 0
                )
            {
                isDBConnectAvailable = true;
            }

            isDBConnectAvailable &= Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.CaseManagementInterface, false];

            menuCMRoot.Visible = isDBConnectAvailable;
            expNavigate.Visible = isDBConnectAvailable;
        }

        /// <summary>
        /// Decides from the profile whether to open the password change dialog. A forced change
        /// opens it at once; otherwise nothing happens unless ChangeDelay is below
        /// PasswordWarningDays.
        /// </summary>
        private void HandlePasswordExpiration()
        {
            if (Messaging.Descriptor.Profile.PasswordMustChange)
            {
                ChangeUserPassword(false);
            }
            else
            {
                // Example with PasswordWarningDays = 10: a ChangeDelay of 10 or more shows
                // nothing. From 6 to 9, a Yes/No question lets the user decline. At 5 or less (10
                // / 2 in integer division), an OK warning opens the change dialog when it returns
                // OK. The grace-period message takes precedence over both.
                if (Messaging.Descriptor.Profile.ChangeDelay < ClientSettings.PasswordWarningDays)
                {
                    if (Messaging.Descriptor.Profile.PasswordInGracePeriod)
                    {
                        DialogResult rc = FrameworkDialogs.GETMessageBox.Show(
                            _T("m_PwdExpiration"),
                            _T("m_PasswordLastValidDay"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        if (rc == DialogResult.OK)
                        {
                            ChangeUserPassword(false);
                        }
                    }
                    else
                    {
                        bool criticalDelay = Messaging.Descriptor.Profile.ChangeDelay <= ClientSettings.PasswordWarningDays / 2;
                        DialogResult rc;
                        if (criticalDelay)
                        {
                            rc = FrameworkDialogs.GETMessageBox.Show(
                                _T("m_PwdExpiration"),
                                string.Format(_T("m_PasswordExpiresIn2"), Messaging.Descriptor.Profile.ChangeDelay),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                        else
                        {
                            rc = FrameworkDialogs.GETMessageBox.Show(
                                _T("m_PwdExpiration"),
                                string.Format(_T("m_PasswordExpiresIn"), Messaging.Descriptor.Profile.ChangeDelay),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information);
                        }

                        if (rc == DialogResult.Yes || rc == DialogResult.OK)
                        {
                            ChangeUserPassword(false);
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Builds the dashboard menu when the right and the client setting are both on. The
        /// descriptors are then loaded into DashboardDescriptor, each menu descriptor becomes an
        /// item, and the welcome window is created. InitAfterLogin calls this before
        /// InitializeExAnte, which also reads descriptors from DashDescriptor.
        /// </summary>
        private void InitializeDashboards()
        {
            XmlDocument doc = null;
            bool accessRight = Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.DashboardInterface, false] &
                               Config.ClientSettings.ShowDashboardMenu;

            menuDashboardRoot.Visible = accessRight;

            if (accessRight)
            {
                menuDashboardRoot.DropDown.Items.Clear();
                DashboardLoadError error = DashboardLoadError.NoError;
                doc = new XmlDocument();

                // The local file is used when it is forced, when no server settings are loaded, or
                // when they lack the Files.Dashboards key; otherwise the XML comes from that
                // server setting.
                if (Config.ClientSettings.ForceDashboardFileUse ||
                    (Messaging.SettingsData == null) ||
                    (Messaging.SettingsData.HasKey("Files.Dashboards") == false))
                {
                    TraceLog.Append(Severity.Minor, "Loading dashboard from file {0}", Config.ClientSettings.DashboardsFile);
                    // XmlDocument.Load throws when the file is missing or malformed, and nothing
                    // here catches that.
                    doc.Load(Config.ClientSettings.DashboardsFile);

                    // delete dashboard layout settings from the user settings
                    // remove the tsmi in the user settings menus (storing column id)
                    if (menuSettingsDashboardColumns != null
                        && !string.IsNullOrEmpty(menuSettingsDashboardColumns.Name)
                        && menuSettingsRoot.DropDownItems.Count > 0
                        && menuSettingsRoot.DropDownItems.OfType<ToolStripMenuItem>().Any(x => x.Name.Equals(menuSettingsDashboardColumns.Name)))
                    {
                        // The Any check above uses the same name predicate, so First always finds
                        // the item here.
                        ToolStripMenuItem selectedColumnSettingsItem = menuSettingsRoot.DropDownItems
                            .OfType<ToolStripMenuItem>()
                            .Where(x => x.Name.Equals(menuSettingsDashboardColumns.Name)).ToList().First();
                        if (selectedColumnSettingsItem != null)
                        {
                            // remove the item                        
                            menuSettingsRoot.DropDownItems.Remove(selectedColumnSettingsItem);
                        }
                    }
                }
                else
                {
                    string value = null;
                    TraceLog.Append(Severity.Minor, "Loading dashboard from database");
                    value = Messaging.SettingsData.GetValueOrDefault("Files.Dashboards", value);

                    // An empty stored value reports an error keyed with the current error, which
                    // is still NoError at this point (m_CannotLoadDashboards_NoError). The method
                    // then returns with the dashboard menu emptied and no welcome window.
                    if (string.IsNullOrEmpty(value))
                    {
                        TraceLog.Append(Severity.Error, "Could not read dashboard content from database!");

                        ManageStandardError(_T(string.Format("m_CannotLoadDashboards_{0}", error)));
                        if (File.Exists(Config.ClientSettings.DashboardsFile))
                        {
                            using (TextReader tr = new StreamReader(Config.ClientSettings.DashboardsFile))
                            {
                                value = tr.ReadToEnd();
                                tr.Close();
                            }
                        }
                        else
                        {
                            TraceLog.Append(Severity.Error, "Could not find dashboard content from file!");
                        }

                        return;
                    }
                    // LoadXml throws XmlException on malformed server content; it is not caught
                    // here.
                    doc.LoadXml(value);
                }

                if (doc == null)
                {
                    doc = DashboardDescriptor.ReadDashboardDescriptorsFromPath(Config.ClientSettings.DashboardsFile, out error);
                    if (doc == null)
                    {
                        ManageStandardError(_T(string.Format("m_CannotLoadDashboards_{0}", error)));
                        return;
                    }
                }

                // A failed load returns with the menu still empty, because it was cleared at the
                // start.
                if (DashboardDescriptor.LoadDashboardDescriptors(doc, out error) == false)
                {
                    ManageStandardError(_T(string.Format("m_CannotLoadDashboards_{0}", error)));
                    return;
                }

                menuDashboardRoot.DropDownItems.Clear();

                foreach (DashDescriptor descriptor in DashDescriptor.MenuDescriptors)
                {
                    if (descriptor == DashDescriptor.SeparatorDescriptor)
                    {
                        menuDashboardRoot.DropDown.Items.Add(new ToolStripSeparator());
                    }
                    else
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem();
                        string name = _T(descriptor.TitleMnemonic);
                        // The same 25-character cut as in the Ex-Ante menu.
                        tsmi.Text = name.Length > 25 ? name.Substring(0, 22) + "..." : name;
                        tsmi.ToolTipText = name;
                        tsmi.Name = string.Format("menuDashboard_{0}", descriptor.Name);
                        tsmi.Image = GeneralResources.dashboard;
                        tsmi.Tag = descriptor;
                        tsmi.Click += new EventHandler(OnMenuDashboardClicked);

                        menuDashboardRoot.DropDown.Items.Add(tsmi);
                    }
                }

                // The welcome window is opened only after the dashboard menu has been built.
                CreateOrShowWelcomeWindow(true);
            }
            else
            {
                TraceLog.Append(Severity.Normal, "Dashboard function is disabled");
            }


        }

        /// <summary>
        /// Drops the reference when the welcome window closes, so a closed window is not kept as
        /// the current one.
        /// </summary>
        private void OnWelcomeWindowClosed(object sender, FormClosedEventArgs e)
        {
            welcomeWnd = null;
        }

        /// <summary>
        /// Each click opens a new docked dashboard document, even for a dashboard already open.
        /// With an invalid session, an InvalidSession error goes through the common error handling
        /// instead.
        /// </summary>
        private void OnMenuDashboardClicked(object sender, EventArgs e)
        {
            if (Messaging.GetSessionStatus(false) == Messaging.SessionStatus.InvalidSession)
            {
                MessagingError merr = new MessagingError(ResponseStatus.InvalidSession, null);
                ManageMessagingError(merr, 0);
            }
            else
            {
                ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
                // Both the dashboard and the Ex-Ante items use this handler; the descriptor comes
                // from the Tag set when the menus were built.
                DashDescriptor descriptor = tsmi.Tag as DashDescriptor;

                DashboardWindow2 dbwnd = new DashboardWindow2(descriptor, null, null);
                dbwnd.EnableDoubleClickDefaultAction = Config.ClientSettings.EnableDashboardDblClickDefaultAction;
                dbwnd.Show(this.frameworkDockPanel, DockState.Document);
            }
        }

        #endregion

        #region Background-bound functions
        /// <summary>
        /// Used by every start-up worker run, including the proxy retry and the login run.
        /// UserState carries the step text; a state that is not a string shows as null text.
        /// </summary>
        private void bwInit_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int percent = e.ProgressPercentage;
            string text = e.UserState as string;
            _splash.SetProgress(percent, text);
        }
        #endregion
    }
}
