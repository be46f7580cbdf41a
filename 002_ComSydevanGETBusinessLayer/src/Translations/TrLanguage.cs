/*
 * Plain data holder that pairs a language's code and name with a numeric ID.
 */
namespace Com.Sydevan.GET.BusinessLayer.Translations
{
    public class TrLanguage
    {
        public string LangCode { get; set; }

        public string LangName { get; set; }

        public int ID { get; set; }
    }
}
