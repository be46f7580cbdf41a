/*
 * Byte-sized choice between standard and percent display of ratio values in HTML output.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    public enum RatioStyleEnum : byte
    {
        Standard,
        Percent
    }
}
