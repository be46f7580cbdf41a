/*
 * Drives the data-upload and ex-ante upload menus, and builds an entity report in the background,
 * inside the main docking form. Each upload mode has one select window and one transfer window.
 * The mode is chosen by the bool passed to the window constructor: false for regular, true for
 * ex-ante. Windows are created on first use and reused after that, and the Disconnect methods
 * close, dispose and null them so the next call builds fresh ones. When a select window raises its
 * selection event, the matching transfer window is created or shown and starts the upload. Report
 * building runs on a BackgroundWorker, and its completion handler docks the result in the panel
 * stored in TargetPanel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using Telerik.WinControls.UI;

using System.Linq;

using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;

using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.ClientApp.Controls.Expandos;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Telerik.WinControls.Data;
using Microsoft.Win32;
using Com.Sydevan.GET.ClientApp.Windows.UploadXML;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Docks and the menu bar.
    /// </summary>
    public sealed partial class FrameworkWindow : Form
    {

        const string MENU_EXPERTMODE_NAME = "menuActivateExpert";

        #region "Local UI Controls"

        /// <summary>
        /// Created on the first ShowReportingDialog call and reused by later calls; after OK,
        /// EntityBusinessCardEnhanceReportWindow reads the chosen report sections from it.
        /// </summary>
        private PrintReportDialog _printreportdlg;

        private Queue<Notification> pendingNotifs = new Queue<Notification>(); //notifications for no alert / dismissed popup
        private bool alertTranslated = false;
        #endregion
        #region "Control Variables"
        private BODetailsExpando expDetails;

        EventHandler ms = null;
        #region "Wait Window control variables"
        private int waitWndCount = 0;
        private Windows.WaitWindow waitWnd;
        #endregion
        #endregion

        private static Dictionary<string, TaskMapElement> _taskMap;
        private Windows.BasketWindow _basketWindow;
        private Windows.IWelcomeWindow welcomeWnd;
        private Windows.EntityInfoToolWindow _seWindow;
        private LegendDlgEx _legenddlg;
        private Windows.SplashScreen _splash;
        private static Windows.WaitWindow _waitWnd;
        private bool _bypassCloseDialog;
        private int taskPanelWidth;
        /// <summary>
        /// Regular-mode select window, built with false by CreateOrShowUploadSelectXMLWindow and
        /// set back to null by DisconnectRemoveUploadWindows.
        /// </summary>
        private UploadSelectXMLWindow uploadselectedWnd;
        /// <summary>
        /// Ex-ante select window, built with true by CreateOrShowExAnteSelectXMLWindow and set back
        /// to null by DisconnectRemoveExAnteUploadWindows.
        /// </summary>
        private UploadSelectXMLWindow uploadExAnteWnd;
        /// <summary>
        /// Regular-mode transfer window, built on demand by CreateOrShowUploadTransferXMLWindow and
        /// fed from uploadselectedWnd.
        /// </summary>
        private UploadTransferXMLWindow transferWnd;
        /// <summary>
        /// Ex-ante transfer window, built on demand by CreateOrShowExAnteTransferWindow and fed
        /// from uploadExAnteWnd.
        /// </summary>
        private UploadTransferXMLWindow transferExAnteWnd;
        private CaseManagementCreateCaseView createcaseWnd;
        private CaseManagementUpdateCaseShowDetailView casedetailWnd;
        private CaseManagementHomepageView casehomepageWnd;
        private CaseManagementStatisticsView casestatsWnd;

        private bool ol = false;

        #region "Designer controls"
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip frameworkMenu;
        private System.Windows.Forms.HelpProvider frameworkHelpProvider;
        private System.Windows.Forms.NotifyIcon frameworkNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem menuFileRoot;
        private System.Windows.Forms.ToolStripMenuItem menuFileImport;
        private System.Windows.Forms.ToolStripMenuItem menuFileExport;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrint;
        private System.Windows.Forms.ToolStripMenuItem menuFileQuit;
        private System.Windows.Forms.ToolStripMenuItem menuEntitiesRoot;
        private System.Windows.Forms.ToolStripMenuItem menuRelationsRoot;
        private System.Windows.Forms.ToolStripMenuItem menuToolsRoot;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsRoot;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsWindows;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsColors;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsTemplates;
        private System.Windows.Forms.ToolStripMenuItem menuHelpRoot;
        private System.Windows.Forms.ToolStripMenuItem menuHelpContents;
        private System.Windows.Forms.ToolStripMenuItem menuHelpIndex;
        private System.Windows.Forms.ToolStripMenuItem menuHelpSearch;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
        public WeifenLuo.WinFormsUI.Docking.DockPanel frameworkDockPanel;
        private System.Windows.Forms.ToolStripSplitButton statusStripButton;
        private System.Windows.Forms.ToolStripProgressBar statusProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripMenuItem menuTESTRoot;
        private System.Windows.Forms.ToolStripMenuItem menuTESTTestWindow;
        private System.Windows.Forms.StatusStrip frameworkStatusBar;
        private System.Windows.Forms.ToolStripMenuItem menuTESTSearchWindow;
        private System.Windows.Forms.ToolStripMenuItem menuTESTLoginDialog;
        private System.Windows.Forms.PrintDialog dlgPrint;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.ToolStripMenuItem menuTESTSplashScreen;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsGeneral;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsLanguage;
        private System.Windows.Forms.ToolStripMenuItem menuTESTErrorBoxes;
        private System.Windows.Forms.ToolStripMenuItem menuTESTErrorInfo;
        private System.Windows.Forms.ToolStripMenuItem menuTESTErrorWarning;
        private System.Windows.Forms.ToolStripMenuItem menuTESTErrorError;
        private System.Windows.Forms.ToolStripMenuItem menuTestErrorSevere;
        private System.Windows.Forms.ToolStripMenuItem menuTESTMessageBox;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsBasket;
        private System.Windows.Forms.ToolStripMenuItem menuTESTRelationTableWindow;
        private System.Windows.Forms.ToolStripMenuItem relationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsColumns;
        private System.Windows.Forms.ToolStripMenuItem menuTESTHierarchicalGraph;
        private System.Windows.Forms.ToolStripMenuItem menuTESTFastSearch;
        private System.Windows.Forms.ToolStripSeparator menuWindowsSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsCloseAll;
        private System.Windows.Forms.ToolStripMenuItem menuFilePools;
        private System.Windows.Forms.ToolStripMenuItem menuTESTAdvancedSearch;
        private System.Windows.Forms.ToolStripMenuItem menuTESTKPINavigator;
        private System.Windows.Forms.ToolStripSeparator menuEntitiesSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuEntitiesNavigator;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsSEWindow;
        private System.Windows.Forms.ToolStripMenuItem groupGroupViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem groupViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem groupViewDebugToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel stripStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menuTestGC;
        private System.Windows.Forms.ToolStripStatusLabel stripConnection;
        private System.Windows.Forms.ToolStripMenuItem menuTESTStartActivity;
        private System.Windows.Forms.ToolStripMenuItem menuTESTStopActiviry;
        private System.Windows.Forms.ToolStripMenuItem menuFileAuthenticate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem menuFileChangePass;
        private System.Windows.Forms.ToolStripMenuItem menuHelpSupport;
        private System.Windows.Forms.ToolStripMenuItem menuFileProfile;
        private System.Windows.Forms.ToolStripMenuItem menuTESTHintDialog;
        private System.Windows.Forms.ToolStripMenuItem menuTESTExpertTemplate;
        private System.Windows.Forms.ToolStripMenuItem menuHelpDataInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem menuTestAutoUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem menuAboutFindUpdates;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripProgressBar stripFrameworkProgress;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolStripMenuItem menuHelpIntro;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_BONetwork;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_LegendDlgEx;
        private System.Windows.Forms.ToolStripMenuItem menuHelpManuals;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsLegends;
        private System.Windows.Forms.ToolStripMenuItem menuTESTCompositeWindow;
        private System.Windows.Forms.ToolStripMenuItem menuDashboardRoot;
        private System.Windows.Forms.ToolStripMenuItem menuCMRoot;
        private System.Windows.Forms.ToolStripMenuItem menuCMHome;
        private System.Windows.Forms.ToolStripMenuItem menuCM_MyWallet;
        private XPExplorerBar.TaskPane tskMain;
        private XPExplorerBar.Expando expIdentity;
        private XPExplorerBar.TaskItem tiChangePassword;
        private XPExplorerBar.TaskItem tiCurrentProfile;
        private XPExplorerBar.Expando expServerInfo;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsTaskPane;
        private XPExplorerBar.TaskItem tiDisconnect;
        private XPExplorerBar.TaskItem tiConnect;
        private XPExplorerBar.Expando expNavigate;
        private XPExplorerBar.XPTreeView treeNavigate;
        private System.Windows.Forms.ImageList ilNavigate;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsWelcome;
        private Telerik.WinControls.UI.RadDesktopAlert radAlert;
        private Telerik.WinControls.UI.RadButtonElement btnShowNotifications;
        private System.Windows.Forms.ToolStripMenuItem menuCM_CaseList;
        private System.Windows.Forms.ToolStripStatusLabel stripLogoSynovex;
        private System.Windows.Forms.ToolStripStatusLabel stripLogoSydevan;
        private System.Windows.Forms.ToolStripStatusLabel stripVersionNumber;
        private Telerik.WinControls.UI.RadButtonElement btnRestartClient;
        private BelroNex.TextTicker ticker;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsNotifications;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_FalseNotification;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_LoginDialogEcas;
        private System.Windows.Forms.ToolStripMenuItem menuFileAuthenticateEcas;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_TestFileUpload;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_StatusFileUpload;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsDashboardColumns;
        private System.Windows.Forms.ToolStripMenuItem menuDataUpload;
        private System.Windows.Forms.ToolStripMenuItem menuDU_SelectFiles;
        private System.Windows.Forms.ToolStripMenuItem menuDU_UploadStatus;
        private System.Windows.Forms.ToolStripMenuItem menuCustom;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_CaseManagement;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_CaseManagementCreateCase;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_HomePageCaseManagement;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_StatisticsCaseManagement;
        private System.Windows.Forms.ToolStripMenuItem menuDU_ValidateOnly;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem menuTEST_ECWW;
        private System.Windows.Forms.ToolStripMenuItem menuExAnteRoot;
        private System.Windows.Forms.ToolStripMenuItem menuExAnte_UploadXml;
        private System.Windows.Forms.ToolStripMenuItem menuExAnte_FileTransfer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem menuExAnte_ValidateOnly;
        private System.Windows.Forms.ToolStripMenuItem historicalDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectRiskEvolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataDeliveryStatisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem riskCalculationResultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuHistoryRoot;
        private System.Windows.Forms.ToolStripMenuItem mRiskCalculationResultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mDataDeliveryStatisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuHelpReleaseNotes;
        #endregion

    #region "Private Interface"

        private void menuExAnte_Upload_Click(object sender, EventArgs e)
        {
            // The session is checked before any window opens. When the session is down, the
            // standard session error path is used with no record count, because nothing has been
            // sent yet.
            if (Messaging.GetSessionStatus(false) == Messaging.SessionStatus.DISCONNECTED)
            {
                MessagingError err = new MessagingError(ResponseStatus.SESSION_DOWN);
                ManageMessagingError(err, 0);
                return;
            }

            // Builds and docks the window on first use; later calls re-dock it, reload its list
            // and give it focus.
            CreateOrShowExAnteSelectXMLWindow();
        }

        /// <summary>
        /// Uses the same session guard as the ex-ante upload item, so the transfer window is never
        /// touched while the session is disconnected.
        /// </summary>
        private void menuExAnte_FileTransfer_Click(object sender, EventArgs e)
        {
            if (Messaging.GetSessionStatus(false) == Messaging.SessionStatus.DISCONNECTED)
            {
                MessagingError err = new MessagingError(ResponseStatus.SESSION_DOWN);
                ManageMessagingError(err, 0);
                return;
            }

            // Shows the ex-ante transfer window and may queue the files from the select window if
            // no transfer worker exists yet.
            ShowExanteTransferWindow();
        }

        /// <summary>
        /// Each window is closed, then disposed, then set to null. The null is what makes the
        /// CreateOrShow methods build a new instance and subscribe its event again on the next
        /// call.
        /// </summary>
        private void DisconnectRemoveExAnteUploadWindows()
        {
            if (uploadExAnteWnd != null)
            {
                uploadExAnteWnd.Close();
                uploadExAnteWnd.Dispose();
                uploadExAnteWnd = null;
            }

            if (transferExAnteWnd != null)
            {
                transferExAnteWnd.Close();
                transferExAnteWnd.Dispose();
                transferExAnteWnd = null;
            }
        }

        /// <summary>
        /// With show set to false, a missing window is still built and its selection handler wired,
        /// but it is not docked. An existing window is left untouched in that case.
        /// </summary>
        private void CreateOrShowExAnteSelectXMLWindow(bool show = true)
        {
            if (uploadExAnteWnd == null)
            {
                uploadExAnteWnd = new UploadSelectXMLWindow(true)
                {
                };

                // The handler is attached only when the window is built, so repeated calls never
                // subscribe it twice on the same instance.
                uploadExAnteWnd.EventSelectXMLhandler += RefreshExAnteStatusUploadXMLWindow;

                if (show)
                {
                    uploadExAnteWnd.Show(frameworkDockPanel, DockState.Document);
                }
            }
            else
            {
                if (show)
                {
                    // An existing window is docked again as a document, then its list is reloaded
                    // and it takes focus.
                    uploadExAnteWnd.Show(frameworkDockPanel, DockState.Document);
                    uploadExAnteWnd.RefreshListUpload();
                    uploadExAnteWnd.Focus();
                }
            }
        }

        /// <summary>
        /// Runs when the ex-ante select window raises EventSelectXMLhandler. The transfer window is
        /// created or shown first because StartUpload is called on it. The select control is handed
        /// to StartUpload before ResetList is called on the select window.
        /// </summary>
        private void RefreshExAnteStatusUploadXMLWindow(object sender, EventArgs e)
        {
            CreateOrShowExAnteTransferWindow();
            transferExAnteWnd.StartUpload(uploadExAnteWnd.UploadSelectCtrl);
            uploadExAnteWnd.ResetList();
            transferExAnteWnd.Focus();
        }

        private void CreateOrShowExAnteTransferWindow()
        {
            if (transferExAnteWnd == null)
            {
                // The true argument puts the transfer window in ex-ante mode, matching the select
                // window it receives data from.
                transferExAnteWnd = new UploadTransferXMLWindow(true);
                transferExAnteWnd.Show(frameworkDockPanel, DockState.Document);
            }
            else
            {
                // An existing window is shown without a dock panel argument, keeping its current
                // placement, and its content is updated with false.
                transferExAnteWnd.Show();
                transferExAnteWnd.UpdateContent(false);
            }
        }

        /// <summary>
        /// Files are queued only when the transfer control has no worker yet and the select control
        /// holds data. fileid defaults to null, and that value is passed to SelectFileByID
        /// unchanged.
        /// </summary>
        private void ShowExanteTransferWindow(int? fileid = null)
        {
            CreateOrShowExAnteTransferWindow();

            if (transferExAnteWnd.UploadCtrlTransfer.Worker == null && uploadExAnteWnd.UploadSelectCtrl.Data != null)
            {
                transferExAnteWnd.UploadCtrlTransfer.EnqueueFileTransfers(uploadExAnteWnd.UploadSelectCtrl.Data);
                transferExAnteWnd.UpdateContent(false, uploadExAnteWnd.UploadSelectCtrl.Data);

                // The worker is created only when something was queued. If queuing leaves
                // TotalData at 0, Worker stays null, so a later call can queue again.
                if (transferExAnteWnd.UploadCtrlTransfer.TotalData > 0)
                {
                    transferExAnteWnd.UploadCtrlTransfer.CreateBackgroundWorker();
                }

                // Selection happens only inside this branch. When a worker already exists, the
                // window is shown without changing the selection.
                transferExAnteWnd.SelectFileByID(fileid);
            }
        }

        private void ApplyRightsOnDataUploadItems()
        {
            // When no user is connected, the whole Data Upload menu is hidden rather than
            // disabled.
            if (Messaging.UserConnected == false)
            {
                menuDataUpload.Visible = false;
            }
            else
            {
                // Visibility follows the DATA_UPLOAD_ACCESS right in the connected user's profile.
                menuDataUpload.Visible = Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.DATA_UPLOAD_ACCESS, false];
            }
        }

        private void ApplyRightsOnExAnteItems()
        {
            if (Messaging.UserConnected == false)
            {
                // Ex-ante items are disabled, not hidden, when no user is connected. All three
                // share one value.
                menuExAnte_UploadXml.Enabled = menuExAnte_FileTransfer.Enabled = menuExAnte_ValidateOnly.Enabled = false;
            }
            else
            {
                // Either right is enough, because the two bools are combined with a
                // non-short-circuit OR. For example, UPLOAD_XML_ACCESS true and
                // UPLOAD_XML_EX_ANTE_ACCESS false enables all three items.
                var access = Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.UPLOAD_XML_ACCESS]
                           | Messaging.Descriptor.Profile.EndUserFunctionRights[EUFunctionsEnum.UPLOAD_XML_EX_ANTE_ACCESS];

                menuExAnte_UploadXml.Enabled = menuExAnte_FileTransfer.Enabled = menuExAnte_ValidateOnly.Enabled = access;
            }
        }

        /// <summary>
        /// Opens or refreshes the regular-mode select window; this handler makes no session check
        /// before doing so.
        /// </summary>
        private void menuDU_SelectFiles_Click(object sender, EventArgs e)
        {
            CreateOrShowUploadSelectXMLWindow();
        }

        /// <summary>
        /// Opens the regular-mode transfer window, creating it if needed; existing content is
        /// updated with false.
        /// </summary>
        private void menuDU_UploadStatus_Click(object sender, EventArgs e)
        {
            CreateOrShowUploadTransferXMLWindow();
        }

        /// <summary>
        /// Same close, dispose and null order as the ex-ante version, applied to the regular-mode
        /// pair.
        /// </summary>
        private void DisconnectRemoveUploadWindows()
        {
            if (uploadselectedWnd != null)
            {
                uploadselectedWnd.Close();
                uploadselectedWnd.Dispose();
                uploadselectedWnd = null;
            }

            if (transferWnd != null)
            {
                transferWnd.Close();
                transferWnd.Dispose();
                transferWnd = null;
            }
        }

        /// <summary>
        /// Regular-mode counterpart of RefreshExAnteStatusUploadXMLWindow, wired to
        /// uploadselectedWnd's selection event. It keeps the same order: create or show, start the
        /// upload, reset the list, focus.
        /// </summary>
        private void RefreshStatusUploadXMLWindow(object sender, EventArgs e)
        {
            CreateOrShowUploadTransferXMLWindow();
            transferWnd.StartUpload(uploadselectedWnd.UploadSelectCtrl);
            uploadselectedWnd.ResetList();
            transferWnd.Focus();
        }

        private void CreateOrShowUploadTransferXMLWindow()
        {
            if (transferWnd == null)
            {
                // The false argument selects regular mode for the transfer window.
                transferWnd = new UploadTransferXMLWindow(false);
                transferWnd.Show(frameworkDockPanel, DockState.Document);
            }
            else
            {
                transferWnd.Show();
                transferWnd.UpdateContent(false);
            }
        }

        /// <summary>
        /// Regular-mode counterpart of CreateOrShowExAnteSelectXMLWindow, with the same show
        /// semantics and one-time handler wiring.
        /// </summary>
        private void CreateOrShowUploadSelectXMLWindow(bool show = true)
        {
            if (uploadselectedWnd == null)
            {
                uploadselectedWnd = new UploadSelectXMLWindow(false);
                uploadselectedWnd.EventSelectXMLhandler += RefreshStatusUploadXMLWindow;

                if (show)
                {
                    uploadselectedWnd.Show(frameworkDockPanel, DockState.Document);
                }
            }
            else
            {
                if (show)
                {
                    uploadselectedWnd.Show(frameworkDockPanel, DockState.Document);
                    uploadselectedWnd.RefreshListUpload();
                    uploadselectedWnd.Focus();
                }
            }
        }

        #endregion

        /// <summary>
        /// Set just before each report worker starts and read in worker_RunWorkerCompleted. If a
        /// second request starts before the first finishes, both reports dock in the panel from the
        /// later request.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockPanel TargetPanel { get; set; }

        /// <summary>
        /// When noconfig is true, no dialog is shown and Sections stays null, so the method returns
        /// at once and no report is built. The same happens when the dialog is not confirmed with
        /// OK or no sections are selected.
        /// </summary>
        private void EntityBusinessCardEnhanceReportWindow(BOEntity entity, string reportType, bool noconfig, DockPanel targetPanel)
        {
            List<optReportSection> Sections = null;
            if (!noconfig)
            {
                if (ShowReportingDialog() == true && _printreportdlg != null)
                {
                    Sections = _printreportdlg.getItemSelected();
                }
            }
            if ((Sections == null) || (Sections.Count==0))
            {
                return;
            }

            // The template setting goes into WorkerParams with the entity, report type and
            // sections; worker_DoWork reads them back from that object.
            string telerikTemplate = ClientSettings.DynamicReportTelerikTemplate;

            TargetPanel = targetPanel;

            WorkerParams parms=new WorkerParams(telerikTemplate, entity, reportType, Sections);
            TraceLog.Append(Severity.Information, "Generating report with options {0}", parms);
            // A new worker is built for each report. It reports progress to
            // worker_ProgressChanged, and cancellation is not enabled on it.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = false;
            worker.WorkerReportsProgress = true;
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerAsync(parms);

            // The wait window stays up until worker_RunWorkerCompleted closes it, whatever the
            // outcome.
            ShowWaitWindow(_T("m_GeneratingPrintableReport"), false);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Calls ToString on UserState, so every ReportProgress call made while building the
            // report must pass a non-null state object.
            ShowProgress(e.ProgressPercentage, e.UserState.ToString());
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The wait window and progress bar are closed before the outcome is checked, so they
            // close on cancellation and on error as well as on success.
            CloseWaitWindow();
            HideProgress();
            if (e.Cancelled)
            {
                return;
            }
            else if (e.Error != null)
            {
                // On error the exception is logged and shown through ManageExceptionDialog, and no
                // report window opens.
                TraceLog.Append(Severity.Error, e.Error);
                ManageExceptionDialog(e.Error);
                return;
            }
            WorkerParams parms = e.Result as WorkerParams;

            // Elapsed time is measured from parms.StartupTime. For example, 12.3 s is logged as a
            // Warning shown as 12.30, while 4 s is logged as Information.
            TimeSpan time = DateTime.Now - parms.StartupTime;
            TraceLog.Append(time.TotalSeconds > 10 ? Severity.Warning : Severity.Information, "Report was generated with options {0} in {1:#0.00} s.", parms, time.TotalSeconds);
            Telerik.Reporting.Report report = parms.Report;
            // A null report produces only the log line above and no window.
            if (report != null)
            {
                // The generated report is wrapped in an InstanceReportSource for the viewer
                // window, which is docked as a document in TargetPanel.
                Telerik.Reporting.InstanceReportSource bivrss = new Telerik.Reporting.InstanceReportSource();
                bivrss.ReportDocument = report;
                Windows.Reporting.EnhanceReportWindow frm = new Windows.Reporting.EnhanceReportWindow(bivrss);
                frm.Show(TargetPanel, DockState.Document);
            }
        }

        /// <summary>
        /// Runs on a worker thread, not the UI thread. It receives the WorkerParams built by
        /// EntityBusinessCardEnhanceReportWindow and returns the same object with Report filled in.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerParams parms = e.Argument as WorkerParams;
            MessagingError err;
            // Loads every property of the entity's type except those whose names begin with the
            // given prefix, before the report is built.
            Messaging.LoadBO(parms.Entity,
                                           (from p in parms.Entity.Type.Properties.Values
                                            where !p.Name.StartsWith("$HH$")
                                            select p).ToList(), out err); 
            EnhancePrintable ep =new  EnhancePrintable();
            // The number format from Program is copied onto the generator before the report is
            // built.
            ep.NumberFormat = Program.NumberFormat;
            // The worker itself is passed in so the generator can report progress; those reports
            // reach worker_ProgressChanged on the UI thread.
            Telerik.Reporting.Report DynamicReport = ep.GenerateReport(parms.FileName, parms.Entity , parms.ReportType, parms.Sections, sender as BackgroundWorker);
            parms.Report = DynamicReport;
            e.Result = parms;
        }

        /// <summary>
        /// Creates the dialog on first use, centered on its parent, and shows it modally with this
        /// form as owner. Only DialogResult.OK returns true; Cancel or closing the dialog returns
        /// false.
        /// </summary>
        private bool ShowReportingDialog()
        {
            if (_printreportdlg == null)
            {
                _printreportdlg = new PrintReportDialog();
                _printreportdlg.StartPosition = FormStartPosition.CenterParent;
            }
            DialogResult dlgResult = _printreportdlg.ShowDialog(this);
            if (dlgResult == DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
