// Stands in for WeifenLuo DockPanelSuite (the served build shows no window without a theme, and no theme is served):
// the docking frame, written from the GET client's calls. A DockPanel hosts DockContent windows: documents as tabs
// in the middle, tool windows in side panes (DockLeft, DockRight, DockTop, DockBottom; the auto-hide state of a side
// shows as that side's pane), and each floating window as a window of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockPanel : Panel
    {
        private readonly List<IDockContent> contents = new List<IDockContent>();
        private readonly ReadOnlyCollection<IDockContent> readOnlyContents;
        private readonly DockPane documentPane;
        private readonly Dictionary<DockState, DockPane> sidePanes = new Dictionary<DockState, DockPane>();
        private readonly Dictionary<DockState, double> portions = new Dictionary<DockState, double>();
        private DockContent activeContent;
        // The document or floating window that last raised Activated.
        private DockContent activeWindow;
        private DockPanelSkin skin;
        // The window whose ContentAdded runs: not yet counted among the documents (it takes its state after the event).
        private DockContent adding;

        public event EventHandler<DockContentEventArgs> ContentAdded;
        public event EventHandler<DockContentEventArgs> ContentRemoved;

        public DockPanel()
        {
            readOnlyContents = new ReadOnlyCollection<IDockContent>(contents);
            documentPane = new DockPane(this, DockState.Document) { Dock = DockStyle.Fill };
            // Docking runs from the last control to the first: the side panes take the edges, the documents the rest.
            Controls.Add(documentPane);
            foreach (DockState side in new[] { DockState.DockLeft, DockState.DockRight, DockState.DockTop, DockState.DockBottom })
            {
                sidePanes[side] = new DockPane(this, side);
                portions[side] = 0.25;
                Controls.Add(sidePanes[side]);
            }
        }

        #region Properties
        /// <summary>
        /// Every window in the panel, hidden ones included, in the order they came.
        /// </summary>
        public ReadOnlyCollection<IDockContent> Contents
        {
            get { return readOnlyContents; }
        }

        /// <summary>
        /// The window that was last selected or focused.
        /// </summary>
        public IDockContent ActiveContent
        {
            get { return activeContent; }
        }

        /// <summary>
        /// The documents not hidden.
        /// </summary>
        public int DocumentsCount
        {
            get
            {
                int count = 0;
                foreach (DockContent content in contents)
                    if (content.DockState == DockState.Document && !content.IsHidden && content != adding)
                        count++;
                return count;
            }
        }

        /// <summary>
        /// Background of the middle while no document is open.
        /// </summary>
        public Color DockBackColor
        {
            get { return documentPane.BackColor; }
            set { documentPane.BackColor = value; }
        }

        /// <summary>
        /// Width of the left pane: a share of the panel up to 1, else pixels.
        /// </summary>
        public double DockLeftPortion
        {
            get { return portions[DockState.DockLeft]; }
            set { portions[DockState.DockLeft] = value; ApplyPortions(); }
        }

        public double DockRightPortion
        {
            get { return portions[DockState.DockRight]; }
            set { portions[DockState.DockRight] = value; ApplyPortions(); }
        }

        /// <summary>
        /// Shows each document's icon on its tab.
        /// </summary>
        public bool ShowDocumentIcon { get; set; }

        public DocumentStyle DocumentStyle { get; set; }

        public IDockContent ActiveAutoHideContent { get; set; }

        /// <summary>
        /// The tabs take the skin's text font.
        /// </summary>
        public DockPanelSkin Skin
        {
            get { return skin; }
            set
            {
                skin = value;
                if (skin != null && skin.DockPaneStripSkin != null && skin.DockPaneStripSkin.TextFont != null)
                    documentPane.Font = skin.DockPaneStripSkin.TextFont;
            }
        }
        #endregion

        #region Placing windows
        /// <summary>
        /// Puts a window in the pane of the state (one its DockAreas allow), selects it, and tells of the change.
        /// </summary>
        internal void Place(DockContent content, DockState state)
        {
            if (!content.IsAllowed(state))
                state = content.IsAllowed(content.ShowHint) ? content.ShowHint
                    : content.IsAllowed(DockState.Document) ? DockState.Document : DockState.Float;
            bool added = content.DockPanel != this;
            if (!added && content.DockState == state)
            {
                content.Show();
                return;
            }
            if (content.DockPanel != null)
                content.Pane.Remove(content);
            if (!added)
                Deactivated(content);
            else if (content.DockPanel != null)
                content.DockPanel.Remove(content);
            CloseEmptyFloatWindow(content.Pane);

            DockPane pane;
            if (state == DockState.Float)
                pane = new FloatWindow(this, content.Size).Pane;
            else if (state == DockState.Document)
                pane = documentPane;
            else
                pane = sidePanes[state == DockState.DockRightAutoHide ? DockState.DockRight : state];
            content.Attach(this, pane, state);
            if (added)
            {
                contents.Add(content);
                adding = content;
                if (ContentAdded != null)
                    ContentAdded(this, new DockContentEventArgs(content));
                adding = null;
                // The handler may have closed it.
                if (content.DockPanel != this)
                    return;
            }
            content.RaiseDockStateChanged();
            Activate(content, true);
        }

        internal void Remove(DockContent content)
        {
            if (!contents.Remove(content))
                return;
            DockPane pane = content.Pane;
            content.Detach();
            if (!pane.Disposing && !pane.IsDisposed)
                pane.Remove(content);
            CloseEmptyFloatWindow(pane);
            Deactivated(content);
            if (ContentRemoved != null)
                ContentRemoved(this, new DockContentEventArgs(content));
        }

        private static void CloseEmptyFloatWindow(DockPane pane)
        {
            if (pane != null && pane.State == DockState.Float && pane.Contents.Count == 0 && !pane.Disposing)
                pane.ParentForm.Close();
        }

        /// <summary>
        /// Selects the window's tab when asked to, and makes it the active content. A document or floating window
        /// that becomes active raises Activated, and the one it follows Deactivate; tool windows shown in side panes
        /// take no activation from being shown.
        /// </summary>
        internal void Activate(DockContent content, bool select)
        {
            if (content.IsHidden || !contents.Contains(content))
                return;
            if (select)
                content.Pane.Select(content);
            bool window = content.DockState == DockState.Document || content.DockState == DockState.Float;
            if (select && !window)
                return;
            activeContent = content;
            if (!window || activeWindow == content)
                return;
            DockContent previous = activeWindow;
            activeWindow = content;
            if (previous != null)
                previous.RaiseActivated(false);
            content.RaiseActivated(true);
            if (content.DockState == DockState.Float)
                content.Pane.ParentForm.Activate();
        }

        /// <summary>
        /// A window hidden or gone is no longer active; the selected document takes its place.
        /// </summary>
        internal void Deactivated(DockContent content)
        {
            if (activeContent == content)
                activeContent = null;
            if (activeWindow == content)
            {
                activeWindow = null;
                content.RaiseActivated(false);
            }
            if (activeContent == null && documentPane.Selected != null)
                Activate(documentPane.Selected, false);
        }
        #endregion

        #region Side pane sizes
        internal void SetPortion(DockState side, int pixels)
        {
            int whole = side == DockState.DockTop || side == DockState.DockBottom ? ClientSize.Height : ClientSize.Width;
            if (whole > 0)
                portions[side] = Math.Max(24, Math.Min(pixels, whole - 24)) / (double)whole;
            ApplyPortions();
        }

        internal void ApplyPortions()
        {
            foreach (KeyValuePair<DockState, DockPane> side in sidePanes)
            {
                bool horizontal = side.Key == DockState.DockTop || side.Key == DockState.DockBottom;
                double portion = portions[side.Key];
                int whole = horizontal ? ClientSize.Height : ClientSize.Width;
                int size = (int)(portion <= 1 ? portion * whole : portion);
                if (horizontal)
                    side.Value.Height = size;
                else
                    side.Value.Width = size;
            }
        }

        // Mono's Form.OnLayout lays nothing out while an AutoSize form (the frame) is as large as it needs or larger: the
        // panel lays out the docked controls of the form it fills when that form or one of them is resized, shown or
        // hidden (the task pane is shown by its width, the ticker by Show), as Windows Forms does.
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form form = Parent as Form;
            if (form == null)
                return;
            EventHandler layout = (s, a) => form.LayoutEngine.Layout(form, new LayoutEventArgs(form, "Bounds"));
            form.Resize += layout;
            form.ControlAdded += (s, a) => { a.Control.VisibleChanged += layout; a.Control.SizeChanged += layout; };
        }

        protected override void OnResize(EventArgs eventargs)
        {
            ApplyPortions();
            base.OnResize(eventargs);
        }
        #endregion
    }
}
