namespace Com.Sydevan.GET.ClientApp.Windows.History.DataDeliveryStatistics
{
    partial class UcDeliveryImpactChart
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Telerik.WinControls.UI.CartesianArea cartesianArea1 = new Telerik.WinControls.UI.CartesianArea();
            Telerik.WinControls.UI.CategoricalAxis categoricalAxis1 = new Telerik.WinControls.UI.CategoricalAxis();
            Telerik.WinControls.UI.LinearAxis linearAxis1 = new Telerik.WinControls.UI.LinearAxis();
            Telerik.WinControls.UI.BarSeries barSeries1 = new Telerik.WinControls.UI.BarSeries();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint1 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint2 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint3 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint4 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint5 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.WinControls.UI.BarSeries barSeries2 = new Telerik.WinControls.UI.BarSeries();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint6 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint7 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint8 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint9 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint10 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.WinControls.UI.CartesianArea cartesianArea2 = new Telerik.WinControls.UI.CartesianArea();
            Telerik.WinControls.UI.CategoricalAxis categoricalAxis2 = new Telerik.WinControls.UI.CategoricalAxis();
            Telerik.WinControls.UI.LinearAxis linearAxis2 = new Telerik.WinControls.UI.LinearAxis();
            Telerik.WinControls.UI.BarSeries barSeries3 = new Telerik.WinControls.UI.BarSeries();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint11 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint12 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint13 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint14 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint15 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.WinControls.UI.BarSeries barSeries4 = new Telerik.WinControls.UI.BarSeries();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint16 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint17 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint18 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint19 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint20 = new Telerik.Charting.CategoricalDataPoint();
            this.radChartViewDetails = new Telerik.WinControls.UI.RadChartView();
            this.radChartViewOverall = new Telerik.WinControls.UI.RadChartView();
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewOverall)).BeginInit();
            this.SuspendLayout();
            // 
            // radChartViewDetails
            // 
            cartesianArea1.ShowGrid = true;
            this.radChartViewDetails.AreaDesign = cartesianArea1;
            categoricalAxis1.IsPrimary = true;
            categoricalAxis1.LabelRotationAngle = 300D;
            categoricalAxis1.Title = "";
            linearAxis1.AxisType = Telerik.Charting.AxisType.Second;
            linearAxis1.IsPrimary = true;
            linearAxis1.LabelRotationAngle = 300D;
            linearAxis1.MajorStep = 10D;
            linearAxis1.Maximum = 50D;
            linearAxis1.Minimum = 0D;
            linearAxis1.TickOrigin = null;
            linearAxis1.Title = "";
            this.radChartViewDetails.Axes.AddRange(new Telerik.WinControls.UI.Axis[] {
            categoricalAxis1,
            linearAxis1});
            this.radChartViewDetails.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radChartViewDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radChartViewDetails.Location = new System.Drawing.Point(220, 0);
            this.radChartViewDetails.Name = "radChartViewDetails";
            categoricalDataPoint1.Category = "A";
            categoricalDataPoint1.Label = 79D;
            categoricalDataPoint1.Value = 79D;
            categoricalDataPoint2.Category = "B";
            categoricalDataPoint2.Label = 41D;
            categoricalDataPoint2.Value = 41D;
            categoricalDataPoint3.Category = "C";
            categoricalDataPoint3.Label = 24D;
            categoricalDataPoint3.Value = 24D;
            categoricalDataPoint4.Category = "D";
            categoricalDataPoint4.Label = 73D;
            categoricalDataPoint4.Value = 73D;
            categoricalDataPoint5.Category = "E";
            categoricalDataPoint5.Label = 50D;
            categoricalDataPoint5.Value = 50D;
            barSeries1.DataPoints.AddRange(new Telerik.Charting.DataPoint[] {
            categoricalDataPoint1,
            categoricalDataPoint2,
            categoricalDataPoint3,
            categoricalDataPoint4,
            categoricalDataPoint5});
            barSeries1.HorizontalAxis = categoricalAxis1;
            barSeries1.LabelMode = Telerik.WinControls.UI.BarLabelModes.Top;
            barSeries1.LegendTitle = null;
            barSeries1.VerticalAxis = linearAxis1;
            categoricalDataPoint6.Category = "A";
            categoricalDataPoint6.Label = 92D;
            categoricalDataPoint6.Value = 92D;
            categoricalDataPoint7.Category = "B";
            categoricalDataPoint7.Label = 36D;
            categoricalDataPoint7.Value = 36D;
            categoricalDataPoint8.Category = "C";
            categoricalDataPoint8.Label = 51D;
            categoricalDataPoint8.Value = 51D;
            categoricalDataPoint9.Category = "D";
            categoricalDataPoint9.Label = 29D;
            categoricalDataPoint9.Value = 29D;
            categoricalDataPoint10.Category = "E";
            categoricalDataPoint10.Label = 24D;
            categoricalDataPoint10.Value = 24D;
            barSeries2.DataPoints.AddRange(new Telerik.Charting.DataPoint[] {
            categoricalDataPoint6,
            categoricalDataPoint7,
            categoricalDataPoint8,
            categoricalDataPoint9,
            categoricalDataPoint10});
            barSeries2.HorizontalAxis = categoricalAxis1;
            barSeries2.LabelMode = Telerik.WinControls.UI.BarLabelModes.Top;
            barSeries2.LegendTitle = null;
            barSeries2.VerticalAxis = linearAxis1;
            this.radChartViewDetails.Series.AddRange(new Telerik.WinControls.UI.ChartSeries[] {
            barSeries1,
            barSeries2});
            this.radChartViewDetails.ShowLegend = true;
            this.radChartViewDetails.ShowToolTip = true;
            this.radChartViewDetails.ShowTrackBall = true;
            this.radChartViewDetails.Size = new System.Drawing.Size(669, 354);
            this.radChartViewDetails.TabIndex = 0;
            // 
            // radChartViewOverall
            // 
            cartesianArea2.ShowGrid = true;
            this.radChartViewOverall.AreaDesign = cartesianArea2;
            categoricalAxis2.IsPrimary = true;
            categoricalAxis2.LabelRotationAngle = 300D;
            categoricalAxis2.Title = "";
            linearAxis2.AxisType = Telerik.Charting.AxisType.Second;
            linearAxis2.IsPrimary = true;
            linearAxis2.LabelRotationAngle = 300D;
            linearAxis2.MajorStep = 10D;
            linearAxis2.Maximum = 50D;
            linearAxis2.Minimum = 0D;
            linearAxis2.TickOrigin = null;
            linearAxis2.Title = "";
            this.radChartViewOverall.Axes.AddRange(new Telerik.WinControls.UI.Axis[] {
            categoricalAxis2,
            linearAxis2});
            this.radChartViewOverall.Dock = System.Windows.Forms.DockStyle.Left;
            this.radChartViewOverall.Location = new System.Drawing.Point(0, 0);
            this.radChartViewOverall.Name = "radChartViewOverall";
            categoricalDataPoint11.Category = "A";
            categoricalDataPoint11.Label = 73D;
            categoricalDataPoint11.Value = 73D;
            categoricalDataPoint12.Category = "B";
            categoricalDataPoint12.Label = 91D;
            categoricalDataPoint12.Value = 91D;
            categoricalDataPoint13.Category = "C";
            categoricalDataPoint13.Label = 66D;
            categoricalDataPoint13.Value = 66D;
            categoricalDataPoint14.Category = "D";
            categoricalDataPoint14.Label = 49D;
            categoricalDataPoint14.Value = 49D;
            categoricalDataPoint15.Category = "E";
            categoricalDataPoint15.Label = 28D;
            categoricalDataPoint15.Value = 28D;
            barSeries3.DataPoints.AddRange(new Telerik.Charting.DataPoint[] {
            categoricalDataPoint11,
            categoricalDataPoint12,
            categoricalDataPoint13,
            categoricalDataPoint14,
            categoricalDataPoint15});
            barSeries3.HorizontalAxis = categoricalAxis2;
            barSeries3.LabelMode = Telerik.WinControls.UI.BarLabelModes.Top;
            barSeries3.LegendTitle = null;
            barSeries3.VerticalAxis = linearAxis2;
            categoricalDataPoint16.Category = "A";
            categoricalDataPoint16.Label = 28D;
            categoricalDataPoint16.Value = 28D;
            categoricalDataPoint17.Category = "B";
            categoricalDataPoint17.Label = 44D;
            categoricalDataPoint17.Value = 44D;
            categoricalDataPoint18.Category = "C";
            categoricalDataPoint18.Label = 74D;
            categoricalDataPoint18.Value = 74D;
            categoricalDataPoint19.Category = "D";
            categoricalDataPoint19.Label = 60D;
            categoricalDataPoint19.Value = 60D;
            categoricalDataPoint20.Category = "E";
            categoricalDataPoint20.Label = 98D;
            categoricalDataPoint20.Value = 98D;
            barSeries4.DataPoints.AddRange(new Telerik.Charting.DataPoint[] {
            categoricalDataPoint16,
            categoricalDataPoint17,
            categoricalDataPoint18,
            categoricalDataPoint19,
            categoricalDataPoint20});
            barSeries4.HorizontalAxis = categoricalAxis2;
            barSeries4.LabelMode = Telerik.WinControls.UI.BarLabelModes.Top;
            barSeries4.LegendTitle = null;
            barSeries4.VerticalAxis = linearAxis2;
            this.radChartViewOverall.Series.AddRange(new Telerik.WinControls.UI.ChartSeries[] {
            barSeries3,
            barSeries4});
            this.radChartViewOverall.ShowToolTip = true;
            this.radChartViewOverall.ShowTrackBall = true;
            this.radChartViewOverall.Size = new System.Drawing.Size(220, 354);
            this.radChartViewOverall.TabIndex = 1;
            // 
            // UcDeliveryImpactChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radChartViewDetails);
            this.Controls.Add(this.radChartViewOverall);
            this.Name = "UcDeliveryImpactChart";
            this.Size = new System.Drawing.Size(889, 354);
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartViewOverall)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadChartView radChartViewDetails;
        private Telerik.WinControls.UI.RadChartView radChartViewOverall;
    }
}
