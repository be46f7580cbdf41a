/*
 * Writes a list of business objects as delimited text, one row per object, either at once or on a
 * BackgroundWorker. SetItems must run first: it supplies the items and the property definitions
 * that pick the columns, and Parameters chooses the separator, line ending, header row and number
 * formatting. Both Export and ExportAsync end in ExportAsCSV, which writes an optional header row
 * and then data rows through ExportValue and WriteRow. In async mode the stream travels as the
 * worker argument and result, progress is re-raised as ExportProgressChanged, and completion
 * stores any exception for GetLastError before ExportDone fires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;

namespace Com.Sydevan.GET.ClientApp.Export
{
    /// <summary>
    /// Simple exporter to exports BO's in a CSV formatted flat file
    /// </summary>
    sealed class SeparatedFieldsExporter : IExporter
    {
        #region Variables

        /// <summary>
        /// Translator
        /// </summary>
        private ITranslator translator;

        /// <summary>
        /// Export type
        /// </summary>
        private ExportTypeEnum type;

        /// <summary>
        /// Items
        /// </summary>
        private BOList items;

        /// <summary>
        /// Specific parameters
        /// </summary>
        private SeparatedFieldsExporterParams parms;

        /// <summary>
        /// Last Error
        /// </summary>
        private Exception lasterror;

        /// <summary>
        /// Main property definitions (for default type of export)
        /// </summary>
        private IEnumerable<BOPropertyDef> main;

        /// <summary>
        /// Source for links (for links type of export)
        /// </summary>
        private IEnumerable<BOPropertyDef> source;

        /// <summary>
        /// Destination for links (for links type of export)
        /// </summary>
        private IEnumerable<BOPropertyDef> dest;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SeparatedFieldsExporter()
        {
            // Starts with default parameters, so an export works even if Parameters is never
            // assigned.
            parms = new SeparatedFieldsExporterParams();
            lasterror = null;
            items = null;
            type = ExportTypeEnum.ExportDefault;
            // The column sets stay null until SetItems fills them, and ExportAsCSV iterates them,
            // so SetItems has to run before any export.
            dest = source = main = null;
        }

        #endregion

        #region Events
        /// <summary>
        /// Event for export done
        /// </summary>
        public event EventHandler ExportDone;

        /// <summary>
        /// Event for export progress changed
        /// </summary>
        public event EventHandler<ProgressEventArgs> ExportProgressChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Get the name of the exporter
        /// </summary>
        public string Name
        {
            get
            {
                // Without a translator the fixed English name is returned; with one, the key is
                // passed through it.
                return translator != null ? translator._T("m_ExportModule_CSV") : "Separated-Fields Text (CSV/TSV) Export";
            }
        }

        /// <summary>
        /// Sets the translator
        /// </summary>
        public ITranslator Translator
        {
            get { return translator; }
            set { translator = value; }
        }

        /// <summary>
        /// Indicates the module's version
        /// </summary>
        public Version Version
        {
            get { return new Version(1, 0); }
        }

        /// <summary>
        /// Gets the file extension used
        /// </summary>
        public string FileExtension
        {
            get { return "csv"; }
        }

        /// <summary>
        /// Gets the text format description
        /// </summary>
        public string FileDescription
        {
            get { return "Text with separated fields"; }
        }

        /// <summary>
        /// Gets the format constant recognized by the host program
        /// </summary>
        public short ExportFormat
        {
            get { return (short)ExportFormatEnum.CSVFile; }
        }

        /// <summary>
        /// Gets an array of allowed export types
        /// </summary>
        public ExportTypeEnum[] AllowedExportTypes
        {
            get
            {
                // Only the default type is offered, and a new array is built on each read, so
                // changing it can't change the exporter.
                return new ExportTypeEnum[] {ExportTypeEnum.ExportDefault};
            }
        }

        /// <summary>
        /// Gets or sets the current export type
        /// </summary>
        public ExportTypeEnum ExportType
        {
            get { return ExportTypeEnum.ExportDefault; }
            set
            {
                // Any type other than ExportDefault is rejected with ArgumentException, so type
                // only ever holds ExportDefault.
                if (value != ExportTypeEnum.ExportDefault)
                    throw new ArgumentException();

                type = value;
            }
        }

        /// <summary>
        /// Gets a value indicating if this exporter allows hybrid export
        /// </summary>
        public bool AllowHybridExport
        {
            get { return false; }
        }

        /// <summary>
        /// Determines if a specific export type is allowed for hybrid export
        /// </summary>
        public bool AllowHybridExportForType(ExportTypeEnum type)
        {
            // Hybrid export is refused for every type, matching AllowHybridExport.
            return false;
        }
        #endregion

        #region Exporter methods
        /// <summary>
        /// Sets the items for the exporter
        /// </summary>
        public void SetItems(BOList items, IEnumerable<BOPropertyDef> main, IEnumerable<BOPropertyDef> source, IEnumerable<BOPropertyDef> dest)
        {
            // items is stored before the checks, so it stays set even when a check below throws.
            // It must not be null, because its Status is read.
            this.items = items;
            if (main == null)
                throw new ArgumentNullException("main");

            // Link lists also need source and destination column sets; entity lists keep whatever
            // was passed for them, null included.
            if (items.Status == BOListTypeEnum.BOLTE_LINKS)
            {
                if (source == null)
                    throw new ArgumentNullException("source");
                if (dest == null)
                    throw new ArgumentNullException("dest");
            }
            // The column sets are stored only after every check has passed.
            this.main = main;
            this.source = source;
            this.dest = dest;
        }

        /// <summary>
        /// Performs an export to a path given (at once)
        /// </summary>
        public void Export(string path)
        {
            // The comparison is case-insensitive, so OUT.CSV is kept as it is, while out.txt or a
            // name with no extension becomes out.csv.
            if (Path.GetExtension(path).ToLower() != FileExtension)
                path = Path.ChangeExtension(path, FileExtension);

            // FileMode.Create overwrites an existing file. The stream is closed once the
            // synchronous export returns.
            Stream wr = new FileStream(path, FileMode.Create, FileAccess.Write);
            Export(wr);
            wr.Close();
        }

        /// <summary>
        /// Performs an export to a writable stream
        /// </summary>
        public void Export(Stream stream)
        {
            // A null worker makes ExportAsCSV run without progress reporting.
            ExportAsCSV(stream, null);
        }

        /// <summary>
        /// Performs an export to a path in asyncrhonous mode
        /// </summary>
        public bool ExportAsync(string path)
        {
            if (Path.GetExtension(path).ToLower() != FileExtension)
                path = Path.ChangeExtension(path, FileExtension);
            Stream wr = null;
            // These three open failures are shown to the user in a message box instead of being
            // thrown; any other exception reaches the caller.
            try
            {
                wr = new FileStream(path, FileMode.Create, FileAccess.Write);
            }
            catch (IOException ioei)
            {
                GETMessageBox.Show(_T("m_Export"), string.Format(_T("m_ExportIOException"), ioei.Message), MessageBoxButtons.OK, MessageBoxIcon.Error, null, false);
            }
            catch (System.Security.SecurityException sece)
            {
                GETMessageBox.Show(_T("m_Export"), string.Format(_T("m_ExportSecurityException"), sece.Message), MessageBoxButtons.OK, MessageBoxIcon.Error, null, false);
            }
            catch (UnauthorizedAccessException uaece)
            {
                GETMessageBox.Show(_T("m_Export"), string.Format(_T("m_ExportUnauthorizedException"), uaece.Message), MessageBoxButtons.OK, MessageBoxIcon.Error, null, false);
            }

            // True means only that the file opened and the background export started; the outcome
            // comes later through ExportDone and GetLastError.
            if (wr != null)
            {
                ExportAsync(wr);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Performs an export to a writable stream in asynchronous mode
        /// </summary>
        public void ExportAsync(Stream stream)
        {
            // Clears the previous error, so GetLastError reflects only this run.
            lasterror = null;
            //async mode
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = false;
            // Progress must be enabled, because ReportProgress in ExportAsCSV throws
            // InvalidOperationException otherwise.
            bw.WorkerReportsProgress = true;
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            // The stream is passed as the worker argument so bw_DoWork can write it and hand it on
            // for closing.
            bw.RunWorkerAsync(stream);
        }

        /// <summary>
        /// Async mode - Do work
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The stream is echoed as the result so bw_RunWorkerCompleted can close it after a
            // successful run.
            e.Result = e.Argument;
            try
            {
                // Passing the worker turns on progress reporting and relaxes the writability check
                // in ExportAsCSV.
                ExportAsCSV(e.Argument as Stream, sender as BackgroundWorker);
            }
            catch
            {
                (e.Argument as Stream).Close();
                // The stream is closed here because the result is not read after a failure.
                // Rethrowing lets BackgroundWorker place the exception in
                // RunWorkerCompletedEventArgs.Error.
                throw;
            }
        }

        /// <summary>
        /// Async mode - progress
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the worker's percentage unchanged, and only when someone has subscribed.
            if (ExportProgressChanged != null)
                ExportProgressChanged(this, new ProgressEventArgs(e.ProgressPercentage));
        }

        /// <summary>
        /// Async mode - run async complete
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The error, or null, is stored before ExportDone fires, so handlers can read it
            // through GetLastError.
            lasterror = e.Error;
            // Result is read only when there was no error, because reading it after a failure
            // throws; on failure bw_DoWork has already closed the stream.
            Stream writtenStream = e.Error == null ? e.Result as Stream : null;
            if (writtenStream != null)
                writtenStream.Close();
            if (ExportDone != null)
                ExportDone(this, new EventArgs());
        }

        /// <summary>
        /// Gets the last error
        /// </summary>
        public Exception GetLastError()
        {
            // Only ExportAsync and its completion change this, so a synchronous export leaves the
            // previous value.
            return lasterror;
        }

        /// <summary>
        /// Gets/Sets the specific parameters
        /// </summary>
        public IExportParams Parameters
        {
            get
            {
                return parms;
            }
            set
            {
                // A value that isn't a SeparatedFieldsExporterParams is stored as null, because
                // the as cast yields null.
                parms = value as SeparatedFieldsExporterParams;
            }
        }

        /// <summary>
        /// CSV Export
        /// </summary>
        private void ExportAsCSV(Stream stream, BackgroundWorker bw)
        {
            //chech stream
            if (!stream.CanWrite && bw == null)
                throw new ArgumentException("Stream must be writable");

            //reset stream if required
            if (stream.Position != 0)
                stream.Seek(0, SeekOrigin.Begin);

            // tick counts the rows written, and tickmax is the total including the header, so the
            // last row reports 100.
            int tick = 0;
            // With 3 items and headers on, tickmax is 4 and progress reads 25, 50, 75, 100.
            // Without headers it is 3, and integer division gives 33, 66, 100.
            int tickmax = items.Count + (parms.UseNameFieldsInHeaders ? 1 : 0);
            // Wraps the caller's stream as UTF-8 text. The writer is never closed here; the stream
            // is closed by the caller or the completion handler.
            TextWriter wr = new StreamWriter(stream, System.Text.Encoding.UTF8);

            // One buffer is reused for the cells of each row and cleared at the start of every
            // data row.
            List<String> cols = new List<String>();

            //determine type and whether it is of type lin or entity
            if (items.Count == 0)
                return;
            // An empty list has already returned with nothing written, so items[0] exists. The
            // first item decides the layout for the whole list: its Type gives the roles and
            // relation name for headers, and whether it is a BORelation chooses link rows or
            // entity rows.
            BODef type = items[0].Type;
            bool islinktype = false;
            if (items[0] is BORelation)
                islinktype = true;

            //build separator string
            string separator = string.Empty;
            // Maps the separator choice to the text placed between cells. FreeChar takes
            // SeparatorCharacter, so '#' gives rows like 12#"abc".
            switch (parms.Separator)
            {
                case SeparatedFieldsExporterParams.SeparatorsEnum.Comma:
                    separator = ","; break;
                case SeparatedFieldsExporterParams.SeparatorsEnum.Semicolon:
                    separator = ";"; break;
                case SeparatedFieldsExporterParams.SeparatorsEnum.Pipe:
                    separator = "|"; break;
                case SeparatedFieldsExporterParams.SeparatorsEnum.Tab:
                    separator = "\t"; break;
                case SeparatedFieldsExporterParams.SeparatorsEnum.FreeChar:
                    separator = parms.SeparatorCharacter.ToString(); break;
                default: break;
            }

            //write column names
            string desc = null;
            // The header row is built from the same column sets, in the same order as the data
            // rows, so each header sits over its data column.
            if (parms.UseNameFieldsInHeaders)
            {
                // The first column is always the object's own ID, matching bo.ID in every data
                // row.
                cols.Add(_T("m_BOID"));
                if (islinktype)
                {
                    //link : add source role/id and destination role/id
                    desc = string.Format("{0} / {1}", _T(string.Format("m_role_{0}", (type as BORelationDef).SrcRole)), _T("m_BOID"));
                    // Link headers run: source ID, source properties, relation properties,
                    // destination ID, destination properties. Each label is "<role or relation> /
                    // <field>", and without a translator a source role Owner and a property Name
                    // give m_role_Owner / m_property_Name.
                    cols.Add(desc);

                    foreach (BOPropertyDef pdef in source)
                    {
                        desc = string.Format("{0} / {1}", _T(string.Format("m_role_{0}", (type as BORelationDef).SrcRole)), _T(string.Format("m_property_{0}", pdef.Name)));
                        cols.Add(desc);
                    }

                    foreach (BOPropertyDef pdef in main)
                    {
                        // The relation's own properties are labelled with the relation type's name
                        // rather than with a role.
                        desc = string.Format("{0} / {1}", _T(string.Format("m_relation_{0}", type.Name)), _T(string.Format("m_property_{0}", pdef.Name)));
                        cols.Add(desc);
                    }

                    desc = string.Format("{0} / {1}", _T(string.Format("m_role_{0}", (type as BORelationDef).DestRole)), _T("m_BOID"));
                    cols.Add(desc);
                    
                    foreach (BOPropertyDef pdef in dest)
                    {
                        desc = string.Format("{0} / {1}", _T(string.Format("m_role_{0}", (type as BORelationDef).DestRole)), _T(string.Format("m_property_{0}", pdef.Name)));
                        cols.Add(desc);
                    }
                }
                else
                {
                    //regular entities - add all main properties
                    foreach (BOPropertyDef pdef in main)
                    {
                        // Entity headers are the ID column followed by one translated name per
                        // main property.
                        cols.Add(_T(string.Format("m_property_{0}", pdef.Name))); //main
                    }
                }

                // Header cells are written as translated text with no quoting, unlike string
                // values.
                WriteRow(cols.ToArray(), separator, wr);
                if (bw != null) bw.ReportProgress((100 * ++tick) / tickmax);
            }

            //do data rows
            if (islinktype)
            {
                //links
                foreach (BO bo in items)
                {
                    cols.Clear();
                    cols.Add(bo.ID.ToString());

                    // Every item is cast to BORelation on the strength of the first item's kind.
                    // The source and destination entities are read from that relation.
                    BORelation rel = bo as BORelation;
                    BOEntity src = rel.SourceEntity;
                    BOEntity dst = rel.DestEntity;

                    //add srcid
                    cols.Add(src.ID.ToString());

                    //all properties of source
                    object value;
                    foreach (BOPropertyDef pdef in source)
                    {
                        // A source whose ID is -1 still writes -1 in its ID column but leaves all
                        // its property cells empty, since ExportValue turns null into an empty
                        // string.
                        value = src.ID == -1 ? null : src.Properties[pdef.Name];
                        cols.Add(ExportValue(pdef, value, separator));
                    }

                    //main properties of relation
                    foreach (BOPropertyDef pdef in main)
                    {
                        // The same -1 rule empties the relation's own property cells.
                        value = bo.ID == -1 ? null : bo.Properties[pdef.Name];
                        cols.Add(ExportValue(pdef, value, separator));
                    }

                    //add dstid
                    cols.Add(dst.ID.ToString());

                    //all properties of destination
                    foreach (BOPropertyDef pdef in dest)
                    {
                        // The same -1 rule empties the destination's property cells.
                        value = dst.ID == -1 ? null : dst.Properties[pdef.Name];
                        cols.Add(ExportValue(pdef, value, separator));
                    }

                    WriteRow(cols.ToArray(), separator, wr);
                    // Progress is reported once per row written, on the same scale as the header
                    // tick.
                    if (bw != null) bw.ReportProgress((100 * ++tick) / tickmax);
                }
            }
            else
            {
                //entities
                object value;
                foreach (BO bo in items)
                {
                    cols.Clear();
                    cols.Add(bo.ID.ToString());

                    //all main properties
                    foreach (BOPropertyDef pdef in main)
                    {
                        // Entity rows read every main property directly, with no -1 check.
                        value = bo.Properties[pdef.Name];
                        cols.Add(ExportValue(pdef, value, separator));
                    }

                    WriteRow(cols.ToArray(), separator, wr);
                    if (bw != null) bw.ReportProgress((100 * ++tick) / tickmax);
                }
            }
        }

        /// <summary>
        /// Turns one property value into cell text. Null becomes empty, enums become a label or
        /// key, floating-point values are rounded, other numbers are formatted in the chosen
        /// culture, and everything else uses ToString. String-typed values are then quoted.
        /// </summary>
        private string ExportValue(BOPropertyDef pdef, object value, string delimiter)
        {
            if (value != null)
            {
                if (pdef.TypeDef.IsEnum)
                {
                    // With translations on, the formatted value goes through _T; otherwise the
                    // value is cast to int and its enumeration key is written.
                    value = parms.EnableTranslations ? _T(pdef.TypeDef.FormatValue(value, parms.NumberFormat)) : pdef.TypeDef.Enumeration.KeyForValue((int)value);
                }
                else if (pdef.TypeDef.IsFloatingPoint)
                {
                    // Rounds as a decimal, with midpoints away from zero: with Decimals 3, 2.3455
                    // becomes 2.346 and -2.3455 becomes -2.346. The culture then picks the decimal
                    // mark, e.g. 2,346 under a comma locale. NaN, infinity and values outside
                    // decimal's range make Convert.ToDecimal throw OverflowException.
                    value = Convert.ToString(Math.Round(Convert.ToDecimal(value), parms.Decimals, MidpointRounding.AwayFromZero), parms.UseSystemLocale ? System.Globalization.CultureInfo.CurrentCulture : System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (pdef.TypeDef.IsNumeric)
                {
                    // Other numeric types use the same culture choice but are not rounded.
                    value = Convert.ToString(value, parms.UseSystemLocale ? System.Globalization.CultureInfo.CurrentCulture : System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    value = value.ToString();
                }

                // Quoting depends on the base type and applies after the conversion above. With
                // ';', the text He said "a;b" becomes "He said 'a b'", so a cell never contains a
                // double quote or the separator inside its own quotes.
                if (pdef.TypeDef.BaseType == BOBaseTypeEnum.BOB_STRING || pdef.TypeDef.BaseType == BOBaseTypeEnum.BOB_LONGSTRING)
                {
                    //strings
                    value = string.Format("\"{0}\"", value.ToString().Replace('"', '\'').Replace(delimiter, " "));
                }
            }
            else
            {
                // Null values, and link properties skipped by the -1 rule, become empty cells.
                value = string.Empty;
            }
            return value as string;
        }

        /// <summary>
        /// Writes a new row separated by separator with cols contents to wr
        /// </summary>
        private void WriteRow(string[] cols, string separator, TextWriter wr)
        {
            // Cells are joined as they are; any quoting was already done by ExportValue.
            wr.Write(string.Join(separator, cols));
            // Lf writes \n and CrLf writes \r\n; no other value writes a line ending.
            switch (parms.LineFeedMode)
            {
                case SeparatedFieldsExporterParams.LFModeEnum.Lf:
                    wr.Write("\n"); break;
                case SeparatedFieldsExporterParams.LFModeEnum.CrLf:
                    wr.Write("\r\n"); break;
            }
            // Flushes after every row, so each row reaches the stream before the writer goes out
            // of scope.
            wr.Flush();
        }

        private string _T(string p)
        {
            // Without a translator the key itself comes back, so headers then show raw keys such
            // as m_BOID.
            return translator == null ? p : translator._T(p);
        }
        #endregion

        #region Static
        /// <summary>
        /// List of available types (default only)
        /// </summary>
        private static ExportTypeEnum[] types = new[] { ExportTypeEnum.ExportDefault };
        #endregion

        public string TranslationPrefix
        {
            get { return "csv10"; }
        }
    }
}
