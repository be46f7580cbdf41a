using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ExportLayer;

namespace Com.Sydevan.GET.ClientApp.Export
{
    /// <summary>
    /// This class allows the export of a BO (business object) list to a plain text file
    /// </summary>
    internal sealed class TextExporter: IExporter
    {
        private BOList items;
        private ExportTypeEnum type = ExportTypeEnum.List;
        private static readonly ExportTypeEnum[] types = new ExportTypeEnum[] { ExportTypeEnum.List, ExportTypeEnum.GenericTable };
        private Exception lasterror = null;
        private ITranslator translator = null;
        private IEnumerable<BOPropertyDef> main = null;
        private IEnumerable<BOPropertyDef> source = null;
        private IEnumerable<BOPropertyDef> dest = null;
        private TextExporterParams parms = new TextExporterParams();

        /// <summary>
        /// Raised when the export operation has finished
        /// </summary>
        public event EventHandler ExportDone;

        /// <summary>
        /// Raised when the progress of the export operation changes
        /// </summary>
        public event EventHandler<ProgressEventArgs> ExportProgressChanged;

        /// <summary>
        /// Returns the name of this export module
        /// </summary>
        public String Name
        {
            get
            {
                return ((translator != null)
                        ? translator._T("m_ExportModule_Text")
                        : "Simple Text Export");
            }
        }

        /// <summary>
        /// Gets the supported file extension
        /// </summary>
        public String FileExtension
        {
            get { return "txt"; }
        }

        /// <summary>
        /// File description
        /// </summary>
        public String FileDescription
        {
            get { return "Text file"; }
        }

        /// <summary>
        /// Returns the predefined export format
        /// </summary>
        public short ExportFormat
        {
            get { return (short)ExportFormatEnum.TextFile; }
        }

        /// <summary>
        /// This exporter can export lists or tables
        /// </summary>
        public ExportTypeEnum[] AllowedExportTypes
        {
            get { return types; }
        }

        /// <summary>
        /// Gets or sets the export type
        /// </summary>
        public ExportTypeEnum ExportType
        {
            get { return type; }
            set
            {
                // Only List and GenericTable are accepted, even though AllowHybridExportForType
                // also answers for HierarchicalList.
                if (!new List<ExportTypeEnum>(types).Any(t => t == value))
                {
                    throw new ArgumentException("Illegal export type");
                }
                type = value;
            }
        }

        /// <summary>
        /// This exporter supports hybrid export
        /// </summary>
        public Boolean AllowHybridExport
        {
            get { return true; }
        }

