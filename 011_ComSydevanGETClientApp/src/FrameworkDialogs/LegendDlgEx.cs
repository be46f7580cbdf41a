using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    public partial class LegendDlgEx : GETWindow
    {
        #region Private fields
        private List<GenericGraphWindow> allWnds;

        private bool closeOnEmpty;
        #endregion

        #region Construction
        public LegendDlgEx()
        {
            InitializeComponent();
            Translate();

            allWnds = new List<GenericGraphWindow>();

            this.NoTabPageShown += LegendDlgEx_NoTabPageShown;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised when user selects a new KPI through the legend
        /// </summary>
        public event EventHandler<LegendSelectionEventArgs> KPISelected;

        /// <summary>
        /// Raised when user selects a new page of a KPI through the legend
        /// </summary>
        public event EventHandler<LegendSelectionEventArgs> KPIPageSelected;

        /// <summary>
        /// Raised when user removes a page of a KPI through the legend
        /// </summary>
        public event EventHandler<LegendSelectionEventArgs> KPIPageRemoved;

        /// <summary>
        /// Raised when the last tab page of the legend has been removed
        /// </summary>
        public event EventHandler NoTabPageShown;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets whether the legend closes when no tab page remains
        /// </summary>
        public bool CloseOnEmpty
        {
            set { closeOnEmpty = value; }
            get { return closeOnEmpty; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new legend tab for a KPI to the basket
        /// </summary>
        /// <param name="name">
        /// The name of the legend tab for the KPI
        /// </param>
        /// <param name="graphWnd">
        /// The window handling this KPI
        /// </param>
        /// <param name="args">
        /// The KPI this legend is valid for
        /// </param>
        /// <param name="colMrg">
        /// The color manager handling the drawing colors for the KPI
        /// </param>
        public void AddTabPage(string name, 
            GenericGraphWindow graphWnd,
            KPIEventArgs args,
            IColorManager colMrg)
        {
            tabLegends.SuspendLayout();

            // Register this window
            if (graphWnd != null && !allWnds.Contains(graphWnd))
            {
                // Subscriptions are made once per window, guarded by allWnds, so repeated
                // AddTabPage calls for the same window do not raise the legend events twice on it.
                graphWnd.KPIRemoved += OnKPIRemovedFromGraphWindow;
                // Closing the graph window is what removes its pages and unhooks these handlers;
                // without it the legend would keep pages pointing at a disposed window.
                graphWnd.FormClosed += OnGraphWindowClosed;
                this.KPISelected += graphWnd.OnLegendKPISelected;
                this.KPIPageSelected += graphWnd.OnLegendKPIPageSelected;
                allWnds.Add(graphWnd);
            }

            // Decides the tab pages to be added to the legend.
            TabPage page = null;
            // Only paletted and continuous colour managers get a legend page; for user-defined or
            // any other type, page stays null and nothing is added, although the window is still
            // registered above.
            switch (colMrg.ManagerType)
            {
                case ColorManagerType.Paletted:
                    page = new PaletteTabPage();
                    break;

                case ColorManagerType.Continuous:
                    page = new GradientTabPage();
                    break;
                    
                case ColorManagerType.UserDefined:
                    // No legend page is built for user-defined colours.
                    page = null;
                    break;

            }

            // Adds the created pages to the legend
            if (page != null && page is ILegendTabPage)
            {
                // Convert to common base interface
                ILegendTabPage legPage = page as ILegendTabPage;

                // Assign the graph window and the KPI
                page.Name = name;
                page.Text = _T(string.Format("m_property_{0}", 
                    args.PropertyDefinition.Name));

                legPage.Translator = this.Translator;
                legPage.GraphWindow = graphWnd;
                legPage.KPI = args;
                legPage.KPIValueSelected += OnPanelKPIValueSelected;
                legPage.ColorManager = colMrg;
                
                // Insert tabpage at appropriate index
                int insertIndex = FindInsertionPoint(graphWnd);
                // FindInsertionPoint returns the index of the first existing page of this window,
                // so a new page goes in front of that window's group and keeps pages of one window
                // adjacent. With pages [A1, A2, B1] and a new page for B, the index is 2 and the
                // result is [A1, A2, B-new, B1]; a window with no pages yet gets -1 and its page
                // is appended.
                if(insertIndex == -1)
                    tabLegends.TabPages.Add(page);
                else
                    tabLegends.TabPages.Insert(insertIndex, page);

                // Selecting the page raises tabLegends_Selected, which activates the graph window
                // and raises KPIPageSelected.
                tabLegends.SelectTab(page);
            }

            tabLegends.ResumeLayout();
        }

        /// <summary>
        /// Finds the insertion point of a tabpage, within a particular
        /// KPI
        /// </summary>
        private int FindInsertionPoint(GenericGraphWindow wnd)
        {
            TabPage lastPage = null;
            foreach(TabPage page in this.tabLegends.TabPages)
            {
                // Assumes every page in the control is an ILegendTabPage; any other page type
                // would make tp null and throw here.
                ILegendTabPage tp = page as ILegendTabPage;
                if (tp.GraphWindow == wnd)
                {
                    lastPage = page;
                    break;
                }
            }

            if (lastPage == null) return -1;
            else
            {
                return this.tabLegends.TabPages.IndexOf(lastPage);
            }
        }

        /// <summary>
        /// Removes a tab page from the legend
        /// </summary>
        /// <param name="name">
        /// The name of the tab page to remove
        /// </param>
        public void RemoveTabPage(string name)
        {
            // Looks pages up by their Name key, which AddTabPage sets from its name argument.
            if(tabLegends.TabPages.ContainsKey(name))
            {    
                TabPage page = tabLegends.TabPages[name];
                // The page is removed before KPIPageRemoved is raised, so handlers already see the
                // updated tab collection. Unlike the window-based overloads, this one never raises
                // NoTabPageShown.
                tabLegends.TabPages.Remove(page);

                // Raise Last KPI Removed Event
                if(KPIPageRemoved != null)
                    KPIPageRemoved(this, new LegendSelectionEventArgs(
                        new KPIValueEventArgs((page as ILegendTabPage).KPI, null),
                        (page as ILegendTabPage).GraphWindow));
            }       
        }

        /// <summary>
        /// Removes a tab page from the legend
        /// </summary>
        /// <param name="graphWnd">
        /// The reference to the graph window whose page needs to be removed
        /// </param>
        /// <param name="args">
        /// The KPI whose page needs to be removed
        /// </param>
        public void RemoveTabPage(GenericGraphWindow graphWnd, KPIEventArgs args)
        {
            if (graphWnd == null)
                throw new ArgumentNullException("graphWnd");
            if (args == null)
                throw new ArgumentNullException("args");

            tabLegends.SuspendLayout();

            // Locate page with this graph window as the child
            List<TabPage> lstPages = new List<TabPage>();
            foreach (TabPage page in tabLegends.TabPages)
            {
                ILegendTabPage legPage = page as ILegendTabPage;
                if (legPage != null)
                {
                    // Check if graph window matches
                    if (legPage.GraphWindow == graphWnd)
                    {
                        // Check if KPI matches
                        if (args.Equals(legPage.KPI))
                            lstPages.Add(page);
                    }
                }
            }

            foreach (TabPage page in lstPages)
            {
                tabLegends.TabPages.Remove(page);

                // Raise LastPage Removed Event
                if (KPIPageRemoved != null)
                    KPIPageRemoved(this, new LegendSelectionEventArgs(
                        new KPIValueEventArgs((page as ILegendTabPage).KPI, null),
                        (page as ILegendTabPage).GraphWindow));
            }

            tabLegends.ResumeLayout();
        }

        /// <summary>
        /// Removes a tab page from the legend (which may represents a different
        /// page of the same kpi)
        /// </summary>
        /// <param name="graphWnd">
        /// The reference to the graph window whose page needs to be removed
        /// </param>
        /// <param name="args">
        /// The KPI whose definition selects the pages to remove
        /// </param>
        public void RemovePreviousKPITabPage(GenericGraphWindow graphWnd,
            KPIEventArgs args)
        {
            if (graphWnd == null)
                throw new ArgumentNullException("graphWnd");
            if (args == null)
                throw new ArgumentNullException("args");
            
            // Locate page with this graph window as the child
            List<TabPage> lstPages = new List<TabPage>();
            foreach (TabPage page in tabLegends.TabPages)
            {
                ILegendTabPage legPage = page as ILegendTabPage;
                if (legPage != null)
                {
                    // Check if graph window matches
                    if (legPage.GraphWindow == graphWnd)
                    {
                        // Check if KPI matches
                        if (legPage.KPI.Definition == args.Definition)
                            lstPages.Add(page);
                    }
                }
            }

            foreach (TabPage page in lstPages)
            {
                tabLegends.TabPages.Remove(page);

                // Raise LastPage Removed Event
                if (KPIPageRemoved != null)
                    KPIPageRemoved(this, new LegendSelectionEventArgs(
                        new KPIValueEventArgs((page as ILegendTabPage).KPI, null),
                        (page as ILegendTabPage).GraphWindow));
            }
        }

        /// <summary>
        /// Removes all KPI tabpages of a graph window
        /// </summary>
        public void RemoveAllTabPages(GenericGraphWindow graphWnd)
        {
            if (graphWnd == null)
                throw new ArgumentNullException("graphWnd");

            tabLegends.SuspendLayout();

            // Locate page with this graph window as the child
            List<TabPage> lstPages = new List<TabPage>();
            foreach (TabPage page in tabLegends.TabPages)
            {
                ILegendTabPage legPage = page as ILegendTabPage;
                if (legPage != null)
                {
                    // Check if graph window matches
                    if (legPage.GraphWindow == graphWnd)
                        lstPages.Add(page);
                }
            }

            foreach (TabPage page in lstPages)
            {
                tabLegends.TabPages.Remove(page);

                // Raise LastPage Removed Event
                if (KPIPageRemoved != null)
                    KPIPageRemoved(this, new LegendSelectionEventArgs(
                        new KPIValueEventArgs((page as ILegendTabPage).KPI, null),
                        (page as ILegendTabPage).GraphWindow));
            }

            tabLegends.ResumeLayout();

            // Raise Blank
            if (tabLegends.TabCount == 0 && NoTabPageShown != null)
                NoTabPageShown(this, new EventArgs());
        }

        /// <summary>
        /// Removes all the kpi tabpages that match all the given properties 
        /// of a graph window
        /// </summary>
        /// <param name="graphWnd">
        /// The graph window whose tab pages need to be removed
        /// </param>
        /// <param name="pdefs">
        /// The property definitions specifying which tabpages to remove
        /// </param>
        public void RemoveTabPages(GenericGraphWindow graphWnd, 
            IEnumerable<BOPropertyDef> pdefs)
        {
            if (graphWnd == null)
                throw new ArgumentNullException("graphWnd");
            if (pdefs == null)
                throw new ArgumentNullException("pdefs");

            tabLegends.SuspendLayout();

            // Locate page with this graph window as the child
            List<TabPage> lstPages = new List<TabPage>();
            // The sequence is copied once so pdefs is enumerated only a single time, however many
            // pages are checked.
            List<BOPropertyDef> lstPdefs = new List<BOPropertyDef>(pdefs);

            foreach (TabPage page in tabLegends.TabPages)
            {
                ILegendTabPage legPage = page as ILegendTabPage;
                if (legPage != null)
                {
                    // Check if graph window matches
                    if (legPage.GraphWindow == graphWnd &&
                            lstPdefs.Contains(legPage.KPI.PropertyDefinition))
                        lstPages.Add(page);
                }
            }

            foreach (TabPage page in lstPages)
            {
                tabLegends.TabPages.Remove(page);

                // Raise LastPage Removed Event
                if (KPIPageRemoved != null)
                    KPIPageRemoved(this, new LegendSelectionEventArgs(
                        new KPIValueEventArgs((page as ILegendTabPage).KPI, null),
                        (page as ILegendTabPage).GraphWindow));
            }

            tabLegends.ResumeLayout();

            // Raise Blank
            if (tabLegends.TabCount == 0 && NoTabPageShown != null)
                NoTabPageShown(this, new EventArgs());
        }

        /// <summary>
        /// Removes all the kpi tabpages that match a BODef of a graph window
        /// </summary>
        /// <param name="graphWnd">
        /// The graph window whose tab pages need to be removed
        /// </param>
        /// <param name="def">
        /// The BODef specifying which tabpages to remove
        /// </param>
        public void RemoveTabPages(GenericGraphWindow graphWnd,
            BODef def)
        {
            if (graphWnd == null)
                throw new ArgumentNullException("graphWnd");
            if (def == null)
                throw new ArgumentNullException("def");

            tabLegends.SuspendLayout();

            // Locate page with this graph window as the child
            List<TabPage> lstPages = new List<TabPage>();
            foreach (TabPage page in tabLegends.TabPages)
            {
                ILegendTabPage legPage = page as ILegendTabPage;
                if (legPage != null)
                {
                    // Check if graph window matches
                    if (legPage.GraphWindow == graphWnd &&
                            legPage.KPI.Definition == def)
                        lstPages.Add(page);
                }
            }

            foreach (TabPage page in lstPages)
            {
                tabLegends.TabPages.Remove(page);

                // Raise LastPage Removed Event
                if (KPIPageRemoved != null)
                    KPIPageRemoved(this, new LegendSelectionEventArgs(
                        new KPIValueEventArgs((page as ILegendTabPage).KPI, null),
                        (page as ILegendTabPage).GraphWindow));
            }

            tabLegends.ResumeLayout();

            // Raise Blank
            if (tabLegends.TabCount == 0 && NoTabPageShown != null)
                NoTabPageShown(this, new EventArgs());
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Called when a KPI is selected from within a page
        /// </summary>
        private void OnPanelKPIValueSelected(object sender,
            KPIValueEventArgs e)
        {
            // Get the selected KPI
            if (KPISelected != null)
            {
                LegendSelectionEventArgs args = new LegendSelectionEventArgs(
                    e,(sender as ILegendTabPage).GraphWindow);

                // Display the selected KPI in the graph window
                KPISelected(this, args);
            }
        }

        /// <summary>
        /// Called when a KPI is removed from the graph window's basket
        /// </summary>
        private void OnKPIRemovedFromGraphWindow(object sender, KPIEventArgs e)
        {
            this.RemoveTabPage(sender as GenericGraphWindow, e);
        }

        /// <summary>
        /// Called when the graph window is closed
        /// </summary>
        private void OnGraphWindowClosed(object sender, FormClosedEventArgs e)
        {
            if (!(sender is GenericGraphWindow))
                return;

            GenericGraphWindow wnd = sender as GenericGraphWindow;
            wnd.KPIRemoved -= OnKPIRemovedFromGraphWindow;
            wnd.FormClosed -= OnGraphWindowClosed;

            // Both legend events hooked by AddTabPage are unhooked here.
            this.KPISelected -= wnd.OnLegendKPISelected;
            this.KPIPageSelected -= wnd.OnLegendKPIPageSelected;
            // Runs before the window leaves allWnds, so KPIPageRemoved fires for each of its pages
            // and NoTabPageShown fires if the legend becomes empty.
            this.RemoveAllTabPages(wnd);

            allWnds.Remove(wnd); // un-register
        }

        /// <summary>
        /// Called when there are no more tabpages to be displayed
        /// </summary>
        private void LegendDlgEx_NoTabPageShown(object sender, EventArgs e)
        {
            if (this.CloseOnEmpty)
            {
                // With HideOnClose set, the docked panel is only hidden, so a later AddTabPage can
                // show it again; a panel that is already hidden falls through to Close.
                if (this.HideOnClose && !this.IsHidden)
                    this.Hide();
                else
                    this.Close();
            }
        }

        /// <summary>
        /// Called when a tabpage is selected, we update the owner 
        /// selections
        /// </summary>
        private void tabLegends_Selected(object sender, 
            TabControlEventArgs e)
        {
            // Selected can be raised with no page, for example when the last tab is removed.
            if (e.TabPage == null) return;

            // Activate the associated page
            TabPage selectedPage = e.TabPage;
            ILegendTabPage legPage = selectedPage as ILegendTabPage;

            // Activating the owning graph window brings it forward when its legend tab is picked.
            if (legPage.GraphWindow != null)
            {
                legPage.GraphWindow.Activate();
            }
            
            // Notify the owner
            if (KPIPageSelected != null)
            {
                KPIPageSelected(this, new LegendSelectionEventArgs(
                    new KPIValueEventArgs(legPage.KPI, null), 
                    legPage.GraphWindow));
            }
        }

        /// <summary>
        /// Called when the user selectds to close a legend
        /// </summary>
        private void stripCloseLegend_Click(object sender, EventArgs e)
        {
            // Assumes a page is selected; with no tabs, legPage is null and the next line throws.
            TabPage selectedPage = this.tabLegends.SelectedTab;
            ILegendTabPage legPage = selectedPage as ILegendTabPage;

            // Last tab page being closed
            if (CountTabPages(legPage.GraphWindow) == 1)
            {
                if (MessageBox.Show(this, "Close the main window also ?",
                    "Closing legend", MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question) == DialogResult.No)
                    return;

                legPage.GraphWindow.Close();
            }
            else
            {
                // Removing directly here raises neither KPIPageRemoved nor NoTabPageShown.
                this.tabLegends.TabPages.Remove(selectedPage);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Gets the legend tab pages
        /// </summary>
        private IEnumerable<ILegendTabPage> LegendTabPages
        {
            get
            {
                foreach (TabPage page in this.tabLegends.TabPages)
                {
                    // Filters out any tab that is not a legend page, so callers can cast safely.
                    if (page is ILegendTabPage)
                        yield return page as ILegendTabPage;
                }
            }
        }

        /// <summary>
        /// Gets all tab pages owned by a graph window
        /// </summary>
        /// <param name="wnd">
        /// The graph window for whom this tabpage belongs to
        /// </param>
        /// <returns>
        /// An array of lenged tabpages
        /// </returns>
        public IEnumerable<ILegendTabPage> GetTabPages(GenericGraphWindow wnd)
        {
            foreach (ILegendTabPage legPage in this.LegendTabPages)
            {
                // Throws if a legend page has a null GraphWindow, which AddTabPage allows when
                // graphWnd is null.
                if (legPage.GraphWindow.Equals(wnd))
                    yield return legPage;
            }
        }

        /// <summary>
        /// Activates a tab page
        /// </summary>
        /// <param name="page">
        /// The page to be activated
        /// </param>
        public void ActivateTabPage(ILegendTabPage page)
        {
            // A page not in the control gives -1, which clears the selection.
            this.tabLegends.SelectedIndex = tabLegends.TabPages.IndexOf(page as TabPage);
        }

        /// <summary>
        /// Gets or sets the selected page, if missing, null is
        /// returned
        /// </summary>
        public ILegendTabPage SelectedTabPage
        {
            get
            {
                return this.tabLegends.SelectedTab as ILegendTabPage;
            }
            set
            {
                // The setter throws on null. KPISelected is raised even when the page was already
                // selected, unlike the tab control's own Selected event.
                this.tabLegends.SelectedTab = value.TabPage;
                if (KPISelected != null)
                {
                    LegendSelectionEventArgs args = new LegendSelectionEventArgs(
                        new KPIValueEventArgs(value.KPI, null),
                        value.GraphWindow);
                    this.KPISelected(this, args);
                }
            }
        }

        /// <summary>
        /// Counts all tabpages owned by a graph window
        /// </summary>
        private int CountTabPages(GenericGraphWindow wnd)
        {
            int count = 0;
            foreach (ILegendTabPage legPage in this.LegendTabPages)
            {
                if (legPage.GraphWindow.Equals(wnd)) count++;
            }

            return count;
        }
        #endregion

        #region On Convenience closing
        /// <summary>
        /// Called when the form closing
        /// </summary>
        private void LegendDlgEx_FormClosing(object sender,
            FormClosingEventArgs e)
        {
            // A user close only hides the legend so its pages and window subscriptions survive;
            // closes for other reasons, such as application exit, go through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Visible = false;
                this.Hide();
                // Cancelling is what keeps the form alive; without it the form would be disposed
                // after hiding.
                e.Cancel = true;
            }
        }
        #endregion
    }
}
