using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientApp.Controls.Dashboard;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;
using Xunit;

namespace GET.Tests.Windows
{
    /// <summary>
    /// Every test class in the "GETServer" collection shares one StandIn, and xUnit does not run
    /// them in parallel with each other.
    /// </summary>
    [Collection("GETServer")]
    public class DashboardTests
    {
        readonly StandIn server;

        public DashboardTests(StandIn server)
        {
            this.server = server;
        }

        /// <summary>A shipped dashboard (their dependencies are read once per process, as the program does), as its menu item opens it.</summary>
        DashboardWindow2 Open(string name)
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            TranslationDictionary.AppendXmlFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "BO.Dictionary.en.xml")); // the business dictionary, as the sign-in's worker loads it
            DashboardLoadError error;
            // The load error is only checked through the returned boolean, so a failure shows up
            // as a false assertion and not as the error's details.
            Assert.True(DashboardDescriptor.LoadDashboardDescriptors(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "Dashboards.xml"), out error));
            // Single throws unless exactly one menu descriptor has this name.
            return new DashboardWindow2(DashboardDescriptor.MenuDescriptors.Single(d => d.Name == name), null, null);
        }

        [Fact]
        public void ADashboardShowsTheValuesOfItsEntityColumns()
        {
            DashboardWindow2 window = Open("CompanyRisk");

            // the window's search, its worker's two halves run in place
            BOFilter filter = (BOFilter)Reflect.Call(window, "BuildFilter", new BOFilterNode[0], null);
            // The filter from BuildFilter, built with no nodes, is the work's argument. bw_DoWork
            // leaves its result in work.Result, which is passed to bw_RunWorkerCompleted as a run
            // without error or cancellation, so the grid fills on this thread without a
            // BackgroundWorker.
            DoWorkEventArgs work = new DoWorkEventArgs(filter);
            Reflect.Call(window, "bw_DoWork", null, work);
            Reflect.Call(window, "bw_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            DataGridView grid = SignedIn.All(window).OfType<DataGridView>().Single();
            // Each row becomes its cells' texts, and Convert.ToString turns a null value into "".
            string[] arbelo = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray())
                .Single(cells => cells.Contains("Arbelo Trading"));
            Assert.Contains("High", arbelo); // its RISK by the enumeration's name, as the business card shows it
            Assert.Contains("120", arbelo);

            // the grid as drawn: the alert column (RISK, 1 to 3) lights each row along the user's gradient, its value beside
            // the light, and the Icon column leaves a company without icon empty
            Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, name))).Index;
            Func<string, int> column = header => grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index;
            // The gradient is built from the same user setting the grid's alert column is coloured
            // from.
            ColorGradient gradient = new ColorGradient(UserSettings.GradientColorString);
            using (Bitmap drawn = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(drawn, new Rectangle(Point.Empty, drawn.Size));
                Rectangle high = grid.GetCellDisplayRectangle(column("Risk"), row("Arbelo Trading"), false);
                Rectangle low = grid.GetCellDisplayRectangle(column("Risk"), row("Bristane Works"), false);
                // The light is centred vertically, so (Height - 12) / 2 is its top and + 6 its
                // middle. For a 24-pixel cell that samples row Y + 12. High risk is expected at
                // the gradient's end 1 and Low at 0.
                Assert.Equal(Light(gradient.GetColor(1)), drawn.GetPixel(high.X + 8, high.Y + (high.Height - 12) / 2 + 6).ToArgb());
                Assert.Equal(Light(gradient.GetColor(0)), drawn.GetPixel(low.X + 8, low.Y + (low.Height - 12) / 2 + 6).ToArgb());
                // "Medium" written whole beside the light
                Rectangle medium = grid.GetCellDisplayRectangle(column("Risk"), row("Corvalen Holding"), false);
                // "Medium" is drawn in the grid's font on white as a reference. Its ink width must
                // equal the ink width in the cell past the 16 pixels the light takes, so a cut or
                // shortened text would fail.
                using (Bitmap text = new Bitmap(200, 40))
                using (Graphics g = Graphics.FromImage(text))
                {
                    g.Clear(Color.White);
                    g.DrawString("Medium", grid.DefaultCellStyle.Font, Brushes.Black, 0, 0);
                    Assert.Equal(Ink(text, new Rectangle(0, 0, 200, 40)), Ink(drawn, new Rectangle(medium.X + 16, medium.Y, medium.Width - 16, medium.Height)));
                }
                Rectangle icon = grid.GetCellDisplayRectangle(column("Icon"), row("Bristane Works"), false);
                // No strongly red pixel (R > 150, G < 100, B < 100) may appear anywhere in the
                // Icon cell of a company without an icon.
                Assert.DoesNotContain(from x in Enumerable.Range(icon.X, icon.Width) from y in Enumerable.Range(icon.Y, icon.Height) select drawn.GetPixel(x, y), p => p.R > 150 && p.G < 100 && p.B < 100);
            }
            window.Dispose();
        }

        [Fact]
        public void TheGridsExpressionEditorTranslatesItsOperatorTooltips()
        {
            // No sign-in is needed here, only the window settings the provider reads.
            SignedIn.LoadWindowSettings();
            // the provider the frame gives the grids, internal to the program
            RadGridLocalizationProvider provider = (RadGridLocalizationProvider)Activator.CreateInstance(
                typeof(DashboardWindow2).Assembly.GetType("Com.Sydevan.GET.ClientApp.Controls.DashboardLocalizationProvider"), true);
            Assert.Equal("Less", provider.GetLocalizedString("ExpressionFormTooltipLess"));
        }

        [Fact]
        public void TransparentBitmapDrawsAtTheAlphaItIsGiven()
        {
            using (Bitmap opaque = new Bitmap(4, 4))
            {
                using (Graphics g = Graphics.FromImage(opaque))
                    g.Clear(Color.Red);
                // 51 of 255 is 20% opacity. The range 50 to 52 allows for rounding as the pixels
                // are drawn.
                using (Bitmap faded = DashboardBuilder.TransparentBitmap(opaque, 51))
                    Assert.InRange(faded.GetPixel(1, 1).A, 50, 52);
            }
        }

        [Fact]
        public void TheElementsAHandlerKeepsOfACellsClickOutliveItsArgs()
        {
            // The args hold a single entity. The list is taken from them before the finalizer
            // runs, and it must still hold that entity after it.
            QueryableCellEventArgs args = new QueryableCellEventArgs(new BOEntity(new BOEntityDef("Company"), 1), null, Point.Empty);
            IList<BO> kept = args.Elements;
            // the args finalized, as the collector does once nothing holds them
            typeof(QueryableCellEventArgs).GetMethod("Finalize", Reflect.Any).Invoke(args, null);
            Assert.Single(kept);
        }

        /// <summary>How wide the text drawn in this part of a picture is, from its first dark column to its last.</summary>
        static int Ink(Bitmap drawn, Rectangle part)
        {
            // A column counts as ink if any of its pixels has brightness below 0.4. The width runs
            // from the first such column to the last, so columns 3 to 42 give 40, and a part with
            // no ink gives 0.
            int[] ink = Enumerable.Range(part.X, part.Width).Where(x => Enumerable.Range(part.Y, part.Height).Any(y => drawn.GetPixel(x, y).GetBrightness() < 0.4f)).ToArray();
            return ink.Length == 0 ? 0 : ink.Max() - ink.Min() + 1;
        }

        /// <summary>The colour in the middle of a 12-pixel alert light of this colour, as the grid draws it.</summary>
        static int Light(Color color)
        {
            // The same DrawLED call the grid makes, on a 12 by 12 antialiased bitmap, is read at
            // its centre pixel (6, 6).
            using (Bitmap led = new Bitmap(12, 12))
            using (Graphics g = Graphics.FromImage(led))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                CustomControlDraw.DrawLED(g, new Rectangle(0, 0, 12, 12), color, true, BorderStyle.FixedSingle, false);
                return led.GetPixel(6, 6).ToArgb();
            }
        }

        [Fact]
        public void ADashboardsTextFilterIsSavedAsAPresetThatIsListedAndPickedBackAfterAReset()
        {
            // Presets are switched on for this test only; the finally block switches them off
            // again.
            ClientSettings.EnableFilterPresets = true;
            DashboardWindow2 window = Open("ProjectRisk");
            MessagingError error;
            Assert.True(Messaging.GetUserSettings(out error));
            // This is a function and not a variable because Reset rebuilds the fields, so the NAME
            // box must be found again after it.
            Func<TextBox> name = () => SignedIn.All(window).OfType<TextBox>().SingleOrDefault(t => (t.Tag as DashboardFilterItemDescriptor)?.SortProperty.Name == "NAME");
            try
            {
                window.Show();
                name().Text = "Rail";
                // The handler names the preset in the dialog's only text box and accepts it. The
                // button's click is posted with BeginInvoke so it runs during the pumping, while
                // the handler is set. PumpUntil returns once the server lists the new preset.
                SignedIn.Answering(f =>
                {
                    SignedIn.All(f).OfType<TextBox>().Single().Text = "Rail only";
                    f.DialogResult = DialogResult.OK;
                }, () =>
                {
                    window.BeginInvoke((Action)((Button)window.Controls.Find("btnNewItem", true).Single()).PerformClick);
                    SignedIn.PumpUntil(() => Messaging.UserFilters.Any(f => f.Name == "Rail only"));
                });

                // Reset rebuilds the fields empty, no preset chosen; the preset, listed for this dashboard, picked gives its text back.
                ((Button)window.Controls.Find("resetFilterBtn", true).Single()).PerformClick();
                Assert.Equal("", name().Text);
                RadDropDownList presets = SignedIn.All(window).OfType<RadDropDownList>().Single();
                // Selecting the preset's item fills the fields again with its saved text.
                presets.SelectedIndex = presets.Items.IndexOf(presets.Items.Single(i => i.Text == "Rail only"));
                Assert.Equal("Rail", name().Text);
            }
            finally
            {
                window.Dispose();
                ClientSettings.EnableFilterPresets = false;
                // Every "Rail only" preset is removed, so the next run's Single lookup finds
                // exactly one.
                Messaging.UserFilters.Where(f => f.Name == "Rail only").ToList().ForEach(f => Messaging.RemoveUserFilter(f, out error));
            }
        }
    }
}
