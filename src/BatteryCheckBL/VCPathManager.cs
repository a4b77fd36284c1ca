using System;
using System.IO;
using VAIOCare.Utilities.VCUtilities;

namespace BatteryCheckBL
{
    /// <summary>
    /// The files the battery pages read and write, and the battery settings program.
    /// </summary>
    public static class VCPathManager
    {
        /// <summary>
        /// The RSOC log that the host's battery service keeps.
        /// </summary>
        public static string RSOCLogFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BatteryCheck", "RSOCLog.xml");

        /// <summary>
        /// The fix-issue page template, shipped beside the plug-in assembly.
        /// </summary>
        public static string LocalPage
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(VCPathManager).Assembly.Location), "LocalPage.html"); }
        }

        /// <summary>
        /// The fix-issue page built from the template.
        /// </summary>
        public static string LocalPageTemp
        {
            get { return Path.Combine(Path.GetTempPath(), "BatteryFixIssue.html"); }
        }

        public static void GetVCCInfor(ref string path, ref string commandline)
        {
            VCCommonFunc.Instance.GetVCCInfor(ref path, ref commandline);
        }
    }
}
