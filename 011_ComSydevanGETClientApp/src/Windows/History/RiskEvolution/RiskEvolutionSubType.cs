/*
 * Optional subtype of a risk evolution view; None is the default value zero.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    public enum RiskEvolutionSubType
    {
        None,
        Beneficiary,
        Contractor
    }
}
