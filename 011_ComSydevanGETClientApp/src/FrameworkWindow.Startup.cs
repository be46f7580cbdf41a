#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Controls.Expandos;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Timers;
using System.Net.Security;
using Com.Sydevan.Utilities.DataStructures;
using Timer = System.Windows.Forms.Timer;
using TaskBand = XPExplorerBar.Expando;
#if (WITH_DEVOVERFLOW)
using Com.Sydevan.GET.ClientApp.Windows.DevOverflow;
#endif

using Com.Sydevan.GET.BusinessLayer;
using System.Windows.Forms.Design;

#endregion

namespace Com.Sydevan.GET.ClientApp
{
    public sealed partial class FrameworkWindow : Form
    {
        private List<Control> controlListEnabled = new List<Control>();

        private List<string> FilteredOpIds
        {
            get
            {
                List<string> opIdList = _opIdList;
                CmUserInfo cmUserInfo = default;
                List<string> filteredOpIds = new List<string>();

                // Check if the global _opIdList has any elements and get opids only with role assigned
                if ((this._opIdList != null) && this._opIdList.Any())
                {
                    cmUserInfo = Messaging.GetCmUserInfo(opIdList: _opIdList);
                    filteredOpIds = ((cmUserInfo != null) && (cmUserInfo.OpidRoleDict != null))
                        ? cmUserInfo.OpidRoleDict.Where(x => x.Value > -1).Select(y => y.Key).ToList()
                        : new List<string>();
                }


                else if ((opIdList != null) && opIdList.Any())
                {
                    cmUserInfo = Messaging.GetCmUserInfo(opIdList: opIdList);
                    filteredOpIds = ((cmUserInfo != null) && (cmUserInfo.OpidRoleDict != null) && (cmUserInfo.OpidRoleDict.Keys != null) && cmUserInfo.OpidRoleDict.Keys.Any())
                        ? cmUserInfo.OpidRoleDict.Where(x => x.Value > -1).Select(y => y.Key).ToList()
                        : new List<string>();
                }

                return filteredOpIds;
            }
        }

        [Description("Gets the basket instance")]
        [Category("Behaviors")]
        public BasketWindow Basket
        {
            get
            {
                return _basketWindow;
            }
        }

        [Browsable(false)]
        public LegendDlgEx LegendWindow
        {
            get
            {
                return _legenddlg;
            }
        }

        [Browsable(false)]
        public bool BypassCloseDialog
        {
            get { return _bypassCloseDialog; }
            set
            {
                if (value == _bypassCloseDialog)
                    return;
                _bypassCloseDialog = value;
            }
        }

        #region constructor
        public FrameworkWindow()
        {
            Font = new Font("Microsoft Sans Serif", 8.25f);

            InitializeComponent();
            Text = "...";
            ErrorDialog.ApplicationShutdownRequested += OnApplicationShutdownRequestedFromErrorDialog;

            FormScaleHelper.ApplyScale(this, new SizeF(96.0f, 96.0f), AutoScaleMode.Dpi); // Force scaling on half-scale screens using general scaling helper

            // Init docking panel
            taskPanelWidth = tskMain.Width;
            tskMain.Width = 0;
            ilNavigate.Images.Add(GeneralResources.tools);
            ilNavigate.Images.Add(GeneralResources.cmgt_ongoing);
            ilNavigate.Images.Add(GeneralResources.kpinode1);
            ilNavigate.Images.Add(GeneralResources.cmgt_opened);
            ilNavigate.Images.Add(GeneralResources.cmgt_whitelist);
            ilNavigate.Images.Add(GeneralResources.cmgt_blacklist);

            this.btnRestartClient.Click += btnRestartClient_Click;
            this.btnShowNotifications.Click += btnShowNotifications_Click;

            treeNavigate.ExpandAll();

            // Init styles
            ExpandoDraw.SetExpandoGETStyle(expDetails);
            ExpandoDraw.SetExpandoGETStyle(expIdentity);
            ExpandoDraw.SetExpandoGETStyle(expNavigate);
            ExpandoDraw.SetExpandoGETStyle(expServerInfo);

            // Init internal delegates
            InitializeDelegates();

            // Events
            WinLister.evtContentChanged += WinLister_evtContentChanged;
            WinLister.evtFormActivated += WinLister_evtFormActivated;
            WinLister.evtEntitiesSelectedInWindow += WinLister_evtEntitiesSelectedInWindow;
            WinLister.FrameworkMessageSent += WinLister_FrameworkMessageSent;
            WinLister.CustomTaskSelected += CustomTaskSelected;
            TaskPaneVisibilityChanged += OnTaskPaneShown;

            BusinessLayer.Communication.EventResponseBase.NotificationReceivedFromResponse += OnNotificationreceivedFromDataResponse;

            GETWindow.SessionExpiredWarningDisplayed += GETWindow_SessionExpiredWarningDisplayed;

            // Registers grid locale translation provider
            LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new DashboardLocalizationProvider();
            LocalizationProvider<RadPageViewLocalizationProvider>.CurrentProvider = new CustomRadPageViewLocalizationProvider();

            InitMessagingEvents();
        }
        #endregion
        #region dashboards local events

