using System;
using System.Globalization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Reports
{
    /// <summary>
    /// Printable report showing the details and alerts of a contractor.
    /// </summary>
    public class ContractorPrintableReport : EntityPrintableReport
    {
        public ContractorPrintableReport(BOEntity entity, string configPath, string language, IntPtr hwnd, NumberFormatInfo numberFormat)
            : base(entity, configPath, language, hwnd, numberFormat)
        {
        }
    }
}
