/*
 * Plain holder of a Value string with its KeyID and LangID integers; it does no validation.
 */
namespace Com.Sydevan.GET.BusinessLayer.Translations
{
    public class TrValue
    {
        public TrValue()
        { }

        public int KeyID { get; set; }

        public int LangID { get; set; }

        public string Value { get; set; }
    }
}
