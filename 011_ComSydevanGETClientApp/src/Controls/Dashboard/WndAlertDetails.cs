/*
 * Shows a borderless popup dialog with the details of one alert on a business object. Assigning
 * AlertDetails raises AlertDetailsChanged, whose handler either resets the window or runs
 * InitContent. InitContent shows the description, either as HTML in the embedded browser or as
 * plain text in a label. When a column tag was given, it also starts a BackgroundWorker that loads
 * the related object and its alert XML. The completion handler passes that XML to
 * UpdateListViewAlert, which chooses XPath expressions by format version and fills the
 * single-value grid, the multi-value table, the reference links and the score indicator. Clicking
 * a link raises a task-selection event. The window's position and size persist in UserSettings
 * between openings.
 */
using Com.BelroNex;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WorldComplianceObjects;

namespace Com.Sydevan.GET.ClientApp.Controls.Dashboard
{
    public class WndAlertDetails : GETWindow
    {
        private AlertDetails alert;
        /// <summary>
        /// Object whose alert is shown. The column tag turns it into the related object that is
        /// actually loaded, through GetRelatedBO.
        /// </summary>
        private BO item;
        /// <summary>
        /// Column tag for the clicked alert column. When it is null, InitContent starts no
        /// background load and the value sections stay as the designer left them.
        /// </summary>
        private BOColumnTag tag;
        /// <summary>
        /// Maps each link label built for "get", "http" and "url" references to a "type:payload"
        /// string. ProcessReferences fills it and lnklbl_LinkClicked reads it. Looking up a label
        /// that is not in the map throws KeyNotFoundException.
        /// </summary>
        private Dictionary<LinkLabel, string> urls;
        /// <summary>
        /// Backing field for Error. It is set only when the background load reports a non-success
        /// status, just before the window closes.
        /// </summary>
        private MessagingError err;
        /// <summary>
        /// Toggled by double-clicking the title. True means the window is currently 150 pixels
        /// wider than its normal width.
        /// </summary>
        private bool enlarged;
        /// <summary>
        /// Location saved when the window is widened, so that the second double-click can put it
        /// back.
        /// </summary>
        private Point smallLocation;
        /// <summary>
        /// True from a mouse-down on the grip until mouse-up. While it is set,
        /// tableLayoutPanel1_Resize does not refit the form around the panel, so it does not fight
        /// the manual drag.
        /// </summary>
        private bool windowIsResizing;
        private IContainer components;
        private ULabel ulTitle;
        private PictureBox pbClose;
        private Label lblAlertDesc;
        private DataGridView lstVwAlertValues;
        private ColumnHeader hdAlertName;
        private ColumnHeader hdAlertValue;
        private FlowLayoutPanel flPnlReferences;
        private ListView lvTableValues;
        private PictureBox pbGrip;
        private Label labelTotal;
        private Label lblRefTitle;
        private TableLayoutPanel tableLayoutPanel1;
        private Telerik.WinControls.UI.RadCollapsiblePanel radCollapsiblePanelHtmlDescription;
        private WebBrowser webBrowser1;
        private Label lblCutOff;
        private DataGridViewTextBoxColumn colText;
        private DataGridViewTextBoxColumn colValue;
        private SortOrder prevOrder = SortOrder.Ascending;
        private int lastSortCol = -1;
        /// <summary>
        /// Direction and column index of the last sort on lvTableValues. Clicking the same column
        /// again flips the direction. The value -1 means no column has been sorted yet.
        /// </summary>
        private SortOrder prevOrder2 = SortOrder.Ascending;
        private int lastSortCol2 = -1;

        /// <summary>
        /// Raised by the AlertDetails setter on every assignment, including an assignment of null.
        /// </summary>
        public event EventHandler AlertDetailsChanged;

        /// <summary>
        /// The instance subscribes its own handler here, so every later assignment to AlertDetails
        /// immediately rebuilds or clears the content. The urls map is created before any content
        /// is built, because ProcessReferences adds to it. The title label is registered with the
        /// base window's move handling, and clicking outside the window closes it.
        /// </summary>
        public WndAlertDetails()
        {
            InitializeComponent();
            DoubleBuffered = true;
            Translate();
            urls = new Dictionary<LinkLabel, string>();
            AllowEndUserDocking = false;
            AlertDetailsChanged += OnAlertDetailsChanged;
            RegisterWindowMoveControl(ulTitle);
            InstallHooks(true, false);
            CloseOnOutsideClick = true;
        }

        /// <summary>
        /// Runs this() first, so the handlers and the map exist before item and tag are stored.
        /// AlertDetails must be assigned after this constructor, because InitContent and the worker
        /// read both fields.
        /// </summary>
        public WndAlertDetails(BO item, BOColumnTag tag)
            : this()
        {
            this.item = item;
            this.tag = tag;
        }

        /// <summary>
        /// Null while loading succeeds. After a failed load it holds the server error, so a caller
        /// can inspect it once the modal dialog returns.
        /// </summary>
        public MessagingError Error { 
          get { 
            return err;
          } 
          private set {
            err = value;
          }
        }

        /// <summary>
        /// A non-null alert fills the window and null clears it. Both paths run synchronously on
        /// the thread that set the property.
        /// </summary>
        private void OnAlertDetailsChanged(object sender, EventArgs e)
        {
            if (AlertDetails != null)
                InitContent();
            else
                ResetContent();
        }

        /// <summary>
        /// Clears only the window text and the plain description. Grid rows, table rows and
        /// reference links added earlier stay in place.
        /// </summary>
        private void ResetContent()
        {
            Text = _T("m_Null");
            lblAlertDesc.Text = string.Empty;
        }

        /// <summary>
        /// Picks the description in this order: HtmlDescription from the property definition, then
        /// the translated key m_alertdesc_{Name}_html. The plain-label branch runs only when that
        /// translation result is null. In that branch, Description or the translated
        /// m_alertdesc_{Name} is used and the collapsible HTML panel is hidden.
        /// </summary>
        private void InitContent()
        {
            // Sets both the form text and the visible title label from the translated key
            // m_property_{Name}.
            Text = ulTitle.Text = _T(string.Format("m_property_{0}", AlertDetails.AlertPropertyDef.Name));
            string alertDescription = AlertDetails.AlertPropertyDef.HtmlDescription;
            if (string.IsNullOrEmpty(alertDescription))
                alertDescription = _T(string.Format("m_alertdesc_{0}_html", AlertDetails.AlertPropertyDef.Name));

            if (alertDescription != null)
            {
                string htmlHead = "<!DOCTYPE htrml>\n<html>\n<head>\n<title></title>\n<style>\n\tdiv.alert_general_description {\n\t\tfont-family: sans-serif; font-size: 9pt; color: Black; background-color: #F0F0F0; padding: 3px;\n\t}\n\tdiv.alert_value_description {\n\t\tfont-family: sans-serif; font-size: 9pt; color: Black; background-color: White; padding: 3px;\n\t}\n\tdiv.additional_details {\n\t\tfont-family: sans-serif; font-size: 9pt; color: Black; background-color: White; padding: 3px;\n\t}\n\tdiv.additional_details div.detail_title {\n\t\tfont-family: sans-serif; font-size: 10pt; font-weight: bold; color: Black; background-color: White; padding: 3px; border-bottom: 1px solid Black; padding-bottom: 5px; margin-bottom: 5px;\n\t}\n\tdiv.ratioDev {\n\t\tfont-family: sans-serif; font-size: 9pt; color: Black; background-color: #F0F0FF; padding: 3px; margin-top: 10px;\n\t}\n\ttable.scoring_table {\n\t\tfont-family: sans-serif; font-size: 9pt; background-color: #E0E4FF; border: 1px solid Black;\n\t}\n\ttable.scoring_table th {\n\t\tbackground-color: #E0E4FF\n\t}\n\ttable.scoring_table td {\n\t\ttext-align: left; vertical-align: top;\n\t}\n</style>\n</head>\n<body>\n";
                string htmlTail = "</body>\n</html>";
                // Wraps the fragment in a fixed head that carries the style rules, so a
                // description only needs body content using those div and table classes.
                webBrowser1.DocumentText = htmlHead + alertDescription + htmlTail;
                lblAlertDesc.Visible = false;
            }
            else
            {
                radCollapsiblePanelHtmlDescription.Visible = false;
                if (AlertDetails.AlertPropertyDef.Description != null)
                    lblAlertDesc.Text = AlertDetails.AlertPropertyDef.Description;
                else
                    lblAlertDesc.Text = _T(string.Format("m_alertdesc_{0}", AlertDetails.AlertPropertyDef.Name));
                // The two trailing line breaks are part of the text when it is measured, so the
                // computed height leaves blank space below the description.
                lblAlertDesc.Text = lblAlertDesc.Text + Environment.NewLine + Environment.NewLine;
                Graphics graphics = lblAlertDesc.CreateGraphics();
                try
                {
                    // Measures the text wrapped to the label width and adds 5 pixels, with a floor
                    // of 25. For example, a measured height of 40.6 gives 40 + 5 = 45, while 12.0
                    // gives 17 and is raised to 25.
                    SizeF sizeF = graphics.MeasureString(lblAlertDesc.Text, lblAlertDesc.Font, lblAlertDesc.Width);
                    lblAlertDesc.Height = Math.Max(25, 5 + (int)sizeF.Height);
                }
                finally
                {
                    if (graphics != null)
                        graphics.Dispose();
                }
            }
            // Loads the values off the UI thread. The wait cursor set here stays until
            // detailsWorker_RunWorkerCompleted resets it, whether the work succeeded or failed.
            if (tag != null)
            {
                Cursor = Cursors.WaitCursor;
                var detailsWorker = new BackgroundWorker();
                detailsWorker.DoWork += new DoWorkEventHandler(detailsWorker_DoWork);
                detailsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(detailsWorker_RunWorkerCompleted);
                detailsWorker.WorkerReportsProgress = false;
                detailsWorker.WorkerSupportsCancellation = false;
                detailsWorker.RunWorkerAsync(tag);
            }
        }

