/*
 * A docking window that shows a report in a viewer whose report object comes from subscribers of
 * LoadReport. When the window is first shown, it either closes at once (if mustclose is set) or
 * calls SetupReportViewerControl. That method gives the handlers a GenericReportArgs holding the
 * reports configuration path and the window handle, then shows the report they return as a 75%
 * print preview. Handlers must be attached before the window is shown, or the viewer stays empty.
 */
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using System;
using Telerik.Reporting;

namespace Com.Sydevan.GET.ClientApp.Windows
    {
    /// <summary>
    /// Generic report container for Telerik reports
    /// </summary>
    public partial class GenericReportContainer : GETEntityWindow
        {
        /// <summary>
        /// The path to the config file to be used for the report's DB connection
        /// </summary>
        protected string configPath;

        /// <summary>
        /// Flag that blocks the sub-windows from opening other windows and handling them
        /// </summary>
        protected bool _allowOuterNav;
        /// <summary>
        /// Flag to mark the report for deletion 
        /// </summary>
        protected bool mustclose;

        /// <summary>
        /// The report object returned by the client
        /// </summary>
        public Report Report { get; protected set; }

        /// <summary>
        /// Delegate definition for the report load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public delegate void LoadReportHandler(object sender, GenericReportArgs args);
        /// <summary>
        /// Event that occurs when the report needs to be initialized
        /// </summary>
        public event LoadReportHandler LoadReport;

        /// <summary>
        /// Creates a new instance of the abstract report container
        /// </summary>
        public GenericReportContainer()
            {
            // Report stays null until SetupReportViewerControl has received one from a LoadReport
            // handler.
            this.Report = null;
            InitializeComponent();
            this.TabText = _T("m_PrintableReportWnd");
            Text = _T("m_PrintableReportWnd");
            this.Icon = FromBitmap(GeneralResources.popup_show);
            // Every report starts from the configured reports path, and derived classes may
            // replace it before the window is shown.
            configPath = ClientSettings.ReportsPath;
            FormScaleHelper.ApplyScale(this, new System.Drawing.SizeF(96f, 96f), System.Windows.Forms.AutoScaleMode.Dpi);
            // Applies translations to the items of the inherited tab menu.
            UIDictionary.Instance.ApplyOnMenuStrips(this.stripTabClose.DropDownItems);
            }

        /// <summary>
        /// Occurs when the form is displayed on the screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AbstractReportContainer_Shown(object sender, EventArgs e)
            {
            // When mustclose has been set, the window closes as soon as it appears and no report
            // is loaded.
            if (mustclose)
                Close();
            else
                SetupReportViewerControl();
            }

        /// <summary>
        /// Prepares the embedded report viewer control
        /// </summary>
        public virtual void SetupReportViewerControl()
            {
            var handle = Handle;

            var source = new InstanceReportSource();
            if (LoadReport != null)
                {
                var args = new GenericReportArgs();

                args.ConfigPath = configPath;
                args.HWND = Handle;

                // All subscribers share the same args object, so the last one to set Report
                // decides which report is shown.
                LoadReport.Invoke(this, args);

                // The returned report is stored in the public Report property and also used as the
                // viewer's source. If no handler sets Report, the source has no document.
                source.ReportDocument = Report = args.Report;

                reportViewer1.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;
                reportViewer1.ZoomPercent = 75;
                reportViewer1.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
                reportViewer1.ReportSource = source;
                reportViewer1.Refresh();
                // Refresh repaints the control, while RefreshReport processes the report from the
                // newly assigned source.
                reportViewer1.RefreshReport();
                }
            }

        /// <summary>
        /// Returns a translated string using the supplied key
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string _T(string name)
            {
            return TranslationDictionary.TranslateKey(name);
            }
    
        }
    }
