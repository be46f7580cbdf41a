using System;
using System.Collections.Generic;
using System.Drawing;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.GoComponents.IconManagement;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoColors
{
    /// <summary>
    /// Maps numeric values to colours by interpolating linearly between sorted gradient stops, and
    /// caches icons by key.
    /// </summary>
    public class GradientColorManager : IColorManager
    {
        //=====================================================================
        // Attributes
        //=====================================================================

        /// <summary>
        /// Color of non-colored elements.
        /// </summary>
        private Color nullColor = Color.LightGray;
        /// <summary>
        /// Definition of the managed display attribute.
        /// </summary>
        private BODef def;
        
        /// <summary>
        /// Icon of non-colored elements.
        /// </summary>
        private Image nullImage;
        /// <summary>
        /// Segments of the color gradiant.
        /// For each element, a point value and its associated color.
        /// </summary>
        private SortedDictionary<float, Color> segments;

        /// <summary>Maximum size of the internal icon cache.</summary>
        private static int _ICONCACHE_LIMIT = 500;
        /// <summary>Internal cache for storing icons already created.</summary>
        private Dictionary<object, Image> iconCache;
        //=====================================================================
        // Constructors
        //=====================================================================

        /// <summary>
        /// Initializes a new ColorGradientManager.
        /// </summary>
        /// <param name="def">Type of the managed display attribute.</param>
        /// <param name="points">Points of the color gradiant.</param>
        /// <param name="colors">Colors of the color gradiant.</param>
        /// <param name="nullColor">Color of non-colored elements.</param>
        public GradientColorManager(BODef def, float[] points, Color[] colors, Color nullColor)
        {
            // def and nullColor are stored before the argument checks. nullImage is created when
            // NullColor is set.
            this.def = def;
            iconCache = new Dictionary<object, Image>();
            this.NullColor = nullColor;

            if( points == null || colors == null )
            {
                throw new ArgumentNullException();
            }
            if( points.Length != colors.Length )
            {
                throw new ArgumentException("points and colors must have the same number of elements");
            }

            this.segments = new SortedDictionary<float, Color>();
            // Duplicate points throw from Add. An empty array is accepted, but every later lookup
            // of a non-null key then fails.
            for( int i = 0 ; i < points.Length ; ++i )
            {
                this.segments.Add(points[i], colors[i]);
            }
        }
        
        //=====================================================================
        // Properties
        //=====================================================================

        /// <summary>
        /// Gets the points of the color gradiant.
        /// </summary>
        public IEnumerable<float> Points
        {
            get
            { return this.segments.Keys; }
        }
        /// <summary>
        /// Gets the colors of the color gradiant.
        /// </summary>
        public IEnumerable<Color> Colors
        {
            get
            { return this.segments.Values; }
        }
        /// <summary>
        /// Gets the number of color/value mapping.
        /// </summary>
        public int Count
        {
            get
            { return this.segments.Count; }
        }
        
        //=====================================================================
        // Methods
        //=====================================================================

        /// <summary>
        /// Identify the color associated with a value.
        /// </summary>
        /// <param name="value">Value to identify.</param>
        /// <param name="c">Associated color if return true.</param>
        /// <returns>True if the color has been identified.</returns>
        private bool TryIdentifyColor(float value, out Color c)
        {
            // Stops are sorted ascending because they come from SortedDictionary keys. Values
            // outside the range are clamped to the end colours.
            List<float> keys = new List<float>(this.segments.Keys);
            if( value <= keys[0] )
            {
                c = this.segments[keys[0]];
                return true;
            }
            if( value >= keys[keys.Count-1] )
            {
                c = this.segments[keys[keys.Count-1]];
                return true;
            }
            int index = 0;
            // Finds the first stop that is not below the value; the step back then gives the lower
            // stop of the enclosing segment.
            foreach( float key in keys )
            {
                if( value <= key )
                {
                    break;
                }
                ++index;
            }
            --index;

            Color color1 = this.segments[keys[index]];
            Color color2 = this.segments[keys[index+1]];

            // Position within the segment: with stops 0 and 10, the value 2.5 gives 0.25.
            float point = (value - keys[index]) / (keys[index+1] - keys[index]);

            c = InterpolateColor(color1, color2, point);
            return true;
        }
        /// <summary>
        /// Interpolate the color corresponding to a point in a gradient.
        /// </summary>
        /// <param name="a">Left color.</param>
        /// <param name="b">right color.</param>
        /// <param name="point">Point between the two color</param>
        /// <returns>color corresponding to the gradient point.</returns>
        private static Color InterpolateColor(Color a, Color b, float point)
        {
            // Alpha is not interpolated, so the result is always opaque.
            float r = point * ((float)b.R - (float)a.R) + a.R;
            float g = point * ((float)b.G - (float)a.G) + a.G;
            float bl = point * ((float)b.B - (float)a.B) + a.B;

            // The result is clamped to 0–255 and rounded, so rounding error cannot overflow a
            // channel.
            int rInt = Convert.ToInt32(Math.Round(Math.Min(Math.Max(r, 0), 255)));
            int gInt = Convert.ToInt32(Math.Round(Math.Min(Math.Max(g, 0), 255)));
            int blInt = Convert.ToInt32(Math.Round(Math.Min(Math.Max(bl, 0), 255)));
            return Color.FromArgb(rInt, gInt, blInt);
        }
        //=====================================================================
        // IColorManager Implementation
        //=====================================================================

        public ColorManagerType ManagerType
        {
            get
            { return ColorManagerType.Continuous; }
        }

        public Color this[object key]
        {
            get
            {
                // Null keys bypass interpolation and get the null colour.
                if( key == null )
                {
                    return this.NullColor;
                }
                // Keys must be convertible to float; anything else throws here.
                float value = Convert.ToSingle(key);
                Color c = Color.Empty;
                this.TryIdentifyColor(value, out c);
                return c;
            }
        }

        public Color NullColor
        {
            get
            { return this.nullColor; }
            set
            {
                this.nullColor = value;
                this.nullImage = IconFactory.GetColorizedIcon(this.def, value);
            }
        }

        /// <summary>
        /// Locked so that concurrent callers cannot corrupt the cache. A null key throws in
        /// ContainsKey, because the dictionary does not accept null keys.
        /// </summary>
        public Image GetIcon(object key)
        {
            lock (this.iconCache)
            {
                if (this.iconCache.ContainsKey(key))
                    return this.iconCache[key];
                Color c = this[key];
                Image  i = IconFactory.GetColorizedIcon(this.def, c);

                this.iconCache.Add(key, i);
                // 500 elements limit on the cache  
                if (this.iconCache.Count > _ICONCACHE_LIMIT)
                {
                    object firstKey = null;
                    foreach (object o in this.iconCache.Keys)
                    {
                        firstKey = o;
                        break;
                    }
                    this.iconCache.Remove(firstKey);
                }
                return i;
            }
        }
        public Image NullValueIcon
        {
            get
            { return this.nullImage; }
        }
    }
}
