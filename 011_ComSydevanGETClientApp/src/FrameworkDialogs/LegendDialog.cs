/*
 * Defines what a legend dialog exposes to callers: its current mode, a selected value and a bitmap
 * of the active legend. The accompanying enum says whether the legend is Enumerated, Gradient or
 * None. Implementations decide how the bitmap and value are produced.
 */
#region Using directives

using System.Drawing.Drawing2D;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.ConfigurationLayer;
using Telerik.WinControls.UI;
using MessageBox = Com.Sydevan.GET.ClientApp.FrameworkDialogs.GETMessageBox;
using Telerik.WinControls.UI.Docking;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;
using System.Drawing;
using Com.BelroNex;
using Com.BelroNex.Helpers;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.Properties;
#endregion

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    #region public Mode
    public enum LegendDialogMode
    {
        /// <summary>
        /// None is the first member, so it is the value a LegendDialogMode field holds by default.
        /// </summary>
        None,
        Enumerated,
        Gradient
    }
    #endregion
    
    #region public interface ILegendDialog  //
    public interface ILegendDialog
    {
        #region method GetLegendBitmap  //************************************
        /// <summary>
        /// Retourne le bitmap de la légende active.
        /// </summary>
        /// <returns></returns>
        Bitmap GetLegendBitmap();
        #endregion

        LegendDialogMode Mode { get; }

        /// <summary>
        /// Typed as object, so callers must cast it themselves; the concrete type depends on the
        /// implementation and, presumably, on Mode.
        /// </summary>
        object SelectedValue { get; }
    }
    #endregion
}
