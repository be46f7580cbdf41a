/*
 * Gives each of a fixed set of distinct values its own colour and colorized icon, and falls back
 * for values outside the set. The constructor sorts the values, then walks them in order and takes
 * colours from either an HSL palette or a red-yellow-green gradient palette.
 * RestrictDistinctValues later drops values and their colours without reassigning the colours of
 * the values that remain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.GoComponents.IconManagement;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoColors
{
    public class PaletteColorManager : IPalettedColorManager
    {
        //=====================================================================
        // Types
        //=====================================================================
        
        /// <summary>
        /// Color palette generation mode.
        /// </summary>
        public enum ColorMode
        {
            /// <summary>
            /// Generate color using an HSL color wheel.
            /// </summary>
            HSLBased,
            /// <summary>
            /// Generate color using a reverse gradient.
            /// </summary>
            GradientBased
        }
        //=====================================================================
        // Attributes
        //=====================================================================

        /// <summary>
        /// Given definition for the attribute.
        /// </summary>
        private Com.Sydevan.GET.BusinessLayer.Dictionary.BODef def;
        /// <summary>
        /// Manager of the color palette.
        /// </summary>
        private IColorPalette           insidePalette;
        /// <summary>
        /// Icon associated to the NullValue instance.
        /// </summary>
        private Image                   nullIcon;
        /// <summary>
        /// Distinct values.
        /// </summary>
        private List<object>            distinctValues;
        /// <summary>
        /// Distinct values associated colors.
        /// </summary>
        private Dictionary<object,Color> colors;
        /// <summary>
        /// Distinct values associated icons.
        /// </summary>
        private Dictionary<object,Image> icons;

        //=====================================================================
        // Constructors
        //=====================================================================
        
        /// <summary>
        /// Initialize a PaleltedColorManager.
        /// </summary>
        /// <param name="distinctValues">Distinct values. Must not contain null.</param>
        /// <param name="mode">Mode used to choose colors.</param>
        /// <param name="reverse"> if true, colors will be generated reversely</param>
        public PaletteColorManager(BODef def, IEnumerable<object> distinctValues, ColorMode mode, bool reverse = false)
        {
            // Count reads this list, so the list must be filled before the dictionaries below are
            // sized.
            this.distinctValues = new List<object>(distinctValues);
            
            this.colors = new Dictionary<object, Color>(this.Count);
            this.icons = new Dictionary<object, Image>(this.Count);
            // Sorting uses the default comparer, so the values must be mutually comparable. The
            // smallest value gets the first palette colour, which is red in normal gradient mode.
            this.distinctValues.Sort();
            
            int colorIndex = 0;

            switch (mode)
            {
                case ColorMode.HSLBased:

                    // Caps the palette size at MaxColors even when there are more values.
                    if (this.Count > HSLColorPalette.MaxColors)
                    {
                        this.insidePalette = new HSLColorPalette(HSLColorPalette.MaxColors);
                    }
                    else
                    {
                        this.insidePalette = new HSLColorPalette(this.Count);
                    }

                    foreach (object o in this.distinctValues)
                    {
                        this.colors.Add(o, this.insidePalette[colorIndex]);
                        this.icons.Add(o, IconFactory.GetColorizedIcon(def, this.insidePalette[colorIndex]));
                        // The index stops advancing at MaxColors - 1, so every value past the cap
                        // reuses the last colour. Duplicate or null values make Add throw.
                        if (colorIndex < HSLColorPalette.MaxColors - 1)
                        {
                            ++colorIndex;
                        }
                    }

                    break;

                // The gradient palette is built with exactly Count colours, so the index advances
                // for every value and never outruns it.
                case ColorMode.GradientBased:

                    // reverse keyword makes the colors generated reversely
                    // normal case : red-yellow-green, reverse case : green-yellow-red
                    if (reverse)
                        this.insidePalette = new ColorGradientPalette(new float[] { 0, 0.5f, 1f }, new Color[] { Color.Green, Color.Yellow, Color.Red }, this.Count);
                    else
                        this.insidePalette = new ColorGradientPalette(new float[] { 0, 0.5f, 1f }, new Color[] { Color.Red, Color.Yellow, Color.Green }, this.Count);

                    foreach (object o in this.distinctValues)
                    {
                        this.colors.Add(o, this.insidePalette[colorIndex]);
                        this.icons.Add(o, IconFactory.GetColorizedIcon(def, this.insidePalette[colorIndex]));
                        ++colorIndex;
                    }
                    break;
            }

            // Uses the same LightGray that NullColor returns, so the null icon matches the null
            // colour.
            this.nullIcon = IconFactory.GetColorizedIcon(def, Color.LightGray);
        }
        
        //=====================================================================
        // Properties
        //=====================================================================
        
        /// <summary>Remove all possible values that are not supplied</summary>
        public void RestrictDistinctValues(ICollection<object> values)
        {
            // Removals are collected first, because removing from distinctValues while enumerating
            // it would throw.
            List<object> toRemove = new List<object>();

            foreach (object val in this.distinctValues)
            {
                if (!values.Contains(val)) toRemove.Add(val);                
            }
            Color c;
            foreach (object val in toRemove)
            {
                c = this.colors[val];
                // Also takes the colour out of the palette, so Palette reflects only the remaining
                // values. The remaining values keep the colours they already had.
                this.insidePalette.Remove(c);
                this.distinctValues.Remove(val);
                this.colors.Remove(val);
                this.icons.Remove(val);

            }
        }
        //=====================================================================
        // IColorManager Implementation
        //=====================================================================
    
        public ColorManagerType ManagerType
        {
            get
            { return ColorManagerType.Paletted; }
        }

        public Color this[object key]
        {
            get
            {
                // An unknown key returns Silver, not the LightGray of NullColor. A null key makes
                // ContainsKey throw ArgumentNullException.
                if( !this.colors.ContainsKey(key) )
                {
                    return Color.Silver;
                }
                else
                {
                    return this.colors[key];
                }
            }
        }

        public Image GetIcon(object key)
        {
            // An unknown key falls back to the LightGray null icon, unlike the indexer's Silver. A
            // null key throws here too.
            if (!this.icons.ContainsKey(key))
            {
                return this.NullValueIcon;
            }
            else
            {
                return this.icons[key];
            }
        }

        public Image NullValueIcon
        {
            get
            { return this.nullIcon; }
        }
        
        public Color NullColor
        {
            get
            { return Color.LightGray; }
        }

        //=====================================================================
        // IPalettedColorManager Implementation
        //=====================================================================
       
        public IColorPalette Palette
        {
            get
            { return this.insidePalette; }
        }

        /// <summary>
        /// Returns the internal sorted list itself, so it reflects later calls to
        /// RestrictDistinctValues.
        /// </summary>
        public IEnumerable<object> Keys
        {
            get
            { return this.distinctValues; }
        }

        public int Count
        {
            get
            { return this.distinctValues.Count; }
        }
    }
}
