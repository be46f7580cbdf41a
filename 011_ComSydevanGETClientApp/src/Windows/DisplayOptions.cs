using System;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    //Definition: Display options are "palette" and "negative".
    //It´ also UI options.

    [Flags]
    public enum DisplayOptions :
        byte
    {
        /// <summary>
        /// Flags on a byte: combine with OR, for example HSLPalette | Linear = 5. Inverted uses the
        /// top bit, 128.
        /// </summary>
        None = 0,    // no options
        HSLPalette = 1,    // OR 1 = 0x0001
        GradientPalette = 2,    // OR 2 = 0x0002 
        Linear = 4,    // OR 4 = 0x0004 
        /// <summary>
        /// 128 is the highest single bit a byte can hold, so a further flag must use one of the
        /// unused bits 8, 16, 32 or 64.
        /// </summary>
        Inverted = 128,    // OR 128 = 0x0080
        Reverse = Inverted,    // the name KPIEventArgs uses
    }
}
