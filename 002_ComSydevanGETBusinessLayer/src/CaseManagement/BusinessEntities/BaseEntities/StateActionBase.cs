/*
 * Declares an empty serializable class that implements Interfaces.IStateAction and has no members
 * besides a parameterless constructor.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.BaseEntities
{
    using System;
    

    /// <summary>
    /// Represents StateAction's info
    /// </summary>	
	[Serializable()]
    public class StateActionBase : Interfaces.IStateAction
    {
        public StateActionBase()
        {
        }
    }
}
