/*
 * Builds and refreshes a line chart of risk scores over time for one target. The constructor wraps
 * the first table of the given dataset in eight RiskCategory objects, each filtering it to one
 * category, and draws one line series per visible category. ShowChart reloads that same table in
 * place from the messaging layer, so the series already bound to it see the new rows.
 * ToggleDisplay flips one category's visibility and rebuilds the series.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Drawing;

using Telerik.WinControls.UI;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    /// <summary>
    /// 风险演化图
    /// {风险种类，风险分数，评估时间}
    /// 目标id
    /// </summary>
    public class RiskEvolutionVM
    {
        #region Fields      

        RadChartView _chart;
        DataTable _sourceTable;
        RiskEvolutionType _targetType;
        RiskEvolutionSubType _targetSubType;

        List<RiskCategory> _riskCategories;

        /// <summary>
        /// Raised after new rows are merged and before the chart is refreshed; not raised when a
        /// fetch returns null.
        /// </summary>
        public event Action DataRefreshed;

        #endregion

        #region Properties

        public List<RiskCategory> RiskCategories {
            get { return _riskCategories; }
        }
        #endregion

        public RiskEvolutionVM(RadChartView chart, DsRiskEvolution dsSource, RiskEvolutionType targetType
            ,RiskEvolutionSubType subType = RiskEvolutionSubType.None)
        {
            _chart = chart;
            _targetType = targetType;
            _targetSubType = subType;
            // Only the first table is used; every category view and series binds to this instance,
            // so it must be kept rather than replaced.
            _sourceTable = dsSource.Tables[0];
            // init Risk Category
            _riskCategories = new List<RiskCategory>{
                new RiskCategory(RiskCategory.Overall,_sourceTable)
                {  LineColor = Color.Black,Shape = new EllipseShape()},

                new RiskCategory(RiskCategory.Procurement,_sourceTable)
                {  LineColor = Color.Red,Shape= new RoundRectShape(0)},
                
                new RiskCategory(RiskCategory.ContractMgt,_sourceTable)
                { LineColor = Color.Navy,Shape = new TriangleShape()},

                new RiskCategory(RiskCategory.Eligibility,_sourceTable)
                { LineColor = Color.LimeGreen,Shape = new VerticalRectShape()},

                new RiskCategory(RiskCategory.Performance,_sourceTable)
                { LineColor = Color.Orange,Shape= new PentagonShape()},

                new RiskCategory(RiskCategory.Concentration,_sourceTable)
                { LineColor = Color.Purple,Shape = new DiamondShape()},

                new RiskCategory(RiskCategory.Other,_sourceTable)
                { LineColor = Color.YellowGreen,Shape = new HexagonShape()},

                new RiskCategory(RiskCategory.ReputationAndFraud,_sourceTable)
                { LineColor = Color.Brown,Shape =new TrapeziumShape()}
                };
            // init Chart
            InitChart();
        }

        /// <summary>
        /// Clears all series and adds one LineSeries per visible category, in list order, bound to
        /// that category's DataView with RiskScore as the value and Period as the category. Hidden
        /// categories get no series, so this must run again after any Visible change.
        /// </summary>
        private void InitChart()
        {
            // 数据清空
            _chart.Series.Clear();
            foreach(RiskCategory cat in _riskCategories )
            {
                if(cat.Visible)
                {
                    var series1 = new LineSeries();
                    series1.Name = cat.Code;
                    series1.LegendTitle = cat.DisplayName;
                    series1.Shape = cat.Shape;
                    series1.BackColor = cat.LineColor;
                    series1.BorderColor = cat.LineColor;
                    series1.SyncLinesToLabelsColor = true;
                    series1.PointSize = new SizeF(10, 10);
                    series1.BorderWidth = 2;
                    series1.DataSource = cat.DataSource;
                    series1.ValueMember = "RiskScore";
                    series1.CategoryMember = "Period";
                    _chart.Series.Add(series1);
                }
                

            }
        }

        public void ShowChart(string targetId,bool isWeekly)
        {
            DataSet ds = null;
            // Company 特殊处理
            if(_targetType == RiskEvolutionType.Company)
            {
                // For Company targets the sub-type's enum name is sent as the kind; other targets
                // send their own type's enum name.
                ds  = Messaging.FetchRiskEvolution(_targetSubType.ToString(), targetId,isWeekly);
            }
            else
            {
                ds = Messaging.FetchRiskEvolution(_targetType.ToString(), targetId,isWeekly);
            }
            // A null result leaves the previous rows and chart as they were.
            if (ds == null)
            {
                return;
            }
            
            // Clearing and merging into the existing table, instead of assigning a new one, keeps
            // the category DataViews bound so they pick up the new rows.
            _sourceTable.Clear();
            _sourceTable.Merge(ds.Tables[0]);
            if (DataRefreshed != null)
            {
                DataRefreshed();
            }
           

            _chart.Refresh();
        }

        /// <summary>
        /// Flips Visible on every category whose Code equals catId, then rebuilds all series; an
        /// unknown id flips nothing but the chart is still rebuilt.
        /// </summary>
        public void ToggleDisplay(string catId)
        {
            foreach(RiskCategory v in _riskCategories)
            {
                if (v.Code == catId)
                {
                    v.Visible = !v.Visible;
                }
            }
            InitChart();
            _chart.Refresh();
        }

    }
}
