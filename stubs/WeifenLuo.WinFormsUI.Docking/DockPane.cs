// Stands in for WeifenLuo DockPanelSuite (the served build shows no window without a theme, and no theme is served):
// a pane of a DockPanel, written from the GET client's calls. It shows its windows as tabs: the documents in the
// middle, a tool pane on one side (with a caption, a close button and an edge to drag its size), or a floating window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockPane : ContainerControl
    {
        private readonly DockPanel dockPanel;
        private readonly TabControl tabs = new PaneTabs();
        private readonly Label caption;
        private readonly Control sizer;
        private Point dragStart;
        internal readonly DockState State;
        internal readonly List<DockContent> Contents = new List<DockContent>();

        /// <summary>
        /// The tabs of a pane. Under Mono a tab control whose selected last page goes while the focus is in it is
        /// entered again before it selects another, and reads the page it no longer has (the removal then stops half
        /// done, and every later paint throws): while the selection points past the pages there is nothing to enter.
        /// </summary>
        private class PaneTabs : TabControl
        {
            protected override void OnEnter(EventArgs e)
            {
                if (SelectedIndex < TabCount)
                    base.OnEnter(e);
            }
        }

        internal DockPane(DockPanel dockPanel, DockState state)
        {
            this.dockPanel = dockPanel;
            State = state;
            tabs.Dock = DockStyle.Fill;
            tabs.ShowToolTips = true;
            tabs.Visible = false;
            tabs.SelectedIndexChanged += (s, e) => OnTabSelected();
            tabs.MouseUp += OnTabMouseUp;
            tabs.MouseDoubleClick += OnTabDoubleClick;
            Controls.Add(tabs);
            if (state == DockState.Document)
            {
                tabs.ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
                return;
            }
            tabs.Alignment = TabAlignment.Bottom;
            if (state == DockState.Float)
                return;

            // A side pane: caption with a close button on top, and a sizing edge toward the middle.
            Panel bar = new Panel { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ActiveCaption };
            caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ActiveCaptionText };
            Label close = new Label { Dock = DockStyle.Right, Width = 20, Text = "x", TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = SystemColors.ActiveCaptionText, Cursor = Cursors.Hand };
            close.Click += (s, e) => { if (Selected != null) Selected.CloseByUser(); };
            bar.Controls.Add(caption);
            bar.Controls.Add(close);
            sizer = new Control { BackColor = SystemColors.ControlDark };
            bool horizontal = state == DockState.DockTop || state == DockState.DockBottom;
            sizer.Cursor = horizontal ? Cursors.HSplit : Cursors.VSplit;
            if (horizontal)
                sizer.Height = 4;
            else
                sizer.Width = 4;
            sizer.Dock = state == DockState.DockLeft ? DockStyle.Right : state == DockState.DockTop ? DockStyle.Bottom
                : state == DockState.DockBottom ? DockStyle.Top : DockStyle.Left;
            sizer.MouseDown += (s, e) => dragStart = Cursor.Position;
            sizer.MouseMove += OnSizerMove;
            Controls.Add(bar);
            Controls.Add(sizer);
            Dock = state == DockState.DockLeft ? DockStyle.Left : state == DockState.DockTop ? DockStyle.Top
                : state == DockState.DockBottom ? DockStyle.Bottom : DockStyle.Right;
            Visible = false;
        }

        /// <summary>
        /// The window whose tab is selected.
        /// </summary>
        internal DockContent Selected
        {
            // Under Mono the selection may point past the pages after the last one went.
            get { return tabs.SelectedIndex < 0 || tabs.SelectedIndex >= tabs.TabCount ? null : (DockContent)tabs.SelectedTab.Tag; }
        }

        internal void Add(DockContent content)
        {
            if (!Contents.Contains(content))
                Contents.Add(content);
            UpdatePages();
        }

        internal void Remove(DockContent content)
        {
            Contents.Remove(content);
            tabs.TabPages.Remove(content.Page);
            if (tabs.ImageList != null)
            {
                tabs.ImageList.Images.RemoveByKey(content.GetHashCode().ToString());
                foreach (DockContent other in Contents)
                    RefreshTab(other);
            }
            UpdatePages();
        }

        internal void Select(DockContent content)
        {
            if (tabs.TabPages.Contains(content.Page))
                tabs.SelectedTab = content.Page;
        }

        /// <summary>
        /// Shows a tab for each window that is not hidden, in the order they came, and the pane while it has one.
        /// </summary>
        internal void UpdatePages()
        {
            if (Disposing || IsDisposed)
                return;
            // The pane is shown before the windows come into it, and hidden after they leave.
            int shown = 0;
            foreach (DockContent content in Contents)
                if (!content.IsHidden)
                    shown++;
            if (shown > 0)
                ShowPane(true);
            int i = 0;
            foreach (DockContent content in Contents)
            {
                int at = tabs.TabPages.IndexOf(content.Page);
                if (content.IsHidden)
                {
                    if (at >= 0)
                        tabs.TabPages.Remove(content.Page);
                    continue;
                }
                if (at != i)
                {
                    if (at >= 0)
                        tabs.TabPages.Remove(content.Page);
                    tabs.TabPages.Insert(i, content.Page);
                }
                i++;
            }
            tabs.Visible = shown > 0;
            if (shown == 0)
                ShowPane(false);
            OnTabSelected();
        }

        private void ShowPane(bool show)
        {
            if (State == DockState.Float)
                ParentForm.Visible = show;
            else if (State != DockState.Document && Visible != show)
            {
                Visible = show;
                dockPanel.ApplyPortions();
            }
        }

        internal void RefreshTab(DockContent content)
        {
            if (tabs.ImageList != null && dockPanel.ShowDocumentIcon && content.Icon != null)
            {
                string key = content.GetHashCode().ToString();
                if (!tabs.ImageList.Images.ContainsKey(key))
                    tabs.ImageList.Images.Add(key, content.Icon.ToBitmap());
                content.Page.ImageIndex = tabs.ImageList.Images.IndexOfKey(key);
            }
            if (content == Selected)
                OnTabSelected();
        }

        private void OnTabSelected()
        {
            DockContent content = Selected;
            if (caption != null)
                caption.Text = content == null ? string.Empty : content.Page.Text;
            if (State == DockState.Float && content != null)
                ParentForm.Text = content.Page.Text;
            if (content != null && (State == DockState.Document || ContainsFocus))
                dockPanel.Activate(content, false);
        }

        private DockContent ContentAt(Point location)
        {
            for (int i = 0; i < tabs.TabCount; i++)
                if (tabs.GetTabRect(i).Contains(location))
                    return (DockContent)tabs.TabPages[i].Tag;
            return null;
        }

        /// <summary>
        /// A right click opens the window's tab menu, a middle click closes it.
        /// </summary>
        private void OnTabMouseUp(object sender, MouseEventArgs e)
        {
            DockContent content = ContentAt(e.Location);
            if (content == null)
                return;
            if (e.Button == MouseButtons.Middle)
                content.CloseByUser();
            else if (e.Button == MouseButtons.Right && content.TabPageContextMenuStrip != null)
            {
                tabs.SelectedTab = content.Page;
                content.TabPageContextMenuStrip.Show(tabs, e.Location);
            }
        }

        /// <summary>
        /// A double click floats a docked window, and docks a floating one back where it was.
        /// </summary>
        private void OnTabDoubleClick(object sender, MouseEventArgs e)
        {
            DockContent content = ContentAt(e.Location);
            if (content == null || !content.AllowEndUserDocking)
                return;
            DockState target = State == DockState.Float ? content.LastDockedState : DockState.Float;
            if (content.IsAllowed(target))
                content.Show(dockPanel, target);
        }

        private void OnSizerMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Point now = Cursor.Position;
            int delta = sizer.Dock == DockStyle.Right ? now.X - dragStart.X : sizer.Dock == DockStyle.Left ? dragStart.X - now.X
                : sizer.Dock == DockStyle.Bottom ? now.Y - dragStart.Y : dragStart.Y - now.Y;
            dragStart = now;
            bool horizontal = sizer.Dock == DockStyle.Top || sizer.Dock == DockStyle.Bottom;
            dockPanel.SetPortion(State, horizontal ? Height + delta : Width + delta);
        }
    }

    /// <summary>
    /// The window of a floating DockContent.
    /// </summary>
    internal class FloatWindow : Form
    {
        internal readonly DockPane Pane;

        internal FloatWindow(DockPanel dockPanel, Size size)
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = size;
            Form owner = dockPanel.FindForm();
            Owner = owner;
            Rectangle area = dockPanel.RectangleToScreen(dockPanel.ClientRectangle);
            Location = new Point(area.X + Math.Max(0, (area.Width - Width) / 2), area.Y + Math.Max(0, (area.Height - Height) / 2));
            Pane = new DockPane(dockPanel, DockState.Float) { Dock = DockStyle.Fill };
            Controls.Add(Pane);
        }

        /// <summary>
        /// As for a DockContent, nothing is released from the finalizer (Mono's Form would reach its owner there).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                base.Dispose(disposing);
        }

        /// <summary>
        /// Closing the window closes (or hides) the windows it holds; it goes away once it holds none.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason != CloseReason.UserClosing || Pane.Contents.Count == 0)
                return;
            e.Cancel = true;
            foreach (DockContent content in Pane.Contents.ToArray())
                content.CloseByUser();
        }
    }
}
