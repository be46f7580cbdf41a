using System;
using System.Drawing;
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
    }
}
