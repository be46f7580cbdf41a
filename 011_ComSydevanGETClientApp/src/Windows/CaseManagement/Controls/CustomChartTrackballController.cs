using System.Collections.Generic;
using System.Text;
using Telerik.Charting;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls
{
   /// <summary>
   /// The trackball of the ChartWithGrid charts: for the category under the pointer it shows the category, then
   /// each series' value under its legend title, with the same translated labels as the chart's tooltips.
   /// </summary>
   public class CustomChartTrackballController : ChartTrackballController
   {
      protected override string GetTrackballText(List<DataPointInfo> points)
      {
         var sb = new StringBuilder();
         foreach (DataPointInfo info in points)
         {
            var point = info.DataPoint as CategoricalDataPoint;
            if (point == null)
               continue;
            if (sb.Length == 0)
               sb.AppendFormat("{0}: {1}", ChartWithGrid._T("m_Category"), point.Category);
            sb.AppendFormat("\n{0}: {1}", info.Series != null && !string.IsNullOrEmpty(info.Series.LegendTitle) ? info.Series.LegendTitle : ChartWithGrid._T("m_Value"), point.Value);
         }
         return sb.ToString();
      }
   }
}