        /// <summary>
        /// Runs on the UI thread once the worker finishes. An exception thrown in DoWork arrives in
        /// e.Error and is shown in a dialog. e.Error is checked before e.Result is touched, because
        /// reading Result after a failure throws.
        /// </summary>
        private void detailsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            if (e.Error != null)
            {
                ManageExceptionDialog(e.Error);
            }
            else
            {
                var backgroundWorkerResult = e.Result as BackgroundWorkerResults;
                MessagingError messagingError = backgroundWorkerResult.Error;
                // A non-success status keeps the error for the caller and closes the window
                // without showing any values.
                if (messagingError.Status != ResponseStatus.Success)
                {
                    this.Error = messagingError;
                    Close();
                }
                else if (string.IsNullOrEmpty(backgroundWorkerResult.XmlContent))
                    lvTableValues.Items.Add(_T("m_NoValues"));
                else
                    this.UpdateListViewAlert(backgroundWorkerResult.XmlContent);
            }
        }

        /// <summary>
        /// Parses the alert XML and fills every section. The root "version" attribute selects
        /// between two layouts, and the "orbisversion" attribute, or its short form "ov", is
        /// compared with the local data version. Any other version throws XmlException, which
        /// reaches the UI event that triggered the call.
        /// </summary>
        private void UpdateListViewAlert(string xmlContent)
        {
            if (string.IsNullOrEmpty(xmlContent))
            {
                lstVwAlertValues.Rows.Add(new object[1] { _T("m_NoValues") });
                lstVwAlertValues.Enabled = false;
            }
            else
            {
                BeginWaitCursor();
                var xmlDocument = new XmlDocument();
                // With the resolver cleared, the parser does not fetch any external DTD or entity
                // referenced by the content.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xmlContent);
                string formatVersion = xmlDocument.DocumentElement.GetAttribute("version");
                string versionOfOrbisUsed = xmlDocument.DocumentElement.GetAttribute("orbisversion");
                if (string.IsNullOrEmpty(versionOfOrbisUsed))
                    versionOfOrbisUsed = xmlDocument.DocumentElement.GetAttribute("ov");
                BODataVersion dataVersion = BODictionary.Instance.DataVersion;
                // True when the XML names no data version, or names the one held in BODictionary
                // under the key used here. ProcessReferences uses it to enable or disable "get"
                // and "path" links, whose targets depend on matching data.
                bool sameOrbisVersion = string.IsNullOrEmpty(versionOfOrbisUsed) || dataVersion["Orbis"].Version == versionOfOrbisUsed;
                string valuesPath;
                string multipleValuesPath;
                string referencesPath;
                string formulaPath;
                bool v2;
                // Format 1.0 (or no version attribute) uses long names: Value, name, type,
                // multipleFlag, References. Format 2.0 uses V, n, t, mf and Refs, and adds a
                // Formula node. The v2 flag passes that choice on to the Process methods.
                if (string.IsNullOrEmpty(formatVersion) || formatVersion == "1.0")
                {
                    // Values with no multiple flag, or a flag of 0, each hold one value and go to
                    // the grid. Values with a flag of 1 hold ';'-separated series and become table
                    // columns.
                    valuesPath = "/Data/Values/Value[not(@multipleFlag) or @multipleFlag=0]";
                    multipleValuesPath = "/Data/Values/Value[@multipleFlag=1]";
                    referencesPath = "/Data/References/Ref";
                    formulaPath = null;
                    v2 = false;
                }
                else
                {
                    if (formatVersion != "2.0")
                        throw new XmlException(string.Format("Alert details version unsupported: {0}", formatVersion));
                    valuesPath = "/Data/Values/V[not(@mf) or @mf=0]";
                    multipleValuesPath = "/Data/Values/V[@mf=1]";
                    referencesPath = "/Data/Refs/Ref";
                    formulaPath = "/Data/Formula";
                    v2 = true;
                }
                XmlNodeList valueNodes = xmlDocument.SelectNodes(valuesPath);
                XmlNodeList multipleValueNodes = xmlDocument.SelectNodes(multipleValuesPath);
                XmlNodeList references = xmlDocument.SelectNodes(referencesPath);
                // Each section is hidden when its node list is empty, so the table layout
                // collapses that row.
                if (valueNodes.Count > 0)
                    ProcessValues(valueNodes, v2, references);
                else
                    lstVwAlertValues.Visible = false;
                if (multipleValueNodes.Count > 0)
                    ProcessTableValues(multipleValueNodes, v2, references);
                else
                    lvTableValues.Visible = false;
                if (references.Count > 0)
                    ProcessReferences(references, v2, sameOrbisVersion);
                else
                {
                    lblRefTitle.Visible = false;
                    flPnlReferences.Visible = false;
                }
                // Only format 2.0 defines a formula path. labelTotal.Tag then holds "<translated
                // property name>: <formula text>", which labelTotal_Paint draws next to the
                // coloured indicator. The label's own text is cleared, so only the painted content
                // is seen.
                if (!string.IsNullOrEmpty(formulaPath))
                {
                    XmlNode xmlNode = xmlDocument.SelectSingleNode(formulaPath);
                    if (xmlNode != null)
                    {
                        labelTotal.Tag = _T(string.Format("m_property_{0}", AlertDetails.AlertPropertyDef.Name)) + ": " + xmlNode.InnerText;
                    }
                    else
                    {
                        labelTotal.Tag = null;
                    }
                    labelTotal.Text = string.Empty;
                    labelTotal.Visible = true;
                    Graphics graphics = labelTotal.CreateGraphics();
                    try
                    {
                        SizeF sizeF = graphics.MeasureString(labelTotal.Text, labelTotal.Font);
                        // When the measured text is wider than the label, the whole window grows
                        // by the difference. For example, text 650 pixels wide in a 608-pixel
                        // label adds 42 to Width.
                        if (sizeF.Width > labelTotal.Width)
                            Width += (int)sizeF.Width - labelTotal.Width;
                    }
                    finally
                    {
                        if (graphics != null)
                            graphics.Dispose();
                    }
                }
                else
                    labelTotal.Visible = false;
                EndWaitCursor();
            }
        }

        /// <summary>
        /// Takes the first property, across all elements of the alert, whose key equals the alert
        /// property name; First throws if there is none. A value that does not parse as a double
        /// draws nothing. NaN becomes a null level, drawn in the null colour, and any other number
        /// is passed through the type definition's NormalizeValue.
        /// </summary>
        private void labelTotal_Paint(object sender, PaintEventArgs e)
        {
            object alertValue = AlertDetails.Elements
                .SelectMany<BO, KeyValuePair<string, object>>(elem => elem.Properties)
                .Where(p => p.Key.ToString() == AlertDetails.AlertPropertyDef.Name)
                .Select(p => p.Value)
                .First();
            double parsedValue;
            if (!double.TryParse(alertValue.ToString(), out parsedValue))
                return;
            double? normalizedValue;
            if (double.IsNaN(parsedValue))
                normalizedValue = new double?();
            else
                normalizedValue = new double?(AlertDetails.AlertPropertyDef.TypeDef.NormalizeValue(parsedValue));
            // The formula text stored by UpdateListViewAlert takes priority. Without it the label
            // reads the translated "calculated score" key followed by the raw value.
            string originalStringValue = labelTotal.Tag != null ? labelTotal.Tag.ToString() : _T("m_calculatedScore") + ": " + alertValue;
            this.PaintAlertIndicator(e, 11, new ColorGradient(Color.Green, Color.Yellow, Color.Red), 
                Color.Silver, normalizedValue, originalStringValue, AlertDetails.AlertPropertyDef.TypeDef.ReverseGradient);
        }

