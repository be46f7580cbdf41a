/*
 * Builds Telerik Reporting items at run time for printable reports. It converts a value and branch
 * index into x/y points for a radar chart. It clones prepared template textboxes, lines and alert
 * circles to a chosen vertical position and adds them to a panel. It also creates fixed-style
 * table cells, grows textbox heights to fit their text by measuring it with GDI+, and computes the
 * usable page height. The only state it shares is UserSettings.GradientColorString, which is read
 * on every circle colouring. Methods take posy by ref or by value; only the header-line overload
 * taking a Shape moves posy forward, so callers must advance it between rows.
 */
using System;
using System.Linq;
using Telerik.Reporting;
using System.Drawing;
using Telerik.Reporting.Drawing;
using Com.BelroNex;

using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.BusinessLayer;

namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
    public static class CommonGraphic
    {
        /// <summary>
        /// Calcul de coordonnées axe x pour le diagramme radar
        /// </summary>
        /// <param name="value">valeur à rapporter</param>
        /// <param name="range">position</param>
        /// <param name="NBRPART">nombre de branches</param>
        /// <returns></returns>
        public static double GetXCoordinate(double value, int range, int NBRPART)
        {
            double retvalue = 0.0;
            // Angle between two neighbouring branches, e.g. NBRPART = 6 gives π/3. NBRPART = 0
            // makes this step infinite, and the returned coordinate is then NaN.
            double rans = (2.0 * Math.PI) / NBRPART;

            // Branch 0 starts at π/2, so it points straight up with x = 0. Each higher range
            // subtracts one step, turning clockwise: with 6 branches, range 1 gives π/6.
            double adjang = Math.PI / 2.0 - rans * range;

            // Polar to cartesian x. For example, value 10, range 1 and 6 branches give 10·cos(π/6)
            // ≈ 8.66.
            retvalue = value * Math.Cos(adjang);

            return retvalue;
        }

        /// <summary>
        /// Calcul de coordonnées axe y pour le diagramme radar
        /// </summary>
        /// <param name="value">valeur à rapporter</param>
        /// <param name="range">position</param>
        /// <param name="NBRPART">nombre de branches</param>
        /// <returns></returns>
        public static double GetYCoordinate(double value, int range, int NBRPART)
        {
            double retvalue = 0.0;
            double rans = (2.0 * Math.PI) / NBRPART;

            // Uses the same angle as GetXCoordinate, so that both calls with the same arguments
            // give one point of the polygon.
            double adjang = Math.PI / 2 - rans * range;

            // Sine of that angle. Value 10, range 0 gives y = 10 (top of the chart); range 1 of 6
            // branches gives 5.
            retvalue = value * Math.Sin(adjang);

            return retvalue;
        }

        #region Outils de dessins de textbox et autres
        /// <summary>
        /// Dessin d'une textbox html avec duplication de style d'une textbox préparéee
        /// </summary>
        /// <param name="txtboxRef">textbox source</param>
        /// <param name="targetPanel">panel dans laquelle sera dessiné la texbox</param>
        /// <param name="value">valeur de la textbox</param>
        /// <param name="posy">position en y de la textbox</param>
        /// <returns>l'instance de la textbox html créée</returns>
        public static HtmlTextBox DrawHtmlTextBox(HtmlTextBox txtboxRef, Panel targetPanel, string value, ref double posy)
        {
            HtmlTextBox _result = new HtmlTextBox();
            // Only the X position and, below, the size come from the reference; font and colours
            // are not copied. posy gives Y in centimetres and is not changed despite being passed
            // by ref.
            _result.Location = new PointU(new Unit(txtboxRef.Location.X.Value, UnitType.Cm), new Unit(posy, UnitType.Cm));
            _result.Value = value;
            _result.Height = txtboxRef.Height;
            _result.Width = txtboxRef.Width;

            targetPanel.Items.Add(_result);

            return _result;
        }

        /// <summary>
        /// Dessin d'une textbox simple avec duplication de style d'une textbox préparéee
        /// </summary>
        /// <param name="txtboxRef">textbox source</param>
        /// <param name="targetPanel">panel dans laquelle sera dessiné la texbox</param>
        /// <param name="value">valeur de la textbox</param>
        /// <param name="posy">position en y de la textbox</param>
        /// <returns>l'instance de la textbox créée</returns>
        public static TextBox DrawSimpleTextBox(TextBox txtboxRef, Panel targetPanel, string value, ref double posy, ref double posx)
        {
            TextBox _result = new TextBox();

            // The full position comes from posx and posy in centimetres; neither ref argument is
            // modified, so the caller advances them.
            DuplicateStyleTextBoxPosX(txtboxRef, _result, value, posy, posx);

            targetPanel.Items.Add(_result);

            return _result;
        }

        /// <summary>
        /// Dessin d'une textbox simple avec duplication de style d'une textbox préparéee
        /// </summary>
        /// <param name="txtboxRef">textbox source</param>
        /// <param name="targetPanel">panel dans laquelle sera dessiné la texbox</param>
        /// <param name="value">valeur de la textbox</param>
        /// <param name="posy">position en y de la textbox</param>
        /// <returns>l'instance de la textbox créée</returns>
        public static TextBox DrawSimpleTextBox(TextBox txtboxRef, Panel targetPanel, string value, ref double posy)
        {
            TextBox _result = new TextBox();

            // X is kept from the template and Y becomes posy; posy is not advanced here.
            DuplicateStyleTextBox(txtboxRef, _result, value, posy);

            targetPanel.Items.Add(_result);

            return _result;
        }

        /// <summary>
        /// Dessin d'une ligne simple avec duplication de style d'une textbox préparéee
        /// </summary>
        /// <param name="txtboxRef">textbox source</param>
        /// <param name="targetPanel">panel dans laquelle sera dessiné la texbox</param>
        /// <param name="value">valeur de la textbox</param>
        /// <returns>l'instance de la textbox créée</returns>
        public static TextBox DrawSimpleHeaderLine(TextBox txtboxRef, Panel targetPanel, string value)
        {
            TextBox _result = new TextBox();

            // Reuses the template's own Y value, so the copy lands at the template's coordinates
            // inside the target panel.
            DuplicateStyleTextBox(txtboxRef, _result, value, txtboxRef.Location.Y.Value);

            targetPanel.Items.Add(_result);

            return _result;
        }

        /// <summary>
        /// Draws a label and its value on the same row at posy, each taking its X from its own
        /// template. posy is not advanced, so the caller must add the row height before the next
        /// call.
        /// </summary>
        public static void DrawSimpleDataLine(TextBox txtboxRef, TextBox txtboxValue, Panel targetPanel, string label, string value, ref double posy)
        {
            TextBox _result = new TextBox();

            DuplicateStyleTextBox(txtboxRef, _result, label, posy);

            targetPanel.Items.Add(_result);

            TextBox _resultval = new TextBox();

            DuplicateStyleTextBox(txtboxValue, _resultval, value, posy);

            targetPanel.Items.Add(_resultval);
        }

        public static void DrawSimpleHeaderLine(TextBox txtboxLabel, Shape shapeline, Panel targetPanel, string label, ref double posy, bool displayline = true)
        {
            TextBox _result = new TextBox();

            DuplicateStyleTextBox(txtboxLabel, _result, label, posy);

            targetPanel.Items.Add(_result);

            // Moves posy below the label by its height plus 0.01. For example, posy 2.0 with a
            // label 0.5 high becomes 2.51. Height.Value is added as a raw number and later read as
            // centimetres.
            posy += (0.01 + (txtboxLabel.Height.Value));

            // posy is advanced even when no line is drawn, so the spacing stays the same. The
            // line's own height is not added to posy.
            if (displayline)
            {
                Shape _lineResult = new Shape();

                DuplicateLine(shapeline, _lineResult, posy);

                targetPanel.Items.Add(_lineResult);
            }
        }

        /// <summary>
        /// Duplique le cercle préparé dans l'instance du reporting avec les paramétrés par rapport aux seuils d'alertes
        /// </summary>
        /// <param name="circleSource">cercle source</param>
        /// <param name="circleDest">cercle de destination</param>
        /// <param name="alert">valeur pour la détermination du seuil</param>
        /// <param name="posy">axe y du cercle</param>
        public static void DuplicateCircleAlert(Shape circleSource, Shape circleDest, double alert, double posy)
        {
            // A new gradient is built from user settings on every call, so a change to the setting
            // applies to the next circle drawn.
            ColorGradient _colorgradient = new ColorGradient(UserSettings.GradientColorString);

            Color _backcolor = Color.White;

            // NaN marks a missing score: it gets a light grey fill instead of a gradient colour.
            // The initial white is overwritten in both branches.
            if (!double.IsNaN(alert))
                _backcolor = _colorgradient.GetColor(alert);
            else
                _backcolor = Color.FromArgb(246, 246, 246);

            circleDest.Style.BackgroundColor = _backcolor;
            // Keeps the template's X and replaces only Y with posy in centimetres; size and border
            // colour are copied next.
            circleDest.Location = new PointU(new Unit(circleSource.Location.X.Value, UnitType.Cm), new Unit(posy, UnitType.Cm));
            circleDest.Size = circleSource.Size;
            circleDest.Style.Color = circleSource.Style.Color;
        }

        /// <summary>
        /// Dupliquer le style d'une autre textbox avec une position demandée
        /// </summary>
        /// <param name="txtsource">textbox source</param>
        /// <param name="txtdest">textbox de destination</param>
        /// <param name="value">valeur tetxuelle</param>
        /// <param name="posy">position y</param>
        public static void DuplicateStyleTextBoxPosX(TextBox txtsource, TextBox txtdest, string value, double posy, double posx)
        {
            // This first Location copy is overwritten at the end by posx/posy. Unlike
            // DuplicateStyleTextBox, Multiline is not copied here.
            txtdest.Location = txtsource.Location;
            txtdest.Size = txtsource.Size;
            txtdest.Style.BackgroundColor = txtsource.Style.BackgroundColor;
            txtdest.Style.Color = txtsource.Style.Color;
            txtdest.Style.TextAlign = txtsource.Style.TextAlign;
            txtdest.Style.VerticalAlign = txtsource.Style.VerticalAlign;
            txtdest.Style.BorderStyle.Default = txtsource.Style.BorderStyle.Default;
            txtdest.StyleName = txtsource.StyleName;

            txtdest.Style.Font.Bold = txtsource.Style.Font.Bold;
            txtdest.Style.Font.Italic = txtsource.Style.Font.Italic;
            txtdest.Style.Font.Size = txtsource.Style.Font.Size;

            // Value is set after the style copy, so the template's own text is never carried over.
            txtdest.Value = value;

            txtdest.Location = new PointU(new Unit(posx, UnitType.Cm), new Unit(posy, UnitType.Cm));
        }

        /// <summary>
        /// Dupliquer le style d'une autre textbox avec une position demandée
        /// </summary>
        /// <param name="txtsource">textbox source</param>
        /// <param name="txtdest">textbox de destination</param>
        /// <param name="value">valeur tetxuelle</param>
        /// <param name="posy">position y</param>
        public static void DuplicateStyleTextBox(TextBox txtsource, TextBox txtdest, string value, double posy)
        {
            // Same style copy as the posX variant, plus Multiline, but only Y is replaced at the
            // end.
            txtdest.Location = txtsource.Location;
            txtdest.Size = txtsource.Size;
            txtdest.Style.BackgroundColor = txtsource.Style.BackgroundColor;
            txtdest.Style.Color = txtsource.Style.Color;
            txtdest.Style.TextAlign = txtsource.Style.TextAlign;
            txtdest.Style.VerticalAlign = txtsource.Style.VerticalAlign;
            txtdest.Style.BorderStyle.Default = txtsource.Style.BorderStyle.Default;
            txtdest.StyleName = txtsource.StyleName;

            txtdest.Style.Font.Bold = txtsource.Style.Font.Bold;
            txtdest.Style.Font.Italic = txtsource.Style.Font.Italic;
            txtdest.Style.Font.Size = txtsource.Style.Font.Size;
            txtdest.Multiline = txtsource.Multiline;

            txtdest.Value = value;

            // X stays the template's X, read as centimetres, and Y becomes posy.
            txtdest.Location = new PointU(new Unit(txtsource.Location.X.Value, UnitType.Cm), new Unit(posy, UnitType.Cm));
        }

        /// <summary>
        /// Copies a template line or shape, keeping its type, colours, size and X, and moving it to
        /// posy in centimetres.
        /// </summary>
        public static void DuplicateLine(Shape lineSource, Shape lineDest, double posy)
        {
            lineDest.ShapeType = lineSource.ShapeType;
            lineDest.Style.BackgroundColor = lineSource.Style.BackgroundColor;
            lineDest.Location = new PointU(new Unit(lineSource.Location.X.Value, UnitType.Cm), new Unit(posy, UnitType.Cm));
            lineDest.Size = lineSource.Size;
            lineDest.Style.Color = lineSource.Style.Color;
        }

        /// <summary>
        /// Lays out one row: title, score and an alert circle coloured from alert, all at the same
        /// posy. posy is passed by value, so the caller tracks row spacing.
        /// </summary>
        public static void DrawSubLine(Shape circleRef, TextBox txtboxRef, TextBox txtboxScore, Panel itemSubDetailSection, string title, string total, double alert, double posy)
        {
            TextBox _result = new TextBox();

            DuplicateStyleTextBox(txtboxRef, _result, title, posy);

            TextBox _resultValue = new TextBox();

            DuplicateStyleTextBox(txtboxScore, _resultValue, total, posy);

            itemSubDetailSection.Items.Add(_result);

            itemSubDetailSection.Items.Add(_resultValue);

            Shape _circle = new Shape();

            DuplicateCircleAlert(circleRef, _circle, alert, posy);

            itemSubDetailSection.Items.Add(_circle);
        }

        public static void DrawCell(Panel itemSubDetailSection, string value, double posx, double posy)
        {
            // Fixed cell of 0.98 cm by 2.0 cm with rotated text and a right-side separator.
            InitializeStyleCell(itemSubDetailSection, value, posx, posy, 0.98, 2.0, true);
        }

        public static void DrawNormalCell(Panel itemSubDetailSection, string value, double posx, double posy, double width, Color backcolor)
        {
            // Height is fixed at 1.2 cm; width and fill colour come from the caller.
            InitializeStyleNormalCell(itemSubDetailSection, value, posx, posy, width, 1.2, true, backcolor);
        }

        public static void DrawHeadeCell(Panel itemSubDetailSection, string value, double posx, double posy, double width)
        {
            // Header cells are 2.0 cm high with a caller-chosen width, and use bold text.
            InitializeStyleHeaderCell(itemSubDetailSection, value, posx, posy, width, 2.0, true);
        }

        public static void DrawCellCircle(Panel itemSubDetailSection, double alert, double posx, double posy, string normalval)
        {
            // Circle of 0.35 cm with a small label next to it; see InitializeCellCircle.
            InitializeCellCircle(itemSubDetailSection, alert, posx, posy, 0.35, normalval);
        }

        public static void InitializeStyleCell(Panel paneldest, string value, double posx, double posy, double width, double height, bool activeline)
        {
            TextBox _result = new TextBox();

            // Text is turned 90 degrees so it reads vertically in a narrow, tall cell, for example
            // 0.98 cm wide by 2.0 cm high.
            _result.Angle = 90;

            _result.Style.BackgroundColor = Color.FromArgb(219, 233, 251);

            _result.Location = new PointU(new Unit(posx, UnitType.Cm), new Unit(posy, UnitType.Cm));

            _result.Size = new SizeU(new Unit(width, UnitType.Cm), new Unit(height, UnitType.Cm));

            // A white right border separates this cell from the next one placed at posx + width.
            if (activeline)
                _result.Style.BorderColor.Right = Color.FromArgb(255, 255, 255);

            _result.Style.TextAlign = HorizontalAlign.Center;
            _result.Style.VerticalAlign = VerticalAlign.Middle;
            _result.StyleName = "Verdana";

            _result.Style.Font.Bold = false;
            _result.Style.Font.Size = new Unit(8.0, UnitType.Point);

            _result.Value = value;

            paneldest.Items.Add(_result);
        }

        /// <summary>
        /// Same as InitializeStyleCell except that the font is bold.
        /// </summary>
        public static void InitializeStyleHeaderCell(Panel paneldest, string value, double posx, double posy, double width, double height, bool activeline)
        {
            TextBox _result = new TextBox();

            _result.Angle = 90;

            _result.Style.BackgroundColor = Color.FromArgb(219, 233, 251);

            _result.Location = new PointU(new Unit(posx, UnitType.Cm), new Unit(posy, UnitType.Cm));

            _result.Size = new SizeU(new Unit(width, UnitType.Cm), new Unit(height, UnitType.Cm));

            if (activeline)
                _result.Style.BorderColor.Right = Color.FromArgb(255, 255, 255);

            _result.Style.TextAlign = HorizontalAlign.Center;
            _result.Style.VerticalAlign = VerticalAlign.Middle;
            _result.StyleName = "Verdana";

            _result.Style.Font.Bold = true;
            _result.Style.Font.Size = new Unit(8.0, UnitType.Point);

            _result.Value = value;

            paneldest.Items.Add(_result);
        }

        /// <summary>
        /// Unlike the other two cell builders, the text is not rotated and the fill colour comes
        /// from the caller.
        /// </summary>
        public static void InitializeStyleNormalCell(Panel paneldest, string value, double posx, double posy, double width, double height, bool activeline, Color backcolor)
        {
            TextBox _result = new TextBox();

            _result.Style.BackgroundColor = backcolor;

            _result.Location = new PointU(new Unit(posx, UnitType.Cm), new Unit(posy, UnitType.Cm));

            _result.Size = new SizeU(new Unit(width, UnitType.Cm), new Unit(height, UnitType.Cm));

            if (activeline)
                _result.Style.BorderColor.Right = Color.FromArgb(255, 255, 255);

            _result.Style.TextAlign = HorizontalAlign.Center;
            _result.Style.VerticalAlign = VerticalAlign.Middle;
            _result.StyleName = "Verdana";

            _result.Style.Font.Bold = false;
            _result.Style.Font.Size = new Unit(8.0, UnitType.Point);

            _result.Value = value;

            paneldest.Items.Add(_result);
        }

        public static void InitializeCellCircle(Panel paneldest, double alert, double posx, double posy, double radian, string normval)
        {
            Shape circle = new Shape();

            ColorGradient _colorgradient = new ColorGradient(UserSettings.GradientColorString);

            Color _backcolor = Color.White;

            // Same colouring rule as DuplicateCircleAlert: the gradient colour for a number, light
            // grey for NaN.
            if (!double.IsNaN(alert))
                _backcolor = _colorgradient.GetColor(alert);
            else
                _backcolor = Color.FromArgb(246, 246, 246);

            circle.Style.BackgroundColor = _backcolor;
            circle.Location = new PointU(new Unit(posx, UnitType.Cm), new Unit(posy, UnitType.Cm));
            // radian is used as both width and height, so the shape is a square box of that side.
            circle.Size = new SizeU(new Unit(radian, UnitType.Cm), new Unit(radian, UnitType.Cm));

            paneldest.Items.Add(circle);

            TextBox _textbox = new TextBox();

            // The label box starts 0.25 cm right of the circle's left edge. With the 0.35 cm
            // circle from DrawCellCircle it overlaps the circle and reaches posx + 0.75 cm, with
            // its text right-aligned in 6 pt.
            _textbox.Location = new PointU(new Unit(posx + 0.25, UnitType.Cm), new Unit(posy, UnitType.Cm));
            _textbox.Size = new SizeU(new Unit(0.5, UnitType.Cm), new Unit(0.5, UnitType.Cm));

            _textbox.Style.TextAlign = HorizontalAlign.Right;
            _textbox.Style.VerticalAlign = VerticalAlign.Middle;
            _textbox.StyleName = "Verdana";

            _textbox.Style.Font.Bold = false;
            _textbox.Style.Font.Size = new Unit(6.0, UnitType.Point);

            _textbox.Value = normval;

            paneldest.Items.Add(_textbox);
        }

        /// <summary>
        /// Aligne la hauteur de plusieurs éléments à la plus grande d'entre elles.
        /// </summary>
        /// <param name="textboxes">Liste d'éléments pour lesquels il faut aligner les hauteurs</param>
        /// <returns>La hauteur résultante des éléments.</returns>
        public static float AlignHeight(params Telerik.Reporting.TextBox[] textboxes)
        {
            // Référence
            float _refHeight;
            // A 1×1 bitmap only supplies a Graphics object for measuring text; nothing is drawn on
            // it.
            using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
            {

                // At least one textbox is required: the first one is the reference for unit, font
                // and baseline height. An empty array throws here.
                _refHeight = textboxes[0].Height.Value;

                // The drawing unit follows the first textbox's height unit, and mult turns widths
                // into that unit. For centimetres, the unit is millimetres and mult is 10, so a
                // 4.5 cm width becomes a 45 mm wrap width.
                g.PageUnit = CommonGraphic.ToGraphicsUnit(textboxes[0].Height.Type, out float mult);

                float ratio = 1;
                // All texts are measured with the first textbox's font, even if the other boxes
                // use a different one.
                using (Font refFont = new Font(textboxes[0].Style.Font.Name, textboxes[0].Style.Font.Size.Value, ToGraphicsUnit(textboxes[0].Style.Font.Size.Type, out float fontMult)))
                {

                    // Height of a single line ("A") wrapped at the first box's width serves as one
                    // line height. Convert.ToInt32 rounds the width to a whole number of units.
                    float refHeight = (g.MeasureString("A", refFont, Convert.ToInt32(mult * textboxes[0].Width.Value)).Height);

                    foreach (Telerik.Reporting.TextBox t in textboxes)
                    {
                        // Each text is wrapped at its own box width. A text that wraps to 3 lines
                        // measures about 3 × refHeight, giving a ratio of about 3.
                        var height = g.MeasureString(t.Value, refFont, Convert.ToInt32(mult * t.Width.Value)).Height;
                        // ratio starts at 1 and only grows, so boxes are never shrunk.
                        ratio = Math.Max(ratio, height / refHeight);
                    }
                }

                // Every box is scaled by the same ratio from its own height, not set to one common
                // height. For example, heights 0.5 and 0.6 with ratio 2 become 1.0 and 1.2, and
                // 1.2 is returned.
                if (ratio > 1)
                {
                    foreach (Telerik.Reporting.TextBox t in textboxes)
                    {
                        float h = t.Height.Value * ratio;
                        t.Height = new Unit(h, t.Height.Type);
                        // Height values are compared as raw numbers, whatever their unit types.
                        _refHeight = Math.Max(_refHeight, h);
                    }
                }
            }

            // When no text needs more than one line, this is the first textbox's height, not the
            // largest of all.
            return _refHeight;
        }

        /// <summary>
        /// Combertit un <see cref="UnitType"/> en <see cref="System.Drawing.GraphicsUnit"/>
        /// </summary>
        /// <param name="unitType">type d'unité.</param>
        /// <param name="mult">multiplicateur.</param>
        /// <returns>Une instance de <see cref="System.Drawing.GraphicsUnit"/>.</returns>
        public static System.Drawing.GraphicsUnit ToGraphicsUnit(UnitType unitType, out float mult)
        {
            // mult is the factor that turns a value in unitType into the returned GraphicsUnit:
            // ×10 for centimetres to millimetres, and 1 where the units match.
            switch (unitType)
            {
                case UnitType.Cm:
                    mult = 10;
                    return System.Drawing.GraphicsUnit.Millimeter;
                case UnitType.Inch:
                    mult = 1;
                    return System.Drawing.GraphicsUnit.Inch;
                case UnitType.Mm:
                    mult = 1;
                    return System.Drawing.GraphicsUnit.Millimeter;
                case UnitType.Pixel:
                    mult = 1;
                    return System.Drawing.GraphicsUnit.Pixel;
                case UnitType.Point:
                    mult = 1;
                    return System.Drawing.GraphicsUnit.Point;
                // Any other unit type falls back to Display with no scaling.
                default:
                    mult = 1;
                    return System.Drawing.GraphicsUnit.Display;
            }
        }


        internal static double PageSize(Panel targetPanel)
        {
            double result;
            // Usable height is the paper height minus the top and bottom margins, scaled next.
            result = targetPanel.Report.PageSettings.PaperSize.Height.Value;
            result -= targetPanel.Report.PageSettings.Margins.Top.Value;
            result -= targetPanel.Report.PageSettings.Margins.Bottom.Value;
            // The 2.54 factor converts inches to centimetres, so the paper size and margin values
            // are read as inches. For example, 11 in − 0.5 − 0.5 = 10 in, which is 25.4 cm.
            result *= 2.54f;
            // Subtracts the page header and footer heights, read as centimetres. With 2.0 and 1.5
            // this gives 21.9 cm. The report must contain both sections, or the "as" cast yields
            // null and reading Height throws.
            result -= (targetPanel.Report.Items.FindItem(typeof(PageHeaderSection)) as PageHeaderSection).Height.Value;
            result -= (targetPanel.Report.Items.FindItem(typeof(PageFooterSection)) as PageFooterSection).Height.Value;
            return result;
        }
        #endregion
    }
}
