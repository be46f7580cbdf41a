/*
 * Names the background gradient styles, with NoBlend as a second name for None.
 */
using System.Drawing.Drawing2D;

namespace Com.BelroNex.Helpers {
    public enum BlendMode {
        None, Blend3D, BlendGlass, BlendWindow, BlendSimple, BlendSunken,
        NoBlend = None
    }
}
