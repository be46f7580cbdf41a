using System;
using System.Collections.Generic;
using System.Drawing;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Represents a color gradeint palette
    /// </summary>
    public sealed class ColorGradientPalette : IColorPalette
    {
        SortedList<float, Color> points;
        List<Color> colors = null;

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="pts">Points which represent the weights of each color</param>
        /// <param name="cols">Colors to be used</param>
        /// <param name="elements">Number of colors to generate</param>
        public ColorGradientPalette(float[] pts, Color[] cols, int elements)
        {
            if (pts == null || cols == null)
            {
                throw new ArgumentNullException();
            }

            if (pts.Length < 2 || cols.Length < 2)
            {
                throw new ArgumentException();
            }

            if (pts.Length != cols.Length)
            {
                throw new ArgumentException();
            }

            // The first and last points must be exactly 0 and 1, so every position in 0..1 falls
            // between two stops.
            if (pts[0] != 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (pts[pts.Length - 1] != 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            points = new SortedList<float, Color>();
            for (int i = 0; i < pts.Length; i++)
            {
                // SortedList throws on a duplicate point and keeps the stops in ascending order
                // whatever order they were given in.
                points.Add(pts[i], cols[i]);
            }

            // One element takes the first stop, and zero elements give an empty palette, since
            // the loop never runs; a negative count throws when the list is created.
            float delta = elements > 1 ? 1.0f / (elements - 1) : 0;

            colors = new List<Color>(elements);
            for (int i = 0; i < elements; i++)
            {
                // Positions run from 0 to 1, so the first and last colours are the first and last
                // stops; with 5 elements the positions are 0, 0.25, 0.5, 0.75 and 1.
                float pos = delta * i;
                float nearPos = 0;

                // search for the point whose index is the nearest one to the pos index
                // to calculate the color that should be placed in this position
                foreach (float v in points.Keys)
                {
                    // Picks the first stop at or above pos, the upper end of the segment
                    // containing pos.
                    if (v >= pos)
                    {
                        nearPos = v;
                        break;
                    }
                }

                int nearIdx = points.Keys.IndexOf(nearPos);
                Color c, c2;
                float start, end, color;
                // Position 0 matches the first stop, which has no stop before it, so its color is
                // used as is.
                if (nearIdx == 0)
                {
                    // points[0] is a key lookup on the float 0, which the constructor guarantees
                    // exists.
                    colors.Add(points[0]);
                    continue;
                }

                c = points[start = points.Keys[nearIdx - 1]];
                c2 = points[end = points.Keys[nearIdx]];
                // The fraction of the way from the lower to the upper stop, e.g. pos 0.25 between
                // stops 0 and 0.5 gives 0.5.
                color = (pos - start) / (end - start);

                // The arguments are reversed on purpose: InterpolateValue starts from its second
                // argument, so fraction 0 yields c and 1 yields c2.
                colors.Add(InterpolateColor(c2, c, color));
            }
        }

        private Color InterpolateColor(Color c1, Color c2, float pt)
        {
            int red = InterpolateValue(c1.R, c2.R, pt);
            int green = InterpolateValue(c1.G, c2.G, pt);
            int blue = InterpolateValue(c1.B, c2.B, pt);
            int alpha = InterpolateValue(c1.A, c2.A, pt);

            return Color.FromArgb(alpha, red, green, blue);
        }

        private int InterpolateValue(byte p1, byte p2, float pt)
        {
            float amount = p2 - p1;
            // Moves from p2 toward p1 by the fraction pt; the cast truncates toward zero, so 127.5
            // becomes 127.
            float result = p2 - amount * (pt);

            return (int)result;
        }

        /// <summary>
        /// Removes a color from this palette
        /// </summary>
        /// <param name="color">The color to be removed</param>
        public void Remove(Color color)
        {
            // Removes only the first matching color, and Count shrinks with it; Color equality
            // also compares the name, so a named color does not match an ARGB color with the same
            // channels.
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
