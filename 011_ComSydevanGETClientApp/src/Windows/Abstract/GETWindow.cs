using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Com.Sydevan.GET.ClientApp.Windows.Abstract
{
	using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
    using Com.Sydevan.GET.BusinessLayer.Communication;
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer;
    using Com.Sydevan.GET.ConfigurationLayer;
    using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
	using Com.Sydevan.GET.ClientApp.Config;

    using Com.Sydevan.GET.MessagingLayer;
    using WeifenLuo.WinFormsUI.Docking;
    using Com.Sydevan.GET.ClientApp.Extensions;
    using Com.Sydevan.GET.ClientApp.Html;
    using Com.Sydevan.GET.ClientApp.Printing;

    using XPExplorerBar;

	/// <summary>
	/// Offers basic features for all "dockable" windows used by the GET client application.
	/// </summary>
	public class GETWindow : DockContent, IExpandoProvider
	{
		#region enum MergeLocation
		public enum MergeLocation : byte
		{
			TopLeft,
			TopRight,
			BottomLeft,
			BottomRight
		};
		#endregion

		#region BWResult class
		[Obsolete("Replaced by BWResult<T> class")]
		protected class BWResult
		{
			private BOList results;
			private MessagingError error;

			public BWResult(BOList result, MessagingError error)
			{
				results = result;
				this.error = error;
			}

			public MessagingError Error
			{
				get { return error; }
			}

			public BOList Result
			{
				get { return results; }
			}

		}
		#endregion

        #region New BWResult<T> class
        protected class BWResult<T>
        {
            /// <summary>
            /// Create a BWResult class.
            /// </summary>
            /// <param name="result">The result list</param>
            /// <param name="error">The error emmited by the messaging</param>
            public BWResult(T result, MessagingError error)
            {
                Result = result;
                Error = error;
            }

            /// <summary>
            /// Get the error part.
            /// </summary>
            public MessagingError Error { get; private set; }

            /// <summary>
            /// Get the result object.
            /// </summary>
            public T Result { get; private set; }
        }
        #endregion 

		#region Attributes
		private bool _translated = false;
		private ContextMenuStrip ctxtTab;
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ToolStripMenuItem stripTabClose;
		private ToolTip _htt;
		private bool _addInLister = true;
		private WaitWindow waitWnd;
		private List<Expando> expandos;

		private UserActivityHook hook;
		private bool mouseHooked = false;
		private bool keyboardHooked = false;
		private Control moveCtrl;
		private bool closeOut;
		private bool autoToolTipTitle = true;

        List<Control> controlListEnabled = new List<Control>();
        private static readonly object lockObject = new object();
        int waitWndCount = 0;
		#endregion

		#region Windows Processing Setting
		private static bool enableHooks = false;
		#endregion

		#region Constructor
		public GETWindow()
		{
			InitializeComponent();

			InitializeTooltip();

			DoubleBuffered = true;
			_translated = false;
			expandos = new List<Expando>();

			if (UIDictionary.Instance != null)
				UIDictionary.Instance.ApplyOnMenuStrips(ctxtTab.Items);
		}
        #endregion

		#region UseWinLister property
		[Category("Behavior"),
		Description("enables WinLister to collect this window"),
		DefaultValue(true)]
		public bool UseWinLister
		{
			get { return _addInLister; }
			set { _addInLister = value; }
		}
		#endregion

        #region CloseOnOutsideClick property
        public bool CloseOnOutsideClick
        {
            get { return closeOut; }
            set { closeOut = value; }
        }
        #endregion

		#region Component initialisation
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ctxtTab = new ContextMenuStrip(this.components);
			this.stripTabClose = new System.Windows.Forms.ToolStripMenuItem();

			this.ctxtTab.SuspendLayout();
			this.SuspendLayout();


			this.ctxtTab.BindingContext = null;
			this.ctxtTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.stripTabClose});

			this.ctxtTab.Name = "ctxtTab";
			this.ctxtTab.Region = null;
			this.ctxtTab.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.ctxtTab.Size = new System.Drawing.Size(153, 48);

			this.stripTabClose.Name = "stripTabClose";
			this.stripTabClose.Size = new System.Drawing.Size(152, 22);
			this.stripTabClose.Text = "m_Close";
			this.stripTabClose.Click += new EventHandler(stripTabClose_Click);


			// GETWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 271);
			this.Name = "GETWindow";
			this.ShowHint = DockState.Document;
			this.TabPageContextMenuStrip = this.ctxtTab;

			this.ctxtTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Cursors handling
		public void BeginWaitCursor()
		{
			Cursor = Cursors.WaitCursor;
		}

		public void EndWaitCursor()
		{
			if (Cursor == Cursors.WaitCursor)
				Cursor = Cursors.Default;
		}
		#endregion

		#region Events handling
        public static event EventHandler SessionExpiredWarningDisplayed;

		public event EventHandler<WinLister.EntitiesEventArgs> evtEntitiesSelected;

		public event EventHandler<WinLister.FrameworkMessageArgs> FrameworkMessageSent;

		public event EventHandler<TaskSelectedEventArgs> CustomTaskSelected;

		private void stripTabClose_Click(object sender, EventArgs e)
		{
			// Windows set to hide on close stay alive and keep their place in WinLister, because
			// OnClosed is never reached.
			if (this.HideOnClose)
				Hide();
			else
				Close();
		}
		#endregion

        #region DockStateChanged
        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);

            // Update the icon of the form in case of a floating window.
            if (DockState == DockState.Float)
                FloatPane.ParentForm.Icon = Icon;
        }
        #endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Hooks and the move control are released first, because both keep handlers
					// that point back to this window.
					UninstallHooks();
                    UnregisterWindowMoveControl();
				}
				catch (InvalidOperationException)
				{
					// Parent tab has been disposed already (maybe because of automatic refreshing of the database)
					// Just ingore the error
				}
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region OnLoad
		protected override void OnLoad(EventArgs e)
		{
			// Registered on load and removed on closed, so only windows that have been shown are
			// listed.
			if (_addInLister)
				WinLister.Add(this, _addInLister);

			base.OnLoad(e);
		}
		#endregion

		#region OnClosing
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The overlay is closed before the hooks go, so the controls it disabled are enabled
			// again before the window closes.
			CloseWaitWindow();
			UninstallHooks();
			base.OnClosing(e);
		}
		#endregion

		#region OnClosed
		protected override void OnClosed(EventArgs e)
		{
			if (_addInLister)
				WinLister.Remove(this);

			base.OnClosed(e);
		}
		#endregion

        #region UserSettingsChanged
        public virtual void UserSettingsChanged(Object sender, SettingsEventArgs e)
        {
            
        }
        #endregion

		/// <summary>
		/// Display an overlay, with an animated GIF
		/// and eventually a message.
		/// </summary>
		protected void ShowWaitWindow()
		{
			if (waitWnd == null)
			{
				waitWnd = new WaitWindow();
			}

			// Every control that is enabled at this point is disabled and remembered, so
			// CloseWaitWindow can re-enable exactly these and leave alone any that were already
			// disabled before the overlay appeared.
			if (Controls != null && Controls.Count > 0)
			{
				var lstCtrl = this.Controls.Cast<Control>()
					.Where(c => c.Enabled);

				if (lstCtrl.Any())
				{
					var lst = lstCtrl.ToList();
					lst.BatchExecute(c => c.Enabled = false);
					controlListEnabled.AddRange(lst);
				}
			}

			// Calling again while the overlay is visible only disables controls enabled since the
			// last call and does not show a second window.
			if (!waitWnd.Visible)
				waitWnd.Show(this);

			// Pumps pending messages so the overlay paints before the caller goes on with blocking
			// work on the UI thread.
			Application.DoEvents();
		}


        /// <summary>
        /// reset the variable managing the visibility of the window
        /// </summary>
        protected void ResetShowWaitWindowNumber()
        {
            // Setting the counter to zero does not close the overlay; the next counted close then
            // finds zero and closes it.
            waitWndCount = 0;
        }


		/// <summary>
		/// Display an overlay, with an animated GIF
		/// and a message.
		/// </summary>
		/// <param name="message">the message to be displayed</param>
		protected void ShowWaitWindow(string message)
		{
			if (waitWnd == null)
			{
				waitWnd = new WaitWindow();
			}

			waitWnd.Message = message;
			ShowWaitWindow();
		}


        /// <summary>
        /// Display an overlay with a counter, with an animated GIF
        /// </summary>
        protected void ShowWaitWindowWithCountingEvents()
        {
            // The counter is kept under a static lock shared by all windows; the show itself still
            // touches controls and must run on the UI thread.
            lock (lockObject)
            {
                waitWndCount++;
                ShowWaitWindow();
            }
        }

        /// <summary>
        /// Display an overlay with a counter, with an animated GIF
        /// and a message.
        /// </summary>
        /// <param name="message">the message to be displayed</param>
        protected void ShowWaitWindowWithCountingEvents(string message)
        {
            lock (lockObject)
            {
                waitWndCount++;
                ShowWaitWindow(message);
            }
        }

		/// <summary>
		/// Update the message of the already displayed "please wait" window.
		/// </summary>
		/// <param name="message">The new message.</param>
		protected void UpdateWaitMessage(string message)
		{
			if (waitWnd != null)
				waitWnd.Message = message;
		}

		/// <summary>
		/// Close the overlay.
		/// </summary>
		protected void CloseWaitWindow()
		{
			// Controls are re-enabled only when an overlay exists, so a second call after the
			// overlay is gone does nothing.
			if (waitWnd != null)
			{
				waitWnd.Close();
				waitWnd = null;
                
                controlListEnabled.BatchExecute(c => c.Enabled = true);
                controlListEnabled.Clear();
			}
		}


        /// <summary>
        /// Close the overlay with a counter.
        /// </summary>
        protected void CloseWaitWindowWithCountingEvents()
        {
            lock (lockObject)
            {
                // The counter never drops below zero, so an extra close call cannot leave it
                // negative and stop a later matching close from reaching zero.
                if (waitWndCount>0)
                    waitWndCount--;

                // The overlay closes only when every counted show has been matched by a close; for
                // example two shows and one close keep it up, and the second close removes it.
                if (waitWndCount == 0)
                    CloseWaitWindow();
            }
        }

		/// <summary>
		/// Make the cursor blink.
		/// </summary>
		/// <param name="cursor"></param>
		/// <param name="times"></param>
		public void BlinkCursor(Cursor cursor, int times)
		{
			BlinkCursor(this, cursor, times);
		}

        /// <summary>
        /// Make the cursor blink.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="cursor"></param>
        /// <param name="times"></param>
        public static void BlinkCursor(Form form, Cursor cursor, int times)
        {
            if (form == null) throw new ArgumentNullException("form");
            // With times of zero or less the cursor is never changed. With times of 3 the cursor
            // shows three times for 50 ms each with 150 ms gaps, about 450 ms in all, and the
            // calling thread is blocked the whole time.
            while (times > 0)
            {
                form.Cursor = cursor;
                Thread.Sleep(50);
                form.Cursor = Cursors.Default;
                if (--times > 0)
                    Thread.Sleep(150);
            }
        }

		#region IExpandoProvider Members

		/// <summary>
		/// Expandos placed on the form are gathered first and only then removed, because removing
		/// from Controls while enumerating it would break the foreach.
		/// </summary>
		protected void AutoInitializeExpandoList()
		{
			// Check the list of controls.
			foreach (Control c in this.Controls)
				if (c is Expando)
					Expandos.Add(c as Expando);

			// Remove the controls so they are not part of the form directly.
			foreach (var exp in Expandos)
				this.Controls.Remove(exp);
		}

		/// <summary>
		/// Get the list of expandos defined in this window.
		/// </summary>
		private ICollection<Expando> Expandos
		{
			get { return expandos; }
		}

		/// <summary>
		/// Add an expando to the list - for custom control creations.
		/// </summary>
		/// <param name="exp">The expando to add in the list</param>
		protected void AddExpando(Expando exp)
		{
			Expandos.Add(exp);
		}

		/// <summary>
		/// Get an IEnumerable that returns all the expandos that should be merged with a main window expando bar.
		/// </summary>
		public IEnumerable<Expando> MergableExpandos
		{
			get { return expandos; }
		}

		#endregion

		#region RaiseEntitiesSelectedEvent
		/// <summary>
		/// The entities selected in the window, as it last told the frame (none at first).
		/// </summary>
		public BOList SelectedEntities { get; private set; } = new BOList();

		/// <summary>
		/// Helper method to raise the event EntitietsSelected.
		/// </summary>
		/// <param name="list">a list of entities</param>
		protected void RaiseEntitiesSelectedEvent(BOEntityList list)
		{
			SelectedEntities = new BOList(list);
			if (evtEntitiesSelected != null)
				evtEntitiesSelected(this, new WinLister.EntitiesEventArgs(list));
		}

		protected void RaiseNoEntitySelectedEvent()
		{
			SelectedEntities = new BOList();
			if (evtEntitiesSelected != null)
				evtEntitiesSelected(this, new WinLister.EntitiesEventArgs());
		}

		/// <summary>
		/// Helper method to raise the event EntitietsSelected.
		/// </summary>
		/// <param name="entity">an entity</param>
		protected void RaiseEntitiesSelectedEvent(BOEntity entity)
		{
			SelectedEntities = entity == null ? new BOList() : new BOList(entity);
			if (evtEntitiesSelected != null)
				evtEntitiesSelected(this, new WinLister.EntitiesEventArgs(entity));
		}
		#endregion

		#region RaiseFrameworkMessage
		/// <summary>
		/// Raise an event with a message.
		/// </summary>
		/// <param name="message">the message</param>
		protected void RaiseFrameworkMessage(string message)
		{
            RaiseFrameworkMessage(new WinLister.FrameworkMessageArgs(message));
		}


        /// <summary>
        /// Raise an event to clear the Window's waiting message.
        /// </summary>
        protected void RaiseEmptyFrameworkMessage()
        {
            RaiseFrameworkMessage(new WinLister.FrameworkMessageArgs());
        }

        /// <summary>
        /// Raise an event with a message and a percentage.
        /// </summary>
        /// <param name="message">the message</param>
        protected void RaisePercentFrameworkMessage(string message, int percent)
        {
            RaiseFrameworkMessage(new WinLister.FrameworkMessageArgs(message, percent));
        }

		protected void RaiseCustomTaskSelected(TaskSelectedEventArgs args)
		{
			if (CustomTaskSelected != null)
				CustomTaskSelected(this, args);
		}

		/// <summary>
		/// Runs the double-click task of the items' type (UI.Flows.xml), as the other lists do.
		/// </summary>
		protected void RunDoubleClickTask(BOList items)
		{
			if (!ClientSettings.EnableDblClickDefaultAction || items.Count == 0)
				return;
			string[] task = UIMenuParser.GetDoubleClickTask(items.First.Type);
			if (task == null)
				return;
			TaskSelectedEventArgs args = new TaskSelectedEventArgs(task[0], items);
			args.TaskParameters = task.Length > 1 ? task[1] : null;
			RaiseCustomTaskSelected(args);
		}


        /// <summary>
        /// Raise the event for the status bar.
        /// </summary>
        /// <param name="args"></param>
        private void RaiseFrameworkMessage(WinLister.FrameworkMessageArgs args)
        {
            // DoEvents lets the status bar repaint at once; it runs only when someone is
            // subscribed.
            if (FrameworkMessageSent != null)
            {
                FrameworkMessageSent(this, args);
                Application.DoEvents();
            }
        }
		#endregion

		#region Translation
		/// <summary>
		/// Translate the window according to the current language.
		/// </summary>
		public void Translate()
		{
			// Translation is applied only once for each window; later calls do nothing even if the
			// language has changed since.
			if (!_translated)
			{
				if (UIDictionary.Instance != null)
				{
					UIDictionary.Instance.ApplyOnGETWindow(this);
					UIDictionary.Instance.ApplyOnMenuStrips(this.TabPageContextMenuStrip.Items);
				}
				// The flag is also set when no dictionary exists, so the window is then never
				// translated by a later call.
				_translated = true;
			}
		}

		/// <summary>
		/// Tell if the window is already translated.
		/// </summary>
		[Browsable(false)]
		public bool IsTranslated
		{
			get { return _translated; }
		}

		public string _T(string key)
		{
			return TranslationDictionary.TranslateKey(key);
		}

		public string _T(string formatKey, params object[] values)
		{
			return TranslationDictionary.TranslateKey(formatKey, values);
		}

		public ITranslator Translator
		{
			get
			{
				return UIDictionary.Instance;
			}
		}
		#endregion

		#region Mouse and Keyboard Hooks stuff
		/// <summary>
		/// Install the hooks.
		/// </summary>
		/// <param name="mouseHook">Tells if there should be a mouse hook.</param>
		/// <param name="keyboardHook">Tells if there should be a keyboard hook.</param>
		protected void InstallHooks(bool mouseHook, bool keyboardHook)
		{
			// With the static switch off nothing is installed and the hooked flags keep their old
			// values.
			if (!EnableHooks)
			{
				TraceLog.Append(Severity.Info, "Hooks are disabled by settings");
				return;
			}
			// The flags are recorded before the hook is built, so UninstallHooks detaches the same
			// handlers that were attached here.
			mouseHooked = mouseHook;
			keyboardHooked = keyboardHook;
			try
			{
				hook = new UserActivityHook(mouseHook, keyboardHook);
				if (mouseHook)
					hook.OnMouseActivity += hook_OnMouseActivity;
				if (keyboardHook)
				{
					hook.KeyUp += hook_KeyUp;
					hook.KeyDown += hook_KeyDown;
					hook.KeyPress += hook_KeyPress;
				}

				// Any failure while building or starting the hook is only logged, and the window
				// goes on working without hooks.
				hook.Start();
			}
			catch (Exception ex)
			{
				TraceLog.Append(Severity.Info, "Cannot install hooks");
				TraceLog.Append(Severity.Info, ex);
			}
		}

		/// <summary>
		/// Uninstall all the hooks currently present.
		/// </summary>
		protected void UninstallHooks()
		{
			if (hook != null) // Uninstall the hook only if it has been beforehands.
			{
				TraceLog.Append(Severity.Verbose, "Uninstalling hooks");
				try
				{
					// The hook is disposed and cleared in finally even when Stop or detaching
					// throws, so a second call finds nothing left to release.
					hook.Stop(MouseHooked, KeyboardHooked, true);
					if (mouseHooked)
						hook.OnMouseActivity -= hook_OnMouseActivity;

					if (keyboardHooked)
					{
						hook.KeyUp -= hook_KeyUp;
						hook.KeyDown -= hook_KeyDown;
						hook.KeyPress -= hook_KeyPress;
					}
				}
				catch (Exception ex)
				{
					TraceLog.Append(Severity.Info, "Exception occured when releasing hooks");
					TraceLog.Append(Severity.Info, ex);
				}
				finally
				{
					hook.Dispose();
					hook = null;
				}
			}
		}

		/// <summary>
		/// Check if the mouse is hooked.
		/// </summary>
		public bool MouseHooked
		{
			get { return mouseHooked; }
		}

		/// <summary>
		/// Check if the keyboard is hooked.
		/// </summary>
		public bool KeyboardHooked
		{
			get { return keyboardHooked; }
		}

		/// <summary>
		/// Event sent when the mouse is manipulated while hooked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void hook_OnMouseActivity(Object sender, MouseEventArgs e)
		{
			if (CloseOnOutsideClick)
			{
				// The hook reports screen coordinates; they are converted to client coordinates
				// before the test against ClientRectangle.
				var pt = this.PointToClient(e.Location);
				// Plain mouse moves carry no button and must not close the window.
				if (!ClientRectangle.Contains(pt) && e.Button != MouseButtons.None)
				{
					// Cancel is set before Close so a caller reading DialogResult sees that the
					// window was dismissed.
					this.DialogResult = DialogResult.Cancel;
					Close(); // Close the window. 
				}
			}
		}

		/// <summary>
		/// Event handle when a key is up, and we are watching keyboard activity.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void hook_KeyUp(Object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Event handle when a key is down, and we are watching keyboard activity.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void hook_KeyDown(Object sender, KeyEventArgs e)
		{
		}


		/// <summary>
		/// Event handle when a key is pressed, and we are watching keyboard activity.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void hook_KeyPress(Object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Enable/disable the usage of hooks.
		/// When hooks are disable, the StartHook function of the window
		/// should not do anythink special.
		/// </summary>
		[DefaultValue(false)]
		public static bool EnableHooks
		{
			get { return enableHooks; }
			set { enableHooks = value; }
		}
		#endregion

		#region DLL library for window moving stuff
		// See http://support.microsoft.com/?scid=kb%3Ben-us%3B183115&x=16&y=20
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImportAttribute("user32.dll")]
		private static extern bool ReleaseCapture();

		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;
		#endregion

		#region Window in graph mode
		protected void RegisterWindowMoveControl(Control c)
		{
			// Only one control can move the window; unregister the current one before registering
			// another.
			if (moveCtrl != null)
				throw new ArgumentException("There is already a registered control for moving the window");

			c.MouseDown += OnWindowMoveControlMouseDown;
			moveCtrl = c;
		}

		protected void UnregisterWindowMoveControl()
		{
			if (moveCtrl != null) // Only unregister a control that should have been previously registered.
			{
				moveCtrl.MouseDown -= OnWindowMoveControlMouseDown;
				moveCtrl = null;
			}
		}

		private void OnWindowMoveControlMouseDown(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Releasing the mouse capture and sending a caption click makes Windows start its
				// own drag of the window, as if its title bar had been grabbed.
				ReleaseCapture();
				SendMessage(this.Handle, GETWindow.WM_NCLBUTTONDOWN, GETWindow.HT_CAPTION, 0);
			}
		}
		#endregion

		#region HelpTips
		private void InitializeTooltip()
		{
			_htt = new ToolTip();
			_htt.IsBalloon = true;
			_htt.ShowAlways = true;
			_htt.ToolTipIcon = ToolTipIcon.Info;
		}

        [DefaultValue(true)]
        public bool AutoToolTipTitle 
        {
            get { return autoToolTipTitle; }
            set { autoToolTipTitle = value; } 
        }

		protected void SetHelpTipTitle(string title)
		{
			_htt.ToolTipTitle = title;
		}

        /// <summary>
        /// The base method is called here, so the TextChanged event is raised for this
        /// window.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // When on, the balloon title follows the window text, which overrides any title set
            // earlier with SetHelpTipTitle.
            if (autoToolTipTitle)
                SetHelpTipTitle(this.Text);
        }

		protected void AddHelpTip(Control ctrl, string message)
		{
			_htt.SetToolTip(ctrl, message);
		}
		#endregion

		#region Pictures manipulation
		public void AddTitle(Bitmap main, string text, Font font, Color color)
		{
			Graphics gr = Graphics.FromImage(main);
			gr.DrawString(text, font, new SolidBrush(color), new PointF(16, 16));
			gr.Dispose();
		}

		public static void MergeBitmaps(Bitmap main, Bitmap tomerge, MergeLocation location)
		{
			MergeBitmaps(main, tomerge, location, new Size(0, 0), Color.Transparent, Color.Transparent);
		}

		public static void MergeBitmaps(Bitmap main, Bitmap tomerge, MergeLocation location, Size offsets, Color bgrect, Color rectborder)
		{
			Graphics gr = Graphics.FromImage(main);

			// Calculate the location
			Point ptTopLeft = new Point(0, 0);
			switch (location)
			{
				case MergeLocation.TopLeft:
					ptTopLeft = new Point(offsets.Width, offsets.Height);
					break;

				case MergeLocation.TopRight:
					// The offset counts twice on the right side: for example with main 100 wide,
					// tomerge 16 and offset 4, x = 100 - (16 + 8) = 76.
					ptTopLeft = new Point(main.Width - (tomerge.Width + 2 * offsets.Width), offsets.Height);
					break;

				case MergeLocation.BottomLeft:
					ptTopLeft = new Point(offsets.Width, main.Height - (tomerge.Height + 2 * offsets.Height));
					break;

				case MergeLocation.BottomRight:
					ptTopLeft = new Point(main.Width - (tomerge.Width + 2 * offsets.Width),
						main.Height - (tomerge.Height + 2 * offsets.Height));
					break;
			}

			// Calculate the rectangle
			Rectangle rc = new Rectangle(ptTopLeft, tomerge.Size);
			// The box grows by one offset on each axis from the image corner, so only the right
			// and bottom sides get padding.
			rc.Width += offsets.Width;
			rc.Height += offsets.Height;

			// Draw the rectangle background
			if (bgrect != Color.Transparent)
				gr.FillRectangle(new SolidBrush(bgrect), rc);

			// Draw the rectangle border
			if (rectborder != Color.Transparent)
				gr.DrawRectangle(Pens.Black, rc);

			// Draw the image
			gr.DrawImage(tomerge, ptTopLeft);
			gr.Dispose();
		}

		public static Bitmap GetBitmap(Size sz, Color bgcolor)
		{
			Bitmap bitmapObject = new Bitmap(sz.Width, sz.Height);
			Graphics gr = Graphics.FromImage(bitmapObject);

			gr.FillRectangle(new SolidBrush(bgcolor), 0, 0, sz.Width, sz.Height);
			gr.Dispose();
			return bitmapObject;
		}

		public static Icon FromBitmap(Bitmap bmp)
		{
			// GetHicon makes a native icon handle that Icon.FromHandle does not take over.
			return System.Drawing.Icon.FromHandle(bmp.GetHicon());
		}
		#endregion

		#region new shortcuts
		/// <summary>
		/// Display an error message.
		/// </summary>
		/// <param name="msgcontent">Message to display</param>
		/// <param name="severity">Severity of the error.</param>
		protected void DisplayErrorMessage (string msgcontent, Severity severity)
        {
            // Abort in the error dialog ends the whole application.
            if (ErrorDialog.ShowError(this, msgcontent, severity, ApplicationClosingModeEnum.Allow) == DialogResult.Abort)
				Application.Exit();
		}

		/// <summary>
		/// Display an exception.
		/// </summary>
		/// <param name="ex">The exception.</param>
		protected void DisplayErrorMessage(Exception ex)
		{
			if (ErrorDialog.ShowException(this, ex, Severity.Error) == DialogResult.Abort)
				Application.Exit();
		}


		/// <summary>
		/// Manage a messaging error.
		/// </summary>
		/// <param name="parent">Parent window</param>
		/// <param name="error">The error.</param>
		/// <param name="recordCount">Number of records retrieved.</param>
		public static void ManageMessagingErrorStatic(Form parent, MessagingError error, int recordCount = 0)
		{
			// The wait cursor is cleared first so it does not stay on behind the dialog or on an
			// early return.
			if (parent != null)
				parent.UseWaitCursor = false;

			// No error so far.
			if (error.Status == ResponseStatus.Ok)
				return;

			// Exception.
			if (error.Status == ResponseStatus.Exception)
			{
				ManageExceptionDialogStatic(parent, error.Exception);
				return;
			}

			// Status with message.
			if (!ManageIsolationErrorStatic(error.IsolationStatus))
			{
				StringBuilder msg = new StringBuilder();

				MessageBoxIcon icon = MessageBoxIcon.Error;

				msg.AppendLine(GetStatusMessage(error, recordCount, out icon));

				// Server text is never added for partial-licence replies, and for too-many-records
				// replies it is added only when the count is unknown (-1), which the status line
				// then shows as undetermined.
				if (error.Message != null && error.Status != ResponseStatus.NotLicensedForFullDetails)
				{
					if (error.Status != ResponseStatus.ToManyRecords 
                        ||
						(error.Status == ResponseStatus.ToManyRecords && error.ExtraValue == -1))
					{
						if (MessagingSettings.ShowServerErrors)
						{
							msg.AppendLine();
							msg.AppendLine(string.Format(TranslationDictionary.TranslateKey("m_ServerErrorMessage"), error.Message));
						}
					}
				}

                var r = GETMessageBox.Show(msg.ToString(), MessageBoxButtons.OK, icon);

                // The session-expired event fires only after the user has closed the message box;
                // the parent may be null.
                if (error.Status == ResponseStatus.NotLogged)
                {
                    if (SessionExpiredWarningDisplayed!=null)
                    SessionExpiredWarningDisplayed(parent, new EventArgs());
                }
			}
		}

        protected static string GetStatusMessage(MessagingError err, int recordCount, out MessageBoxIcon icon)
        {
            switch (err.Status)
            {
                case ResponseStatus.AccessForbidden:
                case ResponseStatus.WrappedServiceAuthenticationError:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_AccessForbidden");

                case ResponseStatus.NotLogged:
                    icon = MessageBoxIcon.Information;
                    return TranslationDictionary.TranslateKey("m_SessionExpired");

                case ResponseStatus.UnableToPerformOperationOnWebService:
                    icon = MessageBoxIcon.Information;
                    return TranslationDictionary.TranslateKey("m_FunctionNotAvailableInWebService");


                case ResponseStatus.NotLicensed:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_LicensingError");

                case ResponseStatus.EmptyResult:
                    icon = MessageBoxIcon.Information;
                    return TranslationDictionary.TranslateKey("m_NoRecordFound");

                case ResponseStatus.NotLicensedForFullDetails:
                    icon = MessageBoxIcon.Warning;
                    return TranslationDictionary.TranslateKey("m_NotAllowedByLicensing");

                case ResponseStatus.RejectedByPolicy:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_RejectedIP");

                case ResponseStatus.Offline:
                    icon = MessageBoxIcon.Information;
                    return TranslationDictionary.TranslateKey("m_ServerIsOffline");

                case ResponseStatus.ToManyRecords:
                    icon = MessageBoxIcon.Information;
                    // The first format argument is the server count, or the translated
                    // undetermined text for -1, and the second is the number of records retrieved.
                    return string.Format(TranslationDictionary.TranslateKey("m_TooManyRecords"),
                        (err.ExtraValue == -1) ? TranslationDictionary.TranslateKey("m_UndeterminedNumber") : err.ExtraValue.ToString(), recordCount);

                case ResponseStatus.UnknownError:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_UnknownServerError");

                case ResponseStatus.Failure:
                    icon = MessageBoxIcon.Exclamation;
                    return TranslationDictionary.TranslateKey("m_UploadError");

                case ResponseStatus.OperationCancelled:
                    icon = MessageBoxIcon.Information;
                    return TranslationDictionary.TranslateKey("m_UploadWarning");

                case ResponseStatus.WrappedServiceError:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_WrappedServiceError");

                case ResponseStatus.NotFoundError:
                    icon = MessageBoxIcon.Exclamation;
                    return TranslationDictionary.TranslateKey("m_CaseDataNotFoundError");

                case ResponseStatus.InternalError:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_InternalServerError");

                // Any status not listed here, Ok included, gets the unknown-code text with an
                // error icon.
                default:
                    icon = MessageBoxIcon.Error;
                    return TranslationDictionary.TranslateKey("m_UknownErrorCode");
            }
        }

		protected void ManageMessagingError(MessagingError error, int recordCount = 0)
		{
			ManageMessagingErrorStatic(this, error, recordCount);
		}


		/// <summary>
		/// Process an isolation error and manage it.
		/// </summary>
		/// <param name="status">Detected isolation error.</param>
		/// <returns>True if the error has been managed.</returns>
		public static bool ManageIsolationErrorStatic(ResponseIsolationStatus status)
		{
			// Both of these statuses fall through to the normal status message, and a true result
			// means the warning has already been shown.
			if (status == ResponseIsolationStatus.NoResultForIsolationFilter)
				return false;

			if (status == ResponseIsolationStatus.None)
				return false;

			// Display a dialog of warning.
			GETMessageBox.Show(TranslationDictionary.TranslateKey("m_IsolationWarning"),
				TranslationDictionary.TranslateKey((status == ResponseIsolationStatus.Partial) ? "m_PartialReject" : "m_FullRejected"),
				MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return true;
		}

		public static void ManageExceptionDialogStatic(Form parent, Exception ex)
		{
			if (parent != null)
				parent.UseWaitCursor = false;

            // Exceptions that Program handles itself are not shown again here.
            if (!Program.ProcessKnownExceptions(ex))
            {
                if (UserSettings.ShowExceptionReports)
                    ErrorDialog.ShowException(parent, ex, Severity.Error);
                else
                {
                    TraceLog.Append(Severity.Warning, ex);

                    GETMessageBox.Show(
                        TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
                        String.Format(TranslationDictionary.TranslateKey("m_AnExceptionOccured"), ex.GetType().Name, ex.Message),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
		}

		protected void ManageExceptionDialog(Exception ex)
		{
			ManageExceptionDialogStatic(this, ex);
		}
		#endregion

		#region Standard Popup
		public void ShowStandardError(string message)
		{
			EndWaitCursor();
			GETMessageBox.Show(this.Text, message, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ShowStandardWarning(string message)
		{
			EndWaitCursor();
			GETMessageBox.Show(this.Text, message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public void ShowStandardInfo(string message)
		{
			EndWaitCursor();
			GETMessageBox.Show(this.Text, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region Print
		/// <summary>
		/// Tells if the window has a printfeature.
		/// </summary>
		public virtual bool HasPrintFunction
		{
			get { return PrintableContent(this) != null; }
		}

		/// <summary>
		/// Print the content of the window: its HTML document is shown in the print window.
		/// </summary>
		public virtual void Print()
		{
			HtmlPrintWindow window = new HtmlPrintWindow();
			window.LoadDocument(GetPrintDocument().Document);
			window.Show(Program.MainWindow.frameworkDockPanel, DockState.Document);
		}

		/// <summary>
		/// The HTML document of the window's printable content, titled with the window's text, with the print stylesheet
		/// of the templates folder (print.css, as the template print.html links it).
		/// </summary>
		protected HtmlPrintDocument GetPrintDocument()
		{
			HtmlPrintDocument document = new HtmlPrintDocument(Text, "print.css");
			System.Xml.XmlElement content = PrintableContent(this).GetHtmlRepresentation(document);
			if (content != null)
				document.Body.AppendChild(content);
			return document;
		}

		/// <summary>
		/// The printable part of a window: the window itself, else the first of its controls that is printable.
		/// </summary>
		private static IHtmlPrintable PrintableContent(Control control)
		{
			IHtmlPrintable printable = control as IHtmlPrintable;
			foreach (Control child in control.Controls)
				printable = printable ?? PrintableContent(child);
			return printable;
		}

		/// <summary>
		/// Display the print preview window.
		/// </summary>
		public virtual void PrintPreview()
		{
			// Nothing to do.
		}
		#endregion

		#region PopupMenu
		/// <summary>
		/// Automatically clean a popup menu to remove double separator.
		/// </summary>
		/// <param name="dd"></param>
		internal static void CleanPopupMenu(ToolStripDropDown dd)
		{
			if (dd.Items.Count < 2)
				return;

			var lst = new List<ToolStripItem>();
			// For every run of neighbouring separators, all but the last are removed; for example
			// three in a row become one. Separators at the start or end of the menu stay.
			for (int i = 1; i < dd.Items.Count; i++)
				if (dd.Items[i] is ToolStripSeparator && dd.Items[i - 1] is ToolStripSeparator)
					lst.Add(dd.Items[i - 1]);

			foreach (var item in lst)
				dd.Items.Remove(item);
			lst.Clear();
		}
		#endregion

		#region BeginInvoke extensions
		private delegate void InvokeCloseDelegate();
		private delegate void InvokeHideDelegate();

		public void InvokeClose()
		{
			// Calls from another thread are sent to the UI thread and wait there until the close
			// has finished.
			if (InvokeRequired)
			{
				Invoke(new InvokeCloseDelegate(this.InvokeClose));
			}
			else
			{
				Close();
			}
		}

		public void InvokeHide()
		{
			if (InvokeRequired)
			{
				// Calls from another thread are sent to the UI thread and wait there until the
				// hide has finished.
				Invoke(new InvokeHideDelegate(this.InvokeHide));
			}
			else
			{
				Hide();
			}
		}
		#endregion
	}
}