        /// <summary>
        /// Draws a width-by-width circle 3 pixels from the right edge of the clip rectangle,
        /// centred vertically. With a clip of 608 by 30 and width 11, the circle sits at x = 608 -
        /// 14 = 594 and y = clip.Y + (30 - 11) / 2 = clip.Y + 9.
        /// </summary>
        private void PaintAlertIndicator(PaintEventArgs e, int width, ColorGradient gradient, Color nullColor, double? value, string originalStringValue, bool reverseGradient = false)
        {
            Rectangle clipRectangle = e.ClipRectangle;
            var rectangle = new Rectangle(clipRectangle.Width - (width + 3), e.ClipRectangle.Y + (e.ClipRectangle.Height - width) / 2, width, width);
            Color color = nullColor;
            if (value.HasValue)
                color = gradient.GetColor(reverseGradient ? (double)value.Value : 1.0 - (double)value.Value);
            e.Graphics.InterpolationMode = InterpolationMode.Bicubic;
            var linearGradientBrush = new LinearGradientBrush(rectangle, Color.White, color, LinearGradientMode.Vertical);
            try
            {
                e.Graphics.FillEllipse(linearGradientBrush, rectangle);
            }
            finally
            {
                if (linearGradientBrush != null)
                    linearGradientBrush.Dispose();
            }
            e.Graphics.DrawEllipse(Pens.Gray, rectangle);
            e.Graphics.InterpolationMode = InterpolationMode.Default;
            var solidBrush = new SolidBrush(labelTotal.ForeColor);
            try
            {
                var stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                SizeF sizeF = e.Graphics.MeasureString(originalStringValue, labelTotal.Font);
                Rectangle clipRectangle1 = e.ClipRectangle;
                // Places the text to the left of the circle with an 8-pixel gap. For text 120
                // pixels wide in a 608-wide clip, x = 608 - 14 - 128 = 466. DrawString uses only
                // the top-left corner of this rectangle.
                var layoutRectangle = new Rectangle(clipRectangle1.Width - (width + 3) - ((int)sizeF.Width + 8), e.ClipRectangle.Y + (e.ClipRectangle.Height - width) / 2, width, width);
                e.Graphics.DrawString(originalStringValue, labelTotal.Font, solidBrush, new PointF(layoutRectangle.X, layoutRectangle.Y));
            }
            finally
            {
                if (solidBrush != null)
                    solidBrush.Dispose();
            }
        }

        /// <summary>
        /// Builds a table in which each multi-value node is one column and its ';'-separated text
        /// gives one cell per row. Rows are keyed "item_{n}" by position, so the n-th entries of
        /// all columns share a row. For example, A = "1;2;3" and B = "x;y" give rows [0,1,x],
        /// [1,2,y] and [2,3,null].
        /// </summary>
        private void ProcessTableValues(XmlNodeList nodes, bool v2, XmlNodeList references)
        {
            lvTableValues.SuspendLayout();
            var index = new ColumnHeader();
            index.Text = "ID";
            index.Name = "__idx";
            index.TextAlign = HorizontalAlignment.Right;
            index.Width = 35;
            // Hidden column 0 holds each row's position. Because it exists, node k lands at column
            // index k + 1, matching the cells array of nodes.Count + 1 entries.
            lvTableValues.Columns.Add(index);

            var dictionary = new Dictionary<string, string[]>();
            bool cutOff = false;
            foreach (XmlNode node in nodes)
            {
                // Format 2.0 nodes may carry co="1". If any node does, the red cut-off notice is
                // shown once the loop ends.
                if (v2 && node.Attributes["co"] != null && node.Attributes["co"].Value == "1")
                    cutOff = true;
                var columnHeader = new ColumnHeader();
                string columnNameForNode = node.Attributes[v2 ? "n" : "name"].Value;
                columnHeader.Text = columnNameForNode.StartsWith("m_")
                  ? _T(columnNameForNode)
                  : columnNameForNode;
                columnHeader.Name = columnNameForNode;
                // The type defaults to "integer" when the attribute is missing or empty. Every
                // type except "string" or "s" gets right-aligned cells.
                string typeForNode = "integer";
                if (node.Attributes[v2 ? "t" : "type"] != null)
                    typeForNode = node.Attributes[v2 ? "t" : "type"].Value;
                if (string.IsNullOrEmpty(typeForNode))
                    typeForNode = "integer";
                if (typeForNode != "string" && typeForNode != "s")
                    columnHeader.TextAlign = HorizontalAlignment.Right;
                lvTableValues.Columns.Add(columnHeader);
                // The column is looked up again by name so its Index can be used. If two nodes
                // share a name, this lookup finds the first such column, and later values
                // overwrite its cells.
                columnHeader = lvTableValues.Columns[columnNameForNode];
                string[] entries = node.InnerText.Split(new char[1] { ';' });
                for (int entryIndex = 0; entryIndex < entries.Length; ++entryIndex)
                {
                    string key = string.Format("item_{0}", entryIndex);
                    if (!dictionary.ContainsKey(key))
                    {
                        var cells = new string[nodes.Count + 1];
                        cells[0] = entryIndex.ToString();
                        dictionary.Add(key, cells);
                    }
                    // A column shorter than the longest one leaves null cells in the rows it does
                    // not reach.
                    dictionary[key][columnHeader.Index] = AlertDetailsTools.GetSingleFormattedValue(entries[entryIndex], typeForNode);
                }
            }
            if (cutOff)
                lblCutOff.Visible = true;
            foreach (string key in dictionary.Keys)
            {
                var listViewItem = new ListViewItem(dictionary[key]);
                listViewItem.Text = dictionary[key][0];
                listViewItem.Name = key;
                lvTableValues.Items.Add(listViewItem);
            }

            // Columns are sized to their content first, then the index column is collapsed to zero
            // width, so it still holds the row number for sorting and detail views without being
            // seen.
            ResizeListViewColumns(lvTableValues, 10);
            lvTableValues.Columns[0].Width = 0;

            lvTableValues.ResumeLayout();
        }

        /// <summary>
        /// Adds one grid row per formatted value. A node whose text formats to a single string
        /// gives one row labelled with the node name. Several strings give several rows, with the
        /// label only on the first. An empty result adds no row. Every row keeps its XmlNode in Tag
        /// for the double-click detail view.
        /// </summary>
        private void ProcessValues(XmlNodeList nodes, bool v2, XmlNodeList references)
        {
            lstVwAlertValues.SuspendLayout();
            var stringList = new List<string>();

            foreach (XmlNode node in nodes)
            {
                string typeForNode = "integer";
                if (node.Attributes[v2 ? "t" : "type"] != null)
                    typeForNode = node.Attributes[v2 ? "t" : "type"].Value;
                string columnNameForNode = node.Attributes[v2 ? "n" : "name"].Value;
                // Names starting with "m_" are translation keys. Other names are shown as written.
                if (columnNameForNode.StartsWith("m_"))
                    columnNameForNode = _T(columnNameForNode);
                string innerText = node.InnerText;
                stringList.Clear();
                AlertDetailsTools.GetFormattedValue(innerText, typeForNode, ref stringList);
                if (stringList.Count == 1)
                {
                    var row = new DataGridViewRow();
                    row.Tag = node;
                    row.CreateCells(lstVwAlertValues, columnNameForNode, stringList[0]);
                    lstVwAlertValues.Rows.Add(row);
                }
                else
                {
                    int num = 0;
                    foreach (string str in stringList)
                    {
                        string columnNameForRow = num == 0 ? columnNameForNode : string.Empty;
                        var newRow = new DataGridViewRow();
                        newRow.Tag = node;
                        newRow.CreateCells(lstVwAlertValues, columnNameForRow, str);
                        lstVwAlertValues.Rows.Add(newRow);
                        ++num;
                    }
                }
            }
            lstVwAlertValues.ResumeLayout();
            // The grid becomes visible only when at least one row was produced, even though value
            // nodes existed.
            if (lstVwAlertValues.Rows.Count <= 0)
                return;
            lstVwAlertValues.Visible = true;
        }

