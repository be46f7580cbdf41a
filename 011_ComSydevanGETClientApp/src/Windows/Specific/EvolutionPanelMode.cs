/*
 * Evolution panel modes, each carrying a Description attribute string. Declared order differs from
 * value order, so sorting by value gives Loaded (0), Closed (2), Cancelled (3).
 */
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    public enum EvolutionPanelMode
    {
        [System.ComponentModel.Description("m_closedww")]ClosedProjects = 2,
        [System.ComponentModel.Description("m_loadedww")]LoadedProjects = 0,
        [System.ComponentModel.Description("m_cancelledww")]CancelledProjects = 3
    }
}
