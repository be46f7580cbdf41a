/*
 * Integer message kinds run from Info at zero to Exception at five, so Info is the default.
 */
using System;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities
{
    /// <summary>
    /// Message type
    /// </summary>
    public enum MessageManagerMessageType : int
    {
        Info = 0,
        Warning = 1,
        Error = 2,
        Validation = 3,
        Debug = 4,
        Exception = 5
    }
}
