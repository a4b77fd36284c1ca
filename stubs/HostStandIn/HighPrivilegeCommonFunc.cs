// Stand-in for the host program's high-privilege service.
using System.ComponentModel.Composition;
using System.Management;

namespace VAIOCareToolkit.HighPrivilegeCommonFunc
{
    public interface IHighPrivilegeCommonFunc
    {
        bool IsBatteryExist();
    }

    [Export(typeof(IHighPrivilegeCommonFunc))]
    public class HighPrivilegeCommonFunc : IHighPrivilegeCommonFunc
    {
        /// <summary>
        /// Asks WMI whether the system has a battery (Win32_Battery).
        /// </summary>
        public bool IsBatteryExist()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT DeviceID FROM Win32_Battery"))
            {
                return searcher.Get().Count > 0;
            }
        }
    }
}
