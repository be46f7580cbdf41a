using System;
using System.Collections.Generic;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Drawing;
using Com.Sydevan.GET.ClientComponents;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Reports;

namespace Com.Sydevan.GET.ClientApp.Reports
{
    /// <summary>
    /// Printable report showing the details and alerts of a contract.
    /// </summary>
    public class ContractPrintableReport : PrintableReportsAbstract
    {
        #region ConstantCalibrations
        const double InchPerCm = 2.54;
        #endregion

        #region Member Variables

        private Telerik.Reporting.Chart Graph = new Telerik.Reporting.Chart();
        #endregion
        /// <summary>
        /// Builds only the layout, with no entity data or parameters loaded.
        /// </summary>
        public ContractPrintableReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// hwnd must be a valid window handle, because both pixel branches read DPI from it.
        /// </summary>
        public ContractPrintableReport(BOEntity entity, string ConfigPath, string language, IntPtr hwnd, System.Globalization.NumberFormatInfo numberFormat)
            : this()
        {
            double pos, pos2;
            // ChartPosition is laid out in pixels, so this branch runs with the layout as built.
            // Dividing pixels by the window's DPI gives inches: 20 px at 96 DPI is about 0.21 in.
            if (this.ChartPosition.Left.Type == UnitType.Pixel)
            {
                // DPI comes from the window passed in, so the result follows that screen's
                // scaling.
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(hwnd);
                pos = this.ChartPosition.Left.Value / graphics.DpiX;
            }
            else pos2 = this.ChartPosition.Left.Value;
            double Pos3, posY;
            // Same conversion for the vertical offset: 408.19 px at 96 DPI is about 4.25 in.
            if (this.ChartPosition.Top.Type == UnitType.Pixel)
            {
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(hwnd);
                Pos3 = this.ChartPosition.Top.Value / graphics.DpiY;
            }
            else posY = this.ChartPosition.Top.Value;

            // The position is read before loading, while ChartPosition still has its layout
            // values. The entity's own TypeName is passed as the type argument.
            this.Load(entity, entity.TypeName, ConfigPath, language, hwnd, numberFormat);
            // ChartPosition serves only as a placement marker. Hiding it keeps the ellipse off the
            // printed page.
            this.ChartPosition.Visible = false;
            // table2 reads alertsDataSource1, so it lists whatever dtAlerts holds once Load has
            // returned. Binding before Load would not pick up the alerts it produces.
            alertsDataSource1.DataSource = dtAlerts;        
        }

