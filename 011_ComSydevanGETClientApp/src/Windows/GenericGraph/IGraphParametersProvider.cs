/*
 * Supplies graph parameters as one readable and writable string.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    public interface IGraphParametersProvider
    {
        string ParameterString { get; set; }
    }
}
