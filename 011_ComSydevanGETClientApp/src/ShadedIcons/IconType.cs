/*
 * Kinds of shaded icon: company, individual or group, numbered zero to two by default.
 */
namespace Com.Sydevan.GET.ClientApp.ShadedIcons
{
    public enum IconType
    {
        Company,
        Individual,
        Group
    }
}
