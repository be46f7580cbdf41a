using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.Reporting;

namespace Com.Sydevan.GET.ClientApp.Reports
{
    /// <summary>
    /// The printable report of an entity (contract, company ...): its layout reads the entity's
    /// properties as report parameters, "Parameters.Name.Text" the translated label and
    /// "Parameters.Name.Value" the formatted value, and lists its alert groups from dtAlerts (one
    /// bold row per group, then its alerts, each with the bullet of its level).
    /// </summary>
    public abstract class PrintableReportsAbstract : Report
    {
        private const int BulletSize = 12;

        /// <summary>
        /// The alert rows: alName, alValue, alMinMax (the value too: the contract report shows it under
        /// "Global value"), alPicture (the level's bullet), alRowColor and alParent (true for a group's
        /// own row).
        /// </summary>
        protected DataTable dtAlerts;

        /// <summary>
        /// Loads the entity's properties from the server and fills the report parameters and the
        /// alert rows; the alert groups are those of the report type's file in the reports folder.
        /// </summary>
        protected void Load(BOEntity entity, string reportType, string configPath, string language, IntPtr hwnd, NumberFormatInfo numberFormat)
        {
            ReportData data = new ReportData(configPath, entity, reportType, null, numberFormat);
            foreach (BOPropertyDef p in entity.Type.Properties.Values)
            {
                SetParameter(p.Name, _T("m_property_" + p.Name),
                    ReportData.FormatAutoBOObject(p.TypeDef, entity[p.Name], p.TypeDef.IsWeight, numberFormat));
            }
            SetParameter("_ENTITYTYPE", _T("m_EntityType"), _T("m_entity_" + entity.TypeName));
            SetParameter(reportType + "InformationField", _T("m_Report" + reportType + "InformationField"), null);
            SetParameter("Global_Alert", _T("m_GlobalAlert"), null);
            SetParameter("Global_Alerts", _T("m_GlobalAlerts"), null);
            SetParameter("Global_Value", _T("m_GlobalValue"), null);
            SetParameter("__CaseID", _T("m_caseIdLabel"), entity.CaseID.HasValue ? entity.CaseID.Value.ToString(CultureInfo.CurrentCulture) : string.Empty);
            // The case's own title and status text, as SectionTable prints them on the Project report.
            MessagingError error;
            CmCase caseInfo = entity.CaseID.HasValue ? Messaging.GetCaseInformation(entity.CaseID.Value, out error) : null;
            CmStatusEnum status;
            SetParameter("__CaseName", _T("m_CaseName"), caseInfo != null && caseInfo.LatestCaseInfo != null ? caseInfo.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String() : string.Empty);
            SetParameter("__CaseStatus", _T("m_CaseStatus"), Enum.TryParse(entity.CaseStatus, true, out status) ? _T(status.GetEnumDescription()) : string.Empty);
            SetParameter("__CaseBlackWhiteListedIndicator", _T("m_CaseBlackWhiteListedIndicator"), entity.CaseBlackWhiteListedIndicator ?? string.Empty);

            dtAlerts = new DataTable("Alerts");
            dtAlerts.Columns.Add("alName");
            dtAlerts.Columns.Add("alValue");
            dtAlerts.Columns.Add("alMinMax");
            dtAlerts.Columns.Add("alPicture", typeof(Image));
            dtAlerts.Columns.Add("alRowColor", typeof(Color));
            dtAlerts.Columns.Add("alParent", typeof(bool));
            DataSet ds = new DataSet();
            data.DataSetAlertFromXml(ds, entity, reportType, numberFormat);
            ColorGradient gradient = new ColorGradient(UserSettings.GradientColorString);
            foreach (DataRow group in ds.Tables["MainAlerts"].Rows)
            {
                AddAlert(group, gradient, true);
                DataTable alerts = group["subalerts"] as DataTable;
                if (alerts != null)
                {
                    foreach (DataRow alert in alerts.Rows)
                        AddAlert(alert, gradient, false);
                }
            }
        }

        private void SetParameter(string name, string text, object value)
        {
            ReportParameter p = ReportParameters[name];
            p.Text = text;
            p.Value = value;
        }

        private void AddAlert(DataRow row, ColorGradient gradient, bool parent)
        {
            double level;
            double? norm = double.TryParse(Convert.ToString(row["alertNorm"], CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out level)
                && !double.IsNaN(level) ? (double?)Math.Max(0, Math.Min(1, level)) : null;
            dtAlerts.Rows.Add(_T("m_property_" + row["alertName"]), row["alertValue"], row["alertValue"],
                Bullet(norm.HasValue ? gradient.GetColor(norm.Value) : Color.Silver),
                parent ? Color.Gainsboro : Color.White, parent);
        }

        private static Image Bullet(Color color)
        {
            Bitmap bmp = new Bitmap(BulletSize, BulletSize);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush b = new SolidBrush(color))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(b, 1, 1, BulletSize - 2, BulletSize - 2);
            }
            return bmp;
        }

        protected static string _T(string key)
        {
            return TranslationDictionary.TranslateKey(key);
        }
    }
}
