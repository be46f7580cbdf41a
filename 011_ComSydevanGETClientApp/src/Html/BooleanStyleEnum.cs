/*
 * Byte-sized choice of how boolean values appear in HTML: raw value, graphics, yes/no, or set/not
 * set.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    public enum BooleanStyleEnum : byte
    {
        Value,
        Graphics,
        YesNo,
        SetNotSet
    }
}
