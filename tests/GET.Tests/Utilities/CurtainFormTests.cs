/*
 * Shows a CurtainForm over an ordinary shown form and checks that it becomes visible with exactly
 * that form's bounds.
 */
using System.Windows.Forms;
using PRIRONOR;
using Xunit;

namespace GET.Tests.Utilities
{
    public class CurtainFormTests
    {
        [Fact]
        public void ACurtainShowsOverItsWindowWhereUser32HasNoShowWindow()
        {
            using (Form window = new Form())
            using (CurtainForm curtain = new CurtainForm())
            {
                window.Show();
                // as a graph window does while its entity loads (GETEntityWindow.ShowCurtain)
                curtain.Show(window);

                Assert.True(curtain.Visible);
                // The curtain takes the bounds of the window it is shown over.
                Assert.Equal(window.Bounds, curtain.Bounds);
            }
        }
    }
}
