#region Using directives

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using System.Drawing;
using System.Windows.Forms;
using System;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.BusinessLayer;

#endregion

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends
{
    /// <summary>
    /// This interface is an abstraction of the LegendPanel, notably used by the LegendTabPage components.
    /// </summary>
    public interface ILegendPanelBase : ITranslated
    {
        /// <summary>
        /// Raised when a KPI's Switch is Pressed.
        /// </summary>
        event EventHandler<KPIValueEventArgs> KPIValueSelected;

        /// <summary>
        /// Gets/sets the LegendPanel's GraphWindow.
        /// </summary>
        GenericGraphWindow GraphWindow { get; set; }

        /// <summary>
        /// Gets/sets the LegendPanel's ColorManager.
        /// </summary>
        IColorManager ColorManager { get; set; }

        /// <summary>
        /// Gets/sets the LegendPanel's KPI.
        /// </summary>
        KPIEventArgs KPI { get; set; }

        /// <summary>
        /// Gets the legend's associated bitmap.
        /// </summary>
        /// <returns></returns>
        Bitmap GetLegendBitmap();
    }

    /// <summary>
    /// This interface defines a tab page to be used as a LegendPanel by the TabbedLegendDialog control.
    /// </summary>
    public interface ILegendTabPage : ILegendPanelBase, ITranslated
    {
        /// <summary>
        /// Gets the LegendTabPage.
        /// </summary>
        TabPage TabPage { get; }
    }
}
