#region Using directives

using System.Drawing;
using Com.BelroNex.Helpers;

#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoColors
{
    /// <summary>
    /// Defines the umbrella type for ColorManipulators and thus shouldn't be instanciated as is.
    /// </summary>
    public enum ColorManagerType { Paletted, Continuous, UserDefined }
    /// <summary>
    /// Defines the umbrella type for ColorManipulators and thus shouldn't be instanciated as is.
    /// </summary>
    public interface IColorManager
    {
        /// <summary>
        /// Tells callers which sub-interface to cast to: Paletted goes with IPalettedColorManager,
        /// Continuous with IGradientColorManager.
        /// </summary>
        ColorManagerType ManagerType { get; }
        Color this[object key] { get; }
        /// <summary>
        /// Used for keys that have no value, together with NullValueIcon.
        /// </summary>
        Color NullColor { get; }
        Image GetIcon(object key);
        Image NullValueIcon { get; }
    }
}
