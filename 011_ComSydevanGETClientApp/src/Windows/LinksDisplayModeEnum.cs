using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The file name differs from the type name, so search by the type name.
    /// </summary>
    public enum LinksDisplayModeEnum
    {
        All,             // Display all links
        OnlyWeighted,    // Display only links with weight
        AboveThreshold   // Display only links with weight above threshold
    }
}
