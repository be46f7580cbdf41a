/*
 * Hosts an embedded web browser inside a docked window and turns browser activity into window
 * state and events. WebBrowser2 adds a NavigateError event by connecting a helper object to the
 * control's COM event connection point. Setting Url raises UrlChanged, which starts the throbber
 * and sets the main status text. Each navigation is checked in wbMain_Navigating: links with the
 * "get" scheme are cancelled and turned into BrowserTaskRaised events with a parsed task and
 * QueryParms, and http or https links may be handed to the external browser. When a document
 * completes, the title is refreshed, the one-shot PageLoadedDelegate runs and the URL is compared
 * with the intercepted list.
 */
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using WInForms = System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows
	{
	/// <summary>
	/// Generic browser window component for viewing info
	/// </summary>
	public partial class BrowserWindow : GETWindow
		{
		/// <summary>
		/// Event arguments to describe the task request for the external client
		/// </summary>
		public class BrowserTaskEventArgs : EventArgs
			{
			/// <summary>
			/// The internal task code mapped from the protocol URL
			/// </summary>
			BrowserTask task;
			/// <summary>
			/// The collection of parameters mapped from the URL request
			/// </summary>
			QueryParms parameters;

			/// <summary>
			/// Creates a new instance of the browser task event arguments
			/// </summary>
			/// <param name="task">The requested task mapped from the URL</param>
			/// <param name="parms">The collection of parameters mapped from the URL</param>
			public BrowserTaskEventArgs(string task, string parms)
				{
				// Matching ignores case, and a name that is not a BrowserTask member throws
				// ArgumentException, which is why wbMain_Navigating tries the parse before it
				// builds these arguments.
				this.task = (BrowserTask)Enum.Parse(typeof(BrowserTask), task, true);
				// Uri.Query is either empty or starts with "?", which are the only two forms
				// QueryParms accepts without throwing.
				this.parameters = new QueryParms(parms);
				}

			/// <summary>
			/// Returns the requested task to be run in the external client
			/// </summary>
			public BrowserTask Task { get { return task; } }
			/// <summary>
			/// Gets the request parameters mapped from the URL
			/// </summary>
			public QueryParms Parameters { get { return parameters; } }
			}
		/// <summary>
		/// Custom web browser implementation to attach handler to navigation errors
		/// </summary>
		public class WebBrowser2 : WInForms.WebBrowser
			{
			/// <summary>
			/// Connection to the ActiveX event source; it is kept so DetachSink can disconnect it.
			/// </summary>
			private AxHost.ConnectionPointCookie cookie;
			/// <summary>
			/// Held in a field so the sink object stays referenced for as long as the connection is
			/// alive.
			/// </summary>
			private WebBrowser2EventHelper helper;

			[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
			protected override void CreateSink()
				{
				// MAKE SURE TO CALL THE BASE or the event won't hook up
				base.CreateSink();

				// The ActiveX instance exists once base.CreateSink has run, so the helper can be
				// registered as a DWebBrowserEvents2 sink beside the standard events.
				helper = new WebBrowser2EventHelper(this);
				cookie = new AxHost.ConnectionPointCookie(this.ActiveXInstance, helper, typeof(DWebBrowserEvents2));
				}

			[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
			protected override void DetachSink()
				{
				// The null check and the reset make a second DetachSink harmless, and the cookie
				// is disconnected before the base class tears down its own sink.
				if (null != cookie)
					{
					cookie.Disconnect();
					cookie = null;
					}
				base.DetachSink();
				}

			public event WebBrowserNavigateErrorEventHandler NavigateError;

			protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
				{
				// A null check, because nobody may have subscribed.
				if (null != NavigateError) NavigateError(this, e);
				}

			/// <summary>
			/// Receives COM event calls for the DWebBrowserEvents2 dispinterface and implements
			/// only NavigateError, which is matched by its DispId.
			/// </summary>
			private class WebBrowser2EventHelper : StandardOleMarshalObject, DWebBrowserEvents2
				{
				private WebBrowser2 parent;

				public WebBrowser2EventHelper(WebBrowser2 parent)
					{
					this.parent = parent;
					}

				public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
					{
					// The COM variants are unboxed as string, string and int, and the result is
					// forwarded to the owning WebBrowser2.
					WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs(
						(string)url, (string)frame, (int)statusCode, cancel);
					parent.OnNavigateError(e);
					}
				}
			}

		/// <summary>
		/// Event that is raised when the browser changes URLs within it's navigation
		/// </summary>
		public event EventHandler UrlChanged;
		/// <summary>
		/// Event that is raised when the browser has captured an external URL event
		/// </summary>
		public event EventHandler<BrowserTaskEventArgs> BrowserTaskRaised;
		/// <summary>
		/// Event that is raised when the browser has detected a URL being intercepted
		/// </summary>
		public event EventHandler<UrlInterceptedEventArgs> UrlIntercepted;

		/// <summary>
		/// Creates a new instance of the browser window
		/// </summary>
		public BrowserWindow()
			{
			// Created before InitializeComponent so the list exists before any browser event can
			// reach wbMain_DocumentCompleted.
			intercepted = new List<string>();
			InitializeComponent();
			Translate();
			// These three handlers are wired here because the designer does not attach them.
			wbMain.DocumentTitleChanged += new EventHandler(wbMain_DocumentTitleChanged);
			wbMain.StatusTextChanged += new EventHandler(wbMain_StatusTextChanged);
			wbMain.NavigateError += new WebBrowserNavigateErrorEventHandler(wbMain_NavigateError);
			// The window listens to its own UrlChanged, so every assignment to Url shows the
			// throbber and the loading text.
			UrlChanged += new EventHandler(OnUrlChanged);

			// The back and next items are added only when the inherited tab menu item exists. They
			// are named so that OnBrowserMenuOpening can find them by key.
			if (stripTabClose != null)
				{
				TabPageContextMenuStrip.Items.Add(new ToolStripSeparator());
				var bokback = new ToolStripMenuItem();
				bokback.Text = _T("m_Back");
				bokback.Name = "back";
				bokback.Image = GeneralResources.browser_back;
				bokback.Click += OnBrowserBack;
				TabPageContextMenuStrip.Items.Add(bokback);

				var bokfwd = new ToolStripMenuItem();
				bokfwd.Text = _T("m_Next");
				bokfwd.Name = "next";
				bokfwd.Image = GeneralResources.browser_next;
				bokfwd.Click += OnBrowserNext;
				TabPageContextMenuStrip.Items.Add(bokfwd);
				TabPageContextMenuStrip.Opening += OnBrowserMenuOpening;
				}
			}

		/// <summary>
		/// Creates a new instance of the browser window showing the supplied HTML content
		/// </summary>
		/// <param name="title">The title to give the window</param>
		/// <param name="htmlContent">The HTML content</param>
		public BrowserWindow(string title, string htmlContent) :
			this()
			{
			// This title lasts only until the content loads, because DocumentTitleChanged and
			// DocumentCompleted overwrite it with the document's own title or the fallback text.
			this.Text = this.TabText = this.ToolTipText = title;
			wbMain.DocumentText = htmlContent;
			}

		/// <summary>
		/// Creates a new instance of the browser window showing the HTML content
		/// read from the supplied stream
		/// </summary>
		/// <param name="title">The title to give the window.</param>
		/// <param name="htmlStream">The HTML content as a stream</param>
		public BrowserWindow(string title, Stream htmlStream)
			: this()
			{
			this.Text = this.TabText = this.ToolTipText = title;
			wbMain.DocumentStream = htmlStream;
			}

		/// <summary>
		/// Handles a navigation error to the URL in the browser
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void wbMain_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
			{
			}

		private void OnBrowserMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
			{
			// These lookups depend on the "back" and "next" names set in the constructor. The
			// items are re-enabled on every opening, so they follow the current history state.
			TabPageContextMenuStrip.Items["back"].Enabled = wbMain.CanGoBack;
			TabPageContextMenuStrip.Items["next"].Enabled = wbMain.CanGoForward;
			}

		/// <summary>
		/// Performs forward navigation within the browser
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBrowserNext(object sender, EventArgs e)
			{
			wbMain.GoForward();
			}

		/// <summary>
		/// Performs back navigation within the the browser
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBrowserBack(object sender, EventArgs e)
			{
			wbMain.GoBack();
			}

		/// <summary>
		/// Updates the status text UI element
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void wbMain_StatusTextChanged(object sender, EventArgs e)
			{
			statusLabel.Text = wbMain.StatusText;
			}

		/// <summary>
		/// Updates the title of the document (the dock tab header) 
		/// when the title is changed in the web browser content
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void wbMain_DocumentTitleChanged(object sender, EventArgs e)
			{
			this.Text = this.TabText = this.ToolTipText = wbMain.DocumentTitle;
			}

		#region Properties
		/// <summary>
		/// Gets or sets the URL of the web control
		/// </summary>
		public Uri Url
			{
			get { return wbMain.Url; }
			set
				{
				// The browser is pointed at the new address first, and only then is UrlChanged
				// raised, so listeners see the navigation already under way.
				wbMain.Url = value;
				if (UrlChanged != null)
					UrlChanged(this, new EventArgs());
				}
			}

		/// <summary>
		/// Gets the HtmlDocument object for the hosted browser content
		/// </summary>
		public HtmlDocument Document { get { return wbMain.Document; } }

		/// <summary>
		/// Runs once: wbMain_DocumentCompleted calls it and then clears it, so it must be set again
		/// for each load that needs it.
		/// </summary>
		private OnPageLoadedDelegate pageLoad;
		/// <summary>
		/// Gets or sets the delegate that will be called after the page
		/// has finished loading
		/// </summary>
		public OnPageLoadedDelegate PageLoadedDelegate
			{
			get { return pageLoad; }
			set { pageLoad = value; }
			}

		/// <summary>
		/// Each entry is either a full URL, compared ignoring case, or "?" followed by a fragment
		/// that must appear anywhere in the URL. Callers fill it through InterceptedUrls.
		/// </summary>
		private List<string> intercepted;

		/// <summary>
		/// Gets the list of intercepted URLs for this instance of the web browser
		/// </summary>
		public IList<string> InterceptedUrls
			{
			get { return intercepted; }
			}
		#endregion

		/// <summary>
		/// Called when the URL in the web browser has changed, performs
		/// navigation UI updates
		/// </summary>
		/// <param name="sender">The object that started the event, should be the web browser object</param>
		/// <param name="e">The event arguments for the event</param>
		protected virtual void OnUrlChanged(object sender, EventArgs e)
			{
			ShowActivity();
			Program.MainWindow.SetStatusText(_T("m_LoadingPage"));
			}

		/// <summary>
		/// Called when the document has finished loading, updates the title, calls the page loaded delegate
		/// and checks the loaded URL against the intercepted URLs
		/// </summary>
		/// <param name="sender">The object that started the event, again, should be the web browser object</param>
		/// <param name="e">The event arguments for the document loaded event</param>
		private void wbMain_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
			{
			HideActivity();
			Program.MainWindow.ClearStatusText();

			// A document with no title, or no document at all, falls back to the translated
			// default name.
			string title = wbMain.Document != null ? wbMain.Document.Title : null;
			if (string.IsNullOrEmpty(title)) title = _T("m_WebBrowser");

			this.Text = this.TabText = this.ToolTipText = title;

			// The delegate gets the browser control and is cleared straight away, so only the
			// first completed document after it was set triggers it.
			if (PageLoadedDelegate != null)
				{
				PageLoadedDelegate(wbMain);
				PageLoadedDelegate = null;
				}

			if (UrlIntercepted != null)
				foreach (string s in intercepted)
					{
					if (s.StartsWith("?"))
						{
						if ((e.Url.ToString().ToLowerInvariant().Contains(s.Substring(1).ToLowerInvariant())))
							UrlIntercepted(this, new UrlInterceptedEventArgs((e.Url)));
						}
					else if (string.Equals(s, e.Url.ToString(), StringComparison.InvariantCultureIgnoreCase))
						UrlIntercepted(this, new UrlInterceptedEventArgs(e.Url));
					}
			}

		/// <summary>
		/// Called when the browser is beginning to navigate to a new URL, it provides a chance to intercept the navigation
		/// and handle external requests from the host page (i.e. a web page that needs to trigger an action in GET like
		/// selecting an item in the tree or inserting a new item)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void wbMain_Navigating(object sender, WebBrowserNavigatingEventArgs e)
			{
			ShowActivity();

			// The task name is taken from AbsolutePath and the parameters from Query. The browser
			// load is cancelled because the scheme is handled here and not by the browser.
			if (e.Url.Scheme == "get")
				{
				e.Cancel = true;

				try
					{
					// Checks the task name before the event arguments are built, so an unknown
					// name ends with a message box instead of an exception from the
					// BrowserTaskEventArgs constructor.
					BrowserTask task = (BrowserTask)Enum.Parse(typeof(BrowserTask), e.Url.AbsolutePath, true);
					}
				catch (ArgumentException aex)
					{
					GETMessageBox.Show("Failed to parse URL\n" + e.Url.ToString());
					return;
					}

				BrowserTaskEventArgs args = new BrowserTaskEventArgs(e.Url.AbsolutePath, e.Url.Query);

				if (BrowserTaskRaised != null)
					BrowserTaskRaised(this, args);
				}

			// "get" links fail this scheme test and only reach the else branch, where they are
			// logged. The external browser is used only for http and https, and only when the user
			// setting asks for it.
			if (Config.UserSettings.UseExternalBrowser &&
				(e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps))
				{
				e.Cancel = true;

				TraceLog.Append(Severity.Verbose, "Using external browser to open link: {0}", e.Url);

				// The URL is passed to the operating system, which opens it with the default
				// handler for its scheme, while the internal load stays cancelled.
				Process.Start(e.Url.ToString());
				}
			else
				{
				TraceLog.Append(Severity.Verbose, "Default link handling for link: {0}", e.Url);
				}


			// Stops the throbber for cancelled navigations; for navigations that go ahead,
			// Navigated and DocumentCompleted also hide it.
			HideActivity();
			}

		/// <summary>
		/// Handler for the navigation complete event on the web browser
		/// </summary>
		/// <param name="sender">The web browser object</param>
		/// <param name="e">Navigation event arguments</param>
		private void wbMain_Navigated(object sender, WebBrowserNavigatedEventArgs e)
			{
			TraceLog.Append(Severity.Informational, "Browser navigated to {0}", e.Url);
			HideActivity();
			}

		/// <summary>
		/// Shows the application's throbber animation
		/// </summary>
		public void ShowActivity()
			{
			// The panel is made visible before the animation starts and hidden after it stops, so
			// the effect never runs on a hidden panel.
			waitActivity.Visible = true;
			waitActivity.StartEffect();
			} // ShowActivity

		/// <summary>
		/// Hides the application's throbber animation
		/// </summary>
		public void HideActivity()
			{
			waitActivity.StopEffect();
			waitActivity.Visible = false;
			} // HideActivity

		private void wbMain_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
			{
			}
		#region Helper functions
		/// <summary>
		/// Gets the data behind a URL request into a stream
		/// </summary>
		/// <param name="uri">The URI to submit the request on</param>
		/// <returns>The response stream or null</returns>
		private Stream RequestDocumentStream(Uri uri)
			{
			try
				{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);

				// The proxy from Messaging is set only when it does not bypass this URI; otherwise
				// the request keeps its default proxy.
				IWebProxy proxy = Messaging.GetWebProxy();
				if (proxy != null)
					{
					if (!proxy.IsBypassed(uri))
						{
						TraceLog.Append(Severity.Error,
							"Url {0} required proxy connection", uri);
						req.Proxy = proxy;
						}
					}

				// Any failure, such as an HTTP error, is logged and shown in the exception dialog,
				// and then null is returned. On success the caller owns the response stream.
				WebResponse resp = req.GetResponse();

				return resp.GetResponseStream();
				}
			catch (Exception ex)
				{
				TraceLog.Append(Severity.Error, ex);
				ManageExceptionDialog(ex);
				return null;
				}
			}
		#endregion
		}
	}
