using System.Collections.Generic;
using System.Management;

namespace BatteryCheckBL
{
    /// <summary>
    /// Reads the battery driver's WMI instances (root\WMI, BatteryStatus), one per battery.
    /// </summary>
    public class BatteryStatus
    {
        public bool IsBatteryExist()
        {
            return GetBatteryInstanceName().Count > 0;
        }

        public void GetBatteryDriverNum(ref int driverNum)
        {
            driverNum = GetBatteryInstanceName().Count;
        }

        /// <summary>
        /// The instance names, such as ACPI\PNP0C0A\1_0; empty when WMI reports no battery driver.
        /// </summary>
        public List<string> GetBatteryInstanceName()
        {
            List<string> instanceNames = new List<string>();
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\WMI", "SELECT InstanceName FROM BatteryStatus"))
                {
                    foreach (ManagementBaseObject battery in searcher.Get())
                    {
                        instanceNames.Add((string)battery["InstanceName"]);
                    }
                }
            }
            catch (ManagementException)
            {
                // The class is not supported where no battery driver is installed.
            }
            return instanceNames;
        }
    }
}
