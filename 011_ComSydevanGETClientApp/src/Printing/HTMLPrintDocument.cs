using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.Html;
using System.ComponentModel;

namespace Com.Sydevan.GET.ClientApp.Printing
{
    /// <summary>
    /// Contains an Xml document that represents a Html document, made of a
    /// header <head>, that contains the page title, the linked stylesheets, and
    /// the embedded stylesheets ; and a body <body> that contains the
    /// page content itself.
    /// </summary>
    public class HtmlPrintDocument
    {
        private XmlDocument doc;

        public HtmlPrintDocument(string title, string stylesheet)
        {
            doc = HtmlRenderer.CreateEmptyDocument(title, stylesheet);
        }

        /// <summary>
        /// Gets an enumeration of the stylesheets (links) in this document.
        /// </summary>
        public IEnumerable<string> Stylesheets
        {
            get
            {
                // Only links with rel='stylesheet' under /html/head are listed, yielding their
                // href values.
                foreach (XmlNode node in doc.SelectNodes("/html/head/link[@rel='stylesheet']"))
                    yield return node.Attributes["href"].Value;
            }
        }

        /// <summary>
        /// Gets or sets the current title of the document.
        /// </summary>
        public string Title
        {
            get
            {
                // A page with no title element gives null rather than an empty string.
                XmlNode title = doc.SelectSingleNode("/html/head/title");
                if (title != null) return title.InnerText;
                else return null;
            }
            set
            {
                XmlNode title = doc.SelectSingleNode("/html/head/title");
                // A missing title element is created under the head before the text is set.
                if (title == null)
                    title  = Header.AppendChild(doc.CreateElement("title"));
                title = doc.SelectSingleNode("/html/head/title");
                title.InnerText = value;
            }
        }

        /// <summary>
        /// Gets the Xml element corresponding to the header of the document.
        /// </summary>
        public XmlElement Header
        {
            get
            {
                // Null when the document has no /html/head element.
                return doc.SelectSingleNode("/html/head") as XmlElement;
            }
        }

        /// <summary>
        /// Gets the Xml element corresponding to the core of the document.
        /// </summary>
        public XmlElement Body
        {
            get
            {
                return doc.SelectSingleNode("/html/body") as XmlElement;
            }
        }

        /// <summary>
        /// Gets the content of the document.
        /// </summary>
        public XmlDocument Document
        {
            get
            {
                return doc;
            }
        }

        /// <summary>
        /// Creates a new div element (not added to the document yet!).
        /// </summary>
        /// <param name="cssclass">The CSS class of the created div (can be null).</param>
        /// <returns>The newly created div element.</returns>
        public XmlElement CreateDiv(string cssclass)
        {
            // Created in this document so it can be appended to the body without importing.
            XmlElement div = doc.CreateElement("div");
            if (cssclass != null)
            {
                div.Attributes.Append(doc.CreateAttribute("class"));
                div.Attributes["class"].Value = cssclass;
            }
            return div;
        }

        /// <summary>
        /// Aggregates the given webform elements into a div. Web form elements
        /// are xml elements such as div, table, paragraph, etc. The method
        /// creates a new div element and appends it the given nodes.
        /// </summary>
        /// <param name="cssclass">The CSS class of the created div (can be null).</param>
        /// <param name="elmt1">The first element to aggregate.</param>
        /// <param name="elmt2">The second element to aggregate.</param>
        /// <returns>The newly created div element.</returns>
        public XmlElement AggregateDivs(string cssclass, XmlElement elmt1, XmlElement elmt2)
        {
            return AggregateDivs(cssclass, elmt1, elmt2, null);
        }

