/*
 * Builds HTML fragments as XmlElement nodes owned by one XmlDocument, either taken from an
 * HtmlPrintDocument or created empty from a title and stylesheet. GetHtmlTable turns a
 * DataGridView into a table: an optional title row, a header row, then one row per grid row.
 * GetBOFilterDiv and GetBORelationFilterDiv render filter definitions as nested divs or a
 * three-column table, with labels looked up by key through _T. The elements are created but never
 * inserted, so the caller places them, for example under the body of that same document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.ClientApp.Printing;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Html
{
    internal sealed class HtmlConverter
    {
        /// <summary>
        /// Kept from the first constructor; the second constructor leaves it unset.
        /// </summary>
        private HtmlPrintDocument htdoc;
        /// <summary>
        /// Every element this class creates comes from this document, so the results can only be
        /// appended into it without importing.
        /// </summary>
        private XmlDocument document;

        public HtmlConverter(HtmlPrintDocument htdoc)
        {
            this.htdoc = htdoc;
            document = htdoc.Document;
        }

        /// <summary>
        /// Creates a standalone document with the given title and stylesheet, for use when no
        /// HtmlPrintDocument exists.
        /// </summary>
        public HtmlConverter(string title, string stylesheet)
        {
            document = HtmlRenderer.CreateEmptyDocument(title, stylesheet);
        }

        public XmlDocument Document
        {
            get
            {
                return document;
            }
        }

        /// <summary>
        /// One call does the whole job: it builds the table with its attributes and optional title
        /// row, then appends the header row and the data rows in that order.
        /// </summary>
        public XmlElement GetHtmlTable(HtmlTableFormat format, System.Windows.Forms.DataGridView view, string title)
        {
            XmlElement table = CreateTable(format, title, view.ColumnCount);

            FillTable(table, view, format);

            return table;
        }

        private XmlElement CreateTable(HtmlTableFormat format, string title, int ncols)
        {
            XmlElement table = document.CreateElement("table");
            if (format.TableClass != null)
            {
                table.Attributes.Append(document.CreateAttribute("class"));
                table.Attributes["class"].Value = format.TableClass;
            }
            if (format.TableWidth != null)
            {
                table.Attributes.Append(document.CreateAttribute("width"));
                table.Attributes["width"].Value = format.TableWidth;
            }
            // border, cellspacing and cellpadding are always written, unlike class and width; for
            // example, UseTableBorder false with spacing 2 and padding 4 gives border="0"
            // cellspacing="2" cellpadding="4".
            table.Attributes.Append(document.CreateAttribute("border"));
            table.Attributes.Append(document.CreateAttribute("cellspacing"));
            table.Attributes.Append(document.CreateAttribute("cellpadding"));
            table.Attributes["border"].Value = format.UseTableBorder ? "1" : "0";
            table.Attributes["cellspacing"].Value = format.CellSpacing.ToString();
            table.Attributes["cellpadding"].Value = format.CellPadding.ToString();

            // The title row holds one td spanning all columns, e.g. 5 grid columns give
            // colspan="5". The row's cell holds the title text.
            if (title != null)
            {
                XmlElement tr, th;

                tr = document.CreateElement("tr");
                th = document.CreateElement("td");
                tr.AppendChild(th);
                th.Attributes.Append(document.CreateAttribute("colspan"));
                th.Attributes["colspan"].Value = ncols.ToString();
                th.InnerText = title;
                table.AppendChild(tr);

            }
            return table;
        }

        /// <summary>
        /// The header row goes first, so it follows the title row that CreateTable may already have
        /// added.
        /// </summary>
        private void FillTable(XmlElement table, System.Windows.Forms.DataGridView view, HtmlTableFormat format)
        {
            table.AppendChild(CreateHeaderRow(view, format));
            foreach (XmlElement tr in CreateRows(view, format))
            {
                table.AppendChild(tr);
            }
        }

        /// <summary>
        /// Makes one th per grid column in column order, so the header lines up with the td cells
        /// that CreateRows emits from row.Cells.
        /// </summary>
        private XmlElement CreateHeaderRow(System.Windows.Forms.DataGridView view, HtmlTableFormat format)
        {
            XmlElement hdrrow = document.CreateElement("tr");
            foreach (DataGridViewColumn col in view.Columns)
            {
                XmlElement th = document.CreateElement("th");
                // A column with no header value shows "-", so no header cell is left empty.
                if (col.HeaderCell.Value != null)
                    th.InnerText = col.HeaderCell.Value.ToString();
                else
                    th.InnerText = "-";

                hdrrow.AppendChild(th);
            }
            // The class is set in a second pass over the finished row, which gives every th the
            // same HeaderClass.
            if (format.HeaderClass != null)
            {
                foreach (XmlNode th in hdrrow.GetElementsByTagName("th"))
                {
                    th.Attributes.Append(document.CreateAttribute("class"));
                    th.Attributes["class"].Value = format.HeaderClass;
                }
            }
            return hdrrow;

        }

        /// <summary>
        /// An iterator: each tr is built only when FillTable asks for the next row, so the grid is
        /// read while the table is being filled.
        /// </summary>
        private IEnumerable<XmlElement> CreateRows(System.Windows.Forms.DataGridView view, HtmlTableFormat format)
        {
            foreach (DataGridViewRow row in view.Rows)
            {
                XmlElement tr = document.CreateElement("tr");
                if (format.UseOddEvenClasses)
                {
                    tr.Attributes.Append(document.CreateAttribute("class"));
                    // Index 0 is the first row and gets OddRowClass, since people count rows from
                    // one; index 1 gets EvenRowClass, index 2 gets OddRowClass again.
                    tr.Attributes["class"].Value = row.Index % 2 == 0 ? format.OddRowClass : format.EvenRowClass;
                }
                foreach (DataGridViewCell cell in row.Cells)
                {
                        XmlElement td = document.CreateElement("td");
                        if (cell.Value != null)
                        {
                            // A Bitmap value is not written out; the cell shows the image at
                            // format.ReplacingImagePath, with the default alt text and no class.
                            if (cell.Value is Bitmap)
                            {
                                td.AppendChild(GetImage(format.ReplacingImagePath, null, null));
                            }
                            else
                            {
                                td.InnerText = cell.Value.ToString();
                            }
                        }
                        else
                            td.InnerText = "-";
                        tr.AppendChild(td);
                }
               
                // Rows are yielded in grid order, so the HTML keeps the grid's current row order.
                yield return tr;
            }
        }

        /// <summary>
        /// Generates a div containing the definition (for the user) of a filter.
        /// </summary>
        /// <param name="filter">The user filter.</param>
        /// <param name="withtitle">If true, the div contains a mention of the domain/relation filtered.</param>
        /// <returns>The resulting XmlElement.</returns>
        public XmlElement GetBOFilterDiv(BOFilter filter, HtmlParagraphFormat fmt, bool withtitle)
        {
            XmlElement maindiv = document.CreateElement("div");
            // The style attribute is added only when there is something to put in it; for example,
            // BackgroundColor "#eee" with a border of colour "gray" gives "background-color:
            // #eee;border: gray 1px solid;".
            if (fmt.BackgroundColor != null || fmt.UseBorder)
            {
                maindiv.Attributes.Append(document.CreateAttribute("style"));
                string css = "";
                if (fmt.BackgroundColor != null)
                    css += string.Format("background-color: {0};", fmt.BackgroundColor);
                if (fmt.UseBorder)
                    css += string.Format("border: {0} 1px solid;", fmt.BorderColor);
                maindiv.Attributes["style"].Value = css;
            }

            if (withtitle)
            {
                XmlElement title = GetDiv(fmt.TitleClass);
                // The key depends on whether the filtered type is an entity or a relation; for an
                // entity named Order it is "m_entity_Order_p", otherwise "m_relation_Order_p".
                string key = filter.BOType is BOEntityDef ? 
                    string.Format("m_entity_{0}_p", filter.BOType.Name) : 
                    string.Format("m_relation_{0}_p", filter.BOType.Name);
                // The translated "m_SearchFor" text is a format string, and the translated type
                // name goes into its {0}.
                title.InnerText = string.Format(_T("m_SearchFor"), _T(key));
                maindiv.AppendChild(title);
            }

            // AppendCondition treats any node that is not atomic as a boolean node, so callers
            // pass a filter with a non-null RootCondition, as GetBORelationFilterDiv checks first.
            BOFilterNode root = filter.RootCondition;
            AppendCondition(maindiv, root);

            return maindiv;
        }

        /// <summary>
        /// Generates a table summarizing the definition (for the user) of a
        /// relation filter.
        /// </summary>
        /// <param name="filter">The relation filter.</param>
        /// <param name="fmt">Sets up the table.</param>
        /// <returns>The resulting XmlElement.</returns>
        public XmlElement GetBORelationFilterDiv(BOFilter filter, HtmlParagraphFormat fmt)
        {
            // Expects a BORelationFilter, whose source, relation and target conditions fill the
            // three columns.
            BORelationFilter relafilt = filter as BORelationFilter;

            XmlElement table = document.CreateElement("table");

            // Title
            XmlElement tr = document.CreateElement("tr");
            XmlElement th = document.CreateElement("th");
            // The title spans all three columns of the source, relation and target layout.
            SetAttribute(th, "colspan", "3");
            th.InnerText = string.Format(_T("m_SearchFor"), _T(string.Format("m_relation_{0}", filter.BOType.Name)));
            tr.AppendChild(th);
            table.AppendChild(tr);

            // Headers
            tr = document.CreateElement("tr");
            // The column widths are 33%, 34% and 33%, which add up to 100%; the outer headers name
            // the relation's source and destination roles.
            tr.AppendChild(GetTableHeaderCell(null, null, "33%", _T(
                string.Format("m_role_{0}", (filter.BOTypeInternal as BORelationDef).SrcRole))));
            tr.AppendChild(GetTableHeaderCell(null, null, "34%", _T(
                string.Format("m_relation_{0}", filter.BOType.Name))));
            tr.AppendChild(GetTableHeaderCell(null, null, "33%", _T(
                string.Format("m_role_{0}", (filter.BOTypeInternal as BORelationDef).DestRole))));
            table.AppendChild(tr);

            // Cells
            XmlElement source = GetTableCell(null, "top", null, null);
            XmlElement fltr = GetTableCell(null, "top", null, null);
            XmlElement dest = GetTableCell(null, "top", null, null);

            tr = document.CreateElement("tr");
            tr.AppendChild(source);
            tr.AppendChild(fltr);
            tr.AppendChild(dest);
            table.AppendChild(tr);

            // Divs 
            if (relafilt.SourceFilter.RootCondition != null)
                source.AppendChild(GetBOFilterDiv(relafilt.SourceFilter, fmt, false));
            if (relafilt.RootCondition != null)
                fltr.AppendChild(GetBOFilterDiv(relafilt, fmt, false));
            if (relafilt.TargetFilter.RootCondition != null)
                dest.AppendChild(GetBOFilterDiv(relafilt.TargetFilter, fmt, false));

            return table;
        }

        /// <summary>
        /// Recursive: an atomic node becomes one line "&lt;b&gt;property&lt;/b&gt; operator value";
        /// a boolean node becomes a subtitle with its translated operator, followed by a div that
        /// holds its children's rendering, so the nesting of divs follows the depth of the filter
        /// tree.
        /// </summary>
        private void AppendCondition(XmlElement maindiv, BOFilterNode root)
        {
            if (root is BOAtomicFilterNode)
            {
                BOAtomicFilterNode atomic = root as BOAtomicFilterNode;
                XmlElement div = GetDiv(null);
                // Set through InnerXml so that the bold tag is parsed as markup rather than
                // escaped as text.
                div.InnerXml = string.Format("<b>{0}</b> {1} {2}",
                    _T(string.Format("m_property_{0}", atomic.Property.Name)),
                    _T(string.Format("m_operator_{0}", atomic.Operator)),
                    StringValue(atomic));
                maindiv.AppendChild(div);
            }
            else
            {
                XmlElement title = GetDiv("subtitle");
                title.InnerText = _T(string.Format("m_operator_{0}", (root as BOBooleanFilterNode).Operator));
                XmlElement maindd = GetDiv(null);
                // Children are rendered into the new div, not into maindiv, so they appear grouped
                // under their operator's subtitle.
                foreach (BOFilterNode child in (root as BOBooleanFilterNode).Nodes)
                    AppendCondition(maindd, child);
                maindiv.AppendChild(title);
                maindiv.AppendChild(maindd);
            }
        }

        /// <summary>
        /// Formats a node's values for display according to its operator.
        /// </summary>
        private object StringValue(BOAtomicFilterNode atomic)
        {
            // This test runs first, so a node with no values gives "-" whatever its operator,
            // IsNull and IsNotNull included.
            if (atomic.Values.Length == 0) return "-";
            // These operators take no operand, so any stored value is not shown.
            if (atomic.Operator == AtomicOperatorEnum.IsNull || atomic.Operator == AtomicOperatorEnum.IsNotNull)
                return string.Empty;
            switch (atomic.Operator)
            {
                case AtomicOperatorEnum.StartsWith:
                case AtomicOperatorEnum.EndsWith:
                case AtomicOperatorEnum.Contains:
                case AtomicOperatorEnum.Matches:
                    // Text operators show only the first value, in double quotes.
                    return string.Format("\"{0}\"", atomic.Values[0]);
                case AtomicOperatorEnum.MultiSelect:
                    {
                        // Each chosen value is translated as "m_{type}_{value}"; for example,
                        // values A and B of type T give the translations of "m_T_A" and "m_T_B"
                        // joined as "…; …".
                        string[] rslt = new string[atomic.Values.Length];
                        for (int i = 0; i < atomic.Values.Length; i++)
                            rslt[i] = _T(string.Format("m_{0}_{1}", atomic.Property.TypeDef.Name, atomic.Values[i]));
                        return string.Join("; ", rslt);
                    }
                case AtomicOperatorEnum.InlineInterval:
                case AtomicOperatorEnum.ExclusiveInterval:
                    // Intervals read the first two values; Values {1, 5} give "1 - 5".
                    return string.Format("{0} - {1}", atomic.Values[0], atomic.Values[1]);
                default:
                    // Enum values are translated by the same "m_{type}_{value}" key pattern; any
                    // other value is shown with its own ToString.
                    if (atomic.Property.TypeDef.IsEnum)
                        return _T(string.Format("m_{0}_{1}", atomic.Property.TypeDef.Name, atomic.Values[0]));
                    return atomic.Values[0].ToString();
            }
        }

        /// <summary>
        /// Each argument that is null adds nothing: no attribute is set and the cell is left empty.
        /// </summary>
        public XmlElement GetTableCell(string cssclass, string valign, string width, string content)
        {
            XmlElement td = document.CreateElement("td");
            if (cssclass != null)
                SetAttribute(td, "class", cssclass);
            if (valign != null)
                SetAttribute(td, "valign", valign);
            if (width != null)
                SetAttribute(td, "width", width);
            if (content != null)
                td.InnerText = content;
            return td;
        }

        public XmlElement GetTableHeaderCell(string cssclass, string valign, string width, string content)
        {
            XmlElement th = document.CreateElement("th");
            if (cssclass != null)
                SetAttribute(th, "class", cssclass);
            if (valign != null)
                SetAttribute(th, "valign", valign);
            if (width != null)
                SetAttribute(th, "width", width);
            if (content != null)
                th.InnerText = content;
            return th;
        }

        /// <summary>
        /// Appends the given cells in order; a null sequence gives an empty row.
        /// </summary>
        public XmlElement GetTableRow(string cssclass, IEnumerable<XmlElement> cells)
        {
            XmlElement tr = document.CreateElement("tr");
            if (cells != null)
            {
                foreach (XmlElement th in cells)
                    tr.AppendChild(th);
            }
            return tr;
        }

        public XmlElement GetDiv(string cssclass)
        {
            XmlElement div = document.CreateElement("div");
            if (cssclass != null)
            {
                div.Attributes.Append(document.CreateAttribute("class"));
                div.Attributes["class"].Value = cssclass;
            }
            return div;
        }

        /// <summary>
        /// The alt text defaults to "(image)" when none is given.
        /// </summary>
        private XmlElement GetImage(string path, string alt, string cssclass)
        {
            XmlElement image = document.CreateElement("image");
            image.Attributes.Append(document.CreateAttribute("src"));
            image.Attributes.Append(document.CreateAttribute("alt"));
            image.Attributes["src"].Value = path;
            image.Attributes["alt"].Value = alt == null ? "(image)" : alt;
            if (cssclass != null)
            {
                image.Attributes.Append(document.CreateAttribute("class"));
                image.Attributes["class"].Value = cssclass;
            }
            return image;
        }

        /// <summary>
        /// Every label in the generated HTML passes through here, so the text shown depends on the
        /// translation dictionary's entry for the key.
        /// </summary>
        private string _T(string s)
        {
            return TranslationDictionary.TranslateKey(s);
        }

        /// <summary>
        /// Creates the attribute only when it is absent, then sets its value, so a second call for
        /// the same name replaces the earlier value.
        /// </summary>
        private void SetAttribute(XmlElement elmt, string name, string value)
        {
            if (elmt.Attributes[name] == null)
                elmt.Attributes.Append(elmt.OwnerDocument.CreateAttribute(name));
            elmt.Attributes[name].Value = value;
        }
    }
}
