using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.IO;

namespace Com.Sydevan.GET.ExportLayer
{
    /// <summary>
    /// Options for one export format; each exporter accepts only its own implementation.
    /// </summary>
    public interface IExportParams
    {
        /// <summary>
        /// Sets dafult values for all properties, if any
        /// </summary>
        void SetDefaultValues();

        /// <summary>
        /// Checks if any value is invalid
        /// </summary>
        /// <returns></returns>
        bool IsValid();

        /// <summary>
        /// NumberFormat
        /// </summary>
        System.Globalization.NumberFormatInfo NumberFormat { get; set; }
    }

    /// <summary>
    /// Contract loaded from plugin libraries; ExportData keys exporters by ExportFormat, so each
    /// plugin should use a distinct number.
    /// </summary>
    public interface IExporter
    {
        /// <summary>
        /// Event raised when export is done
        /// </summary>
        event EventHandler ExportDone;

        /// <summary>
        /// Event raised when progress is changed
        /// </summary>
        event EventHandler<ProgressEventArgs> ExportProgressChanged;

        /// <summary>
        /// Name of the exporter's class
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Prefix used for translations
        /// </summary>
        string TranslationPrefix { get; }
       
        /// <summary>
        /// Translation dictionary
        /// </summary>
        ITranslator Translator { get; set; }
        
        /// <summary>
        /// The `Version number of the plugin
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Default file extension of the export format
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// Short description of the usage of the files from this format
        /// </summary>
        string FileDescription { get; }

        /// <summary>
        /// The idenfitication number of the export format
        /// </summary>
        short ExportFormat { get; }

        /// <summary>
        /// Returns the allowed ExportTypes
        /// </summary>
        ExportTypeEnum[] AllowedExportTypes { get; }

        /// <summary>
        /// The desired export type
        /// </summary>
        ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Allow the hybrid exports
        /// </summary>
        bool AllowHybridExport { get; }

        /// <summary>
        /// Allows hybridble export for a given type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        bool AllowHybridExportForType(ExportTypeEnum type);

        /// <summary>
        /// Called by export business layer to set the items to export
        /// </summary>
        /// <param name="items">the list of items to export</param>
        /// <param name="main">The list of main properties to export</param>
        /// <param name="source">The list of properties for the source</param>
        /// <param name="dest">the list of properties for the target</param>
        void SetItems(BOList items, IEnumerable<BOPropertyDef> main, IEnumerable<BOPropertyDef> source, IEnumerable<BOPropertyDef> dest);

        /// <summary>
        /// Export the current items to a path
        /// </summary>
        /// <param name="path">Where to export the files</param>
        void Export(string path);

        /// <summary>
        /// Exports the current items to a stream
        /// </summary>
        /// <param name="stream"></param>
        void Export(Stream stream);

        /// <summary>
        /// Export via a background worker thread
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        bool ExportAsync(string path);

        /// <summary>
        /// Returns the last Exception raised
        /// </summary>
        /// <returns></returns>
        Exception GetLastError();

        /// <summary>
        /// Gets or sets the exporter parameters
        /// </summary>
        IExportParams Parameters { get; set; }
    }
}
