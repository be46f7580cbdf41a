/*
 * Six base colors for shaded icons; the members take default values zero through five in declared
 * order.
 */
namespace Com.Sydevan.GET.ClientApp.ShadedIcons
{
    public enum IconBaseColor
    {
        Blue, Cyan, Green, Orange, Red, Violet
    }
}
