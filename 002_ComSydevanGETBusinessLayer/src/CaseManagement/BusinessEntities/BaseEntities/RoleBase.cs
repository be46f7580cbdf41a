/*
 * Declares an empty serializable class that implements Interfaces.IRole and has only a
 * parameterless constructor.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.BaseEntities
{
    using System;
    

    /// <summary>
    /// Represents Roletype's info
    /// </summary>	
	[Serializable()]
    public class RoleBase : Interfaces.IRole
    {
        public RoleBase()
        {
        }
    }
}
