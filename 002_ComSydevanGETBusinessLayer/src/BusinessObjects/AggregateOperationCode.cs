/*
 * Byte-sized codes for aggregate operations; None gets the implicit value zero, so an unset value
 * means no operation.
 */
namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    /// <summary>
    /// Aggregate operations
    /// </summary>
    public enum AggregateOperationCode : byte
    {
        None,
        Average = 1,
        Sum = 2,
        Minimum = 3,
        Maximum = 4,
        Count = 5
    }
}
