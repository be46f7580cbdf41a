/*
 * Builds a printable entity report in code: a header with the entity type and display name, a
 * two-column table with one label/value row per property of the entity's type, and below it a
 * one-row table repeated per alert. Every cell holds a report expression that reads report
 * parameters or alert fields, so the constructor first lays out the whole report and then calls
 * Load to supply those values. Because the rows come from entity.Type.Properties, one layout fits
 * any entity type the subclasses pass in.
 */
using System;
using System.Globalization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Com.Sydevan.GET.ClientApp.Reports
{
    /// <summary>
    /// The printable report of a company, beneficiary or contractor: a title, one label/value row
    /// per property of the entity's type (read from the report parameters that Load fills), then
    /// the alert rows. The layout follows the entity's type, so one layout serves the three.
    /// </summary>
    public abstract class EntityPrintableReport : PrintableReportsAbstract
    {
        /// <summary>
        /// Printable width in centimetres; the three alert columns add up to exactly this value.
        /// </summary>
        private const double PageWidthCm = 15.92;
        /// <summary>
        /// Alert table source; it is bound to dtAlerts only after Load has run.
        /// </summary>
        private readonly ObjectDataSource alertsDataSource = new ObjectDataSource();

        protected EntityPrintableReport(BOEntity entity, string configPath, string language, IntPtr hwnd, NumberFormatInfo numberFormat)
        {
            Width = Unit.Cm(PageWidthCm);
            PageHeaderSection header = new PageHeaderSection();
            header.Height = Unit.Cm(1.2);
            header.Items.Add(Cell("=Parameters._ENTITYTYPE.Value", 0, 0, PageWidthCm / 2, true));
            // The display name is plain text read now, not an expression resolved when the report
            // renders.
            header.Items.Add(Cell(entity.DisplayName, PageWidthCm / 2, 0, PageWidthCm / 2, true));

            Table properties = new Table();
            properties.Location = new PointU(Unit.Cm(0), Unit.Cm(0));
            properties.Body.Columns.Add(new TableBodyColumn(Unit.Cm(PageWidthCm / 2)));
            properties.Body.Columns.Add(new TableBodyColumn(Unit.Cm(PageWidthCm / 2)));
            int row = 0;
            foreach (BOPropertyDef p in entity.Type.Properties.Values)
            {
                properties.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6)));
                // The left cell shows the parameter's Text as the label and the right cell its
                // Value.
                properties.Body.SetCellContent(row, 0, Cell("=Parameters." + p.Name + ".Text", 0, 0, PageWidthCm / 2, true));
                properties.Body.SetCellContent(row, 1, Cell("=Parameters." + p.Name + ".Value", 0, 0, PageWidthCm / 2, false));
                row++;
            }
            // Each row is 0.6 cm high, so 10 properties give a 6 cm table.
            properties.Height = Unit.Cm(0.6 * row);

            Table alerts = new Table();
            // Alerts start 0.5 cm below the property table, e.g. at 6.5 cm for 10 properties.
            alerts.Location = new PointU(Unit.Cm(0), Unit.Cm(0.6 * row + 0.5));
            alerts.DataSource = alertsDataSource;
            // 0.8 + 11.12 + 4 = 15.92 cm, the full page width.
            double[] widths = { 0.8, 11.12, 4 };
            foreach (double w in widths)
                alerts.Body.Columns.Add(new TableBodyColumn(Unit.Cm(w)));
            alerts.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6)));
            PictureBox bullet = new PictureBox();
            // The bullet image comes from each alert row's alPicture field.
            bullet.Value = "=Fields.alPicture";
            bullet.Size = new SizeU(Unit.Cm(0.6), Unit.Cm(0.6));
            alerts.Body.SetCellContent(0, 0, bullet);
            alerts.Body.SetCellContent(0, 1, Cell("=Fields.alName", 0, 0, widths[1], false));
            alerts.Body.SetCellContent(0, 2, Cell("=Fields.alValue", 0, 0, widths[2], false));
            alerts.Height = Unit.Cm(0.6);

            DetailSection detail = new DetailSection();
            // Property rows, the 0.5 cm gap and one 0.6 cm alert row: 7.1 cm for 10 properties.
            detail.Height = Unit.Cm(0.6 * row + 1.1);
            detail.Items.Add(properties);
            detail.Items.Add(alerts);
            Items.Add(header);
            Items.Add(detail);

            // The layout must already exist here, because Load fills the parameters and alert data
            // that its expressions refer to.
            Load(entity, entity.TypeName, configPath, language, hwnd, numberFormat);
            alertsDataSource.DataSource = dtAlerts;
        }

        /// <summary>
        /// Every text cell is one 0.6 cm row high; only the position, width and boldness change.
        /// </summary>
        private static TextBox Cell(string value, double left, double top, double width, bool bold)
        {
            TextBox t = new TextBox();
            t.Value = value;
            t.Location = new PointU(Unit.Cm(left), Unit.Cm(top));
            t.Size = new SizeU(Unit.Cm(width), Unit.Cm(0.6));
            t.Style.Font.Bold = bold;
            return t;
        }
    }
}
