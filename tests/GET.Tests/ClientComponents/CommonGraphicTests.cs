/*
 * Checks two Telerik Reporting layout helpers in CommonGraphic. One draws a header line into a
 * panel from label and line templates at a running vertical position. The other gives a group of
 * text boxes the height of the tallest wrapped text.
 */
using System.Linq;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Xunit;

namespace GET.Tests.ClientComponents
{
    public class CommonGraphicTests
    {
        [Fact]
        public void HeaderLineCopiesTheTemplateAtPosyAndMovesPosyUnderItsLine()
        {
            var label = new TextBox { Location = new PointU(Unit.Cm(1.5), Unit.Cm(0)), Size = new SizeU(Unit.Cm(4), Unit.Cm(0.5)) };
            label.Style.Font.Bold = true;
            var line = new Shape { Location = new PointU(Unit.Cm(1), Unit.Cm(0)), Size = new SizeU(Unit.Cm(15), Unit.Cm(0.1)) };
            var panel = new Panel();
            // The running vertical position in centimetres, passed by ref and moved by the call.
            double posy = 2;

            CommonGraphic.DrawSimpleHeaderLine(label, line, panel, "Signaletics", ref posy);

            TextBox title = panel.Items.OfType<TextBox>().Single();
            Assert.Equal("Signaletics", title.Value);
            Assert.True(title.Style.Font.Bold);
            // The title copies the template's x but takes its y from posy.
            Assert.Equal(1.5f, title.Location.X.Value);
            Assert.Equal(2f, title.Location.Y.Value);
            // posy moves from 2 to 2.51, and the line is drawn at that same y, in centimetres.
            Assert.Equal(2.51, posy, 5);
            Shape drawn = panel.Items.OfType<Shape>().Single();
            Assert.Equal(2.51f, drawn.Location.Y.Value, 5);
            Assert.Equal(UnitType.Cm, drawn.Location.Y.Type);
        }

        [Fact]
        public void AlignHeightGrowsEveryBoxToTheTallestWrappedText()
        {
            var shortText = new TextBox { Size = new SizeU(Unit.Cm(3), Unit.Cm(0.5)), Value = "Name" };
            var longText = new TextBox { Size = new SizeU(Unit.Cm(3), Unit.Cm(0.5)), Value = string.Join(" ", Enumerable.Repeat("a rather long description", 6)) };

            // Returns the common height that every box is given.
            float height = CommonGraphic.AlignHeight(shortText, longText);

            // Six repeats of the long text wrap in a 3 cm box to well over the original 0.5 cm.
            Assert.True(height > 1);
            Assert.Equal(height, shortText.Height.Value, 3);
            Assert.Equal(height, longText.Height.Value, 3);
        }
    }
}
