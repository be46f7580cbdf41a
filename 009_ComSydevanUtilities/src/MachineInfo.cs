using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Hardware values that ClientID.GetMachineID mixes into the machine id. A value that the
    /// machine can't give (no WMI, as under Mono) is an empty string.
    /// </summary>
    public static class MachineInfo
    {
        // serial number of the volume of the given drive letter
        public static string GetVolumeSerial(string drive)
        {
            return QueryWmi(string.Format("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = '{0}:'", drive), "VolumeSerialNumber");
        }

        // address of the first network adapter that is up and not the loopback
        public static string GetMACAddress()
        {
            try
            {
                NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string GetCPUId()
        {
            return QueryWmi("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
        }

        private static string QueryWmi(string query, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementBaseObject obj in searcher.Get())
                    {
                        object value = obj[property];
                        if (value != null)
                            return value.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
    }
}
