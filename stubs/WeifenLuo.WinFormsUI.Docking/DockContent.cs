// Stands in for WeifenLuo DockPanelSuite (the served build shows no window without a theme, and no theme is served):
// the dockable window, written from the GET client's calls. A DockContent is a Form that a DockPanel hosts in one of
// its panes (a tab among the documents, a side pane, or a floating window of its own); Hide and Show take its tab
// away and bring it back while it stays in the panel's Contents.
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// A window that a DockPanel hosts.
    /// </summary>
    public interface IDockContent
    {
        DockState DockState { get; }
    }

    public class DockContentEventArgs : EventArgs
    {
        public DockContentEventArgs(IDockContent content)
        {
            Content = content;
        }

        public IDockContent Content { get; private set; }
    }

    public class DockContent : Form, IDockContent
    {
        private string tabText;
        private string toolTipText;
        private bool isHidden = true;
        // The tab page that carries this window in the panes of its DockPanel.
        internal TabPage Page = new TabPage();
        internal DockPane Pane;
        // The state it goes back to when it is docked again from a floating window.
        internal DockState LastDockedState = DockState.Unknown;

        public event EventHandler DockStateChanged;

        public DockContent()
        {
            DockAreas = DockAreas.Document | DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight
                | DockAreas.DockTop | DockAreas.DockBottom;
            AllowEndUserDocking = true;
        }

        #region Properties
        public DockPanel DockPanel { get; private set; }

        public DockState DockState { get; private set; }

        /// <summary>
        /// The state that Show(DockPanel) gives a window that is not yet in the panel.
        /// </summary>
        public DockState ShowHint { get; set; }

        public DockAreas DockAreas { get; set; }

        /// <summary>
        /// When set, closing the window from its tab, caption or floating window hides it instead.
        /// </summary>
        public bool HideOnClose { get; set; }

        /// <summary>
        /// When set, a double click on the tab floats the window, and on its floating tab docks it back.
        /// </summary>
        public bool AllowEndUserDocking { get; set; }

        /// <summary>
        /// Shown on a right click on the window's tab.
        /// </summary>
        public ContextMenuStrip TabPageContextMenuStrip { get; set; }

        public bool IsHidden
        {
            get { return isHidden; }
        }

        /// <summary>
        /// The pane of the floating window, while the window floats.
        /// </summary>
        public DockPane FloatPane
        {
            get { return DockState == DockState.Float ? Pane : null; }
        }

        /// <summary>
        /// The text of the tab; while none is given (null or empty), the window's Text.
        /// </summary>
        public string TabText
        {
            get { return string.IsNullOrEmpty(tabText) ? Text : tabText; }
            set
            {
                tabText = value;
                RefreshTab();
            }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                RefreshTab();
            }
        }
        #endregion

        #region Showing
        /// <summary>
        /// Shows the window in the panel: in the state it has there, or else in its ShowHint.
        /// </summary>
        public void Show(DockPanel dockPanel)
        {
            if (dockPanel == null)
                throw new ArgumentNullException("dockPanel");
            Show(dockPanel, DockPanel == dockPanel ? DockState : ShowHint);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockPanel == null)
                throw new ArgumentNullException("dockPanel");
            dockPanel.Place(this, dockState);
        }

        /// <summary>
        /// Inside a panel: brings the tab back if hidden, and selects it.
        /// </summary>
        public new void Show()
        {
            if (Pane == null)
                base.Show();
            else
                SetVisibleCore(true);
        }

        /// <summary>
        /// Inside a panel: selects the tab and makes the window the active content.
        /// </summary>
        public new void Activate()
        {
            if (Pane == null)
                base.Activate();
            else
                DockPanel.Activate(this, true);
        }

        /// <summary>
        /// Inside a panel, showing brings the tab back and selects it, and hiding takes the tab away.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (Pane == null)
            {
                base.SetVisibleCore(value);
                return;
            }
            if (isHidden == value)
            {
                isHidden = !value;
                if (value)
                    base.SetVisibleCore(true);
                Pane.UpdatePages();
                if (!value)
                {
                    base.SetVisibleCore(false);
                    DockPanel.Deactivated(this);
                }
            }
            if (value)
                DockPanel.Activate(this, true);
        }

        internal bool IsAllowed(DockState state)
        {
            switch (state)
            {
                case DockState.Float: return (DockAreas & DockAreas.Float) != 0;
                case DockState.Document: return (DockAreas & DockAreas.Document) != 0;
                case DockState.DockLeft: return (DockAreas & DockAreas.DockLeft) != 0;
                case DockState.DockTop: return (DockAreas & DockAreas.DockTop) != 0;
                case DockState.DockBottom: return (DockAreas & DockAreas.DockBottom) != 0;
                case DockState.DockRight:
                case DockState.DockRightAutoHide: return (DockAreas & DockAreas.DockRight) != 0;
            }
            return false;
        }

        /// <summary>
        /// Puts the window into a pane of a panel as a borderless child.
        /// </summary>
        internal void Attach(DockPanel dockPanel, DockPane pane, DockState state)
        {
            if (state != DockState.Float)
                LastDockedState = state;
            DockPanel = dockPanel;
            Pane = pane;
            DockState = state;
            isHidden = false;
            if (TopLevel)
            {
                Owner = null;
                FormBorderStyle = FormBorderStyle.None;
                TopLevel = false;
                Dock = DockStyle.Fill;
            }
            else
            {
                // Under Mono a page moved to another pane no longer draws the form in it: it gets a new page.
                Page.Controls.Remove(this);
                Page.Dispose();
                Page = new TabPage();
            }
            Page.Tag = this;
            Page.Padding = new System.Windows.Forms.Padding(0);
            Page.Controls.Add(this);
            RefreshTab();
            pane.Add(this);
            // As WinForms does, the page is in the pane and shown before the window is, so that showing the window
            // creates it (Load), then raises Shown; an empty tab control selects nothing, as Windows reports for it,
            // so that showing can give the focus to it.
            pane.Select(this);
            foreach (TabControl empty in EmptyTabControls(this))
                empty.SelectedIndex = -1;
            base.SetVisibleCore(true);
            // Windows Forms lays a parent out when a child is shown in it; Mono does not: the window fills its page.
            Page.PerformLayout();
        }

        private static System.Collections.Generic.IEnumerable<TabControl> EmptyTabControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is TabControl tabControl && tabControl.TabCount == 0 && tabControl.SelectedIndex != -1)
                    yield return tabControl;
                foreach (TabControl inner in EmptyTabControls(child))
                    yield return inner;
            }
        }

        internal void Detach()
        {
            DockPanel = null;
            Pane = null;
            DockState = DockState.Unknown;
            isHidden = true;
        }

        /// <summary>
        /// What the close button of a tab, caption or floating window does.
        /// </summary>
        internal void CloseByUser()
        {
            if (HideOnClose)
                Hide();
            else
                Close();
        }

        internal void RaiseDockStateChanged()
        {
            OnDockStateChanged(EventArgs.Empty);
        }

        internal void RaiseActivated(bool active)
        {
            if (active)
                OnActivated(EventArgs.Empty);
            else
                OnDeactivate(EventArgs.Empty);
        }

        internal void RefreshTab()
        {
            Page.Text = TabText;
            Page.ToolTipText = ToolTipText ?? string.Empty;
            if (Pane != null)
                Pane.RefreshTab(this);
        }
        #endregion

        #region Overrides
        protected virtual void OnDockStateChanged(EventArgs e)
        {
            if (DockStateChanged != null)
                DockStateChanged(this, e);
        }

        /// <summary>
        /// The tab follows the text however it is set (a window may handle OnTextChanged without its base).
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                RefreshTab();
            }
        }

        /// <summary>
        /// Docked, the window keeps its MinimumSize as Windows Forms' SetBounds does (Mono lays a docked form out below it).
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!TopLevel)
            {
                width = Math.Max(width, MinimumSize.Width);
                height = Math.Max(height, MinimumSize.Height);
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Focus coming into the window makes it the panel's active content.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (DockPanel != null)
                DockPanel.Activate(this, false);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DockPanel != null)
                DockPanel.Remove(this);
        }

        /// <summary>
        /// From the finalizer there is nothing to release: Mono's Form would reach its owner's window there, on the
        /// finalizer's thread, and throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (DockPanel != null && !DockPanel.Disposing)
                DockPanel.Remove(this);
            // Unless the page goes already with the panel, it is dropped with its window.
            if (!Page.Disposing)
            {
                if (Parent == Page)
                    Page.Controls.Remove(this);
                Page.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
