namespace Com.Sydevan.GET.BusinessLayer
{
    /// <summary>
    /// Provides a translation functionality.
    /// </summary>
    public interface ITranslator
    {
        /// <summary>
        /// Parses a string and translates all substrings having 
        /// the format '#$translation_key$#'.
        /// Returns a new parsed string.
        /// </summary>
        /// <returns>Parsed and translated string.</returns>
        string _T(string s);

        /// <summary>
        /// Get the language code for this translator
        /// </summary>
        string LangCode
        {
            // Language code of the translations this translator returns.
            get;
        }
    }
}
