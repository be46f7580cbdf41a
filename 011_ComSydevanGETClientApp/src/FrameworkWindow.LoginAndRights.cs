using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities.DataStructures;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.Sydevan.GET.ClientApp
{
	public sealed partial class FrameworkWindow : System.Windows.Forms.Form
	{
        #region 2.0/Resync v1.1
        private bool LoadClientSettings(out string cspath)
        {
            cspath = null;

            string cAppPath;
            try { cAppPath = Application.CommonAppDataPath; }
            catch (System.UnauthorizedAccessException)
            {
                // If ALLUSERSPROFILE is unset, Path.Combine receives null and throws
                // ArgumentNullException, which is not caught here.
                cAppPath = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE"), GetAppPath());
                MessageBox.Show(this, String.Format(
                    "Cannot access or create {1} folder!\nPlease check with your administrator\nif you have write permissions in the following folder:\n{0}",
                    System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE"), "common"), "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Application.CommonAppDataPath ends in the version folder (Company\Product\Version).
            // Taking its parent removes the version, so the settings folder is shared by all
            // versions. The fallback built by GetAppPath has the same shape, so both paths are cut
            // the same way.
            cAppPath = System.IO.Path.GetDirectoryName(cAppPath);

            string uAppPath;
            try { uAppPath = Application.UserAppDataPath; }
            catch (System.UnauthorizedAccessException)
            {
                // The user folder is handled the same way as the common one: a fallback under
                // APPDATA, which is then cut to its parent below.
                uAppPath = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("APPDATA"), GetAppPath());
                MessageBox.Show(this, String.Format(
                    "Cannot access or create {1} folder!\nPlease check with your administrator\nif you have write permissions in the following folder:\n{0}",
                    System.Environment.GetEnvironmentVariable("APPDATA"), "user"), "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            uAppPath = System.IO.Path.GetDirectoryName(uAppPath);

            //
            // Attempt to find the ClientSettings.xml file normally, or with locally override of it's name
            //
            string altConfigFile = null;
            string forcedConfigFile;
            bool bResult = true;

			// (1) - Checking if it's a remote config (ie Url)
            if(ApplicationArguments.GetArgument("RemoteConfig") == null)
            {
            
	            //
				// Try to load it as usual
	            //
				// (based on the -ForcedConfigFile argument, check for paths relative to the app's startup path and to the common application data folder)
				//
				if((forcedConfigFile = ApplicationArguments.GetArgument("ForcedConfigFile")) != null)
				{
					// Each candidate path is assigned to cspath before the existence test, so when
					// neither file exists cspath keeps the last path tried (the common data folder
					// one) while altConfigFile stays null.
					if(File.Exists(cspath = Path.Combine(Application.StartupPath, forcedConfigFile))){
						altConfigFile = Path.Combine(Application.StartupPath, forcedConfigFile);
					}
					else if(System.IO.File.Exists(cspath = System.IO.Path.Combine(cAppPath, forcedConfigFile))){
						altConfigFile = System.IO.Path.Combine(cAppPath, forcedConfigFile);
					}else{
						// Only a message is shown here; execution continues and
						// ClientSettings.Load is still called below with a null altConfigFile.
						MessageBox.Show(null,string.Format(Properties.Resources.Err_CannotLoadAltConfFile,forcedConfigFile), Properties.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				else if(ApplicationArguments.GetArgument("QueryConfigFile") == "Y")
				{
					OpenFileDialog oConfigFile = new OpenFileDialog();
					oConfigFile.CheckFileExists = true;
					oConfigFile.CheckPathExists = true;
					oConfigFile.Filter = "Settings files|ClientSettings*.xml|XML Files|*.xml|All files|*.*";
					oConfigFile.FilterIndex = 0;
					// altConfigFile is always null at this point, so the dialog opens with no
					// preset file name or folder.
					oConfigFile.FileName = Path.GetFileName(altConfigFile);
					oConfigFile.InitialDirectory = Path.GetDirectoryName(altConfigFile);
					oConfigFile.Multiselect = false;
					oConfigFile.Title = "Select a startup configuration file";
					if(oConfigFile.ShowDialog(this) == DialogResult.OK)
					{
						altConfigFile = cspath = oConfigFile.FileName;
					}
					else
					{
						// Closing the form does not stop this method; ClientSettings.Load below
						// still runs with a null altConfigFile and the method returns normally.
						Close();
					}
				}
				else
				{
					//
					// If didn't get a forced file name or want to get asked for it, search in known locations for ClientSettings.xml
					//
					StringBuilder sbActivityLog = new StringBuilder("Activity log:\n");
					sbActivityLog.AppendFormat("Searching in {0}\n", Application.StartupPath);
					if(System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath,Properties.Resources.ClientSettingsFileName))){
						altConfigFile = System.IO.Path.Combine(Application.StartupPath,Properties.Resources.ClientSettingsFileName);
						sbActivityLog.AppendFormat("Found ClientSettings.xml at {0}\n", altConfigFile);
					}else{
						string appData = Path.Combine(cAppPath,Properties.Resources.ClientSettingsFileName);
						sbActivityLog.AppendFormat("Searching in {0}\n",Path.GetDirectoryName(appData));
						if(File.Exists(appData)){
							altConfigFile = appData;
							sbActivityLog.AppendFormat("Found ClientSettings.xml at {0}\n", altConfigFile);
						}else{
							sbActivityLog.Append("Cannot find ClientSettings.xml File!");
							// Two arguments are supplied, so the resource text can show both the
							// searched file name and the activity log; when it has only a {0}
							// slot, the log is dropped without error.
							MessageBox.Show(null,string.Format(Properties.Resources.Err_CannotLoadAltConfFile,Properties.Resources.ClientSettingsFileName,sbActivityLog.ToString()), Properties.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}

				//
				// Load the file and handle all the exceptions that could happen, if not cancelled above
				//
				try
				{
					// Every local branch reaches this call, including the ones that found no file,
					// so Load must cope with a null path. The common and user folders are passed
					// as well.
					Config.ClientSettings.Load(altConfigFile, Application.StartupPath, cAppPath, uAppPath);
				}
				catch(Com.Sydevan.GET.Exceptions.SettingsException ge)
				{
					// A signature failure is the only settings error that gives a hard false after
					// its own dialog. Every other SettingsException is swallowed here and only
					// sets bResult, with no message.
					if(ge is Com.Sydevan.GET.Exceptions.SettingsSignatureException)
					{
						MessageBox.Show(Properties.Resources.Err_AlterationOfConfFile, Properties.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					bResult = false;
				}
            }
            else //(2) - Attempt to download from server
            {
            	// The Uri constructor throws UriFormatException for a malformed RemoteConfig
            	// value, and that exception is not caught in this method.
            	System.Uri configUrl = new System.Uri(ApplicationArguments.GetArgument("RemoteConfig"));
				cspath = configUrl.ToString();
				

				//
				// Load the file and handle all the exceptions that could happen, if not cancelled above
				//
				try
				{
					Config.ClientSettings.Load(configUrl,Application.StartupPath);
				}
				catch(Com.Sydevan.GET.Exceptions.SettingsException ge)
				{
					// Application.Exit only posts the shutdown, so execution continues and false
					// is still returned.
					if(ErrorDialog.ShowException(this,ge,Severity.Fatal) == DialogResult.Abort)
					{
						Application.Exit();
					}
					bResult = false;
				}
            }

            return bResult;
        }

        private string GetAppPath()
        {
            return string.Format("{0}\\{1}\\{2}", Application.CompanyName, Application.ProductName, Application.ProductVersion);
        }

        /// <summary>
        /// Locates the expert mode menu item in the root entity menu, if present.
        /// </summary>
        private ToolStripMenuItem ExpertSearchMenuOption
        {
            get
            {
                if (menuEntitiesRoot.DropDown.Items.ContainsKey(MENU_EXPERTMODE_NAME))
                {
                    return menuEntitiesRoot.DropDown.Items[MENU_EXPERTMODE_NAME] as ToolStripMenuItem;
                }

                return null;
            }
        }

        /// <summary>
        /// This is false whenever the expert item is missing, which happens when the user lacks the
        /// ShowExpertSearch right or is not connected.
        /// </summary>
        internal bool ExpertMode
        {
            get { return ExpertSearchMenuOption != null && ExpertSearchMenuOption.Checked; }
        }

        //
        //Apply the rights on specifics controls of the menu
        //
        private void ApplyRightsOnControls()
        {
            // Visible is used to alter menu behaviour depending on the state
            if (!Messaging.UserConnected)
            {
                //disable all the EU controls
                menuToolsRoot.Visible = menuFileChangePass.Visible = menuEntitiesRoot.Visible = menuRelationsRoot.Visible = menuSettingsRoot.Visible = false;
                // Reset static rights to default - only the framework/welcome window may be shown
                Program.FnRights = Program.DefaultRights;

                //set these controls ot their not connected appearance
                menuFileAuthenticate.Text = _T("m_MenuAuthenticate");
                menuFileAuthenticateEcas.Text = _T("m_MenuAuthenticateEcas");

                //Menu File
                menuFileChangePass.Visible = false;

                menuFileProfile.Enabled = false;
                menuFilePrint.Enabled = false;
                menuFileExport.Enabled = false;

                ////Menu Windows
                menuWindowsWelcome.Enabled = false; //enable once authenticated

                ////Menu settings
                menuDataUpload.Visible = false;

                //Menu Optimisation Collection
                menuCMRoot.Visible = false;

                //Menu History
                menuHistoryRoot.Visible = false;

                //Menu dashboard
                menuDashboardRoot.Visible = false;

                menuExAnteRoot.Visible = false;

            }//end not connected
            else
            {
                //enable all EU
                menuToolsRoot.Visible = true;
                
                // Get the rights from Server... but don't use directly server to not have no difference beetween the server rights and local ones
                Program.FnRights = Messaging.Descriptor.Profile.EndUserFunctionRights;

                //this information is only about the DB
                menuFileChangePass.Visible = !Messaging.Descriptor.Profile.ECASProfile;

                menuEntitiesRoot.Visible = true;
                menuRelationsRoot.Visible = true;
                menuSettingsRoot.Visible = true;
                menuHistoryRoot.Visible = true;

                if (Messaging.Descriptor.Profile.ECASProfile)
                {
                    menuFileAuthenticateEcas.Text = String.Format(_T("m_MenuDisconnect"), Messaging.UserID.Login); // "Disconnect '' from server"
                }
                else
                {
                    menuFileAuthenticate.Text = String.Format(_T("m_MenuDisconnect"), Messaging.UserID.Login); // "Disconnect '' from server"
                }

                //Menu File
                menuFileProfile.Enabled = true;

                //Menu windows
                menuWindowsWelcome.Enabled = true; //don't show the welcome window, but allow to display it again

                // The condition reduces to: enabled unless limited-access connections are allowed
                // and the access level is not ReadOnly.
                menuSettingsColumns.Enabled = !Config.ClientSettings.AllowLimitedAccessConnections || (Config.ClientSettings.AllowLimitedAccessConnections && Messaging.Descriptor.AccessLevel == BusinessLayer.Security.DataAccessLevel.ReadOnly);

            }//eo connected

            //
            // Menus enablers Settings for Relations
            //
            if (Program.FnRights[EUFunctionsEnum.RelationMenu, false])
            {
                // -> populate the menu with the extra options
                menuRelationsRoot.DropDown = UIMenuParser.RelationSearchMenu;
            }
            else
            {
                menuRelationsRoot.Visible = false;
            }

            //
            //Menus enablers Settings for Entities
            //
            if (Program.FnRights[EUFunctionsEnum.EntityMenu, false])
            {
                // -> populate the menu with the extra options
                menuEntitiesRoot.DropDown = UIMenuParser.EntitySearchMenu;
            }
            else
            {
                menuEntitiesRoot.Visible = false;
            }

            //
            // Rights on specific features on Sydevan Update Online
            //
            ApplyRightsOnDataUploadItems();
            ApplyRightsOnExAnteItems();
            // Activate the aboutbox only with the xml settings
            menuAboutFindUpdates.Visible = UserSettings.EnableAutoUpdate;

            //
            // Mode expert on the entities menu
            //
            // If we have the rights to see search we should have the option of expert mode
            if (Program.FnRights[EUFunctionsEnum.ShowExpertSearch, false])
            {
                // Add instance if not already there
                if (ExpertSearchMenuOption == null)
                {
                    ToolStripMenuItem exitem = new ToolStripMenuItem();
                    exitem.Name = MENU_EXPERTMODE_NAME;
                    exitem.Text = _T("m_ExpertMode");
                    exitem.Checked = UserSettings.ExpertSearch;
                    exitem.Click += OnExpertSearchMenuClicked;

                    menuEntitiesRoot.DropDown.Items.Add(exitem);
                }
            }
            // Remove menu option when rights are removed from the current user!
            else if (ExpertSearchMenuOption != null)
            {
                ToolStripMenuItem option = ExpertSearchMenuOption;

                // The item was found in the current menuEntitiesRoot.DropDown, so it is removed
                // from there.
                menuEntitiesRoot.DropDown.Items.Remove(option);
                option.Dispose();
                option = null;
            }

            //
            // Add/Remove search graph navigator menu option
            //
            if (Program.FnRights[EUFunctionsEnum.ShowEntitySearchHelper, false])
            {
                if (!menuEntitiesRoot.DropDown.Items.ContainsKey("menuSearchNavigator"))
                {
                    // Add seperator
                    ToolStripSeparator strip = new ToolStripSeparator();
                    menuEntitiesRoot.DropDown.Items.Add(strip);

                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Name = "menuSearchNavigator";
                    item.Text = _T("m_Navigator");
                    item.Image = GeneralResources.window;
                    item.Click += new System.EventHandler(NavigatorMenuClicked);

                    menuEntitiesRoot.DropDown.Items.Add(item);
                }
            }
            // User had rights but lost them so we have to remove them from menu
            else if (menuEntitiesRoot.DropDown.Items.ContainsKey("menuSearchNavigator"))
            {
                // Remove nav menu
                ToolStripItem nav = menuEntitiesRoot.DropDown.Items["menuSearchNavigator"];
                // Remove seperator above item
                ToolStripItem sep = menuEntitiesRoot.DropDown.Items[menuEntitiesRoot.DropDown.Items.IndexOf(nav) - 1];

                // Remove seperator
                menuEntitiesRoot.DropDown.Items.Remove(sep);
                // Remove menu item
                menuEntitiesRoot.DropDown.Items.Remove(nav);

                // Remove all traces of the menu options
                nav.Dispose();
                sep.Dispose();
            }

            //
            //Rights on export Feature
            //
            menuFileExport.Enabled = Program.FnRights[EUFunctionsEnum.Export, false];
            //Rights on pools
            menuFilePools.Visible = menuFilePools.Enabled = Program.FnRights[EUFunctionsEnum.Export, false];

            //Rights on basket
            if (Program.FnRights[EUFunctionsEnum.Basket, false])
            {
                // Show docks the window first so that it exists in the panel; Hide then keeps it
                // docked but not visible, which leaves the Basket menu able to bring it back.
                _basketWindow.Show(frameworkDockPanel, DockState.DockRightAutoHide);
                if (!UserSettings.ShowBasketAtStartup)
                    _basketWindow.Hide();
                //
                menuWindowsBasket.Enabled = true;
            }
            else
                menuWindowsBasket.Enabled = false;


            //Show checked item window at windows menu level
            if (UserSettings.ShowDetailsAtStartup)
            {
                _seWindow.Show(frameworkDockPanel, DockState.DockRightAutoHide);
            }
            //Show no window at all ==>Disable menu
            else
            {
                // Once disabled, this menu item is not re-enabled anywhere in the code here.
                menuWindowsSEWindow.Enabled = false;
            }

            //initialize the check
            menuWindowsBasket.Checked = !(_basketWindow.IsHidden);
            menuWindowsSEWindow.Checked = !(_seWindow.IsHidden);

            //Set visibility of settings items
            bool bvis = Program.FnRights[EUFunctionsEnum.Settings, false];
            menuSettingsColors.Visible = menuSettingsColumns.Visible = menuSettingsLanguage.Visible = menuSettingsTemplates.Visible = bvis;
            menuSettingsDashboardColumns.Visible = bvis && Program.FnRights[EUFunctionsEnum.DashboardSettingsLevel, false];

            //Set enabled state of print and welcome window
            menuFilePrint.Enabled = Program.FnRights[EUFunctionsEnum.Print, false];
            // The non-short-circuit & still evaluates both operands; the result equals a logical
            // AND of the two.
            menuWindowsWelcome.Enabled = Config.ClientSettings.ShowWelcomeWindow & Program.FnRights[EUFunctionsEnum.DashboardSettingsLevel, false];
        }

        private Login GetLogin(Form parent, bool forceEcas = false)
        {
            if (this.InvokeRequired)
            {
                // The login dialogs have to be shown on the UI thread, so calls from other threads
                // are marshalled through Invoke. GetLoginDelegate must match this signature,
                // including forceEcas.
                return (Login)this.Invoke(new GetLoginDelegate(GetLogin), parent, forceEcas);
            }


            string loginName;
            string pwd = String.Empty;
            string ecasSvcTicket = String.Empty;
            bool fullLicense = true;

            //Get the last user that connect
            loginName = UserSettings.LastLoginName;

            // (1) - Determine license mode

            LicenseMode lic = Messaging.GetLicenseMode();
            if (lic == LicenseMode.InvalidServerLicense)
            {
                ManageMessagingError(new MessagingError(BusinessLayer.Communication.ResponseStatus.Unlicensed, null, _T("m_LICERR_InvalidServerLicense"), 0), 0);
                return null;
            }

            // Notification from launch parameter:
            UseOrbisLicensing = (((int)lic & 1) > 0); // launch senssion to be Oribs licensed
            bool canSwitch = (((int)lic & 2) > 0);      // user may decide for half/full sesssion


            // (2) - Attempt to login

            if (ApplicationArguments.GetArgument("Username") != null)
            {
            	loginName = ApplicationArguments.GetArgument("Username");
				// When only Username is given as an argument, GetArgument may return null for
				// Password; this method passes that value on to Login unchanged.
				pwd = ApplicationArguments.GetArgument("Password");
            }
			else if(!Config.ClientSettings.OverrideAuthentication)
			{
				// Auto mode uses the ECAS dialog only when the caller forces it; otherwise it
				// falls through to the normal login dialog.
				if(Config.ClientSettings.EcasUserMode == TriStateEnum.One || (Config.ClientSettings.EcasUserMode == TriStateEnum.Auto && forceEcas == true))
				{
					EcasLoginDialog dialog = new EcasLoginDialog();
					if(dialog.ShowDialog() == DialogResult.OK)
					{
						// Fetch data
						
						loginName = dialog.UserIdentity.Identity;
						// The desktop ticket value is carried in the password slot, and
						// ecasSvcTicket being filled is what lets Login tell the two paths apart.
						pwd = dialog.DesktopTicket.Value;
						ecasSvcTicket = dialog.EcasServiceTicket;
					}
					else
					{
						menuEntitiesRoot.Visible = false;
						menuRelationsRoot.Visible = false;
						menuSettingsRoot.Visible = false;
						menuFileChangePass.Visible = false;
						menuFileExport.Enabled = false;
						menuFilePools.Enabled = false;
						menuFileProfile.Enabled = false;

						return null;
					}
				}
				else
				{
					// If no user has logged in before, the current Windows account name is used to
					// prefill the dialog.
					if (String.IsNullOrEmpty(loginName)) loginName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
					// When licensing is off, switching is always offered; when it is on, the
					// server bit decides.
					LoginDialog loginDialog = new LoginDialog(loginName, UseOrbisLicensing, UseOrbisLicensing ? canSwitch : true);
					loginDialog.AllowUserChange = true;

					//detect of the user choose to cancel or not the login to the server!
					if (loginDialog.ShowDialog() != DialogResult.OK)
					{
						menuEntitiesRoot.Visible = false;
						menuRelationsRoot.Visible = false;
						menuSettingsRoot.Visible = false;
						menuFileChangePass.Visible = false;
						menuFileExport.Enabled = false;
						menuFilePools.Enabled = false;
						menuFileProfile.Enabled = false;

						return null;
					}

					// Fetch data
					loginName = loginDialog.UserName;
					pwd = loginDialog.Password;	
					fullLicense = loginDialog.FullLicenseRequested;	
				}
			}else{
            	loginName = Config.ClientSettings.OverridenUserLogin;
				pwd = Config.ClientSettings.OverridenUserPassword;  
      		}

			return new Login(loginName, pwd, fullLicense, ecasSvcTicket);
        }

        /// <summary>
        /// This method retries only when the user is already logged in elsewhere. Each time, it
        /// tries to end the other session and then authenticates again. If that disconnect fails,
        /// the loop ends and returns the descriptor from the last attempt, which still carries
        /// UserCurrentlyLoggedIn. The loop runs again as long as the disconnect keeps succeeding
        /// and the error keeps coming back.
        /// </summary>
        private UserDescriptor AuthenticateUser(Login login)
        {
            bool ok = false;
            bool isLocked = false;
            UserDescriptor xdesc = null;

            while (!ok)
            {
                if (isLocked)
                {
                    //UserCurrentlyLoggedIn:  The user is currently logged in!
                    //Ask the user to check that there is no ghost session for this user name
                    //(already connected from somewhere else without this connecting PC having crashed lastly)
                    //In normal situation, it is the 2nd time of this loop, because the ghost session has been removed

                    TraceLog.Append(Severity.Warning, "Ghost session discovered for user {0}", login.LoginName);
                    bool bDiscUser = Messaging.Disconnect(login.LoginName);

                    //If could not clean the ghost session,
                    if (!bDiscUser)
                    {
                        TraceLog.Append(Severity.Severe, "Attempt to unlock user failed!");
                        ok = true;
                    }
                }

                if (!ok)
                {
                    // The third argument is the opposite of FullLicense, so a full-license request
                    // is sent as false.
                    xdesc = Messaging.Authenticate(login.LoginName, login.Password, !login.FullLicense, login.IsEcas);

                    ok = ((xdesc.Error == BusinessLayer.Security.AuthenticationFailErrorCodeEnum.UserCurrentlyLoggedIn) ? false : true);

                    //Error controls
                    isLocked = (xdesc.Error == BusinessLayer.Security.AuthenticationFailErrorCodeEnum.UserCurrentlyLoggedIn);
                }
            }

            return xdesc;
        }

        private void DisconnectUser()
        {
            if (Messaging.UserConnected)
            {
                // Windows are closed before the disconnect and again afterwards, so that anything
                // opened while the settings were being saved is closed too.
                WinLister.CloseAll();

                TraceLog.Append(Severity.Informational, "Disconnecting user {0}", Messaging.UserID.Login);

                bool fDisConnected = false;

                //
                // Save user settings to DB, if supported by the server-side routines.
                //
                if (Messaging.SupportsUserSettings)
                {
                    MessagingError error;
                    TraceLog.Append(Severity.Informational, "Updating DB user settings with file content");
                    Messaging.SettingsData = UserSettings.ToSettingsData(Messaging.SettingsData);
                    // Settings are pushed to the database before Messaging.Disconnect, which needs
                    // the session to still be open.
                    Messaging.SaveUserSettings(out error);

                    if (error.Status != BusinessLayer.Communication.ResponseStatus.OK)
                    {
                        TraceLog.Append(Severity.Severe, "Settings were not saved to database! {0}", error);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Informational, "Overwriting local user settings \"{0}\" with database user settings", UserSettings.FileName);

                        // The local file is replaced with the server's copy only after the save to
                        // the server succeeded.
                        ConfigurationLayer.Settings configuration = Config.SettingsConverter.FromSettingsData(Messaging.SettingsData);
                        if (!String.IsNullOrEmpty(UserSettings.FileName))
                        {
                            try
                            {
                                configuration.SaveAs(UserSettings.FileName, true);
                            }
                            catch (Exception e)
                            {
                                TraceLog.Append(Severity.Severe, "Failed to save local copy of server settings into {0}", UserSettings.FileName);
                                TraceLog.Append(Severity.Severe, e);
                            }
                        }
                        else
                        {
                            // We do not have a designated file
                            TraceLog.Append(Severity.Warning, "Failed to save user serrings file, not initialized!");
                        }

                    }

                }


                try
                {
                    fDisConnected = Messaging.Disconnect();
                }
                catch (Com.Sydevan.GET.Exceptions.MessagingException mex)
                {
                    TraceLog.Append(Severity.Severe, "Failure when disconnecting");
                    TraceLog.Append(Severity.Severe, mex);
                    fDisConnected = false;
                }



                if (!fDisConnected)
                {
                    GETMessageBox.Show(_T("m_FailedToDisconnect"), null, false);
                    // If disconnecting fails, the method returns early and every menu is left in
                    // its connected state.
                    return;
                }

                DisconnectRemoveUploadWindows();
                DisconnectRemoveExAnteUploadWindows();

                //Disable buttons

                //... Data Upload Main Menu entry
                menuDataUpload.Visible = false;

                //disable all the EU controls
                menuEntitiesRoot.Visible = menuRelationsRoot.Visible = menuSettingsRoot.Visible = menuFileChangePass.Visible = false;
                menuFileExport.Enabled = menuFilePools.Enabled = menuFileProfile.Enabled = false;

                menuCMRoot.Visible = false;
                menuDashboardRoot.Visible = false;
                menuHistoryRoot.Visible = false;
                menuExAnteRoot.Visible = false;

                //Menu transfer fichier
                expNavigate.Visible = false;


                // Menu Tools
                menuToolsRoot.Visible = false;



                expDetails.BO = null;

                menuFileAuthenticate.Text = _T("m_MenuAuthenticate");
                menuFileAuthenticateEcas.Text = _T("m_MenuAuthenticateEcas");
                stripConnection.Image = GeneralResources.connected_fail;
                stripStatus.Text = _T("m_Disconnected");

                //Close open windows
                WinLister.CloseAll();

                //Empty the basket and the details window on disconnect
                if (_basketWindow != null) _basketWindow.Clear();
                if (_seWindow != null) _seWindow.Entity = null;

                // Remove the user application name
                string currentTitle = this.Text;
                // The part of the title from " (" onwards holds the user or application name; only
                // the text before its first occurrence is kept.
                if (currentTitle.IndexOf(" (") >= 0)
                    this.Text = currentTitle.Substring(0, currentTitle.IndexOf(" ("));
            }
            else
            {
                TraceLog.Append(Severity.Informational, "User is disconnected - closing");
            }
        }
        #endregion


        private void ChangeUserPassword(bool nocancel)
        {
            ChangePwdDialog dial = new ChangePwdDialog(Messaging.UserID.Login, Messaging.Descriptor);
            // The property is set directly from the argument despite its name; callers decide
            // whether cancelling is allowed.
            dial.CancelButtonEnabled = nocancel;

            // The dialog is shown again after each rule or server rejection, until the change
            // succeeds, the user cancels, or the command returns no descriptor.
            while (dial.ShowDialog(this) == DialogResult.OK)
            {
                //check if the new password respect the rules
                if (!Messaging.Descriptor.Profile.PasswordMatchesRule(dial.NewPassword))
                {
                    //localize the rule text
                    string pwdRule = this.PasswordPolicyAsText(Messaging.Descriptor.Profile.PasswordFormatPolicy);

                    //message box with the details
                    GETMessageBox.Show(_T("m_PasswordCheck"), 
                        String.Format("{0}\n\n{1}", _T("m_PasswordDoNotMatchRule"), pwdRule), 
                        MessageBoxButtons.OK, MessageBoxIcon.Information, null, false);
                }
                else
                {
                    //Construct a command
                    string cmd = string.Format("SETPWD;{0};{1}", Messaging.UserID._stod(dial.OldPassword), Messaging.UserID._stod(dial.NewPassword));
                    UserDescriptor xdesc = null;

                    try
                    {
                        xdesc = Messaging.ExecuteCommand(cmd);
                    }
                    catch (Com.Sydevan.GET.Exceptions.MessagingException mex)
                    {
                        ErrorDialog.ShowException(this,mex,Severity.Warning);
                    }

                    // A messaging exception leaves xdesc null, so the method returns after the
                    // error dialog instead of showing the dialog again.
                    if (xdesc == null)
                        return;

                    //Verify that the command is succesful
                    if (xdesc.Succeeded)
                    {
                        GETMessageBox.Show(_T("m_ChangePassword"), _T("m_PasswordChanged"), MessageBoxButtons.OK, MessageBoxIcon.Information, null, false);
                        return;
                    }
                    else
                    {
                        string errcode = xdesc.CommandError;
                        if (!String.IsNullOrEmpty(errcode))
                        {
                            // The message key is built from the command and error code, in the
                            // form m_Cmd_<command>_<error>.
                            string msg = String.Format("m_Cmd_{0}_{1}", xdesc.Command, xdesc.CommandError);
                            GETMessageBox.Show(_T("m_ChangePassword"), _T(msg), MessageBoxButtons.OK, MessageBoxIcon.Warning, null, false);
                            dial.ResetPasswordFields();
                        }
                        else
                        {
                            GETMessageBox.Show(_T("m_ChangePassword"), _T("m_PasswordNotChanged"), MessageBoxButtons.OK, MessageBoxIcon.Warning, null, false);
                        }
                    }
                } // End new password rule check
            }
        }


        private string PasswordPolicyAsText(PasswordPolicy pol)
        {
            //used when no password policy is available
            if (pol == null)
            {
                return _T("m_NoPasswordRules");
            }

            StringBuilder resultbuilder = new StringBuilder();
            resultbuilder.AppendFormat(_T("m_PasswordMinChars"), pol.MinimalLength);
            resultbuilder.AppendLine();
            resultbuilder.AppendFormat(_T("m_PasswordMaxChars"), pol.MaximalLength);
            resultbuilder.AppendLine();
            if (pol.MustContainLowerCaseLetters) resultbuilder.AppendLine(_T("m_PasswordMustContainLower"));
            if (pol.MustContainUpperCaseLetters) resultbuilder.AppendLine(_T("m_PasswordMustContainUpper"));
            if (pol.MustContainNumerics) resultbuilder.AppendLine(_T("m_PasswordMustContainNumbers"));
            if (pol.MustContainAtLeastOneOf != null)
            {
                // The character array is turned into a string for display, so an empty array gives
                // an empty string.
                string mustincl = new string(pol.MustContainAtLeastOneOf);
                resultbuilder.AppendFormat(_T("m_PasswordMustContainOneOf"), mustincl);
            }
            // The previous line has no AppendLine after it, so the "one of" text and the
            // illegal-characters text are written on one line.
            resultbuilder.AppendFormat(_T("m_PasswordCannotContain"), pol.IllegalCharactersInPassword);

            return resultbuilder.ToString();
        }

        private void BuildTrayMenu(ContextMenuStrip strip)
        {
            ToolStripMenuItem headeritem = new ToolStripMenuItem(
                _T("m_ShowHideWindow"));
            // ShowHideMainWindow looks up this item by name, so the name must stay the same.
            headeritem.Name = "menuTrayShowHide";
            // Checked starts as true because the window is visible when the tray menu is built.
            headeritem.Checked = true;
            headeritem.Click += new EventHandler(OnShowHideInTray);
            strip.Items.Add(headeritem);

            strip.Items.Add(new ToolStripSeparator());

            headeritem = new ToolStripMenuItem(_T("m_Quit"));
            headeritem.Font = new Font(headeritem.Font, FontStyle.Bold);
            headeritem.Click += new EventHandler(OnTrayExit);
            strip.Items.Add(headeritem);

        }

        private void OnTrayDoubleClick(object sender, EventArgs e)
        {
            ShowHideMainWindow();
        }
        private void OnTrayExit(object sender, EventArgs e)
        {
            this.Close();
        }
        private void OnShowHideInTray(object sender, EventArgs e)
        {
            ShowHideMainWindow();
        }

        private void ShowHideMainWindow()
        {
            Visible = !Visible;
            // This assumes the notify icon's strip is the one built by BuildTrayMenu; a missing
            // item would cause a NullReferenceException here.
            ToolStripMenuItem item = frameworkNotifyIcon.ContextMenuStrip.Items["menuTrayShowHide"] as ToolStripMenuItem;
            item.Checked = Visible;
        }


        /// <summary>
        /// Each call adds one item per entity type without clearing the dropdown first, so calling
        /// it twice creates duplicate items.
        /// </summary>
        private void InitPoolsMenu()
        {
            // The menu is built again at each sign-in, in place of the last one's.
            menuFilePools.DropDownItems.Clear();
            foreach (BusinessLayer.Dictionary.BOEntityDef bo in BusinessLayer.Dictionary.BODictionary.EntityTypes)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = String.Format(_T("m_EntityPool"), _T("m_entity_" + bo.Name + "_p"));
                // The click handler reads the entity definition from Tag to know which pool to
                // create.
                item.Tag = bo;
                item.Click += new EventHandler(menuCreatePool_Clicked);
                item.Image = menuFilePools.Image;
                menuFilePools.DropDown.Items.Add(item);
            }
        }

    }
}
