#region Using directives

using System.Collections.Generic;
using Com.BelroNex.Helpers;

#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoColors
{
    /// <summary>
    /// Defines how do we want a tiered colormanager to be constructed.
    /// </summary>
    public interface IPalettedColorManager : IColorManager
    {
        /// <summary>
        /// The distinct keys the palette assigns colours to; Count is the number of keys.
        /// </summary>
        IEnumerable<object> Keys { get; }
        int Count { get; }
        IColorPalette Palette { get; }
    }
}
