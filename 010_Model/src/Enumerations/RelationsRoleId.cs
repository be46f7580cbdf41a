/*
 * Fixed integer codes for relation roles, declared out of numeric order.
 */
namespace Model.Enumerations
{
    public enum RelationsRoleId : int
    {
        None = 0,
        Beneficiary = 1,
        Contractor = 3,
        SubContractor = 5,
        ProjectPartner = 4,
        ConsortiumrMember = 2
    }
}
