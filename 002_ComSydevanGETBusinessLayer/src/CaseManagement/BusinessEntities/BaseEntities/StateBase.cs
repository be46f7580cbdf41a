/*
 * Declares an empty serializable class that implements Interfaces.IState and has only a
 * parameterless constructor.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.BaseEntities
{
    using System;
    

    /// <summary>
    /// Represents State's info
    /// </summary>	
	[Serializable()]
    public class StateBase : Interfaces.IState
    {
        public StateBase()
        {
        }
    }
}
