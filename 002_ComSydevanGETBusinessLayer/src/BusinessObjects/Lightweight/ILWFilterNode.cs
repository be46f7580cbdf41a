using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Lightweight
{
    /// <summary>
    /// Interface for lightweight filter nodes.
    /// Provides a uniform access to atomic or composite filters.
    /// </summary>
    public interface ILWFilterNode
    {
        /// <summary>
        /// True if this filter is atomic, false if it's composite.
        /// </summary>
        bool isatomic { get; set; }
    }
}
