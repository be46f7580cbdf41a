/*
 * Kind of subject a risk evolution is shown for: project, contract or company.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    public enum RiskEvolutionType
    {
        Project,
        Contract,
        Company
    }
}
