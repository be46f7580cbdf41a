/*
 * Text encoding choices for export, with Standard as the zero value.
 */
namespace Com.Sydevan.GET.ClientApp.Export
{
    public enum EncodingType : byte
    {
        Standard = 0,
        ASCII = 1,
        UTF8 = 2,
        Unicode = 3
    }
}
