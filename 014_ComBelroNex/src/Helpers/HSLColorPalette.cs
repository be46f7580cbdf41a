using System;
using System.Collections.Generic;
using System.Drawing;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Represents a palette of distinct colors taken at even steps round the HSL color wheel
    /// </summary>
    public sealed class HSLColorPalette : IColorPalette
    {
        /// <summary>
        /// The largest number of colors a palette is built with; callers cap their count here
        /// </summary>
        public const int MaxColors = 36;

        // Lightness of each ring of hues: past one ring of 12 hues, the next colors take the
        // same hues at another lightness so that neighbours stay apart.
        private static readonly float[] lightness = { 0.5f, 0.35f, 0.65f };
        private const int HuesPerRing = 12;

        List<Color> colors = null;

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="count">Number of colors to generate</param>
        public HSLColorPalette(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            colors = new List<Color>(count);
            int rings = (count + HuesPerRing - 1) / HuesPerRing;
            int hues = rings == 0 ? 0 : (count + rings - 1) / rings;
            for (int i = 0; i < count; i++)
            {
                // Consecutive colors go round the wheel first, then step to the next lightness.
                float hue = 360f * (i % hues) / hues;
                float light = lightness[(i / hues) % lightness.Length];
                colors.Add(FromHsl(hue, 0.85f, light));
            }
        }

        /// <summary>
        /// Converts a hue (0-360), saturation and lightness (0-1) into an opaque RGB color
        /// </summary>
        private static Color FromHsl(float hue, float saturation, float light)
        {
            float c = (1 - Math.Abs(2 * light - 1)) * saturation;
            float h = hue / 60f;
            float x = c * (1 - Math.Abs(h % 2 - 1));
            float r = 0, g = 0, b = 0;
            switch ((int)h % 6)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            float m = light - c / 2;

            return Color.FromArgb(ToByte(r + m), ToByte(g + m), ToByte(b + m));
        }

        private static int ToByte(float v)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(v * 255)));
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
