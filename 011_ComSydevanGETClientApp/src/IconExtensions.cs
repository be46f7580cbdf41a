using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.Extensions
{
    /// <summary>
    /// Sizes icons for menus and lists.
    /// </summary>
    public static class IconExtensions
    {
        /// <summary>
        /// The icon as a 16x16 image.
        /// </summary>
        public static Image Redim16(this Icon icon)
        {
            return new Bitmap(icon.ToBitmap(), new Size(16, 16));
        }
    }
}
