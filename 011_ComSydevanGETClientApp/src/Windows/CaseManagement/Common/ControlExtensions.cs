/*
 * Helpers for Windows Forms and Telerik grid controls: watermark colors, breaking text into lines
 * by character count or by measured pixel width, tooltips, and culture-based currency and date
 * formats and alignment for grid columns. The culture methods share two static separators that
 * force a comma decimal and a dot group separator onto the named culture's currency format.
 * SetWaterMarkColor keeps its colors, font and brush in static fields shared by all callers, so
 * each call replaces what the previous one stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common
{
    // ReSharper disable once InconsistentNaming
    public static class ControlExtensions
    {
        static Color _waterMarkColor;
        static Color _waterMarkActiveColor;
        static Font _waterMarkFont;
        static SolidBrush _waterMarkBrush;

        /// <summary>
        /// Gives the control gray text on a light gray background and records its current font.
        /// </summary>
        public static void SetWaterMarkColor(Control control)
        {
            _waterMarkColor = Color.LightGray;
            _waterMarkActiveColor = Color.Gray;
            _waterMarkFont = control.Font;
            _waterMarkBrush = new SolidBrush(_waterMarkActiveColor);
            control.ForeColor = _waterMarkActiveColor;
            control.BackColor = _waterMarkColor;
        }

        public static IEnumerable<string> SplitToLines(this string stringToSplit, int maxLineLength)
        {
            // Text containing a space is split on single spaces, so runs of spaces yield empty
            // words. Text without spaces is cut into chunks by ceiling division: 25 characters at
            // 10 give (25 + 9) / 10 = 3 chunks of 10, 10 and 5. That branch needs a positive
            // maxLineLength, and because this is an iterator, nothing runs until the result is
            // enumerated.
            string[] words = stringToSplit.Contains(" ")
                ? stringToSplit.Split(' ')
                : Enumerable.Range(0, (stringToSplit.Length + maxLineLength - 1) / maxLineLength).Select(i => stringToSplit.Substring(i * maxLineLength, Math.Min(maxLineLength, stringToSplit.Length - i * maxLineLength))).ToArray();
            StringBuilder line = new StringBuilder();
            foreach (string word in words)
            {
                // line.Length counts the trailing space of each appended word. With a limit of 10,
                // "aaa bbbb cc" builds "aaa bbbb " (9); then 2 + 9 = 11 overflows, so "aaa bbbb"
                // is yielded and "cc" starts the next line.
                if (word.Length + line.Length <= maxLineLength)
                {
                    line.Append(word + " ");
                }
                else
                {
                    if (line.Length > 0)
                    {
                        yield return line.ToString().Trim();
                        line.Clear();
                    }
                    string overflow = word;
                    // A word longer than the limit is emitted in full-length slices on lines of
                    // their own; only its remainder starts the new line.
                    while (overflow.Length > maxLineLength)
                    {
                        yield return overflow.Substring(0, maxLineLength);
                        overflow = overflow.Substring(maxLineLength);
                    }
                    line.Append(overflow + " ");
                }
            }
            // The last line is always yielded, so empty input produces one empty string.
            yield return line.ToString().Trim();
        }

        public static List<string> WrapText(this string text, int maxWidthInPixels, Font font, int maxLineLength = 100)
        {
            string[] words = null;
            if(text.Contains(" "))
            {
                words = text.Split(new[]{ " " }, StringSplitOptions.None);
            }
            else
            {
                // Same ceiling-division chunking as SplitToLines; empty text yields no chunks, and
                // the method returns an empty list.
                words = Enumerable.Range(0, ((text.Length + maxLineLength - 1) / maxLineLength)).Select(i => text.Substring(i * maxLineLength, Math.Min(maxLineLength, text.Length - i * maxLineLength))).ToArray();
            }

            List<string> results = new List<string>();

            StringBuilder sb = new StringBuilder();

            int totalWidthInPixels = 0;

            foreach (var word in words)
            {
                Size wordSize = TextRenderer.MeasureText(word, font);

                sb.Append(word + " ");

                // Only word widths are summed, not the spaces between words.
                totalWidthInPixels += wordSize.Width;

                // The word that crosses the limit stays on the line being closed, so a line can be
                // wider than maxWidthInPixels. At 100 with widths 40, 50 and 30, the total goes
                // 40, 90, 120, and all three words form one line. Lines keep their trailing space.
                if (totalWidthInPixels > maxWidthInPixels)
                {
                    results.Add(sb.ToString());
                    sb.Clear();
                    totalWidthInPixels = 0;
                }
            }

            if (sb.Length > 0)
            {
                results.Add(sb.ToString());
            }

            return results;
        }

        /// <summary>
        /// Set tooltip
        /// </summary>
        /// <param name="control">Control for setting the tooltip</param>
        /// <param name="caption">Caption of Tooltip</param>
        public static void SetToolTip(this Control control, string caption)
        {
            if (control == null || string.IsNullOrEmpty(caption))
            {
                return;
            }
            Size textToolTipSize = TextRenderer.MeasureText(caption, control.Font);

            // A new ToolTip is created on every call and bound to the control with the caption.
            ToolTip toolTip = new ToolTip();

            toolTip.SetToolTip(control, caption);

        }

        /// <summary>
        /// Applied to the currency format by the culture methods below, replacing the culture's own
        /// separators.
        /// </summary>
        private static string CurrencyDecimalSeparator = ",";
        private static string CurrencyGroupSeparator = ".";

        /// <summary>
        /// Set culture to date column.
        /// </summary>
        /// <param name="col">Date Column to format.</param>
        /// <param name="culture">Culture type</param>
        /// <param name="format">date  format</param>
        public static void SetCulture(this GridViewDataColumn col, string culture, string format)
        {
            // CreateSpecificCulture returns a fresh, writable instance, so the separator overrides
            // affect only this column's format, not the process culture.
            var cultureinfo = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
            cultureinfo.NumberFormat = cultureinfo.NumberFormat;
            cultureinfo.NumberFormat.CurrencyDecimalSeparator = CurrencyDecimalSeparator;
            cultureinfo.NumberFormat.CurrencyGroupSeparator = CurrencyGroupSeparator;
            col.FormatInfo = cultureinfo;
            col.FormatString = format;
        }

        public static void SetCurrencyFormat(this GridViewDataColumn col, string culture)
        {
            var cultureinfo = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
            cultureinfo.NumberFormat = cultureinfo.NumberFormat;
            cultureinfo.NumberFormat.CurrencyDecimalSeparator = CurrencyDecimalSeparator;
            cultureinfo.NumberFormat.CurrencyGroupSeparator = CurrencyGroupSeparator;
            col.DataType = typeof(decimal);
            col.FormatInfo = cultureinfo;
            // C2 shows the culture's currency symbol with two decimals and the overridden
            // separators; for example, 1234.5 under en-US shows as $1.234,50.
            col.FormatString = "{0:C2}";
            col.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Set display date format.
        /// </summary>
        /// <param name="col">Column to format</param>
        public static void SetDisplayDateFormat(this GridViewDataColumn col)
        {
            col.DataType = typeof(DateTimeOffset);
            // Day first, then month, then four-digit year, separated by the format culture's date
            // separator.
            col.FormatString = "{0:dd/MM/yyyy}";
        }

        /// <summary>
        /// Set display date & time format.
        /// </summary>
        /// <param name="col">Column to format</param>
        public static void SetDisplayDateTimeFormat(this GridViewDataColumn col)
        {
            col.DataType = typeof(DateTimeOffset);
            // Same date order followed by a 24-hour time to the minute.
            col.FormatString = "{0:dd/MM/yyyy HH:mm}";
        }

        public static void SetDataGridViewContentAlignment(this RadGridView dataGridView, List<GridViewDataColumn> toExclude, System.Drawing.ContentAlignment contentAlignmentForHeader, System.Drawing.ContentAlignment contentAlignmentForText, System.Drawing.ContentAlignment contentAlignmentToExcludeHeader, System.Drawing.ContentAlignment contentAlignmentForNumericText)
        {
            if (dataGridView.Columns == null || dataGridView.Columns.Count == 0)
            {
                return;
            }

            if (dataGridView.Columns.Count > 0 && toExclude != null && toExclude.Any())
            {
                // A column gets the general alignments when at least one excluded column has a
                // different name. The excluded columns are set in the next pass, and running that
                // pass second is what leaves them with the exclusion alignments.
                dataGridView.Columns.OfType<GridViewColumn>().Where(x => toExclude.OfType<GridViewColumn>().Where(y => x.Name != y.Name).Count() > 0).ToList().ForEach(x =>
                    {
                        x.HeaderTextAlignment = contentAlignmentForHeader;
                        x.TextAlignment = contentAlignmentForText;
                    });

                // Excluded columns are aligned even if they do not belong to this grid.
                toExclude.OfType<GridViewColumn>().ToList().ForEach(x =>
                    {
                        x.HeaderTextAlignment = contentAlignmentToExcludeHeader;
                        x.TextAlignment = contentAlignmentForNumericText;
                    });
            }
            else if (dataGridView.Columns.Count > 0)
            {
                // With no exclusion list, or an empty one, every column gets the general
                // alignments.
                dataGridView.Columns.OfType<GridViewColumn>().ToList().ForEach(x =>
                {
                    x.HeaderTextAlignment = contentAlignmentForHeader;
                    x.TextAlignment = contentAlignmentForText;
                });
            }
        }

        public static void SetColumnAlignment(GridViewDataColumn col, System.Drawing.ContentAlignment contentAlignmentForHeader, System.Drawing.ContentAlignment contentAlignmentForCell)
        {
            if (col == null)
            {
                return;
            }

            col.HeaderTextAlignment = contentAlignmentForHeader;
            col.TextAlignment = contentAlignmentForCell;
        }

        public static void SetTextCulture(string value, string culture,string format,int decimalPlaces)
        {
            value = value.Equals(string.Empty) ? "0.0" : value;
            var cultureinfo = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
            cultureinfo.NumberFormat = cultureinfo.NumberFormat;
            cultureinfo.NumberFormat.CurrencyDecimalSeparator = CurrencyDecimalSeparator;
            cultureinfo.NumberFormat.CurrencyGroupSeparator = CurrencyGroupSeparator;
            cultureinfo.NumberFormat.CurrencyDecimalDigits = decimalPlaces;
            value = value.ToString(cultureinfo);
        }

        /// <summary>
        /// value must not be null. Math.Round on a decimal rounds halves to the even digit: to 2
        /// places, 2.345 gives 2.34 and 2.355 gives 2.36.
        /// </summary>
        public static string SetCurrencyTextFormat(this string value, string culture, int decimalPlaces)
        {
            // Empty input is replaced by "0.0" and so parses as zero.
            value = value.Equals(string.Empty) ? "0.0" : value;
            var cultureinfo = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
            cultureinfo.NumberFormat = cultureinfo.NumberFormat;
            cultureinfo.NumberFormat.CurrencyDecimalSeparator = CurrencyDecimalSeparator;
            cultureinfo.NumberFormat.CurrencyGroupSeparator = CurrencyGroupSeparator;
            cultureinfo.NumberFormat.CurrencyDecimalDigits = decimalPlaces;
            // Dots are turned into commas before parsing, so "12.50" and "12,50" both parse as
            // twelve and a half with the comma decimal separator; it is shown with decimalPlaces
            // decimals at most.
            return System.Math.Round(System.Convert.ToDecimal(value.Replace(".", ",").Trim(), cultureinfo), decimalPlaces).ToString(cultureinfo);
        }
    }
}