        /// <summary>
        /// Aggregates the given webform elements into a div. Web form elements
        /// are xml elements such as div, table, paragraph, etc. The method
        /// creates a new div element and appends it the given nodes.
        /// </summary>
        /// <param name="cssclass">The CSS class of the created div (can be null).</param>
        /// <param name="elmt1">The first element to aggregate.</param>
        /// <param name="elmt2">The second element to aggregate.</param>
        /// <param name="elmt3">The third element to aggregate.</param>
        /// <returns>The newly created div element.</returns>
        public XmlElement AggregateDivs(string cssclass, XmlElement elmt1, XmlElement elmt2, XmlElement elmt3)
        {
            // Null elements are skipped, so callers may pass optional parts directly.
            XmlElement div = CreateDiv(cssclass);
            if (elmt1 != null)
                div.AppendChild(elmt1);
            if (elmt2 != null)
                div.AppendChild(elmt2);
            if (elmt3 != null)
                div.AppendChild(elmt3);
            return div;
        }

        /// <summary>
        /// Aggregates the given webform elements into a div. Web form elements
        /// are xml elements such as div, table, paragraph, etc. The method
        /// creates a new div element and appends it the given nodes.
        /// </summary>
        /// <param name="cssclass">The CSS class of the created div (can be null).</param>
        /// <param name="elmts">The elements to aggregate.</param>
        /// <returns>The newly created div element.</returns>
        public XmlElement AggregateDivs(string cssclass, IEnumerable<XmlElement> elmts)
        {
            XmlElement div = CreateDiv(cssclass);
            // Each element is moved, not copied: appending takes it out of any parent it had.
            foreach (XmlElement elmt in elmts)
                div.AppendChild(elmt);
            return div;
        }

        /// <summary>
        /// Creates a new table element (not added to the document yet!).
        /// </summary>
        /// <param name="cssclass">The CSS class to apply to the tabl (can be null).</param>
        /// <param name="rows">The number of rows of the table.</param>
        /// <param name="columns">The number of columns of the table.</param>
        /// <param name="withheader">Indicates whether or not the table has a header (with TH elements).</param>
        /// <returns>The table element created.</returns>
        public XmlElement CreateTable(string cssclass, int rows, int columns, bool withheader)
        {
            XmlElement table = doc.CreateElement("table");
            if (cssclass != null)
                SetAttribute(table, "class", cssclass);

            XmlElement row, cell;

            // Headers
            if (withheader)
            {
                row = doc.CreateElement("tr");
                for (int c = 0; c < columns; c++)
                {
                    cell = doc.CreateElement("th");
                    row.AppendChild(cell);
                }
                table.AppendChild(row);
            }

            // Body
            for (int r = 0; r < rows; r++)
            {
                row = doc.CreateElement("tr");
                for (int c = 0; c < columns; c++)
                {
                    cell = doc.CreateElement("td");
                    row.AppendChild(cell);
                }
                table.AppendChild(row);
            }
            return table;
        }

        /// <summary>
        /// Sets the contents to a cell in an existing table.
        /// </summary>
        /// <param name="table">The table created by CreateTable.</param>
        /// <param name="row">The index of the row.</param>
        /// <param name="column">The index of the column.</param>
        /// <param name="node">The content to insert.</param>
        public void SetCellContent(XmlElement table, int row, int column, XmlElement node)
        {
            // Indices count direct child nodes of the table and of the row, header row included.
            if (table.Name != "table")
                throw new ArgumentException("Node is not a table node", "table");
            if (row < 0 || row >= table.ChildNodes.Count)
                throw new ArgumentOutOfRangeException("row");
            XmlNode r = table.ChildNodes[row];
            if (column < 0 || column >= r.ChildNodes.Count)
                throw new ArgumentOutOfRangeException("column");
            XmlNode c = r.ChildNodes[column];
            // Content is appended, so repeated calls add to the cell instead of replacing it.
            c.AppendChild(node);
        }

        public void SetAttribute(XmlElement elmt, string name, string value)
        {
            if (elmt.Attributes[name] == null)
                elmt.Attributes.Append(elmt.OwnerDocument.CreateAttribute(name));
            elmt.Attributes[name].Value = value;
        }
    }

