// Stand-in for the host program's utilities: the battery settings program, from the host's
// application settings, and starting it.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;

namespace VAIOCare.Utilities.VCUtilities
{
    public class VCCommonFunc
    {
        public static readonly VCCommonFunc Instance = new VCCommonFunc();

        /// <summary>
        /// The battery settings program's path and command line; each is left as it was when its
        /// setting is not set.
        /// </summary>
        public void GetVCCInfor(ref string path, ref string argument)
        {
            string settingsPath = ConfigurationManager.AppSettings["BatterySettingsProgramPath"];
            string settingsArgument = ConfigurationManager.AppSettings["BatterySettingsProgramArgument"];
            if (!string.IsNullOrEmpty(settingsPath))
            {
                path = settingsPath;
            }
            if (!string.IsNullOrEmpty(settingsArgument))
            {
                argument = settingsArgument;
            }
        }

        /// <summary>
        /// Starts the program; an empty working directory means the application's base directory.
        /// Returns whether it started.
        /// </summary>
        public bool LaunchProgram(string path, string argument, string workingDirectory, bool waitForExit)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(path, argument);
            startInfo.WorkingDirectory = string.IsNullOrEmpty(workingDirectory) ? AppDomain.CurrentDomain.BaseDirectory : workingDirectory;
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    if (waitForExit)
                    {
                        process.WaitForExit();
                    }
                }
                return true;
            }
            catch (Win32Exception)
            {
                return false;
            }
        }
    }
}
