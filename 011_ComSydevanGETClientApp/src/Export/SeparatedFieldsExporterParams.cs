/*
 * Holds the settings SeparatedFieldsExporter reads while writing: the separator choice and its
 * free character, line ending, header row, locale, rounding decimals, number format and value
 * translation. Every property carries Category, Description and DefaultValue attributes for
 * property-grid editing. SetDefaultValues, called by the constructor, assigns the starting values,
 * and IsValid rejects the one combination that gives no usable separator.
 */
using System;
using Com.Sydevan.GET.ExportLayer;
using System.ComponentModel;

namespace Com.Sydevan.GET.ClientApp.Export
{
    /// <summary>
    /// Exporter parameters for the simple CSV exporter
    /// </summary>
    sealed class SeparatedFieldsExporterParams : IExportParams
    {
        #region Enums
        /// <summary>
        /// Different separators
        /// </summary>
        public enum SeparatorsEnum : byte
        {
            /// <summary>
            /// Comma is 0 and the others follow as 1 to 4. FreeChar means SeparatorCharacter is
            /// used instead of a fixed separator.
            /// </summary>
            Comma = 0,
            Semicolon,
            Pipe,
            Tab,
            FreeChar
        }

        /// <summary>
        /// Line-Feed type
        /// </summary>
        public enum LFModeEnum : byte
        {
            /// <summary>
            /// CrLf is 0, so it is also the value of an unset LFModeEnum.
            /// </summary>
            CrLf = 0,
            Lf,
        }
        #endregion

        #region Variables
        /// <summary>
        /// Separator character
        /// </summary>
        private char separator;

        /// <summary>
        /// Separated fields mode (headers)
        /// </summary>
        private bool includeheaders;

        /// <summary>
        /// Line-Feed mode
        /// </summary>
        private LFModeEnum lfmode;

        /// <summary>
        /// Separator type
        /// </summary>
        private SeparatorsEnum sepmode;

 
        /// <summary>
        /// Use system locale
        /// </summary>
        private bool usesyslocale;

        /// <summary>
        /// Both this initializer and SetDefaultValues give 3. The exporter rounds floating-point
        /// values to this many places.
        /// </summary>
        private byte decimals = 3;
        /// <summary>
        /// When true, enum values are written as translated labels instead of enumeration keys.
        /// </summary>
        private bool translate;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SeparatedFieldsExporterParams()
        {
            // Every field, NumberFormat included, gets its starting value here; the DefaultValue
            // attributes assign nothing.
            SetDefaultValues();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Separator character
        /// </summary>
        [Category("Misc")]
        [Description("Separator character to use when separator is on FreeChar")]
        [DefaultValue(';')]
        public char SeparatorCharacter
        {
            get
            {
                return separator;
            }
            set
            {
                // Any char is accepted, including '\0', which IsValid rejects only while Separator
                // is FreeChar.
                separator = value;
            }
        }

        /// <summary>
        /// Mode separator (comma / pipe / tab / ...)
        /// </summary>
        [Description("Separator to use in the CSV file\nYou have the choice between coma (,) semicolon (;) pipe (|) tab character or free character")]
        [Category("Misc")]
        [DefaultValue(SeparatorsEnum.Semicolon)]
        public SeparatorsEnum Separator
        {
            get
            {
                return sepmode;
            }
            set
            {
                // Not checked here; a FreeChar choice is only checked together with
                // SeparatorCharacter in IsValid.
                sepmode = value;
            }
        }

        /// <summary>
        /// Separated fields mode (headers)
        /// </summary>
        [Category("Misc")]
        [Description("Enables or disabled the column names in first line of CSV file")]
        [DefaultValue(true)]
        public bool UseNameFieldsInHeaders
        {
            get
            {
                return includeheaders;
            }
            set
            {
                // When false, the exporter skips the header row and its progress tick.
                includeheaders = value;
            }
        }

        /// <summary>
        /// LF mode 
        /// </summary>
        [Description("Defines the way new lines are separated")]
        [DefaultValue(LFModeEnum.CrLf)]
        [Category("Misc")]
        public LFModeEnum LineFeedMode
        {
            get 
            { 
                return lfmode; 
            }
            set
            {
                lfmode = value;
            }
        }

        /// <summary>
        /// Use the system locale for export (numbers)
        /// </summary>
        [Category("Misc")]
        [DefaultValue(true)]
        [Description("When activated, the export will use the user's locale settings number formats. When disabled, uses the invariant locale.")]
        public bool UseSystemLocale
        {
            get
            {
                return usesyslocale;
            }
            set
            {
                // Sets the culture for both floating-point and other numeric cells in ExportValue:
                // CurrentCulture when true, InvariantCulture when false.
                usesyslocale = value;
            }
        }

        [DefaultValue(3)]
        [Category("Misc")]
        [Description("Defines the number of decimals to export for floating-point values")]
        public byte Decimals
        {
            get
            {
                return decimals;
            }
            set
            {
                // The allowed range is 0 to 5. Setting 6 throws ArgumentOutOfRangeException and
                // keeps the old value.
                if (value < 0 || value > 5)
                    throw new ArgumentOutOfRangeException("Decimals must be between 0 and 5");

                decimals = value;
            }
        }

        /// <summary>
        /// Passed to the enum type's FormatValue when translations are on; numeric cells take their
        /// culture from UseSystemLocale instead.
        /// </summary>
        [Category("Format")]
        public System.Globalization.NumberFormatInfo NumberFormat
        {
            get;
            set;
        }

        [Description("Enables value translations")]
        [DefaultValue(false)]
        [Category("Misc")]
        public bool EnableTranslations
        {
            get
            {
                return translate;
            }
            set
            {
                translate = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets default property values
        /// </summary>
        public void SetDefaultValues()
        {
            separator = ';';
            sepmode = SeparatorsEnum.Semicolon;
            lfmode = LFModeEnum.CrLf;
            includeheaders = true;
            usesyslocale = true;
            decimals = 3;
            // Defaults to the invariant number format, whatever the user's locale is.
            NumberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
            // Translations start enabled.
            translate = true;
        }

        /// <summary>
        /// Determines whether these parameters are valid for use
        /// </summary>
        public bool IsValid()
        {
            // Valid unless FreeChar is chosen with the '\0' character; every other separator
            // choice passes, whatever SeparatorCharacter holds.
            return (Separator == SeparatedFieldsExporterParams.SeparatorsEnum.FreeChar && SeparatorCharacter == '\0') ? false : true;
        }
        #endregion
    }
}
