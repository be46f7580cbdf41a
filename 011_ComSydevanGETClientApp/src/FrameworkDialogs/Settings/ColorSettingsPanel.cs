/*
 * Settings panel for colors: a three-stop gradient, an eight-color palette with an
 * automatic/manual switch, two quick-find highlight colors and a node-label coloring flag. The
 * constructor loads each value from UserSettings into its picker and only then attaches the change
 * handlers. Every handler writes the edited value straight back to UserSettings and calls
 * HasChanged; the gradient and palette colors are stored as semicolon-joined
 * ColorTranslator.ToHtml strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.BelroNex.Helpers;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    public sealed partial class ColorSettingsPanel : SettingsPanel
    {
        /// <summary>
        /// Holds the palette pickers in their on-screen order, so that index i matches palette slot
        /// i in the constructor's loading loop.
        /// </summary>
        List<ColorPicker> palettePickers = new List<ColorPicker>(8);

        public ColorSettingsPanel()
        {
            InitializeComponent();
            Translate();

            palettePickers.Add(pickerPalette1);
            palettePickers.Add(pickerPalette2);
            palettePickers.Add(pickerPalette3);
            palettePickers.Add(pickerPalette4);
            palettePickers.Add(pickerPalette5);
            palettePickers.Add(pickerPalette6);
            palettePickers.Add(pickerPalette7);
            palettePickers.Add(pickerPalette8);


            #region Custom colors
            // Gradient colors
            ColorGradient gradient = new ColorGradient(UserSettings.GradientColorString);
            gradientPanel.StartColor = gradient.StartColor;
            gradientPanel.MiddleColor = gradient.MiddleColor;
            gradientPanel.EndColor = gradient.EndColor;
            // Each picker's ColorChanged handler is attached only after its initial color is set,
            // so any event raised by loading the saved value never reaches the handler.
            pickGradientLow.SelectedColor = gradient.StartColor;
            pickGradientLow.ColorChanged += OnGradientColorChanged;
            pickGradientMed.SelectedColor = gradient.MiddleColor;
            pickGradientMed.ColorChanged += OnGradientColorChanged;
            pickGradientHi.SelectedColor = gradient.EndColor;
            pickGradientHi.ColorChanged += OnGradientColorChanged;


            cbColorNodeLabels.Checked = UserSettings.ColorLabels;
            cbColorNodeLabels.CheckedChanged += new EventHandler(OnColorNodeLabelsChanged);


            // Quick find colors
            Color[] findColors = UserSettings.QuickFindColors;

            // The saved quick-find colors must have at least two entries, or this indexing throws.
            pickerQuickFind0.SelectedColor = findColors[0];
            pickerQuickfind1.SelectedColor = findColors[1];


            pickerQuickFind0.ColorChanged += new EventHandler(pickerQuickFind_ColorChanged);
            pickerQuickfind1.ColorChanged += new EventHandler(pickerQuickFind_ColorChanged);

            // Get all colors from the Userconfig
            ColorPalette manualPalette = new ColorPalette(UserSettings.PaletteColorString, 8);
            for (int i = 0; i < 8; i++)
            {
                palettePickers[i].SelectedColor = manualPalette[i];
                // Replaces the designer's label with a numbered, translated label, so slots 0 to 7
                // read 1 to 8.
                palettePickers[i].LabelText = string.Format(GETUserControl._T("m_NumberedColor"), i + 1);
                palettePickers[i].ColorChanged += OnPaletteColorChanged;
            }



            // The radio buttons' CheckedChanged handlers are wired in InitializeComponent, so this
            // assignment already runs ChangeGradientMode. That call sets the manual panel's
            // enabled state and calls HasChanged during construction.
            if (UserSettings.AutoPalette)
            {
                rbGradientAuto.Checked = true;
            }
            else
            {
                rbGradientManual.Checked = true;
            }

            #endregion

            tlMain.SetColumnSpan(ulTitle, 2);

            // Rescales the layout from its 96-DPI design size to the current DPI.
            FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
        }


        void pickerQuickFind_ColorChanged(object sender, EventArgs e)
        {
            // Always stores both colors together in a new array, whichever picker raised the
            // event.
            UserSettings.QuickFindColors = new Color[2] { pickerQuickFind0.SelectedColor, pickerQuickfind1.SelectedColor };
            HasChanged();
        }


        private void OnColorNodeLabelsChanged(object sender, EventArgs e)
        {
            UserSettings.ColorLabels = cbColorNodeLabels.Checked;
            HasChanged();
        }

        private void OnPaletteColorChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole palette string from all eight pickers. Each picker's Tag must
            // parse to an index from 0 to 7, and that index sets its position in the string. For
            // example, Color.Red in slot 0 and RGB(1,2,3) in slot 1 give "Red;#010203;...".
            string[] colorArray = new string[8];
            int index;
            foreach (var picker in palettePickers)
            {
                index = int.Parse(picker.Tag.ToString());
                colorArray[index] = ColorTranslator.ToHtml(picker.SelectedColor);
            }

            UserSettings.PaletteColorString = string.Join(";", colorArray);
            HasChanged();
        }

        private void OnGradientColorChanged(object sender, EventArgs e)
        {
            // One shared handler serves all three gradient pickers, so all three stops are
            // re-synced with the preview, whichever picker changed. Only stops that differ are
            // reassigned.
            if (gradientPanel.StartColor != pickGradientLow.SelectedColor)
                gradientPanel.StartColor = pickGradientLow.SelectedColor;
            if (gradientPanel.MiddleColor != pickGradientMed.SelectedColor)
                gradientPanel.MiddleColor = pickGradientMed.SelectedColor;
            if (gradientPanel.EndColor != pickGradientHi.SelectedColor)
                gradientPanel.EndColor = pickGradientHi.SelectedColor;

            UserSettings.GradientColorString = string.Join(";", new string[]{
                ColorTranslator.ToHtml(pickGradientLow.SelectedColor),
                ColorTranslator.ToHtml(pickGradientMed.SelectedColor),
                ColorTranslator.ToHtml(pickGradientHi.SelectedColor)
                });

            HasChanged();
        }

        private void rbGradientAuto_CheckedChanged(object sender, EventArgs e)
        {
            ChangeGradientMode();
        }

        private void rbGradientManual_CheckedChanged(object sender, EventArgs e)
        {
            ChangeGradientMode();
        }

        /// <summary>
        /// Both radio buttons route here, and switching modes changes both buttons, so this can run
        /// twice for a single click. The manual pickers stay editable only in manual mode.
        /// </summary>
        private void ChangeGradientMode()
        {
            panelManualColors.Enabled = rbGradientManual.Checked;
            UserSettings.AutoPalette = rbGradientAuto.Checked;

            HasChanged();
        }
    }
}
