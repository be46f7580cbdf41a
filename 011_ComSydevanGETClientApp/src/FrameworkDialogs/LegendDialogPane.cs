/*
 * Lists the distinct values of a property as rows of read-only colour pickers and tracks which row
 * the user clicked. LoadLegend rebuilds every row from the values and the palette, storing each
 * value in its picker's Tag. OnPickerClick moves the highlight to the clicked picker, stores its
 * Tag as the selected value and raises evtValueFocused. GetLegendBitmap captures the rows as
 * drawn, and UpdatePropertyDesc is a standalone helper for a description label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// The legend of a graph coloured by the distinct values of a KPI: one coloured row per value,
    /// the i-th value in the i-th colour of the palette. Clicking a row makes its value the
    /// selected one and raises evtValueFocused.
    /// </summary>
    public class LegendDialog : Com.Sydevan.GET.ClientApp.Windows.Abstract.GETWindow, ILegendDialog
    {
        private readonly FlowLayoutPanel flowLegend;
        /// <summary>
        /// The picker currently highlighted; null after LoadLegend until a row is clicked.
        /// </summary>
        private ColorPicker lastPicker;
        /// <summary>
        /// The Tag of the last clicked picker; it is null both when nothing is selected and when
        /// the row of a null value is selected.
        /// </summary>
        private object selectedValue;

        public event EventHandler evtValueFocused;

        public LegendDialog()
        {
            Text = _T("m_Legend");
            flowLegend = new FlowLayoutPanel();
            flowLegend.Dock = DockStyle.Fill;
            flowLegend.FlowDirection = FlowDirection.TopDown;
            flowLegend.WrapContents = false;
            flowLegend.AutoScroll = true;
            flowLegend.BackColor = Color.White;
            Controls.Add(flowLegend);
            Translate();
        }

        /// <summary>
        /// Shows the KPI's description in the legend's description label, which stays hidden for a
        /// KPI that has none.
        /// </summary>
        public static void UpdatePropertyDesc(Label lbl, BOPropertyDef kpi)
        {
            string desc = kpi == null ? null : kpi.Description;
            // Uses empty text rather than null, so any previous description is cleared.
            lbl.Text = desc ?? string.Empty;
            lbl.Visible = !string.IsNullOrEmpty(desc);
        }

        public void LoadLegend(BOPropertyDef kpi, List<string> values, IColorPalette palette)
        {
            // Boxes each string so both overloads share one implementation.
            LoadLegend(kpi, values.ConvertAll(v => (object)v), palette);
        }

        public void LoadLegend(BOPropertyDef kpi, List<object> values, IColorPalette palette)
        {
            Text = string.Format("{0}: {1}", _T("m_Legend"), _T("m_property_" + kpi.Name));
            // A reload drops any previous selection, because the old pickers are removed below.
            selectedValue = null;
            lastPicker = null;
            // Suspending layout stops the panel from laying itself out again after every added
            // picker.
            flowLegend.SuspendLayout();
            flowLegend.Controls.Clear();
            for (int i = 0; i < values.Count; i++)
            {
                object value = values[i];
                ColorPicker picker = new ColorPicker();
                picker.AutoSize = true;
                picker.AllowColorChange = false;
                // Colours cycle through the palette: with 3 colours, the value at index 4 gets
                // colour 1. An empty palette leaves every row transparent.
                picker.SelectedColor = palette.Count == 0 ? Color.Transparent : palette[i % palette.Count];
                // The type definition formats the value with the current culture, and ToString is
                // used when it returns null. The text then goes through _T, and a null value shows
                // the m_Null translation.
                picker.LabelText = value == null ? _T("m_Null") : _T(kpi.TypeDef.FormatValue(value, System.Globalization.CultureInfo.CurrentCulture.NumberFormat) ?? value.ToString());
                picker.Tag = value;
                picker.Click += OnPickerClick;
                flowLegend.Controls.Add(picker);
            }
            flowLegend.ResumeLayout();
        }

        private void OnPickerClick(object sender, EventArgs e)
        {
            // Clears the previous highlight so that only one picker is highlighted at a time.
            if (lastPicker != null)
                lastPicker.Selected = false;
            lastPicker = (ColorPicker)sender;
            lastPicker.Selected = true;
            selectedValue = lastPicker.Tag;
            if (evtValueFocused != null)
                evtValueFocused(this, EventArgs.Empty);
        }

        #region ILegendDialog Members
        public Bitmap GetLegendBitmap()
        {
            // At least 1 x 1, because Bitmap rejects zero dimensions when the panel has no size
            // yet.
            Bitmap bmp = new Bitmap(Math.Max(1, flowLegend.Width), Math.Max(1, flowLegend.Height));
            flowLegend.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }

        public LegendDialogMode Mode
        {
            get { return LegendDialogMode.Enumerated; }
        }

        public object SelectedValue
        {
            get { return selectedValue; }
        }
        #endregion
    }
}
