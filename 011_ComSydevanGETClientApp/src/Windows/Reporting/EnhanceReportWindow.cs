using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Telerik.Reporting;
using Telerik.ReportViewer.WinForms;

namespace Com.Sydevan.GET.ClientApp.Windows.Reporting
{
    /// <summary>
    /// Shows a generated printable report (the entity report of the Reporting task) in a report
    /// viewer tab.
    /// </summary>
    public class EnhanceReportWindow : GETWindow
    {
        private readonly ReportViewer _viewer;

        public EnhanceReportWindow(InstanceReportSource source)
        {
            Text = TabText = _T("m_PrintableReport");
            _viewer = new ReportViewer();
            _viewer.Dock = DockStyle.Fill;
            _viewer.ReportSource = source;
            Controls.Add(_viewer);
            _viewer.RefreshReport();
        }
    }
}
