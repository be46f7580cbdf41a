// Stand-in for Telerik ReportViewer for WinForms (Telerik.ReportViewer.WinForms): a control that shows the pages
// of a report and prints them, written from the GET client's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Report = Telerik.Reporting.Report;
using InstanceReportSource = Telerik.Reporting.InstanceReportSource;

namespace Telerik.ReportViewer.WinForms
{
    public enum ViewMode { Interactive, PrintPreview }
    public enum ZoomMode { FullPage, PageWidth, Percent }

    /// <summary>The texts the viewer shows.</summary>
    public class ReportViewerResources
    {
        public string AllFiles { get; set; } = "All files";
        public string BackToolTip { get; set; } = "Back";
        public string CurrentPageToolTip { get; set; } = "Current page";
        public string DocumentMapToolTip { get; set; } = "Document map";
        public string ExportToolTip { get; set; } = "Export";
        public string FirstPageToolTip { get; set; } = "First page";
        public string ForwardToolTip { get; set; } = "Forward";
        public string GenericMessageBoxCaption { get; set; } = "Report";
        public string LabelOf { get; set; } = "of";
        public string LastPageToolTip { get; set; } = "Last page";
        public string MissingReportSource { get; set; } = "No report";
        public string NextPageToolTip { get; set; } = "Next page";
        public string NoPageToDisplay { get; set; } = "No page to display";
        public string PageSetupToolTip { get; set; } = "Page setup";
        public string ParametersToolTip { get; set; } = "Parameters";
        public string PreviousPageToolTip { get; set; } = "Previous page";
        public string PrintPreviewToolTip { get; set; } = "Print preview";
        public string PrintToolTip { get; set; } = "Print";
        public string ProcessingReportMessage { get; set; } = "Generating report...";
        public string RefreshToolTip { get; set; } = "Refresh";
        public string ReportParametersFalseValueLabel { get; set; } = "False";
        public string ReportParametersInputDataError { get; set; } = "Invalid input";
        public string ReportParametersInvalidValueText { get; set; } = "Invalid value";
        public string ReportParametersNoValueText { get; set; } = "No value";
        public string ReportParametersNullText { get; set; } = "Null";
        public string ReportParametersPreviewButtonText { get; set; } = "Preview";
        public string ReportParametersSelectAllText { get; set; } = "Select all";
        public string ReportParametersSelectAValueText { get; set; } = "Select a value";
        public string ReportParametersTrueValueLabel { get; set; } = "True";
        public string StopProcessing { get; set; } = "Stop";
        public string StopToolTip { get; set; } = "Stop";
        public string TotalPagesToolTip { get; set; } = "Total pages";
        public string ZoomToolTip { get; set; } = "Zoom";
        public string ZoomToPageWidth { get; set; } = "Page width";
        public string ZoomToWholePage { get; set; } = "Whole page";
    }

    /// <summary>Shows the report's pages one under the other, with a print button.</summary>
    public class ReportViewer : UserControl
    {
        private readonly ToolStrip tools = new ToolStrip();
        private readonly System.Windows.Forms.Panel pagesPanel = new System.Windows.Forms.Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
        private List<Bitmap> pages = new List<Bitmap>();

        public ReportViewer()
        {
            // The toolbar here holds only this Print button, while the Telerik viewer's toolbar
            // also has page navigation, zoom, export, refresh and page setup buttons.
            ToolStripButton print = new ToolStripButton("Print");
            print.Click += (s, e) => Print();
            tools.Items.Add(print);
            Controls.Add(pagesPanel);
            Controls.Add(tools);
        }

        public ReportViewerResources Resources { get; } = new ReportViewerResources();
        public InstanceReportSource ReportSource { get; set; }
        /// <summary>
        /// ViewMode and ZoomMode are stored but never read in this stub, which always shows pages
        /// one under the other at ZoomPercent; Telerik switches between interactive and
        /// print-preview layout and fits pages by ZoomMode.
        /// </summary>
        public ViewMode ViewMode { get; set; }
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; } = 100;

        private Report Report { get { return ReportSource == null ? null : ReportSource.ReportDocument; } }

        /// <summary>Lays the report out again and shows its pages.</summary>
        public void RefreshReport()
        {
            tools.Items[0].ToolTipText = Resources.PrintToolTip;
            foreach (Bitmap b in pages)
                b.Dispose();
            pagesPanel.Controls.Clear();
            // Pages are rendered at once on the calling thread here, whereas Telerik processes the
            // report in the background while showing its processing message.
            pages = Report == null ? new List<Bitmap>() : Report.RenderPages(ZoomPercent / 100f * 96 / 72);
            if (pages.Count == 0)
            {
                pagesPanel.Controls.Add(new Label { Text = Report == null ? Resources.MissingReportSource : Resources.NoPageToDisplay, AutoSize = true });
                return;
            }
            int y = 8;
            foreach (Bitmap b in pages)
            {
                pagesPanel.Controls.Add(new System.Windows.Forms.PictureBox { Image = b, Size = b.Size, Location = new Point(8, y) });
                y += b.Height + 8;
            }
        }

        private void Print()
        {
            if (Report == null)
                return;
            using (PrintDocument doc = new PrintDocument())
            using (PrintDialog dlg = new PrintDialog { Document = doc })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    Report.Print(doc);
            }
        }
    }
}
