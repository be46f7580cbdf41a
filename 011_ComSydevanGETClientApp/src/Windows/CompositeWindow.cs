using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.IO;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;

namespace Com.Sydevan.GET.ClientApp.Windows
{
   /// <summary>
   /// Represents the composition window.
   /// A composition is a web page that embeds our business objects. 
   /// All objects are displayed on a dockPanel that can contain as many 
   /// windows as desired, with a browser in the upper part of the screen 
   /// to navigate within our entities.
   /// </summary>
   public class CompositeWindow : GETEntityWindow
   {
      /// <summary>
      /// The delegate to manage a browser window event.
      /// Note that for future use as we can display in one dockpanel an entity described by the
      /// html page.
      /// </summary>
      public event EventHandler<BrowserWindow.BrowserTaskEventArgs> BrowserTaskRaised;

      private BrowserWindow.QueryParms parms;
      
      /// <summary>
      /// The default constructor. Initializes this.
      /// </summary>
      public CompositeWindow()
      {
         InitializeComponent();
         BrowserTaskRaised += OnBrowserTaskRaised;
      }

      /// <summary>
      /// Real constructor for us.
      /// </summary>
      /// <param name="parms">The URL that is to be navigated to in the browser</param>
      public CompositeWindow(string parms)
         : this()
      {
         // Fails on an empty or null string, since the first character is read before any check. A
         // string without a leading '?' gets one, so "bvdid=7&alert=3" becomes "?bvdid=7&alert=3"
         // before QueryParms parses it.
         if (parms[0] != '?')
            parms = string.Format("?{0}", parms);
         this.parms = new BrowserWindow.QueryParms(parms);

         // The browser only navigates when "bvdid" is present; otherwise the upper pane stays
         // empty.
         if (Parameters["bvdid"] != null)
         {
            // Builds a local file path under the startup folder, then adds the alert as a URI
            // fragment: bvdid 7 and alert 3 give "Alert_7.html#3".
            string url = Path.Combine(Application.StartupPath, string.Format("Alert_{0}.html", Parameters["bvdid"]));
            Uri resultUri = new Uri(new Uri(url).AbsoluteUri + "#" + Parameters["alert"]);

            pnlBrowser.Url = resultUri;
         }
      }

      /// <summary>
      /// Return the parameter object (specific class to navigation with Javascript links).
      /// </summary>
      protected BrowserWindow.QueryParms Parameters
      {
         get
         {
            return parms;
         }
      }

      /// <summary>
      /// The dockpanel property.
      /// </summary>
      public DockPanel MyDockPanel
      {
         get
         {
            return pnlDockPlace;
         }
      }

      /// <summary>
      /// Double click event: Display the basiq company filter.
      /// </summary>
      private void pnlDockPlace_DoubleClick(object sender, EventArgs e)
      {
         UIFormFilter filter = new UIFormFilter("CompanyBasicFilter", ClientSettings.FiltersFileName);
         EntitySearchWindow wnd = new EntitySearchWindow(filter);
         wnd.Show(MyDockPanel, DockState.Document);
      }

      /// <summary>
      //We manage the javascript navigation with internal function "Get" that
      //generate a "get" url type managed by this method. All the navigation parameters are in the url
      /// </summary>
      private void pnlBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
      {
         if (e.Url.Scheme == "get")
         {
            // Pages link to entities through a custom "get" scheme. Navigation to it is always
            // cancelled so the browser never tries to load it, and the link is handled here
            // instead.
            e.Cancel = true;

            try
            {
               // The link path must name a BrowserTask member, compared case-insensitively. Any
               // other path shows the failing URL and drops the link.
               BrowserTask task = (BrowserTask)Enum.Parse(typeof(BrowserTask), e.Url.AbsolutePath, true);
            }
            catch (ArgumentException)
            {
               GETMessageBox.Show("Failed to parse URL\n" + e.Url.ToString(), null, false);
               return;
            }

            BrowserWindow.BrowserTaskEventArgs taskArgs = new BrowserWindow.BrowserTaskEventArgs(e.Url.AbsolutePath, e.Url.Query);

            // Windows in the dock area are named "<task>_<entity ID>", so a second click on the
            // same link brings the open window forward instead of opening a duplicate.
            GETWindow existingWindow = FindExistingWindow(taskArgs.Parameters["task"]);

            if (existingWindow != null)
            {
               existingWindow.Activate();
               return;
            }

            // The event is raised only when no matching window is already docked.
            if (BrowserTaskRaised != null)
            {
               BrowserTaskRaised(this, taskArgs);
            }
         }
      }