        private void GETWindow_SessionExpiredWarningDisplayed(object sender, EventArgs e)
        {
            TraceLog.Append(Severity.Debug, "Automatic disconnect / reconnect requested after session expiration");
            if (!Messaging.UserConnected)
                return;

            try
            {
                DisconnectUser();
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.Error, ex);
            }

            if (ClientSettings.AutoLoginAfterSessionExpiration)
            {
                Thread.Sleep(250); // Small pause to prevent from consecutive refused server authentications
                AuthenticateFromMenu();
            }
            else
                GETMessageBox.Show(_T("m_UserCanReconnect"));
        }
        #endregion

        #region connection events
        private void OnUserConnectionFailure(object sender, MessagingEventArgs e)
        {
            SetIdentity(null, e);
        }

        private void OnUserDisconnected(object sender, MessagingEventArgs e)
        {
            SetIdentity(null, e);
        }

        private void OnUserConnected(object sender, MessagingEventArgs e)
        {
            SetIdentity(Messaging.UserID.Login, e);
        }

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "By adtool"
            )]
        private void SetIdentity(string text, MessagingEventArgs e)
        {
            if (InvokeRequired)
            {
                SetIdentityCallback ssc = SetIdentity;
                Invoke(ssc, text, e);
                return;
            }

            expIdentity.BeginUpdate();

            if (String.IsNullOrEmpty(text) || e.Descriptor.Profile == null)
            {
                tiDisconnect.Enabled = false;
                tiCurrentProfile.Enabled = false;
                tiChangePassword.Enabled = false;
                tiConnect.Enabled = true;
                expIdentity.TitleImage = GeneralResources.employee_disconnected;
                expIdentity.Text = _T("m_Disconnected");
            }
            else
            {
                tiDisconnect.Enabled = true;
                tiCurrentProfile.Enabled = true;
                tiChangePassword.Enabled = !e.Descriptor.Profile.ECASProfile;
                tiConnect.Enabled = false;
                expIdentity.TitleImage = GeneralResources.employee_connected;
                expIdentity.Text = text;
            }

            expIdentity.EndUpdate();
        }
        #endregion

        #region other
        private void WinLister_FrameworkMessageSent(object sender, WinLister.FrameworkMessageArgs e)
        {
            stripStatus.Text = e.Message;
            if (e.HasPercent)
                stripFrameworkProgress.Value = e.Percent;
            stripFrameworkProgress.Visible = e.HasPercent;
        }

        private void WinLister_evtEntitiesSelectedInWindow(object sender, WinLister.EntitiesEventArgs e)
        {
            if (!e.ContainsEntities)
            {
                expDetails.BO = null;
                _seWindow.Entity = null;
            }
            else
            {
                if (!_seWindow.IsHidden)
                {
                    _seWindow.Entity = e.List.First;
                }

                if (expDetails != null)
                {
                    expDetails.BO = e.List.First;
                }
            }
        }

        private void WindowLoad(object sender, EventArgs e)
        {
            menuEntitiesRoot.Visible = false;
            menuRelationsRoot.Visible = false;
            menuSettingsRoot.Visible = false;

            menuFileExport.Enabled = false;
            menuFilePools.Enabled = false;
            menuFileProfile.Enabled = false;
            menuTESTRoot.Visible = false;

            expDetails = new BODetailsExpando();
            expDetails.CustomTaskSelected += CustomTaskSelected;
            tskMain.Expandos.Add(expDetails);

            // Align status bar
            stripLogoSydevan.Alignment = ToolStripItemAlignment.Right;
            stripLogoSynovex.Alignment = ToolStripItemAlignment.Right;
            stripVersionNumber.Alignment = ToolStripItemAlignment.Right;

            UpdateSoftwareAndOrbisVersions();
            ClearStatusText();

            Exception exception = null;
            bool ok = false;
            string badConfigFile = null;

            // load the config file to determine the framework configuration
            try
            {
                ok = LoadClientSettings(out badConfigFile);
            }
            catch (Exception ex)
            {
                exception = ex;
                ok = false;
            }

            if (!ok)
            {
                try
                {
                    if (exception != null)
                    {
                        string message = Util.DumpException(exception, true);
                        MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(this, String.Format(Resources._FailedToLoadConfig, badConfigFile), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (ObjectDisposedException)
                {
                }

                Application.Exit();
                return;
            }

            // Brand (FIRST)
            Text = ClientSettings.BrandingTitle;
            if (!String.IsNullOrEmpty(ClientSettings.BrandingSubTitle))
            {
                Text += String.Format(" - {0}", ClientSettings.BrandingSubTitle);
            }

            Icon appIcon = ClientSettings.BrandingAppIcon;
            if (appIcon != null)
            {
                Icon = appIcon;
                frameworkNotifyIcon.Icon = appIcon;
                menuHelpAbout.Image = appIcon.ToBitmap().GetThumbnailImage(16, 16, null, IntPtr.Zero);
            }

            _splash = new SplashScreen();
            _splash.Show(this);
            Timer timer = new Timer();
            timer.Tick += ProcessStartTasks;
            timer.Interval = 300;
            timer.Start();
            ticker.Start();
        }

        private void UpdateSoftwareAndOrbisVersions()
        {
            if (Messaging.IsInitialized)
            {
                Version softwareVersion = Assembly.GetEntryAssembly().GetName().Version;

                if (BODictionary.Instance.DataVersion["OrbisDelivery"] == null)
                {
                    stripVersionNumber.Text = string.Format("Version {0} / Orbis version {1}", softwareVersion,
                                                   BODictionary.Instance.DataVersion["Orbis"].Version);
                }
                else
                {
                    stripVersionNumber.Text = string.Format("Version {0} / Orbis version {1}/{2}", softwareVersion,
                                                   BODictionary.Instance.DataVersion["Orbis"].Version,
                                                   BODictionary.Instance.DataVersion["OrbisDelivery"].Version);
                }

                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("Software version: {0}\n\n", softwareVersion);
                foreach (string name in BODictionary.Instance.DataVersion.Names)
                {
                    builder.AppendFormat("{0} version: {1}\n", name, BODictionary.Instance.DataVersion[name].Version);
                }
                builder.Remove(builder.Length - 1, 1);
                stripVersionNumber.ToolTipText = builder.ToString();
            }
            else
            {
                stripVersionNumber.Text = string.Format("Version {0}", Assembly.GetEntryAssembly().GetName().Version);
            }
        }

        private void PostUpdate()
        {
            if (File.Exists("postupdate.lst"))
            {
                TraceLog.Append(Severity.Informational, "Processing post-update process");
                _splash.SetProgress(5, "Checking post-update files ...");
                TextReader reader = new StreamReader("postupdate.lst");
                string intputLine;
                string targetFile;
                bool hasRenamed;
                int errorCount = 0;

                while ((intputLine = reader.ReadLine()) != null)
                {
                    targetFile = intputLine + ".updated";
                    if (File.Exists(targetFile))
                    {
                        if (File.Exists(intputLine))
                        {
                            hasRenamed = false;
                            try
                            {
                                File.Delete(intputLine);
                                hasRenamed = true;
                            }
                            catch (Exception)
                            {
                                errorCount++;
                                TraceLog.Append(Severity.Warning, "Post-update failed to delete {0}", intputLine);
                            }
                        }
                        else
                        {
                            hasRenamed = true; // Delete not necessary
                        }

                        if (hasRenamed)
                        {
                            try
                            {
                                File.Move(targetFile, intputLine);
                            }
                            catch (Exception)
                            {
                                errorCount++;
                                TraceLog.Append(Severity.Warning, "Post-update failed to rename {0}", targetFile);
                            }
                        }
                    }
                    else
                    {
                        errorCount++;
                        TraceLog.Append(Severity.Warning, "Post-update file not found: {0}", targetFile);
                    }
                }
                reader.Close();
                File.Delete("postupdate.lst");

                if (errorCount > 0)
                {
                    MessageBox.Show(this,
                                    "Some errors occured during the post-update process!\nPlease check your application log.",
                                    "Post-update process", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        }


        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "")]
        private void ProcessStartTasks(object sender, EventArgs e)
        {
            (sender as Timer).Stop();
            (sender as Timer).Enabled = false;

            Thread.Sleep(200);
            PostUpdate();

            #region non parallelizable tasks

            _splash.SetProgress(5, Resources._Loading);
            Application.DoEvents();

            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve; //to get nUnit dll in plugins folder when running unit tests in code

            _splash.SetProgress(15, Resources._InitLogging);
            switch (ClientSettings.EcasUserMode)
            {
                case TriStateEnum.ForceDisabled:
                    //Authentication with login and password
                    menuFileAuthenticate.Visible = true;
                    menuFileAuthenticateEcas.Visible = false;
                    menuFileChangePass.Visible = true;
                    break;
                case TriStateEnum.ForceEnabled:
                    //Authentication with ECas
                    menuFileAuthenticate.Visible = false;
                    menuFileAuthenticateEcas.Visible = true;
                    menuFileChangePass.Visible = false;
                    break;
                case TriStateEnum.ByUser:
                    //Authentication with both login and password and ECAS
                    menuFileAuthenticate.Visible = true;
                    menuFileAuthenticateEcas.Visible = true;
                    menuFileChangePass.Visible = true;
                    break;
            }

            Application.DoEvents();
            InitTraceLog();
            Messaging.EnableLogging(ClientSettings.LogMessagingLayer);

            GETWindow.EnableHooks = ClientSettings.EnableHooks;
            TraceLog.Append(Severity.Debug, "Hooks are {0}", GETWindow.EnableHooks ? "enabled" : "disabled");

            string urlArgument = ApplicationArguments.GetArgument("ForcedServerURL");
            if (urlArgument != null)
            {
                TraceLog.Append(Severity.Warning, GeneralResources._ex_URLForced, urlArgument);
                ClientSettings.ForceServerURL(urlArgument);
            }

            _splash.SetProgress(25, Resources._LoadingUserSettings);
            Application.DoEvents();

            bool ok = LoadUserSettings();

            if (!ok)
            {
                MessageBox.Show("Cannot find or load user settings file!\nDefault values will be used.",
                                "User settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            _splash.SetProgress(35, Resources._LoadingUI);
            Application.DoEvents();

            LoadDictionnaries(true);
            UIDictionary.Instance.ApplyOnForm(this); // Note: Should be moved to the topmost parent if frameworkWin is derivated in a dll

            frameworkNotifyIcon.Text = Text;
            frameworkNotifyIcon.ContextMenuStrip = new ContextMenuStrip();
            BuildTrayMenu(frameworkNotifyIcon.ContextMenuStrip);
            frameworkNotifyIcon.DoubleClick += OnTrayDoubleClick;

            // Start the client only if it was the only instance
            Process otherInstance = SingleInstance.OtherInstanceRunning(Process.GetCurrentProcess(), true);
            if (otherInstance != null)
            {
                MessageBox.Show(_T("m_MultipleInstancesText"), _T("m_MultipleInstancesTitle"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                SingleInstance.RaiseWindow(otherInstance);
                Application.Exit();
            }
            #endregion

            _splash.SetProgress(45, _T("m_StartingConnection"));
            stripConnection.Image = GeneralResources.connecting;
            stripStatus.Text = _T("m_Connecting");

            var bwInit = new BackgroundWorker();
            bwInit.WorkerReportsProgress = true;
            bwInit.WorkerSupportsCancellation = false;
            bwInit.RunWorkerCompleted += bwInit_RunWorkerCompleted;
            bwInit.DoWork += bwInit_DoWork;
            bwInit.ProgressChanged += bwInit_ProgressChanged;
            bwInit.RunWorkerAsync(new StartupParameters());
        }


        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string pluginsDirectory = ClientSettings.PluginsDirectory;
            AssemblyName requestedAssembly = new AssemblyName(args.Name);
            string assemblyPath = Path.Combine(pluginsDirectory, $"{requestedAssembly.Name}.dll");
            if (!File.Exists(assemblyPath))
            {
                return null;
            }
            return Assembly.LoadFrom(assemblyPath);
        }

        #region bwInit


        private void bwInit_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            var p = e.Argument as StartupParameters;
            string msgIni;

            if (p.PrePhase)
            {
                worker.ReportProgress(55, _T("m_SyncFiles"));

                if (!BODictionary.IsInitialized)
                    BODictionary.Initialize(ClientSettings.BusinessDictionaryFileName);

                worker.ReportProgress(65, _T("m_Connecting"));

                if (!String.IsNullOrEmpty(p.ProxyLoginName) && !String.IsNullOrEmpty(p.ProxyPassword))
                {
                    TraceLog.Append(Severity.Informational, "Overriding proxy authentication");
                    ForceProxySettings(p.ProxyLoginName, p.ProxyPassword);
                }
                TraceLog.Append(Severity.Informational, "Proxy parameters: Mode={0} Login={1} Domain={2} Default={3}", ClientSettings.UseProxy, ClientSettings.ProxyAuthenticationUser, ClientSettings.ProxyAuthenticationDomain, ClientSettings.ProxyDefaultAuthentication);

                worker.ReportProgress(75, _T("m_InitializeMessaging"));
                msgIni = Path.Combine(ClientSettings.IsPortableInstall ? ClientSettings.ApplicationPath : ClientSettings.CommonAppPath, "MessagingSettings.xml");
                Messaging.Initialize(msgIni, ClientSettings.EcasUserMode, new RemoteCertificateValidationCallback(ValidateCertificate), true);
                e.Result = Messaging.IsInitialized ? StartupStatus.Connected : StartupStatus.Disconnected;

                switch (Messaging.GetServerStatus())
                {
                    case ServerStatus.Online:
                        break;

                    case ServerStatus.OfflineForUpdate:
                        e.Result = StartupStatus.ServerOfflineForUpdate;
                        break;

                    case ServerStatus.OfflineForMaintenance:
                        e.Result = StartupStatus.ServerOfflineForMaintenance;
                        break;
                    
                    default:
                        e.Result = StartupStatus.Disconnected;
                        break;
                }

                        // check version
                if (Messaging.IsInitialized)
                {
                    worker.ReportProgress(80, _T("m_CheckingValidity"));
                    TraceLog.Append(Severity.Informational, "Checking client validity");

                    MessagingError status;

                    ClientValidationInfo info = Messaging.GetClientValidationInfo(out status);
                    if (status.Status == ResponseStatus.ServerMethodNotImplementedError)
                    {
                        TraceLog.Append(Severity.Warning, "Server cannot check client validity (Old version)");
                        e.Result = StartupStatus.NoClientValidation;
                    }
                    else
                    {
                        TraceLog.Append(Severity.Informational, "Client validation: {0}", info);

                        if (status.Status == ResponseStatus.Normal)
                        {
                            if (!info.IsValidVersion)
                            {
                                e.Result = StartupStatus.ClientTooOld;
                            }
                            else if (!info.IsLatestCV)
                            {
                                e.Result = StartupStatus.ConnectedClientNotLatestVersion;
                            }
                           
                        }
                    }

                    worker.ReportProgress(85, _T("m_LoadBODic"));
                    LoadDictionnaries(false);

                    worker.ReportProgress(95, _T("m_LoadIconLibs"));
                    LoadIconLibs();
                }                
            }
            else
            {
                var details = p as FrameworkWindow.Login;
                worker.ReportProgress(95, string.Format(_T("m_LoadUserProfile"), details.LoginName));
                UserDescriptor authInfo = AuthenticateUser(details);
                if (authInfo.Error == AuthenticationFailErrorCodeEnum.Normal)
                {
                    try
                    {
                        Messaging.CheckDictionary();
                    }
                    catch (Exception exDict)
                    {
                        TraceLog.Append(Severity.Error, exDict);
                        throw;
                    }
                    worker.ReportProgress(99, _T("m_LoadFlowDef"));
                    UIIconProvider.LoadIcons(ClientSettings.FlowDefinitionFileName);
                }

                e.Result = authInfo;
            }
        }

        #endregion

        #region tools (to move outside this class?)

        private void ForceProxySettings(string loginName, string password)
        {
            string user = null;
            string domain = null;

            if (loginName.Contains(@"\"))
            {
                int idx = loginName.IndexOf('\\');
                domain = loginName.Substring(0, idx);
                user = loginName.Substring(idx + 1);
            }
            else if (loginName.Contains("@"))
            {
                int idx = loginName.IndexOf('@');
                user = loginName.Substring(0, idx);
                domain = loginName.Substring(idx + 1);
            }
            else
            {
                user = loginName;
                domain = null;
            }

            ClientSettings.ProxyAuthenticationUser = user;
            ClientSettings.ProxyAuthenticationPassword = password;
            ClientSettings.ProxyAuthenticationDomain = domain;
            ClientSettings.ProxyDefaultAuthentication = false;
        }
        #endregion
    }
}
#endregion
