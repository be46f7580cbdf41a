using System;
using Telerik.Reporting;

namespace Com.Sydevan.GET.ClientApp.Windows
    {
    /// <summary>
    /// Arguments for the report load event
    /// </summary>
    public class GenericReportArgs : EventArgs
        {
        /// <summary>
        /// Gets or sets the report handle used by the LoadReport delegates
        /// to return the report object
        /// </summary>
        public Report Report { get; set; }
        /// <summary>
        /// Gets or sets the HWND (window handle) created for the report's 
        /// window for reference
        /// </summary>
        public IntPtr HWND { get; set; }
        /// <summary>
        /// Gets or sets the path pointing to an ini file for the database connection
        /// </summary>
        public string ConfigPath { get; set; }

        /// <summary>
        /// Creates a new instance of the generic report arguments
        /// </summary>
        public GenericReportArgs()
            {
            }
        }
    }
