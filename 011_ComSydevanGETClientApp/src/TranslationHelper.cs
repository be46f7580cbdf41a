using Com.Sydevan.GET.BusinessLayer;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Holds the translator of the user interface, set once the UI dictionary is loaded.
    /// </summary>
    public static class TranslationHelper
    {
        public static ITranslator Translator { get; set; }
    }
}
