/*
 * Choices of relation information to show, from none through default weight and KPI to two KPI pie
 * chart forms.
 */
namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public enum RelationInformation
    {
        None,
        DefaultWeight,
        KPI,
        KPINormalizedPieChart,
        KPIMultiPieChart
    }
}
