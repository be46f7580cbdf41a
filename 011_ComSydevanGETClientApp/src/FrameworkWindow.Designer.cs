namespace Com.Sydevan.GET.ClientApp
{
    public sealed partial class FrameworkWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
            System.Windows.Forms.ToolStripMenuItem mNoWindowOpenToolStripMenuItem;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameworkWindow));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("m_Welcome", 2, 2);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("m_statistics", 2, 2);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("m_CaseManagement", 3, 3, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.frameworkMenu = new System.Windows.Forms.MenuStrip();
            this.menuFileRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileAuthenticate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileAuthenticateEcas = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileChangePass = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileImport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilePools = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDataUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDU_SelectFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDU_UploadStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDU_ValidateOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEntitiesRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEntitiesSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuEntitiesNavigator = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRelationsRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDashboardRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCMRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCM_MyWallet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCM_CaseList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExAnteRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHistoryRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.mRiskCalculationResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mDataDeliveryStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsColors = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsTemplates = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsDashboardColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsLanguage = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSettingsGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsNotifications = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsWelcome = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsBasket = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsSEWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsLegends = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsTaskPane = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuWindowsCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsSeparator = new System.Windows.Forms.ToolStripSeparator();
            mNoWindowOpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpIntro = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpReleaseNotes = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpManuals = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAboutFindUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpDataInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTTestWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTSearchWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTLoginDialog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTRelationTableWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.relationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTSplashScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTErrorBoxes = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTErrorInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTErrorWarning = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTErrorError = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTestErrorSevere = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTMessageBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTHierarchicalGraph = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTFastSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTAdvancedSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTKPINavigator = new System.Windows.Forms.ToolStripMenuItem();
            this.groupGroupViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupViewDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTHintDialog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTExpertTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTEST_ECWW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTestGC = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTStartActivity = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTESTStopActiviry = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTestAutoUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_BONetwork = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_LegendDlgEx = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_FalseNotification = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_LoginDialogEcas = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_TestFileUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_StatusFileUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_CaseManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_CaseManagementCreateCase = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_HomePageCaseManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTEST_StatisticsCaseManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.historicalDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectRiskEvolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataDeliveryStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.riskCalculationResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExAnte_UploadXml = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExAnte_FileTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExAnte_ValidateOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCMHome = new System.Windows.Forms.ToolStripMenuItem();
            this.frameworkHelpProvider = new System.Windows.Forms.HelpProvider();
            this.frameworkNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.statusStripButton = new System.Windows.Forms.ToolStripSplitButton();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.frameworkStatusBar = new System.Windows.Forms.StatusStrip();
            this.stripConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripFrameworkProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.stripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripLogoSynovex = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripLogoSydevan = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripVersionNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.dlgPrint = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.frameworkDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tskMain = new XPExplorerBar.TaskPane();
            this.expIdentity = new XPExplorerBar.Expando();
            this.tiConnect = new XPExplorerBar.TaskItem();
            this.tiCurrentProfile = new XPExplorerBar.TaskItem();
            this.tiChangePassword = new XPExplorerBar.TaskItem();
            this.tiDisconnect = new XPExplorerBar.TaskItem();
            this.expNavigate = new XPExplorerBar.Expando();
            this.treeNavigate = new XPExplorerBar.XPTreeView();
            this.ilNavigate = new System.Windows.Forms.ImageList(this.components);
            this.expServerInfo = new XPExplorerBar.Expando();
            this.radAlert = new Telerik.WinControls.UI.RadDesktopAlert(this.components);
            this.btnShowNotifications = new Telerik.WinControls.UI.RadButtonElement();
            this.btnRestartClient = new Telerik.WinControls.UI.RadButtonElement();
            this.ticker = new Com.BelroNex.TextTicker();
            this.frameworkMenu.SuspendLayout();
            this.frameworkStatusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tskMain)).BeginInit();
            this.tskMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expIdentity)).BeginInit();
            this.expIdentity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expNavigate)).BeginInit();
            this.expNavigate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expServerInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // frameworkMenu
            // 
            this.frameworkMenu.BackColor = System.Drawing.Color.White;
            this.frameworkMenu.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.frameworkMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileRoot,
            this.menuDataUpload,
            this.menuEntitiesRoot,
            this.menuRelationsRoot,
            this.menuDashboardRoot,
            this.menuCMRoot,
            this.menuExAnteRoot,
            this.menuCustom,
            this.menuHistoryRoot,
            this.menuSettingsRoot,
            this.menuToolsRoot,
            this.menuHelpRoot,
            this.menuTESTRoot});
            this.frameworkMenu.Location = new System.Drawing.Point(0, 0);
            this.frameworkMenu.Name = "frameworkMenu";
            this.frameworkMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.frameworkMenu.Size = new System.Drawing.Size(1094, 24);
            this.frameworkMenu.TabIndex = 1;
            // 
            // menuFileRoot
            // 
            this.menuFileRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileAuthenticate,
            this.menuFileAuthenticateEcas,
            this.menuFileChangePass,
            this.menuFileProfile,
            this.toolStripSeparator8,
            this.menuFileImport,
            this.menuFileExport,
            toolStripSeparator4,
            this.menuFilePools,
            toolStripSeparator3,
            this.menuFilePrint,
            toolStripSeparator5,
            this.menuFileQuit});
            this.menuFileRoot.Name = "menuFileRoot";
            this.menuFileRoot.Size = new System.Drawing.Size(49, 20);
            this.menuFileRoot.Text = "m_File";
            this.menuFileRoot.DropDownOpening += new System.EventHandler(this.menuFileRoot_DropDownOpening);
            // 
            // menuFileAuthenticate
            // 
            this.menuFileAuthenticate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuFileAuthenticate.Name = "menuFileAuthenticate";
            this.menuFileAuthenticate.Size = new System.Drawing.Size(225, 22);
            this.menuFileAuthenticate.Text = "m_MenuAuthenticate";
            this.menuFileAuthenticate.Click += new System.EventHandler(this.menuFileAuthenticate_Click);
            // 
            // menuFileAuthenticateEcas
            // 
            this.menuFileAuthenticateEcas.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuFileAuthenticateEcas.Name = "menuFileAuthenticateEcas";
            this.menuFileAuthenticateEcas.Size = new System.Drawing.Size(225, 22);
            this.menuFileAuthenticateEcas.Text = "m_MenuAuthenticateECAS";
            this.menuFileAuthenticateEcas.Visible = false;
            this.menuFileAuthenticateEcas.Click += new System.EventHandler(this.menuFileAuthenticateEcas_Click);
            // 
            // menuFileChangePass
            // 
            this.menuFileChangePass.Name = "menuFileChangePass";
            this.menuFileChangePass.Size = new System.Drawing.Size(225, 22);
            this.menuFileChangePass.Text = "m_ChangePassword";
            this.menuFileChangePass.Visible = false;
            this.menuFileChangePass.Click += new System.EventHandler(this.menuFileChangePass_Click);
            // 
            // menuFileProfile
            // 
            this.menuFileProfile.Name = "menuFileProfile";
            this.menuFileProfile.Size = new System.Drawing.Size(225, 22);
            this.menuFileProfile.Text = "m_CurrentProfile";
            this.menuFileProfile.Click += new System.EventHandler(this.menuFileProfile_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(222, 6);
            // 
            // menuFileImport
            // 
            this.menuFileImport.Enabled = false;
            this.menuFileImport.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.diskload;
            this.menuFileImport.Name = "menuFileImport";
            this.menuFileImport.Size = new System.Drawing.Size(225, 22);
            this.menuFileImport.Text = "m_Import";
            this.menuFileImport.Visible = false;
            // 
            // menuFileExport
            // 
            this.menuFileExport.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.disksave;
            this.menuFileExport.Name = "menuFileExport";
            this.menuFileExport.Size = new System.Drawing.Size(225, 22);
            this.menuFileExport.Text = "m_Export";
            this.menuFileExport.Click += new System.EventHandler(this.menuFileExport_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(222, 6);
            // 
            // menuFilePools
            // 
            this.menuFilePools.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.kpicat1;
            this.menuFilePools.Name = "menuFilePools";
            this.menuFilePools.Size = new System.Drawing.Size(225, 22);
            this.menuFilePools.Text = "m_CreatePool";
            this.menuFilePools.Visible = false;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(222, 6);
            toolStripSeparator3.Visible = false;
            // 
            // menuFilePrint
            // 
            this.menuFilePrint.Enabled = false;
            this.menuFilePrint.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.printer;
            this.menuFilePrint.Name = "menuFilePrint";
            this.menuFilePrint.Size = new System.Drawing.Size(225, 22);
            this.menuFilePrint.Text = "m_Print";
            this.menuFilePrint.Click += new System.EventHandler(this.menuFilePrint_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(222, 6);
            // 
            // menuFileQuit
            // 
            this.menuFileQuit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuFileQuit.Name = "menuFileQuit";
            this.menuFileQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.menuFileQuit.Size = new System.Drawing.Size(225, 22);
            this.menuFileQuit.Text = "m_Quit";
            this.menuFileQuit.Click += new System.EventHandler(this.menuFileQuit_Click);
            // 
            // menuDataUpload
            // 
            this.menuDataUpload.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDU_SelectFiles,
            this.menuDU_UploadStatus,
            this.toolStripSeparator12,
            this.menuDU_ValidateOnly});
            this.menuDataUpload.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.webservice;
            this.menuDataUpload.Name = "menuDataUpload";
            this.menuDataUpload.Size = new System.Drawing.Size(105, 20);
            this.menuDataUpload.Text = "m_DataUpload";
            this.menuDataUpload.Visible = false;
            // 
            // menuDU_SelectFiles
            // 
            this.menuDU_SelectFiles.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.cmgt_addcase;
            this.menuDU_SelectFiles.Name = "menuDU_SelectFiles";
            this.menuDU_SelectFiles.Size = new System.Drawing.Size(184, 22);
            this.menuDU_SelectFiles.Text = "m_FileUpload_Select";
            this.menuDU_SelectFiles.ToolTipText = "m_tt_FileUpload_Select";
            this.menuDU_SelectFiles.Click += new System.EventHandler(this.menuDU_SelectFiles_Click);
            // 
            // menuDU_UploadStatus
            // 
            this.menuDU_UploadStatus.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.webservice;
            this.menuDU_UploadStatus.Name = "menuDU_UploadStatus";
            this.menuDU_UploadStatus.Size = new System.Drawing.Size(184, 22);
            this.menuDU_UploadStatus.Text = "m_FileUpload_Transfer";
            this.menuDU_UploadStatus.ToolTipText = "m_tt_FileUpload_Transfer";
            this.menuDU_UploadStatus.Click += new System.EventHandler(this.menuDU_UploadStatus_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(181, 6);
            // 
            // menuDU_ValidateOnly
            // 
            this.menuDU_ValidateOnly.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.validate;
            this.menuDU_ValidateOnly.Name = "menuDU_ValidateOnly";
            this.menuDU_ValidateOnly.Size = new System.Drawing.Size(184, 22);
            this.menuDU_ValidateOnly.Text = "m_ValidateXmlFile";
            this.menuDU_ValidateOnly.ToolTipText = "m_tt_ValidateXmlFile";
            this.menuDU_ValidateOnly.Click += new System.EventHandler(this.menuDU_ValidateOnly_Click);
            // 
            // menuEntitiesRoot
            // 
            this.menuEntitiesRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEntitiesSeparator,
            this.menuEntitiesNavigator});
            this.menuEntitiesRoot.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.search;
            this.menuEntitiesRoot.Name = "menuEntitiesRoot";
            this.menuEntitiesRoot.Size = new System.Drawing.Size(84, 20);
            this.menuEntitiesRoot.Text = "m_Entities";
            // 
            // menuEntitiesSeparator
            // 
            this.menuEntitiesSeparator.Name = "menuEntitiesSeparator";
            this.menuEntitiesSeparator.Size = new System.Drawing.Size(132, 6);
            // 
            // menuEntitiesNavigator
            // 
            this.menuEntitiesNavigator.Name = "menuEntitiesNavigator";
            this.menuEntitiesNavigator.Size = new System.Drawing.Size(135, 22);
            this.menuEntitiesNavigator.Text = "m_Navigator";
            this.menuEntitiesNavigator.Click += new System.EventHandler(this.NavigatorMenuClicked);
            // 
            // menuRelationsRoot
            // 
            this.menuRelationsRoot.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.search;
            this.menuRelationsRoot.Name = "menuRelationsRoot";
            this.menuRelationsRoot.Size = new System.Drawing.Size(93, 20);
            this.menuRelationsRoot.Text = "m_Relations";
            // 
            // menuDashboardRoot
            // 
            this.menuDashboardRoot.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.dashboard;
            this.menuDashboardRoot.Name = "menuDashboardRoot";
            this.menuDashboardRoot.Size = new System.Drawing.Size(101, 20);
            this.menuDashboardRoot.Text = "m_Dashboard";
            this.menuDashboardRoot.Visible = false;
            // 
            // menuCMRoot
            // 
            this.menuCMRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCM_MyWallet,
            this.menuCM_CaseList});
            this.menuCMRoot.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.tools;
            this.menuCMRoot.Name = "menuCMRoot";
            this.menuCMRoot.Size = new System.Drawing.Size(135, 20);
            this.menuCMRoot.Text = "m_CaseManagement";
            this.menuCMRoot.Visible = false;
            // 
            // menuCM_MyWallet
            // 
            this.menuCM_MyWallet.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.window;
            this.menuCM_MyWallet.Name = "menuCM_MyWallet";
            this.menuCM_MyWallet.Size = new System.Drawing.Size(148, 22);
            this.menuCM_MyWallet.Text = "m_Welcome";
            this.menuCM_MyWallet.Click += new System.EventHandler(this.menuCM_MyWallet_Click);
            // 
            // menuCM_CaseList
            // 
            this.menuCM_CaseList.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.cmgt_opened;
            this.menuCM_CaseList.Name = "menuCM_CaseList";
            this.menuCM_CaseList.Size = new System.Drawing.Size(148, 22);
            this.menuCM_CaseList.Text = "m_cmStatsView";
            this.menuCM_CaseList.Click += new System.EventHandler(this.menuCM_CaseList_Click);
            // 
            // menuExAnteRoot
            // 
            this.menuExAnteRoot.Name = "menuExAnteRoot";
            this.menuExAnteRoot.Size = new System.Drawing.Size(87, 20);
            this.menuExAnteRoot.Text = "m_ExAnteRisk";
            this.menuExAnteRoot.Visible = false;
            // 
            // menuCustom
            // 
            this.menuCustom.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.context;
            this.menuCustom.Name = "menuCustom";
            this.menuCustom.Size = new System.Drawing.Size(111, 20);
            this.menuCustom.Text = "m_CustomMenu";
            this.menuCustom.Visible = false;
            // 
            // menuHistoryRoot
            // 
            this.menuHistoryRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mRiskCalculationResultToolStripMenuItem,
            this.mDataDeliveryStatisticsToolStripMenuItem});
            this.menuHistoryRoot.Name = "menuHistoryRoot";
            this.menuHistoryRoot.Size = new System.Drawing.Size(103, 20);
            this.menuHistoryRoot.Text = "m_HistoryActivity";
            this.menuHistoryRoot.Visible = false;
            // 
            // mRiskCalculationResultToolStripMenuItem
            // 
            this.mRiskCalculationResultToolStripMenuItem.Name = "mRiskCalculationResultToolStripMenuItem";
            this.mRiskCalculationResultToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.mRiskCalculationResultToolStripMenuItem.Text = "m_RiskCalculationResult";
            this.mRiskCalculationResultToolStripMenuItem.Click += new System.EventHandler(this.mRiskCalculationResultToolStripMenuItem_Click);
            // 
            // mDataDeliveryStatisticsToolStripMenuItem
            // 
            this.mDataDeliveryStatisticsToolStripMenuItem.Name = "mDataDeliveryStatisticsToolStripMenuItem";
            this.mDataDeliveryStatisticsToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.mDataDeliveryStatisticsToolStripMenuItem.Text = "m_DataDeliveryStatistics";
            this.mDataDeliveryStatisticsToolStripMenuItem.Click += new System.EventHandler(this.mDataDeliveryStatisticsToolStripMenuItem_Click);
            // 
            // menuSettingsRoot
            // 
            this.menuSettingsRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSettingsWindows,
            this.menuSettingsColors,
            this.menuSettingsTemplates,
            this.menuSettingsColumns,
            this.menuSettingsDashboardColumns,
            this.menuSettingsLanguage,
            toolStripSeparator1,
            this.menuSettingsGeneral});
            this.menuSettingsRoot.Name = "menuSettingsRoot";
            this.menuSettingsRoot.Size = new System.Drawing.Size(72, 20);
            this.menuSettingsRoot.Text = "m_Settings";
            // 
            // menuSettingsWindows
            // 
            this.menuSettingsWindows.Name = "menuSettingsWindows";
            this.menuSettingsWindows.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsWindows.Text = "m_Windows";
            this.menuSettingsWindows.Click += new System.EventHandler(this.menuSettingsWindows_Click);
            // 
            // menuSettingsColors
            // 
            this.menuSettingsColors.Name = "menuSettingsColors";
            this.menuSettingsColors.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsColors.Text = "m_Colors";
            this.menuSettingsColors.Click += new System.EventHandler(this.menuSettingsColors_Click);
            // 
            // menuSettingsTemplates
            // 
            this.menuSettingsTemplates.Name = "menuSettingsTemplates";
            this.menuSettingsTemplates.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsTemplates.Text = "m_Templates";
            this.menuSettingsTemplates.Click += new System.EventHandler(this.menuSettingsTemplates_Click);
            // 
            // menuSettingsColumns
            // 
            this.menuSettingsColumns.Name = "menuSettingsColumns";
            this.menuSettingsColumns.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsColumns.Text = "m_Columns";
            this.menuSettingsColumns.Click += new System.EventHandler(this.menuSettingsColumns_Click);
            // 
            // menuSettingsDashboardColumns
            // 
            this.menuSettingsDashboardColumns.Name = "menuSettingsDashboardColumns";
            this.menuSettingsDashboardColumns.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsDashboardColumns.Text = "m_DashboardColumns";
            this.menuSettingsDashboardColumns.Click += new System.EventHandler(this.menuSettingsDashboardColumns_Click);
            // 
            // menuSettingsLanguage
            // 
            this.menuSettingsLanguage.Name = "menuSettingsLanguage";
            this.menuSettingsLanguage.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsLanguage.Text = "m_Language";
            this.menuSettingsLanguage.Click += new System.EventHandler(this.menuSettingsLanguage_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // menuSettingsGeneral
            // 
            this.menuSettingsGeneral.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.tools;
            this.menuSettingsGeneral.Name = "menuSettingsGeneral";
            this.menuSettingsGeneral.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Alt)));
            this.menuSettingsGeneral.Size = new System.Drawing.Size(180, 22);
            this.menuSettingsGeneral.Text = "m_General";
            this.menuSettingsGeneral.Click += new System.EventHandler(this.menuSettingsGeneral_Click);
            // 
            // menuToolsRoot
            // 
            this.menuToolsRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWindowsNotifications,
            this.menuWindowsWelcome,
            this.menuWindowsBasket,
            this.menuWindowsSEWindow,
            this.menuWindowsLegends,
            this.menuWindowsTaskPane,
            toolStripSeparator2,
            this.menuWindowsCloseAll,
            this.menuWindowsSeparator,
            mNoWindowOpenToolStripMenuItem});
            this.menuToolsRoot.Name = "menuToolsRoot";
            this.menuToolsRoot.Size = new System.Drawing.Size(76, 20);
            this.menuToolsRoot.Text = "m_Windows";
            this.menuToolsRoot.Visible = false;
            this.menuToolsRoot.DropDownOpening += new System.EventHandler(this.menuToolsRoot_DropDownOpening);
            // 
            // menuWindowsNotifications
            // 
            this.menuWindowsNotifications.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.notification_normal;
            this.menuWindowsNotifications.Name = "menuWindowsNotifications";
            this.menuWindowsNotifications.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsNotifications.Text = "m_Notifications";
            this.menuWindowsNotifications.Click += new System.EventHandler(this.menuWindowsNotifications_Click);
            // 
            // menuWindowsWelcome
            // 
            this.menuWindowsWelcome.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.window;
            this.menuWindowsWelcome.Name = "menuWindowsWelcome";
            this.menuWindowsWelcome.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsWelcome.Text = "m_WelcomeWindow";
            this.menuWindowsWelcome.Click += new System.EventHandler(this.menuWindowsWelcome_Click);
            // 
            // menuWindowsBasket
            // 
            this.menuWindowsBasket.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.cmgt_opened;
            this.menuWindowsBasket.Name = "menuWindowsBasket";
            this.menuWindowsBasket.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsBasket.Text = "m_Basket";
            this.menuWindowsBasket.Click += new System.EventHandler(this.EnableDisableBasket);
            // 
            // menuWindowsSEWindow
            // 
            this.menuWindowsSEWindow.Name = "menuWindowsSEWindow";
            this.menuWindowsSEWindow.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsSEWindow.Text = "m_SEWindow";
            this.menuWindowsSEWindow.Visible = false;
            this.menuWindowsSEWindow.Click += new System.EventHandler(this.EnableDisableSEWindow);
            // 
            // menuWindowsLegends
            // 
            this.menuWindowsLegends.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.kpijauge;
            this.menuWindowsLegends.Name = "menuWindowsLegends";
            this.menuWindowsLegends.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsLegends.Text = "m_Legends";
            this.menuWindowsLegends.Click += new System.EventHandler(this.menuWindowsLegends_Click);
            // 
            // menuWindowsTaskPane
            // 
            this.menuWindowsTaskPane.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.hg_aggregated;
            this.menuWindowsTaskPane.Name = "menuWindowsTaskPane";
            this.menuWindowsTaskPane.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsTaskPane.Text = "m_TaskPane";
            this.menuWindowsTaskPane.Click += new System.EventHandler(this.menuWindowsTaskPane_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(166, 6);
            // 
            // menuWindowsCloseAll
            // 
            this.menuWindowsCloseAll.Name = "menuWindowsCloseAll";
            this.menuWindowsCloseAll.Size = new System.Drawing.Size(169, 22);
            this.menuWindowsCloseAll.Text = "m_CloseAll";
            this.menuWindowsCloseAll.Click += new System.EventHandler(this.MenuCloseAllwindowsClicked);
            // 
            // menuWindowsSeparator
            // 
            this.menuWindowsSeparator.Name = "menuWindowsSeparator";
            this.menuWindowsSeparator.Size = new System.Drawing.Size(166, 6);
            // 
            // mNoWindowOpenToolStripMenuItem
            // 
            mNoWindowOpenToolStripMenuItem.Enabled = false;
            mNoWindowOpenToolStripMenuItem.Name = "mNoWindowOpenToolStripMenuItem";
            mNoWindowOpenToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            mNoWindowOpenToolStripMenuItem.Text = "m_NoWindowOpen";
            // 
            // menuHelpRoot
            // 
            this.menuHelpRoot.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuHelpRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpAbout,
            this.menuHelpIntro,
            this.menuHelpReleaseNotes,
            toolStripSeparator7,
            this.menuHelpManuals,
            this.menuHelpContents,
            this.menuHelpIndex,
            this.menuHelpSearch,
            this.toolStripSeparator10,
            this.menuHelpSupport,
            this.menuAboutFindUpdates,
            this.toolStripSeparator11,
            this.menuHelpDataInfo});
            this.menuHelpRoot.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuHelpRoot.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.helpicon;
            this.menuHelpRoot.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.menuHelpRoot.Name = "menuHelpRoot";
            this.menuHelpRoot.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control)));
            this.menuHelpRoot.Size = new System.Drawing.Size(78, 20);
            this.menuHelpRoot.Text = "m_Help";
            this.menuHelpRoot.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.menuHelpRoot.DropDownOpening += new System.EventHandler(this.menuHelpRoot_DropDownOpening);
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Image = ((System.Drawing.Image)(resources.GetObject("menuHelpAbout.Image")));
            this.menuHelpAbout.Name = "menuHelpAbout";
            this.menuHelpAbout.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Alt)));
            this.menuHelpAbout.Size = new System.Drawing.Size(166, 22);
            this.menuHelpAbout.Text = "m_About";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // menuHelpIntro
            // 
            this.menuHelpIntro.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuHelpIntro.Name = "menuHelpIntro";
            this.menuHelpIntro.Size = new System.Drawing.Size(166, 22);
            this.menuHelpIntro.Text = "m_Introduction";
            this.menuHelpIntro.Click += new System.EventHandler(this.menuHelpIntro_Click);
            // 
            // menuHelpReleaseNotes
            // 
            this.menuHelpReleaseNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuHelpReleaseNotes.Name = "menuHelpReleaseNotes";
            this.menuHelpReleaseNotes.Size = new System.Drawing.Size(166, 22);
            this.menuHelpReleaseNotes.Text = "m_ReleaseNotes";
            this.menuHelpReleaseNotes.Click += new System.EventHandler(this.menuHelpReleaseNotes_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(163, 6);
            // 
            // menuHelpManuals
            // 
            this.menuHelpManuals.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuHelpManuals.Name = "menuHelpManuals";
            this.menuHelpManuals.Size = new System.Drawing.Size(166, 22);
            this.menuHelpManuals.Text = "m_Manuals";
            // 
            // menuHelpContents
            // 
            this.menuHelpContents.Enabled = false;
            this.menuHelpContents.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.menuHelpContents.Name = "menuHelpContents";
            this.menuHelpContents.Size = new System.Drawing.Size(166, 22);
            this.menuHelpContents.Text = "m_Contents";
            this.menuHelpContents.Visible = false;
            // 
            // menuHelpIndex
            // 
            this.menuHelpIndex.Enabled = false;
            this.menuHelpIndex.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.menuHelpIndex.Name = "menuHelpIndex";
            this.menuHelpIndex.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Alt)));
            this.menuHelpIndex.Size = new System.Drawing.Size(166, 22);
            this.menuHelpIndex.Text = "m_Index";
            this.menuHelpIndex.Visible = false;
            this.menuHelpIndex.Click += new System.EventHandler(this.menuHelpIndex_Click);
            // 
            // menuHelpSearch
            // 
            this.menuHelpSearch.Enabled = false;
            this.menuHelpSearch.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.menuHelpSearch.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.search;
            this.menuHelpSearch.Name = "menuHelpSearch";
            this.menuHelpSearch.Size = new System.Drawing.Size(166, 22);
            this.menuHelpSearch.Text = "m_Search";
            this.menuHelpSearch.Visible = false;
            this.menuHelpSearch.Click += new System.EventHandler(this.menuHelpSearch_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(163, 6);
            this.toolStripSeparator10.Visible = false;
            // 
            // menuHelpSupport
            // 
            this.menuHelpSupport.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.menuHelpSupport.Name = "menuHelpSupport";
            this.menuHelpSupport.Size = new System.Drawing.Size(166, 22);
            this.menuHelpSupport.Text = "m_Support";
            this.menuHelpSupport.Click += new System.EventHandler(this.menuHelpSupport_Click);
            // 
            // menuAboutFindUpdates
            // 
            this.menuAboutFindUpdates.Name = "menuAboutFindUpdates";
            this.menuAboutFindUpdates.Size = new System.Drawing.Size(166, 22);
            this.menuAboutFindUpdates.Text = "m_FindUpdates";
            this.menuAboutFindUpdates.Click += new System.EventHandler(this.menuAboutFindUpdates_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(163, 6);
            // 
            // menuHelpDataInfo
            // 
            this.menuHelpDataInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuHelpDataInfo.Name = "menuHelpDataInfo";
            this.menuHelpDataInfo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Alt)));
            this.menuHelpDataInfo.Size = new System.Drawing.Size(166, 22);
            this.menuHelpDataInfo.Text = "m_DataInfo";
            this.menuHelpDataInfo.Click += new System.EventHandler(this.menuHelpDataInfo_Click);
            // 
            // menuTESTRoot
            // 
            this.menuTESTRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTESTTestWindow,
            this.menuTESTSearchWindow,
            this.menuTESTLoginDialog,
            this.menuTESTRelationTableWindow,
            this.menuTESTSplashScreen,
            this.menuTESTErrorBoxes,
            this.menuTESTMessageBox,
            this.menuTESTHierarchicalGraph,
            this.menuTESTFastSearch,
            this.menuTESTAdvancedSearch,
            this.menuTESTKPINavigator,
            this.groupGroupViewToolStripMenuItem,
            this.groupViewToolStripMenuItem,
            this.groupViewDebugToolStripMenuItem,
            this.menuTESTHintDialog,
            this.menuTESTExpertTemplate,
            this.toolStripSeparator13,
            this.menuTEST_ECWW,
            this.toolStripSeparator6,
            this.menuTestGC,
            this.menuTESTStartActivity,
            this.menuTESTStopActiviry,
            this.toolStripSeparator9,
            this.menuTestAutoUpdate,
            this.menuTEST_BONetwork,
            this.menuTEST_LegendDlgEx,
            this.menuTEST_FalseNotification,
            this.menuTEST_LoginDialogEcas,
            this.menuTEST_TestFileUpload,
            this.menuTEST_StatusFileUpload,
            this.menuTEST_CaseManagement,
            this.historicalDataToolStripMenuItem});
            this.menuTESTRoot.Name = "menuTESTRoot";
            this.menuTESTRoot.Size = new System.Drawing.Size(80, 20);
            this.menuTESTRoot.Text = "m_TestMenu";
            // 
            // menuTESTTestWindow
            // 
            this.menuTESTTestWindow.Name = "menuTESTTestWindow";
            this.menuTESTTestWindow.Size = new System.Drawing.Size(189, 22);
            this.menuTESTTestWindow.Text = "TestWindow";
            this.menuTESTTestWindow.Click += new System.EventHandler(this.menuTESTTestWindow_Click);
            // 
            // menuTESTSearchWindow
            // 
            this.menuTESTSearchWindow.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.search;
            this.menuTESTSearchWindow.Name = "menuTESTSearchWindow";
            this.menuTESTSearchWindow.Size = new System.Drawing.Size(189, 22);
            this.menuTESTSearchWindow.Text = "SearchWindow";
            this.menuTESTSearchWindow.Click += new System.EventHandler(this.menuTESTSearchWindow_Click);
            // 
            // menuTESTLoginDialog
            // 
            this.menuTESTLoginDialog.Name = "menuTESTLoginDialog";
            this.menuTESTLoginDialog.Size = new System.Drawing.Size(189, 22);
            this.menuTESTLoginDialog.Text = "LoginDialog";
            this.menuTESTLoginDialog.Click += new System.EventHandler(this.loginDialogToolStripMenuItem_Click);
            // 
            // menuTESTRelationTableWindow
            // 
            this.menuTESTRelationTableWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relationToolStripMenuItem});
            this.menuTESTRelationTableWindow.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.link_both;
            this.menuTESTRelationTableWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuTESTRelationTableWindow.Name = "menuTESTRelationTableWindow";
            this.menuTESTRelationTableWindow.Size = new System.Drawing.Size(189, 22);
            this.menuTESTRelationTableWindow.Text = "RelationTableWindows";
            // 
            // relationToolStripMenuItem
            // 
            this.relationToolStripMenuItem.Name = "relationToolStripMenuItem";
            this.relationToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.relationToolStripMenuItem.Text = "Relation";
            this.relationToolStripMenuItem.Click += new System.EventHandler(this.menuTESTRelationTableWindow_Click);
            // 
            // menuTESTSplashScreen
            // 
            this.menuTESTSplashScreen.Name = "menuTESTSplashScreen";
            this.menuTESTSplashScreen.Size = new System.Drawing.Size(189, 22);
            this.menuTESTSplashScreen.Text = "SplashScreen (5 secs)";
            this.menuTESTSplashScreen.Click += new System.EventHandler(this.menuTESTSplashScreen_Click);
            // 
            // menuTESTErrorBoxes
            // 
            this.menuTESTErrorBoxes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTESTErrorInfo,
            this.menuTESTErrorWarning,
            this.menuTESTErrorError,
            this.menuTestErrorSevere});
            this.menuTESTErrorBoxes.Name = "menuTESTErrorBoxes";
            this.menuTESTErrorBoxes.Size = new System.Drawing.Size(189, 22);
            this.menuTESTErrorBoxes.Text = "Error boxes";
            // 
            // menuTESTErrorInfo
            // 
            this.menuTESTErrorInfo.Name = "menuTESTErrorInfo";
            this.menuTESTErrorInfo.Size = new System.Drawing.Size(130, 22);
            this.menuTESTErrorInfo.Text = "Information";
            this.menuTESTErrorInfo.Click += new System.EventHandler(this.informationToolStripMenuItem_Click);
            // 
            // menuTESTErrorWarning
            // 
            this.menuTESTErrorWarning.Name = "menuTESTErrorWarning";
            this.menuTESTErrorWarning.Size = new System.Drawing.Size(130, 22);
            this.menuTESTErrorWarning.Text = "Warning";
            this.menuTESTErrorWarning.Click += new System.EventHandler(this.warningToolStripMenuItem_Click);
            // 
            // menuTESTErrorError
            // 
            this.menuTESTErrorError.Name = "menuTESTErrorError";
            this.menuTESTErrorError.Size = new System.Drawing.Size(130, 22);
            this.menuTESTErrorError.Text = "Error";
            this.menuTESTErrorError.Click += new System.EventHandler(this.errorToolStripMenuItem_Click);
            // 
            // menuTestErrorSevere
            // 
            this.menuTestErrorSevere.Name = "menuTestErrorSevere";
            this.menuTestErrorSevere.Size = new System.Drawing.Size(130, 22);
            this.menuTestErrorSevere.Text = "Severe";
            this.menuTestErrorSevere.Click += new System.EventHandler(this.severeToolStripMenuItem_Click);
            // 
            // menuTESTMessageBox
            // 
            this.menuTESTMessageBox.Name = "menuTESTMessageBox";
            this.menuTESTMessageBox.Size = new System.Drawing.Size(189, 22);
            this.menuTESTMessageBox.Text = "MessageBox";
            this.menuTESTMessageBox.Click += new System.EventHandler(this.menuTESTMessageBox_Click);
            // 
            // menuTESTHierarchicalGraph
            // 
            this.menuTESTHierarchicalGraph.Name = "menuTESTHierarchicalGraph";
            this.menuTESTHierarchicalGraph.Size = new System.Drawing.Size(189, 22);
            this.menuTESTHierarchicalGraph.Text = "HierarchicalGraph";
            this.menuTESTHierarchicalGraph.Click += new System.EventHandler(this.TESTHierarchicalGraphClicked);
            // 
            // menuTESTFastSearch
            // 
            this.menuTESTFastSearch.Name = "menuTESTFastSearch";
            this.menuTESTFastSearch.Size = new System.Drawing.Size(189, 22);
            this.menuTESTFastSearch.Text = "FastSearch";
            this.menuTESTFastSearch.Click += new System.EventHandler(this.menuTESTFastSearch_Click);
            // 
            // menuTESTAdvancedSearch
            // 
            this.menuTESTAdvancedSearch.Name = "menuTESTAdvancedSearch";
            this.menuTESTAdvancedSearch.Size = new System.Drawing.Size(189, 22);
            this.menuTESTAdvancedSearch.Text = "AdvancedSearch";
            this.menuTESTAdvancedSearch.Click += new System.EventHandler(this.menuTESTAdvancedSearch_Click);
            // 
            // menuTESTKPINavigator
            // 
            this.menuTESTKPINavigator.Name = "menuTESTKPINavigator";
            this.menuTESTKPINavigator.Size = new System.Drawing.Size(189, 22);
            this.menuTESTKPINavigator.Text = "KPINavigator";
            this.menuTESTKPINavigator.Click += new System.EventHandler(this.menuTESTKPINavigator_Click);
            // 
            // groupGroupViewToolStripMenuItem
            // 
            this.groupGroupViewToolStripMenuItem.Name = "groupGroupViewToolStripMenuItem";
            this.groupGroupViewToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.groupGroupViewToolStripMenuItem.Text = "GroupGroupView";
            this.groupGroupViewToolStripMenuItem.Click += new System.EventHandler(this.menuTESTTestGroupGroupView_Click);
            // 
            // groupViewToolStripMenuItem
            // 
            this.groupViewToolStripMenuItem.Name = "groupViewToolStripMenuItem";
            this.groupViewToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.groupViewToolStripMenuItem.Text = "2GroupView";
            this.groupViewToolStripMenuItem.Click += new System.EventHandler(this.groupViewToolStripMenuItem_Click);
            // 
            // groupViewDebugToolStripMenuItem
            // 
            this.groupViewDebugToolStripMenuItem.Name = "groupViewDebugToolStripMenuItem";
            this.groupViewDebugToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.groupViewDebugToolStripMenuItem.Text = "2GroupViewDebug";
            this.groupViewDebugToolStripMenuItem.Click += new System.EventHandler(this.groupViewDebugToolStripMenuItem_Click);
            // 
            // menuTESTHintDialog
            // 
            this.menuTESTHintDialog.Name = "menuTESTHintDialog";
            this.menuTESTHintDialog.Size = new System.Drawing.Size(189, 22);
            this.menuTESTHintDialog.Text = "Hint dialog";
            this.menuTESTHintDialog.Click += new System.EventHandler(this.menuTESTHintDialog_Click);
            // 
            // menuTESTExpertTemplate
            // 
            this.menuTESTExpertTemplate.Name = "menuTESTExpertTemplate";
            this.menuTESTExpertTemplate.Size = new System.Drawing.Size(189, 22);
            this.menuTESTExpertTemplate.Text = "Test expert template";
            this.menuTESTExpertTemplate.Click += new System.EventHandler(this.menuTESTExpertTemplate_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(186, 6);
            // 
            // menuTEST_ECWW
            // 
            this.menuTEST_ECWW.Name = "menuTEST_ECWW";
            this.menuTEST_ECWW.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_ECWW.Text = "EC Welcome Window";
            this.menuTEST_ECWW.Click += new System.EventHandler(this.menuTEST_ECWW_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(186, 6);
            // 
            // menuTestGC
            // 
            this.menuTestGC.Name = "menuTestGC";
            this.menuTestGC.Size = new System.Drawing.Size(189, 22);
            this.menuTestGC.Text = "GC Collect";
            this.menuTestGC.Click += new System.EventHandler(this.menuTestGC_Click);
            // 
            // menuTESTStartActivity
            // 
            this.menuTESTStartActivity.Name = "menuTESTStartActivity";
            this.menuTESTStartActivity.Size = new System.Drawing.Size(189, 22);
            this.menuTESTStartActivity.Text = "Start activity";
            this.menuTESTStartActivity.Click += new System.EventHandler(this.menuTESTStartActivity_Click);
            // 
            // menuTESTStopActiviry
            // 
            this.menuTESTStopActiviry.Name = "menuTESTStopActiviry";
            this.menuTESTStopActiviry.Size = new System.Drawing.Size(189, 22);
            this.menuTESTStopActiviry.Text = "Stop activity";
            this.menuTESTStopActiviry.Click += new System.EventHandler(this.menuTESTStopActiviry_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(186, 6);
            // 
            // menuTestAutoUpdate
            // 
            this.menuTestAutoUpdate.Name = "menuTestAutoUpdate";
            this.menuTestAutoUpdate.Size = new System.Drawing.Size(189, 22);
            this.menuTestAutoUpdate.Text = "Test autoupdate";
            this.menuTestAutoUpdate.Click += new System.EventHandler(this.menuAboutFindUpdates_Click);
            // 
            // menuTEST_BONetwork
            // 
            this.menuTEST_BONetwork.Name = "menuTEST_BONetwork";
            this.menuTEST_BONetwork.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_BONetwork.Text = "BONetwork test";
            this.menuTEST_BONetwork.Click += new System.EventHandler(this.menuTEST_BONetwork_Click);
            // 
            // menuTEST_LegendDlgEx
            // 
            this.menuTEST_LegendDlgEx.Name = "menuTEST_LegendDlgEx";
            this.menuTEST_LegendDlgEx.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_LegendDlgEx.Text = "LegendDlgEx test";
            // 
            // menuTEST_FalseNotification
            // 
            this.menuTEST_FalseNotification.Name = "menuTEST_FalseNotification";
            this.menuTEST_FalseNotification.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_FalseNotification.Text = "Create false notification";
            this.menuTEST_FalseNotification.Click += new System.EventHandler(this.menuTEST_FalseNotification_Click);
            // 
            // menuTEST_LoginDialogEcas
            // 
            this.menuTEST_LoginDialogEcas.Name = "menuTEST_LoginDialogEcas";
            this.menuTEST_LoginDialogEcas.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_LoginDialogEcas.Text = "LoginDialog ECAS";
            this.menuTEST_LoginDialogEcas.Click += new System.EventHandler(this.menuTEST_LoginDialogEcas_Click);
            // 
            // menuTEST_TestFileUpload
            // 
            this.menuTEST_TestFileUpload.Name = "menuTEST_TestFileUpload";
            this.menuTEST_TestFileUpload.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_TestFileUpload.Text = "Test Select FileUpload";
            this.menuTEST_TestFileUpload.Click += new System.EventHandler(this.menuTEST_TestFileUpload_Click);
            // 
            // menuTEST_StatusFileUpload
            // 
            this.menuTEST_StatusFileUpload.Name = "menuTEST_StatusFileUpload";
            this.menuTEST_StatusFileUpload.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_StatusFileUpload.Text = "Test Status FileUpload";
            // 
            // menuTEST_CaseManagement
            // 
            this.menuTEST_CaseManagement.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTEST_CaseManagementCreateCase,
            this.menuTEST_HomePageCaseManagement,
            this.menuTEST_StatisticsCaseManagement});
            this.menuTEST_CaseManagement.Name = "menuTEST_CaseManagement";
            this.menuTEST_CaseManagement.Size = new System.Drawing.Size(189, 22);
            this.menuTEST_CaseManagement.Text = "Test Case Management";
            // 
            // menuTEST_CaseManagementCreateCase
            // 
            this.menuTEST_CaseManagementCreateCase.Name = "menuTEST_CaseManagementCreateCase";
            this.menuTEST_CaseManagementCreateCase.Size = new System.Drawing.Size(152, 22);
            this.menuTEST_CaseManagementCreateCase.Text = "Create Case";
            this.menuTEST_CaseManagementCreateCase.Click += new System.EventHandler(this.menuTEST_CaseManagementCreateCase_Click);
            // 
            // menuTEST_HomePageCaseManagement
            // 
            this.menuTEST_HomePageCaseManagement.Name = "menuTEST_HomePageCaseManagement";
            this.menuTEST_HomePageCaseManagement.Size = new System.Drawing.Size(152, 22);
            this.menuTEST_HomePageCaseManagement.Text = "HomePage Case";
            this.menuTEST_HomePageCaseManagement.Click += new System.EventHandler(this.menuTEST_HomePageCaseManagement_Click);
            // 
            // menuTEST_StatisticsCaseManagement
            // 
            this.menuTEST_StatisticsCaseManagement.Name = "menuTEST_StatisticsCaseManagement";
            this.menuTEST_StatisticsCaseManagement.Size = new System.Drawing.Size(152, 22);
            this.menuTEST_StatisticsCaseManagement.Text = "Statistics Case";
            this.menuTEST_StatisticsCaseManagement.Click += new System.EventHandler(this.menuTEST_StatisticsCaseManagement_Click);
            // 
            // historicalDataToolStripMenuItem
            // 
            this.historicalDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectRiskEvolutionToolStripMenuItem,
            this.dataDeliveryStatisticsToolStripMenuItem,
            this.riskCalculationResultToolStripMenuItem});
            this.historicalDataToolStripMenuItem.Name = "historicalDataToolStripMenuItem";
            this.historicalDataToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.historicalDataToolStripMenuItem.Text = "Historical Data";
            // 
            // projectRiskEvolutionToolStripMenuItem
            // 
            this.projectRiskEvolutionToolStripMenuItem.Name = "projectRiskEvolutionToolStripMenuItem";
            this.projectRiskEvolutionToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.projectRiskEvolutionToolStripMenuItem.Text = "Project Risk Evolution";
            this.projectRiskEvolutionToolStripMenuItem.Click += new System.EventHandler(this.projectRiskEvolutionToolStripMenuItem_Click);
            // 
            // dataDeliveryStatisticsToolStripMenuItem
            // 
            this.dataDeliveryStatisticsToolStripMenuItem.Name = "dataDeliveryStatisticsToolStripMenuItem";
            this.dataDeliveryStatisticsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.dataDeliveryStatisticsToolStripMenuItem.Text = "Data Delivery Statistics";
            this.dataDeliveryStatisticsToolStripMenuItem.Click += new System.EventHandler(this.dataDeliveryStatisticsToolStripMenuItem_Click);
            // 
            // riskCalculationResultToolStripMenuItem
            // 
            this.riskCalculationResultToolStripMenuItem.Name = "riskCalculationResultToolStripMenuItem";
            this.riskCalculationResultToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.riskCalculationResultToolStripMenuItem.Text = "Risk Calculation Result";
            this.riskCalculationResultToolStripMenuItem.Click += new System.EventHandler(this.riskCalculationResultToolStripMenuItem_Click);
            // 
            // menuExAnte_UploadXml
            // 
            this.menuExAnte_UploadXml.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.cmgt_addcase;
            this.menuExAnte_UploadXml.Name = "menuExAnte_UploadXml";
            this.menuExAnte_UploadXml.Size = new System.Drawing.Size(184, 22);
            this.menuExAnte_UploadXml.Text = "m_FileUpload_Select";
            this.menuExAnte_UploadXml.ToolTipText = "m_tt_FileUpload_Select";
            this.menuExAnte_UploadXml.Click += new System.EventHandler(this.menuExAnte_Upload_Click);
            // 
            // menuExAnte_FileTransfer
            // 
            this.menuExAnte_FileTransfer.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.webservice;
            this.menuExAnte_FileTransfer.Name = "menuExAnte_FileTransfer";
            this.menuExAnte_FileTransfer.Size = new System.Drawing.Size(184, 22);
            this.menuExAnte_FileTransfer.Text = "m_FileUpload_Transfer";
            this.menuExAnte_FileTransfer.ToolTipText = "m_tt_FileUpload_Transfer";
            this.menuExAnte_FileTransfer.Click += new System.EventHandler(this.menuExAnte_FileTransfer_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(181, 6);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(181, 6);
            // 
            // menuExAnte_ValidateOnly
            // 
            this.menuExAnte_ValidateOnly.Enabled = false;
            this.menuExAnte_ValidateOnly.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.validate;
            this.menuExAnte_ValidateOnly.Name = "menuExAnte_ValidateOnly";
            this.menuExAnte_ValidateOnly.Size = new System.Drawing.Size(184, 22);
            this.menuExAnte_ValidateOnly.Text = "m_ValidateXmlFile";
            this.menuExAnte_ValidateOnly.ToolTipText = "m_tt_ValidateXmlFile";
            this.menuExAnte_ValidateOnly.Click += new System.EventHandler(this.menuExAnte_ValidateOnly_Click);
            // 
            // menuCMHome
            // 
            this.menuCMHome.Name = "menuCMHome";
            this.menuCMHome.Size = new System.Drawing.Size(32, 19);
            // 
            // frameworkNotifyIcon
            // 
            this.frameworkNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("frameworkNotifyIcon.Icon")));
            this.frameworkNotifyIcon.Visible = true;
            // 
            // statusStripButton
            // 
            this.statusStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.statusStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.statusStripButton.Name = "statusStripButton";
            this.statusStripButton.Size = new System.Drawing.Size(32, 20);
            this.statusStripButton.Text = "toolStripSplitButton1";
            // 
            // statusProgressBar
            // 
            this.statusProgressBar.Name = "statusProgressBar";
            this.statusProgressBar.Size = new System.Drawing.Size(300, 16);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(53, 17);
            this.statusLabel.Text = "<status>";
            // 
            // frameworkStatusBar
            // 
            this.frameworkStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripConnection,
            this.stripFrameworkProgress,
            this.stripStatus,
            this.stripLogoSynovex,
            this.stripLogoSydevan,
            this.stripVersionNumber});
            this.frameworkStatusBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.frameworkStatusBar.Location = new System.Drawing.Point(0, 642);
            this.frameworkStatusBar.Name = "frameworkStatusBar";
            this.frameworkStatusBar.Size = new System.Drawing.Size(1094, 22);
            this.frameworkStatusBar.TabIndex = 7;
            // 
            // stripConnection
            // 
            this.stripConnection.BackColor = System.Drawing.Color.Transparent;
            this.stripConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stripConnection.DoubleClickEnabled = true;
            this.stripConnection.Image = ((System.Drawing.Image)(resources.GetObject("stripConnection.Image")));
            this.stripConnection.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.stripConnection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.stripConnection.Name = "stripConnection";
            this.stripConnection.Size = new System.Drawing.Size(24, 17);
            this.stripConnection.DoubleClick += new System.EventHandler(this.stripConnection_DoubleClick);
            // 
            // stripFrameworkProgress
            // 
            this.stripFrameworkProgress.Name = "stripFrameworkProgress";
            this.stripFrameworkProgress.Size = new System.Drawing.Size(100, 16);
            this.stripFrameworkProgress.Visible = false;
            // 
            // stripStatus
            // 
            this.stripStatus.BackColor = System.Drawing.Color.Transparent;
            this.stripStatus.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.stripStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.stripStatus.Name = "stripStatus";
            this.stripStatus.Size = new System.Drawing.Size(118, 17);
            this.stripStatus.Text = "toolStripStatusLabel1";
            // 
            // stripLogoSynovex
            // 
            this.stripLogoSynovex.AutoSize = false;
            this.stripLogoSynovex.BackColor = System.Drawing.Color.Transparent;
            this.stripLogoSynovex.BackgroundImage = global::Com.Sydevan.GET.ClientApp.GeneralResources.synovex_prileren_logo_long;
            this.stripLogoSynovex.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.stripLogoSynovex.Margin = new System.Windows.Forms.Padding(5, 3, 5, 2);
            this.stripLogoSynovex.Name = "stripLogoSynovex";
            this.stripLogoSynovex.Size = new System.Drawing.Size(120, 17);
            this.stripLogoSynovex.Click += new System.EventHandler(this.stripLogoSynovex_Click);
            // 
            // stripLogoSydevan
            // 
            this.stripLogoSydevan.AutoSize = false;
            this.stripLogoSydevan.BackColor = System.Drawing.Color.Transparent;
            this.stripLogoSydevan.BackgroundImage = global::Com.Sydevan.GET.ClientApp.GeneralResources.sydevan_technologies_w128;
            this.stripLogoSydevan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.stripLogoSydevan.Margin = new System.Windows.Forms.Padding(5, 3, 5, 2);
            this.stripLogoSydevan.Name = "stripLogoSydevan";
            this.stripLogoSydevan.Size = new System.Drawing.Size(41, 17);
            this.stripLogoSydevan.Click += new System.EventHandler(this.stripLogoSydevan_Click);
            // 
            // stripVersionNumber
            // 
            this.stripVersionNumber.BackColor = System.Drawing.Color.Transparent;
            this.stripVersionNumber.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.stripVersionNumber.Name = "stripVersionNumber";
            this.stripVersionNumber.Size = new System.Drawing.Size(54, 17);
            this.stripVersionNumber.Spring = true;
            this.stripVersionNumber.Text = "[Version]";
            // 
            // dlgPrint
            // 
            this.dlgPrint.UseEXDialog = true;
            // 
            // frameworkDockPanel
            // 
            this.frameworkDockPanel.AllowDrop = true;
            this.frameworkDockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.frameworkDockPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.frameworkDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frameworkDockPanel.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.frameworkDockPanel.DockLeftPortion = 0.3D;
            this.frameworkDockPanel.DockRightPortion = 0.3D;
            this.frameworkDockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.frameworkDockPanel.Location = new System.Drawing.Point(250, 48);
            this.frameworkDockPanel.Name = "frameworkDockPanel";
            this.frameworkDockPanel.ShowDocumentIcon = true;
            this.frameworkDockPanel.Size = new System.Drawing.Size(844, 594);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.frameworkDockPanel.Skin = dockPanelSkin1;
            this.frameworkDockPanel.TabIndex = 4;
            this.frameworkDockPanel.ContentAdded += new System.EventHandler<WeifenLuo.WinFormsUI.Docking.DockContentEventArgs>(this.frameworkDockPanel_ContentAdded);
            this.frameworkDockPanel.ContentRemoved += new System.EventHandler<WeifenLuo.WinFormsUI.Docking.DockContentEventArgs>(this.frameworkDockPanel_ContentRemoved);
            // 
            // tskMain
            // 
            this.tskMain.AllowExpandoDragging = true;
            this.tskMain.AutoScroll = true;
            this.tskMain.AutoScrollMargin = new System.Drawing.Size(12, 12);
            // 
            // tskMain.CustomSettings
            // 
            this.tskMain.CustomSettings.GradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.tskMain.CustomSettings.GradientStartColor = System.Drawing.Color.SteelBlue;
            this.tskMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.tskMain.Expandos.AddRange(new XPExplorerBar.Expando[] {
            this.expIdentity,
            this.expNavigate,
            this.expServerInfo});
            this.tskMain.Location = new System.Drawing.Point(0, 48);
            this.tskMain.Name = "tskMain";
            this.tskMain.Size = new System.Drawing.Size(250, 594);
            this.tskMain.TabIndex = 0;
            this.tskMain.Text = "TaskPanel";
            this.tskMain.ExpandoAdded += new XPExplorerBar.ExpandoEventHandler(this.tskMain_ExpandoAdded);
            // 
            // expIdentity
            // 
            this.expIdentity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.expIdentity.AutoLayout = true;
            this.expIdentity.CanCollapse = false;
            // 
            // expIdentity.CustomSettings
            // 
            this.expIdentity.CustomSettings.NormalBackColor = System.Drawing.Color.WhiteSmoke;
            this.expIdentity.CustomSettings.SpecialBackColor = System.Drawing.Color.WhiteSmoke;
            this.expIdentity.ExpandedHeight = 125;
            this.expIdentity.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.expIdentity.Items.AddRange(new System.Windows.Forms.Control[] {
            this.tiConnect,
            this.tiCurrentProfile,
            this.tiChangePassword,
            this.tiDisconnect});
            this.expIdentity.Location = new System.Drawing.Point(12, 12);
            this.expIdentity.Name = "expIdentity";
            this.expIdentity.Size = new System.Drawing.Size(226, 125);
            this.expIdentity.SpecialGroup = true;
            this.expIdentity.TabIndex = 0;
            this.expIdentity.Text = "m_WhoAmI";
            this.expIdentity.TitleImage = ((System.Drawing.Image)(resources.GetObject("expIdentity.TitleImage")));
            // 
            // tiConnect
            // 
            this.tiConnect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tiConnect.BackColor = System.Drawing.Color.Transparent;
            this.tiConnect.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.webservice;
            this.tiConnect.Location = new System.Drawing.Point(12, 38);
            this.tiConnect.Name = "tiConnect";
            this.tiConnect.Size = new System.Drawing.Size(200, 16);
            this.tiConnect.TabIndex = 4;
            this.tiConnect.Text = "m_Connect";
            this.tiConnect.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tiConnect.UseVisualStyleBackColor = false;
            this.tiConnect.Click += new System.EventHandler(this.menuFileAuthenticate_Click);
            // 
            // tiCurrentProfile
            // 
            this.tiCurrentProfile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tiCurrentProfile.BackColor = System.Drawing.Color.Transparent;
            this.tiCurrentProfile.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.picto_individual;
            this.tiCurrentProfile.Location = new System.Drawing.Point(12, 58);
            this.tiCurrentProfile.Name = "tiCurrentProfile";
            this.tiCurrentProfile.Size = new System.Drawing.Size(200, 16);
            this.tiCurrentProfile.TabIndex = 2;
            this.tiCurrentProfile.Text = "m_CurrentProfile";
            this.tiCurrentProfile.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tiCurrentProfile.UseVisualStyleBackColor = false;
            this.tiCurrentProfile.Click += new System.EventHandler(this.menuFileProfile_Click);
            // 
            // tiChangePassword
            // 
            this.tiChangePassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tiChangePassword.BackColor = System.Drawing.Color.Transparent;
            this.tiChangePassword.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.tools;
            this.tiChangePassword.Location = new System.Drawing.Point(12, 78);
            this.tiChangePassword.Name = "tiChangePassword";
            this.tiChangePassword.Size = new System.Drawing.Size(200, 16);
            this.tiChangePassword.TabIndex = 1;
            this.tiChangePassword.Text = "m_ChangePassword";
            this.tiChangePassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tiChangePassword.UseVisualStyleBackColor = false;
            this.tiChangePassword.Click += new System.EventHandler(this.menuFileChangePass_Click);
            // 
            // tiDisconnect
            // 
            this.tiDisconnect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tiDisconnect.BackColor = System.Drawing.Color.Transparent;
            this.tiDisconnect.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.ws_unreach;
            this.tiDisconnect.Location = new System.Drawing.Point(12, 98);
            this.tiDisconnect.Name = "tiDisconnect";
            this.tiDisconnect.Size = new System.Drawing.Size(200, 16);
            this.tiDisconnect.TabIndex = 3;
            this.tiDisconnect.Text = "m_Disconnect";
            this.tiDisconnect.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tiDisconnect.UseVisualStyleBackColor = false;
            this.tiDisconnect.Click += new System.EventHandler(this.menuFileAuthenticate_Click);
            // 
            // expNavigate
            // 
            this.expNavigate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.expNavigate.Animate = true;
            // 
            // expNavigate.CustomHeaderSettings
            // 
            this.expNavigate.CustomHeaderSettings.NormalAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.expNavigate.CustomHeaderSettings.NormalTitleColor = System.Drawing.Color.Black;
            this.expNavigate.CustomHeaderSettings.NormalTitleHotColor = System.Drawing.Color.Gray;
            this.expNavigate.CustomHeaderSettings.SpecialTitleColor = System.Drawing.Color.White;
            this.expNavigate.ExpandedHeight = 120;
            this.expNavigate.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.expNavigate.Items.AddRange(new System.Windows.Forms.Control[] {
            this.treeNavigate});
            this.expNavigate.Location = new System.Drawing.Point(12, 149);
            this.expNavigate.Name = "expNavigate";
            this.expNavigate.Size = new System.Drawing.Size(226, 120);
            this.expNavigate.SpecialGroup = true;
            this.expNavigate.TabIndex = 2;
            this.expNavigate.Text = "m_CaseManagement";
            // 
            // treeNavigate
            // 
            this.treeNavigate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeNavigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeNavigate.HotTracking = true;
            this.treeNavigate.ImageIndex = 0;
            this.treeNavigate.ImageList = this.ilNavigate;
            this.treeNavigate.LineColor = System.Drawing.Color.SteelBlue;
            this.treeNavigate.Location = new System.Drawing.Point(1, 23);
            this.treeNavigate.Name = "treeNavigate";
            treeNode1.ImageIndex = 2;
            treeNode1.Name = "Node1";
            treeNode1.SelectedImageIndex = 2;
            treeNode1.Tag = "welcome";
            treeNode1.Text = "m_Welcome";
            treeNode2.ImageIndex = 2;
            treeNode2.Name = "Node2";
            treeNode2.SelectedImageIndex = 2;
            treeNode2.Tag = "stats";
            treeNode2.Text = "m_statistics";
            treeNode3.ImageIndex = 3;
            treeNode3.Name = "Node0";
            treeNode3.SelectedImageIndex = 3;
            treeNode3.Text = "m_CaseManagement";
            this.treeNavigate.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3});
            this.treeNavigate.SelectedImageIndex = 0;
            this.treeNavigate.Size = new System.Drawing.Size(224, 96);
            this.treeNavigate.TabIndex = 0;
            this.treeNavigate.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeNavigate_NodeMouseClick);
            // 
            // ilNavigate
            // 
            this.ilNavigate.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilNavigate.ImageSize = new System.Drawing.Size(16, 16);
            this.ilNavigate.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // expServerInfo
            // 
            this.expServerInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.expServerInfo.Animate = true;
            this.expServerInfo.AutoLayout = true;
            // 
            // expServerInfo.CustomHeaderSettings
            // 
            this.expServerInfo.CustomHeaderSettings.NormalAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.expServerInfo.CustomHeaderSettings.NormalTitleColor = System.Drawing.Color.Black;
            this.expServerInfo.CustomHeaderSettings.NormalTitleHotColor = System.Drawing.Color.Gray;
            this.expServerInfo.CustomHeaderSettings.SpecialTitleColor = System.Drawing.Color.White;
            // 
            // expServerInfo.CustomSettings
            // 
            this.expServerInfo.CustomSettings.NormalBackColor = System.Drawing.Color.WhiteSmoke;
            this.expServerInfo.CustomSettings.SpecialBackColor = System.Drawing.Color.WhiteSmoke;
            this.expServerInfo.ExpandedHeight = 44;
            this.expServerInfo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.expServerInfo.Location = new System.Drawing.Point(12, 281);
            this.expServerInfo.Name = "expServerInfo";
            this.expServerInfo.Size = new System.Drawing.Size(226, 44);
            this.expServerInfo.SpecialGroup = true;
            this.expServerInfo.TabIndex = 1;
            this.expServerInfo.Text = "m_DataInfo";
            this.expServerInfo.TitleImage = global::Com.Sydevan.GET.ClientApp.GeneralResources.assembly;
            this.expServerInfo.Visible = false;
            // 
            // radAlert
            // 
            this.radAlert.AutoCloseDelay = 5;
            this.radAlert.ButtonItems.AddRange(new Telerik.WinControls.RadItem[] {
            this.btnShowNotifications,
            this.btnRestartClient});
            this.radAlert.CanMove = false;
            this.radAlert.CaptionText = "Alert";
            this.radAlert.ContentImage = global::Com.Sydevan.GET.ClientApp.GeneralResources.employee_connected;
            this.radAlert.ContentText = "This is some text";
            this.radAlert.FadeAnimationType = Telerik.WinControls.UI.FadeAnimationType.FadeOut;
            this.radAlert.FixedSize = new System.Drawing.Size(320, 120);
            this.radAlert.PopupAnimationDirection = Telerik.WinControls.UI.RadDirection.Up;
            this.radAlert.PopupAnimationFrames = 10;
            this.radAlert.ShowCloseButton = false;
            this.radAlert.ShowOptionsButton = false;
            this.radAlert.ShowPinButton = false;
            // 
            // btnShowNotifications
            // 
            this.btnShowNotifications.AccessibleDescription = "m_ShowNotifications";
            this.btnShowNotifications.AccessibleName = "m_ShowNotifications";
            this.btnShowNotifications.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.btnShowNotifications.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowNotifications.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.cmgt_ongoing;
            this.btnShowNotifications.Name = "btnShowNotifications";
            this.btnShowNotifications.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnShowNotifications.Shape = null;
            this.btnShowNotifications.Text = "m_ShowNotifications";
            this.btnShowNotifications.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // btnRestartClient
            // 
            this.btnRestartClient.AccessibleDescription = "m_RestartClient";
            this.btnRestartClient.AccessibleName = "m_RestartClient";
            this.btnRestartClient.Alignment = System.Drawing.ContentAlignment.TopRight;
            this.btnRestartClient.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRestartClient.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.refresh;
            this.btnRestartClient.Name = "btnRestartClient";
            this.btnRestartClient.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnRestartClient.Shape = null;
            this.btnRestartClient.Text = "m_RestartClient";
            this.btnRestartClient.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // ticker
            // 
            this.ticker.BackColor = System.Drawing.Color.LemonChiffon;
            this.ticker.BlendDensity = 25;
            this.ticker.Dock = System.Windows.Forms.DockStyle.Top;
            this.ticker.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ticker.Location = new System.Drawing.Point(0, 24);
            this.ticker.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ticker.Name = "ticker";
            this.ticker.ScrollStep = 2;
            this.ticker.Size = new System.Drawing.Size(1094, 24);
            this.ticker.Speed = 25;
            this.ticker.TabIndex = 9;
            this.ticker.TickerText = "Esope reste ici et se repose ...";
            this.ticker.Visible = false;
            this.ticker.DoubleClick += new System.EventHandler(this.ticker_DoubleClick);
            // 
            // FrameworkWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1094, 664);
            this.Controls.Add(this.frameworkDockPanel);
            this.Controls.Add(this.tskMain);
            this.Controls.Add(this.ticker);
            this.Controls.Add(this.frameworkStatusBar);
            this.Controls.Add(this.frameworkMenu);
            this.DoubleBuffered = true;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.frameworkMenu;
            this.Name = "FrameworkWindow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "m_AppTitlePlaceholder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WindowClosing);
            this.Shown += new System.EventHandler(this.WindowLoad);
            this.frameworkMenu.ResumeLayout(false);
            this.frameworkMenu.PerformLayout();
            this.frameworkStatusBar.ResumeLayout(false);
            this.frameworkStatusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tskMain)).EndInit();
            this.tskMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expIdentity)).EndInit();
            this.expIdentity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expNavigate)).EndInit();
            this.expNavigate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expServerInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
