/*
 * Byte-sized choice of how strings appear in HTML output: simple, fixed, or as a link.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    public enum StringStyleEnum : byte
    {
        Simple,
        Fixed,
        AsLink
    }
}
