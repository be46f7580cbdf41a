// Stand-in for Telerik UI for WinForms: panel, group box, split container, collapsible panel and page view on
// the matching System.Windows.Forms controls. Written from the GET client's own calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;

namespace Telerik.WinControls.UI.Docking
{
    /// <summary>
    /// Stands in for Telerik's panels, group box, split container, collapsible panel and page view
    /// by deriving each from a plain Windows Forms control. Layout, folding and paging are done by
    /// those controls and not by an element tree.
    /// </summary>
    public enum SplitPanelSizeMode { Auto, Absolute, Relative, Fill }
}

namespace Telerik.WinControls.UI
{
    public class RadPanel : Panel, ISupportInitialize
    {
        public RadPanel() { RootElement = new RootRadElement(this); }
        public RootRadElement RootElement { get; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public RadGroupBox() { RootElement = new RootRadElement(this); }

        public RootRadElement RootElement { get; }
        public string HeaderText { get { return Text; } set { Text = value; } }
        public ContentAlignment HeaderTextAlignment { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>How a split panel takes its share of the container.</summary>
    public class SplitPanelSizeInfo
    {
        private readonly Control owner;
        private SizeF relativeRatio;
        internal SplitPanelSizeInfo(Control owner) { this.owner = owner; }

        public SplitPanelSizeMode SizeMode { get; set; } = SplitPanelSizeMode.Auto;
        public SizeF AutoSizeScale { get; set; }
        public Size SplitterCorrection { get; set; }

        public SizeF RelativeRatio
        {
            get { return relativeRatio; }
            set { relativeRatio = value; owner.Parent?.PerformLayout(); }
        }
    }

    public class SplitPanel : Panel, ISupportInitialize
    {
        public SplitPanel()
        {
            RootElement = new RootRadElement(this);
            SizeInfo = new SplitPanelSizeInfo(this);
        }

        public RootRadElement RootElement { get; }
        public SplitPanelSizeInfo SizeInfo { get; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Lays its split panels side by side (Vertical) or one above the other (Horizontal), by their size info.</summary>
    public class RadSplitContainer : Panel, ISupportInitialize
    {
        private Orientation orientation = Orientation.Vertical;
        private int splitterWidth = 4;

        public RadSplitContainer()
        {
            RootElement = new RootRadElement(this);
            SizeInfo = new SplitPanelSizeInfo(this);
        }

        public RootRadElement RootElement { get; }
        public SplitPanelSizeInfo SizeInfo { get; }
        public Orientation Orientation { get { return orientation; } set { orientation = value; PerformLayout(); } }
        public int SplitterWidth { get { return splitterWidth; } set { splitterWidth = value; PerformLayout(); } }

        /// <summary>
        /// Unlike Telerik's RadSplitContainer, this stub draws no splitters that the user can drag,
        /// so the SplitterWidth gaps stay fixed. Only RelativeRatio and a single Fill panel shape
        /// the split, and Absolute panels are weighted like any other.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            List<Control> panels = Controls.Cast<Control>().Where(c => c.Visible).ToList();
            if (panels.Count == 0)
                return;
            bool across = orientation == Orientation.Vertical;
            int total = (across ? ClientSize.Width : ClientSize.Height) - splitterWidth * (panels.Count - 1);
            float[] weights = panels.Select(p =>
            {
                SplitPanelSizeInfo info = (p as SplitPanel)?.SizeInfo;
                float w = info == null ? 0 : (across ? info.RelativeRatio.Width : info.RelativeRatio.Height);
                return w > 0 ? w : 1f;
            }).ToArray();
            float sum = weights.Sum();
            // Beside a Fill panel the others keep their length (as designed) and the Fill panel takes the rest.
            Control fill = panels.FirstOrDefault(p => (p as SplitPanel)?.SizeInfo.SizeMode == SplitPanelSizeMode.Fill);
            Func<Control, int> length = p => across ? p.Width : p.Height;
            int pos = 0;
            for (int i = 0; i < panels.Count; i++)
            {
                int size = fill != null ? (panels[i] == fill ? total - panels.Where(p => p != fill).Sum(length) : length(panels[i]))
                    : i == panels.Count - 1 ? total - pos + splitterWidth * i : (int)(total * weights[i] / sum);
                panels[i].Bounds = across ? new Rectangle(pos, 0, Math.Max(0, size), ClientSize.Height) : new Rectangle(0, pos, ClientSize.Width, Math.Max(0, size));
                pos += size + splitterWidth;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadScrollablePanelContainer : Panel
    {
        public RadScrollablePanelContainer() { AutoScroll = true; Dock = DockStyle.Fill; }
    }

    /// <summary>A panel with a header that folds its content away and back.</summary>
    public class RadCollapsiblePanel : RadControl
    {
        private readonly Button header = new Button { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat };
        private bool expanded = true;
        private int expandedHeight;

        public RadCollapsiblePanel()
        {
            PanelContainer = new RadScrollablePanelContainer();
            header.FlatAppearance.BorderSize = 0;
            header.Click += (s, e) => IsExpanded = !IsExpanded;
            Controls.Add(PanelContainer);
            Controls.Add(header);
        }

        public RadScrollablePanelContainer PanelContainer { get; }
        public Rectangle OwnerBoundsCache { get; set; }
        public bool ShowHeaderLine { get; set; } = true;

        public string HeaderText
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        public bool IsExpanded
        {
            get { return expanded; }
            // Folding happens at once, without the animation that Telerik's panel can play.
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                PanelContainer.Visible = value;
                if (Dock != DockStyle.Fill)
                {
                    if (!value)
                    {
                        expandedHeight = Height;
                        Height = header.Height;
                    }
                    else if (expandedHeight > 0)
                        Height = expandedHeight;
                }
            }
        }
    }

    #region Page view

    public enum PageViewMode { Strip, Stack, Outlook, ExplorerBar, Backstage }
    public enum PageViewItemSizeMode { Individual, EqualWidth, EqualHeight, EqualSize }
    public enum StackViewItemSelectionMode { Standard, ContentWithSelected, ContentAfterSelected }
    public enum StripViewButtons { None = 0, Scroll = 1, Close = 2, ItemList = 4, All = 7, Auto = 8 }

    /// <summary>The page view's texts by id; an application sets a derived provider to translate them.</summary>
    public class RadPageViewLocalizationProvider : Telerik.WinControls.Localization.LocalizationProvider<RadPageViewLocalizationProvider>
    {
        /// <summary>
        /// Gives back the id itself, whereas Telerik's provider returns its default English text
        /// for each id.
        /// </summary>
        public override string GetLocalizedString(string id) { return id; }
    }

    public class RadPageViewElement : LightVisualElement
    {
        public PageViewItemSizeMode ItemSizeMode { get; set; }
    }

    public class RadPageViewStackElement : RadPageViewElement
    {
        public StackViewItemSelectionMode ItemSelectionMode { get; set; }
    }

    public class RadPageViewStripElement : RadPageViewElement
    {
        public bool ShowItemCloseButton { get; set; }
        public StripViewButtons StripButtons { get; set; }
    }

    public class RadPageViewPage : TabPage
    {
        public string Title { get { return Text; } set { Text = value; } }
    }

    public class RadPageViewPageCollection : IEnumerable<RadPageViewPage>
    {
        private readonly TabControl tabs;
        internal RadPageViewPageCollection(TabControl tabs) { this.tabs = tabs; }

        public int Count { get { return tabs.TabPages.Count; } }
        public RadPageViewPage this[int index] { get { return (RadPageViewPage)tabs.TabPages[index]; } }
        public void Add(RadPageViewPage page) { tabs.TabPages.Add(page); }
        public void Clear() { tabs.TabPages.Clear(); }
        public IEnumerator<RadPageViewPage> GetEnumerator() { return tabs.TabPages.OfType<RadPageViewPage>().ToList().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Pages on a TabControl.</summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        private PageViewMode viewMode = PageViewMode.Strip;

        public RadPageView()
        {
            RootElement = new RootRadElement(this);
            Pages = new RadPageViewPageCollection(this);
            RootElement.Children.Add(new RadPageViewStripElement());
        }

        public RootRadElement RootElement { get; }
        public RadPageViewPageCollection Pages { get; }
        public RadPageViewPage SelectedPage { get { return SelectedTab as RadPageViewPage; } set { SelectedTab = value; } }
        public RadPageViewElement ViewElement { get { return (RadPageViewElement)RootElement.Children[0]; } }
        public bool EnableAnalytics { get; set; }
        public bool EnableGestures { get; set; }
        public bool EnableKeyMap { get; set; }
        public PageViewItemSizeMode ItemSizeMode { get { return ViewElement.ItemSizeMode; } set { ViewElement.ItemSizeMode = value; SizeMode = value == PageViewItemSizeMode.Individual ? TabSizeMode.Normal : TabSizeMode.FillToRight; } }

        /// <summary>The stack view shows the tabs down the side.</summary>
        public PageViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                viewMode = value;
                // Every mode except Stack gets a strip element here, while Telerik gives Outlook,
                // ExplorerBar and Backstage their own layouts.
                RadPageViewElement element = value == PageViewMode.Stack ? new RadPageViewStackElement() : (RadPageViewElement)new RadPageViewStripElement();
                RootElement.Children[0] = element;
                element.Parent = RootElement;
                Alignment = value == PageViewMode.Stack ? TabAlignment.Left : TabAlignment.Top;
            }
        }

        public RadElement GetChildAt(int index) { return RootElement.GetChildAt(index); }

        public event EventHandler SelectedPageChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    #endregion
}
