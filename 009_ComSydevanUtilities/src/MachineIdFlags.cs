using System;

namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Parts of the machine left out of ClientID.GetMachineID.
    /// </summary>
    [Flags]
    public enum MachineIdFlags
    {
        None = 0,
        NoServicePack = 1,
        NoMAC = 2
    }
}
