using System.ComponentModel;
using System.Drawing;
using Telerik.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult
{
    partial class UcRadarChart
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            global::Telerik.WinControls.UI.PolarAxis polarAxis1 = new global::Telerik.WinControls.UI.PolarAxis();
            global::Telerik.WinControls.UI.CategoricalRadialAxis categoricalRadialAxis1 = new global::Telerik.WinControls.UI.CategoricalRadialAxis();
            global::Telerik.WinControls.UI.RadarLineSeries radarLineSeries1 = new global::Telerik.WinControls.UI.RadarLineSeries();
            global::Telerik.Charting.CategoricalDataPoint categoricalDataPoint1 = new global::Telerik.Charting.CategoricalDataPoint();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(UcRadarChart));
            this.radChart = new global::Telerik.WinControls.UI.RadChartView();
            ((global::System.ComponentModel.ISupportInitialize)(this.radChart)).BeginInit();
            this.SuspendLayout();
            // 
            // radChart
            // 
            this.radChart.AreaType = global::Telerik.WinControls.UI.ChartAreaType.Polar;
            this.radChart.AutoScroll = true;
            polarAxis1.IsPrimary = true;
            polarAxis1.LabelRotationAngle = 300D;
            polarAxis1.MajorStep = 0.1D;
            polarAxis1.Title = "";
            categoricalRadialAxis1.AxisType = AxisType.Second;
            categoricalRadialAxis1.IsPrimary = true;
            categoricalRadialAxis1.LabelRotationAngle = 300D;
            categoricalRadialAxis1.Title = "";
            this.radChart.Axes.AddRange(new global::Telerik.WinControls.UI.Axis[] {
            polarAxis1,
            categoricalRadialAxis1});
            this.radChart.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.radChart.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.radChart.Location = new System.Drawing.Point(0, 0);
            this.radChart.Margin = new global::System.Windows.Forms.Padding(0);
            this.radChart.Name = "radChart";
            // 
            // 
            // 
            this.radChart.RootElement.Alignment = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.radChart.RootElement.FitToSizeMode = RadFitToSizeMode.FitToParentContent;
            categoricalDataPoint1.Label = 0D;
            categoricalDataPoint1.Value = 0D;
            radarLineSeries1.DataPoints.AddRange(new global::Telerik.Charting.DataPoint[] {
            categoricalDataPoint1});
            radarLineSeries1.DataSource = resources.GetObject("radarLineSeries2.DataSource");
            radarLineSeries1.LabelAngle = 90D;
            radarLineSeries1.LabelDistanceToPoint = 15D;
            radarLineSeries1.LegendTitle = "";
            radarLineSeries1.PolarAxis = polarAxis1;
            radarLineSeries1.RadialAxis = categoricalRadialAxis1;
            radarLineSeries1.ShowLabels = true;
            this.radChart.Series.AddRange(new global::Telerik.WinControls.UI.ChartSeries[] { 
            radarLineSeries1
            });
            this.radChart.Size = new global::System.Drawing.Size(673, 443);
            this.radChart.TabIndex = 1;
            this.radChart.GetChildAt(0).Alignment = ContentAlignment.MiddleCenter;
            this.radChart.GetChildAt(0).AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
            this.radChart.GetChildAt(0).FitToSizeMode = RadFitToSizeMode.FitToParentContent;
            this.radChart.GetChildAt(0).Visibility = ElementVisibility.Visible;
            this.radChart.GetChildAt(0).GetChildAt(0).GetChildAt(0).Visibility = ElementVisibility.Collapsed;

            // 
            // UcRadarChart
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radChart);
            this.Name = "UcRadarChart";
            this.Size = new global::System.Drawing.Size(673, 443);
            ((global::System.ComponentModel.ISupportInitialize)(this.radChart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private global::Telerik.WinControls.UI.RadChartView radChart;
    }
}