        /// <summary>
        /// This exporter does only allow hybrid export for lists
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Boolean AllowHybridExportForType(ExportTypeEnum type)
        {
            switch (type)
            {
                case ExportTypeEnum.List:
                    return true;

                case ExportTypeEnum.HierarchicalList:
                    return true;

                case ExportTypeEnum.GenericTable:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets the items comprising the business information to export
        /// </summary>
        /// <param name="items">business object hierarchy as list</param>
        /// <param name="main">list of properties from the main collection to include</param>
        /// <param name="source">list of properties from the source collection to include</param>
        /// <param name="dest">list of properties from the destination collection to include</param>
        public void SetItems(BOList items, 
            IEnumerable<BOPropertyDef> main, 
            IEnumerable<BOPropertyDef> source, 
            IEnumerable<BOPropertyDef> dest)
        {
            // Items are stored before the null checks, so a failed call still replaces the
            // previous list.
            this.items = items;
            if (main == null)
            {
                throw new ArgumentNullException("main");
            }
            // Relation lists need property lists for both ends because every relation also writes
            // its source and destination entities.
            if (items.Status == BOListTypeEnum.RelationList)
            {
                if (source == null) 
                { 
                    throw new ArgumentNullException("source"); 
                }
                if (dest == null)
                {
                    throw new ArgumentNullException("dest");
                }
            }
            //else Hierarchical list - entities

            this.main = main;
            this.source = source;
            this.dest = dest;
        }

        /// <summary>
        /// Starts the export operation
        /// </summary>
        /// <param name="path">non-qualified path to export to</param>
        public void Export(String path)
        {
            // The comparison is against "txt" without a dot, so any extension returned by
            // GetExtension, which includes the dot, leads to the extension being replaced.
            if (Path.GetExtension(path).ToLower() != FileExtension)
            {
                path = Path.ChangeExtension(path, FileExtension);
            }
            // FileMode.Create truncates an existing file; the stream is not closed if Export
            // throws.
            Stream stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            Export(stream);
            stream.Close();
        }

        /// <summary>
        /// Exports the items to a writable stream
        /// </summary>
        /// <param name="stream">The stream to export to</param>
        public void Export(Stream stream)
        {
            Export(stream, null);
        }

        public void ExportTable(Stream stream, BackgroundWorker bw)
        {
            // A non-writable stream is only rejected when running synchronously; in the background
            // it fails later when the writer flushes.
            if (!stream.CanWrite && (null == bw))
            {
                throw new ArgumentException("Stream must be writable");
            }
            // Writing always starts at the beginning of the stream; existing content past the
            // written length is not truncated here.
            if (stream.Position != 0)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            //Obtain a writer for the current stream
            TextWriter writer = new StreamWriter(stream);

            //estimate the total number of steps
            Int32 total = items.Count * 2; //Serialization + WriteFormatted + calcul
            Int32 currstep = 0;

            //first, compute max-length columns
            Int32 cols, lines;
            // The column count comes from the main property list, which also fills the cells.
            cols = main.Count(); //number of columns
            lines = items.Count + 1; //+header
            // Columns first, rows second; row 0 holds the translated header names and row n+1
            // holds the item at position n.
            string[,] vals = new String[cols, lines];
            Int32[] maxLen = new Int32[cols];
            // New Int32 arrays are already zero; each width starts at the header length and only
            // grows.
            maxLen.Initialize();

            //all the header fields
            Int32 col = 0;
            foreach (var p in main)
            {
                vals[col, 0] = _T(String.Format("m_property_{0}", p.Name));
                maxLen[col] = vals[col, 0].Length;
                col++;
            }

            //all the BO fields
            foreach (BO bo in items)
            {
                col = 0;
                foreach (var v in main)
                {
                    String cellText;
                    if (!bo.HasPropertyValue(v.Name))
                    {
                        // "?" marks a property the object does not carry at all, while "-" marks
                        // one that is present but null.
                        cellText = "?";
                    }
                    else 
                    {
                        if (bo.Properties[v.Name] == null)
                            cellText = "-";
                        else if (v.TypeDef.IsEnum)
                        {
                            if (parms.EnableTranslations)
                                cellText = _T(v.TypeDef.FormatValue(bo.Properties[v.Name], parms.NumberFormat));
                            else
                                cellText = v.TypeDef.Enumeration.KeyForValue((Int32)bo.Properties[v.Name]);
                        }
                        else
                        {
                            // With property definitions on the object, its own type definition
                            // formats the value with the configured number format; otherwise the
                            // raw ToString result is used.
                            if (bo.Properties.PropertyDefs != null)
                                cellText = _T(bo.Properties.PropertyDefs[v.Name].TypeDef.FormatValue(bo.Properties[v.Name], parms.NumberFormat).ToString());
                            else
                                cellText = bo.Properties[v.Name].ToString();
                        }
                    }
                    if (cellText.Length > maxLen[col])
                    {
                        maxLen[col] = cellText.Length;
                    }
                    vals[col, currstep+1] = cellText;
                    col++;
                }
                if (bw != null)
                {
                    // Progress is computed before currstep is incremented, so the data loop
                    // reports 0 up to just under 50 percent, and the write loop continues from
                    // there.
                    bw.ReportProgress((100 * currstep) / total);
                }
                currstep++;
             }//foreach

            //row of + and - which separate the columns
            StringBuilder sb = new StringBuilder();
            sb.Append("+");
            for (int c = 0; c < maxLen.Length; c++)
            {
                // Each column gets two extra dashes for the leading and trailing space around the
                // padded cell. Example: widths 3 and 5 give "+-----+-------+".
                sb.Append(new String('-', 2 + maxLen[c]));
                sb.Append("+");
            }

            //write it down
            String plus = sb.ToString();
            sb.Remove(0, sb.Length);
            writer.WriteLine(plus);

            for(int l = 0; l < lines; l++)
            {
                sb.Append("| ");
                for (int c = 0; c < cols; c++)
                {
                    sb.Append(vals[c, l]);

                    // Null cells are padded as if empty so every column lines up with its border.
                    int tempLen = (string.IsNullOrEmpty(vals[c, l])) ? 0 : vals[c, l].Length;
                    sb.Append(new String(' ', maxLen[c] - tempLen));
                    
                    sb.Append(" |");

                    // The space after an inner " |" becomes the leading space of the next cell, so
                    // it is only added between columns.
                    if (c < cols - 1)
                        sb.Append(" ");
                }

                writer.WriteLine(sb.ToString());
                // The border line is repeated after every row, including the header, so each row
                // sits in its own box.
                writer.WriteLine(plus);
                sb.Remove(0, sb.Length);
                if (bw != null && total > 0)
                {
                    bw.ReportProgress((100 * currstep) / total);
                }
                currstep++;
            }
            writer.Flush();
        }//ExportTable

        /// <summary>
        /// Exports the items to a writable stream
        /// </summary>
        /// <param name="stream">The stream to export to</param>
        /// <param name="bw">The backgroundworker performing the export job (if any)</param>
        public void Export(Stream stream, BackgroundWorker bw)
        {
            // Any other export type writes nothing and raises no error.
            if (type == ExportTypeEnum.List)
            {
                ExportList(stream, bw);
                return;
            }
            else if (type == ExportTypeEnum.GenericTable)
            {
                ExportTable(stream, bw);
                return;
            }
        }

        /// <summary>
        /// Exports the items to a writable stream
        /// </summary>
        /// <param name="stream">The stream to export to</param>
        /// <param name="bw">The backgroundworker performing the export job (if any)</param>
        public void ExportList(Stream stream, BackgroundWorker bw)
        {
            if (!stream.CanWrite && (null == bw))
            {
                throw new ArgumentException("Stream must be writable");
            }
            if (stream.Position != 0)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }
            
            //Obtain a writer for the current stream
            TextWriter writer = new StreamWriter(stream, Encoding.UTF8);

            //estimate the total number of steps
            Int32 total = items.Count;
            
            //Set up the title, header, footer and date
            String title;
            if ((parms.Title != null) && (parms.Title != String.Empty))
            {
                title = parms.Title;
            }
            else
            {
                title = "GET Text Export File";
            }
            if (parms.IncludeDate)
            {
                // DateTime.Now uses the current culture's default format.
                title += String.Format(" - {0}", DateTime.Now.ToString());
            }

            //Title and header
            writer.WriteLine(title);
            // The underline matches the full title, including the appended date.
            writer.WriteLine(new string('=',title.Length));
            writer.WriteLine();
            if (parms.Header != String.Empty)
            {
                writer.WriteLine(parms.Header);
                writer.WriteLine();
            }

            Int32 current = 0;
            //Write items
            foreach (BO elmt in items)
            {
                WriteItem(writer, elmt);
                current++;
                if (bw != null)
                {
                    // Progress is reported after each item, so the last item reports exactly 100.
                    // An empty list writes no items and never divides by zero.
                    bw.ReportProgress((100 * current) / total);
                }
            }

            //Footer
            if (parms.Footer != String.Empty)
            {
                writer.WriteLine();
                writer.WriteLine(parms.Footer);
            }

            //flush
            writer.Flush();
        }//ExportList

        /// <summary>
        /// Client side formatting of the business info - element
        /// </summary>
        /// <param name="elmt"></param>
        private void WriteItem(TextWriter wr, BO elmt)
        {
            if (elmt == null)
            {
                return;
            }
            // Anything that is not an entity is treated as a relation; the as cast yields null for
            // other types.
            if (elmt is BOEntity)
            {
                WriteEntity(wr, elmt as BOEntity, false, main);
            }
            else
            {
                WriteRelation(wr, elmt as BORelation);
            }
        }//WriteItem

        private void WriteRelation(TextWriter wr, BORelation relation)
        {
            // The header line reads "TypeName (SrcRole: source -> DestRole: destination)".
            wr.WriteLine(String.Format("{0} ({1} -> {2})",
                    relation.TypeName,
                    String.Format("{0}: {1}",(relation.Type as BORelationDef).SrcRole,relation.SourceEntity.DisplayName),
                    String.Format("{0}: {1}",(relation.Type as BORelationDef).DestRole,relation.DestEntity.DisplayName)));

            //Properties
            WriteBO(wr, relation, false, main);

            //Source
            WriteEntity(wr, relation.SourceEntity, true, source);

            //Destination
            WriteEntity(wr, relation.DestEntity, true, dest);
        }//WriteRelation

        private void WriteEntity(TextWriter wr, BOEntity entity, Boolean tabbed, IEnumerable<BOPropertyDef> properties)
        {
            // An ID of -1 marks an entity with nothing to write, so its heading and body are
            // skipped entirely.
            if (entity.ID != -1)
            {
                wr.WriteLine(entity.DisplayName);
                wr.WriteLine(new String('-', entity.DisplayName.Length));
                wr.WriteLine();
                WriteBO(wr, entity, tabbed, properties);
            }
        }//WriteEntity

        private void WriteBO(TextWriter wr, BO obj, Boolean tabbed, IEnumerable<BOPropertyDef> properties)
        {
            // The same -1 rule applies to relations and entities reaching here directly, so no
            // Type or ID lines are written for them.
            if (obj.ID == -1) { return; }
            BODef type = obj.Type;

            //Type and Id first
            WriteFormatted(wr, tabbed, "Type", obj.TypeName);
            WriteFormatted(wr, tabbed, "ID", obj.ID.ToString());
            wr.WriteLine();

            //Now the properties
            foreach (var def in properties)
            {
                String value, name;
                // Here "?" covers a null value; unlike the table export there is no
                // HasPropertyValue check first.
                if (obj.Properties[def.Name] == null)
                {
                    value = "?";
                }
                else if (def.TypeDef.IsEnum)
                {
                    // With translations off, the enum's key name is written instead of its
                    // formatted, translated value.
                    value = (parms.EnableTranslations)
                                ? _T(def.TypeDef.FormatValue(obj.Properties[def.Name], parms.NumberFormat))
                                : def.TypeDef.Enumeration.KeyForValue((int)obj.Properties[def.Name]);
                }
                else
                {
                    // Non-enum values use ToString directly, so NumberFormat does not apply in
                    // list exports.
                    value = obj.Properties[def.Name].ToString();
                }
                name = _T(String.Format("m_property_{0}", def.Name));

                WriteFormatted(wr, tabbed, name, value);
            }
            wr.WriteLine();
        }//WriteBO

        /// <summary>
        /// Writes a name/ value pair formatted to the page's width. E.g. Name ........ Value
        /// </summary>
        /// <param name="wr">Text writer</param>
        /// <param name="tabbed">indicates whether the name/value pair should be left-tabbed</param>
        /// <param name="name">name to show</param>
        /// <param name="value">value of the pair</param>
        public void WriteFormatted(TextWriter wr, Boolean tabbed, String name, String value)
        {
            Int32 width = parms.Width;
            if (tabbed)
            {
                // Tabbed lines are indented by five spaces, so the dot run is shortened by the
                // same five to keep the same right edge.
                width -= 5;
            }

            String flf = (tabbed) ? "     {0} {1} {2}" : "{0} {1} {2}";
            width -= name.Length;
            // Names and values longer than the budget still get one dot, so the line simply
            // overflows the width. Example: width 72, untabbed, name "Type" (4) and value "Person"
            // (6) give 62 dots; the line is 4+1+62+1+6 = 74 characters, since the two separating
            // spaces are not subtracted.
            width -= value.Length;
            width = (width < 1) ? 1 : width;

            //write it down now
            wr.WriteLine(String.Format(flf, name, new String('.', width), value));
        }//WriteFormatted

        /// <summary>
        /// Starts the export operation in a different thread
        /// </summary>
        /// <param name="path">non-qualified file name</param>
        /// <returns>Returns whether to expect a ExportDone event or not</returns>
        public Boolean ExportAsync(String path)
        {
            // Same extension rule as Export(String); a file that cannot be opened is reported in a
            // message box and false is returned, so no ExportDone event follows.
            if (Path.GetExtension(path).ToLower() != "txt")
            {
                path = Path.ChangeExtension(path, "txt");
            }
            Stream stream = null;
            try
            {
                stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            }
            catch (IOException e)
            {
                GETMessageBox.Show(_T("m_Export"),
                                   String.Format(_T("m_ExportIOException"), e.Message),
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error,
                                   null,
                                   false);
            }
            catch (System.Security.SecurityException e)
            {
                GETMessageBox.Show(_T("m_Export"),
                                   String.Format(_T("m_ExportSecurityException"), e.Message),
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error,
                                   null,
                                   false);
            }
            catch (UnauthorizedAccessException e)
            {
                GETMessageBox.Show(_T("m_Export"),
                                   String.Format(_T("m_ExportUnauthorizedException"), e.Message),
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error,
                                   null,
                                   false);
            }

            if (stream != null)
            {
                ExportAsync(stream);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the export operation in a different thread
        /// </summary>
        /// <param name="stream">stream to save to</param>
        public void ExportAsync(Stream stream)
        {
            lasterror = null;
            
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = false;
            bw.WorkerReportsProgress = true;

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);

            //trigger the actual export process
            bw.RunWorkerAsync(stream);
        }//ExportAsync

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The stream is passed on as the result so the completion handler can close it; a
            // failed export closes it here.
            e.Result = e.Argument;
            try
            {
                Export(e.Argument as Stream, sender as BackgroundWorker);
            }
            catch
            {
                (e.Argument as Stream).Close();
                throw;
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ExportProgressChanged != null)
            {
                ExportProgressChanged(this, new ProgressEventArgs(e.ProgressPercentage));
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The error is stored before ExportDone fires so handlers can read it through
            // GetLastError.
            lasterror = e.Error;
            // On error e.Result throws, so it is only read when the work succeeded; after a
            // failure the work has closed the stream.
            Stream s = (e.Error == null) ? e.Result as Stream : null;
            if (s != null)
            {
                s.Close();
            }
            if (ExportDone != null)
            {
                ExportDone(this, new EventArgs());
            }
        }//bw_RunWorkerCompleted

        /// <summary>
        /// Version of the export DLL
        /// </summary>
        public Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Last error during export operation. Returns null if not error ocurred.
        /// </summary>
        /// <returns></returns>
        public Exception GetLastError()
        {
            return lasterror;
        }

        /// <summary>
        /// Custom parameters for the export
        /// </summary>
        public IExportParams Parameters
        {
            get
            {
                return parms;
            }
            set
            {
                // parms is always set from construction, so this setter always throws here.
                if (parms != null)
                {
                    throw new Exception("An instance of parameters already exists");
                }
                if (parms == null)
                {
                    throw new ArgumentException("Wrong type for value");
                }
                parms = value as TextExporterParams;
            }
        }

        /// <summary>
        /// Sets the translator for pretty print of messages
        /// </summary>
        public ITranslator Translator
        {
            set { translator = value; }
            get { return translator; }
        }

        /// <summary>
        /// Facilitates use of the translator
        /// </summary>
        /// <param name="key">translation key</param>
        /// <returns>translated string if translator is present and no error occurred</returns>
        private String _T(String key)
        {
            // Without a translator, or for an empty key, the key itself is returned, so
            // untranslated exports show raw "m_property_Name" labels.
            if ((translator == null) || String.IsNullOrEmpty(key))
            {
                return key;
            }
            return translator._T(key);
        }

        /// <summary>
        /// Converts a UTF16 (unicode) string to utf8
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private Byte[] ToUtf8(string s)
        {
            return Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(s));
        }

        /// <summary>
        /// Translation prefix as used by the GET internally
        /// Format it with the string: ##key##
        /// </summary>
        public string TranslationPrefix
        {
            get { return "txt10"; }
        }

    }//class TextExporter

