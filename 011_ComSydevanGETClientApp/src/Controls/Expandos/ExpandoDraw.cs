/*
 * Builds XPExplorerBar Expando panels and gives them one shared look. CreateStandardExpando makes
 * a bare panel, and SetExpandoGETStyle then copies a default body style and a default header style
 * onto it through SetCustomSettings and SetCustomHeaderSettings. Each default style object is held
 * in a static field, built on the first read of its property and reused on every later read.
 */
using XPExplorerBar;
using System.Drawing;
using Com.BelroNex.Helpers;

namespace Com.Sydevan.GET.ClientApp.Controls.Expandos
{
    static class ExpandoDraw
    {
        /// <summary>
        /// Cache behind DefaultExpandoStyle, null until that property is first read; because it is
        /// public, setting it back to null makes the next read rebuild the defaults.
        /// </summary>
        public static ExpandoInfo dfltInfo = null;
        /// <summary>
        /// Cache behind DefaultExpandoHeaderStyle, filled on its first read and returned unchanged
        /// afterwards.
        /// </summary>
        public static HeaderInfo dlfltHeaderInfo = null;

        /// <summary>
        /// Returns a new panel with AutoLayout and Animate turned on and SpecialGroup taken from
        /// special; no style from this class is applied here, so callers use SetExpandoGETStyle for
        /// that.
        /// </summary>
        public static XPExplorerBar.Expando CreateStandardExpando(string title, Image icon, bool special)
        {
            XPExplorerBar.Expando item = new XPExplorerBar.Expando();
            item.AutoLayout = true;
            item.Text = title;
            // With a null icon, TitleImage is left at the control's own value instead of being
            // overwritten.
            if (icon != null)
                item.TitleImage = icon;
            item.Animate = true;
            item.SpecialGroup = special;

            return item;
        }

        /// <summary>
        /// Builds the body style once: a WhiteSmoke background with no image and zero padding for
        /// normal and special groups, and a bottom-right watermark. Later reads return the cached
        /// object, so a change made to it also changes what later styling calls copy.
        /// </summary>
        public static ExpandoInfo DefaultExpandoStyle
        {
            get
            {
                if (dfltInfo == null)
                {
                    dfltInfo = new ExpandoInfo();
                    // Runs before the overrides below so that it cannot undo them; any field not
                    // set below keeps whatever value this call leaves.
                    dfltInfo.SetDefaultEmptyValues();
                    dfltInfo.NormalBackColor = Color.WhiteSmoke;
                    dfltInfo.NormalBackImage = null;
                    dfltInfo.NormalPadding = new Padding(0, 0, 0, 0);

                    dfltInfo.SpecialBackColor = Color.WhiteSmoke;
                    dfltInfo.SpecialBackImage = null;
                    dfltInfo.SpecialPadding = new Padding(0, 0, 0, 0);
                    dfltInfo.WatermarkAlignment = ContentAlignment.BottomRight;
                }
                return dfltInfo;
            }
        }

        /// <summary>
        /// Builds the header style once: a LightSteelBlue gradient with black titles for normal
        /// headers, a SteelBlue-based gradient with white titles for special headers, a bold title
        /// font and a title radius of 4.
        /// </summary>
        public static HeaderInfo DefaultExpandoHeaderStyle
        {
            get
            {
                if (dlfltHeaderInfo == null)
                {
                    dlfltHeaderInfo = new HeaderInfo();
                    dlfltHeaderInfo.SetDefaultEmptyValues();
                    dlfltHeaderInfo.GradientOffset = 0.3f;
                    dlfltHeaderInfo.Margin = 6;
                    dlfltHeaderInfo.NormalAlignment = ContentAlignment.MiddleLeft;
                    dlfltHeaderInfo.NormalBackColor = Color.LightSteelBlue;
                    dlfltHeaderInfo.NormalBackImage = null;
                    dlfltHeaderInfo.NormalBorder = new Border(0, 0, 0, 0);
                    dlfltHeaderInfo.NormalBorderColor = Color.LightSteelBlue;
                    // The gradient end colours come from CustomControlDraw.Lighter and Darker
                    // applied to the base colour, not from fixed colour values.
                    dlfltHeaderInfo.NormalGradientEndColor = CustomControlDraw.Lighter(Color.LightSteelBlue, 50);
                    dlfltHeaderInfo.NormalGradientStartColor = Color.LightSteelBlue;
                    dlfltHeaderInfo.NormalTitleColor = Color.Black;
                    dlfltHeaderInfo.NormalTitleHotColor = Color.Gray;


                    dlfltHeaderInfo.SpecialAlignment = ContentAlignment.MiddleLeft;
                    dlfltHeaderInfo.SpecialBackColor = Color.SteelBlue;
                    dlfltHeaderInfo.SpecialBackImage = null;
                    dlfltHeaderInfo.SpecialBorder = new Border(0, 0, 0, 0);
                    dlfltHeaderInfo.SpecialBorderColor = CustomControlDraw.Darker(Color.SteelBlue, 50);
                    dlfltHeaderInfo.SpecialGradientEndColor = Com.BelroNex.Helpers.CustomControlDraw.Lighter(Color.SteelBlue, 20);
                    dlfltHeaderInfo.SpecialGradientStartColor = Com.BelroNex.Helpers.CustomControlDraw.Darker(Color.SteelBlue, 50);
                    dlfltHeaderInfo.SpecialTitleColor = Color.White;
                    dlfltHeaderInfo.SpecialTitleHotColor = Color.LightSteelBlue;


                    // Created only on the first read, from SystemFonts.DefaultFont with the bold
                    // style added.
                    dlfltHeaderInfo.TitleFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
                    dlfltHeaderInfo.TitleGradient = true;
                    dlfltHeaderInfo.TitleRadius = 4;
                }
                return dlfltHeaderInfo;
            }
        }

