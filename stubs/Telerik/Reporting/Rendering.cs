// Stand-in for Telerik Reporting: lays a report out on pages and draws them, evaluating the "=Fields.x",
// "=Parameters.x.Value" / ".Text", PageNumber, PageCount, Now() and Format() expressions of items and bindings, and
// texts joined by "+", against the data. Written from the GET client's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public partial class Report
    {
        /// <summary>An item placed on a page, in points, with the data record it shows.</summary>
        internal sealed class Placed
        {
            public ReportItem Item;
            public RectangleF Bounds;
            public object Record;
        }

        /// <summary>Lays the report out; each page lists the items drawn on it.</summary>
        internal List<List<Placed>> LayoutPages()
        {
            SizeU paper = PageSettings.PaperSize;
            float pageH = (float)paper.Height.ToPoints();
            float left = (float)PageSettings.Margins.Left.ToPoints();
            float top = (float)PageSettings.Margins.Top.ToPoints();
            float bottom = pageH - (float)PageSettings.Margins.Bottom.ToPoints();
            PageHeaderSection header = Items.OfType<PageHeaderSection>().FirstOrDefault(s => s.Visible);
            PageFooterSection footer = Items.OfType<PageFooterSection>().FirstOrDefault(s => s.Visible);
            float bodyTop = top + (header == null ? 0 : (float)header.Height.ToPoints());
            float bodyBottom = bottom - (footer == null ? 0 : (float)footer.Height.ToPoints());
            float bodyHeight = Math.Max(1, bodyBottom - bodyTop);

            // The body sections flow one under the other; an item goes to the page its top falls on.
            List<Placed> body = new List<Placed>();
            float flowY = 0;
            foreach (SectionBase section in Items.OfType<SectionBase>())
            {
                if (!section.Visible || section is PageHeaderSection || section is PageFooterSection)
                    continue;
                float end = Place(section.Items, left, flowY, null, body);
                flowY = Math.Max(flowY + (float)section.Height.ToPoints(), end);
            }

            List<List<Placed>> pages = new List<List<Placed>>();
            foreach (Placed p in body)
            {
                // An item belongs to the page its top falls on and is never moved or split, so one
                // that starts near the end of the body runs on into the footer. Telerik Reporting
                // instead moves such an item to the next page or splits it across pages.
                int page = (int)Math.Floor(p.Bounds.Top / bodyHeight);
                while (pages.Count <= page)
                    pages.Add(new List<Placed>());
                p.Bounds.Offset(0, bodyTop - page * bodyHeight);
                pages[page].Add(p);
            }
            if (pages.Count == 0)
                pages.Add(new List<Placed>());
            for (int i = 0; i < pages.Count; i++)
            {
                if (header != null && (i > 0 || header.PrintOnFirstPage))
                    Place(header.Items, left, top, null, pages[i]);
                if (footer != null)
                    Place(footer.Items, left, bodyBottom, null, pages[i]);
            }
            return pages;
        }

        /// <summary>Places items at the given origin; returns the bottom of the lowest one.</summary>
        private float Place(IEnumerable<ReportItemBase> items, float x0, float y0, object record, List<Placed> into)
        {
            float end = y0;
            // Items under one that grew (a table with its data, a text with its lines) move down with it: each
            // placed item's designed bottom and how far its bottom moved.
            List<PointF> moved = new List<PointF>();
            foreach (ReportItem item in items.OfType<ReportItem>().Where(i => i.Visible).OrderBy(i => i.Top.ToPoints()))
            {
                RectangleF r = new RectangleF(x0 + (float)item.Left.ToPoints(), y0 + (float)item.Top.ToPoints(),
                    (float)item.Width.ToPoints(), (float)item.Height.ToPoints());
                float designedBottom = r.Bottom;
                r.Offset(0, moved.Where(m => m.X <= r.Top + 0.01f).Select(m => m.Y).DefaultIfEmpty(0).Max());
                float bottom;
                if (item is Table table)
                    bottom = PlaceTable(table, r.Location, record, into);
                else
                {
                    // No CanGrow or CanShrink setting is read here, so a text item's height only
                    // ever rises to fit its text. Telerik Reporting keeps a text box with CanGrow
                    // off at its designed height and lets one with CanShrink on get shorter.
                    r.Height = Math.Max(r.Height, TextHeight(item, r.Width, record));
                    into.Add(new Placed { Item = item, Bounds = r, Record = record });
                    bottom = r.Bottom;
                    if (item is Panel)
                        bottom = Math.Max(bottom, Place(item.Items, r.X, r.Y, record, into));
                }
                moved.Add(new PointF(designedBottom, Math.Max(bottom, r.Bottom) - designedBottom));
                end = Math.Max(end, bottom);
            }
            return end;
        }

        /// <summary>The height a text item needs to show its whole text at the given width, in points: text items
        /// grow (CanGrow, on by default), the others keep their height (0).</summary>
        private float TextHeight(ReportItem item, float width, object record)
        {
            ApplyBindings(item, record);
            string text = Shown(item, record);
            if (text == null || !item.Style.Visible || ((item as TextBox)?.Angle ?? 0) % 180 != 0)
                return 0;
            Style st = item.Style;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            using (System.Drawing.Font font = st.Font.ToFont())
            using (StringFormat sf = new StringFormat())
            {
                g.PageUnit = GraphicsUnit.Point;
                if ((item as TextBox)?.Multiline == false)
                    sf.FormatFlags |= StringFormatFlags.NoWrap;
                float padX = (float)(st.Padding.Left.ToPoints() + st.Padding.Right.ToPoints());
                return (float)(g.MeasureString(text, font, new SizeF(Math.Max(1, width - padX), float.MaxValue), sf).Height + st.Padding.Top.ToPoints() + st.Padding.Bottom.ToPoints());
            }
        }

        /// <summary>The text a text item shows for a record; null for other items.</summary>
        private string Shown(ReportItem item, object record)
        {
            if (item is TextBox tb)
                return Text(tb.Value, tb.Format, record);
            if (!(item is HtmlTextBox html))
                return null;
            string text = Regex.Replace(Text(html.Value, null, record), @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
            return System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
        }

        /// <summary>Places a table: the column group headers, then the body once per data record.</summary>
        private float PlaceTable(Table table, PointF at, object record, List<Placed> into)
        {
            float[] colX = new float[table.Body.Columns.Count + 1];
            for (int c = 0; c < table.Body.Columns.Count; c++)
                colX[c + 1] = colX[c] + (float)table.Body.Columns[c].Width.ToPoints();
            float y = at.Y;

            // Header: the leaf column groups give one header item per column.
            List<TableGroup> leaves = new List<TableGroup>();
            foreach (TableGroup g in table.ColumnGroups)
                CollectLeaves(g, leaves);
            // Only the leaf column groups give headers, all in one row, so the header items of
            // parent groups spanning several columns are never drawn. Telerik Reporting draws each
            // level of nested column groups as its own header row.
            if (leaves.Count > 0 && leaves.Any(g => g.ReportItem != null))
            {
                float h = 0;
                int first = into.Count;
                for (int c = 0; c < leaves.Count && c < table.Body.Columns.Count; c++)
                {
                    ReportItem head = leaves[c].ReportItem;
                    if (head == null)
                        continue;
                    float hh = Math.Max((float)head.Height.ToPoints(), TextHeight(head, colX[c + 1] - colX[c], record));
                    into.Add(new Placed { Item = head, Bounds = new RectangleF(at.X + colX[c], y, colX[c + 1] - colX[c], hh), Record = record });
                    h = Math.Max(h, hh);
                }
                // The header's cells are as high as the header row.
                for (int i = first; i < into.Count; i++)
                    into[i].Bounds.Height = h;
                y += h;
            }

            // The body repeats once per record of the table's source, and no row group, grouping,
            // filter or sorting is read. Telerik Reporting builds the table's rows from its row
            // groups.
            IEnumerable records = table.DataSource == null ? new[] { record } : Records(table.DataSource);
            foreach (object rec in records)
            {
                float[] rowY = new float[table.Body.Rows.Count + 1];
                // A row is as high as its highest text (cells of one row), at least its designed height.
                for (int r = 0; r < table.Body.Rows.Count; r++)
                    rowY[r + 1] = rowY[r] + table.Body.Cells.Where(c => c.Row == r && c.RowSpan == 1 && c.Column + c.ColumnSpan <= table.Body.Columns.Count)
                        .Select(c => TextHeight(c.Item, colX[c.Column + c.ColumnSpan] - colX[c.Column], rec)).Concat(new[] { (float)table.Body.Rows[r].Height.ToPoints() }).Max();
                foreach (TableCell cell in table.Body.Cells)
                {
                    int r2 = Math.Min(cell.Row + cell.RowSpan, table.Body.Rows.Count);
                    int c2 = Math.Min(cell.Column + cell.ColumnSpan, table.Body.Columns.Count);
                    if (cell.Row >= r2 || cell.Column >= c2)
                        continue;
                    into.Add(new Placed
                    {
                        Item = cell.Item,
                        Bounds = new RectangleF(at.X + colX[cell.Column], y + rowY[cell.Row], colX[c2] - colX[cell.Column], rowY[r2] - rowY[cell.Row]),
                        Record = rec
                    });
                }
                y += rowY[table.Body.Rows.Count];
            }
            return y;
        }

        private static void CollectLeaves(TableGroup group, List<TableGroup> leaves)
        {
            if (group.ChildGroups.Count == 0)
                leaves.Add(group);
            foreach (TableGroup child in group.ChildGroups)
                CollectLeaves(child, leaves);
        }

        /// <summary>The records of a data source: table rows, view rows or list elements.</summary>
        internal static IEnumerable Records(object source)
        {
            if (source is ObjectDataSource ods)
                source = ods.DataSource;
            if (source is DataSet ds)
                source = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            if (source is DataTable dt)
                return dt.DefaultView;
            return source as IEnumerable ?? (source == null ? new object[0] : new[] { source });
        }

        /// <summary>The value of a field of a record: a column of a row, a key of a dictionary or a property.</summary>
        private static object Field(object record, string name)
        {
            if (record is DataRowView drv)
                return drv.Row.Table.Columns.Contains(name) ? drv[name] : null;
            if (record is DataRow row)
                return row.Table.Columns.Contains(name) ? row[name] : null;
            if (record is IDictionary dict)
                return dict.Contains(name) ? dict[name] : null;
            PropertyDescriptor pd = record == null ? null : TypeDescriptor.GetProperties(record)[name];
            return pd == null ? null : pd.GetValue(record);
        }

        private static readonly Regex FieldExpr = new Regex(@"^\s*Fields\.(\w+)\s*$");
        private static readonly Regex ParameterExpr = new Regex(@"^\s*Parameters\.(\w+)(?:\.(Value|Text))?\s*$");

        private static readonly Regex FunctionExpr = new Regex(@"^\s*(\w+)\s*\((.*)\)\s*$");

        // The page being drawn and the number of pages, as the PageNumber and PageCount of expressions.
        private int pageNumber, pageCount;

        /// <summary>Evaluates a value: text starting with "=" is an expression, anything else is itself. Terms joined by
        /// "+" give their texts joined.</summary>
        internal object Evaluate(object value, object record)
        {
            string s = value as string;
            if (s == null || !s.StartsWith("="))
                return value;
            List<string> terms = Split(s.Substring(1), '+');
            if (terms.Count > 1)
                return string.Concat(terms.Select(t => Convert.ToString(Term(t, record), CultureInfo.CurrentCulture)));
            return Term(terms[0], record);
        }

        /// <summary>One term: a field, a parameter, a quoted text, PageNumber, PageCount, Now() or Format(format, term...).</summary>
        private object Term(string term, object record)
        {
            string expr = term.Trim();
            Match m = FieldExpr.Match(expr);
            if (m.Success)
                return Field(record, m.Groups[1].Value);
            m = ParameterExpr.Match(expr);
            if (m.Success)
            {
                ReportParameter p = ReportParameters[m.Groups[1].Value];
                return m.Groups[2].Value == "Text" ? p.Text : p.Value;
            }
            if (expr.Length >= 2 && (expr[0] == '"' || expr[0] == '\'') && expr[expr.Length - 1] == expr[0])
                return expr.Substring(1, expr.Length - 2);
            if (expr == "PageNumber")
                return pageNumber;
            if (expr == "PageCount")
                return pageCount;
            m = FunctionExpr.Match(expr);
            if (m.Success && m.Groups[1].Value.Equals("Now", StringComparison.OrdinalIgnoreCase))
                return DateTime.Now;
            if (m.Success && m.Groups[1].Value.Equals("Format", StringComparison.OrdinalIgnoreCase))
            {
                object[] args = Split(m.Groups[2].Value, ',').Select(a => Term(a, record)).ToArray();
                return string.Format(CultureInfo.CurrentCulture, Convert.ToString(args[0], CultureInfo.CurrentCulture), args.Skip(1).ToArray());
            }
            // A term not matched above, such as "IIf(...)" or "Sum(Fields.x)", comes back as its
            // own text. Telerik Reporting evaluates these through its full expression language of
            // functions and aggregates.
            return expr;
        }

        /// <summary>The parts of an expression between the separators that stand outside quotes and parentheses.</summary>
        private static List<string> Split(string expr, char separator)
        {
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            char quote = '\0';
            for (int i = 0; i < expr.Length; i++)
            {
                char c = expr[i];
                if (quote != '\0')
                    quote = c == quote ? '\0' : quote;
                else if (c == '"' || c == '\'')
                    quote = c;
                else if (c == '(' || c == ')')
                    depth += c == '(' ? 1 : -1;
                else if (c == separator && depth == 0)
                {
                    parts.Add(expr.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(expr.Substring(start));
            return parts;
        }

        /// <summary>Sets the bound properties of an item from its bindings, for one record.</summary>
        private void ApplyBindings(ReportItem item, object record)
        {
            foreach (Binding b in item.Bindings)
            {
                object target = item;
                string[] path = b.PropertyPath.Split('.');
                for (int i = 0; i < path.Length - 1 && target != null; i++)
                    target = target.GetType().GetProperty(path[i])?.GetValue(target, null);
                System.Reflection.PropertyInfo prop = target?.GetType().GetProperty(path[path.Length - 1]);
                if (prop == null || !prop.CanWrite)
                    continue;
                object v = Evaluate(b.Expression, record);
                if (v == null || v is DBNull)
                    continue;
                if (prop.PropertyType == typeof(Color) && v is string name)
                    v = ColorTranslator.FromHtml(name);
                else if (prop.PropertyType == typeof(string))
                    v = Convert.ToString(v, CultureInfo.CurrentCulture);
                else if (!prop.PropertyType.IsInstanceOfType(v))
                    v = Convert.ChangeType(v, prop.PropertyType, CultureInfo.CurrentCulture);
                prop.SetValue(target, v, null);
            }
        }

        /// <summary>The text an item shows for a record.</summary>
        private string Text(object value, string format, object record)
        {
            object v = Evaluate(value, record);
            if (v == null || v is DBNull)
                return "";
            if (!string.IsNullOrEmpty(format))
                return string.Format(CultureInfo.CurrentCulture, format, v);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        /// <summary>Draws one laid-out page on a surface measured in points.</summary>
        internal void DrawPage(Graphics g, List<Placed> page)
        {
            g.PageUnit = GraphicsUnit.Point;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Placed p in page)
            {
                ReportItem item = p.Item;
                ApplyBindings(item, p.Record);
                if (!item.Style.Visible)
                    continue;
                RectangleF r = p.Bounds;
                Style st = item.Style;
                using (Brush fill = new SolidBrush(st.BackgroundColor))
                using (Pen pen = new Pen(st.Color))
                {
                    if (item is Shape shape)
                    {
                        shape.ShapeType?.Draw(g, r, pen, fill);
                        continue;
                    }
                    g.FillRectangle(fill, r);
                    DrawBorders(g, st, r);
                    RectangleF inner = RectangleF.FromLTRB(r.Left + (float)st.Padding.Left.ToPoints(), r.Top + (float)st.Padding.Top.ToPoints(),
                        r.Right - (float)st.Padding.Right.ToPoints(), r.Bottom - (float)st.Padding.Bottom.ToPoints());
                    if (item is PictureBox pic)
                    {
                        object v = Evaluate(pic.Value, p.Record);
                        Image img = v as Image ?? (v is string path && path.Length > 0 && File.Exists(path) ? Image.FromFile(path) : null);
                        if (img != null)
                            g.DrawImage(img, inner);
                    }
                    else if (Shown(item, p.Record) is string text)
                        DrawText(g, text, st, inner, (item as TextBox)?.Angle ?? 0, (item as TextBox)?.Multiline ?? true);
                }
            }
        }

        private static void DrawBorders(Graphics g, Style st, RectangleF r)
        {
            void side(BorderType type, Color color, Unit width, float x1, float y1, float x2, float y2)
            {
                if (type == BorderType.None)
                    return;
                using (Pen pen = new Pen(color, (float)width.ToPoints()))
                {
                    if (type == BorderType.Dashed) pen.DashStyle = DashStyle.Dash;
                    if (type == BorderType.Dotted) pen.DashStyle = DashStyle.Dot;
                    g.DrawLine(pen, x1, y1, x2, y2);
                }
            }
            BorderStyles bs = st.BorderStyle;
            BorderColors bc = st.BorderColor;
            BorderWidths bw = st.BorderWidth;
            side(bs.Top, bc.Top, bw.Top, r.Left, r.Top, r.Right, r.Top);
            side(bs.Bottom, bc.Bottom, bw.Bottom, r.Left, r.Bottom, r.Right, r.Bottom);
            side(bs.Left, bc.Left, bw.Left, r.Left, r.Top, r.Left, r.Bottom);
            side(bs.Right, bc.Right, bw.Right, r.Right, r.Top, r.Right, r.Bottom);
        }

        private static void DrawText(Graphics g, string text, Style st, RectangleF r, double angle, bool multiline)
        {
            using (System.Drawing.Font font = st.Font.ToFont())
            using (Brush brush = new SolidBrush(st.Color))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = st.TextAlign == HorizontalAlign.Center ? StringAlignment.Center
                    : st.TextAlign == HorizontalAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = st.VerticalAlign == VerticalAlign.Middle ? StringAlignment.Center
                    : st.VerticalAlign == VerticalAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                if (!multiline)
                    sf.FormatFlags |= StringFormatFlags.NoWrap;
                GraphicsState state = g.Save();
                if (angle != 0)
                {
                    // Turn about the centre; a quarter turn swaps the box's sides.
                    g.TranslateTransform(r.Left + r.Width / 2, r.Top + r.Height / 2);
                    g.RotateTransform(-(float)angle);
                    bool quarter = Math.Abs(angle % 180) == 90;
                    float w = quarter ? r.Height : r.Width, h = quarter ? r.Width : r.Height;
                    r = new RectangleF(-w / 2, -h / 2, w, h);
                }
                g.DrawString(text, font, brush, r, sf);
                g.Restore(state);
            }
        }

        /// <summary>The pages of the report as images at the given scale (1 = 72 dpi).</summary>
        internal List<Bitmap> RenderPages(float scale)
        {
            SizeU paper = PageSettings.PaperSize;
            int w = (int)(paper.Width.ToPoints() * scale), h = (int)(paper.Height.ToPoints() * scale);
            List<Bitmap> result = new List<Bitmap>();
            List<List<Placed>> pages = LayoutPages();
            pageCount = pages.Count;
            foreach (List<Placed> page in pages)
            {
                pageNumber = result.Count + 1;
                // A 72-dpi surface scaled: on a bitmap of another resolution, Mono draws no text in points.
                Bitmap bmp = new Bitmap(Math.Max(1, w), Math.Max(1, h));
                bmp.SetResolution(72, 72);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(scale, scale);
                    DrawPage(g, page);
                }
                result.Add(bmp);
            }
            return result;
        }

        /// <summary>Prints the report, one printed page per report page.</summary>
        internal void Print(System.Drawing.Printing.PrintDocument doc)
        {
            List<List<Placed>> pages = LayoutPages();
            int next = 0;
            doc.DefaultPageSettings.Landscape = PageSettings.Landscape;
            pageCount = pages.Count;
            doc.PrintPage += (s, e) =>
            {
                pageNumber = next + 1;
                DrawPage(e.Graphics, pages[next++]);
                e.HasMorePages = next < pages.Count;
            };
            doc.Print();
        }
    }
}
