/*
 * Describes one line of the risk evolution chart: a category key, a translated legend name, a line
 * color, a marker shape, a visibility flag and a filtered view over a shared score table. The view
 * is built on the caller's DataTable, not a copy, so rows later cleared or merged into that table
 * change what each category shows.
 */
using System.Data;
using System.Drawing;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    public class RiskCategory
    {
        public RiskCategory(string catetoryKey, DataTable dtSource)
        {
            Code = catetoryKey;
            // The legend text is looked up under the key with an "m_" prefix, e.g.
            // "m_procurement".
            DisplayName = TranslationDictionary.TranslateKey("m_" + catetoryKey);
            
            // 经过测试创建新DataView保持与原始DataTable引用的方式绑定数据
            DataSource = new DataView(dtSource,"Category = '"+ catetoryKey+"'","",DataViewRowState.CurrentRows);

            // 默认全部显示
            Visible = true;

        }

        #region Fields
        /// <summary>
        /// Keys passed as catetoryKey; each must equal the Category column value exactly, because
        /// the row filter compares with "=".
        /// </summary>
        public static readonly string Overall = "overall";
        public static readonly string Procurement = "procurement";
        public static readonly string ContractMgt = "contractMgt";
        public static readonly string Eligibility = "elegibility";
        public static readonly string Performance = "performance";
        public static readonly string Concentration = "concentration";
        public static readonly string Other = "other";
        public static readonly string ReputationAndFraud = "reputationAndFraud";

        #endregion

        #region Properties
        public string Code
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        public Color LineColor
        {
            get;
            set;
        }

        public ElementShape Shape
        {
            get;
            set;
        }

        public System.Data.DataView DataSource
        {
            get;
            set;
        }

        public bool Visible { get; set; }
        #endregion

    }
}
