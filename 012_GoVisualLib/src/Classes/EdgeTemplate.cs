/*
 * Holds the colour and dash style an edge uses in each of three states: normal, highlighted and
 * selected. GoEdgeF reads Color for its initial pen and switches between Color and HighlightColor
 * when highlighted; pen widths are not kept here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GoVisualLib.Classes
{
    public class EdgeTemplate
    {
        private Color color;
        private DashStyle style;

        private Color hlColor;
        private DashStyle hlStyle;

        private Color selColor;
        private DashStyle selStyle;

        /// <summary>
        /// Defaults are silver for normal, red for highlight and selection, and solid dashes for
        /// all three.
        /// </summary>
        public EdgeTemplate()
        {
            color = Color.Silver;
            hlColor = Color.Red;
            style = DashStyle.Solid;
            hlStyle = DashStyle.Solid;
            selColor = Color.Red;
            selStyle = DashStyle.Solid;
        }

        public Color Color { get { return color; } set { color = value; } }
        public Color HighlightColor { get { return hlColor; } set { hlColor = value; } }

        public DashStyle Style { get { return style; } set { style = value; } }
        public DashStyle HighlightStyle { get { return hlStyle; } set { hlStyle = value; } }

        public Color SelectedColor { get { return selColor; } set { selColor = value; } }
        public DashStyle SelectedStyle { get { return selStyle; } set { selStyle = value; } }
    }
}