        /// <summary>
        /// Turns each reference node into a link label in the flow panel. The panel height is 20
        /// per node, capped at 120, so 3 nodes give 60 and 8 give 120. Every link added counts 20
        /// toward extra window height, and the window grows at the end by that total minus 20,
        /// capped at 200.
        /// </summary>
        private void ProcessReferences(XmlNodeList nodes, bool v2, bool sameOrbisVersion)
        {
            flPnlReferences.SuspendLayout();
            int num = 0;
            flPnlReferences.Height = Math.Min(120, 20 * nodes.Count);
            foreach (XmlNode node in nodes)
            {
                // The type attribute is required: if it is missing, reading Value throws. It is
                // lower-cased for the switch and for the default title key m_ref_{type}.
                string refType = node.Attributes[v2 ? "t" : "type"].Value.ToLower();
                string title = _T("m_ref_{0}", refType);
                string s = node.InnerText;
                // A non-empty title attribute replaces the default title. A title starting with
                // "m_" is translated through TokenizeTranslate.
                if (node.Attributes[v2 ? "tl" : "title"] != null && !string.IsNullOrEmpty(node.Attributes[v2 ? "tl" : "title"].Value))
                {
                    title = node.Attributes[v2 ? "tl" : "title"].Value;
                    if (title.StartsWith("m_"))
                        title = AlertDetailsTools.TokenizeTranslate(title);
                }
                if (!string.IsNullOrEmpty(refType) && !string.IsNullOrEmpty(s))
                {
                    switch (refType.ToLowerInvariant())
                    {
                        // The payload must be an integer article id, because int.Parse throws
                        // otherwise. The id goes into Tag, replacing the string that
                        // CreateLinkLabel stored there, and the click handler reads it back as an
                        // int.
                        case "woco":
                            string str3 = s;
                            LinkLabel linkLabel1 = CreateLinkLabel(refType, string.Format("{0} #{1}", title, str3), str3);
                            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(OnWorldComplianceLinkClicked);
                            linkLabel1.Tag = int.Parse(str3);
                            flPnlReferences.Controls.Add(linkLabel1);
                            num += 20;
                            continue;
                        // The payload has the form "Task(key=value;...)" and is parsed by
                        // TaskElement. If it does not parse, the label is built but never added.
                        // The link is disabled when the data version differs from the local one.
                        case "get":
                            LinkLabel linkLabel2 = this.CreateLinkLabel(refType, title, s);
                            linkLabel2.Enabled = sameOrbisVersion;
                            WndAlertDetails.TaskElement elmt = null;
                            if (WndAlertDetails.TaskElement.TryParse(s, out elmt))
                            {
                                WndAlertDetails.SupportedTask task = elmt.Task;
                                if (task == WndAlertDetails.SupportedTask.GetNeighbors)
                                {
                                    // For GetNeighbors, the "rel" parameter names a relation
                                    // definition. Its plural translation key is used only when the
                                    // label text is empty.
                                    BORelationDef relationDef = BODictionary.GetRelationDef(elmt["rel"]);
                                    if (string.IsNullOrEmpty(linkLabel2.Text))
                                        linkLabel2.Text = this._T(string.Format("m_relation_{0}_p", relationDef.Name));
                                    urls.Add(linkLabel2, string.Format("{0}:{1}", refType, s));
                                    linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(lnklbl_LinkClicked);
                                }
                                else if (elmt.Task == WndAlertDetails.SupportedTask.BusinessCard)
                                {
                                    title = node.Attributes[v2 ? "tl" : "title"] != null ? node.Attributes[v2 ? "tl" : "title"].Value : this._T("m_Details");
                                    linkLabel2.Text = AlertDetailsTools.TokenizeTranslate(title);
                                    this.urls.Add(linkLabel2, string.Format("{0}:{1}", refType, s));
                                    linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbl_LinkClicked);
                                }
                                else if (elmt.Task == WndAlertDetails.SupportedTask.DirectList)
                                {
                                    title = node.Attributes[v2 ? "tl" : "title"] != null ? node.Attributes[v2 ? "tl" : "title"].Value : this._T("m_List");
                                    linkLabel2.Text = AlertDetailsTools.TokenizeTranslate(title);
                                    this.urls.Add(linkLabel2, string.Format("{0}:{1}", refType, s));
                                    linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbl_LinkClicked);
                                }
                                else
                                    TraceLog.Append(Severity.Error, "Unknown get:{0} operation", new object[1]
                  {
                    s
                  });
                                this.flPnlReferences.Controls.Add(linkLabel2);
                                num += 20;
                                continue;
                            }
                            continue;
                        case "http":
                        case "url":
                            // The payload and the title are both split on ';' and paired by
                            // position. Extra items on either side are dropped after a warning, so
                            // 3 links with 2 titles give 2 labels. Both "http" and "url" entries
                            // are stored under the "http:" prefix.
                            string url = this.FixEncoding(s);
                            string str4 = title;
                            char[] chArray1 = new char[1] { ';' };
                            StringSplitOptions splitOptions1 = StringSplitOptions.RemoveEmptyEntries;
                            string[] links = url.Split(chArray1, splitOptions1);
                            char[] chArray2 = new char[1] { ';' };
                            StringSplitOptions splitOptions2 = StringSplitOptions.RemoveEmptyEntries;
                            string[] titles = str4.Split(chArray2, splitOptions2);
                            if (links.Length != titles.Length)
                                TraceLog.Append(Severity.Warning, "Link elements count does'nt match titles count for reference fragment {0}",
                  new object[1]{ node.OuterXml });
                            int count = Math.Min(links.Length, titles.Length);
                            for (int index = 0; index < count; ++index)
                            {
                                string str5 = links[index];
                                LinkLabel linkLabel4 = this.CreateLinkLabel(refType, AlertDetailsTools.TokenizeTranslate(titles[index]), str5);
                                this.urls.Add(linkLabel4, string.Format("{0}:{1}", "http", str5));
                                linkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbl_LinkClicked);
                                this.flPnlReferences.Controls.Add(linkLabel4);
                                num += 20;
                            }
                            continue;
                        // The payload stays in Tag and becomes the parameters of a shortest-path
                        // task when clicked. Like "get", it is disabled when the data version
                        // differs.
                        case "path":
                            LinkLabel linkLabel3 = this.CreateLinkLabel(refType, title, s);
                            linkLabel3.Enabled = sameOrbisVersion;
                            linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbl_PathLinkClicked);
                            this.flPnlReferences.Controls.Add(linkLabel3);
                            num += 20;
                            continue;
                        default:
                            // These log messages read tag.PropertyDef. This method runs only after
                            // a background load, which needs a non-null tag.
                            TraceLog.Append(Severity.Error, "Illegal type {0} found in XML field {1}", refType, this.tag.PropertyDef.Name);
                            continue;
                    }
                }
                else
                    TraceLog.Append(Severity.Error, "Missing type found in XML field {0}", this.tag.PropertyDef.Name);
            }
            // The first link is not counted, so one link leaves the height unchanged. Four links
            // add 60, and fifteen links give 280, which is capped to 200.
            num -= 20;
            if (num > 0)
                this.Height += num > 200 ? 200 : num;
            this.flPnlReferences.ResumeLayout();
        }

        /// <summary>
        /// Fetches the article synchronously on the UI thread, using the id stored in Tag. Success
        /// opens it in a modal window, and any other status goes to the shared error handler.
        /// </summary>
        private void OnWorldComplianceLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int articleId = (int) (sender as LinkLabel).Tag;
            MessagingError error = null;
            Article2 article = Messaging.GetWorldComplianceArticle2(articleId, out error);
            if (error.Status == ResponseStatus.Success)
                this.DisplayWorldComplianceArticle(article);
            else
                this.ManageMessagingError(error, 0);
        }

        private void DisplayWorldComplianceArticle(Article2 article)
        {
            new WndWorldComplianceArticle(article).ShowDialog(this);
        }

        /// <summary>
        /// Decodes repeatedly while "&amp;amp;" remains, so a doubly encoded "&amp;amp;amp;"
        /// becomes "&amp;amp;" and then "&amp;". Other HTML entities are decoded on the same
        /// passes.
        /// </summary>
        private string FixEncoding(string link)
        {
            while (link.Contains("&amp;"))
                link = System.Web.HttpUtility.HtmlDecode(link);
            return link;
        }

        /// <summary>
        /// The 20-pixel left padding leaves room for the type icon. The maximum width follows the
        /// form width at creation time minus 50, and longer text is cut with an ellipsis. Tag
        /// receives the raw payload.
        /// </summary>
        private LinkLabel CreateLinkLabel(string type, string text, string url)
        {
            var linkLabel = new LinkLabel();
            linkLabel.Padding = new Padding(20, 3, 3, 3);
            linkLabel.MaximumSize = new Size(Width - 50, 25);
            linkLabel.AutoSize = true;
            linkLabel.AutoEllipsis = true;
            linkLabel.Text = text;
            linkLabel.TextAlign = ContentAlignment.MiddleLeft;
            linkLabel.Image = GetImage(type);
            linkLabel.ImageAlign = ContentAlignment.MiddleLeft;
            linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            linkLabel.Tag = url;
            return linkLabel;
        }

        /// <summary>
        /// Matches the exact lower-case type. Any other type, "woco" included, gets the generic
        /// bulb image.
        /// </summary>
        private Image GetImage(string type)
        {
            switch (type)
            {
                case "path":
                    return GeneralResources.genericgraph;
                case "get":
                    return GeneralResources.linkinfo;
                case "url":
                case "http":
                    return GeneralResources.url;
                default:
                    return GeneralResources.bulb;
            }
        }

        /// <summary>
        /// Raises a shortest-path task for the shown item, with the link's Tag payload as the task
        /// parameters. CloseSender asks the receiver to close this window.
        /// </summary>
        private void lnklbl_PathLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var taskSelectedEventArgs = new TaskSelectedEventArgs(Com.Sydevan.GET.ClientApp.FrameworkWindow.Tasks.ShortestPathGraph, new BOList(item));
            taskSelectedEventArgs.TaskParameters = (sender as Control).Tag as string;
            taskSelectedEventArgs.CloseSender = true;
            RaiseCustomTaskSelected(taskSelectedEventArgs);
        }

        /// <summary>
        /// Reads the "type:payload" string stored for the clicked label. "get:" payloads are parsed
        /// into a task, starting from the object related to the item through the tag. "http:"
        /// payloads open a web-browser task. Any other prefix is ignored.
        /// </summary>
        private void lnklbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = urls[sender as LinkLabel];
            if (url.StartsWith("get:"))
            {
                var boList = new BOList(tag.GetRelatedBO(item));
                TaskElement elmt = null;
                if (TaskElement.TryParse(url.Substring(4), out elmt))
                {
                    TaskSelectedEventArgs selectedEventArgs = null;
                    SupportedTask task = elmt.Task;
                    if (task == SupportedTask.GetNeighbors)
                    {
                        // Checks that the "role" parameter names a BORole member. Enum.Parse
                        // throws ArgumentException when it does not, so no task is raised.
                        Enum.Parse(typeof(BORole), elmt["role"]);
                        var neighborsArgs = new TaskSelectedEventArgs(Com.Sydevan.GET.ClientApp.FrameworkWindow.Tasks.RelationNeighbors, boList);
                        neighborsArgs.TaskParameters = elmt.Parameters;
                        neighborsArgs.CloseSender = true;
                        selectedEventArgs = neighborsArgs;
                    }
                    else if (task == SupportedTask.BusinessCard)
                        selectedEventArgs = CallBusinessCard(boList, elmt);
                    else if (task == SupportedTask.DirectList)
                    {
                        // The ids are de-duplicated as strings before parsing, so "5,7,5" gives
                        // [5,7] and logs a warning. A non-numeric id makes int.Parse throw.
                        var split = elmt["ids"].Split(new char[1] { ',' });
                        List<int> list = split.Distinct().Select(v => int.Parse(v)).ToList();

                        if (split.Length != list.Count)
                            TraceLog.Append(Severity.Warning, "Duplicated ids have been found in DirectList call: {0}", new object[1] { elmt["ids"] });
                        string str = elmt["type"];
                        // The "type" parameter must name a known definition. Entity definitions
                        // produce BOEntity stubs and other definitions produce BORelation stubs,
                        // each holding only its id.
                        BODef boDef = BODictionary.GetBODef(str);
                        if (boDef == null)
                            throw new ArgumentException("Illegal BO type name used");
                        var elements = new BOList();
                        foreach (int id in list)
                        {
                            BO boEntity;
                            if (boDef is BOEntityDef)
                                boEntity = new BOEntity(boDef as BOEntityDef, id);
                            else
                                boEntity = new BORelation(boDef as BORelationDef, id);
                            elements.Add(boEntity);
                        }
                        selectedEventArgs = new TaskSelectedEventArgs(Com.Sydevan.GET.ClientApp.FrameworkWindow.Tasks.DirectList, elements);
                    }
                    if (selectedEventArgs != null)
                        RaiseCustomTaskSelected(selectedEventArgs);
                }
            }
            else
            {
                // Strips the 5-character "http:" prefix, so a stored "http:" followed by a link
                // becomes the task parameter "url=" followed by that link.
                if (!url.StartsWith("http:"))
                    return;
                var taskSelectedEventArgs = new TaskSelectedEventArgs(Com.Sydevan.GET.ClientApp.FrameworkWindow.Tasks.OpenWebBrowser, (BOEntity)null);
                taskSelectedEventArgs.CloseSender = true;
                taskSelectedEventArgs.TaskParameters = String.Format("url={0}", url.Remove(0, 5));
                RaiseCustomTaskSelected(taskSelectedEventArgs);
            }
        }

        /// <summary>
        /// Builds the object list for a business-card task. Parameters containing "filter" are
        /// re-parsed: "type" picks the definition and the filter is split on '|'. An id filter
        /// builds stubs and loads their default columns. Any other filter runs a server query.
        /// Without a filter, the entry-point list is copied. It returns null when nothing was
        /// found, so the caller raises no task.
        /// </summary>
        private TaskSelectedEventArgs CallBusinessCard(BOList entrypoint, WndAlertDetails.TaskElement elmt)
        {
            BOList elements = null;
            if (elmt.Parameters.Contains("filter"))
            {
                BeginWaitCursor();
                var parameters = new Parameters(elmt.Parameters, ';', "=");
                string filter = parameters["filter"];
                BODef boDef = BODictionary.GetBODef(parameters["type"]);
                if (boDef == null)
                {
                    TraceLog.Append(Severity.Error, "Unknown BO type identified in XML: {0}", new object[1] { parameters["type"] });
                    ShowStandardError("Error when parsing XML content");
                }
                else
                {
                    BOAtomicFilterNode filterNode = null;
                    MessagingError error = null;
                    if (BOAtomicFilterNode.TryParse(boDef, filter, new char[1] { '|' }, out filterNode))
                    {
                        // A filter on the id property needs no search, because the ids are already
                        // in the filter values. Only the default columns are loaded.
                        if (filterNode.Property == BOPropertyDef.ID)
                        {
                            elements = new BOList();
                            foreach (int num in filterNode.Values)
                            {
                                BO boEntity = new BOEntity(boDef as BOEntityDef, num);
                                elements.Add(boEntity);
                            }
                            try
                            {
                                Messaging.LoadBOs(elements, UserSettings.DefaultColumnsFor(boDef.Name, null).Values);
                            }
                            catch (MessagingException ex)
                            {
                                TraceLog.Append(Severity.Error, ex);
                                ManageExceptionDialog(ex);
                            }
                            catch (Exception ex)
                            {
                                TraceLog.Append(Severity.Error, ex);
                                ManageExceptionDialog(ex);
                            }
                        }
                        else
                        {
                            var filter1 = new BOFilter(boDef, filterNode);
                            try
                            {
                                elements = Messaging.GetBOsMatchingEx(filter1, new List<BOPropertyDef>(UserSettings.DefaultColumnsFor(boDef.Name, null).Values), true, out error);
                            }
                            catch (MessagingException ex)
                            {
                                TraceLog.Append(Severity.Error, ex);
                                ManageExceptionDialog(ex);
                            }
                            catch (Exception ex)
                            {
                                TraceLog.Append(Severity.Error, ex);
                                ManageExceptionDialog(ex);
                            }
                        }
                        // The error is set only by the query branch. A non-success status is
                        // reported with its extra value.
                        if (error != null && error.Status != ResponseStatus.Success)
                            ManageMessagingError(error, error.ExtraValue);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Error, "Failed to parse filter element in XML: {0}", new object[1] { filter });
                        ShowStandardError("Error when parsing XML content");
                    }
                }
                EndWaitCursor();
            }
            else
            {
                elements = new BOList();
                elements.AddRange(entrypoint);
            }
            TaskSelectedEventArgs selectedEventArgs;
            if (elements != null && elements.Count > 0)
            {
                selectedEventArgs = new TaskSelectedEventArgs(Com.Sydevan.GET.ClientApp.FrameworkWindow.Tasks.BusinessCard, elements);
                selectedEventArgs.TaskParameters = elmt.Parameters;
                selectedEventArgs.CloseSender = true;
            }
            else
                selectedEventArgs = null;
            return selectedEventArgs;
        }

        /// <summary>
        /// Runs on the worker thread. It loads the related object with just the column property and
        /// the alert property. For numeric or link columns, the value is converted to an id and the
        /// alert XML is fetched for it. For other types, the formatted cell value itself is
        /// returned as the content.
        /// </summary>
        private void detailsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string alertDetailsXml = null;
            var columnTag = e.Argument as BOColumnTag;
            BO relatedBo = columnTag.GetRelatedBO(this.item);
            var loadedProperties = new List<BOPropertyDef>();
            loadedProperties.Add(columnTag.PropertyDef);
            loadedProperties.Add(this.AlertDetails.AlertPropertyDef);
            MessagingError error = null;
            // The same error variable is passed to LoadAlertDetails afterwards, so when that call
            // runs its status replaces the one from this load.
            Messaging.LoadBO(relatedBo, loadedProperties, out error);
            if (columnTag.PropertyDef.TypeDef.IsNumeric || columnTag.PropertyDef.TypeDef.BaseType == BOBaseTypeEnum.Link)
            {
                object index = relatedBo[columnTag.PropertyDef];
                int? nullable;
                if (index != null)
                    nullable = (int?)Convert.ChangeType(index, columnTag.PropertyDef.TypeDef.BaseCsType);
                else
                    nullable = new int?();
                int? id = nullable;
                if (id.HasValue)
                    alertDetailsXml = Messaging.LoadAlertDetails(relatedBo.Type, columnTag.PropertyDef, id.Value, out error);
                else
                    TraceLog.Append(Severity.Error, "Failed to load alert ID for {0}.{1}",
            new object[2]
                    {
            relatedBo.Type.Name,
            columnTag.PropertyDef.Name
                    });
            }
            else
                alertDetailsXml = columnTag.PropertyDef.TypeDef.FormatValue(relatedBo[columnTag.PropertyDef], Program.NumberFormat);
            e.Result = new BackgroundWorkerResults(alertDetailsXml, error);
        }

        /// <summary>
        /// The setter raises AlertDetailsChanged on every assignment, even when the value is
        /// unchanged, so the content is rebuilt each time.
        /// </summary>
        public AlertDetails AlertDetails
        {
            get
            {
                return alert;
            }
            set
            {
                alert = value;
                if (AlertDetailsChanged == null)
                    return;
                AlertDetailsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reuses the saved rectangle when it touches the working area of any screen. Otherwise it
        /// places the current client rectangle near p, then saves and persists it. The size only
        /// grows to the saved size and never shrinks below the current one. The window then opens
        /// modally.
        /// </summary>
        public void Show(Point p)
        {
            Rectangle alertPopupSizeAndPosition = UserSettings.AlertPopupSizeAndPosition;
            if (!IsVisibleOnAnyScreen(alertPopupSizeAndPosition))
            {
                alertPopupSizeAndPosition = ClientRectangle;
                Point screenLocation = GetIdealScreenLocation(p);
                alertPopupSizeAndPosition.X = screenLocation.X;
                alertPopupSizeAndPosition.Y = screenLocation.Y;
                UserSettings.AlertPopupSizeAndPosition = alertPopupSizeAndPosition;
                UserSettings.Save();
            }
            Location = alertPopupSizeAndPosition.Location;
            Size size = Size;
            if (size.Height < alertPopupSizeAndPosition.Size.Height || size.Width < alertPopupSizeAndPosition.Size.Width)
                Size = alertPopupSizeAndPosition.Size;
            base.ShowDialog();
        }

        /// <summary>
        /// Flips the window to the other side of p when it would overflow the working area. With
        /// width 640, p.X = 1500 and a working width of 1920, 2140 &gt; 1920 moves X to 1500 - 641
        /// = 859. The same check applies vertically with Height.
        /// </summary>
        private Point GetIdealScreenLocation(Point p)
        {
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            if (p.X + Width > workingArea.Width)
                p.X -= 1 + Width;
            if (p.Y + Height > workingArea.Height)
                p.Y -= 1 + Height;
            return p;
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            // Cancel lets a modal caller tell a manual close apart from a task-driven one.
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            TaskSelectedEventArgs obj;
            string neighborsParameters = string.Format("{0}\\{1}", Com.Sydevan.GET.ClientApp.FrameworkWindow.Tasks.RelationNeighbors, "relation=Beneficiary;role=Dest");
            obj = item is BOEntity ? new TaskSelectedEventArgs(neighborsParameters, (BOEntity)item) : new TaskSelectedEventArgs(neighborsParameters, (BORelation)item);
            obj.CloseSender = true;
            RaiseCustomTaskSelected(obj);
        }

        /// <summary>
        /// The first double-click widens the window by 150 and refits its location. The second
        /// narrows it by 150 and restores the saved location.
        /// </summary>
        private void ulTitle_DoubleClick(object sender, EventArgs e)
        {
            enlarged = !enlarged;
            if (enlarged)
            {
                smallLocation = base.Location;
                int num = base.Width + 150;
                base.Size = new Size(num, base.Height);
                base.Location = this.GetIdealScreenLocation(base.Location);
            }
            else
            {
                base.Size = new Size(base.Width - 150, base.Height);
                base.Location = smallLocation;
            }
        }

        /// <summary>
        /// Opens the raw text of the node behind the selected row in a value-detail dialog. The
        /// grid is disabled while that modal dialog is open.
        /// </summary>
        private void lstVwAlertValues_DoubleClick(object sender, EventArgs e)
        {
            if (lstVwAlertValues.SelectedRows.Count <= 0)
                return;
            DataGridViewRow selectedRow = lstVwAlertValues.SelectedRows[0];
            var tag = selectedRow.Tag as XmlNode;
            int num = TrackbackVersion(tag);
            // The name attribute follows the document's format, detected from the root. Without a
            // name, the translated null key is used.
            string altValueName = tag.Attributes[num == 2 ? "n" : "name"] != null ? tag.Attributes[num == 2 ? "n" : "name"].Value : _T("m_Null");
            string innerText = tag.InnerText;
            lstVwAlertValues.Enabled = false;
            var alertValueDetails = new WndAlertValueDetails(_T(altValueName), innerText);
            alertValueDetails.ShowDialog(this);
            lstVwAlertValues.Enabled = true;
        }

        /// <summary>
        /// Returns 2 only when the root "version" attribute equals "2.0", and 1 in every other
        /// case, including a missing attribute.
        /// </summary>
        private int TrackbackVersion(XmlNode node)
        {
            int num = 1;
            XmlElement documentElement = node.OwnerDocument.DocumentElement;
            if (!string.IsNullOrEmpty(documentElement.GetAttribute("version")) && documentElement.GetAttribute("version") == "2.0")
                num = 2;
            return num;
        }

        /// <summary>
        /// Clicking a new column starts ascending order. Clicking the same column again flips the
        /// direction, so repeated clicks alternate.
        /// </summary>
        private void lvTableValues_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var sortOrder = SortOrder.Ascending;
            sortOrder = this.lastSortCol2 != e.Column ? SortOrder.Ascending : (this.prevOrder2 != SortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending);
            this.prevOrder2 = sortOrder;
            this.lastSortCol2 = e.Column;
            this.lvTableValues.ListViewItemSorter = new WndAlertDetails.AlertSorter(e.Column, sortOrder);
            this.lvTableValues.Sort();
        }

        private void pbGrip_MouseDown(object sender, MouseEventArgs e)
        {
            this.windowIsResizing = true;
        }

        private void pbGrip_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.windowIsResizing)
                return;
            // The grip's top-left plus the mouse offset inside it becomes the new size. With the
            // grip at (626, 570) and the mouse at (5, 3), the size becomes 631 by 573.
            this.Size = new Size(this.pbGrip.Location.X + e.X, this.pbGrip.Location.Y + e.Y);
            this.Refresh();
        }

        private void pbGrip_MouseUp(object sender, MouseEventArgs e)
        {
            this.windowIsResizing = false;
            // Clearing the flag lets tableLayoutPanel1_Resize refit the form again.
            this.Invalidate();
        }

        /// <summary>
        /// Needs a selected row, because SelectedItems[0] throws otherwise. Builds a map from
        /// translated header text to cell text and skips headers that translate to empty. Two
        /// headers with the same translated text make Add throw.
        /// </summary>
        private void lvTableValues_DoubleClick(object sender, EventArgs e)
        {
            var stringList = new Dictionary<string, string>();
            ListViewItem selectedItem = this.lvTableValues.SelectedItems[0];
            this.lvTableValues.Enabled = false;
            foreach (ColumnHeader column in this.lvTableValues.Columns)
            {
                string text = this._T(column.Text);
                if (!string.IsNullOrEmpty(text))
                {
                    int index = column.Index;
                    stringList.Add(text, selectedItem.SubItems[index].Text);
                }
            }
            new WndAlertValueDetails(stringList).ShowDialog();
            this.lvTableValues.Enabled = true;
        }

        /// <summary>
        /// Sets each column to the widest of its header and cell texts plus 10. It then sets the
        /// height to the first maxRow row heights plus the header text height plus 50. For example,
        /// ten rows of 17 with a 13-pixel header give 170 + 13 + 10 = 193, then 233.
        /// </summary>
        private static void ResizeListViewColumns(ListView lv, int? maxRow)
        {
            var graphics = lv.CreateGraphics();
            var font = lv.Font;
            for (int index1 = 0; index1 < lv.Columns.Count; ++index1)
            {
                float a = -1f;
                SizeF sizeF1 = graphics.MeasureString(lv.Columns[index1].Text, font);
                float val1_1 = sizeF1.Width + 10f;
                float val1_2 = Math.Max(a, val1_1);
                for (int index2 = 0; index2 < lv.Items.Count; ++index2)
                {
                    ListViewItem.ListViewSubItem subItem = lv.Items[index2].SubItems[index1];
                    SizeF sizeF2 = graphics.MeasureString(subItem.Text, font);
                    float val1_3 = sizeF2.Width + 10f;
                    val1_2 = Math.Max(val1_2, val1_3);
                }
                lv.Columns[index1].Width = (int)val1_2;
            }
            float num1 = 0.0f;
            int num2 = lv.Items.Count;
            if (maxRow.HasValue)
                num2 = Math.Min(lv.Items.Count, maxRow.Value);
            for (int index = 0; index < num2; ++index)
                num1 += lv.Items[index].GetBounds(ItemBoundsPortion.Entire).Height;
            SizeF sizeF3 = graphics.MeasureString(lv.Columns[0].Text, font);
            double num3 = (double)num1 + (double)sizeF3.Height + 10.0;
            lv.Height = (int)num3 + 40;
        }

        /// <summary>
        /// Parses the XML without resolving external resources, translates every "m_" token in text
        /// and attribute values, and returns the serialised result.
        /// </summary>
        public static string ApplyTranslationsOnAlertDetails(string xmlcontent)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlcontent);
            WndAlertDetails.ApplyTranslationOnXmlNode(xmlDocument.DocumentElement);
            return xmlDocument.OuterXml;
        }

        private static void ApplyTranslationOnXmlNode(XmlElement node)
        {
            // When the first child is text, the whole InnerText is replaced by its translation,
            // which also replaces any mixed child elements. Otherwise the method recurses into
            // child elements only.
            if (node.HasChildNodes && node.FirstChild.NodeType == XmlNodeType.Text)
            {
                node.InnerText = WndAlertDetails.TranslateString(node.InnerText);
            }
            else
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    var xmlElement = childNode as XmlElement;
                    if (xmlElement != null)
                        WndAlertDetails.ApplyTranslationOnXmlNode(xmlElement);
                }
            }
            if (!node.HasAttributes)
                return;
            // Attributes are translated on every element, whether or not its text was translated.
            foreach (XmlAttribute attribute in node.Attributes)
            {
                attribute.Value = WndAlertDetails.TranslateString(attribute.Value);
            }
        }

        /// <summary>
        /// Splits on ';', translates each segment starting with "m_", and joins the segments back
        /// with ';'. For example, "m_a;5;m_b" keeps 5 and its position. Empty segments survive the
        /// round trip.
        /// </summary>
        private static string TranslateString(string totranslate)
        {
            var stringList = new List<string>();
            if (totranslate.Contains(";"))
                stringList.AddRange(totranslate.Split(new char[1] { ';' }));
            else
                stringList.Add(totranslate);
            for (int index = 0; index < stringList.Count; ++index)
            {
                if (stringList[index].StartsWith("m_"))
                    stringList[index] = TranslationDictionary.TranslateKey(stringList[index]);
            }
            return string.Join(";", stringList);
        }

        private bool IsVisibleOnAnyScreen(Rectangle rect)
        {
            // An empty rectangle, the unsaved state, counts as not visible, so Show computes a
            // fresh location.
            if (rect == Rectangle.Empty)
                return false;
            foreach (Screen allScreen in Screen.AllScreens)
            {
                if (allScreen.WorkingArea.IntersectsWith(rect))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Persists the position and size on every close, whichever path caused it, so the next
        /// Show reopens in the same place.
        /// </summary>
        private void WndAlertDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            Point location = base.Location;
            var rectangle = new Rectangle(location.X, base.Location.Y, base.Size.Width, base.Size.Height);
            UserSettings.AlertPopupSizeAndPosition = rectangle;
            UserSettings.Save();
        }

        /// <summary>
        /// Fits the form to the auto-sized panel plus fixed margins of 26 and 48, except while the
        /// user drags the grip.
        /// </summary>
        private void tableLayoutPanel1_Resize(object sender, EventArgs e)
        {
            if (windowIsResizing)
                return;
            base.Width = tableLayoutPanel1.Width + 26;
            base.Height = tableLayoutPanel1.Height + 48;
            Refresh();
        }

        private void WndAlertDetails_Paint(object sender, PaintEventArgs e)
        {
            var clientRectangle = ClientRectangle;
            // The form has no system border, so a one-pixel black frame is drawn around the client
            // area.
            ControlPaint.DrawBorder(e.Graphics, clientRectangle, Color.Black, ButtonBorderStyle.Solid);
        }

        private void WndAlertDetails_Resize(object sender, EventArgs e)
        {
            // Keeps the grip 1 pixel inside the bottom-right corner after every resize.
            this.pbGrip.Top = this.Height - this.pbGrip.Height - 1;
            this.pbGrip.Left = this.Width - this.pbGrip.Width - 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the table rows in order: description, value grid, cut-off notice, value table,
        /// reference title, links, score and the HTML panel. Rows hidden later collapse, because
        /// every row style is auto-sized.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var gridViewCellStyle1 = new DataGridViewCellStyle();
            var gridViewCellStyle2 = new DataGridViewCellStyle();
            lstVwAlertValues = new DataGridView();
            colText = new DataGridViewTextBoxColumn();
            colValue = new DataGridViewTextBoxColumn();
            hdAlertName = new ColumnHeader();
            hdAlertValue = new ColumnHeader();
            lvTableValues = new ListView();
            flPnlReferences = new FlowLayoutPanel();
            lblAlertDesc = new Label();
            ulTitle = new ULabel(components);
            pbClose = new PictureBox();
            pbGrip = new PictureBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            labelTotal = new Label();
            lblRefTitle = new Label();
            radCollapsiblePanelHtmlDescription = new Telerik.WinControls.UI.RadCollapsiblePanel();
            webBrowser1 = new WebBrowser();
            lblCutOff = new Label();
            ((System.ComponentModel.ISupportInitialize)lstVwAlertValues).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbClose).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbGrip).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radCollapsiblePanelHtmlDescription).BeginInit();
            radCollapsiblePanelHtmlDescription.PanelContainer.SuspendLayout();
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).SuspendLayout();
            this.SuspendLayout();
            // 
            // lstVwAlertValues
            // 
            lstVwAlertValues.AllowUserToAddRows = false;
            lstVwAlertValues.AllowUserToDeleteRows = false;
            lstVwAlertValues.AllowUserToResizeRows = false;
            lstVwAlertValues.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            lstVwAlertValues.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            lstVwAlertValues.BackgroundColor = System.Drawing.SystemColors.Window;
						lstVwAlertValues.CellBorderStyle = DataGridViewCellBorderStyle.None;
            lstVwAlertValues.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            lstVwAlertValues.ColumnHeadersHeight = 21;
            lstVwAlertValues.Columns.AddRange(new DataGridViewColumn[] {
            this.colText,
            this.colValue});
            lstVwAlertValues.Dock = DockStyle.Fill;
            lstVwAlertValues.Location = new System.Drawing.Point(3, 147);
            lstVwAlertValues.MultiSelect = false;
            lstVwAlertValues.Name = "lstVwAlertValues";
            lstVwAlertValues.ReadOnly = true;
            lstVwAlertValues.RowHeadersVisible = false;
            lstVwAlertValues.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            lstVwAlertValues.ShowCellErrors = false;
            lstVwAlertValues.ShowEditingIcon = false;
            lstVwAlertValues.ShowRowErrors = false;
            lstVwAlertValues.Size = new System.Drawing.Size(608, 180);
            lstVwAlertValues.TabIndex = 3;
            lstVwAlertValues.Visible = false;
            lstVwAlertValues.DoubleClick += new EventHandler(lstVwAlertValues_DoubleClick);
            // 
            // colText
            // 
            this.colText.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            gridViewCellStyle1.WrapMode = DataGridViewTriState.False;
						this.colText.DefaultCellStyle = gridViewCellStyle1;
            this.colText.FillWeight = 220F;
            this.colText.Frozen = true;
            this.colText.HeaderText = "m_Alert";
            this.colText.MinimumWidth = 220;
            this.colText.Name = "colText";
            this.colText.ReadOnly = true;
            this.colText.Width = 220;
            // 
            // colValue
            // 
            gridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            gridViewCellStyle2.WrapMode = DataGridViewTriState.True;
						this.colValue.DefaultCellStyle = gridViewCellStyle2;
            this.colValue.FillWeight = 240F;
            this.colValue.HeaderText = "m_Value";
            this.colValue.MinimumWidth = 240;
            this.colValue.Name = "colValue";
            this.colValue.ReadOnly = true;
            this.colValue.Width = 240;
            // 
            // lvTableValues
            // 
            lvTableValues.BackColor = System.Drawing.SystemColors.Window;
            lvTableValues.Dock = DockStyle.Fill;
            lvTableValues.FullRowSelect = true;
            lvTableValues.Location = new System.Drawing.Point(3, 353);
            lvTableValues.MultiSelect = false;
            lvTableValues.Name = "lvTableValues";
            lvTableValues.Size = new System.Drawing.Size(608, 180);
            lvTableValues.TabIndex = 4;
            lvTableValues.UseCompatibleStateImageBehavior = false;
            lvTableValues.View = View.Details;
            lvTableValues.ColumnClick += new ColumnClickEventHandler(lvTableValues_ColumnClick);
            lvTableValues.DoubleClick += new EventHandler(lvTableValues_DoubleClick);
            // 
            // flPnlReferences
            // 
            flPnlReferences.AutoScroll = true;
						flPnlReferences.BorderStyle = BorderStyle.FixedSingle;
            flPnlReferences.Dock = DockStyle.Fill;
            flPnlReferences.FlowDirection = FlowDirection.TopDown;
            flPnlReferences.Location = new System.Drawing.Point(3, 569);
            flPnlReferences.Name = "flPnlReferences";
            flPnlReferences.Size = new System.Drawing.Size(608, 1);
            flPnlReferences.TabIndex = 5;
            flPnlReferences.WrapContents = false;
            // 
            // lblAlertDesc
            // 
            lblAlertDesc.BackColor = System.Drawing.SystemColors.Control;
            lblAlertDesc.Dock = DockStyle.Fill;
            lblAlertDesc.Location = new System.Drawing.Point(3, 0);
            lblAlertDesc.Name = "lblAlertDesc";
            lblAlertDesc.Padding = new Padding(2);
            lblAlertDesc.Size = new System.Drawing.Size(608, 144);
            lblAlertDesc.TabIndex = 2;
            lblAlertDesc.Text = "[alert description]";
            // 
            // ulTitle
            // 
            ulTitle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            ulTitle.AutoEllipsis = true;
            ulTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ulTitle.ForeColor = System.Drawing.Color.SteelBlue;
            ulTitle.Location = new System.Drawing.Point(9, 9);
            ulTitle.Name = "ulTitle";
            ulTitle.Size = new System.Drawing.Size(596, 15);
            ulTitle.TabIndex = 1;
            ulTitle.Text = "lblTitle";
            ulTitle.DoubleClick += new EventHandler(ulTitle_DoubleClick);
            // 
            // pbClose
            // 
            pbClose.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            pbClose.Image = GeneralResources.button_close;
            pbClose.Location = new System.Drawing.Point(616, 5);
            pbClose.Name = "pbClose";
            pbClose.Size = new System.Drawing.Size(17, 17);
            pbClose.TabIndex = 0;
            pbClose.TabStop = false;
            pbClose.Click += new EventHandler(pbClose_Click);
            // 
            // pbGrip
            // 
            pbGrip.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            pbGrip.Image = GeneralResources.grip;
            pbGrip.Location = new System.Drawing.Point(626, 570);
            pbGrip.Margin = new Padding(0);
            pbGrip.Name = "pbGrip";
            pbGrip.Size = new System.Drawing.Size(14, 14);
            pbGrip.TabIndex = 7;
            pbGrip.TabStop = false;
            pbGrip.MouseDown += new MouseEventHandler(pbGrip_MouseDown);
            pbGrip.MouseMove += new MouseEventHandler(pbGrip_MouseMove);
            pbGrip.MouseUp += new MouseEventHandler(pbGrip_MouseUp);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom);
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.Controls.Add(labelTotal, 0, 6);
            tableLayoutPanel1.Controls.Add(lvTableValues, 0, 3);
            tableLayoutPanel1.Controls.Add(lstVwAlertValues, 0, 1);
            tableLayoutPanel1.Controls.Add(flPnlReferences, 0, 5);
            tableLayoutPanel1.Controls.Add(lblRefTitle, 0, 4);
            tableLayoutPanel1.Controls.Add(radCollapsiblePanelHtmlDescription, 0, 7);
            tableLayoutPanel1.Controls.Add(lblAlertDesc, 0, 0);
            tableLayoutPanel1.Controls.Add(lblCutOff, 0, 2);
            tableLayoutPanel1.Location = new System.Drawing.Point(12, 37);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 8;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(614, 639);
            tableLayoutPanel1.TabIndex = 5;
            tableLayoutPanel1.Resize += new EventHandler(tableLayoutPanel1_Resize);
            // 
            // labelTotal
            // 
            labelTotal.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            labelTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTotal.ForeColor = System.Drawing.Color.SteelBlue;
            labelTotal.Location = new System.Drawing.Point(3, 573);
            labelTotal.MinimumSize = new System.Drawing.Size(10, 30);
            labelTotal.Name = "labelTotal";
            labelTotal.Padding = new Padding(2);
            labelTotal.Size = new System.Drawing.Size(608, 30);
            labelTotal.TabIndex = 9;
            labelTotal.Text = "[total score]";
            labelTotal.TextAlign = ContentAlignment.MiddleRight;
            labelTotal.Visible = false;
            labelTotal.Paint += new PaintEventHandler(labelTotal_Paint);
            // 
            // lblRefTitle
            // 
            lblRefTitle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lblRefTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblRefTitle.Location = new System.Drawing.Point(3, 536);
            lblRefTitle.MinimumSize = new System.Drawing.Size(10, 30);
            lblRefTitle.Name = "lblRefTitle";
            lblRefTitle.Size = new System.Drawing.Size(608, 30);
            lblRefTitle.TabIndex = 0;
            lblRefTitle.Text = "m_References";
            lblRefTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // radCollapsiblePanelHtmlDescription
            // 
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).BackColor = System.Drawing.SystemColors.ControlLightLight;
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).Dock = DockStyle.Fill;
            radCollapsiblePanelHtmlDescription.HeaderText = "m_AlertDescription";
            radCollapsiblePanelHtmlDescription.IsExpanded = false;
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).Location = new System.Drawing.Point(3, 606);
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).MinimumSize = new System.Drawing.Size(100, 30);
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).Name = "radCollapsiblePanelHtmlDescription";
            radCollapsiblePanelHtmlDescription.OwnerBoundsCache = new System.Drawing.Rectangle(3, 606, 608, 282);
            // 
            // radCollapsiblePanelHtmlDescription.PanelContainer
            // 
            radCollapsiblePanelHtmlDescription.PanelContainer.Controls.Add(webBrowser1);
            radCollapsiblePanelHtmlDescription.PanelContainer.Size = new System.Drawing.Size(0, 0);
            ((Telerik.WinControls.RadControl)radCollapsiblePanelHtmlDescription).RootElement.ControlBounds = new System.Drawing.Rectangle(3, 606, 150, 200);
            ((Telerik.WinControls.RadElement)((Telerik.WinControls.RadControl)radCollapsiblePanelHtmlDescription).RootElement).MinSize = new System.Drawing.Size(100, 30);
            radCollapsiblePanelHtmlDescription.ShowHeaderLine = false;
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).Size = new System.Drawing.Size(608, 30);
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).TabIndex = 2;
            // 
            // webBrowser1
            // 
            webBrowser1.AllowNavigation = false;
            webBrowser1.AllowWebBrowserDrop = false;
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Location = new System.Drawing.Point(0, 0);
            webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new System.Drawing.Size(20, 20);
            webBrowser1.TabIndex = 10;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // lblCutOff
            // 
            lblCutOff.Dock = DockStyle.Fill;
            lblCutOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCutOff.ForeColor = System.Drawing.Color.Red;
            lblCutOff.Location = new System.Drawing.Point(3, 330);
            lblCutOff.Name = "lblCutOff";
            lblCutOff.Size = new System.Drawing.Size(608, 20);
            lblCutOff.TabIndex = 10;
            lblCutOff.Text = "m_CutoffMessage";
            lblCutOff.TextAlign = ContentAlignment.BottomRight;
            lblCutOff.Visible = false;
            // 
            // WndAlertDetails
            // 
						AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    				AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(640, 584);
            Controls.Add(pbGrip);
            Controls.Add(pbClose);
            Controls.Add(ulTitle);
            Controls.Add(tableLayoutPanel1);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(640, 150);
            Name = "WndAlertDetails";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.Manual;
            TabText = "WndAlertDetails";
            Text = "WndAlertDetails";
            FormClosing += new FormClosingEventHandler(WndAlertDetails_FormClosing);
            Paint += new PaintEventHandler(WndAlertDetails_Paint);
            Resize += new EventHandler(WndAlertDetails_Resize);
            ((System.ComponentModel.ISupportInitialize)lstVwAlertValues).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbClose).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbGrip).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            radCollapsiblePanelHtmlDescription.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)radCollapsiblePanelHtmlDescription).EndInit();
            ((System.Windows.Forms.Control)radCollapsiblePanelHtmlDescription).ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Carries the XML content and the messaging status from the worker thread to the
        /// completion handler through e.Result.
        /// </summary>
        private class BackgroundWorkerResults
        {
            public BackgroundWorkerResults(string xmlContent, MessagingError err)
            {
                Error = err;
                XmlContent = xmlContent;
            }

            public MessagingError Error { get; set; }
            public string XmlContent { get; set; }
        }

        /// <summary>
        /// Task names in "get" payloads are matched against these members. None marks an expression
        /// that is not recognised.
        /// </summary>
        private enum SupportedTask
        {
            None,
            GetNeighbors,
            BusinessCard,
            DirectList,
        }

        /// <summary>
        /// Holds a task and its key=value parameters parsed from an expression of the form
        /// "Name(k=v;...)".
        /// </summary>
        private sealed class TaskElement
        {
            private WndAlertDetails.SupportedTask task;
            private Parameters parms;

            private TaskElement()
            {
                this.task = WndAlertDetails.SupportedTask.None;
                this.parms = null;
            }

            private TaskElement(WndAlertDetails.SupportedTask task, Parameters parms)
              : this()
            {
                this.task = task;
                this.parms = parms;
            }

            public WndAlertDetails.SupportedTask Task
            {
                get
                {
                    return this.task;
                }
            }

            /// <summary>
            /// Passes the key straight to the parsed parameters.
            /// </summary>
            public string this[string key]
            {
                get
                {
                    return this.parms[key];
                }
            }

            /// <summary>
            /// Serialises the parameters back to text. Callers pass this string on as
            /// TaskParameters.
            /// </summary>
            public string Parameters
            {
                get
                {
                    return parms.ToString();
                }
            }

            /// <summary>
            /// Needs both '(' and ')'. The task name is the text before the first '(' and the
            /// parameters lie between it and the first ')'. For example,
            /// "BusinessCard(type=X;filter=ID|1)" gives BusinessCard and "type=X;filter=ID|1".
            /// Enum.Parse is case-sensitive here, and names it cannot parse leave None, which is
            /// rejected.
            /// </summary>
            public static bool TryParse(string taskExpr, out WndAlertDetails.TaskElement elmt)
            {
                if (!taskExpr.Contains("(") || !taskExpr.Contains(")"))
                {
                    elmt = null;
                    return false;
                }
                int num1 = taskExpr.IndexOf("(") + 1;
                int num2 = taskExpr.IndexOf(")");
                string taskName = taskExpr.Substring(0, num1 - 1);
                var supportedTask = WndAlertDetails.SupportedTask.None;
                try
                {
                    supportedTask = (WndAlertDetails.SupportedTask)Enum.Parse(typeof(WndAlertDetails.SupportedTask), taskName);
                }
                catch (ArgumentException)
                {
                }
                if (supportedTask == WndAlertDetails.SupportedTask.None)
                {
                    elmt = null;
                    return false;
                }
                string source = taskExpr.Substring(num1, num2 - num1);
                Parameters parameters = new Parameters(source, ';', "=");
                if (parameters == null)
                {
                    elmt = null;
                    return false;
                }
                else
                {
                    elmt = new WndAlertDetails.TaskElement(supportedTask, parameters);
                    return true;
                }
            }

            public static WndAlertDetails.TaskElement Parse(string taskExpr)
            {
                WndAlertDetails.TaskElement elmt = null;
                if (!WndAlertDetails.TaskElement.TryParse(taskExpr, out elmt))
                    throw new ArgumentException();
                return elmt;
            }
        }

        /// <summary>
        /// Compares the two rows' sub-item texts in one column. When both parse as doubles they are
        /// compared as numbers, so "9" comes before "10". Otherwise they are compared as
        /// case-insensitive invariant strings. Descending order negates the result.
        /// </summary>
        private class AlertSorter : System.Collections.IComparer
        {
            private SortOrder order = SortOrder.Ascending;
            private int colidx;

            public AlertSorter(int colidx, SortOrder order)
            {
                this.colidx = colidx;
                this.order = order;
            }

            public int Compare(object x, object y)
            {
                ListViewItem listViewItem1 = x as ListViewItem;
                ListViewItem listViewItem2 = y as ListViewItem;
                string text1 = listViewItem1.SubItems[this.colidx].Text;
                string text2 = listViewItem2.SubItems[this.colidx].Text;
                double result1;
                double result2;
                if (double.TryParse(text1, out result1) && double.TryParse(text2, out result2))
                    return Math.Sign(result1 - result2) * (this.order == SortOrder.Ascending ? 1 : -1);
                return string.Compare(text1, text2, StringComparison.InvariantCultureIgnoreCase) * (this.order == SortOrder.Ascending ? 1 : -1);
            }
        }
    }
}