      /// <summary>
      /// Display the title of the Composite window (inside or outside the dockpanel).
      /// </summary>
      private void CompositeWindow_Load(object sender, EventArgs e)
      {
         // The title includes the entity's display name only when an entity is assigned. A window
         // built from a URL alone gets the generic title.
         if (Entity != null)
            base.TabText = this.Text = this.ToolTipText = string.Format(_T("m_CompositeWindowFor"), Entity.DisplayName);
         else
            base.TabText = this.Text = this.ToolTipText = _T("m_CompositeWindow");
      }

      /// <summary>
      /// Find in the dockpanel our window, then return it.
      /// </summary>
      private GETWindow FindExistingWindow(string task)
      {
         // Windows are named after the entity ID, so without an entity no docked window can match.
         if (Entity == null)
            return null;
         string lookingFor = string.Format("{0}_{1}", task, Entity.ID);

         IDockContent lookedFor = null;

         foreach (IDockContent doc in pnlDockPlace.Contents)
         {
            if (doc is GETWindow && lookingFor == (doc as GETWindow).Name)
            {
               lookedFor = doc;
               break;
            }

         }

         return lookedFor as GETWindow;
      }

      /// <summary>
      /// The document has been completed (no more navigation).
      /// </summary>
      private void pnlBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
      {

      }


      private void OnBrowserTaskRaised(object sender, BrowserWindow.BrowserTaskEventArgs e)
      {

      }

      private void pnlDockPlace_ContentAdded(object sender, DockContentEventArgs e)
      {

      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.splitContainer1 = new System.Windows.Forms.SplitContainer();
         this.pnlBrowser = new System.Windows.Forms.WebBrowser();
         this.pnlDockPlace = new WeifenLuo.WinFormsUI.Docking.DockPanel();
         this.splitContainer1.Panel1.SuspendLayout();
         this.splitContainer1.Panel2.SuspendLayout();
         this.splitContainer1.SuspendLayout();
         this.SuspendLayout();
         // 
         // splitContainer1
         // 
         this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.splitContainer1.Location = new System.Drawing.Point(0, 0);
         this.splitContainer1.Name = "splitContainer1";
         this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
         // 
         // splitContainer1.Panel1
         // 
         this.splitContainer1.Panel1.Controls.Add(this.pnlBrowser);
         // 
         // splitContainer1.Panel2
         // 
         this.splitContainer1.Panel2.Controls.Add(this.pnlDockPlace);
         this.splitContainer1.Size = new System.Drawing.Size(944, 733);
         this.splitContainer1.SplitterDistance = 248;
         this.splitContainer1.TabIndex = 0;
         // 
         // pnlBrowser
         // 
         this.pnlBrowser.AllowWebBrowserDrop = false;
         this.pnlBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pnlBrowser.Location = new System.Drawing.Point(0, 0);
         this.pnlBrowser.MinimumSize = new System.Drawing.Size(20, 20);
         this.pnlBrowser.Name = "pnlBrowser";
         this.pnlBrowser.Size = new System.Drawing.Size(944, 248);
         this.pnlBrowser.TabIndex = 0;
         this.pnlBrowser.WebBrowserShortcutsEnabled = false;
         this.pnlBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.pnlBrowser_DocumentCompleted);
         this.pnlBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.pnlBrowser_Navigating);
         // 
         // pnlDockPlace
         // 
         this.pnlDockPlace.ActiveAutoHideContent = null;
         this.pnlDockPlace.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pnlDockPlace.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
         this.pnlDockPlace.Location = new System.Drawing.Point(0, 0);
         this.pnlDockPlace.Name = "pnlDockPlace";
         this.pnlDockPlace.Size = new System.Drawing.Size(944, 481);
         this.pnlDockPlace.TabIndex = 0;
         this.pnlDockPlace.ContentAdded += new System.EventHandler<WeifenLuo.WinFormsUI.Docking.DockContentEventArgs>(this.pnlDockPlace_ContentAdded);
         this.pnlDockPlace.DoubleClick += new System.EventHandler(this.pnlDockPlace_DoubleClick);
         // 
         // CompositeWindow
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(944, 733);
         this.Controls.Add(this.splitContainer1);
         this.Name = "CompositeWindow";
         this.TabText = "CompositeWindow";
         this.Text = "CompositeWindow";
         this.Load += new System.EventHandler(this.CompositeWindow_Load);
         this.splitContainer1.Panel1.ResumeLayout(false);
         this.splitContainer1.Panel2.ResumeLayout(false);
         this.splitContainer1.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      private SplitContainer splitContainer1;
      private WebBrowser pnlBrowser;
      private DockPanel pnlDockPlace;
   }
}
