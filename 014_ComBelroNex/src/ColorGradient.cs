using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel.Design;

namespace Com.BelroNex
{
    /// <summary>
    /// Represents a gradient of colors to be used in our graphical controls
    /// This class can provide a color for any value which ranges from
    /// 0 to 1
    /// </summary>
    public class ColorGradient
    {
        /// <summary>
        /// Defaults give a salmon-to-white-to-blue scale until a constructor or property replaces
        /// them.
        /// </summary>
        private Color c1 = Color.DarkSalmon;
        private Color c2 = Color.White;
        private Color c3 = Color.SteelBlue;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ColorGradient()
        {
        }

        /// <summary>
        /// Constructor with the three gradient colors
        /// </summary>
        /// <param name="c1">Start color</param>
        /// <param name="c2">Middle color</param>
        /// <param name="c3">End color</param>
        public ColorGradient(Color c1, Color c2, Color c3)
        {
            this.c1 = c1;
            this.c2 = c2;
            this.c3 = c3;
        }

        /// <summary>
        /// Constructor with colors format
        /// </summary>
        /// <param name="colors">Colors format should be Color1;Color2;Color3</param>
        /// <exception cref="ArgumentException">If the colors format is not valid an ArgumentException is thrown</exception>
        public ColorGradient(string colors)
        {
            // Each part goes through ColorTranslator.FromHtml, so "#RRGGBB" and named colors are
            // both accepted, e.g. "Red;White;#4682B4".
            string[] cs = colors.Split(';');
            // Exactly three parts are required; a trailing ';' produces a fourth, empty part and
            // is rejected here.
            if (cs.Length != 3)
            {
                throw new ArgumentException();
            }

            c1 = ColorTranslator.FromHtml(cs[0]);
            c2 = ColorTranslator.FromHtml(cs[1]);
            c3 = ColorTranslator.FromHtml(cs[2]);
        }

        /// <summary>
        /// Gets or sets the start color
        /// </summary>
        public Color StartColor
        {
            get { return c1; }
            set { c1 = value; }
        }

        /// <summary>
        /// Gets or sets the middle color
        /// </summary>
        public Color MiddleColor
        {
            get { return c2; }
            set { c2 = value; }
        }

        /// <summary>
        /// Gets or sets the end color
        /// </summary>
        public Color EndColor
        {
            get { return c3; }
            set { c3 = value; }
        }

        /// <summary>
        /// Gets the color that corresponds to the supplied value
        /// </summary>
        /// <param name="value">a number betwen 0 and 1</param>
        /// <returns><see cref="T:System.Drawing.Color"/></returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException">If the value is out of the 0;1 range an <see cref="T:System.ArgumentOutOfRangeException"/> is thrown</exception>
        public Color GetColor(double value)
        {
            // NaN fails both comparisons, so it is not rejected by this check.
            if (value < 0 || value > 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            return MakeColorVariation(value);
        }

        /// <summary>
        /// Maps 0..0.5 onto c1..c2 and above 0.5..1 onto c2..c3, each half stretched back to 0..1.
        /// </summary>
        private Color MakeColorVariation(double value)
        {
            Color col = c1;
            Color next = c2;

            // Exactly 0.5 stays in the first half and yields c2 fully, so both halves meet at the
            // middle color.
            if (value > 0.5)
            {
                col = c2;
                next = c3;
                value -= 0.5;
            }

            // After the shift the local fraction covers 0..1, e.g. 0.75 becomes 0.25, then 0.5,
            // halfway from c2 to c3.
            value = value * 2;
            int from = col.R;
            int to = next.R;
            // The cast truncates toward zero, so channels round toward the start color rather than
            // to the nearest value.
            int r = from + (int)((to - from) * value);

            from = col.G;
            to = next.G;
            int g = from + (int)((to - from) * value);

            from = col.B;
            to = next.B;
            int b = from + (int)((to - from) * value);

            // With value limited to 0..1 the results already stay between two byte channels; the
            // clamp only guards Color.FromArgb from throwing.
            r = (r > 255 ? 255 : (r < 0 ? 0 : r));
            g = (g > 255 ? 255 : (g < 0 ? 0 : g));
            b = (b > 255 ? 255 : (b < 0 ? 0 : b));

            // Alpha is always opaque; the alpha of the three input colors is ignored.
            return Color.FromArgb(255, r, g, b);
        }
    }
}
