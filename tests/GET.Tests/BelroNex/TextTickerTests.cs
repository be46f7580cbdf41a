using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex;
using Xunit;

namespace GET.Tests.BelroNex
{
    public class TextTickerTests
    {
        [Fact]
        public void ATickerGivenItsTextBeforeItsParentIsDrawnInItsParent()
        {
            using (Form frame = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) })
            {
                // as the frame's designer code makes its notifications ticker, shown once a notification comes
                TextTicker ticker = new TextTicker { Dock = DockStyle.Top, TickerText = "Data delivery loaded", Visible = false };
                frame.Controls.Add(ticker);
                frame.Show();
                ticker.Show();

                Assert.Equal(frame.PointToScreen(ticker.Location), ticker.PointToScreen(Point.Empty));
            }
        }
    }
}
