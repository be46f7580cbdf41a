/*
 * Extends the main form with its notification, update, wait-window and window-tracking behaviour.
 * Server notifications arrive through OnNotificationreceivedFromDataResponse and are cloned and
 * queued once in pendingNotifs under a lock. They are then shown as a ticker rebuilt from the
 * whole queue and as a toast, with ShowNotification moving itself onto the UI thread. The
 * notifications dialog and a restart button lead to AutoRestartApplication, which closes every
 * tracked window before restarting. CheckForUpdates compares the client version and last applied
 * patch with what Messaging reports, and hands the chosen release to an external updater process.
 * The wait window is shared state: counted calls keep it open until the last close, and the
 * controls it disables are remembered so they can be re-enabled.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using Com.BelroNex.Helpers;
using Com.Sydevan.Utilities;
using XPExplorerBar;
using WeifenLuo.WinFormsUI.Docking;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;


using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends;
using Com.Sydevan.GET.ClientApp.Extensions;
using System.Reflection;
using Com.Sydevan.GET.ClientApp.Controls.Expandos;

#endregion

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Application main form (unvisible).
    /// Contains MDI parent
    /// </summary>
    public sealed partial class FrameworkWindow : Form
    {

		#region Context task actions
		/// <summary>
		/// Opens one ex-ante transfer window per selected object, passing the object's file ID. The
		/// selection must be a non-empty list whose type is exactly the ex-ante entity type named
		/// in the messaging settings. Each failed check logs a warning or returns silently, and no
		/// window opens.
		/// </summary>
		private void ContextTaskFileDetails(
			string wndName,
			Com.Sydevan.GET.BusinessLayer.BusinessObjects.BOList items,
			string parms,
			WeifenLuo.WinFormsUI.Docking.DockPanel targetPanel)
		{
			if (items == null ||
				items.Count == 0 ||
				items.Type == null)
			{
				return;
			}

			// The ex-ante definition is compared by reference with items.Type below, so the list
			// must carry the same BODef instance the dictionary returns.
			Com.Sydevan.GET.BusinessLayer.Dictionary.BODef exanteBODef = Com.Sydevan.GET.BusinessLayer.Dictionary.BODictionary.GetBODef(
				MessagingSettings.EC_ExAnteEntityName
				);
			if (exanteBODef == null)
			{
				TraceLog.Append(Severity.WARNING, "No Exante entity type defined in messaging settings!");
				return;
			}
			else if (exanteBODef != items.Type)
			{
				TraceLog.Append(Severity.WARNING, "ExAnte type {0} doesn't match with passed type {1}",
												exanteBODef.Name, items.Type.Name);
				return;
			}

			// The property named in the settings links an ex-ante object to its file. If the
			// definition lacks it, no ID can be read, so the method stops here.
			string fileIdName = MessagingSettings.EC_ExAnteEntityFileID;
			if (!exanteBODef.Properties.ContainsKey(fileIdName))
			{
				TraceLog.Append(Severity.WARNING, "ExanteType {0} doesn't contain property {1} used for ID bridging", exanteBODef.Name, fileIdName);
				return;
			}
			Com.Sydevan.GET.BusinessLayer.Dictionary.BOPropertyDef fileProp = exanteBODef.Properties[fileIdName];

			// Messaging.LoadBOs is called with the whole list and the file property before any
			// object's value is read in the loop.
			Messaging.LoadBOs(items, fileProp);
			foreach (Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO exanteObj in items)
			{
				// An object without a value for the file property still gets a window, opened with
				// a null ID. For example, three selected objects give three calls, even if only
				// two of them have a file ID.
				int? fileId = exanteObj.HasPropertyValue(fileProp) ? (int?)exanteObj[fileProp] : null;
				ShowExanteTransferWindow(fileId);
			}
		}
		#endregion //Context task actions

        #region  Message management
        /// <summary>
        /// Shorthand for a warning box with the translated generic error title.
        /// </summary>
        public void ManageStandardError(string message)
		{
			ManageStandardError(_T("m_Error"), message, MessageBoxIcon.Warning);
		}

		public void ManageStandardError(string title, string message, MessageBoxIcon icon)
		{
			// Every standard error is logged before the box blocks, so the trace keeps the message
			// even if the user never reads it.
			TraceLog.Append(Severity.WARNING, string.Format("Standard error message shown: {0}", message));
			GETMessageBox.Show(title, message, MessageBoxButtons.OK, icon);
		}

		/// <summary>
		/// Delegates to the shared static handler in GETWindow, so this form and the document
		/// windows report messaging errors the same way. recordCount defaults to 0.
		/// </summary>
		public void ManageMessagingError(MessagingError error, int recordCount = 0)
		{
			GETWindow.ManageMessagingErrorStatic(this, error, recordCount);
		}

		/// <summary>
		/// Program.ProcessKnownExceptions gets the first chance. Only exceptions it does not handle
		/// reach the user, as a full report or as a one-line summary depending on
		/// UserSettings.ShowExceptionReports.
		/// </summary>
		private void ManageExceptionDialog(Exception ex)
		{
			if (!Program.ProcessKnownExceptions(ex))
			{
				if (UserSettings.ShowExceptionReports)
				{
					ErrorDialog.ShowException(this, ex, Severity.ERROR);
				}
				else
				{
					// Shows a summary of the exception
					GETMessageBox.Show(
						_T("m_KnownExceptionTitle"),
						string.Format(_T("m_AnExceptionOccured"), ex.GetType().Name, ex.Message),
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
				}
			}
		}
		#endregion //Message management

        #region Notifications

		/// <summary>
		/// Exposes the same queue instance that AppendNotification fills, not a copy. It is null
		/// until the first notification has been appended.
		/// </summary>
		public Queue<Notification> PendingNotifications { get { return pendingNotifs; } }

		/// <summary>
		/// Context notifications are dropped while the client works at the anonymous access level.
		/// Every other notification type is queued and shown.
		/// </summary>
		private void OnNotificationreceivedFromDataResponse(object sender, NotificationEventArgs e)
		{
			TraceLog.Append(Severity.MESSAGE, "Notification received from server ({1}): {0}", e.Notification.Title, e.Notification.NotificationType);
			if (e.Notification.NotificationType == NotificationType.Context &&
				Messaging.Descriptor.AccessLevel == DataAccessLevel.Anonymous)
			{ // when client is in anonymous mode, do not display context notifications
			}
			else
			{
				AppendNotification(e.Notification);
			}
		}

		/// <summary>
		/// Queues a clone of the notification and shows it only if an equal one is not already
		/// queued, so a notification the server repeats is neither queued nor shown twice. Equality
		/// is whatever Notification's Equals defines, which Queue.Contains uses.
		/// </summary>
		private void AppendNotification(Notification notif)
		{
			if (pendingNotifs == null)
			{
				pendingNotifs = new Queue<Notification>(10);
			}
			// The clone is what gets queued and shown, so later changes to the event's
			// notification object do not reach the queue.
			Notification notifClone = notif.Clone();
			bool isNew;
			// Locked as ReinitTicker locks it to read the queue on the UI thread; the lock is let
			// go before ShowNotification waits for that thread.
			lock (pendingNotifs)
			{
				isNew = !pendingNotifs.Contains(notifClone);
				if (isNew)
					pendingNotifs.Enqueue(notifClone);
			}
			if (isNew)
			{
				ShowNotification(
					NotificationImage(notifClone.NotificationType),
					_T(notifClone.Title),
					_T(notifClone.Text),
					(notifClone.NotificationType == NotificationType.Context)
				);
			}
		}

        /// <summary>
        /// Accepts a notification text and icon to be shown to the user
        /// </summary>
        /// <param name="text"></param>
        /// <param name="img"></param>
        public void ShowNotification(Image img, string caption, string text, bool showRestart)
		{
			// Invoke is synchronous: a background caller blocks until the UI thread has run this
			// method.
			if (InvokeRequired)
			{
				Invoke(new ShowNotificationDelegate(ShowNotification), img, caption, text, showRestart);
				return;
			}

			// The ticker is rebuilt from the whole queue, not just this notification, so it always
			// lists every pending notification.
			if (UserSettings.ShowNotificationsTicker)
			{
				ReinitTicker();
			}
			// Button captions are passed through translation while alertTranslated is false.
			if (!alertTranslated)
			{
				btnRestartClient.Text = _T(btnRestartClient.Text);
				btnShowNotifications.Text = _T(btnShowNotifications.Text);
			}
			if (UserSettings.ShowNotificationsToast)
			{
				radAlert.ContentImage = img;
				radAlert.CaptionText = _T(caption);
				radAlert.ContentText = _T(text);
				// The restart button is visible only for Context notifications. AppendNotification
				// passes true for that type alone.
				btnRestartClient.Visibility = showRestart ? ElementVisibility.Visible : ElementVisibility.Hidden;
				radAlert.Show();
			}
		}

		/// <summary>
		/// Clears the ticker and adds one entry per queued notification, keyed by title and
		/// coloured by type. Newlines in the text become two spaces, so each entry stays on one
		/// line.
		/// </summary>
		private void ReinitTicker()
		{
			ticker.ResetTexts();
			lock (pendingNotifs)
			{
				foreach (Notification notif in pendingNotifs)
				{
					ticker.AddText(
						notif.Title,
						string.Format("{0} - {1}", _T(notif.Title), _T(notif.Text).Replace("\n", "  ")),
						NotificationColor(notif.NotificationType)
					);
				}
			}
			ticker.Show();
		}

		/// <summary>
		/// Builds the type-to-icon map on first use and keeps it in a static field for all later
		/// calls. A type with no entry, or a type added to the enum later, yields a null image.
		/// </summary>
		internal static Image NotificationImage(NotificationType notificationType)
		{
			if (notificationIcons == null)
			{
				notificationIcons = new Dictionary<NotificationType, Image>();
				notificationIcons.Add(NotificationType.Warning, SystemIcons.Warning.Redim16());
				notificationIcons.Add(NotificationType.SystemError, SystemIcons.Information.Redim16());
				notificationIcons.Add(NotificationType.UserWarning, SystemIcons.Information.Redim16());
				notificationIcons.Add(NotificationType.Permission, SystemIcons.Shield.Redim16());
				notificationIcons.Add(NotificationType.Context, SystemIcons.Question.Redim16());
			}

			Image icon = null;
			if (notificationIcons.ContainsKey(notificationType))
			{
				icon = notificationIcons[notificationType];
			}
			return icon;
		}

        /// <summary>
        /// SystemError has no case, so it falls through to black along with any other unlisted
        /// type.
        /// </summary>
        internal static System.Drawing.Color NotificationColor(NotificationType type)
        {
            switch (type)
            {
                case NotificationType.Permission: return System.Drawing.Color.Blue;
                case NotificationType.UserWarning: return System.Drawing.Color.Green;
                case NotificationType.Context: return System.Drawing.Color.Firebrick;
                case NotificationType.Warning: return System.Drawing.Color.Orange;
                default: return System.Drawing.Color.Black;
            }
        }

		#region Notification events

		private void btnRestartClient_Click(object sender, EventArgs e)
		{
			AutoRestartApplication();
		}

		private void ticker_DoubleClick(object sender, EventArgs e)
		{
			ShowNotificationsWindow();
		}
		/// <summary>
		/// Takes the same lock as AppendNotification and ReinitTicker, so a clear cannot interleave
		/// with an enqueue or with the ticker reading the queue.
		/// </summary>
		internal void ClearNotifications()
		{
			lock (PendingNotifications)
			{
				PendingNotifications.Clear();
			}
		}
		#endregion //Notification events

		private void btnShowNotifications_Click(object sender, EventArgs e)
		{
			ShowNotificationsWindow();
		}

		/// <summary>
		/// With nothing queued, an information box is shown and the dialog is not opened. A dialog
		/// result of Abort is treated as a restart request; any other result just hides the ticker.
		/// </summary>
		private void ShowNotificationsWindow()
		{
			if (PendingNotifications == null ||
				PendingNotifications.Count == 0)
			{
				GETMessageBox.Show(
					_T("m_NotificationsTitle"),
					_T("m_NoNotificationAvailable"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return;
			}

			NotificationsDialog dlgNotif = new NotificationsDialog();
			dlgNotif.StartPosition = FormStartPosition.CenterParent;
			DialogResult result = dlgNotif.ShowDialog(this);
			// Notification dialog return results
			if (result == DialogResult.Abort)
			{
				AutoRestartApplication();
			}
			else
			{
				HideTicker();
			}
		}

		/// <summary>
		/// Restart waits until every window tracked by WinLister has closed. It polls every 150 ms
		/// and handles the window messages meanwhile, so a window that refused to close can still
		/// be closed by the user; a restart asked again meanwhile is the one already waiting.
		/// </summary>
		private void AutoRestartApplication()
		{
			if (restartWaiting)
				return;
			restartWaiting = true;
			//perform close
			MenuCloseAllwindowsClicked(this, new EventArgs());
			// wait close: the messages that finish closing the windows are handled meanwhile
			while (WinLister.Count > 0)
			{
				Application.DoEvents();
				Thread.Sleep(150);
			}
			// perform restart
			Application.Restart();
			restartWaiting = false;
		}

		/// <summary>
		/// True only while AutoRestartApplication waits for windows to close. Application.DoEvents
		/// in that loop can dispatch another restart click, and this flag makes that second call
		/// return at once.
		/// </summary>
		private bool restartWaiting;

		private bool NotificationsMenuEnabled { get { return menuWindowsNotifications.Enabled; } set { menuWindowsNotifications.Enabled = value; } }
		private void menuWindowsNotifications_Click(object sender, EventArgs e)
		{
			ShowNotificationsWindow();
		}

		private void stripNotifications_Click(object sender, EventArgs e)
		{
			ShowNotificationsWindow();
		}

		private void HideTicker()
		{
			ticker.Visible = false;
		}
		#endregion

		/// <summary>
		/// Raised by every set of ShowTaskPane, even when the value does not change.
		/// </summary>
		private event EventHandler TaskPaneVisibilityChanged;
		private void menuWindowsTaskPane_Click(object sender, EventArgs e)
		{
			ShowTaskPane = !ShowTaskPane;
		}

		/// <summary>
		/// Visibility is stored only as the pane width: zero means hidden. Setting true restores
		/// taskPanelWidth, so any other width counts as shown.
		/// </summary>
		private bool ShowTaskPane
		{
			get
			{
				bool bHide = tskMain.Width == 0;
				return !bHide;
			}

			set
			{
				tskMain.Width = value ? taskPanelWidth : 0;
				if (TaskPaneVisibilityChanged != null)
				{
					TaskPaneVisibilityChanged(this, new EventArgs());
				}
			}
		}

		private void OnTaskPaneShown(object sender, EventArgs e)
		{
			menuWindowsTaskPane.Checked = ShowTaskPane;
		}

		private void tskMain_ExpandoAdded(object sender, XPExplorerBar.ExpandoEventArgs e)
		{
			ExpandoDraw.SetExpandoGETStyle(e.Expando);
		}

		/// <summary>
		/// The clicked node's Tag is used as the function name for case management, with an empty
		/// object list. For example, a Tag of "Search" gives parms "fn=Search". A non-string Tag
		/// becomes a null fn and gives "fn=".
		/// </summary>
		private void treeNavigate_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node.Tag == null) return;

			string fn = e.Node.Tag as string;
			string filter = null;
			string parms;
            if (!string.IsNullOrEmpty(filter))
			{
				parms = string.Format("fn={0};filter={1}", fn, filter);
			}
			else
			{
				parms = string.Format("fn={0}", fn);
			}
			ContextTaskSendToCaseManagement(null, new BOList(), parms, frameworkDockPanel, null);
		}

		//AUTO-UPDATE
		private void CheckForUpdates(bool frommenu)
		{
			// Does nothing unless auto-update is enabled in the user settings. A server that does
			// not allow client updates gets only a balloon tip.
			if (!UserSettings.EnableAutoUpdate) return;
			TraceLog.Append(Severity.MESSAGE, "Checking for updates");
			if (!Messaging.AllowClientUpdates)
			{
				frameworkNotifyIcon.ShowBalloonTip(
					2000,
				_T("m_AutoUpdate"),
				_T("m_UpdateNotSupported"),
				ToolTipIcon.Info
					);
				return;
			}
			Version clientVer = new Version(Application.ProductVersion);
			if (clientVer == null)
			{
				clientVer = Assembly.GetEntryAssembly().GetName().Version;
			}
			TraceLog.Append(Severity.MESSAGE, "Checking update patches for version {0}", clientVer);
			ReleaseDescriptor remote = Messaging.GetLatestPatchForRelease(clientVer);
			if (remote == null)
			{
				remote = Messaging.GetLatestRelease();
			}
			else if (remote.PatchNumber <= UserSettings.LastPatchNumber)
			{
				remote = Messaging.GetLatestRelease();
			}
			if (remote == null)
			{
				if (frommenu)
				{
					GETMessageBox.Show(
						_T("m_AutoUpdate"),
						_T("m_NoUpdateAvailable"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information
						);
				}
				else
				{
					frameworkNotifyIcon.ShowBalloonTip(
						2000,
						_T("m_AutoUpdate"),
						_T("m_NoUpdateAvailable"),
						ToolTipIcon.Info
						);
				}
				TraceLog.Append(Severity.MESSAGE, "Updater script returned nothing");
			}
			else if (remote.Version > clientVer ||
				(remote.Version == clientVer && remote.PatchNumber > UserSettings.LastPatchNumber))
			{
				string ver = remote.Version.ToString();
				if (remote.PatchNumber > 0)
				{
					ver += string.Format(" patch {0}", remote.PatchNumber);
				}
				string msg = string.Format(_T("m_UpdateAvailable"), ver);
				DialogResult dlg = GETMessageBox.Show(
					_T("m_AutoUpdate"),
					msg,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question
				);
				if (dlg == System.Windows.Forms.DialogResult.Yes)
				{
					PerformUpdate(remote);
				}
			}
			else
			{
				if (frommenu)
				{
					GETMessageBox.Show(
						_T("m_AutoUpdate"),
						_T("m_NoUpdateAvailable"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information
					);
				}
				TraceLog.Append(Severity.MESSAGE, "No update available");
			}
		}

		private void PerformUpdate(ReleaseDescriptor desc)
		{
			// A null script URL ends the update with no message.
			string sUrl = Messaging.GetUpdaterScriptURL(desc.Version, desc.PatchNumber);
			if (sUrl != null)
			{

				// The relative path is checked against the current working directory. If the
				// updater is missing, the patch number is not recorded.
				if (System.IO.File.Exists("Updater.exe"))
				{
					// The patch number is saved before the updater starts, so the next check
					// compares remote patches against it.
					UserSettings.LastPatchNumber = desc.PatchNumber;
            	    UserSettings.Save();
                
					ProcessStartInfo startInfo = new ProcessStartInfo();
					// The updater receives the script URL first, followed by the client's own
					// start-up arguments when there are any.
					startInfo.Arguments = sUrl;
					if (ApplicationArguments.Count > 0)
					{
						startInfo.Arguments += string.Format(" {0}", ApplicationArguments.ArgumentString);
					}

					startInfo.FileName = "Updater.exe";
					TraceLog.Append(Severity.MESSAGE, "Starting updater agent");
					Process.Start(startInfo);
				}
				else
				{
					GETMessageBox.Show(
						_T("m_AutoUpdate"),
						_T("m_UpdaterFailed"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
					);
				}

			}

		}

		/// <summary>
		/// Each call adds another subscription to every event, so calling it twice would run each
		/// handler twice.
		/// </summary>
		private void InitMessagingEvents()
		{
			Messaging.UserIsConnected += new EventHandler<MessagingEventArgs>(OnUserConnected);
            Messaging.UserIsDisconnected += new EventHandler<MessagingEventArgs>(OnUserDisconnected);
            Messaging.UserConnectionFailed += new EventHandler<MessagingEventArgs>(OnUserConnectionFailure);
			Messaging.ErrorHappened += new EventHandler<MessagingErrorEventArgs>(OnMessagingErrorHappened);
		}

		/// <summary>
		/// Errors that carry an exception go through the exception dialog path. Plain messages get
		/// an information box with the translated messaging warning.
		/// </summary>
		private void OnMessagingErrorHappened(object sender, MessagingErrorEventArgs e)
		{
			if (e.HasException)
			{
				ManageExceptionDialog(e.Exception);
			}
			else
			{
				GETMessageBox.Show(
					_T("m_MessagingWarningTitle"),
					string.Format(_T("m_MessagingWarningContent"), e.Message),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);
			}
		}

		/// <summary>
		/// Shows the wait window
		/// </summary>
		/// <param name="disableContent">Locks the window while wait window visible</param>
		protected void ShowWaitWindow(bool disableContent = true)
		{
			// One wait window is created lazily and reused until CloseWaitWindow disposes of the
			// reference.
			if (waitWnd == null)
			{
				waitWnd = new WaitWindow();
			}


			// disable the application other forms and controls
			if (disableContent && Controls != null && Controls.Count > 0 && controlListEnabled.Count == 0)
			{
				// Only the form's direct child controls that are enabled now are disabled and
				// recorded. The empty-list check keeps a nested call from recording controls an
				// outer call already disabled, so the matching close re-enables exactly the
				// original set.
				var controlListToBeDisabled = from Control c in Controls where c.Enabled select c;
				if (controlListToBeDisabled.Any())
				{
					var controls = controlListToBeDisabled.ToList();
					controls.BatchExecute(c => { c.Enabled = false; });
					controlListEnabled.AddRange(controls);
				}
			}
			// Do not show again
			if (!waitWnd.Visible)
			{
				waitWnd.Show(this);
			}
			// Pumps pending messages so the wait window and the disabled state paint before the
			// caller starts its blocking work.
			Application.DoEvents();
		}

		/// <summary>
		/// Resets the Show/Close wait window counter to zero.
		/// Should only be used in case of emergency (such as application closure)
		/// </summary>
		protected void ResetShowWaitWindowNumber()
		{
			waitWndCount = 0;
		}

		/// <summary>
		/// Shows the wait window
		/// </summary>
		/// <param name="disableContent">should the content be hidden</param>
		/// <param name="message">the message to display</param>
		protected void ShowWaitWindow(string message, bool disableContent = true)
		{
			// The message is set before ShowWaitWindow runs, so an already visible window just
			// changes its text.
			if (waitWnd == null)
			{
				waitWnd = new WaitWindow();
			}
			waitWnd.Message = message;
			ShowWaitWindow(disableContent);
		}

		/// <summary>
		/// Shows the hourglass cursor
		/// </summary>
		protected void ShowWaitWindowWithCountingEvents()
		{
			lock (lockObject)
			{
				// Each counted show must be paired with CloseWaitWindowWithCountingEvents. The
				// window stays up until the count drops back to zero.
				waitWndCount++;
				ShowWaitWindow(true);
			}
		}


		/// <summary>
		/// Shows the hourglass cursor and a specific message
		/// </summary>
		/// <param name="message">the message to be displayed in the hourglass</param>
		protected void ShowWaitWindowWithCountingEvents(string message)
		{
			lock (lockObject)
			{
				waitWndCount++;
				ShowWaitWindow(message, true);
			}
		}

		protected void UpdateWaitMessage(string message)
		{
			if (waitWnd != null)
			{
				waitWnd.Message = message;
			}
		}

		/// <summary>
		/// Closes the window without regard to the counter and restores every control recorded by
		/// ShowWaitWindow. A second call finds no window and does nothing.
		/// </summary>
		protected void CloseWaitWindow()
		{
			if (waitWnd != null)
			{
				waitWnd.Close();
				waitWnd = null;
				if (controlListEnabled.Count > 0)
				{
					controlListEnabled.BatchExecute(c => { c.Enabled = true; });

					controlListEnabled.Clear();
				}
			}
		}


		/// <summary>
		/// Close the hourglass cursor
		/// </summary>
		protected void CloseWaitWindowWithCountingEvents()
		{
			lock (lockObject)
			{
				// The count never goes below zero. For example, two counted shows followed by one
				// close leave the count at 1 and the window open; the second close brings it to 0
				// and closes it.
				if (waitWndCount > 0)
				{
					waitWndCount--;
				}
				if (waitWndCount == 0)
				{
					CloseWaitWindow();
				}
			}
		}

		#region Cursor Blinking
		public void BlinkCursor(Cursor cursor, int times)
		{
			BlinkCursor(this, cursor, times);
		}

		/// <summary>
		/// Blocks the calling thread while it alternates the given cursor and the default one. For
		/// example, times = 3 takes 3 × 50 ms + 2 × 150 ms = 450 ms, since there is no pause after
		/// the last flash. A value of zero or less does nothing.
		/// </summary>
		public static void BlinkCursor(Form form, Cursor cursor, int times)
		{
			if (form == null)
			{
				throw new ArgumentNullException("form");
			}
			while (times > 0)
			{
				form.Cursor = cursor;
				Thread.Sleep(50);
				form.Cursor = Cursors.Default;
				if (--times > 0) Thread.Sleep(150);
			}
		}
		#endregion

        #region WinLister timed events

        /// <summary>
        /// Any change in the tracked window list rebuilds the Windows menu.
        /// </summary>
        private void WinLister_evtContentChanged(object sender, EventArgs e)
		{
			UpdateWindowsMenu();
		}

		private void WinLister_evtFormActivated(object sender, FormEventArgs e)
		{
			// Window selection menu items update
			int firstform = menuToolsRoot.DropDown.Items.IndexOf(menuWindowsSeparator) + 1;
			if (menuToolsRoot.DropDown.Items.Count > firstform)
			{
				for (int n = firstform; n < menuToolsRoot.DropDown.Items.Count; n++)
				{
					ToolStripMenuItem item = (ToolStripMenuItem)menuToolsRoot.DropDown.Items[n];
					Form form = (Form)item.Tag;
					item.Image = form == WinLister.ActiveForm ? GeneralResources.window_active : GeneralResources.window;
				}
			}


			//Expando update
			if (sender is IExpandoProvider)
			{
				List<Expando> toBeRemoved = new List<Expando>();
				List<Expando> toBeAdded;

				// Every expando tagged with a provider is removed, whichever window supplied it,
				// and the activated window's mergeable expandos are added and tagged with it.
				// Expandos with other tags stay in the pane.
				toBeAdded = new List<Expando>((sender as IExpandoProvider).MergableExpandos);

				foreach (Expando exp in tskMain.Expandos)
				{
					if (exp.Tag is IExpandoProvider)
					{
						toBeRemoved.Add(exp);
					}
				}

				foreach (Expando exp in toBeRemoved)
					tskMain.Expandos.Remove(exp);

				foreach (Expando exp in toBeAdded)
				{
					tskMain.Expandos.Add(exp);
					exp.Tag = sender;
				}
			}


			// Legend Dialog
			if (sender is GenericGraphWindow &&
			LegendWindow != null &&
			LegendWindow.Visible)
			{
				GenericGraphWindow ggwnd = sender as GenericGraphWindow;
				List<ILegendTabPage> tabPages = new List<ILegendTabPage>(LegendWindow.GetTabPages(ggwnd));
				if (tabPages.Count >= 1)
				{
					ILegendTabPage tabPage = tabPages[0];
					LegendWindow.ActivateTabPage(tabPage);
				}
			}
		}
        #endregion

        #region Translation shortcuts
        /// <summary>
        /// Returns the text associated to the key in the current language
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string _T(string key)
		{
			// Static so static members such as the notification helpers can translate too.
			return TranslationDictionary.TranslateKey(key);
		}
		#endregion

		#region Parse Profession Lists

		/// <summary>Return a list of string witch containt all available Profession</summary>
		private List<string> _opIdList
		{
			// Returns null when messaging is not initialized, an empty list when the server
			// returns no values, and otherwise the distinct non-empty OPID values of the default
			// project entity.
			get
			{
				if (!Messaging.IsInitialized) return null;

				var defprojectbodef = BODictionary.GetEntityDef(
					ClientApp.Config.MessagingSettings.DefaultProjectEntityName
					);
				var fields = new[]
						{
							defprojectbodef.Properties["OPID"],
						};
				MessagingError error = null;
				// Only the first field, OPID, is queried, and the error returned through the out
				// parameter is not examined.
				var data = Messaging.GetDistinctPropertyValues(defprojectbodef, fields.ToList().FirstOrDefault(), out error);
				return data == null || !data.ToList().Any()
				       ? new List<string>()
				       : data.ToList().Where(x => !String.IsNullOrEmpty(x)).ToList();
            }
		}
		#endregion
	}
}
