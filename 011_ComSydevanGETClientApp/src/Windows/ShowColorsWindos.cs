/*
 * Shows a color palette as a grid of 40-pixel bordered squares, seven per row. Setting Palette
 * stores the value and raises PaletteChanged, whose handler disposes the previous squares and adds
 * one panel per palette entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Com.BelroNex.Helpers;
using System.Drawing;
namespace Com.Sydevan.GET.ClientApp.Windows
{
    public partial class ShowColorsWindos : Form
    {
        private HSLColorPalette palette;
        private readonly List<Panel> swatches = new List<Panel>();
        public event EventHandler PaletteChanged;
        public ShowColorsWindos()
        {
            InitializeComponent();
            // Subscribing to its own event means every Palette assignment, including one with the
            // same set, rebuilds the swatches.
            PaletteChanged += new EventHandler(OnPaletteChanged);
        }
        private void OnPaletteChanged(object sender, EventArgs e)
        {
            // Only panels tracked in swatches are removed, so controls added by the designer stay
            // on the form.
            foreach (Panel old in swatches)
            {
                Controls.Remove(old);
                old.Dispose();
            }
            swatches.Clear();
            for (int i = 0; i < this.palette.Count; i++)
            {
                // Entry 9, for example, lands at column 2, row 1, which is point (80, 40).
                Point point = new Point((i % 7) * 40,  (i / 7) * 40);
                Panel pan = new Panel();
                pan.BackColor = this.palette[i];
                pan.BorderStyle = BorderStyle.FixedSingle;
                pan.Size = new Size(40, 40);
                pan.Location = point;
                Controls.Add(pan);
                swatches.Add(pan);
            }
            Invalidate();
        }
        public HSLColorPalette Palette {
            get { return palette; }
            set 
            { 
                // The value is stored before raising the event because the handler reads
                // this.palette.
                palette = value;
                if (PaletteChanged != null)
                {
                    PaletteChanged(this, new EventArgs());
                }
            
            }
        }
    }
}
