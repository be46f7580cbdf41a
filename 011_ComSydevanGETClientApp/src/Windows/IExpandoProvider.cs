/*
 * Exposes the XPExplorerBar Expando panels that a provider offers for merging.
 */
using System.Collections.Generic;
using XPExplorerBar;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    public interface IExpandoProvider
    {
        IEnumerable<Expando> MergableExpandos { get; }
    }
}
