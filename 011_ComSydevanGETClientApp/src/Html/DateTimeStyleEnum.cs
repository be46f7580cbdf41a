/*
 * Byte-sized choice of date and time format for HTML output, from full date and time to date or
 * time alone.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    public enum DateTimeStyleEnum : byte
    {
        DateAndTime,
        ShortDate,
        ShortTime,
        DateOnly,
        TimeOnly
    }
}