        /// <summary>
        /// Builds the fixed layout. table1 has 13 rows of four 3.98 cm columns holding label/value
        /// pairs, where labels read Parameters.X.Text and values read Parameters.X.Value. Rows 10
        /// and 11 join their last three columns into one 11.94 cm cell. table2 repeats one row per
        /// alert from alertsDataSource1. Width 15.92 cm is A4's 21 cm minus two 2.54 cm margins (21
        /// - 5.08 = 15.92), so wider columns would push content past the printable area.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup12 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup13 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup14 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup15 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup16 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup17 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup18 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup19 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup20 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup21 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup22 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup23 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup24 = new Telerik.Reporting.TableGroup();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractPrintableReport));
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox8 = new Telerik.Reporting.TextBox();
            this.textBox11 = new Telerik.Reporting.TextBox();
            this.textBox59 = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.textBox37 = new Telerik.Reporting.TextBox();
            this.textBox40 = new Telerik.Reporting.TextBox();
            this.textBox48 = new Telerik.Reporting.TextBox();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.table1 = new Telerik.Reporting.Table();
            this.textBox19 = new Telerik.Reporting.TextBox();
            this.textBox7 = new Telerik.Reporting.TextBox();
            this.textBox15 = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox12 = new Telerik.Reporting.TextBox();
            this.textBox16 = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.textBox9 = new Telerik.Reporting.TextBox();
            this.textBox17 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            this.textBox10 = new Telerik.Reporting.TextBox();
            this.textBox18 = new Telerik.Reporting.TextBox();
            this.textBox14 = new Telerik.Reporting.TextBox();
            this.textBox20 = new Telerik.Reporting.TextBox();
            this.textBox21 = new Telerik.Reporting.TextBox();
            this.textBox22 = new Telerik.Reporting.TextBox();
            this.textBox91 = new Telerik.Reporting.TextBox();
            this.textBox92 = new Telerik.Reporting.TextBox();
            this.textBox133 = new Telerik.Reporting.TextBox();
            this.textBox134 = new Telerik.Reporting.TextBox();
            this.textBox135 = new Telerik.Reporting.TextBox();
            this.textBox136 = new Telerik.Reporting.TextBox();
            this.textBox137 = new Telerik.Reporting.TextBox();
            this.textBox164 = new Telerik.Reporting.TextBox();
            this.textBox165 = new Telerik.Reporting.TextBox();
            this.textBox181 = new Telerik.Reporting.TextBox();
            this.textBox185 = new Telerik.Reporting.TextBox();
            this.textBox187 = new Telerik.Reporting.TextBox();
            this.textBox188 = new Telerik.Reporting.TextBox();
            this.textBox189 = new Telerik.Reporting.TextBox();
            this.textBox190 = new Telerik.Reporting.TextBox();
            this.textBox192 = new Telerik.Reporting.TextBox();
            this.textBox193 = new Telerik.Reporting.TextBox();
            this.textBox196 = new Telerik.Reporting.TextBox();
            this.textBox198 = new Telerik.Reporting.TextBox();
            this.textBox195 = new Telerik.Reporting.TextBox();
            this.textBox24 = new Telerik.Reporting.TextBox();
            this.textBox31 = new Telerik.Reporting.TextBox();
            this.textBox32 = new Telerik.Reporting.TextBox();
            this.textBox33 = new Telerik.Reporting.TextBox();
            this.textBox27 = new Telerik.Reporting.TextBox();
            this.textBox34 = new Telerik.Reporting.TextBox();
            this.textBox35 = new Telerik.Reporting.TextBox();
            this.textBox13 = new Telerik.Reporting.TextBox();
            this.textBox28 = new Telerik.Reporting.TextBox();
            this.textBox39 = new Telerik.Reporting.TextBox();
            this.textBox29 = new Telerik.Reporting.TextBox();
            this.textBox23 = new Telerik.Reporting.TextBox();
            this.table2 = new Telerik.Reporting.Table();
            this.textBox43 = new Telerik.Reporting.TextBox();
            this.textBox44 = new Telerik.Reporting.TextBox();
            this.pictureBox1 = new Telerik.Reporting.PictureBox();
            this.alertsDataSource1 = new Telerik.Reporting.ObjectDataSource();
            this.ChartPosition = new Telerik.Reporting.Shape();
            this.textBox45 = new Telerik.Reporting.TextBox();
            this.pictureBoxAR_PRJ_LeadTimePubSignature = new Telerik.Reporting.PictureBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.pictureBox2 = new Telerik.Reporting.PictureBox();
            this.textBoxTitle = new Telerik.Reporting.TextBox();
            this.textBox49 = new Telerik.Reporting.TextBox();
            this.textBox50 = new Telerik.Reporting.TextBox();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.shape2 = new Telerik.Reporting.Shape();
            this.textBox57 = new Telerik.Reporting.TextBox();
            this.textBox30 = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // textBox3
            // 
            this.textBox3.CanShrink = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox3.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox3.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox3.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox3.Style.BorderStyle.Right = BorderType.None;
            this.textBox3.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox3.Style.Font.Size = Unit.Point(8D);
            this.textBox3.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox3.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox3.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox3.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox3.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox3.StyleName = "";
            this.textBox3.Value = "= Parameters.ContractID.Text";
            // 
            // textBox8
            // 
            this.textBox8.CanShrink = true;
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox8.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox8.Style.BorderStyle.Right = BorderType.None;
            this.textBox8.Style.Font.Size = Unit.Point(8D);
            this.textBox8.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox8.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox8.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox8.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox8.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox8.StyleName = "";
            this.textBox8.Value = "= Parameters.ContractID.Value";
            // 
            // textBox11
            // 
            this.textBox11.CanShrink = true;
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox11.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox11.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox11.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox11.Style.BorderStyle.Right = BorderType.None;
            this.textBox11.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox11.Style.Font.Size = Unit.Point(8D);
            this.textBox11.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox11.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox11.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox11.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox11.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox11.StyleName = "";
            this.textBox11.Value = "= Parameters.ContractID.Text";
            // 
            // textBox59
            // 
            this.textBox59.CanShrink = true;
            this.textBox59.Name = "textBox59";
            this.textBox59.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox59.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox59.Style.BorderStyle.Right = BorderType.None;
            this.textBox59.Style.Font.Size = Unit.Point(8D);
            this.textBox59.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox59.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox59.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox59.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox59.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox59.StyleName = "";
            this.textBox59.Value = "= Parameters.ContractID.Value";
            // 
            // textBox1
            // 
            this.textBox1.CanShrink = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new SizeU(Unit.Cm(15.919899940490723D), Unit.Cm(0.5999998450279236D));
            this.textBox1.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.textBox1.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox1.Style.BorderStyle.Right = BorderType.None;
            this.textBox1.Style.Color = System.Drawing.Color.White;
            this.textBox1.Style.Font.Bold = true;
            this.textBox1.Style.Font.Size = Unit.Point(9D);
            this.textBox1.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox1.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox1.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox1.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox1.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox1.StyleName = "";
            this.textBox1.Value = "=Parameters.ContractInformationField.Text";
            // 
            // textBox37
            // 
            this.textBox37.Name = "textBox37";
            this.textBox37.Size = new SizeU(Unit.Cm(12.517485618591309D), Unit.Cm(0.4999999701976776D));
            this.textBox37.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.textBox37.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox37.Style.BorderStyle.Bottom = BorderType.None;
            this.textBox37.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox37.Style.BorderStyle.Left = BorderType.None;
            this.textBox37.Style.BorderStyle.Right = BorderType.None;
            this.textBox37.Style.Font.Bold = true;
            this.textBox37.Style.Font.Size = Unit.Point(9D);
            this.textBox37.Style.Padding.Left = Unit.Cm(1D);
            this.textBox37.Style.TextAlign = HorizontalAlign.Left;
            this.textBox37.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox37.Value = "=Parameters.Global_Alert.Text";
            // 
            // textBox40
            // 
            this.textBox40.Name = "textBox40";
            this.textBox40.Size = new SizeU(Unit.Cm(1.7589890956878662D), Unit.Cm(0.4999999701976776D));
            this.textBox40.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.textBox40.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox40.Style.BorderStyle.Bottom = BorderType.None;
            this.textBox40.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox40.Style.BorderStyle.Left = BorderType.None;
            this.textBox40.Style.BorderStyle.Right = BorderType.None;
            this.textBox40.Style.Font.Bold = true;
            this.textBox40.Style.Font.Size = Unit.Point(9D);
            this.textBox40.Style.TextAlign = HorizontalAlign.Center;
            this.textBox40.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox40.Value = "=Parameters.Global_Value.Text";
            // 
            // textBox48
            // 
            this.textBox48.Name = "textBox48";
            this.textBox48.Size = new SizeU(Unit.Cm(1.6434246301651D), Unit.Cm(0.4999999701976776D));
            this.textBox48.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.textBox48.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox48.Style.BorderStyle.Bottom = BorderType.None;
            this.textBox48.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox48.Style.BorderStyle.Left = BorderType.None;
            this.textBox48.Style.BorderStyle.Right = BorderType.None;
            this.textBox48.Style.Font.Bold = true;
            this.textBox48.Style.Font.Size = Unit.Point(9D);
            this.textBox48.Style.TextAlign = HorizontalAlign.Right;
            this.textBox48.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox48.StyleName = "";
            this.textBox48.Value = "";
            // 
            // textBox2
            // 
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new SizeU(Unit.Cm(15.919899940490723D), Unit.Cm(0.4999999701976776D));
            this.textBox2.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.textBox2.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox2.Style.BorderStyle.Bottom = BorderType.None;
            this.textBox2.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox2.Style.BorderStyle.Left = BorderType.None;
            this.textBox2.Style.BorderStyle.Right = BorderType.None;
            this.textBox2.Style.Color = System.Drawing.Color.White;
            this.textBox2.Style.Font.Bold = true;
            this.textBox2.Style.Font.Size = Unit.Point(9D);
            this.textBox2.Style.Padding.Left = Unit.Cm(1D);
            this.textBox2.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox2.StyleName = "";
            this.textBox2.Value = "=Parameters.Global_Alerts.Text";
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(11.39989948272705D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.table1,
            this.table2,
            this.ChartPosition});
            this.detail.Name = "detail";
            // 
            // table1
            // 
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(3.9799749851226807D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(3.9799749851226807D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(3.9799749851226807D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(3.9799749851226807D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5D)));
            this.table1.Body.SetCellContent(0, 0, this.textBox19);
            this.table1.Body.SetCellContent(1, 0, this.textBox7);
            this.table1.Body.SetCellContent(2, 0, this.textBox15);
            this.table1.Body.SetCellContent(0, 1, this.textBox4);
            this.table1.Body.SetCellContent(1, 1, this.textBox12);
            this.table1.Body.SetCellContent(2, 1, this.textBox16);
            this.table1.Body.SetCellContent(0, 2, this.textBox5);
            this.table1.Body.SetCellContent(1, 2, this.textBox9);
            this.table1.Body.SetCellContent(2, 2, this.textBox17);
            this.table1.Body.SetCellContent(0, 3, this.textBox6);
            this.table1.Body.SetCellContent(1, 3, this.textBox10);
            this.table1.Body.SetCellContent(2, 3, this.textBox18);
            this.table1.Body.SetCellContent(3, 0, this.textBox14);
            this.table1.Body.SetCellContent(3, 1, this.textBox20);
            this.table1.Body.SetCellContent(3, 2, this.textBox21);
            this.table1.Body.SetCellContent(3, 3, this.textBox22);
            this.table1.Body.SetCellContent(4, 0, this.textBox91);
            this.table1.Body.SetCellContent(4, 1, this.textBox92);
            this.table1.Body.SetCellContent(5, 0, this.textBox133);
            this.table1.Body.SetCellContent(5, 1, this.textBox134);
            this.table1.Body.SetCellContent(5, 2, this.textBox135);
            this.table1.Body.SetCellContent(5, 3, this.textBox136);
            this.table1.Body.SetCellContent(6, 0, this.textBox137);
            this.table1.Body.SetCellContent(6, 1, this.textBox164);
            this.table1.Body.SetCellContent(6, 2, this.textBox165);
            this.table1.Body.SetCellContent(6, 3, this.textBox181);
            this.table1.Body.SetCellContent(7, 2, this.textBox185);
            this.table1.Body.SetCellContent(7, 3, this.textBox187);
            this.table1.Body.SetCellContent(8, 0, this.textBox188);
            this.table1.Body.SetCellContent(8, 1, this.textBox189);
            this.table1.Body.SetCellContent(8, 2, this.textBox190);
            this.table1.Body.SetCellContent(8, 3, this.textBox192);
            this.table1.Body.SetCellContent(9, 0, this.textBox193);
            this.table1.Body.SetCellContent(9, 2, this.textBox196);
            this.table1.Body.SetCellContent(9, 1, this.textBox198);
            this.table1.Body.SetCellContent(9, 3, this.textBox195);
            this.table1.Body.SetCellContent(7, 0, this.textBox24);
            this.table1.Body.SetCellContent(7, 1, this.textBox31);
            this.table1.Body.SetCellContent(4, 2, this.textBox32);
            this.table1.Body.SetCellContent(4, 3, this.textBox33);
            this.table1.Body.SetCellContent(10, 0, this.textBox27);
            this.table1.Body.SetCellContent(12, 3, this.textBox34);
            this.table1.Body.SetCellContent(12, 0, this.textBox35);
            this.table1.Body.SetCellContent(12, 1, this.textBox13);
            this.table1.Body.SetCellContent(12, 2, this.textBox28);
            this.table1.Body.SetCellContent(11, 0, this.textBox39);
            this.table1.Body.SetCellContent(11, 1, this.textBox29, 1, 3);
            this.table1.Body.SetCellContent(10, 1, this.textBox23, 1, 3);
            tableGroup2.Name = "group";
            tableGroup2.ReportItem = this.textBox3;
            tableGroup3.Name = "group1";
            tableGroup3.ReportItem = this.textBox8;
            tableGroup4.Name = "group2";
            tableGroup4.ReportItem = this.textBox11;
            tableGroup5.Name = "group3";
            tableGroup5.ReportItem = this.textBox59;
            tableGroup1.ChildGroups.Add(tableGroup2);
            tableGroup1.ChildGroups.Add(tableGroup3);
            tableGroup1.ChildGroups.Add(tableGroup4);
            tableGroup1.ChildGroups.Add(tableGroup5);
            tableGroup1.ReportItem = this.textBox1;
            this.table1.ColumnGroups.Add(tableGroup1);
            this.table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox19,
            this.textBox4,
            this.textBox5,
            this.textBox6,
            this.textBox7,
            this.textBox12,
            this.textBox9,
            this.textBox10,
            this.textBox15,
            this.textBox16,
            this.textBox17,
            this.textBox18,
            this.textBox14,
            this.textBox20,
            this.textBox21,
            this.textBox22,
            this.textBox91,
            this.textBox92,
            this.textBox32,
            this.textBox33,
            this.textBox133,
            this.textBox134,
            this.textBox135,
            this.textBox136,
            this.textBox137,
            this.textBox164,
            this.textBox165,
            this.textBox181,
            this.textBox24,
            this.textBox31,
            this.textBox185,
            this.textBox187,
            this.textBox188,
            this.textBox189,
            this.textBox190,
            this.textBox192,
            this.textBox193,
            this.textBox198,
            this.textBox196,
            this.textBox195,
            this.textBox27,
            this.textBox23,
            this.textBox39,
            this.textBox29,
            this.textBox35,
            this.textBox13,
            this.textBox28,
            this.textBox34,
            this.textBox1,
            this.textBox3,
            this.textBox8,
            this.textBox11,
            this.textBox59});
            this.table1.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.299999862909317D));
            this.table1.Name = "table1";
            tableGroup7.Name = "Group2";
            tableGroup8.Name = "Group4";
            tableGroup9.Name = "Group3";
            tableGroup10.Name = "Group5";
            tableGroup11.Name = "Group7";
            tableGroup12.Name = "Group9";
            tableGroup13.Name = "Group10";
            tableGroup14.Name = "Group11";
            tableGroup15.Name = "Group12";
            tableGroup16.Name = "Group13";
            tableGroup17.Name = "group7";
            tableGroup18.Name = "group9";
            tableGroup19.Name = "group8";
            tableGroup6.ChildGroups.Add(tableGroup7);
            tableGroup6.ChildGroups.Add(tableGroup8);
            tableGroup6.ChildGroups.Add(tableGroup9);
            tableGroup6.ChildGroups.Add(tableGroup10);
            tableGroup6.ChildGroups.Add(tableGroup11);
            tableGroup6.ChildGroups.Add(tableGroup12);
            tableGroup6.ChildGroups.Add(tableGroup13);
            tableGroup6.ChildGroups.Add(tableGroup14);
            tableGroup6.ChildGroups.Add(tableGroup15);
            tableGroup6.ChildGroups.Add(tableGroup16);
            tableGroup6.ChildGroups.Add(tableGroup17);
            tableGroup6.ChildGroups.Add(tableGroup18);
            tableGroup6.ChildGroups.Add(tableGroup19);
            tableGroup6.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup6.Name = "DetailGroup";
            this.table1.RowGroups.Add(tableGroup6);
            this.table1.Size = new SizeU(Unit.Cm(15.919899940490723D), Unit.Cm(8.69999885559082D));
            // 
            // textBox19
            // 
            this.textBox19.CanShrink = true;
            this.textBox19.Name = "textBox19";
            this.textBox19.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox19.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox19.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox19.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox19.Style.BorderStyle.Right = BorderType.None;
            this.textBox19.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox19.Style.Font.Size = Unit.Point(8D);
            this.textBox19.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox19.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox19.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox19.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox19.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox19.StyleName = "";
            this.textBox19.Value = "= Parameters.ContractName.Text";
            // 
            // textBox7
            // 
            this.textBox7.CanShrink = true;
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox7.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox7.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox7.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox7.Style.BorderStyle.Right = BorderType.None;
            this.textBox7.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox7.Style.Font.Size = Unit.Point(8D);
            this.textBox7.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox7.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox7.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox7.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox7.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox7.StyleName = "";
            this.textBox7.Value = "= Parameters.Contracttype.Text";
            // 
            // textBox15
            // 
            this.textBox15.CanShrink = true;
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox15.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox15.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox15.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox15.Style.BorderStyle.Right = BorderType.None;
            this.textBox15.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox15.Style.Font.Size = Unit.Point(8D);
            this.textBox15.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox15.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox15.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox15.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox15.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox15.StyleName = "";
            this.textBox15.Value = "= Parameters.ContractAmount.Text";
            // 
            // textBox4
            // 
            this.textBox4.CanShrink = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox4.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox4.Style.BorderStyle.Right = BorderType.None;
            this.textBox4.Style.Font.Size = Unit.Point(8D);
            this.textBox4.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox4.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox4.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox4.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox4.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox4.StyleName = "";
            this.textBox4.Value = "= Parameters.ContractName.Value";
            // 
            // textBox12
            // 
            this.textBox12.CanShrink = true;
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox12.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox12.Style.BorderStyle.Right = BorderType.None;
            this.textBox12.Style.Font.Size = Unit.Point(8D);
            this.textBox12.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox12.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox12.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox12.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox12.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox12.StyleName = "";
            this.textBox12.Value = "= Parameters.Contracttype.Value";
            // 
            // textBox16
            // 
            this.textBox16.CanShrink = true;
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox16.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox16.Style.BorderStyle.Right = BorderType.None;
            this.textBox16.Style.Font.Size = Unit.Point(8D);
            this.textBox16.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox16.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox16.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox16.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox16.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox16.StyleName = "";
            this.textBox16.Value = "= Parameters.ContractAmount.Value";
            // 
            // textBox5
            // 
            this.textBox5.CanShrink = true;
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox5.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox5.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox5.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox5.Style.BorderStyle.Right = BorderType.None;
            this.textBox5.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox5.Style.Font.Size = Unit.Point(8D);
            this.textBox5.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox5.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox5.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox5.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox5.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox5.StyleName = "";
            this.textBox5.Value = "= Parameters.ContractAmount.Text";
            // 
            // textBox9
            // 
            this.textBox9.CanShrink = true;
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox9.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox9.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox9.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox9.Style.BorderStyle.Right = BorderType.None;
            this.textBox9.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox9.Style.Font.Size = Unit.Point(8D);
            this.textBox9.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox9.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox9.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox9.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox9.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox9.StyleName = "";
            this.textBox9.Value = "= Parameters.ContractDescription.Text";
            // 
            // textBox17
            // 
            this.textBox17.CanShrink = true;
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox17.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox17.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox17.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox17.Style.BorderStyle.Right = BorderType.None;
            this.textBox17.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox17.Style.Font.Size = Unit.Point(8D);
            this.textBox17.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox17.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox17.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox17.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox17.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox17.StyleName = "";
            this.textBox17.Value = "= Parameters.SignatureDate.Text";
            // 
            // textBox6
            // 
            this.textBox6.CanShrink = true;
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox6.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox6.Style.BorderStyle.Right = BorderType.None;
            this.textBox6.Style.Font.Size = Unit.Point(8D);
            this.textBox6.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox6.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox6.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox6.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox6.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox6.StyleName = "";
            this.textBox6.Value = "= Parameters.ContractAmount.Value";
            // 
            // textBox10
            // 
            this.textBox10.CanShrink = true;
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox10.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox10.Style.BorderStyle.Right = BorderType.None;
            this.textBox10.Style.Font.Size = Unit.Point(8D);
            this.textBox10.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox10.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox10.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox10.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox10.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox10.StyleName = "";
            this.textBox10.Value = "= Parameters.ContractDescription.Value";
            // 
            // textBox18
            // 
            this.textBox18.CanShrink = true;
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999998450279236D));
            this.textBox18.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox18.Style.BorderStyle.Right = BorderType.None;
            this.textBox18.Style.Font.Size = Unit.Point(8D);
            this.textBox18.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox18.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox18.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox18.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox18.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox18.StyleName = "";
            this.textBox18.Value = "= Parameters.SignatureDate.Value";
            // 
            // textBox14
            // 
            this.textBox14.CanShrink = true;
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox14.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox14.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox14.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox14.Style.BorderStyle.Right = BorderType.None;
            this.textBox14.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox14.Style.Font.Size = Unit.Point(8D);
            this.textBox14.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox14.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox14.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox14.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox14.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox14.StyleName = "";
            this.textBox14.Value = "= Parameters.ConsortiumPartnerID.Text";
            // 
            // textBox20
            // 
            this.textBox20.CanShrink = true;
            this.textBox20.Name = "textBox20";
            this.textBox20.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox20.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox20.Style.BorderStyle.Right = BorderType.None;
            this.textBox20.Style.Font.Size = Unit.Point(8D);
            this.textBox20.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox20.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox20.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox20.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox20.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox20.StyleName = "";
            this.textBox20.Value = "= Parameters.ConsortiumPartnerID.Value";
            // 
            // textBox21
            // 
            this.textBox21.CanShrink = true;
            this.textBox21.Name = "textBox21";
            this.textBox21.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox21.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox21.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox21.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox21.Style.BorderStyle.Right = BorderType.None;
            this.textBox21.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox21.Style.Font.Size = Unit.Point(8D);
            this.textBox21.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox21.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox21.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox21.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox21.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox21.StyleName = "";
            this.textBox21.Value = "= Parameters.ContractAddendaCost.Text";
            // 
            // textBox22
            // 
            this.textBox22.CanShrink = true;
            this.textBox22.Name = "textBox22";
            this.textBox22.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox22.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox22.Style.BorderStyle.Right = BorderType.None;
            this.textBox22.Style.Font.Size = Unit.Point(8D);
            this.textBox22.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox22.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox22.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox22.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox22.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox22.StyleName = "";
            this.textBox22.Value = "= Parameters.ContractAddendaCost.Value";
            // 
            // textBox91
            // 
            this.textBox91.CanShrink = true;
            this.textBox91.Name = "textBox91";
            this.textBox91.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox91.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox91.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox91.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox91.Style.BorderStyle.Right = BorderType.None;
            this.textBox91.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox91.Style.Font.Size = Unit.Point(8D);
            this.textBox91.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox91.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox91.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox91.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox91.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox91.StyleName = "";
            this.textBox91.Value = "= Parameters.ContractSource.Text";
            // 
            // textBox92
            // 
            this.textBox92.CanShrink = true;
            this.textBox92.Name = "textBox92";
            this.textBox92.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox92.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox92.Style.BorderStyle.Right = BorderType.None;
            this.textBox92.Style.Font.Size = Unit.Point(8D);
            this.textBox92.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox92.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox92.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox92.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox92.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox92.StyleName = "";
            this.textBox92.Value = "= Parameters.ContractSource.Value";
            // 
            // textBox133
            // 
            this.textBox133.CanShrink = true;
            this.textBox133.Name = "textBox133";
            this.textBox133.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox133.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox133.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox133.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox133.Style.BorderStyle.Right = BorderType.None;
            this.textBox133.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox133.Style.Font.Size = Unit.Point(8D);
            this.textBox133.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox133.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox133.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox133.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox133.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox133.StyleName = "";
            this.textBox133.Value = "= Parameters.NumberOfContractAddenda.Text";
            // 
            // textBox134
            // 
            this.textBox134.CanShrink = true;
            this.textBox134.Name = "textBox134";
            this.textBox134.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox134.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox134.Style.BorderStyle.Right = BorderType.None;
            this.textBox134.Style.Font.Size = Unit.Point(8D);
            this.textBox134.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox134.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox134.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox134.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox134.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox134.StyleName = "";
            this.textBox134.Value = "= Parameters.NumberOfContractAddenda.Value";
            // 
            // textBox135
            // 
            this.textBox135.CanShrink = true;
            this.textBox135.Name = "textBox135";
            this.textBox135.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox135.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox135.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox135.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox135.Style.BorderStyle.Right = BorderType.None;
            this.textBox135.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox135.Style.Font.Size = Unit.Point(8D);
            this.textBox135.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox135.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox135.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox135.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox135.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox135.StyleName = "";
            this.textBox135.Value = "= Parameters.EffectiveEndDate.Text";
            // 
            // textBox136
            // 
            this.textBox136.CanShrink = true;
            this.textBox136.Name = "textBox136";
            this.textBox136.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox136.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox136.Style.BorderStyle.Right = BorderType.None;
            this.textBox136.Style.Font.Size = Unit.Point(8D);
            this.textBox136.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox136.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox136.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox136.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox136.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox136.StyleName = "";
            this.textBox136.Value = "= Parameters.EffectiveEndDate.Value";
            // 
            // textBox137
            // 
            this.textBox137.CanShrink = true;
            this.textBox137.Name = "textBox137";
            this.textBox137.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox137.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox137.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox137.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox137.Style.BorderStyle.Right = BorderType.None;
            this.textBox137.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox137.Style.Font.Size = Unit.Point(8D);
            this.textBox137.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox137.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox137.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox137.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox137.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox137.StyleName = "";
            this.textBox137.Value = "= Parameters.NumberOfDisqualifiedTenderOffers.Text";
            // 
            // textBox164
            // 
            this.textBox164.CanShrink = true;
            this.textBox164.Name = "textBox164";
            this.textBox164.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox164.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox164.Style.BorderStyle.Right = BorderType.None;
            this.textBox164.Style.Font.Size = Unit.Point(8D);
            this.textBox164.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox164.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox164.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox164.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox164.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox164.StyleName = "";
            this.textBox164.Value = "= Parameters.NumberOfDisqualifiedTenderOffers.Value";
            // 
            // textBox165
            // 
            this.textBox165.CanShrink = true;
            this.textBox165.Name = "textBox165";
            this.textBox165.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox165.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox165.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox165.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox165.Style.BorderStyle.Right = BorderType.None;
            this.textBox165.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox165.Style.Font.Size = Unit.Point(8D);
            this.textBox165.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox165.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox165.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox165.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox165.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox165.StyleName = "";
            this.textBox165.Value = "= Parameters.NumberOfValidTenderOffers.Text";
            // 
            // textBox181
            // 
            this.textBox181.CanShrink = true;
            this.textBox181.Name = "textBox181";
            this.textBox181.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox181.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox181.Style.BorderStyle.Right = BorderType.None;
            this.textBox181.Style.Font.Size = Unit.Point(8D);
            this.textBox181.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox181.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox181.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox181.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox181.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox181.StyleName = "";
            this.textBox181.Value = "= Parameters.NumberOfValidTenderOffers.Value";
            // 
            // textBox185
            // 
            this.textBox185.CanShrink = true;
            this.textBox185.Name = "textBox185";
            this.textBox185.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox185.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox185.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox185.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox185.Style.BorderStyle.Right = BorderType.None;
            this.textBox185.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox185.Style.Font.Size = Unit.Point(8D);
            this.textBox185.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox185.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox185.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox185.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox185.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox185.StyleName = "";
            // 
            // textBox187
            // 
            this.textBox187.CanShrink = true;
            this.textBox187.Name = "textBox187";
            this.textBox187.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox187.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox187.Style.BorderStyle.Right = BorderType.None;
            this.textBox187.Style.Font.Size = Unit.Point(8D);
            this.textBox187.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox187.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox187.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox187.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox187.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox187.StyleName = "";
            // 
            // textBox188
            // 
            this.textBox188.CanShrink = true;
            this.textBox188.Name = "textBox188";
            this.textBox188.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox188.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox188.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox188.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox188.Style.BorderStyle.Right = BorderType.None;
            this.textBox188.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox188.Style.Font.Size = Unit.Point(8D);
            this.textBox188.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox188.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox188.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox188.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox188.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox188.StyleName = "";
            this.textBox188.Value = "= Parameters.KeyExpert.Text";
            // 
            // textBox189
            // 
            this.textBox189.CanShrink = true;
            this.textBox189.Name = "textBox189";
            this.textBox189.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox189.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox189.Style.BorderStyle.Right = BorderType.None;
            this.textBox189.Style.Font.Size = Unit.Point(8D);
            this.textBox189.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox189.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox189.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox189.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox189.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox189.StyleName = "";
            this.textBox189.Value = "= Parameters.KeyExpert.Value";
            // 
            // textBox190
            // 
            this.textBox190.CanShrink = true;
            this.textBox190.Name = "textBox190";
            this.textBox190.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox190.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox190.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox190.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox190.Style.BorderStyle.Right = BorderType.None;
            this.textBox190.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox190.Style.Font.Size = Unit.Point(8D);
            this.textBox190.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox190.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox190.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox190.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox190.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox190.StyleName = "";
            this.textBox190.Value = "= Parameters.Contracttype.Text";
            // 
            // textBox192
            // 
            this.textBox192.CanShrink = true;
            this.textBox192.Name = "textBox192";
            this.textBox192.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox192.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox192.Style.BorderStyle.Right = BorderType.None;
            this.textBox192.Style.Font.Size = Unit.Point(8D);
            this.textBox192.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox192.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox192.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox192.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox192.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox192.StyleName = "";
            this.textBox192.Value = "= Parameters.Contracttype.Value";
            // 
            // textBox193
            // 
            this.textBox193.CanShrink = true;
            this.textBox193.Name = "textBox193";
            this.textBox193.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox193.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox193.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox193.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox193.Style.BorderStyle.Right = BorderType.None;
            this.textBox193.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox193.Style.Font.Size = Unit.Point(8D);
            this.textBox193.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox193.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox193.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox193.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox193.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox193.StyleName = "";
            this.textBox193.Value = "= Parameters.Contractmodifications.Text";
            // 
            // textBox196
            // 
            this.textBox196.CanShrink = true;
            this.textBox196.Name = "textBox196";
            this.textBox196.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox196.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox196.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox196.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox196.Style.BorderStyle.Right = BorderType.None;
            this.textBox196.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox196.Style.Font.Size = Unit.Point(8D);
            this.textBox196.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox196.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox196.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox196.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox196.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox196.StyleName = "";
            this.textBox196.Value = "= Parameters.ProcurmentProcedure.Text";
            // 
            // textBox198
            // 
            this.textBox198.CanShrink = true;
            this.textBox198.Name = "textBox198";
            this.textBox198.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox198.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox198.Style.BorderStyle.Right = BorderType.None;
            this.textBox198.Style.Font.Size = Unit.Point(8D);
            this.textBox198.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox198.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox198.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox198.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox198.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox198.StyleName = "";
            this.textBox198.Value = "= Parameters.Contractmodifications.Value";
            // 
            // textBox195
            // 
            this.textBox195.CanShrink = true;
            this.textBox195.Name = "textBox195";
            this.textBox195.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox195.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox195.Style.BorderStyle.Right = BorderType.None;
            this.textBox195.Style.Font.Size = Unit.Point(8D);
            this.textBox195.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox195.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox195.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox195.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox195.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox195.StyleName = "";
            this.textBox195.Value = "= Parameters.ProcurmentProcedure.Value";
            // 
            // textBox24
            // 
            this.textBox24.CanShrink = true;
            this.textBox24.Name = "textBox24";
            this.textBox24.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox24.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox24.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox24.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox24.Style.BorderStyle.Right = BorderType.None;
            this.textBox24.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox24.Style.Font.Size = Unit.Point(8D);
            this.textBox24.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox24.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox24.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox24.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox24.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox24.StyleName = "";
            this.textBox24.Value = "= Parameters.ContractAddendaCost.Text";
            // 
            // textBox31
            // 
            this.textBox31.CanShrink = true;
            this.textBox31.Name = "textBox31";
            this.textBox31.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox31.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox31.Style.BorderStyle.Right = BorderType.None;
            this.textBox31.Style.Font.Size = Unit.Point(8D);
            this.textBox31.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox31.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox31.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox31.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox31.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox31.StyleName = "";
            this.textBox31.Value = "= Parameters.ContractAddendaCost.Value";
            // 
            // textBox32
            // 
            this.textBox32.CanShrink = true;
            this.textBox32.Name = "textBox32";
            this.textBox32.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox32.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox32.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox32.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox32.Style.BorderStyle.Right = BorderType.None;
            this.textBox32.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox32.Style.Font.Size = Unit.Point(8D);
            this.textBox32.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox32.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox32.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox32.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox32.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox32.StyleName = "";
            this.textBox32.Value = "= Parameters.InitialEndDate.Text";
            // 
            // textBox33
            // 
            this.textBox33.CanShrink = true;
            this.textBox33.Name = "textBox33";
            this.textBox33.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5999999046325684D));
            this.textBox33.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox33.Style.BorderStyle.Right = BorderType.None;
            this.textBox33.Style.Font.Size = Unit.Point(8D);
            this.textBox33.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox33.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox33.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox33.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox33.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox33.StyleName = "";
            this.textBox33.Value = "= Parameters.InitialEndDate.Value";
            // 
            // textBox27
            // 
            this.textBox27.CanShrink = true;
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5D));
            this.textBox27.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox27.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox27.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox27.Style.BorderStyle.Right = BorderType.None;
            this.textBox27.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox27.Style.Font.Size = Unit.Point(8D);
            this.textBox27.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox27.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox27.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox27.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox27.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox27.StyleName = "";
            this.textBox27.Value = "= Parameters.__CaseID.Text";
            // 
            // textBox34
            // 
            this.textBox34.CanShrink = true;
            this.textBox34.Name = "textBox34";
            this.textBox34.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5D));
            this.textBox34.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox34.Style.Font.Size = Unit.Point(8D);
            this.textBox34.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox34.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox34.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox34.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox34.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox34.StyleName = "";
            this.textBox34.Value = "=Parameters.__CaseBlackWhiteListedIndicator.Value";
            // 
            // textBox35
            // 
            this.textBox35.CanShrink = true;
            this.textBox35.Name = "textBox35";
            this.textBox35.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5D));
            this.textBox35.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox35.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox35.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox35.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox35.Style.Font.Size = Unit.Point(8D);
            this.textBox35.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox35.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox35.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox35.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox35.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox35.StyleName = "";
            this.textBox35.Value = "=Parameters.__CaseStatus.Text";
            // 
            // textBox13
            // 
            this.textBox13.CanShrink = true;
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5D));
            this.textBox13.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox13.Style.Font.Size = Unit.Point(8D);
            this.textBox13.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox13.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox13.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox13.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox13.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox13.StyleName = "";
            this.textBox13.Value = "=Parameters.__CaseStatus.Value";
            // 
            // textBox28
            // 
            this.textBox28.CanShrink = true;
            this.textBox28.Name = "textBox28";
            this.textBox28.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5D));
            this.textBox28.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox28.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox28.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox28.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox28.Style.Font.Size = Unit.Point(8D);
            this.textBox28.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox28.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox28.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox28.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox28.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox28.StyleName = "";
            this.textBox28.Value = "=Parameters.__CaseBlackWhiteListedIndicator.Text";
            // 
            // textBox39
            // 
            this.textBox39.CanShrink = true;
            this.textBox39.Name = "textBox39";
            this.textBox39.Size = new SizeU(Unit.Cm(3.9799749851226807D), Unit.Cm(0.5D));
            this.textBox39.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox39.Style.BorderColor.Default = System.Drawing.Color.White;
            this.textBox39.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox39.Style.BorderStyle.Right = BorderType.None;
            this.textBox39.Style.BorderWidth.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox39.Style.Font.Size = Unit.Point(8D);
            this.textBox39.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox39.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox39.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox39.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox39.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox39.StyleName = "";
            this.textBox39.Value = "= Parameters.__CaseName.Text";
            // 
            // textBox29
            // 
            this.textBox29.Name = "textBox29";
            this.textBox29.Size = new SizeU(Unit.Cm(11.939925193786621D), Unit.Cm(0.4999999403953552D));
            this.textBox29.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox29.Style.Font.Size = Unit.Point(8D);
            this.textBox29.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox29.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox29.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox29.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox29.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox29.StyleName = "";
            this.textBox29.Value = "= Parameters.__CaseName.Value";
            // 
            // textBox23
            // 
            this.textBox23.CanShrink = true;
            this.textBox23.Name = "textBox23";
            this.textBox23.Size = new SizeU(Unit.Cm(11.939925193786621D), Unit.Cm(0.4999999701976776D));
            this.textBox23.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox23.Style.Font.Size = Unit.Point(8D);
            this.textBox23.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.textBox23.Style.Padding.Left = Unit.Cm(0.10000000149011612D);
            this.textBox23.Style.Padding.Right = Unit.Cm(0.10000000149011612D);
            this.textBox23.Style.Padding.Top = Unit.Cm(0.10000000149011612D);
            this.textBox23.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox23.StyleName = "";
            this.textBox23.Value = "= Parameters.__CaseID.Value";
            // 
            // table2
            // 
            this.table2.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(12.517486572265625D)));
            this.table2.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(1.7589902877807617D)));
            this.table2.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Unit.Cm(1.6434247493743896D)));
            this.table2.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Unit.Cm(0.5D)));
            this.table2.Body.SetCellContent(0, 0, this.textBox43);
            this.table2.Body.SetCellContent(0, 1, this.textBox44);
            this.table2.Body.SetCellContent(0, 2, this.pictureBox1);
            tableGroup21.Name = "group4";
            tableGroup21.ReportItem = this.textBox37;
            tableGroup22.Name = "group5";
            tableGroup22.ReportItem = this.textBox40;
            tableGroup23.Name = "group6";
            tableGroup23.ReportItem = this.textBox48;
            tableGroup20.ChildGroups.Add(tableGroup21);
            tableGroup20.ChildGroups.Add(tableGroup22);
            tableGroup20.ChildGroups.Add(tableGroup23);
            tableGroup20.ReportItem = this.textBox2;
            this.table2.ColumnGroups.Add(tableGroup20);
            this.table2.DataSource = this.alertsDataSource1;
            this.table2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox43,
            this.textBox44,
            this.pictureBox1,
            this.textBox2,
            this.textBox37,
            this.textBox40,
            this.textBox48});
            this.table2.Location = new PointU(Unit.Cm(0D), Unit.Cm(9.199999809265137D));
            this.table2.Name = "table2";
            tableGroup24.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup24.Name = "DetailGroup";
            this.table2.RowGroups.Add(tableGroup24);
            this.table2.Size = new SizeU(Unit.Cm(15.919900894165039D), Unit.Cm(1.5D));
            // 
            // textBox43
            // 
            this.textBox43.Bindings.Add(new Telerik.Reporting.Binding("Value", "=Fields.alName"));
            this.textBox43.Bindings.Add(new Telerik.Reporting.Binding("Style.Font.Bold", "=Fields.alParent"));
            this.textBox43.Bindings.Add(new Telerik.Reporting.Binding("Style.BackgroundColor", "= Fields.alRowColor"));
            this.textBox43.Name = "textBox43";
            this.textBox43.Size = new SizeU(Unit.Cm(12.517485618591309D), Unit.Cm(0.4999999701976776D));
            this.textBox43.Style.BackgroundColor = System.Drawing.Color.White;
            this.textBox43.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox43.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox43.Style.BorderStyle.Left = BorderType.None;
            this.textBox43.Style.BorderStyle.Right = BorderType.None;
            this.textBox43.Style.Font.Size = Unit.Point(11D);
            this.textBox43.Style.Padding.Left = Unit.Cm(1D);
            this.textBox43.Style.TextAlign = HorizontalAlign.Left;
            this.textBox43.Style.VerticalAlign = VerticalAlign.Middle;
            // 
            // textBox44
            // 
            this.textBox44.Bindings.Add(new Telerik.Reporting.Binding("Value", "=Fields.alValue"));
            this.textBox44.Name = "textBox44";
            this.textBox44.Size = new SizeU(Unit.Cm(1.7589890956878662D), Unit.Cm(0.4999999701976776D));
            this.textBox44.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.textBox44.Style.BorderStyle.Bottom = BorderType.None;
            this.textBox44.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox44.Style.BorderStyle.Left = BorderType.None;
            this.textBox44.Style.BorderStyle.Right = BorderType.None;
            this.textBox44.Style.Color = System.Drawing.Color.Gray;
            this.textBox44.Style.Font.Name = "Times New Roman";
            this.textBox44.Style.Font.Size = Unit.Point(11D);
            this.textBox44.Style.TextAlign = HorizontalAlign.Center;
            this.textBox44.Style.VerticalAlign = VerticalAlign.Middle;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Bindings.Add(new Telerik.Reporting.Binding("Value", "=Fields.alPicture"));
            this.pictureBox1.MimeType = "";
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new SizeU(Unit.Cm(1.6434246301651D), Unit.Cm(0.4999999701976776D));
            this.pictureBox1.Style.VerticalAlign = VerticalAlign.Middle;
            this.pictureBox1.Value = "";
            // 
            // alertsDataSource1
            // 
            this.alertsDataSource1.Name = "alertsDataSource1";
            // 
            // ChartPosition
            // 
            this.ChartPosition.Location = new PointU(Unit.Pixel(20D), Unit.Pixel(408.18896484375D));
            this.ChartPosition.Name = "ChartPosition";
            this.ChartPosition.ShapeType = new Telerik.Reporting.Drawing.Shapes.EllipseShape(0D);
            this.ChartPosition.Size = new SizeU(Unit.Pixel(21.574804306030273D), Unit.Pixel(18.89766502380371D));
            this.ChartPosition.Style.Visible = false;
            // 
            // textBox45
            // 
            this.textBox45.Bindings.Add(new Telerik.Reporting.Binding("Value", "=Fields.alValue"));
            this.textBox45.Name = "textBox45";
            this.textBox45.Size = new SizeU(Unit.Cm(3.5154330730438232D), Unit.Cm(0.7700030207633972D));
            // 
            // pictureBoxAR_PRJ_LeadTimePubSignature
            // 
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Name = "pictureBoxAR_PRJ_LeadTimePubSignature";
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Size = new SizeU(Unit.Pixel(16.777929306030273D), Unit.Pixel(45.354331970214844D));
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.BackgroundColor = System.Drawing.Color.White;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.BorderStyle.Bottom = BorderType.None;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.BorderStyle.Default = BorderType.Solid;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.BorderStyle.Left = BorderType.None;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.BorderStyle.Right = BorderType.None;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.Color = System.Drawing.Color.Silver;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.TextAlign = HorizontalAlign.Center;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.Style.VerticalAlign = VerticalAlign.Middle;
            this.pictureBoxAR_PRJ_LeadTimePubSignature.StyleName = "";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Unit.Cm(1.5D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pictureBox2,
            this.textBoxTitle});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.pageHeaderSection1.PrintOnFirstPage = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.05291666463017464D));
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new SizeU(Unit.Cm(2.2497987747192383D), Unit.Cm(1.3999998569488525D));
            this.pictureBox2.Sizing = ImageSizeMode.Stretch;
            this.pictureBox2.Style.BackgroundImage.ImageData = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Style.BackgroundImage.ImageData")));
            this.pictureBox2.Style.BackgroundImage.MimeType = "image/gif";
            this.pictureBox2.Style.BackgroundImage.Repeat = BackgroundRepeat.NoRepeat;
            this.pictureBox2.Style.TextAlign = HorizontalAlign.Center;
            this.pictureBox2.Style.VerticalAlign = VerticalAlign.Top;
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new PointU(Unit.Cm(2.299999952316284D), Unit.Cm(0.05291666463017464D));
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new SizeU(Unit.Cm(13.61989974975586D), Unit.Cm(1.3999003171920776D));
            this.textBoxTitle.Style.BackgroundColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.textBoxTitle.Style.Color = System.Drawing.Color.White;
            this.textBoxTitle.Style.Font.Bold = true;
            this.textBoxTitle.Style.Font.Size = Unit.Point(11D);
            this.textBoxTitle.Style.Font.Underline = false;
            this.textBoxTitle.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBoxTitle.Style.Padding.Right = Unit.Cm(0.20000000298023224D);
            this.textBoxTitle.Style.TextAlign = HorizontalAlign.Left;
            this.textBoxTitle.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBoxTitle.Value = "=Parameters._ENTITYTYPE.Value + \": \" + Parameters.ContractName.Value";
            // 
            // textBox49
            // 
            this.textBox49.Name = "textBox49";
            this.textBox49.Size = new SizeU(Unit.Cm(2D), Unit.Cm(0.7700030207633972D));
            this.textBox49.StyleName = "";
            // 
            // textBox50
            // 
            this.textBox50.Name = "textBox50";
            this.textBox50.Size = new SizeU(Unit.Cm(2D), Unit.Cm(0.7700030207633972D));
            this.textBox50.StyleName = "";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Unit.Cm(1.0000009536743164D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.shape2,
            this.textBox57,
            this.textBox30});
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // shape2
            // 
            this.shape2.Location = new PointU(Unit.Cm(0.44979164004325867D), Unit.Cm(8.074442234828894E-07D));
            this.shape2.Name = "shape2";
            this.shape2.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.shape2.Size = new SizeU(Unit.Cm(15.100000381469727D), Unit.Cm(0.20000000298023224D));
            this.shape2.Style.Color = System.Drawing.Color.Red;
            // 
            // textBox57
            // 
            this.textBox57.Location = new PointU(Unit.Cm(6.535208225250244D), Unit.Cm(0.42333412170410156D));
            this.textBox57.Name = "textBox57";
            this.textBox57.Size = new SizeU(Unit.Cm(3D), Unit.Cm(0.30000266432762146D));
            this.textBox57.Style.Color = System.Drawing.Color.Black;
            this.textBox57.Style.Font.Size = Unit.Point(7D);
            this.textBox57.Value = "=\'Page \' + PageNumber + \' of \' + PageCount";
            // 
            // textBox30
            // 
            this.textBox30.Location = new PointU(Unit.Cm(0.5291666388511658D), Unit.Cm(0.39687579870224D));
            this.textBox30.Name = "textBox30";
            this.textBox30.Size = new SizeU(Unit.Cm(3.3097984790802D), Unit.Cm(0.3000026345252991D));
            this.textBox30.Style.Color = System.Drawing.Color.Black;
            this.textBox30.Style.Font.Size = Unit.Point(7D);
            this.textBox30.Value = "=Format(\"{0:dd/MM/yyyy}\", now() )";
            // 
            // ContractPrintableReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail,
            this.pageHeaderSection1,
            this.pageFooterSection1});
            this.Name = "ProjectRepLightEN";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new MarginsU(Unit.Mm(25.399999618530273D), Unit.Mm(25.399999618530273D), Unit.Mm(25.399999618530273D), Unit.Mm(25.399999618530273D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.UnitOfMeasure = UnitType.Cm;
            this.Width = Unit.Cm(15.920000076293945D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox17;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox18;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox59;
        private Telerik.Reporting.PictureBox pictureBoxAR_PRJ_LeadTimePubSignature;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox20;
        private Telerik.Reporting.TextBox textBox21;
        private Telerik.Reporting.TextBox textBox22;
        private Telerik.Reporting.TextBox textBox91;
        private Telerik.Reporting.TextBox textBox92;
        private Telerik.Reporting.TextBox textBox133;
        private Telerik.Reporting.TextBox textBox134;
        private Telerik.Reporting.TextBox textBox135;
        private Telerik.Reporting.TextBox textBox136;
        private Telerik.Reporting.TextBox textBox137;
        private Telerik.Reporting.TextBox textBox164;
        private Telerik.Reporting.TextBox textBox165;
        private Telerik.Reporting.TextBox textBox181;
        private Telerik.Reporting.TextBox textBox185;
        private Telerik.Reporting.TextBox textBox187;
        private Telerik.Reporting.TextBox textBox188;
        private Telerik.Reporting.TextBox textBox189;
        private Telerik.Reporting.TextBox textBox190;
        private Telerik.Reporting.TextBox textBox192;
        private Telerik.Reporting.TextBox textBox193;
        private Telerik.Reporting.TextBox textBox196;
        private Telerik.Reporting.TextBox textBox198;
        private Telerik.Reporting.TextBox textBox195;
        private Telerik.Reporting.Shape ChartPosition;
        private Telerik.Reporting.ObjectDataSource alertsDataSource1;
        private Telerik.Reporting.Table table2;
        private Telerik.Reporting.TextBox textBox43;
        private Telerik.Reporting.TextBox textBox44;
        private Telerik.Reporting.TextBox textBox45;
        private Telerik.Reporting.TextBox textBox37;
        private Telerik.Reporting.TextBox textBox40;
        private Telerik.Reporting.TextBox textBox49;
        private Telerik.Reporting.PictureBox pictureBox1;
        private Telerik.Reporting.TextBox textBox48;
        private Telerik.Reporting.TextBox textBox50;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox textBox24;
        private Telerik.Reporting.TextBox textBox31;
        private Telerik.Reporting.TextBox textBox32;
        private Telerik.Reporting.TextBox textBox33;
        private Telerik.Reporting.PictureBox pictureBox2;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.Shape shape2;
        private Telerik.Reporting.TextBox textBox57;
        private Telerik.Reporting.TextBox textBox30;
        private Telerik.Reporting.TextBox textBox23;
        private Telerik.Reporting.TextBox textBox27;
        private Telerik.Reporting.TextBox textBox34;
        private Telerik.Reporting.TextBox textBox35;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox28;
        private Telerik.Reporting.TextBox textBox39;
        private Telerik.Reporting.TextBox textBox29;
    }
}
