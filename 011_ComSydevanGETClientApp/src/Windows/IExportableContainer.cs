/*
 * Lets a window hand over its exportable items as one BOList.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    public interface IExportableContainer
    {
        BOList GetExportableItems();
    }
}