    internal sealed class TextExporterParams: IExportParams
    {
        private String title = null;
        private String header = null;
        private String footer = null;
        private Boolean incdate = true;
        private Int32 width = 72;
        private Boolean translate = true;

        public TextExporterParams()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Enables deep translations
        /// </summary>
        [DefaultValue(false)]
        [Category("Presentation")]
        [Description("Enables translations")]
        public Boolean EnableTranslations
        {
            get { return translate; }
            set { translate = value; }
        }

        /// <summary>
        /// Document title
        /// </summary>
        [DefaultValue("")]
        [Category("Presentation")]
        [Description("Sets the document title")]
        public String Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Document header text
        /// </summary>
        [DefaultValue("")]
        [Category("Presentation")]
        [Description("Sets the document header text")]
        public String Header
        {
            get { return header; }
            set { header = value; }
        }

        /// <summary>
        /// Document footer text
        /// </summary>
        [DefaultValue("")]
        [Category("Presentation")]
        [Description("Sets the document footer text")]
        public String Footer
        {
            get { return footer; }
            set { footer = value; }
        }

        /// <summary>
        /// Whether to include current date and time in document title
        /// </summary>
        [DefaultValue(true)]
        [Category("AdditionalInfo")]
        [Description("Includes the current date and time in title")]
        public Boolean IncludeDate
        {
            get { return incdate; }
            set { incdate = value; }
        }

        /// <summary>
        /// Width of the document
        /// </summary>
        [DefaultValue(72)]
        [Category("Format")]
        [Description("Defines the width of the document")]
        public Int32 Width
        {
            get { return width; }
            set 
            {
                // The range is 40 to 200 inclusive; SetDefaultValues writes the field directly and
                // bypasses this check.
                if ((value < 40) || (value > 200))
                {
                    throw new ArgumentOutOfRangeException("Width value must be between 40 and 200");
                }
                width = value;
            }
        }

        [Category("Format")]
        public NumberFormatInfo NumberFormat { get; set; }

        public void SetDefaultValues()
        {
            title = String.Empty;
            header = String.Empty;
            footer = String.Empty;
            incdate = true;
            width = 72;

            // The invariant culture keeps number output independent of the machine's locale.
            NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            translate = true;
        }

        public Boolean IsValid()
        {
            return true;
        }
    }//class TextExporterParams
}
