/*
 * Fills Telerik RadChartView controls from case DataTables: two methods build pie charts and one
 * builds a stacked bar chart. Each public method returns without changes on a null chart or table,
 * clears the existing series, and reads columns such as m_entityType, m_assigned or m_casestatus
 * from the rows. It then sets the area, series, slice or bar colours and legend fonts on that same
 * control. Every series name, legend text and category goes through _T, which looks the key up in
 * the translation dictionary, and the pie methods hook chartView_LabelFormatting so each slice
 * label shows its value. A value of zero is drawn in dark gray instead of its entity colour.
 */
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.Charting;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ConfigurationLayer;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Graphs
{
    public static class CaseManagementGraph
    {
        /// <summary>
        /// Pie of three slices (assigned, open/reopen, closing) for one entity type, whose values
        /// are read from a table row rather than counted.
        /// </summary>
        public static void DrawMostOutstandingCasesPieChartSeriesPerEntity(RadChartView chartView, DataTable dataTable)
        {
            // Nothing is touched when either argument is null.
            if (chartView == null || dataTable == null)
                return;

            // Removes earlier series so a repeated call redraws the pie instead of adding more
            // slices.
            chartView.Series.Clear();

            // Takes m_entityType from the first row; an empty cell reads as DBNull, whose text is
            // empty. With no rows the value is an empty string, and the name-based fallback below
            // decides the type.
            string entityType = dataTable.Rows.Count > 0 ? dataTable.Rows
                                    .Cast<DataRow>().ToList()
                                        .Where(dr => dr["m_entityType"] != null)
                                            .DefaultIfEmpty()
                                                .Select(x => x["m_entityType"].ToString())
                                                    .ToList()
                                                        .DefaultIfEmpty()
                                                            .First() : string.Empty;

            // Slice labels are rewritten by chartView_LabelFormatting to show the bare data point
            // value.
            chartView.LabelFormatting += new ChartViewLabelFormattingEventHandler(chartView_LabelFormatting);
            chartView.AreaType = ChartAreaType.Pie;
            chartView.ShowLegend = true;
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new System.Drawing.Point(0, 0);
            // Shrinks the chart font to 6.25 point while keeping its font family.
            chartView.ChartElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 6.25f);
            chartView.ChartElement.Alignment = ContentAlignment.TopRight;

            var assigned = dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_assigned"] != null).ToList().Count > 0 ?
                        dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_assigned"] != null)
                        .Select(x => string.IsNullOrEmpty(x["m_assigned"].ToString()) ? 0 : Convert.ToDouble(x["m_assigned"].ToString())).First() : 0;

            // Same first-row rule, applied to m_open_reopen.
            var reopend = dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_open_reopen"] != null).ToList().Count > 0 ?
                        dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_open_reopen"] != null)
                        .Select(x => string.IsNullOrEmpty(x["m_open_reopen"].ToString()) ? 0 : Convert.ToDouble(x["m_open_reopen"].ToString())).First() : 0;

            // Same first-row rule, applied to m_closing.
            var closing = dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_closing"] != null).ToList().Count > 0 ?
                        dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_closing"] != null)
                        .Select(x => string.IsNullOrEmpty(x["m_closing"].ToString()) ? 0 : Convert.ToDouble(x["m_closing"].ToString())).First() : 0;


            // An empty type means there were no rows or the first row had no type.
            if (entityType.Equals(string.Empty))
            {
                // In that case a control whose Name contains "Project" is treated as a project
                // chart, and any other as a contract chart.
                entityType = chartView.Name.Contains("Project") ? "Project" : "Contract";
            }

            // Only the exact, case-sensitive text "Project" selects the project label; every other
            // type is labelled as contract.
            chartView.LegendTitle = entityType.Equals("Project") ? _T("m_project") : _T("m_contract");


            // The chart title is hidden; the legend title names the entity instead.
            chartView.ShowTitle = false;
            var chartSeries = new PieSeries
            {
                Name = entityType.Equals("Project") ? _T("m_project") : _T("m_contract"),
                ShowLabels = true,
                DrawLinesToLabels = false,
                SyncLinesToLabelsColor = false
            };
            chartView.Series.Add(chartSeries);

            (chartView.Series[0] as PieSeries).LabelMode = PieLabelModes.Inside;
            // The points are added in this order, and Children[0], [1] and [2] are coloured below
            // by that position, so assigned, open/reopen and closing must keep this sequence.
            PieDataPoint dataPont2 = new PieDataPoint(assigned, _T("m_assigned"));
            PieDataPoint dataPont3 = new PieDataPoint(reopend, _T("m_open_Reopen"));
            PieDataPoint dataPont4 = new PieDataPoint(closing, _T("m_closing"));

            ((chartView.Series[0] as PieSeries)).DataPoints.Add(dataPont2);
            ((chartView.Series[0] as PieSeries)).DataPoints.Add(dataPont3);
            ((chartView.Series[0] as PieSeries)).DataPoints.Add(dataPont4);


            (chartView.Series[0] as PieSeries).LabelsOffsetFromCenter = .5f;

            (chartView.Series[0] as PieSeries).Children[0].BackColor = assigned == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741");

            (chartView.Series[0] as PieSeries).Children[1].BackColor = reopend == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3");

            (chartView.Series[0] as PieSeries).Children[2].BackColor = closing == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#3AC458");


            // Sets every legend item, and then the legend itself, to 7 point in the chart's font
            // family.
            foreach (var item in chartView.ChartElement.LegendElement.Items)
            {
                item.Element.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 7);
            }
            chartView.ChartElement.LegendElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 7);
            chartView.ChartElement.LegendElement.ShouldPaintChildren = true;
            chartView.ShowLegend = true;
        }

        /// <summary>
        /// Stacked bar chart of case counts, with a contract bar and a project bar stacked in each
        /// of three categories: assigned, open or reopen, and closing.
        /// </summary>
        public static void DrawMyOutStandingCasesStackChartSeries(RadChartView chartView, DataTable dataTable)
        {
            if (chartView == null || dataTable == null)
                return;

            // Old series are cleared before the six new bar series are added.
            chartView.Series.Clear();


            CartesianArea series = new CartesianArea();
            // Reuses the control's current area when it has one, otherwise a new Cartesian area,
            // and switches the chart to Cartesian mode before the grid is dashed.
            chartView.AreaDesign = chartView.Area ?? new CartesianArea();
            chartView.AreaType = ChartAreaType.Cartesian;

            ((UIChartElement)chartView.AreaDesign.Grid).BorderDashStyle = DashStyle.Dash;

            // Collects each positive count, rounded to int, so the axis step can be worked out
            // from the smallest and largest non-empty bar.
            List<int> values = new List<int>();

            // Counts rows whose m_entityType is "contract" and whose m_casestatus is "assigned".
            // The text is lower-cased first, so "Contract" and "ASSIGNED" also match, and the
            // count becomes a double for the data point.
            double assignedvalcontract = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList()
                        .Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("contract") && dr["m_casestatus"] != null && dr["m_casestatus"].ToString().ToLower().Equals("assigned")).Count());

            double assignedvalproject = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList()
                        .Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("project") && dr["m_casestatus"] != null && dr["m_casestatus"].ToString().ToLower().Equals("assigned")).Count());

            // Open and reopen share one category, so a row with either status is counted here.
            double openreopenvalcontract = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList()
                        .Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("contract") && dr["m_casestatus"] != null && (dr["m_casestatus"].ToString().ToLower().Equals("open") || dr["m_casestatus"].ToString().ToLower().Equals("reopen"))).Count());

            double openreopenvalproject = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList()
                        .Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("project") && dr["m_casestatus"] != null && (dr["m_casestatus"].ToString().ToLower().Equals("open") || dr["m_casestatus"].ToString().ToLower().Equals("reopen"))).Count());

            double closingvalcontract = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList()
                        .Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("contract") && dr["m_casestatus"] != null && dr["m_casestatus"].ToString().ToLower().Equals("closing")).Count());

            double closingvalproject = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList()
                        .Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("project") && dr["m_casestatus"] != null && dr["m_casestatus"].ToString().ToLower().Equals("closing")).Count());

            // Floating legend at zero offset, a 5-point chart font and no legend title; the three
            // lines after the title repeat the same settings.
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new System.Drawing.Point(0, 0);
            chartView.ChartElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 5F);
            chartView.LegendTitle = string.Empty;
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new System.Drawing.Point(0, 0);
            chartView.ChartElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 5F);




            // Series with the same StackGroupKey and the Stack combine mode form one stacked bar,
            // so this contract series and the project series below share the assigned category. A
            // zero count turns both fill and border dark gray.
            var assignedContract = new BarSeries
            {
                Name = _T("m_contract"),
                StackGroupKey = _T("m_assigned"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = _T("m_contract"),
                CategoryMember = _T("m_assigned"),
                BackColor = assignedvalcontract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = assignedvalcontract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1"),
            };
            // A zero count is passed as a null value, so no bar segment is drawn for it while the
            // series is still added.
            assignedContract.DataPoints.Add(new CategoricalDataPoint(assignedvalcontract != 0 ? assignedvalcontract : (double?)null, _T("m_assigned")));
            chartView.Series.Add(assignedContract);

            // Only counts above zero feed the axis range.
            if (assignedvalcontract > 0)
                values.Add((int)Math.Round(assignedvalcontract));

            var assignedProject = new BarSeries
            {
                Name = _T("m_project"),
                StackGroupKey = _T("m_assigned"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = _T("m_project"),
                CategoryMember = _T("m_assigned"),
                BackColor = assignedvalproject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = assignedvalproject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1"),
            };
            assignedProject.DataPoints.Add(new CategoricalDataPoint(assignedvalproject != 0 ? assignedvalproject : (double?)null, _T("m_assigned")));
            chartView.Series.Add(assignedProject);

            if (assignedvalproject > 0)
                values.Add((int)Math.Round(assignedvalproject));



            // The category uses the abbreviated m_abrvOpenReopen label while the stack key is
            // m_open_reopen. The project series below uses the same pair, so both stack in one
            // category.
            var openReopenContract = new BarSeries
            {
                Name = _T("m_contract"),
                StackGroupKey = _T("m_open_reopen"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = _T("m_contract"),
                CategoryMember = _T("m_abrvOpenReopen"),
                BackColor = openreopenvalcontract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = openreopenvalcontract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1"),
            };
            openReopenContract.DataPoints.Add(new CategoricalDataPoint(openreopenvalcontract != 0 ? openreopenvalcontract : (double?)null, _T("m_abrvOpenReopen")));
            chartView.Series.Add(openReopenContract);

            if (openreopenvalcontract > 0)
                values.Add((int)Math.Round(openreopenvalcontract));

            var openReopenProject = new BarSeries
            {
                Name = _T("m_project"),
                StackGroupKey = _T("m_open_reopen"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = _T("m_project"),
                CategoryMember = _T("m_abrvOpenReopen"),
                BackColor = openreopenvalproject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = openreopenvalproject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
            openReopenProject.DataPoints.Add(new CategoricalDataPoint(openreopenvalproject != 0 ? openreopenvalproject : (double?)null, _T("m_abrvOpenReopen")));
            chartView.Series.Add(openReopenProject);

            if (openreopenvalproject > 0)
                values.Add((int)Math.Round(openreopenvalproject));


            // Closing category: a contract series here and a project series below, built the same
            // way as the other two categories.
            var closingContract = new BarSeries
            {
                Name = _T("m_contract"),
                StackGroupKey = _T("m_closing"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = _T("m_contract"),
                CategoryMember = _T("m_closing"),
                BackColor = closingvalcontract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741"),
                BorderColor = closingvalcontract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#FFA1A1"),
            };
            closingContract.DataPoints.Add(new CategoricalDataPoint(closingvalcontract != 0 ? closingvalcontract : (double?)null, _T("m_closing")));
            chartView.Series.Add(closingContract);

            if (closingvalcontract > 0)
                values.Add((int)Math.Round(closingvalcontract));

            var closingProject = new BarSeries
            {
                Name = _T("m_project"),
                StackGroupKey = _T("m_closing"),
                CombineMode = ChartSeriesCombineMode.Stack,
                ShowLabels = false,
                ValueMember = _T("m_project"),
                CategoryMember = _T("m_closing"),
                BackColor = closingvalproject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3"),
                BorderColor = closingvalproject == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#89ACC1")
            };
            // The point is filled in now, but this series joins the chart only after the axis
            // loop.
            closingProject.DataPoints.Add(new CategoricalDataPoint(closingvalproject != 0 ? closingvalproject : (double?)null, _T("m_closing")));


            if (closingvalproject > 0)
                values.Add((int)Math.Round(closingvalproject));


            // With no positive counts both bounds are 0. Example: counts 3, 0, 7, 2, 0, 5 give
            // values [3, 7, 2, 5], so the minimum 3 and the maximum 7 go to
            // CaseManagementHelper.CalculateMajorStepForGraph.
            int? chartMinimum = values.Any() ? values.Min() : 0;
            int? chartMaximum = values.Any() ? values.Max() : 0;

            // The initial 1 is replaced at once by the helper's result; a null result later makes
            // the axis step 0.
            int? CalculateMinimumMajorStepValue = 1;
            CalculateMinimumMajorStepValue = CaseManagementHelper.CalculateMajorStepForGraph(chartMinimum, chartMaximum);

            Font font = null;
            // Walks the series added so far (closingProject is added after this loop) and styles
            // the categorical and linear axis each one reports, matching them by exact runtime
            // type.
            foreach (var item in chartView.Series)
            {
                CategoricalAxis categoricalAxis = (CategoricalAxis)((BarSeries)item).Axes.Where(y => y.GetType().Equals(typeof(CategoricalAxis))).First();
                if (categoricalAxis != null)
                {
                    // Padded tick plot mode and a 0.85 gap length set the spacing around the
                    // category bars, and LabelFitMode None applies no label fitting.
                    categoricalAxis.PlotMode = AxisPlotMode.OnTicksPadded;
                    categoricalAxis.LabelFitMode = AxisLabelFitMode.None;
                    categoricalAxis.GapLength = .85;
                    font = new Font(categoricalAxis.Font.Name, 6);
                    categoricalAxis.Font = font;
                    categoricalAxis.BorderDashStyle = DashStyle.Solid;
                }
                LinearAxis linearAxis = (LinearAxis)((BarSeries)item).Axes.Where(y => y.GetType().Equals(typeof(LinearAxis))).First();
                if (linearAxis != null)
                {
                    // Value-axis labels use a 7-point font; DesiredTickCount is 5, and the
                    // explicit MajorStep comes from the helper.
                    font = new Font(linearAxis.Font.Name, 7);
                    linearAxis.Font = font;
                    linearAxis.DesiredTickCount = 5;
                    linearAxis.BorderDashStyle = DashStyle.Solid;
                    linearAxis.MajorStep = CalculateMinimumMajorStepValue ?? 0;
                }
            }

            // The project closing series is added last, after the axes were styled.
            chartView.Series.Add(closingProject);


            #region legend


            // Removes the item at index 0 four times; the code then reads index 1, so at least six
            // legend items must exist at this point. The two items left serve as a shared
            // contract/project legend for all bars.
            LegendItem legendItem = chartView.ChartElement.LegendElement.Items[0];
            chartView.ChartElement.LegendElement.Items.Remove(legendItem);

            LegendItem legendItem1 = chartView.ChartElement.LegendElement.Items[0];
            chartView.ChartElement.LegendElement.Items.Remove(legendItem1);

            LegendItem legendItem2 = chartView.ChartElement.LegendElement.Items[0];
            chartView.ChartElement.LegendElement.Items.Remove(legendItem2);

            LegendItem legendItem3 = chartView.ChartElement.LegendElement.Items[0];
            chartView.ChartElement.LegendElement.Items.Remove(legendItem3);

            // legendItem9 and legendItem10 both refer to the item now at index 0; legendItem11 is
            // the second remaining item.
            LegendItem legendItem9 = chartView.ChartElement.LegendElement.Items[0];


            LegendItem legendItem10 = chartView.ChartElement.LegendElement.Items[0];
            LegendItem legendItem11 = chartView.ChartElement.LegendElement.Items[1];

            // The first remaining entry takes the contract bar colours and a 5-point font.
            legendItem9.Element.BorderColor = ColorTranslator.FromHtml("#FFA1A1");
            legendItem9.Element.BackColor = ColorTranslator.FromHtml("#D74741");
            legendItem9.Element.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 5);
            legendItem9.Element.IsVisible = true;

            chartView.ChartElement.LegendElement.Items[0].Title = _T("m_contract").ToString();


            // The second remaining entry takes the project bar colours and a 5-point font.
            legendItem11.Element.BorderColor = ColorTranslator.FromHtml("#89ACC1");
            legendItem11.Element.BackColor = ColorTranslator.FromHtml("#4476C3");
            legendItem11.Element.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 5);
            legendItem11.Element.IsVisible = true;


            legendItem10.Title = _T("m_project");
            chartView.ChartElement.ShowLegend = true;

            // Titles are set again by index; the loop below then gives every remaining item 6
            // point, overriding the 5-point fonts set above.
            chartView.ChartElement.LegendElement.Items[0].Title = _T("m_contract").ToString();
            chartView.ChartElement.LegendElement.Items[1].Title = _T("m_project").ToString();

            foreach (var item in chartView.ChartElement.LegendElement.Items)
            {
                item.Element.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 6);
            }

            chartView.ChartElement.LegendElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 6);
            chartView.ChartElement.LegendElement.ShouldPaintChildren = true;
            #endregion legend
        }

        /// <summary>
        /// Two-slice pie that counts the rows whose m_entityType is contract or project (compared
        /// in lower case); rows of any other type are not counted.
        /// </summary>
        public static void DrawUnassignedCasesPieChartSeries(RadChartView chartView, DataTable dataTable)
        {
            if (chartView == null || dataTable == null)
                return;

            // Clears earlier slices so a repeated call redraws the pie.
            chartView.Series.Clear();


            // Slice labels are rewritten by chartView_LabelFormatting to show the count.
            chartView.LabelFormatting += new ChartViewLabelFormattingEventHandler(chartView_LabelFormatting);
            chartView.AreaType = ChartAreaType.Pie;
            chartView.ShowTitle = false;
            chartView.ShowLegend = true;
            chartView.LegendTitle = _T("m_UnassignedEntries");
            chartView.ChartElement.LegendPosition = LegendPosition.Float;
            chartView.ChartElement.LegendOffset = new System.Drawing.Point(0, 0);
            chartView.ChartElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 6.25f);
            chartView.ChartElement.Alignment = ContentAlignment.TopRight;



            // Counts take every row with no status filter: a table with 4 contract rows and 1
            // project row gives slices of 4 and 1.
            double Contract = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().Equals("contract")).Count());
            double project = Convert.ToDouble(dataTable.Rows.Cast<DataRow>().ToList().Where(dr => dr["m_entityType"] != null && dr["m_entityType"].ToString().ToLower().ToLower().Equals("project")).Count());

            // RadiusFactor 0.9 draws the pie at 0.9 of its full radius, the 0 to 360 angle range
            // makes a whole circle, and labels sit halfway out from the centre.
            var chartSeries = new PieSeries
            {
                Name = _T("m_UnassignedEntries"),
                ShowLabels = true,
                RadiusFactor = .9f,
                LabelsOffsetFromCenter = .5f,
                Range = new AngleRange(0, 360),
                DrawLinesToLabels = false,
                SyncLinesToLabelsColor = false
            };
            chartSeries.LinesToLabelsColor = System.Drawing.Color.Black;
            chartView.Series.Add(chartSeries);

            (chartView.Series[0] as PieSeries).LabelMode = PieLabelModes.Inside;
            // Slice order, contract then project, matches the Children indexes coloured below.
            PieDataPoint dataPont2 = new PieDataPoint(Contract, _T("m_contract"));
            PieDataPoint dataPont3 = new PieDataPoint(project, _T("m_project"));

            ((chartView.Series[0] as PieSeries)).DataPoints.Add(dataPont2);
            ((chartView.Series[0] as PieSeries)).DataPoints.Add(dataPont3);


            (chartView.Series[0] as PieSeries).Children[0].BackColor = Contract == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#D74741");

            (chartView.Series[0] as PieSeries).Children[1].BackColor = project == 0 ? Color.DarkGray : ColorTranslator.FromHtml("#4476C3");


            (chartView.Series[0] as PieSeries).LabelsOffsetFromCenter = .5f;

            // Sets every legend item, and then the legend itself, to 7 point in the chart's font
            // family.
            foreach (var item in chartView.ChartElement.LegendElement.Items)
            {
                item.Element.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 7);
            }
            chartView.ChartElement.LegendElement.Font = new System.Drawing.Font(chartView.ChartElement.Font.Name, 7);
            chartView.ChartElement.LegendElement.ShouldPaintChildren = true;
        }

        /// <summary>
        /// Returns the display text for a key through TranslationDictionary.TranslateKey.
        /// </summary>
        private static string _T(string name)
        {
            return TranslationDictionary.TranslateKey(name);
        }

        /// <summary>
        /// Replaces each label's text with its data point's value. It casts to PieDataPoint, so it
        /// suits only pie series, and only the two pie methods subscribe it.
        /// </summary>
        private static void chartView_LabelFormatting(object sender, ChartViewLabelFormattingEventArgs e)
        {
            PieDataPoint dataPoint = (PieDataPoint)e.LabelElement.DataPoint;
            // The value is printed with the default ToString in the current culture, so 4 shows as
            // "4".
            e.LabelElement.Text = dataPoint.Value.ToString();
        }
    }
}
