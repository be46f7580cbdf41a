using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Com.Sydevan.GET.ClientApp.Reports
{
    /// <summary>
    /// Layout of the case report, plainly laid out: a title, the general information as
    /// label/value rows, the description, the risk evolution (a led per risk family, initial and
    /// current state), then the history table bound to alertDataSource1.
    /// </summary>
    public partial class CasePrintableReport
    {
        private const double WidthCm = 15.92, RowCm = 0.6;

        private static readonly string[] GeneralRows =
        {
            "CASE_ID", "MEMBER_STATE", "CASE_TYPE", "OPERATING_PROGRAM", "TARGET_ID", "AMOUNT", "TARGET_NAME", "STATUS",
            "CREATION_DATE", "CREATED_BY", "ASSIGNED_TO", "UPDATE_DATE", "UPDATE_BY"
        };

        private static readonly string[] RiskFamilies =
        {
            "OVERALL", "PROCUREMENT", "CONTRACTMGT", "ELIGIBILITY", "PERFORMANCE", "CONCENTRATION", "OTHER", "REPUTATION_AND_FRAUD"
        };

        private void InitializeComponent()
        {
            Width = Unit.Cm(WidthCm);
            alertDataSource1 = new ObjectDataSource();

            pageHeaderSection1 = new PageHeaderSection { Name = "pageHeaderSection1", Height = Unit.Cm(1.2) };
            textBoxTitle = Text("=Parameters.CASE_TITLE.Value", 0, 0, WidthCm - 1, true);
            textBox54 = new PictureBox { Name = "textBox54", Visible = false, Location = Pos(WidthCm - 0.8, 0), Size = Size(0.6, 0.6) };
            pageHeaderSection1.Items.AddRange(new ReportItemBase[] { textBoxTitle, textBox54 });

            // General information: one label/value row per parameter
            groupHeaderSection = new GroupHeaderSection { Name = "groupHeaderSection", Height = Unit.Cm(RowCm * GeneralRows.Length) };
            tableGeneralInfo = new Table { Name = "tableGeneralInfo", Size = Size(WidthCm, RowCm * GeneralRows.Length) };
            tableGeneralInfo.Body.Columns.Add(new TableBodyColumn(Unit.Cm(WidthCm / 3)));
            tableGeneralInfo.Body.Columns.Add(new TableBodyColumn(Unit.Cm(WidthCm * 2 / 3)));
            for (int i = 0; i < GeneralRows.Length; i++)
            {
                tableGeneralInfo.Body.Rows.Add(new TableBodyRow(Unit.Cm(RowCm)));
                tableGeneralInfo.Body.SetCellContent(i, 0, Text("=Parameters.LABEL_" + GeneralRows[i] + ".Value", 0, 0, WidthCm / 3, true));
                tableGeneralInfo.Body.SetCellContent(i, 1, Text("=Parameters." + GeneralRows[i] + ".Value", 0, 0, WidthCm * 2 / 3, false));
            }
            groupHeaderSection.Items.Add(tableGeneralInfo);

            // Description (hidden with its title when the options leave it out)
            groupHeaderSection1 = new GroupHeaderSection { Name = "groupHeaderSection1", Height = Unit.Cm(RowCm) };
            groupHeaderSection1.Items.Add(Text("=Parameters.LABEL_DESCRIPTION.Value", 0, 0, WidthCm, true));
            groupHeaderSection2 = new GroupHeaderSection { Name = "groupHeaderSection2", Height = Unit.Cm(RowCm * 3) };
            groupHeaderSection2.Items.Add(Text("=Parameters.DESCRIPTION.Value", 0, 0, WidthCm, false));

            // Risk evolution: families in columns, initial and current state in rows
            double col = WidthCm / (RiskFamilies.Length + 1);
            Panel risks = new Panel { Name = "panelRiskEvolution", Size = Size(WidthCm, RowCm * 4) };
            risks.Items.Add(Text("=Parameters.LABEL_RISK_EVOLUTION.Value", 0, 0, WidthCm, true));
            risks.Items.Add(Text("=Parameters.LABEL_INITIAL_STATE.Value", 0, RowCm * 2, col, false));
            risks.Items.Add(Text("=Parameters.LABEL_CURRENT_STATE.Value", 0, RowCm * 3, col, false));
            for (int i = 0; i < RiskFamilies.Length; i++)
            {
                string family = RiskFamilies[i] == "CONTRACTMGT" ? "CONTRACT_MGT" : RiskFamilies[i];
                risks.Items.Add(Text("=Parameters.LABEL_" + family + ".Value", col * (i + 1), RowCm, col, false));
                risks.Items.Add(new PictureBox { Name = "pictureBoxIS_" + RiskFamilies[i], Location = Pos(col * (i + 1), RowCm * 2), Size = Size(0.5, 0.5) });
                risks.Items.Add(new PictureBox { Name = "pictureBoxCS_" + RiskFamilies[i], Location = Pos(col * (i + 1), RowCm * 3), Size = Size(0.5, 0.5) });
            }
            groupFooterSection1 = new GroupFooterSection { Name = "groupFooterSection1", Height = Unit.Cm(RowCm * 4.5) };
            groupFooterSection1.Items.Add(risks);

            // History, one row per action
            groupHeaderSection3 = new GroupHeaderSection { Name = "groupHeaderSection3", Height = Unit.Cm(RowCm * 3) };
            string[] history = { "DateTime", "User", "Action", "Details" };
            double[] widths = { 2.5, 3.5, 3.5, WidthCm - 9.5 };
            table3 = new Table { Name = "table3", DataSource = alertDataSource1, Location = Pos(0, RowCm), Size = Size(WidthCm, RowCm * 2) };
            table3.Body.Rows.Add(new TableBodyRow(Unit.Cm(RowCm)));
            for (int i = 0; i < history.Length; i++)
            {
                table3.Body.Columns.Add(new TableBodyColumn(Unit.Cm(widths[i])));
                table3.ColumnGroups.Add(new TableGroup { ReportItem = Text("=Parameters.LABEL_" + history[i].ToUpper().Replace("DATETIME", "DATE_TIME") + ".Value", 0, 0, widths[i], true) });
                table3.Body.SetCellContent(0, i, Text("=Fields." + history[i], 0, 0, widths[i], false));
            }
            groupHeaderSection3.Items.Add(Text("=Parameters.HISTORY_LABEL.Value", 0, 0, WidthCm, true));
            groupHeaderSection3.Items.Add(table3);

            Items.AddRange(new ReportItemBase[]
            {
                pageHeaderSection1, groupHeaderSection, groupHeaderSection1, groupHeaderSection2, groupFooterSection1, groupHeaderSection3
            });
        }

        /// <summary>
        /// Colours a risk led from its parameter (the led's name less "pictureBox"), a score that the
        /// type of its property (the one the case window maps to the led's column) normalises along
        /// the user's gradient, as the business card does; a led whose value is not a number stays
        /// grey. Pictures that are no leds are left alone.
        /// </summary>
        private void FillLedColor(PictureBox pb, IntPtr hwnd)
        {
            string key = pb.Name.Substring("pictureBox".Length);
            if (!columnMapping.ContainsKey(key))
                return;
            object value = ReportParameters[key].Value;
            string text = value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            Color color = Color.Silver;
            if (isNumeric.IsMatch(text))
            {
                BOTypeDef type = data.Pdefs.First(p => data.MappedValues[p.Name] == columnMapping[key]).TypeDef;
                double level = Math.Max(0, Math.Min(1, type.NormalizeValue(double.Parse(text, System.Globalization.CultureInfo.InvariantCulture))));
                color = new ColorGradient(UserSettings.GradientColorString).GetColor(type.ReverseGradient ? level : 1 - level);
            }
            pb.Value = Bullet(pb, hwnd, color, Color.Gray);
        }

        /// <summary>
        /// Shows whether a whitelisted case was white- or blacklisted: a white or a black bullet.
        /// </summary>
        private void PaintBlackWhiteListIndicator(string mode, PictureBox pb)
        {
            bool black = mode.IndexOf("black", StringComparison.OrdinalIgnoreCase) >= 0;
            pb.Value = Bullet(pb, IntPtr.Zero, black ? Color.Black : Color.White, Color.Black);
        }

        private static Image Bullet(PictureBox pb, IntPtr hwnd, Color fill, Color border)
        {
            float dpi = 96;
            if (hwnd != IntPtr.Zero)
            {
                using (Graphics g = Graphics.FromHwnd(hwnd))
                    dpi = g.DpiX;
            }
            int size = Math.Max(8, (int)(pb.Width.Value / InchPerCm * dpi)); // leds are laid out in cm
            Bitmap bmp = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush b = new SolidBrush(fill))
            using (Pen p = new Pen(border))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(b, 1, 1, size - 3, size - 3);
                g.DrawEllipse(p, 1, 1, size - 3, size - 3);
            }
            return bmp;
        }

        private static TextBox Text(string value, double left, double top, double width, bool bold)
        {
            TextBox t = new TextBox { Value = value, Location = Pos(left, top), Size = Size(width, RowCm) };
            t.Style.Font.Bold = bold;
            return t;
        }

        private static PointU Pos(double left, double top)
        {
            return new PointU(Unit.Cm(left), Unit.Cm(top));
        }

        private static SizeU Size(double width, double height)
        {
            return new SizeU(Unit.Cm(width), Unit.Cm(height));
        }
    }
}
