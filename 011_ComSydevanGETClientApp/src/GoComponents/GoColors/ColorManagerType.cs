using System;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoColors
{
    //=========================================================================
    // Types
    //=========================================================================

    /// <summary>
    /// Describes the type of a color manager.
    /// </summary>
    public enum ColorManagerType
    {
        /// <summary>
        /// Main type of color manager. Maps each color of the gradient to an element.
        /// w.r.t IPalettedColorManager, can handle any type of values.
        /// </summary>
        Continuous,

        /// <summary>
        /// Advanced color manager, can handle only IDiscreteValues, which means a limited list of possible input values.
        /// Can be used for BO Type and BO State for instance.
        /// </summary>
        Paletted
    }
}
