/*
 * Builds the main window's supporting pieces: an icon table read from the flow definition XML, the
 * basket, details and legend windows, and browser windows that show HTML pages. It handles tasks
 * raised from those pages: some open menus or click menu items, and context tasks first load a
 * company by its unique key or a person by id, then pass the first result to CustomTaskSelected.
 * It also shows connection state in the status strip, reports authentication and connection
 * failures, and ends the application on fatal connection statuses. User settings are loaded from a
 * file or URI, with default files copied into the profile folder when missing.
 * ApplyWindowUserSettings, CreateBasketAndBusinessCard and ShowIntroPage read UserSettings, so
 * they give the user's values only after LoadUserSettings has filled them, whether from the file
 * or from defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.GoComponents.IconManagement;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ConfigurationLayer;
using XPExplorerBar;
using System.Diagnostics;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.Xml;
using System.Resources;
using GeneralResources = Com.Sydevan.GET.ClientApp.GeneralResources;
using System.Xml.XPath;

namespace Com.Sydevan.GET.ClientApp
{
   public sealed partial class FrameworkWindow : Form
   {
      #region ICONS

      /// <summary>
      /// Init icons factory from ConfigFile
      /// </summary>
      private void InitializeIconFactory()
      {
         // file is now configurable
         string xmlflowDefinitionFilePath = ClientSettings.FlowDefinitionFileName;
         // Used only for icons marked embed="true", which are looked up in the resources by their
         // icon name.
         ResourceManager rm = new ResourceManager(typeof(Com.Sydevan.GET.ClientApp.GeneralResources)); // change this if you want to pickup a specific ResourceSet
         XmlDocument xmlDoc = new XmlDocument();
         // With no resolver, Load does not fetch external resources such as DTDs or entities that
         // the flow definition file refers to.
         xmlDoc.XmlResolver = null;
         xmlDoc.Load(xmlflowDefinitionFilePath);
         XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
         bool namespacePresent = false;
         // XPath names without a prefix match only elements in no namespace, so when the root
         // declares a namespace it is bound to the prefix "if" and the prefixed path is used
         // instead.
         if (!string.IsNullOrEmpty(xmlDoc.DocumentElement.NamespaceURI))
         {
            nsmgr.AddNamespace("if", xmlDoc.DocumentElement.NamespaceURI);
            namespacePresent = true;
         }
         string xpath = namespacePresent ? "/if:FlowDefinition/if:EmptyIcons/if:Icon" : "/FlowDefinition/EmptyIcons/Icon";
         // Retrieve icon data from xml
         foreach (XmlNode xmlNode in xmlDoc.SelectNodes(xpath, nsmgr))
         {
            // Each Icon element needs name, key, fillpoint and embed attributes; a missing one
            // makes .Value throw, and bool.Parse throws on anything but true/false, which aborts
            // the whole loop because nothing here catches it.
            string iconName = xmlNode.Attributes["name"].Value;
            string boName = xmlNode.Attributes["key"].Value;
            string fillpoint = xmlNode.Attributes["fillpoint"].Value;
            bool embed = bool.Parse(xmlNode.Attributes["embed"].Value);
            // Do we point out a known BO?
            BODef boDef = null;
            // The key is tried as an entity first, then as a relation; keys matching neither are
            // skipped with no icon registered.
            boDef = BODictionary.GetEntityDef(boName);
            if (boDef == null)
            {
               boDef = BODictionary.GetRelationDef(boName);
            }
            if (boDef != null)
            {
               if (embed)
               {
                  // GetObject gives null for an unknown resource name, and the as-cast gives null
                  // for a resource that is not an image; both cases register the default icon.
                  var iconImage = rm.GetObject(iconName) as Image;
                  var iconPointAsString = fillpoint;
                  if (iconImage != null && iconPointAsString != null)
                  {
                     // The fill point goes to BaseIcon as the raw string, unlike the file branch,
                     // which converts it with StringToPoint.
                     IconFactory.Add(boDef, new BaseIcon(iconImage, iconPointAsString));
                  }
                  else
                  {
                     IconFactory.Add(boDef, IconFactory.DefaultBaseIcon);
                  }
               }
               else
               {
                  BaseIcon bi;
                  try
                  {
                     // Loads "<IconsDirectory>/<name>.png"; for example the name "company" reads
                     // "company.png" from that folder.
                     Image iconImage = Image.FromFile(Path.Combine(Config.ClientSettings.IconsDirectory, String.Format(@"{0}.png", iconName)));
                     Point iconFillPoint = BaseIcon.StringToPoint(fillpoint);
                     bi = new BaseIcon(iconImage, iconFillPoint);
                  }
                  catch (Exception)
                  {
                     // Any failure, whether a missing file, an unreadable image or a fill point
                     // that does not parse, falls back to the default icon instead of stopping the
                     // loop.
                     bi = IconFactory.DefaultBaseIcon;
                  }
                  IconFactory.Add(boDef, bi);
               }
            }
         }
      }

      #endregion

      #region ELEMENTS

      /// <summary>
      ///    Create the few windows that couldn't be created during design.
      /// </summary>
      private void CreateBasketAndBusinessCard()
      {
         // Each window is created only once, so repeated calls do not attach the handlers twice;
         // the basket file is still reloaded on every call.
         if (_basketWindow == null)
         {
            _basketWindow = new BasketWindow();
            _basketWindow.FormClosing += EnableDisableBasket;
            _basketWindow.evtEntitiesSelected += WinLister_evtEntitiesSelectedInWindow;
            _basketWindow.CustomTaskSelected += CustomTaskSelected;
         }
         // A saved basket is restored, at each sign-in, only when basket.bsk exists in the configuration folder;
         // otherwise the basket starts empty.
         string filename = Path.Combine(ClientSettings.ConfigurationPath, "basket.bsk");
         if (File.Exists(filename))
         {
            _basketWindow.LoadPool(filename, true, false);
         }

         if (_seWindow == null)
         {
            _seWindow = new EntityInfoToolWindow();
            // As an owned form, the details window stays above the main window and is minimized
            // and closed with it.
            _seWindow.Owner = this;
            _seWindow.UseWinLister = false;
            _seWindow.HideOnClose = false;
            _seWindow.ViewMode = EntityInfoControlViewEnum.CustomList;
            _seWindow.EnableRefreshButton = false;
            _seWindow.FormClosing += EnableDisableSEWindow;
            // Whether the details window is visible at start depends on the user setting, not on
            // its last state.
            _seWindow.Visible = UserSettings.ShowDetailsAtStartup;
         }

         // The task pane visibility is applied only when the task pane control exists.
         if (tskMain != null)
         {
            ShowTaskPane = UserSettings.ShowTaskPaneAtStartup;
         }

         //Here we will define our legend dlg
         //here it is only the fixed (not draggable large and detailed version exists too)
         if (_legenddlg == null)
         {
            _legenddlg = new LegendDlgEx();
            _legenddlg.Owner = this;
            _legenddlg.UseWinLister = false;
            _legenddlg.HideOnClose = true;
            _legenddlg.CloseOnEmpty = true;
            // make sure it won't display in the middle, as it was made on the legacy dev screen
            this.SuspendLayout();
            _legenddlg.Show(frameworkDockPanel, DockState.DockRight);
            _legenddlg.Hide();
            this.ResumeLayout();
         }
      }

      #endregion

      #region INTROPAGE - BROWSER
      /// <summary>
      /// &amp;&amp; binds tighter than ||, so this reads (ShowIntroduction &amp;&amp;
      /// ShowIntroductionPageAtStartup &amp;&amp; startup) || !startup: at startup both settings
      /// must be true, but any call with startup false always shows the page.
      /// </summary>
      private void ShowIntroPage(bool startup)
      {
         // Introduction Page dlg
         if (ClientSettings.ShowIntroduction && UserSettings.ShowIntroductionPageAtStartup && startup || !startup)
         {
            // The intro file name depends on the user's language code; new Uri throws if the name
            // is not an absolute URI.
            Uri url = new Uri(ClientSettings.GetIntroHTMLFileName(UserSettings.LanguageCode));
            ShowBrowser(url);
         }
      }

      /// <summary>
      /// Before opening a new window, looks for a BrowserWindow already showing an equal Uri and
      /// brings it forward; Uri compares by value, so a separately built instance of the same
      /// address matches.
      /// </summary>
      private void ShowBrowser(Uri uri, DockState position = DockState.Document)
      {
         string content;
         Encoding encoding;
         // is there a browser already pointing out that url ? reuse it
         foreach (var u in frameworkDockPanel.Contents)
         {
            // The cast assumes every content of the dock panel is a DockContent and throws
            // otherwise.
            DockContent browser = (DockContent)u;
            if (browser is BrowserWindow && (browser as BrowserWindow).Url == uri)
            {
               browser.Show();
               return;
            }
         }

         content = null;
         encoding = null;

         // The first fetch passes no encoding; if it reports one, the page is fetched again with
         // that encoding so the content is decoded with it, and only the second result decides
         // whether a window opens.
         if (Messaging.GetHtmlPageContent(uri, null, out content, out encoding))
         {
            var successfulDownload = true;

            // The content has already been downloaded and decoded with a specific encoding
            if (encoding != null)
            {
               successfulDownload = Messaging.GetHtmlPageContent(uri, encoding, out content, out encoding);
            }

            // When either fetch fails, no window opens and no message is shown.
            if (successfulDownload)
            {
               BrowserWindow browserWindow = new BrowserWindow(_T("m_BrowserWindow"), content);
               browserWindow.BrowserTaskRaised += wndBrowser_BrowserTaskRaised;
               browserWindow.Show(frameworkDockPanel, position);
            }
         }
      }
      /// <summary>
      /// Perform task triggered by the embedded browser on framework dock panel
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void wndBrowser_BrowserTaskRaised(object sender, BrowserWindow.BrowserTaskEventArgs e)
      {
         // window is null when the sender is not a BrowserWindow, and only HideActivity depends on
         // it.
         BrowserWindow window = sender as BrowserWindow;
         switch (e.Task)
         {
            // DISPLAY MENUS OR OPEN FILE OPERATIONS -------------------------------------------------------
            case BrowserTask.OpenMenu:
               // Only the names "entities" and "relations" open a menu; any other name is ignored.
               if (e.Parameters["name"] == "entities")
               {
                  menuEntitiesRoot.ShowDropDown();
               }
               else if (e.Parameters["name"] == "relations")
               {
                  menuRelationsRoot.ShowDropDown();
               }
               break;
            case BrowserTask.ChangePassword:
               // Clicking the menu item runs the same handler the user would reach from the menu.
               menuFileChangePass.PerformClick();
               break;
            case BrowserTask.UpdatesCheck:
               menuAboutFindUpdates.PerformClick();
               break;
            case BrowserTask.CompositeWindow:
               {
                  // The sender is a BrowserWindow, or a CompositeWindow whose page has the link.
                  ContextTaskCompositeWindow("Composite", null, e.Parameters.ToString(), null);
                  if (window != null)
                     window.HideActivity();
                  break;
               }
            //-------------------------------------------------------------------------------------------------
            case BrowserTask.DoContextTask:
               {
                  DockPanel targetPanel = null;
                  // A CompositeWindow sender makes the task open in its own dock panel; for other
                  // senders targetPanel stays null.
                  if (sender is CompositeWindow)
                  {
                     targetPanel = (sender as CompositeWindow).MyDockPanel;
                  }
                  // query base on bvd id ----------------------------------------------------------------------
                  // treatments and graph have a id as parameter 
                  // affinity requests a company ... need to issue a query based on bvd id ...  
                  //      procedure to get a bo from the keys ? otherwhile... we need to get at least its id ...
                  ExecuteBrowserContextTask(targetPanel, e.Parameters);
                  break;
               }
            //-------------------------------------------------------------------------------------------------
            case BrowserTask.ShowUserManual:
               // This task is accepted with no action, so it does not reach the error box below.
               break;
            default:
               // Any task without a case here produces an information box that names the task.
               GETMessageBox.Show("Browser task error",
                    string.Format("This task is not yet supported: {0}", e.Task), MessageBoxButtons.OK, MessageBoxIcon.Information);
               break;
         }
      }

      /// <summary>
      /// -- HARDCODE --
      /// Ask the server for the only piece of data available right now : companies indexed per their BVD ids
      /// Returns null if server (or local for that matter) is not connected or no company found for bvdid
      /// </summary>
      /// <param name="bvdid"></param>
      /// <returns></returns>
      private BOList HARDCODED_GetCompanyByBvdId(string bvdid, out MessagingError err)
      {
         // query for company based on wha's provided
         BOFilter filter = new BOFilter(BODictionary.GetBODef(MessagingSettings.DefaultCompanyEntityName));
         // The cast assumes Properties is a Dictionary and that it holds "company_unique_id";
         // otherwise an InvalidCastException or a KeyNotFoundException is thrown before the query
         // runs.
         BOPropertyDef prop = ((Dictionary<string, BOPropertyDef>)filter.BOType.Properties)["company_unique_id"];
         List<BOPropertyDef> select = new List<BOPropertyDef>();
         // Only the key property is requested as a column.
         select.Add(prop);
         // The filter matches companies whose key equals the given value exactly.
         filter.RootCondition = new BOAtomicFilterNode(prop, AtomicOperatorEnum.Equal, bvdid);

         BOList results = null;
         // err is assigned before the call so the out parameter holds a value even on the
         // exception path, where null is returned.
         err = null;
         try
         {
            results = Messaging.GetBOsMatchingEx(
                 filter,
                 select,
                 true,
                 out err);
         }
         catch (Exception e)
         {
            // The exception is shown here, so callers treat a null result as already reported.
            ManageExceptionDialog(e);
            return null;
         }
         return results;
      }

      /// <summary>
      /// Run the context task requested by the embedded browser on the company or person it points out
      /// </summary>
      /// <param name="targetPanel"></param>
      /// <param name="queryParms"></param>
      private void ExecuteBrowserContextTask(DockPanel targetPanel, BrowserWindow.QueryParms queryParms)
      {
         // The browser link must supply task, plus bvdid for company tasks or a numeric id for the
         // affinity graph task.
         string bvdid = queryParms["bvdid"];
         string id = queryParms["id"];
         string task = queryParms["task"];
         MessagingError err;
         BOList results;
         // The affinity graph task starts from a person loaded by id; every other task starts from
         // the company found by its unique key.
         if (task != FrameworkWindow.Tasks.AffinityGraph)
         {
            results = HARDCODED_GetCompanyByBvdId(bvdid, out err);
            if (results == null)
            {
               // A null result means an exception dialog was already shown, so nothing more is
               // done.
               return;
            }
            // A status other than Ok is reported, but execution goes on and any companies returned
            // are still used.
            if (err.Status != ResponseStatus.Ok)
            {
               ManageMessagingError(err, results.Count);
            }
         }
         else
         {
            BOEntityDef personDef = BODictionary.GetEntityDef(MessagingSettings.DefaultPersonEntityName);
            // Int32.Parse throws on a missing or non-numeric id, and this line is outside the try
            // block.
            BOEntity person = new BOEntity(personDef, Int32.Parse(id));
            // The person is loaded with the user's default columns for the person entity.
            List<BOPropertyDef> personPropDef = new List<BOPropertyDef>(UserSettings.DefaultColumnsFor(personDef.Name, null).Values);
            err = null;
            try
            {
               Messaging.LoadBO(person, personPropDef, out err);
            }
            catch (Exception e)
            {
               ManageExceptionDialog(e);
               return;
            }
            if (err.Status != ResponseStatus.Ok)
            {
               // Unlike the company branch, a failed person load stops here.
               ManageMessagingError(err, 0);
               return;
            }
            results = new BOList(person);
         }
         // When no company matches, the request ends silently.
         if (results.Count == 0)
         {
            return;
         }
         // Only the first result is used; as BOEntity gives null when that result is not an
         // entity.
         TaskSelectedEventArgs taskArgs = new TaskSelectedEventArgs(task, results[0] as BOEntity);
         taskArgs.TargetPanel = targetPanel;
         // This goes through the same CustomTaskSelected handler the basket window is wired to,
         // with the dock panel chosen above.
         CustomTaskSelected(this, taskArgs);
      }
      #endregion




      private void SetConnectedIcon(bool connected)
      {
         if (connected)
         {
            stripStatus.Text = _T("m_Connected");
            // Only HTTP and HTTPS set an image and tooltip; any other protocol leaves the previous
            // ones and sets only the status text.
            switch (Config.ClientSettings.ConnectionProtocol)
            {
               case ClientSettings.ProtocolTypeEnum.HTTP:
                  stripConnection.Image = GeneralResources.connected_http;
                  stripConnection.ToolTipText = _T(GeneralResources._sp_m_UnsecuredCnx);
                  break;
               case ClientSettings.ProtocolTypeEnum.HTTPS:
                  stripConnection.Image = GeneralResources.connected_https;
                  stripConnection.ToolTipText = _T(GeneralResources._sp_m_SecuredCnx);
                  break;
            }
         }
         else
         {
            stripConnection.Image = GeneralResources.connected_fail;
            stripConnection.ToolTipText = _T("m_Disconnected");
            stripStatus.Text = _T("m_Disconnected");
         }
      }

      private void ShowAuthenticationErrorDialog(AuthenticationFailErrorCodeEnum code)
      {
         // The message key is built from the enum name; for example ECAS_ERROR gives
         // "m_Auth_ECAS_ERROR".
         string message = _T(string.Format("m_Auth_{0}", code));
         GETMessageBox.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      private void ShowAuthenticationErrorDialog(UserDescriptor desc)
      {
         // ECAS errors get a message of several lines: the generic text, then the text keyed by
         // the failed command, then the server's raw error text after a blank line when it is
         // present.
         if (desc.Error == AuthenticationFailErrorCodeEnum.ECAS_ERROR)
         {
            StringBuilder sb = new StringBuilder(_T("m_Auth_ECAS_ERROR"));
            sb.AppendLine();
            sb.AppendLine(_T(string.Format("m_Auth_ECAS_ERROR_{0}", desc.Command)));
            if (!string.IsNullOrEmpty(desc.CommandError))
            {
               sb.AppendLine();
               sb.Append(desc.CommandError);
            }
            GETMessageBox.Show(sb.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         else
         {
            // Every other error code shows the single message keyed by its code.
            ShowAuthenticationErrorDialog(desc.Error);
         }
      }

      /// <summary>
      /// Shows the appropriate dialog of the different connection cases
      /// </summary>
      /// <param name="ex"></param>
      private void TreatConnectionException(MessagingException ex)
      {
         // The status strip shows disconnected before any dialog, whatever the status.
         stripConnection.Image = GeneralResources.connected_fail;
         stripStatus.Text = _T(GeneralResources._sp_m_Disconnected);

         // A recognized status either ends the application (ServerUnreachable, Forbidden,
         // ClientObsolete, ServerIsOffLine) or goes to known-exception processing without exiting;
         // an Unknown status goes to that processing and then always exits.
         if (ex.Status != MessagingExceptionStatusEnum.Unknown)   // connection--related: close window right away
         {
            if (ex.Status == MessagingExceptionStatusEnum.ServerUnreachable)
            {
               menuEntitiesRoot.Enabled = false;
               menuRelationsRoot.Enabled = false;
               menuFileRoot.Enabled = false;

               GETMessageBox.Show(_T("m_ConnectionErrorTitle"),
                  _T("m_ConnectionErrorMessage"),
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
               // Application.Exit asks the message loops to end and close the windows; the method
               // itself still returns normally.
               Application.Exit();
            }
            else if (ex.Status == MessagingExceptionStatusEnum.Forbidden)
            {
               GETMessageBox.Show(_T("m_WebErrorTitle"), _T("m_err_RejectedIP"),
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
               menuEntitiesRoot.Enabled = false;
               menuRelationsRoot.Enabled = false;
               menuFileRoot.Enabled = false;
               Application.Exit();
            }
            else if (ex.Status == MessagingExceptionStatusEnum.ClientObsolete)
            {
               string serverName = _T((string)ex.Data["WebService"]);
               // These casts throw if the exception does not carry these Data entries with these
               // types.
               Version localVersion = (Version)ex.Data["CurrentVersion"];
               Version compatibleVersion = (Version)ex.Data["RequiredVersion"];

               StringBuilder sbError = new StringBuilder();
               // The localized format receives the server name, the local version and the required
               // version as arguments 0, 1 and 2.
               sbError.AppendFormat(_T("m_err_ServerTooOld"), serverName, localVersion, compatibleVersion);
               GETMessageBox.Show(_T("m_WebErrorTitle"), sbError.ToString(),
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
               Application.Exit();
            }
            else if (ex.Status == MessagingExceptionStatusEnum.ServerIsOffLine)
            {
               string sMsg = string.Format(_T("m_err_ServerOffline"), ex.Message);
               GETMessageBox.Show(_T("m_WebErrorTitle"), sMsg,
                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
               Application.Exit();
            }
            else
            {
               // ProcessKnownExceptions returns false for exceptions it did not handle, and those
               // get the generic exception dialog.
               if (!Program.ProcessKnownExceptions(ex))
               {
                  ManageExceptionDialog(ex);
               }
            }
         }
         else
         {
            if (!Program.ProcessKnownExceptions(ex))
            {
               ManageExceptionDialog(ex);
            }
            Application.Exit();
         }
      }


      /// <summary>
      /// Read user prefs for main windows placement
      /// </summary>
      private void ApplyWindowUserSettings()
      {
         if (UserSettings.RememberWindowPosition)
         {
            Rectangle winRect = UserSettings.WindowSizeAndPosition;
            // Manual start position is required; with any other StartPosition the form would
            // override the saved Location when first shown.
            StartPosition = FormStartPosition.Manual;
            Location = winRect.Location;
            // The saved rectangle is applied as stored, without checking it against the current
            // screens.
            Size = winRect.Size;
         }
      }

      #region USER SETTINGS

      /// <summary>
      ///    Load user settings.
      /// </summary>
      /// <returns>Returns successful loaded user settings.</returns>
      private bool LoadUserSettings()
      {
         TraceLog.Append(Severity.Trace, "Loading user settings from {0}", Config.ClientSettings.UserSettingsFile);

         string path;
         // In User mode the settings come from a local file path; in any other mode the setting
         // value is read as a URI.
         if (ClientSettings.ConfigFilesLocation == ClientSettings.LocationModeEnum.User)
         {
            // implicitly user's profile mode is not portable
            if (!ClientSettings.IsPortableInstall)
            {
               TraceLog.Append(Severity.Trace, "Checking existence of user settings files");
               CheckUserSettingsExistence();
            }
            path = ClientSettings.UserSettingsFile;
            SetStatusText(string.Format("Loading {0}", path));
            try
            {
               UserSettings.Load(path);
            }
            catch (SettingsException e)
            {
               // Defaults are set with the same path, then false is returned; the ForceLanguage
               // override and the settings change subscription below are then skipped.
               UserSettings.SetDefaults(path);
               TraceLog.Append(Severity.Error, "Cannot load user settings file \"{0}\"", Config.ClientSettings.UserSettingsFile);
               TraceLog.Append(Severity.Error, e);
               return false;
            }
            catch (FileNotFoundException e)
            {
               UserSettings.SetDefaults(path);
               TraceLog.Append(Severity.Error, "Cannot load user settings file \"{0}\"", Config.ClientSettings.UserSettingsFile);
               TraceLog.Append(Severity.Error, e);
               return false;
            }
         }
         else
         {
            try
            {
               // The value must be an absolute URI, since new Uri throws otherwise; that failure
               // is caught by the general handler below.
               UserSettings.Load(new Uri(ClientSettings.UserSettingsFile));
            }
            catch (Exception e)
            {
               // Here the defaults get a null path, unlike the file mode.
               UserSettings.SetDefaults(null);
               TraceLog.Append(Severity.Error, "Cannot load user settings file \"{0}\"", Config.ClientSettings.UserSettingsFile);
               TraceLog.Append(Severity.Error, e);
               return false;
            }
         }

         // ----- User lanuage settings from command line
         var languageSettingOverwrite = ApplicationArguments.GetArgument("ForceLanguage");
         // A non-empty ForceLanguage argument replaces the language read from the settings.
         if (!string.IsNullOrEmpty(languageSettingOverwrite))
         {
            UserSettings.LanguageCode = languageSettingOverwrite;
         }

         // allow multiple callbakcs for settings sub-classes - reassign event anyway to 
         //make sure that this windows is really the prior one to be bound
         UserSettings.ValueChanged += WinLister.OnSettingsChanged;

         // True is returned only when the settings loaded without an exception.
         return true;
      }

      /// <summary>
      /// Check if user settings files and containing folder are present. If not present, try to create them with 
      /// </summary>
      private void CheckUserSettingsExistence()
      {
         string usersettingsfile = ClientSettings.UserSettingsFile;
         string directoryPath = Path.GetDirectoryName(usersettingsfile);
         // If the folder cannot be created, the method returns before copying, and the later load
         // then fails and falls back to defaults.
         if (!Directory.Exists(directoryPath))
         {
            TraceLog.Append(Severity.Warning, "User settings file not present in user's profile folder - trying to create them");
            try
            {
               Directory.CreateDirectory(directoryPath);
            }
            catch (Exception e)
            {
               TraceLog.Append(Severity.Warning, "Failed to create user's profile folder {0}", directoryPath);
               TraceLog.Append(Severity.Warning, e);
               return;
            }
         }
         // Only a missing main settings file triggers the copy, but then every file in
         // UserSettingsDefaultFiles is copied.
         if (!File.Exists(usersettingsfile))
         {
            TraceLog.Append(Severity.Warning, "User settings file {0} doesn't exist - creating with defaults", usersettingsfile);
            // it won't be possible to create these settings with a call to Save(), as it will query the absence of the file
            // and trigger this process again... somehow - we will copy directly the setting files instead, from the manifest folder
            // which is present : The installers and clickonce both make sure of it

            // Folder must be present in the resource folder of the application - check this point
            string defaultUserSettingsFolder = Path.Combine(ClientSettings.ApplicationPath, "DefaultUserSettings");
            // Without the DefaultUserSettings folder beside the application, only a warning is
            // logged and the file stays missing.
            if (Directory.Exists(defaultUserSettingsFolder))
            {
               foreach (var filename in ClientSettings.UserSettingsDefaultFiles)
               {
                  string filenameSource = Path.Combine(defaultUserSettingsFolder, filename);
                  string filenameDest = Path.Combine(directoryPath, filename);
                  TraceLog.Append(Severity.Debug, "try to copy \"{0}\" to \"{1}\"", filenameSource, filenameDest);
                  try
                  {
                     // File.Copy does not overwrite, so a file that already exists throws and is
                     // kept; each failure is logged and the loop goes on with the next file.
                     if (File.Exists(filenameSource)) File.Copy(filenameSource, filenameDest);
                  }
                  catch (Exception e)
                  {
                     TraceLog.Append(Severity.Warning, "Failed to copy file {0} - Exception of type {1} with message \"{2}\"", filename,
                         e.GetType().Name, e.Message);
                  }
               }
            }
            else
            {
               TraceLog.Append(Severity.Warning, "This setup doesn't contain default user settings files in folder \"{0}\"", defaultUserSettingsFolder);
            }
         }
      }
      #endregion
   }
}
