using System;
using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex;
using Com.BelroNex.Helpers;
using Xunit;

namespace GET.Tests.BelroNex
{
    public class GradientTests
    {
        [Fact]
        public void PaletteInterpolatesBetweenItsStops()
        {
            ColorGradientPalette palette = new ColorGradientPalette(new float[] { 0, 0.5f, 1f }, new[] { Color.Green, Color.Yellow, Color.Red }, 5);
            // Samples 0, 0.25 ... 1; 0.25 is halfway from green to yellow, 0.75 halfway from yellow to red, 1 the last stop.
            Assert.Equal(5, palette.Count);
            Assert.Equal(Color.Green.ToArgb(), palette[0].ToArgb());
            Assert.Equal(Color.FromArgb(127, 191, 0).ToArgb(), palette[1].ToArgb());
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), palette[2].ToArgb());
            Assert.Equal(Color.FromArgb(255, 127, 0).ToArgb(), palette[3].ToArgb());
            Assert.Equal(Color.Red.ToArgb(), palette[4].ToArgb());
        }

        [Fact]
        public void GradientMapsUpperHalfBetweenMiddleAndEnd()
        {
            ColorGradient gradient = new ColorGradient("Black;White;#0000FF");
            Assert.Equal(Color.FromArgb(64, 64, 255).ToArgb(), gradient.GetColor(0.875).ToArgb());
            Assert.Equal(Color.White.ToArgb(), gradient.GetColor(0.5).ToArgb());
            Assert.Throws<ArgumentOutOfRangeException>(() => gradient.GetColor(1.01));
            Assert.Throws<ArgumentException>(() => new ColorGradient("Red;White;Blue;"));
        }

        [Fact]
        public void GradientPanelRepaintsAStripAsPartOfTheWholeGradient()
        {
            using (GradientPanel panel = new GradientPanel { Size = new Size(100, 20) })
            using (Bitmap whole = new Bitmap(100, 20))
            using (Bitmap strip = new Bitmap(100, 20))
            {
                using (Graphics g = Graphics.FromImage(whole))
                    Reflect.Call(panel, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 100, 20)));
                // Another window dragged over the right half invalidates only that strip.
                using (Graphics g = Graphics.FromImage(strip))
                    Reflect.Call(panel, "OnPaint", new PaintEventArgs(g, new Rectangle(50, 0, 50, 20)));
                Assert.Equal(whole.GetPixel(60, 10).ToArgb(), strip.GetPixel(60, 10).ToArgb());
                Assert.Equal(whole.GetPixel(50, 10).ToArgb(), strip.GetPixel(50, 10).ToArgb());
            }
        }
    }
}
