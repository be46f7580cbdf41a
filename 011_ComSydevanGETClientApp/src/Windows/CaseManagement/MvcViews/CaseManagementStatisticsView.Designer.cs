using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    partial class CaseManagementStatisticsView
    {
        /// <summary>
        /// Builds the window: the case search (units, dates, entity types) over the evolution chart and the
        /// totals and averages; below, the ten oldest outstanding cases, the users with most outstanding cases
        /// and the totals per project and per contract. Texts are dictionary keys, translated by Translate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tooltipControl = new ToolTip(this.components);
            this.radSplitContainer1 = new RadSplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            this.splitPanel1 = new SplitPanel();
            this.splitPanel2 = new SplitPanel();
            this.radSplitContainer2 = new RadSplitContainer { Dock = DockStyle.Fill };
            this.splitPanel3 = new SplitPanel();
            this.splitPanel4 = new SplitPanel();
            this.splitPanel5 = new SplitPanel();
            this.radSplitContainer3 = new RadSplitContainer { Dock = DockStyle.Fill };
            this.splitPanel6 = new SplitPanel();
            this.splitPanel7 = new SplitPanel { AutoScroll = true };
            // search for cases
            this.radCollapsiblePanelSearchForCases = new RadCollapsiblePanel { Dock = DockStyle.Top, Height = 150 };
            this.radPanelSearchCases = new RadPanel { Dock = DockStyle.Fill };
            this.opIdSelector = new OpIdSelector { Dock = DockStyle.Left, Width = 320, ShowApplyResetButtons = false };
            this.label4 = new Label { Text = "m_dateFrom", AutoSize = true };
            this.radDateTimePickerFrom = new RadDateTimePicker { Width = 130 };
            this.label5 = new Label { Text = "m_dateTo", AutoSize = true };
            this.radDateTimePickerTo = new RadDateTimePicker { Width = 130 };
            this.radGrpBoxEntityTypes = new RadGroupBox { Text = "m_entityTypes", Size = new Size(180, 70) };
            this.radCheckBoxProject = new RadCheckBox { Text = "m_project", Location = new Point(10, 20), Checked = true };
            this.radCheckBoxContract = new RadCheckBox { Text = "m_contract", Location = new Point(10, 42), Checked = true };
            this.radButtonApply = new RadButton { Text = "m_apply" };
            this.radButtonReset = new RadButton { Text = "m_reset" };
            this.radGrpBoxEntityTypes.Controls.AddRange(new Control[] { radCheckBoxProject, radCheckBoxContract });
            FlowLayoutPanel search = new FlowLayoutPanel { Dock = DockStyle.Fill };
            search.Controls.AddRange(new Control[] { label4, radDateTimePickerFrom, label5, radDateTimePickerTo, radGrpBoxEntityTypes, radButtonApply, radButtonReset });
            this.radPanelSearchCases.Controls.Add(search);
            this.radPanelSearchCases.Controls.Add(this.opIdSelector);
            this.radCollapsiblePanelSearchForCases.PanelContainer.Controls.Add(this.radPanelSearchCases);
            // evolution of the cases by month or year
            this.radGroupBoxEvolution = new RadGroupBox { Dock = DockStyle.Top, Height = 46, Text = "m_evolution" };
            this.label6 = new Label { Text = "m_period", AutoSize = true, Location = new Point(10, 20) };
            this.radRbtnMonth = new RadRadioButton { Text = "m_Month", Location = new Point(90, 18) };
            this.radRbtnYear = new RadRadioButton { Text = "m_Year", Location = new Point(190, 18) };
            this.radGroupBoxEvolution.Controls.AddRange(new Control[] { label6, radRbtnMonth, radRbtnYear });
            this.chartWithGrid1 = new ChartWithGrid { Dock = DockStyle.Fill };
            this.splitPanel6.Controls.Add(this.chartWithGrid1);
            this.splitPanel6.Controls.Add(this.radGroupBoxEvolution);
            // totals and averages, a caption beside each value
            this.radLabelTotal = new RadLabel { Text = "m_total" };
            this.radLblAverage = new RadLabel { Text = "m_average" };
            this.radSeparator1 = new RadSeparator();
            TableLayoutPanel figures = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            figures.Controls.Add(this.radLabelTotal);
            figures.SetColumnSpan(this.radLabelTotal, 2);
            string[] keys = { "m_newCases", "m_reopenedCases", "m_closedCases", "m_whiteListed", "m_blackListed", "m_cancelledCases", null,
                "m_newCases", "m_reopenedCases", "m_closedCases", "m_cancelledCases", "m_avgAssignCase", "m_avgAcceptRefuseCase",
                "m_avgProposeClosing", "m_avgAcceptClosing", "m_avgLifeCycle" };
            RadLabel[] captions = { radLabel2 = new RadLabel(), radLabel3 = new RadLabel(), radLabel4 = new RadLabel(), radLabel5 = new RadLabel(),
                radLabel6 = new RadLabel(), radLabel7 = new RadLabel(), null, radLabel8 = new RadLabel(), radLabel9 = new RadLabel(),
                radLabel10 = new RadLabel(), radLabel11 = new RadLabel(), radLabel12 = new RadLabel(), radLabel13 = new RadLabel(),
                radLabel14 = new RadLabel(), radLabel15 = new RadLabel(), radLabel16 = new RadLabel() };
            RadLabel[] values = { radLabelTotalNewCases = new RadLabel(), radLabelTotalReopenedCases = new RadLabel(), radLabelClosedCases = new RadLabel(),
                radLabelTotalWhiteListed = new RadLabel(), radLabelTotalBlackListed = new RadLabel(), radLabelTotalCancelled = new RadLabel(), null,
                radLabelAverageNewCases = new RadLabel(), radLabelAverageReopenedCases = new RadLabel(), radLabelAverageClosedCases = new RadLabel(),
                radLabelAverageCancelled = new RadLabel(), radLabelAverageAssignACase = new RadLabel(), radLabelAcceptRefuseACase = new RadLabel(),
                radLabelProposeClosingOfACase = new RadLabel(), radLabelAverageAcceptClosingOfACase = new RadLabel(), radLabelAverageLifeCycleTime = new RadLabel() };
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i] == null)
                {
                    // the averages follow the totals under their own title
                    figures.Controls.Add(this.radSeparator1);
                    figures.SetColumnSpan(this.radSeparator1, 2);
                    figures.Controls.Add(this.radLblAverage);
                    figures.SetColumnSpan(this.radLblAverage, 2);
                    continue;
                }
                captions[i].Text = keys[i];
                figures.Controls.Add(captions[i]);
                figures.Controls.Add(values[i]);
            }
            // the averages are in days
            this.radLabel17 = new RadLabel { Text = "m_days" };
            this.radLabel18 = new RadLabel();
            this.radLabel19 = new RadLabel();
            figures.Controls.Add(this.radLabel17);
            this.splitPanel7.Controls.Add(figures);
            this.radSplitContainer3.Controls.AddRange(new Control[] { splitPanel6, splitPanel7 });
            this.splitPanel1.Controls.Add(this.radSplitContainer3);
            this.splitPanel1.Controls.Add(this.radCollapsiblePanelSearchForCases);
            // oldest cases, users with most outstanding cases, totals per project and per contract
            this.radCollapsiblePanelTop10 = new RadCollapsiblePanel { Dock = DockStyle.Fill };
            this.rgTopTenOldest = new RadGridView { Dock = DockStyle.Fill, ReadOnly = true, EnableCustomDrawing = true };
            this.radCollapsiblePanelTop10.PanelContainer.Controls.Add(this.rgTopTenOldest);
            this.radCollapsiblePanelMostOutstanding = new RadCollapsiblePanel { Dock = DockStyle.Fill };
            this.rgUsersHavingMostOutstandingCases = new RadGridView { Dock = DockStyle.Fill, ReadOnly = true };
            this.radCollapsiblePanelMostOutstanding.PanelContainer.Controls.Add(this.rgUsersHavingMostOutstandingCases);
            this.radPanelGraphProjectCases = new RadPanel { Dock = DockStyle.Fill };
            this.radPanelTopGraph = new RadPanel { Dock = DockStyle.Top, Height = 150 };
            this.radPanelBottomGraph = new RadPanel { Dock = DockStyle.Fill };
            this.totalsProjectChartView = new RadChartView { Dock = DockStyle.Fill };
            this.totalsContractChartView = new RadChartView { Dock = DockStyle.Fill };
            this.radPanelTopGraph.Controls.Add(this.totalsProjectChartView);
            this.radPanelBottomGraph.Controls.Add(this.totalsContractChartView);
            this.radPanelGraphProjectCases.Controls.Add(this.radPanelBottomGraph);
            this.radPanelGraphProjectCases.Controls.Add(this.radPanelTopGraph);
            this.splitPanel3.Controls.Add(this.radCollapsiblePanelTop10);
            this.splitPanel4.Controls.Add(this.radCollapsiblePanelMostOutstanding);
            this.splitPanel5.Controls.Add(this.radPanelGraphProjectCases);
            this.radSplitContainer2.Controls.AddRange(new Control[] { splitPanel3, splitPanel4, splitPanel5 });
            this.splitPanel2.Controls.Add(this.radSplitContainer2);
            this.radSplitContainer1.Controls.AddRange(new Control[] { splitPanel1, splitPanel2 });
            // events
            this.radButtonApply.Click += this.radButtonApply_Click;
            this.radButtonReset.Click += this.radButtonReset_Click;
            this.radCheckBoxProject.CheckStateChanged += this.radCheckBoxProject_CheckStateChanged;
            this.radCheckBoxContract.CheckStateChanged += this.radCheckBoxContract_CheckStateChanged;
            this.rgUsersHavingMostOutstandingCases.CellFormatting += this.rgUsersHavingMostOutstandingCases_CellFormatting;
            this.rgUsersHavingMostOutstandingCases.ToolTipTextNeeded += this.rgUsersHavingMostOutstandingCases_ToolTipTextNeeded;
            this.Load += this.CaseManagementStatisticsView_Load;
            // window
            this.ClientSize = new Size(1100, 760);
            this.Controls.Add(this.radSplitContainer1);
            this.Name = "CaseManagementStatisticsView";
            this.Text = "m_cmStatistics";
        }
    }
}
