/*
 * Builds the stacked bar charts of a welcome window on Telerik RadChartView controls.
 * DrawCasesStackChartSeries counts table rows by entity type (contract or project) and by status
 * group (cancelled, closed, other), then adds one contract and one project bar series per group.
 * DrawProjectsStackChartSeries takes three project counts directly and adds one bar series for
 * each. Both methods first clear the chart's series, so each call replaces the chart's contents.
 * Both then pass the smallest and largest non-zero count to
 * CaseManagementHelper.CalculateMajorStepForGraph and apply the returned step, along with axis
 * styling, to every series.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Telerik.Charting;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific.Graphs
{
    /// <summary>
    /// Stateless helper: every method works only on the chart and values passed in, so calls for
    /// different charts do not affect each other.
    /// </summary>
    public static class WelcomeWindowECCmGraph
    {
       /// <summary>
       /// Expects a table with "entitytype" and "casestatus" columns; indexing a DataRow by a
       /// column name the table lacks throws, so both columns must exist even when the table has no
       /// rows.
       /// </summary>
       public static void DrawCasesStackChartSeries(RadChartView chartView, DataTable dataTable)
        {
            // A null or disposed chart, or a null table, returns with the chart untouched; an
            // empty table still goes on and draws six empty points.
            if (chartView == null || chartView.IsDisposed || (dataTable == null))
            {
                return;

            }
            // Removing old series first keeps repeated calls from piling new bars on top of the
            // previous ones.
            chartView.Series.Clear();
            CartesianArea d = new CartesianArea();
            // Reuses the chart's existing area when there is one, so the grid style set next
            // applies to the area actually shown.
            chartView.AreaDesign = chartView.Area ?? new CartesianArea();
            chartView.AreaType = ChartAreaType.Cartesian;
            chartView.ShowGrid = true;
            chartView.AreaDesign.Grid.BorderDashStyle = DashStyle.Dash;
            chartView.ShowTrackBall = true;
            chartView.ShowToolTip = true;

            // Each count lower-cases both cell values, so "Contract" and "CONTRACT" both match; a
            // DBNull cell passes the null check but its ToString is empty, so that row matches
            // nothing.
            double m4ContractCancelled = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().Count(dr => dr["entitytype"] != null && dr["entitytype"].ToString().ToLower().Equals("contract") && dr["casestatus"] != null && dr["casestatus"].ToString().ToLower().Equals("cancelled")));
            double m4ProjectCancelled = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().Count(dr => dr["entitytype"] != null && dr["entitytype"].ToString().ToLower().Equals("project") && dr["casestatus"] != null && dr["casestatus"].ToString().ToLower().Equals("cancelled")));

            double m4ContractClosed = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().Count(dr => dr["entitytype"] != null && dr["entitytype"].ToString().ToLower().Equals("contract") && dr["casestatus"] != null && dr["casestatus"].ToString().ToLower().Equals("closed")));
            double m4ProjectClosed = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().Count(dr => dr["entitytype"] != null && dr["entitytype"].ToString().ToLower().Equals("project") && dr["casestatus"] != null && dr["casestatus"].ToString().ToLower().Equals("closed")));

            // The "other" group accepts exactly five statuses: open, unassigned, assigned, reopen
            // and closing; a row whose status is none of these or of cancelled and closed is
            // counted in no bar at all.
            double m4ContractOther = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().Count(dr => dr["entitytype"] != null && dr["entitytype"].ToString().ToLower().Equals("contract") && dr["casestatus"] != null && (dr["casestatus"].ToString().ToLower().Equals("open") 
                || dr["casestatus"].ToString().ToLower().Equals("unassigned") 
                || dr["casestatus"].ToString().ToLower().Equals("assigned") || dr["casestatus"].ToString().ToLower().Equals("reopen") ||
                dr["casestatus"].ToString().ToLower().Equals("closing"))));
            double m4ProjectOther = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().Count(dr => dr["entitytype"] != null && dr["entitytype"].ToString().ToLower().Equals("project") && dr["casestatus"] != null && (dr["casestatus"].ToString().ToLower().Equals("open")
               || dr["casestatus"].ToString().ToLower().Equals("unassigned")
               || dr["casestatus"].ToString().ToLower().Equals("assigned") || dr["casestatus"].ToString().ToLower().Equals("reopen") ||
               dr["casestatus"].ToString().ToLower().Equals("closing"))));
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new Point(0, 0);

            chartView.LegendTitle = string.Empty;
            // These values replace the pair set just above, so the legend ends up floating at
            // offset (0, 40).
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new Point(0, 40);

           

            // Collects only the counts that are above zero, so empty bars play no part in the min
            // and max used for the axis step.
            List<int> maxList = new List<int>();
            // The contract and project series of one status share a StackGroupKey and use Stack
            // mode, so both stack in a single column for that status; contract bars are red and
            // project bars blue, and both turn dark gray when their count is zero.
            BarSeries m4Cancelled = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_contract"),
                StackGroupKey = TranslationDictionary.TranslateKey("m_cancelled"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_contract"),
                CategoryMember = TranslationDictionary.TranslateKey("m_cancelled"),
                BackColor = m4ContractCancelled == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = m4ContractCancelled == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1")
            };
            // A zero count is stored as a null value rather than 0, so the point carries no value
            // instead of a zero-height bar.
            m4Cancelled.DataPoints.Add(new CategoricalDataPoint(m4ContractCancelled == 0 ? (double?)null : m4ContractCancelled, TranslationDictionary.TranslateKey("m_cancelled")));

            BarSeries m4ProjectCancelL = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_project"),
                StackGroupKey = TranslationDictionary.TranslateKey("m_cancelled"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_project"),
                CategoryMember = TranslationDictionary.TranslateKey("m_cancelled"),
                BackColor = m4ProjectCancelled == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = m4ProjectCancelled == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
            m4ProjectCancelL.DataPoints.Add(new CategoricalDataPoint(m4ProjectCancelled == 0 ? (double?)null : m4ProjectCancelled, TranslationDictionary.TranslateKey("m_cancelled")));

           
            // Each status group adds its project series before its contract series, and the same
            // order is kept for all three groups so the stacks are layered alike.
            chartView.Series.Add(m4ProjectCancelL);
            chartView.Series.Add(m4Cancelled);
            // The counts are whole numbers stored as doubles, so Math.Round and the int cast keep
            // the exact value.
            if (m4ContractCancelled > 0)
                maxList.Add((int)Math.Round(m4ContractCancelled));
            if (m4ProjectCancelled > 0)
                maxList.Add((int)Math.Round(m4ProjectCancelled));

            BarSeries m4Closed = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_contract"),
                StackGroupKey = TranslationDictionary.TranslateKey("m_closed"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_contract"),
                CategoryMember = TranslationDictionary.TranslateKey("m_closed"),
                BackColor = m4ContractClosed == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = m4ContractClosed == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1")
            };
            m4Closed.DataPoints.Add(new CategoricalDataPoint(m4ContractClosed == 0 ? (double?)null : m4ContractClosed, TranslationDictionary.TranslateKey("m_closed")));

            BarSeries m4ProjectClosedL = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_project"),
                StackGroupKey = TranslationDictionary.TranslateKey("m_closed"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_project"),
                CategoryMember = TranslationDictionary.TranslateKey("m_closed"),
                BackColor = m4ProjectClosed == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = m4ProjectClosed == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
            m4ProjectClosedL.DataPoints.Add(new CategoricalDataPoint(m4ProjectClosed == 0 ? (double?)null : m4ProjectClosed, TranslationDictionary.TranslateKey("m_closed")));

            chartView.Series.Add(m4ProjectClosedL);
             chartView.Series.Add(m4Closed);
            if (m4ContractClosed > 0)
                maxList.Add((int)Math.Round(m4ContractClosed));
            if (m4ProjectClosed > 0)
                maxList.Add((int)Math.Round(m4ProjectClosed));

            BarSeries m4Other = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_contract"),
                StackGroupKey = TranslationDictionary.TranslateKey("m_otherww"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_contract"),
                CategoryMember = TranslationDictionary.TranslateKey("m_otherww"),
                BackColor = m4ContractOther == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = m4ContractOther == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1")
            };
            m4Other.DataPoints.Add(new CategoricalDataPoint(m4ContractOther == 0 ? (double?)null : m4ContractOther, TranslationDictionary.TranslateKey("m_otherww")));

            BarSeries m4ProjectOtherWW = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_project"),
                StackGroupKey = TranslationDictionary.TranslateKey("m_otherww"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_project"),
                CategoryMember = TranslationDictionary.TranslateKey("m_otherww"),
                BackColor = m4ProjectOther == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = m4ProjectOther == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
           

            // These counts are added before the project data point is created; the list only holds
            // the numbers, so this order has no effect on the result.
            if (m4ContractOther > 0)
                maxList.Add((int)Math.Round(m4ContractOther));
            if (m4ProjectOther > 0)
                maxList.Add((int)Math.Round(m4ProjectOther));
            m4ProjectOtherWW.DataPoints.Add(new CategoricalDataPoint(m4ProjectOther == 0 ? (double?)null : m4ProjectOther, TranslationDictionary.TranslateKey("m_otherww")));

              chartView.Series.Add(m4ProjectOtherWW);
            chartView.Series.Add(m4Other);

            // Example: contract/project counts of 3/0 cancelled, 7/2 closed and 0/5 other give
            // maxList [3, 7, 2, 5], so min 2 and max 7; with no positive counts, both are 0.
            int? minValue = maxList.Any() ? maxList.Min() : 0;
            int? maxValue = maxList.Any() ? maxList.Max() : 0;

            int? majorSteps = 1;
            // The starting value 1 is always overwritten by the helper's result, which may be
            // null.
            majorSteps = CaseManagementHelper.CalculateMajorStepForGraph(minValue, maxValue);

            // Every series on the chart is a BarSeries added above, so the casts hold. The same
            // axis settings are written once for each series.
            foreach (var serie in chartView.Series)
            {
                // The axis is matched by its exact runtime type, and First throws if no such axis
                // is attached to the series.
                var xAxis = (CategoricalAxis)((BarSeries)serie).Axes.Where(y => y.GetType().Equals(typeof(CategoricalAxis))).First();
                if (xAxis != null)
                {
                    xAxis.PlotMode = AxisPlotMode.OnTicksPadded;
                    xAxis.LabelFitMode = AxisLabelFitMode.None;
                    xAxis.BorderDashStyle = DashStyle.Solid;
                }
                var yAxis = (LinearAxis)((BarSeries)serie).Axes.Where(y => y.GetType().Equals(typeof(LinearAxis))).First();
                if (yAxis != null)
                {
                    yAxis.BorderDashStyle = DashStyle.Solid;
                    // Asks for about five ticks; the MajorStep set below fixes the actual spacing.
                    yAxis.DesiredTickCount = 5;
                    yAxis.TickOrigin = null;
                    yAxis.AxisType = AxisType.Second;
                    // A null step from the helper becomes 0.
                    yAxis.MajorStep = majorSteps.HasValue ? majorSteps.Value : 0;
                }
            }
            // The legend element stays in place, but its child items are not painted.
            chartView.ChartElement.LegendElement.ShouldPaintChildren = false;
        }
        /// <summary>
        /// Same flow as the case chart, but with no table lookup and no stacking keys. Each of the
        /// three counts becomes its own bar series. Only a null chart is rejected; a disposed chart
        /// is not checked here.
        /// </summary>
        public static void DrawProjectsStackChartSeries(RadChartView chartView, int countOpenedProject, int countClosedProject, int countCancelledProject)
        {
            if (chartView == null)
            {
                return;

            }
            chartView.Series.Clear();
            CartesianArea d = new CartesianArea();
            // Reuses the existing area when there is one, as in the case chart, so the dashed grid
            // style applies to the visible area.
            chartView.AreaDesign = chartView.Area ?? new CartesianArea();
            chartView.AreaType = ChartAreaType.Cartesian;
            chartView.ShowGrid = true;
            chartView.ShowTrackBall = true;
            chartView.ShowToolTip = true;
            chartView.AreaDesign.Grid.BorderDashStyle = DashStyle.Dash;
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new Point(0, 0);

            chartView.LegendTitle = string.Empty;
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            // This repeats the position and offset set just above, so the legend floats at (0, 0).
            chartView.ChartElement.LegendOffset = new Point(0, 0);

            List<int> maxList = new List<int>();
            // The cancelled bar is red, and both closed and opened are blue; any series whose
            // count is zero turns dark gray.
            BarSeries cancelled = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_project"),
              
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_project"),
                CategoryMember = TranslationDictionary.TranslateKey("m_project"),
                BackColor = countCancelledProject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = countCancelledProject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1")
            };
            // As in the case chart, a zero count becomes a null value. The point's category is the
            // translated cancelled key, while the series' CategoryMember is the project key.
            cancelled.DataPoints.Add(new CategoricalDataPoint(countCancelledProject == 0 ? (double?)null : countCancelledProject, TranslationDictionary.TranslateKey("m_cancelled")));

            
            chartView.Series.Add(cancelled);

            // Only positive counts enter the list that sets the axis step.
            if (countCancelledProject > 0)
                maxList.Add(countCancelledProject);
            BarSeries closed = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_project"),
               
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_project"),
                CategoryMember = TranslationDictionary.TranslateKey("m_closed"),
                BackColor = countClosedProject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = countClosedProject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
            // The closed series uses the translated closed key both as its CategoryMember and as
            // its point's category.
            closed.DataPoints.Add(new CategoricalDataPoint(countClosedProject == 0 ? (double?)null : countClosedProject, TranslationDictionary.TranslateKey("m_closed")));

                chartView.Series.Add(closed);
            if (countClosedProject > 0)
                maxList.Add(countClosedProject);


            BarSeries other = new BarSeries
            {
                Name = TranslationDictionary.TranslateKey("m_project"),
               
                ShowLabels = false,
                ValueMember = TranslationDictionary.TranslateKey("m_openedww"),
                CategoryMember = TranslationDictionary.TranslateKey("m_openedww"),
                BackColor = countOpenedProject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = countOpenedProject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
            // The opened series uses the translated opened key as both its ValueMember and its
            // CategoryMember, while its Name is the project key like the other two series.
            other.DataPoints.Add(new CategoricalDataPoint(countOpenedProject == 0 ? (double?)null : countOpenedProject, TranslationDictionary.TranslateKey("m_openedww")));

            chartView.Series.Add(other);
            if (countOpenedProject > 0)
                maxList.Add(countOpenedProject);


            // Example: opened 4, closed 0, cancelled 9 gives maxList [9, 4] in the order
            // cancelled, closed, opened, so min 4 and max 9.
            int? minValue = maxList.Any() ? maxList.Min() : 0;
            int? maxValue = maxList.Any() ? maxList.Max() : 0;

            int? majorSteps = 1;
            majorSteps = CaseManagementHelper.CalculateMajorStepForGraph(minValue, maxValue);

            // Same axis pass as the case chart, but it also marks both axes as primary and leaves
            // the category label fit mode unset.
            foreach (var serie in chartView.Series)
            {
                var xAxis = (CategoricalAxis)((BarSeries)serie).Axes.Where(y => y.GetType().Equals(typeof(CategoricalAxis))).First();
                if (xAxis != null)
                {
                    xAxis.PlotMode = AxisPlotMode.OnTicksPadded;
                    // Marking both axes primary on each series styles the main horizontal and
                    // vertical axes.
                    xAxis.IsPrimary = true;
                    xAxis.BorderDashStyle = DashStyle.Solid;
                }
                var yAxis = (LinearAxis)((BarSeries)serie).Axes.Where(y => y.GetType().Equals(typeof(LinearAxis))).First();
                if (yAxis != null)
                {
                    yAxis.BorderDashStyle = DashStyle.Solid;
                    yAxis.DesiredTickCount = 5;
                    yAxis.IsPrimary = true;
                    yAxis.TickOrigin = null;
                    yAxis.AxisType = AxisType.Second;
                    // A null step from the helper becomes 0, as in the case chart.
                    yAxis.MajorStep = majorSteps.HasValue ? majorSteps.Value : 0;
                }
            }
            // The legend is cleared and restyled only after all three series are added, so no
            // items added earlier remain in it.
            chartView.ChartElement.LegendElement.Items.Clear();
            // Sets the legend font to 12-point bold Microsoft Sans Serif.
            chartView.ChartElement.LegendElement.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // As in the case chart, the legend's children are not painted.
            chartView.ChartElement.LegendElement.ShouldPaintChildren = false;
        }

       
        /// <summary>
        /// Label formatting handler for pie charts: it casts the label's data point to PieDataPoint
        /// and shows that point's raw Value with the default ToString format.
        /// </summary>
        static void chartView_LabelFormatting(object sender, Telerik.WinControls.UI.ChartViewLabelFormattingEventArgs e)
        {
            var annot = e.LabelElement;
            PieDataPoint point = e.LabelElement.DataPoint as PieDataPoint;
            PiePointElement element = e.LabelElement.DataPointElement as PiePointElement;
            e.LabelElement.Text = point.Value.ToString();
        }
    }
}
