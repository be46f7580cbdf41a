/*
 * Color manager over a numeric range whose Minimum and Maximum bounds can be read and set.
 */
#region Using directives

using Com.BelroNex.Helpers;

#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoColors
{
    #region public interface IGradientColorManager : IColorManager
    public interface IGradientColorManager : IColorManager
    {
        float Maximum { get; set; }
        float Minimum { get; set; }
    }
    #endregion
}
