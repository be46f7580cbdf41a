/*
 * Shows an integer percentage in a grid cell as a bar with its label, not as an image. The cell
 * gives no formatted value, so the image cell draws no image. Paint clamps the value to 0 to 100
 * and lets the base cell draw the background and border. It then draws a bar inset in the cell: a
 * light background, a green fill in proportion to the percentage, a gray outline and the centred
 * "N%" text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FileUpload_GetClientWindowsApp
{
    /// <summary>
    /// Cell of a DataGridViewProgressColumn: draws its value (a percentage, 0 to 100) as a progress bar with its text.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        public DataGridViewProgressCell()
        {
            this.ValueType = typeof(int);
        }

        /// <summary>
        /// The cell shows no image: the bar is drawn in Paint.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            return null;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int percentage = 0;
            // Null and DBNull count as 0. Other values go through Convert.ToInt32 and are clamped,
            // so 150 draws as 100% and -5 as 0%.
            if (value != null && value != DBNull.Value)
                percentage = Math.Max(0, Math.Min(100, Convert.ToInt32(value)));

            // Removing ContentForeground lets the base draw the background, selection and border,
            // but none of its own content.
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            // The bar is inset 2 pixels on the left, top and right, and 3 at the bottom: a 100x22
            // cell gives a 96x17 bar.
            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 4, cellBounds.Height - 5);
            if (bar.Width <= 0 || bar.Height <= 0)
                return;
            using (Brush back = new SolidBrush(Color.WhiteSmoke))
                g.FillRectangle(back, bar);
            if (percentage > 0)
            {
                // The fill width is whole pixels: 37% of 96 is 96*37/100 = 35.
                using (Brush fill = new SolidBrush(Color.FromArgb(120, 200, 120)))
                    g.FillRectangle(fill, bar.X, bar.Y, bar.Width * percentage / 100, bar.Height);
            }
            // The outline is drawn after the fill, so it stays visible over it.
            g.DrawRectangle(Pens.Gray, bar);
            TextRenderer.DrawText(g, percentage + "%", cellStyle.Font, bar, cellStyle.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
