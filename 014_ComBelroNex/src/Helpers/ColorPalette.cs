using System;
using System.Collections.Generic;
using System.Drawing;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Represents a palette of colors given by the user
    /// </summary>
    public sealed class ColorPalette : IColorPalette
    {
        List<Color> colors = null;

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="colors">Colors format should be Color1;Color2;...;ColorN, each one as read by
        /// ColorTranslator.FromHtml ("#RRGGBB" or a color name)</param>
        /// <param name="count">Number of colors to read; the string must hold at least as many</param>
        /// <exception cref="ArgumentException">If the string holds fewer colors than count</exception>
        public ColorPalette(string colors, int count)
        {
            if (colors == null)
            {
                throw new ArgumentNullException("colors");
            }

            string[] cs = colors.Split(';');
            if (cs.Length < count)
            {
                throw new ArgumentException();
            }

            this.colors = new List<Color>(count);
            for (int i = 0; i < count; i++)
            {
                // An empty part gives Color.Empty.
                this.colors.Add(ColorTranslator.FromHtml(cs[i].Trim()));
            }
        }

        /// <summary>
        /// Removes a color from this palette
        /// </summary>
        /// <param name="color">The color to be removed</param>
        public void Remove(Color color)
        {
            colors.Remove(color);
        }

        #region IColorPalette Members

        /// <summary>
        /// Gets the number of colors in this palette
        /// </summary>
        public int Count
        {
            get { return this.colors.Count; }
        }

        /// <summary>
        /// Gets or sets a color from this palette
        /// </summary>
        /// <param name="i">The colors index</param>
        /// <returns><see cref="T:System.Drawing.Color"/></returns>
        public Color this[int i]
        {
            get
            {
                return colors[i];
            }
            set
            {
                colors[i] = value;
            }
        }

        /// <summary>
        /// Returns an enumeration with all the colors in this palette
        /// </summary>
        public IEnumerable<Color> Colors
        {
            get { return this.colors; }
        }

        #endregion
    }
}
