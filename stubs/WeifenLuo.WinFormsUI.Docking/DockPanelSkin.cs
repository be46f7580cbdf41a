// Stands in for WeifenLuo DockPanelSuite (the served build shows no window without a theme, and no theme is served):
// the skin classes that the GET client's designer code fills in. They only hold the values set on them.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockPanelSkin
    {
        public AutoHideStripSkin AutoHideStripSkin { get; set; }
        public DockPaneStripSkin DockPaneStripSkin { get; set; }
    }

    public class AutoHideStripSkin
    {
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient TabGradient { get; set; }
        public Font TextFont { get; set; }
    }

    public class DockPaneStripSkin
    {
        public DockPaneStripGradient DocumentGradient { get; set; }
        public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; }
        public Font TextFont { get; set; }
    }

    public class DockPanelGradient
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }

    public class TabGradient : DockPanelGradient
    {
        public Color TextColor { get; set; }
        public LinearGradientMode LinearGradientMode { get; set; }
    }

    public class DockPaneStripGradient
    {
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient ActiveTabGradient { get; set; }
        public TabGradient InactiveTabGradient { get; set; }
    }

    public class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        public TabGradient ActiveCaptionGradient { get; set; }
        public TabGradient InactiveCaptionGradient { get; set; }
    }
}
