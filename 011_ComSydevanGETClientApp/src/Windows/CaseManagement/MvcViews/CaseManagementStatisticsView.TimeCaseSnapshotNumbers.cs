/*
 * Holds four case counts (new, reopened, closed, canceled) as a private nested type of the
 * statistics view, each starting at zero and settable by the enclosing view.
 */
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.BusinessLayer;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using System.Drawing.Drawing2D;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;


namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementStatisticsView : GETEntityWindow, ICmStatsView
    {
        #region class TimeCaseSnapshotNumbers

        private class TimeCaseSnapshotNumbers
        {
            /// <summary>
            /// The explicit zeroing matches the int default, so every new instance reports zero for
            /// all four counts until a setter changes them.
            /// </summary>
            public TimeCaseSnapshotNumbers()
            {
                New = 0;
                Reopened = 0;
                Closed = 0;
                Canceled = 0;
            }

            public int New { get; set; }
            public int Reopened { get; set; }
            public int Closed { get; set; }
            public int Canceled { get; set; }
        }

        #endregion class TimeCaseSnapshotNumbers
    }
}