    internal sealed class HtmlPrintWindow : GETWindow
    {
        private IContainer components;
        private StatusStrip statusStrip1;
        private WebBrowser wbPrintBrowser;
        private ToolStripButton stripPrintDocument;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton stripSelectPrinter;
        private ToolStripButton stripPrintPreview;

        public HtmlPrintWindow()
            : base()
        {
            InitializeComponent();
            // The print window is kept out of the window list.
            UseWinLister = false;
            Translate();
        }

        public void LoadDocument(XmlDocument xmldoc)
        {
            // Only the root element's markup is given to the browser, without the XML declaration.
            wbPrintBrowser.DocumentText = xmldoc.DocumentElement.OuterXml;
        }

        private void stripPrintDocument_Click(object sender, EventArgs e)
        {
            // Printing needs a Yes answer; the window closes only after a confirmed print.
            if (GETMessageBox.Show(_T("m_ConfirmPrinting"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes)
            {
                wbPrintBrowser.Print();
                Close();
            }
        }

        private void stripSelectPrinter_Click(object sender, EventArgs e)
        {
            // Lets the user pick a printer and print; the window stays open afterwards.
            wbPrintBrowser.ShowPrintDialog();
        }

        private void stripPrintPreview_Click(object sender, EventArgs e)
        {
            wbPrintBrowser.ShowPrintPreviewDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.stripPrintDocument = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.stripSelectPrinter = new System.Windows.Forms.ToolStripButton();
            this.stripPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.wbPrintBrowser = new System.Windows.Forms.WebBrowser();
            ToolStrip toolStrip1 = new ToolStrip();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripPrintDocument,
            this.toolStripSeparator1,
            this.stripSelectPrinter,
            this.stripPrintPreview});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolStrip1.Size = new System.Drawing.Size(481, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";
            // 
            // stripPrintDocument
            // 
            this.stripPrintDocument.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.printer;
            this.stripPrintDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stripPrintDocument.Name = "stripPrintDocument";
            this.stripPrintDocument.Size = new System.Drawing.Size(63, 22);
            this.stripPrintDocument.Text = "m_Print";
            this.stripPrintDocument.Click += new System.EventHandler(this.stripPrintDocument_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // stripSelectPrinter
            // 
            this.stripSelectPrinter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stripSelectPrinter.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.printsettings;
            this.stripSelectPrinter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stripSelectPrinter.Name = "stripSelectPrinter";
            this.stripSelectPrinter.Size = new System.Drawing.Size(23, 22);
            this.stripSelectPrinter.Text = "m_SelectPrinter";
            this.stripSelectPrinter.Click += new System.EventHandler(this.stripSelectPrinter_Click);
            // 
            // stripPrintPreview
            // 
            this.stripPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stripPrintPreview.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.printpreview;
            this.stripPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stripPrintPreview.Name = "stripPrintPreview";
            this.stripPrintPreview.Size = new System.Drawing.Size(23, 22);
            this.stripPrintPreview.Text = "m_PrintPreview";
            this.stripPrintPreview.Click += new System.EventHandler(this.stripPrintPreview_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 574);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(481, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // wbPrintBrowser
            // 
            this.wbPrintBrowser.AllowNavigation = false;
            this.wbPrintBrowser.AllowWebBrowserDrop = false;
            this.wbPrintBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbPrintBrowser.IsWebBrowserContextMenuEnabled = false;
            this.wbPrintBrowser.Location = new System.Drawing.Point(0, 25);
            this.wbPrintBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbPrintBrowser.Name = "wbPrintBrowser";
            this.wbPrintBrowser.Size = new System.Drawing.Size(481, 549);
            this.wbPrintBrowser.TabIndex = 2;
            this.wbPrintBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // HtmlPrintWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 596);
            this.Controls.Add(this.wbPrintBrowser);
            this.Controls.Add(toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.HelpButton = true;
            this.Name = "HtmlPrintWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TabText = "m_PrintResultsWindow";
            this.Text = "m_PrintResultsWindow";
            this.UseWinLister = false;
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
