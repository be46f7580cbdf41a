// Stands in for WeifenLuo DockPanelSuite (the served build shows no window without a theme, and no theme is served):
// the states and areas of a dockable window, written from the GET client's calls.
using System;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Where a DockContent stands in its DockPanel. Unknown until it is first shown in one.
    /// The auto-hide state is shown as the side pane of its side.
    /// </summary>
    public enum DockState
    {
        Unknown,
        Float,
        Document,
        DockLeft,
        DockRight,
        DockTop,
        DockBottom,
        DockRightAutoHide
    }

    /// <summary>
    /// The states a DockContent may take.
    /// </summary>
    [Flags]
    public enum DockAreas
    {
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32
    }

    /// <summary>
    /// How a DockPanel shows its documents: here always as tabbed windows.
    /// </summary>
    public enum DocumentStyle
    {
        DockingWindow
    }
}
