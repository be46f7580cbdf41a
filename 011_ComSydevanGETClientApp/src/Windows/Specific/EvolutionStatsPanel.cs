/*
 * Shows two side-by-side charts, cases on the left and projects on the right, both redrawn from
 * one EvolutionStatisticalData by SetData.
 */
using System.Data;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Communication.Specific;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.Specific.Graphs;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    public partial class EvolutionStatsPanel : GETUserControl
    {
        #region METHODS
        public EvolutionStatsPanel()
        {
            InitializeComponent();
            // Designer titles hold translation keys, which are replaced here by their
            // translations.
            radChartViewCasesStats.Title = _T(radChartViewCasesStats.Title);
            radChartViewProjectsStats.Title = _T(radChartViewProjectsStats.Title);

            radChartViewCasesStats.SetToolTip(_T("m_ttCaseStat"));
            radChartViewProjectsStats.SetToolTip(_T(""));
        }

        public void Reset()
        {
            // ProjectsList stays null here, so only the cases chart is cleared; the projects chart
            // keeps its last drawing.
            SetData(new EvolutionStatisticalData() {CasesTable = new DataTable()});
        }

        public void SetData(EvolutionStatisticalData data)
        {
            if (data != null)
            {
                if (data.CasesTable != null)
                {
                    WelcomeWindowECCmGraph.DrawCasesStackChartSeries(radChartViewCasesStats, data.CasesTable);
                }
                // Drawn from the three counts, but only when ProjectsList is set. Null data
                // changes neither chart.
                if (data.ProjectsList != null)
                {
                    WelcomeWindowECCmGraph.DrawProjectsStackChartSeries(radChartViewProjectsStats, data.CountOpenedProject, data.CountClosedProject, data.CountCancelledProject);
                }
            }
        }
        #endregion
    }
}
