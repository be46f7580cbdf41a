/*
 * Describes an indexed, settable list of colors that can be enumerated and can have a color
 * removed.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Com.BelroNex.Helpers
{
    public interface IColorPalette
    {
        int Count { get; }
        Color this[int i] { get; set; }
        IEnumerable<Color> Colors { get; }
        void Remove(Color col);
    }
}
