using System;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    /// <summary>
    /// Business Logic execution return code
    /// </summary>
    public enum BLReturnCode : int
    {
        /// <summary>
        /// Ok is 0, so any nonzero code means the logic did not complete.
        /// </summary>
        Ok = 0,         //no error
        Error = 1,      //business logic validation error
        Exception = 2
    }
}
