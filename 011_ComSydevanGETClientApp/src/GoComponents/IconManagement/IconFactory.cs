/*
 * Builds colored icons for BODef entries. BaseIcon pairs an image with a fill point, and
 * IconFactory keeps a static table from definitions to BaseIcons that is filled through Add.
 * GetColorizedIcon looks up the definition, falls back to a default icon from resources, and
 * colors the image through ShadedIconsProvider at the fill point. When asked, it also overlays the
 * plus resource image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.ShadedIcons;

namespace Com.Sydevan.GET.ClientApp.GoComponents.IconManagement
{
    public class BaseIcon
    {
        private Image baseImage;
        /// <summary>
        /// Passed to ShadedIconsProvider.ColorizeIcon together with the image whenever this icon is
        /// colored.
        /// </summary>
        private Point fillPoint;

        public BaseIcon(Image image, Point fillPoint)
        {
            this.baseImage = image;
            this.fillPoint = fillPoint;
        }

        /// <summary>
        /// Parses the fill point text with StringToPoint before chaining, so a malformed string
        /// throws here.
        /// </summary>
        public BaseIcon(Image image, string pointString) :
            this(image, StringToPoint(pointString))
        { }

        public BaseIcon(Image image, int xFill, int yFill) :
            this(image, new Point(xFill, yFill))
        { }

        /// <summary>
        /// Splits on semicolons and spaces, drops empty pieces, and requires exactly two integers.
        /// For example, "12; 7" gives the pieces "12" and "7" and returns Point(12, 7), while
        /// "12;7;3" has three pieces and throws. A null argument fails at Split.
        /// </summary>
        public static Point StringToPoint(string pointStr)
        {
            var parts = pointStr.Split(new char[] { ';', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                throw new Exception(string.Format("Cannot convert string \"{0}\" to Point class", pointStr));
            }
            int x, y;
            if (!Int32.TryParse(parts[0], out x))
            {
                throw new Exception(string.Format("Cannot convert string \"{0}\" to Point class", pointStr));
            }
            if (!Int32.TryParse(parts[1], out y))
            {
                throw new Exception(string.Format("Cannot convert string \"{0}\" to Point class", pointStr));
            }
            return new Point(x, y);
        }

        public Image BaseImage { get { return baseImage; } }
        public Point FillPoint { get { return fillPoint; } }

        /// <summary>
        /// Delegates to ShadedIconsProvider with this icon's stored image and fill point.
        /// </summary>
        public Image GetFilledIcon(Color fillColor)
        {
            return ShadedIconsProvider.ColorizeIcon(this.baseImage, fillColor, this.fillPoint);
        }

    }


    public static class IconFactory
    {
        /// <summary>
        /// Keyed by definition, written only through Add and read by GetColorizedIcon.
        /// </summary>
        private static Dictionary<BODef, BaseIcon> iconTable;

        private static BaseIcon _dfltBaseIcon = null;

        /// <summary>
        /// The default icon comes from GeneralResources. If its fill point string cannot be parsed,
        /// the exception surfaces as a type initialization failure on the first use of IconFactory.
        /// </summary>
        static IconFactory()
        {
            iconTable = new Dictionary<BODef, BaseIcon>();
            _dfltBaseIcon = new BaseIcon(GeneralResources.default_icon, BaseIcon.StringToPoint(GeneralResources.default_fillpt));
        }


        /// <summary>
        /// The first registration wins. A later Add for the same definition is ignored instead of
        /// replacing the icon, so no duplicate key exception arises.
        /// </summary>
        public static void Add(BODef def, BaseIcon icon)
        {
            if (iconTable.ContainsKey(def))
            {
                return;
            }
            iconTable.Add(def, icon);
        }

        public static Image GetColorizedIcon(BODef def, Color color)
        {
            return GetColorizedIcon(def, color, false);

        }

        /// <summary>
        /// Definitions that were never registered use the default icon, so any non-null def yields
        /// an image. With multiple set, the plus overlay is drawn onto the colored result.
        /// </summary>
        public static Image GetColorizedIcon(BODef def, Color color, bool multiple)
        {
            Image retVal;
            if (iconTable.ContainsKey(def))
            {
                retVal = iconTable[def].GetFilledIcon(color);
            }
            else
            {
                retVal = ShadedIconsProvider.ColorizeIcon(DefaultBaseIcon.BaseImage, color, DefaultBaseIcon.FillPoint);
            }

            if (multiple)
            {
                retVal = MakeMultiple(retVal);
            }

            return retVal;
        }

        public static BaseIcon DefaultBaseIcon
        {
            get { return _dfltBaseIcon; }
        }


        /// <summary>
        /// Draws the plus resource, stretched over the whole image, onto the given image itself. It
        /// then returns that same object, so the input is modified rather than copied.
        /// </summary>
        public static Image MakeMultiple(Image image)
        {
            Graphics g = Graphics.FromImage(image);

            Image imgMult = GeneralResources.plusicon;

            g.DrawImage(imgMult, new Rectangle(new Point(0, 0), image.Size));
            return image;
        }

    }


}
