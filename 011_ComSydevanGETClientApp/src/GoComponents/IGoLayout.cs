/*
 * Layout contract that creates a network and performs layout on a settable document, reporting
 * progress through an event.
 */
using Northwoods.Go;
using Northwoods.Go.Layout;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    public interface IGoLayout
    {
        event GoLayoutProgressEventHandler Progress;

        void CreateNetwork();

        void PerformLayout();

        bool CanRaiseEvents { get; }

        GoDocument Document { get; set; }
    }
}
