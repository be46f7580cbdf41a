#region Using directives
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Northwoods.Go;
#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    /// <summary>
    /// Defines an editable kpi, i.e. a kpi able to accept KPI labels, charts and icons
    /// on top of the other inherited kpi functions.
    /// </summary>
    public interface IEditableKPI : IFilterable, ILabelFind
    {
        /// <summary>
        /// Shows the property's value as a label, formatted with the given translator and number
        /// format.
        /// </summary>
        void UpdateKPILabel(BOPropertyDef pdef, ITranslator translator, System.Globalization.NumberFormatInfo numberFormat);
        void HideKPILabel();

        void UpdateKPIIcon(BOPropertyDef pdef, IColorManager mgr);
        void ResetKPIIcon();

        void UpdateKPIChart(BOPropertyDef pdef, IColorManager mgr);
        void HideKPIChart();

        object GetKPIValue(BOPropertyDef pdef);
        /// <summary>
        /// The plural forms cover an element that stands for several business objects, such as an
        /// aggregate.
        /// </summary>
        object[] GetKPIValues(BOPropertyDef pdef);

        BO EntityOrRelation { get; }
        System.Collections.Generic.IEnumerable<BO> EntitiesOrRelations { get; }
    }
}
