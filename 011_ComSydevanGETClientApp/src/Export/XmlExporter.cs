/*
 * Writes a business object list to an XML document, either synchronously to a file or stream, or
 * on a BackgroundWorker that reports progress and raises a completion event. SetItems must be
 * called first with the list and the property definitions to write. ExportAsXml then emits a root
 * element carrying metadata, followed by entity elements and, for relation lists, relation
 * elements that reference those entities by ID. WriteEntity, WriteRelation and WriteProperty
 * produce the nested elements, using XmlExporterParams for the output encoding, the number format
 * and whether enumeration values are translated. An error from a background run is kept for
 * GetLastError, which can be read once ExportDone fires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.ComponentModel;
using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using System.Security;

namespace Com.Sydevan.GET.ClientApp.Export
{
    #region Module

    /// <summary>
    /// Implements IExporter for the XML format; the list and property definitions stored by
    /// SetItems are read by every later export call.
    /// </summary>
    sealed class XmlExporter : IExporter
    {
        #region Fields

        ITranslator translator;
        ExportTypeEnum type;
        BOList items;
        XmlExporterParams parms;
        /// <summary>
        /// Error captured from the last background export; it is null after a successful run and is
        /// reset at the start of each ExportAsync(Stream).
        /// </summary>
        Exception lasterror;
        /// <summary>
        /// Property definitions: main is used for entities in entity lists and for relation
        /// properties, while source and dest are used for the entities at each end of relations.
        /// </summary>
        IEnumerable<BOPropertyDef> main;
        IEnumerable<BOPropertyDef> source;
        IEnumerable<BOPropertyDef> dest;

        private static ExportTypeEnum[] types = { ExportTypeEnum.ExtendedGraph };

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with default parameters (UTF-8, translations on, invariant number format) and no
        /// items, so SetItems must run before any export.
        /// </summary>
        public XmlExporter() 
        {
            parms = new XmlExporterParams();
            lasterror = null;
            items = null;
            type = ExportTypeEnum.ExtendedGraph;
            main = source = dest = null;
        }

        #endregion

        #region Events

        public event EventHandler ExportDone;
        public event EventHandler<ProgressEventArgs> ExportProgressChanged;

        #endregion

        #region Basic

        public string Name
        {
            // Uses the translated module name when a translator is attached, otherwise the fixed
            // resource string.
            get { return translator != null ? translator._T("m_ExportModule_XML") : GeneralResources._xexp_MODULENAME; }
        }

        public BusinessLayer.ITranslator Translator
        {
            get { return translator; }
            set { translator = value; }
        }

        public Version Version
        {
            // Written into the version attribute of every exported root element.
            get { return new Version(1, 1); }
        }

        public string FileExtension
        {
            get { return GeneralResources._xexp_MODULEEXT; }
        }

        public string FileDescription
        {
            get { return GeneralResources._xexp_FILEDESC; }
        }

        public short ExportFormat
        {
            get { return (short)ExportFormatEnum.XMLFile; }
        }

        #endregion

        #region Export type

        public ExportTypeEnum[] AllowedExportTypes {
            get { return new ExportTypeEnum[] { ExportTypeEnum.BasicGraph }; }
        }

        public ExportTypeEnum ExportType
        {
            get { return ExportTypeEnum.BasicGraph; }
            set
            {
                // Only BasicGraph is accepted; any other value throws ArgumentException and leaves
                // the field unchanged.
                if (value != ExportTypeEnum.BasicGraph) throw new ArgumentException();
                this.type = value;
            }
        }

        public bool AllowHybridExport
        {
            get { return false; }
        }

        public Boolean AllowHybridExportForType(ExportTypeEnum type)
        {
            return false;
        }

        #endregion

        #region Export

        /// <summary>
        /// Stores items before validating the definitions. main is always required, while source
        /// and dest are required only when the list holds relations, since only then are entities
        /// written with those definitions.
        /// </summary>
        public void SetItems(BOList items, IEnumerable<BOPropertyDef> main, IEnumerable<BOPropertyDef> source, IEnumerable<BOPropertyDef> dest)
        {
            this.items = items;
            if (main == null) throw new ArgumentNullException("main");
            if (items.Status == BOListTypeEnum.Relations) {
                if (source == null) throw new ArgumentNullException("source");
                if (dest == null) throw new ArgumentNullException("dest");
            }
            this.main = main;
            this.source = source;
            this.dest = dest;
        }

        public void Export(string path)
        {
            // Forces the module's extension, so a path ending in ".txt" gets FileExtension instead
            // through Path.ChangeExtension; only the given extension is lowercased before the
            // comparison.
            if (Path.GetExtension(path).ToLower() != FileExtension)
                path = Path.ChangeExtension(path, FileExtension);
            // FileMode.Create truncates an existing file, and the XmlWriter closes this stream at
            // the end because CloseOutput is set.
            Export(new FileStream(path, FileMode.Create, FileAccess.Write));
        }

        public void Export(Stream stream)
        {
            // No worker is passed, so no progress is reported and any exception reaches the caller
            // directly.
            ExportAsXml(stream, null);
        }

        /// <summary>
        /// Returns false only when opening the file fails with one of the three handled exceptions,
        /// after showing a message box; true means the background export has started, not that it
        /// has finished.
        /// </summary>
        public Boolean ExportAsync(string path)
        {
            if (Path.GetExtension(path).ToLower() != FileExtension)
                path = Path.ChangeExtension(path, FileExtension);
            Stream stream = null;
            try {
                stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            }
            catch (IOException ioe) {
                GETMessageBox.Show(_T("m_Export"), string.Format(_T("m_ExportIOException"), ioe.Message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (SecurityException sece) {
                GETMessageBox.Show(_T("m_Export"), string.Format(_T("m_ExportSecurityException"), sece.Message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (UnauthorizedAccessException uae) {
                GETMessageBox.Show(_T("m_Export"), string.Format(_T("m_ExportUnauthorizedException"), uae.Message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // Other exceptions thrown while opening the file are not caught here and propagate to
            // the caller.
            if (stream != null) {
                ExportAsync(stream);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns immediately; the outcome arrives through ExportDone, after which GetLastError
        /// reports any failure.
        /// </summary>
        public void ExportAsync(Stream stream)
        {
            // Cleared so that a previous failure isn't reported for this run.
            lasterror = null;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = false;
            bw.WorkerReportsProgress = true;
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);

            // The stream travels to bw_DoWork as the worker argument.
            bw.RunWorkerAsync(stream);
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The stream is passed through as the result for the completion handler; an exception
            // thrown by ExportAsXml closes the stream and is captured by the worker into e.Error.
            e.Result = e.Argument;
            try
            {
                ExportAsXml(e.Argument as Stream, sender as BackgroundWorker);
            }
            catch
            {
                (e.Argument as Stream).Close();
                throw;
            }
        }

        /// <summary>
        /// Relays the worker's percentage as a ProgressEventArgs, with this exporter as the sender.
        /// </summary>
        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ExportProgressChanged != null)
                ExportProgressChanged(this, new ProgressEventArgs(e.ProgressPercentage));
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is null on success; it is stored before ExportDone is raised so handlers can
            // call GetLastError.
            lasterror = e.Error;
            if (ExportDone != null)
                ExportDone(this, new EventArgs());
        }

        public Exception GetLastError()
        {
            return lasterror;
        }

        #endregion

        #region Parameters

        public IExportParams Parameters
        {
            get { return parms; }
            // The as-cast leaves parms null for any IExportParams that isn't an XmlExporterParams.
            set { parms = value as XmlExporterParams; }
        }

        #endregion

        #region Private

        void ExportAsXml(Stream stream, BackgroundWorker bw)
        {
            if (!(stream.CanWrite) && (bw == null)) throw new ArgumentException("Strem must be writable");
            // Rewinds so the document is written from the beginning of the stream; Seek needs a
            // seekable stream.
            if (stream.Position != 0) stream.Seek(0, SeekOrigin.Begin);

            XmlWriterSettings s = new XmlWriterSettings();
            s.Encoding = parms.Encoding;
            s.Indent = true;
            s.IndentChars = "\t";
            // Closing the writer at the end also closes the underlying stream.
            s.CloseOutput = true;
            s.ConformanceLevel = ConformanceLevel.Auto;
            s.OmitXmlDeclaration = false;

            XmlWriter wr = XmlWriter.Create(stream, s);

            //  Output file start
            wr.WriteStartElement(GeneralResources._xexp_root, GeneralResources._xml_export_schema);
            //  The joy of XML. Prefixes are only attributes and can be therefore defined
            //  anywhere deep in xml structure
            wr.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            wr.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            wr.WriteAttributeString("xsi", "schemalocation", null, String.Format("{0} {1}", GeneralResources._xml_export_schema, GeneralResources._xml_export_xsd));
            // size is the list's item count; the date attribute uses DateTime.Now formatted in the
            // current culture.
            wr.WriteAttributeString(GeneralResources._xexp_root_size, items.Count.ToString());
            wr.WriteAttributeString(GeneralResources._xexp_root_date, DateTime.Now.ToString());
            wr.WriteAttributeString(GeneralResources._xexp_root_version, Version.ToString());     //  Export tool version attribute
            if (translator != null)
                wr.WriteAttributeString(GeneralResources._xexp_root_lang, translator.LangCode);
            // Records whether enumeration values were translated, as "True" or "False" from
            // Boolean.ToString.
            wr.WriteAttributeString(GeneralResources._xexp_root_translated, parms.EnableTranslations.ToString());

            //  Export items
            if (items.Status == BOListTypeEnum.Entities) //  Entities
            {
                // Progress for entity lists is computed before n is incremented, so with 4
                // entities the worker reports 0, 25, 50 and 75.
                int n = 0;
                IList<BOEntity> array = items.Entities;
                foreach (BOEntity entity in array) {
                    WriteEntity(entity, main, wr);
                    if (bw != null)
                        bw.ReportProgress(n * 100 / array.Count);
                    ++n;
                }
            }
            else if ((items.Status == BOListTypeEnum.Relations)) //  Relations
            {
                // Collects each distinct source and destination entity in first-seen order;
                // Contains compares with the entity's Equals, so a repeated entity is listed once
                // per side.
                List<BOEntity> source = new List<BOEntity>();
                List<BOEntity> dest = new List<BOEntity>();

                foreach (BORelation rel in items.Relations) {
                    if (!source.Contains(rel.SourceEntity))
                        source.Add(rel.SourceEntity);
                    if (!dest.Contains(rel.DestEntity))
                        dest.Add(rel.DestEntity);
                }

                // The counter starts at 1 and covers every entity slot and every relation. With 3
                // relations, 2 sources and 2 destinations, total is 7 and progress runs 14, 28,
                // 42, 57, 71, 85, 100.
                int n = 1;
                int total = items.Relations.Count + source.Count + dest.Count;

                // IDs of the source entities already written, so an entity that is both a source
                // and a destination appears only once, written with the source definitions.
                List<int> written_ids = new List<int>();

                foreach (BOEntity ent in source) {
                    WriteEntity(ent, this.source, wr);                 //  Write entities
                    written_ids.Add(ent.ID);
                    if (bw != null)
                        bw.ReportProgress((n) * 100 / total);
                    ++n;
                }

                foreach (BOEntity ent in dest) {
                    if (!written_ids.Contains(ent.ID)) {
                        WriteEntity(ent, this.dest, wr);                 //  Write entities
                    }
                    // Progress still advances for skipped destination entities, so the count
                    // reaches total.
                    if (bw != null)
                        bw.ReportProgress((n) * 100 / total);
                    ++n;
                }

                // Relations are written after all entities, so every "E_" reference points at an
                // entity element already in the document.
                foreach (BORelation rel in items.Relations) {
                    WriteRelation(rel, wr);            //  Write relations
                    if(bw != null)
                        bw.ReportProgress((n) * 100 / total);
                    ++n;
                }
            }

            //  Output file tail
            wr.WriteEndElement();

            // Ends the document and, through CloseOutput, closes the stream.
            wr.Close();
        }
        /// <summary>
        /// Writes one relation with an ID formatted from _xexp_relationid, its type name and
        /// weight. Source and dest child elements give the role from the BORelationDef and
        /// reference entities as "E_" plus the entity ID. The relation's own properties use the
        /// main definitions.
        /// </summary>
        void WriteRelation(BORelation rel, XmlWriter wr)
        {
            wr.WriteStartElement(GeneralResources._xexp_relation);
            wr.WriteAttributeString(GeneralResources._xexp_id, String.Format(GeneralResources._xexp_relationid, rel.ID));
            wr.WriteAttributeString(GeneralResources._xexp_type, rel.TypeName);
            wr.WriteAttributeString(GeneralResources._xexp_relation_weight, rel.Weight.ToString());

            wr.WriteStartElement(GeneralResources._xexp_source);
            wr.WriteAttributeString(GeneralResources._xexp_sd_role, (rel.Type as BORelationDef).SrcRole);
            wr.WriteAttributeString(GeneralResources._xexp_sd_ref, String.Format("E_{0}", rel.SourceEntity.ID));
            wr.WriteEndElement();

            wr.WriteStartElement(GeneralResources._xexp_dest);
            wr.WriteAttributeString(GeneralResources._xexp_sd_role, (rel.Type as BORelationDef).DestRole);
            wr.WriteAttributeString(GeneralResources._xexp_sd_ref, String.Format("E_{0}", rel.DestEntity.ID));
            wr.WriteEndElement();

            foreach (BOPropertyDef def in main) {
                WriteProperty(rel, def, wr);
            }

            wr.WriteEndElement();
        }

        /// <summary>
        /// An entity with ID -1 becomes a placeholder element holding only a DUMMY_ID id attribute,
        /// with no type and no properties.
        /// </summary>
        void WriteEntity(BOEntity entity, IEnumerable<BOPropertyDef> props, XmlWriter wr)
        {
            wr.WriteStartElement(GeneralResources._xexp_entity);
            if(entity.ID != -1) {
                wr.WriteAttributeString(GeneralResources._xexp_id, String.Format(GeneralResources._xexp_entityid, entity.ID));
                wr.WriteAttributeString(GeneralResources._xexp_type, entity.TypeName);

                foreach (BOPropertyDef def in props) { 
                    WriteProperty(entity, def, wr);
                }
            }else
                wr.WriteAttributeString(GeneralResources._xexp_id, "DUMMY_ID");
            wr.WriteEndElement();
        }

        /// <summary>
        /// Each property element carries the name and base type; a null value leaves the element
        /// empty. Values are formatted with the configured number format. For enumerations,
        /// translations on writes the formatted text passed through _T, and translations off writes
        /// the enumeration key for the value read as an Int32.
        /// </summary>
        void WriteProperty(BO entity, BOPropertyDef def, XmlWriter wr)
        {
            wr.WriteStartElement(GeneralResources._xexp_property);
            wr.WriteAttributeString(GeneralResources._xexp_prop_name, def.Name);
            wr.WriteAttributeString(GeneralResources._xexp_type, def.TypeDef.BaseType.ToString());
            object v = entity.Properties[def.Name];
            if (v != null) {
                String s = def.TypeDef.FormatValue(v, parms.NumberFormat);
                if (def.TypeDef.IsEnum)
                    wr.WriteString(parms.EnableTranslations ? _T(s) : def.TypeDef.Enumeration.KeyForValue((Int32)v));
                else wr.WriteString(s);
            }
            wr.WriteEndElement();
        }

        /// <summary>
        /// Falls back to the key itself when no translator is attached.
        /// </summary>
        string _T(string p)
        {
            if (translator == null) return p;
            return translator._T(p);
        }

        #region G_TRANSLATE

        public string TranslationPrefix
        {
            get { return "xml10"; }
        }

        #endregion

        #endregion
    }

    #endregion

    #region Params

    /// <summary>
    /// Settings for the XML export. The Category, DefaultValue, Description and Browsable
    /// attributes describe them to designers such as a property grid, and the constructor applies
    /// SetDefaultValues.
    /// </summary>
    sealed class XmlExporterParams : IExportParams
    {
        #region Fields

        EncodingType enctype;
        Boolean translate;

        #endregion

        #region Constructor

        public XmlExporterParams()
        {
            SetDefaultValues();
        }

        #endregion

        #region Params

        [Category("Misc"), DefaultValue(EncodingType.Standard), Description("Selects XML encoding")]
        public EncodingType EncodingType
        {
            get { return enctype; }
            set { enctype = value; }
        }

        [Browsable(false)]
        public Encoding Encoding
        {
            get {
                // Any value not listed falls to the default label, which shares the UTF-8 case.
                switch (enctype) {
                    case EncodingType.ASCII: return System.Text.Encoding.ASCII;
                    case EncodingType.Unicode: return System.Text.Encoding.Unicode;
                    default:
                    case EncodingType.Standard: return System.Text.Encoding.UTF8;
                }
            }
        }

        [Category("Misc"), DefaultValue(false), Description("Enables value translations")]
        public bool EnableTranslations
        {
            get { return translate; }
            set { translate = value; }
        }

        [Category("Format")]
        public System.Globalization.NumberFormatInfo NumberFormat
        {
            get;set;
        }

        #endregion

        #region IExportParams Members

        /// <summary>
        /// Defaults are UTF-8 encoding, translations enabled and the invariant culture's number
        /// format.
        /// </summary>
        public void SetDefaultValues()
        {
            enctype = EncodingType.Standard;
            translate = true;
            NumberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
        }

        public bool IsValid()
        {
            // No combination of settings is rejected.
            return true;
        }

        #endregion
    }

    #endregion
}
