using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// Gives a form or a user control the scaling base it was designed with, so that WinForms
    /// scales it to the screen's actual resolution.
    /// </summary>
    public static class FormScaleHelper
    {
        /// <summary>
        /// The mode comes first: Mono scales as soon as the dimensions are set, against the mode then in force.
        /// </summary>
        public static void ApplyScale(ContainerControl control, SizeF designDimensions, AutoScaleMode mode)
        {
            control.AutoScaleMode = mode;
            control.AutoScaleDimensions = designDimensions;
        }
    }
}
