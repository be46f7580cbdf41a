/*
 * Tasks a browser window can be asked to carry out; Unknown comes first, so it is the value zero
 * an unset field holds.
 */
namespace Com.Sydevan.GET.ClientApp.Windows
{
    public enum BrowserTask
    {
        Unknown,
        ShowUserManual,
        OpenMenu,
        ChangePassword,
        UpdatesCheck,
        DisplayReport,
        AddToBasket,
        Identify,
        BusinessCard,
        HierarchyGraph,
        CompositeWindow,
        DoContextTask
    }
}