        /// <summary>
        /// Copies the body fields of info one by one onto exp.CustomSettings. A null exp is
        /// ignored, but info is read without a check and must not be null.
        /// </summary>
        public static void SetCustomSettings(XPExplorerBar.Expando exp, ExpandoInfo info)
        {
            if (exp == null)
                return;
            exp.CustomSettings.NormalBackColor = info.NormalBackColor;
            exp.CustomSettings.NormalBackImage = info.NormalBackImage;
            exp.CustomSettings.NormalBorder = info.NormalBorder;
            exp.CustomSettings.NormalBorderColor = info.NormalBorderColor;
            exp.CustomSettings.NormalPadding = info.NormalPadding;

            exp.CustomSettings.SpecialBackColor = info.SpecialBackColor;
            exp.CustomSettings.SpecialBackImage = info.SpecialBackImage;
            exp.CustomSettings.SpecialBorder = info.SpecialBorder;
            exp.CustomSettings.SpecialBorderColor = info.SpecialBorderColor;
            exp.CustomSettings.SpecialPadding = info.SpecialPadding;

            exp.CustomSettings.WatermarkAlignment = info.WatermarkAlignment;
        }

        /// <summary>
        /// Copies every header field onto exp.CustomHeaderSettings, including the arrow images that
        /// the default style leaves at their SetDefaultEmptyValues state. A null exp is skipped,
        /// and info must not be null.
        /// </summary>
        public static void SetCustomHeaderSettings(XPExplorerBar.Expando exp, HeaderInfo info)
        {
            if (exp == null)
                return;
            exp.CustomHeaderSettings.GradientOffset = info.GradientOffset;
            exp.CustomHeaderSettings.Margin = info.Margin;
            exp.CustomHeaderSettings.NormalAlignment = info.NormalAlignment;
            exp.CustomHeaderSettings.NormalArrowDown = info.NormalArrowDown;
            exp.CustomHeaderSettings.NormalArrowDownHot = info.NormalArrowDownHot;
            exp.CustomHeaderSettings.NormalArrowUp = info.NormalArrowUp;
            exp.CustomHeaderSettings.NormalArrowUpHot = info.NormalArrowUpHot;
            exp.CustomHeaderSettings.NormalBackColor = info.NormalBackColor;
            exp.CustomHeaderSettings.NormalBackImage = info.NormalBackImage;
            exp.CustomHeaderSettings.NormalBorder = info.NormalBorder;
            exp.CustomHeaderSettings.NormalBorderColor = info.NormalBorderColor;
            exp.CustomHeaderSettings.NormalGradientEndColor = info.NormalGradientEndColor;
            exp.CustomHeaderSettings.NormalGradientStartColor = info.NormalGradientStartColor;
            exp.CustomHeaderSettings.NormalPadding = info.NormalPadding;
            exp.CustomHeaderSettings.NormalTitleColor = info.NormalTitleColor;
            exp.CustomHeaderSettings.NormalTitleHotColor = info.NormalTitleHotColor;
            exp.CustomHeaderSettings.SpecialAlignment = info.SpecialAlignment;
            exp.CustomHeaderSettings.SpecialArrowDown = info.SpecialArrowDown;
            exp.CustomHeaderSettings.SpecialArrowDownHot = info.SpecialArrowDownHot;
            exp.CustomHeaderSettings.SpecialArrowUp = info.SpecialArrowUp;
            exp.CustomHeaderSettings.SpecialArrowUpHot = info.SpecialArrowUpHot;
            exp.CustomHeaderSettings.SpecialBackColor = info.SpecialBackColor;
            exp.CustomHeaderSettings.SpecialBackImage = info.SpecialBackImage;
            exp.CustomHeaderSettings.SpecialBorder = info.SpecialBorder;
            exp.CustomHeaderSettings.SpecialBorderColor = info.SpecialBorderColor;
            exp.CustomHeaderSettings.SpecialGradientEndColor = info.SpecialGradientEndColor;
            exp.CustomHeaderSettings.SpecialGradientStartColor = info.SpecialGradientStartColor;
            exp.CustomHeaderSettings.SpecialPadding = info.SpecialPadding;
            exp.CustomHeaderSettings.SpecialTitleColor = info.SpecialTitleColor;
            exp.CustomHeaderSettings.SpecialTitleHotColor = info.SpecialTitleHotColor;
            exp.CustomHeaderSettings.TitleFont = info.TitleFont;
            exp.CustomHeaderSettings.TitleGradient = info.TitleGradient;
            exp.CustomHeaderSettings.TitleRadius = info.TitleRadius;
        }

        /// <summary>
        /// Applies the cached body and header defaults, then sets animation, a WhiteSmoke back
        /// colour, the system default font and black text on the control itself. A null exp does
        /// nothing.
        /// </summary>
        public static void SetExpandoGETStyle(XPExplorerBar.Expando exp)
        {
            if (exp == null)
                return;
            SetCustomSettings(exp, DefaultExpandoStyle);
            SetCustomHeaderSettings(exp, DefaultExpandoHeaderStyle);
            exp.Animate = true;
            exp.BackColor = Color.WhiteSmoke;
            exp.Font = SystemFonts.DefaultFont;
            exp.ForeColor = Color.Black;
        }
    }
}
