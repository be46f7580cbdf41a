/*
 * Shows a 16-pixel colour swatch with a label to its right, and SelectedColor sets the swatch
 * background. A swatch click first marks the picker Selected when Selectable is on. When
 * AllowColorChange is on, it then opens a colour dialog seeded with the current colour and raises
 * ColorChanged only if OK returns a different colour. Clicks on the swatch and on the label are
 * both re-raised as the control's own Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A colour swatch with its label. Clicking the swatch opens the colour dialog (unless
    /// AllowColorChange is off) and raises ColorChanged when the user picks another colour; a
    /// selectable picker also shows itself selected when clicked.
    /// </summary>
    public class ColorPicker : UserControl
    {
        private readonly Panel swatch;
        private readonly Label label;
        /// <summary>
        /// Transparent until a colour is set.
        /// </summary>
        private Color selectedColor = Color.Transparent;
        private bool selected;
        private bool selectable = true;
        private bool allowColorChange = true;

        [Category("Property Changed")]
        public event EventHandler ColorChanged;

        public ColorPicker()
        {
            swatch = new Panel();
            swatch.SetBounds(0, 0, 16, 16);
            swatch.BorderStyle = BorderStyle.FixedSingle;
            swatch.Cursor = Cursors.Hand;
            swatch.Click += OnSwatchClick;

            label = new Label();
            label.AutoSize = true;
            // The label starts 18 pixels in, just past the 16-pixel swatch.
            label.Location = new Point(18, 1);
            // A label click raises Click only; it neither selects the picker nor opens the dialog.
            label.Click += (s, e) => OnClick(e);

            Controls.Add(swatch);
            Controls.Add(label);
        }

        [DefaultValue("")]
        public string LabelText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                swatch.BackColor = value;
            }
        }

        /// <summary>
        /// Shows the picker as the chosen one: its label is drawn in bold.
        /// </summary>
        [DefaultValue(false)]
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // A new font is derived from the control's Font on every set; false sets the style
                // back to regular.
                label.Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular);
            }
        }

        [DefaultValue(true)]
        public bool Selectable
        {
            get { return selectable; }
            set { selectable = value; }
        }

        [DefaultValue(true)]
        public bool AllowColorChange
        {
            get { return allowColorChange; }
            set { allowColorChange = value; }
        }

        private void OnSwatchClick(object sender, EventArgs e)
        {
            // This handler only ever sets Selected, never clears it.
            if (selectable)
                Selected = true;
            if (allowColorChange)
            {
                using (ColorDialog dlg = new ColorDialog())
                {
                    dlg.Color = selectedColor;
                    dlg.FullOpen = true;
                    // If the dialog is cancelled or the colour is unchanged, no event is raised.
                    if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Color != selectedColor)
                    {
                        SelectedColor = dlg.Color;
                        if (ColorChanged != null)
                            ColorChanged(this, EventArgs.Empty);
                    }
                }
            }
            // Click is raised after the dialog closes, whether or not the colour changed.
            OnClick(e);
        }
    }
}
