/*
 * Shows a DataTable as a bar chart above a read-only grid and tints each grid row with a color
 * from the chart's palette. Setting DataSource builds one BarSeries per table row, with column 0
 * as the row name and each later column as a category, and records each row's series position in
 * colorSeriesIndex. grid_RowFormatting later looks that position up by the row's first cell text
 * to choose the back color from DefaultColors. The constructor replaces the chart's trackball
 * controller with a custom one and adds a tooltip controller whose text is built with _T.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Padding = System.Windows.Forms.Padding;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls
{
   [ComplexBindingProperties("DataSource", "DataMember")]
   public partial class ChartWithGrid : UserControl
   {
      /// <summary>
      /// Filled once by the static constructor with the fill colors of the palette's global
      /// entries, in palette order, so a series position can index it directly.
      /// </summary>
      private static List<Color> DefaultColors;
      /// <summary>
      /// The constructor also assigns this palette to the chart view, so the grid's row colors come
      /// from the same palette the chart uses.
      /// </summary>
      private static ChartPalette defaultPallete = KnownPalette.Summer;
      private string _data_member;
      private object _data_source;
      /// <summary>
      /// Maps a row name (column 0 text) to its series position and is rebuilt by every
      /// InitializeBarChart call; if two rows share a name, the later row's position overwrites the
      /// earlier one.
      /// </summary>
      private Dictionary<string, int> colorSeriesIndex = new Dictionary<string, int>();
      /// <summary>
      /// Subtracted from FirstGridColumnWidth when sizing the name column; while it stays 0, the
      /// width is exactly FirstGridColumnWidth.
      /// </summary>
      private int first_coll_width;

      static ChartWithGrid()
      {
         DefaultColors = new List<Color>();
         foreach (var entry in defaultPallete.GlobalEntries)
         {
            DefaultColors.Add(entry.Fill);
         }
      }
      public ChartWithGrid()
      {

            // Assigned before InitializeComponent so the column-sizing handlers already see the
            // 87-pixel default.
            FirstGridColumnWidth = 87;
            
         InitializeComponent();
         chart.View.Palette = defaultPallete;

         //initialize chart trackball controller
         var controller = chart.Controllers.Where(x => x is ChartTrackballController).First();
         if (controller != null)
         {
            chart.Controllers.Remove(controller);
         }

         var trackball = new CustomChartTrackballController();
         chart.Controllers.Add(trackball);
         chart.ShowTrackBall = true;

         // The handler type picks the overload that takes Telerik's CellFormattingEventArgs, not
         // the DataGridView version.
         grid.CellFormatting+=grid_CellFormatting;
         var chartTooltipController = new ChartTooltipController();
         chartTooltipController.DataPointTooltipTextNeeded += ttc_DataPointTooltipTextNeeded;
         this.chart.Controllers.Add(chartTooltipController);

      }

      void ttc_DataPointTooltipTextNeeded(object sender, DataPointTooltipTextNeededEventArgs e)
      {
         FormatTooltip(e);
      }

      /// <summary>
      /// Builds two lines, for example "m_Value: 12" and "m_Category: Q1" when no translation is
      /// loaded; the data point is taken to be categorical.
      /// </summary>
      void FormatTooltip(DataPointTooltipTextNeededEventArgs e)
      {
         var sb = new StringBuilder();
         var categoricalDataPoint = e.DataPoint as CategoricalDataPoint;
         sb.AppendFormat("{0}: {1}\n", _T("m_Value"), categoricalDataPoint.Value);
         sb.AppendFormat("{0}: {1}", _T("m_Category"), categoricalDataPoint.Category);
         e.Text = sb.ToString();
      }

      /// <summary>
      /// Translates only when UIDictionary.Instance exists; otherwise the key itself comes back, so
      /// labels fall back to raw keys such as "m_Value".
      /// </summary>
      public static string _T(string key)
      {
         if (UIDictionary.Instance != null)
         {
            return ConfigurationLayer.TranslationDictionary.TranslateKey(key);
         }
         return key;
      }

      public int FirstGridColumnWidth { get; set; }

      public string DataMember
      {
         get { return _data_member; }
         set
         {
            _data_member = value;
            grid.DataMember = value;
         }
      }

      public object DataSource
      {
         get { return _data_source; }
         // A null value resets both views to empty DataTables and returns early, so the getter
         // keeps returning the previously stored table.
         set
         {
            if (value == null)
            {
               chart.DataSource = new DataTable();
               grid.DataSource = new DataTable();
               return;
            }
            if (value is DataTable)
            {
               var dataTable = value as DataTable;
               _data_source = value;

               // Each cell after column 0 must convert to double; the scan stops at the first
               // positive value it finds.
               bool hasDataForChart = false;

               // find if the chart should be visible
               foreach (DataRow aDataRow in dataTable.Rows)
               {
                  // find if chart data exists and it must be shown
                  for (int i = 1; i < dataTable.Columns.Count; i++)
                  {
                     if (Convert.ToDouble(aDataRow[i]) > 0)
                     {
                        hasDataForChart = true;
                        break;
                     }
                  }

                  if (hasDataForChart == true)
                     break;
               }

               // With no positive value, the grid gets a clone that has the columns but no rows,
               // so an all-zero table shows only headers and the chart gets no series. A table
               // with no columns at all takes the else branch.
               if (hasDataForChart == false && dataTable.Columns.Count > 0)
               {
                  DataTable dtTable = dataTable.Clone();

                  grid.DataSource = dtTable;
                  InitializeBarChart(dtTable);
               }
               else
               {
                  InitializeBarChart(dataTable);
                  grid.DataSource = value;
               }
               

               grid.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
               grid.Invalidate();
            }
            else
            {
               throw new ArgumentException("Only DataTables are allowed!");
            }

         }
      }

      /// <summary>
      /// Centers the header and, for column 0 only, sets both the width and the minimum width to
      /// FirstGridColumnWidth minus first_coll_width.
      /// </summary>
      void grid_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
      {
         e.Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
         if (e.Column.Index == 0)
         {
            e.Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            e.Column.Width = FirstGridColumnWidth - first_coll_width;
            e.Column.ReadOnly = true;
            e.Column.MinimumWidth = FirstGridColumnWidth - first_coll_width;
         }
      }

      /// <summary>
      /// For each newly added row, reads the name from cell 1, finds its series position in
      /// colorSeriesIndex and puts a 10x10 color swatch from DefaultColors into cell 0.
      /// </summary>
      void grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
      {
         for (int i = 0; i < e.RowCount; i++)
         {
            var rowIndex = i + e.RowIndex;
            var cell = grid.Rows[rowIndex].Cells[0];
            string name = (string)grid.Rows[rowIndex].Cells[1].Value;
            var color = DefaultColors[colorSeriesIndex[name]];
            cell.Value = DrawLegendColor(10, 10, color);
         }
      }

      void grid_Resize(object sender, EventArgs e)
      {
         // Column 1 is sized only when at least two columns exist.
         if (2 > grid.Columns.Count)
            return;

            grid.Columns[1].Width = FirstGridColumnWidth - first_coll_width;
            grid.Columns[1].AutoSizeMode = BestFitColumnMode.DisplayedCells;
      }

      void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
      {
      }

      void chart_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
      {
         // Disposing the menu the chart is about to open keeps any context menu from appearing.
         e.ContextMenu.Dispose();
      }

      private void InitializeBarChart(DataTable dt)
      {
         colorSeriesIndex.Clear();
         var cartesianArea = chart.GetArea<CartesianArea>();
         if (cartesianArea == null)
            return;
         // This local CartesianGrid hides the control's grid field inside this method.
         CartesianGrid grid = cartesianArea.GetGrid<CartesianGrid>();
         grid.ForeColor = Color.FromArgb(235, 235, 235);
         grid.DrawVerticalStripes = false;
         grid.DrawHorizontalStripes = true;
         grid.DrawHorizontalFills = false;
         grid.DrawVerticalFills = false;
         cartesianArea.ShowGrid = true;
         cartesianArea.Series.Clear();

         int i = 0;

         // The positive-value scan is repeated on dt itself; for the empty clone it finds no rows,
         // so neither branch below adds anything.
         bool hasDataForChart = false;

         // find if the chart should be visible
         foreach (DataRow aDataRow in dt.Rows)
         {
            // find if chart data exists and it must be shown
            for (int j = 1; j < dt.Columns.Count; j++)
            {
               if (Convert.ToDouble(aDataRow[j]) > 0)
               {
                  hasDataForChart = true;
                  break;
               }
            }

            if (hasDataForChart == true)
               break;
         }

         // Even without positive data, names are still registered in colorSeriesIndex and series
         // are created with null values.
         if (hasDataForChart == false)
         {
            foreach (DataRow row in dt.Rows)
            {
               string rowName = row[0].ToString();
               colorSeriesIndex[rowName] = i++;
               BarSeries series = new BarSeries();
               int index = 0;
               for (int j = 1; j < dt.Columns.Count; j++)
               {
                  var point = new CategoricalDataPoint(null, dt.Columns[j].ColumnName);
                  series.DataPoints.Add(point);
                  index++;
               }

               cartesianArea.Series.Add(series);
            }
         }

         // Example: a row "A" with Jan=3 and Feb=5 becomes series 0 with points (3, "Jan") and (5,
         // "Feb"), and colorSeriesIndex["A"] becomes 0.
         if (hasDataForChart == true)
         {
            foreach (DataRow row in dt.Rows)
            {
               string rowName = row[0].ToString();
               colorSeriesIndex[rowName] = i++;
               BarSeries series = new BarSeries();
               int index = 0;
               for (int j = 1; j < dt.Columns.Count; j++)
               {
                  var point = new CategoricalDataPoint(Convert.ToDouble(row[j]), dt.Columns[j].ColumnName);
                  series.DataPoints.Add(point);
                  index++;
               }

               cartesianArea.Series.Add(series);
            }
         }
         chart.View.Margin = new Padding(0, 0, 0, 0);
         if (chart.Axes.Count > 0)
         {
            // Hides the labels of the first axis only.
            chart.Axes[0].ShowLabels = false;

         }
      }

      private Image DrawLegendColor(int width, int height, Color color)
      {
         // The returned bitmap belongs to the caller.
         Image img = new Bitmap(width, height);
         using (Graphics gr = Graphics.FromImage(img))
         {
            using (SolidBrush brsh = new SolidBrush(color))
            {
               // Filling starts at (1,1), so the top row and left column stay transparent, and the
               // overflow at the right and bottom is clipped, which leaves a 9x9 swatch.
               gr.FillRectangle(brsh, new Rectangle(1, 1, width, height));
            }
         }
         return img;
      }

      private void grid_CellValueChanged(object sender, GridViewCellEventArgs e)
      {
         // Also sets column 1's width, minimum width and best-fit mode whenever any of its cell
         // values changes.
         e.Column.HeaderTextAlignment = ContentAlignment.MiddleCenter;
         if (e.Column.Index == 1)
         {
            e.Column.AutoSizeMode = BestFitColumnMode.DisplayedCells;
            e.Column.Width = FirstGridColumnWidth - first_coll_width;
            e.Column.ReadOnly = true;
            e.Column.MinWidth = FirstGridColumnWidth - first_coll_width;
         }
      }

      private void grid_CellFormatting(object sender, CellFormattingEventArgs e)
      {
         if (e.Row is GridViewDataRowInfo)
         {
            // Copies the displayed text into the tooltip for data cells that do not hold a Bitmap,
            // without overwriting a tooltip that is already set.
            if (e.CellElement != null && e.CellElement.Value != null && e.CellElement.Value.GetType() != typeof(Bitmap))
            {
               if (string.IsNullOrEmpty(e.CellElement.ToolTipText))
               {
                  e.CellElement.ToolTipText = e.CellElement.Text;
               }
            }
         }
      }

      private void grid_CellPaint(object sender, GridViewCellPaintEventArgs e)
      {
      }

      private void grid_RowFormatting(object sender, RowFormattingEventArgs e)
      {
         if (e.RowElement.RowInfo.Cells != null && e.RowElement.RowInfo.Cells.Count > 0)
         {
            var cell = e.RowElement.RowInfo.Cells[0];
            var str = cell.Value != null ? cell.Value.ToString() : null;
            // Rows whose first cell is null or not a known series name get -1 and keep their
            // default look.
            var idx = str != null && colorSeriesIndex.ContainsKey(str) ? colorSeriesIndex[str] : -1;
            if (idx >= 0)
            {
               e.RowElement.DrawFill = true;
               e.RowElement.GradientStyle = GradientStyles.Solid;
               // The modulo wraps around the palette: with n colors, series position n reuses
               // color 0.
               var color = DefaultColors[idx % DefaultColors.Count];
               e.RowElement.BackColor = color;
            }
         }
      }

      private void grid_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
      {
         // Header cells with non-empty text use that text as their tooltip.
         if (sender is GridHeaderCellElement)
         {
            if (!string.IsNullOrEmpty((sender as GridHeaderCellElement).Text) && (sender as GridHeaderCellElement).Text.Length>0)
            {
               e.ToolTipText = (sender as GridHeaderCellElement).Text;
            }
         }
      }
   }
}
