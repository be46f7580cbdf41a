using System.Collections.Generic;

namespace Com.Sydevan.GET.ExportLayer
{
    /// <summary>
    /// ExportFormatEnum
    /// </summary>
    public enum ExportFormatEnum : ushort
    {
        /// <summary>
        /// Format numbers sit just below the top of the signed 16-bit range, so they fit the short
        /// used by ExportFormat.
        /// </summary>
        TextFile = 32753,
        HTMLFile = 32754,
        CSVFile = 32755,
        XMLFile = 32756,
        ExcelFile = 32757,
        WordFile = 32758,
        RTFFile = 32759
    }

    /// <summary>
    /// Undefined is returned by ExportData when no exporter matches the chosen format.
    /// </summary>
    public enum ExportTypeEnum
    {
        /// <summary>
        /// Not defined
        /// </summary>
        Undefined,
        
        /// <summary>
        /// Per Entity Report
        /// </summary>
        PerEntityReport,

        /// <summary>
        /// List Relation, like an Insert SQL
        /// </summary>
        List,

        /// <summary>
        /// Table relation, usually spreadsheet
        /// </summary>
        Table,

        /// <summary>
        /// List of the objects with their relations below them
        /// </summary>
        HierarchicalList,

        /// <summary>
        /// The single layout of an exporter that offers no choice
        /// </summary>
        ExportDefault,

        /// <summary>
        /// Graph of the objects and their relations
        /// </summary>
        BasicGraph,

        /// <summary>
        /// Graph of the objects and their relations, with their properties
        /// </summary>
        ExtendedGraph,

        // Other names the code uses for the types above
        Unknown = Undefined,
        GenericTable = Table,
    }

 
}
