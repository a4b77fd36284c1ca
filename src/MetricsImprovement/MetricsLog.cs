using BatteryCheckPL.Metrics;
using System;
using System.Collections.Generic;
using System.IO;

namespace BatteryCheckPL.MetricsImprovement
{
    /// <summary>
    /// Writes metric entries to the plug-in's metrics log file, one tab-separated line per entry.
    /// Each write opens and closes the file, so an instance holds nothing between calls.
    /// </summary>
    public class MetricsLog : IDisposable
    {
        /// <summary>
        /// The metrics log file, by default under the user's local application data.
        /// </summary>
        public static string LogFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatteryCheck", "Metrics.log");

        /// <summary>
        /// Appends the entry to the log, only while the user has accepted the EULA.
        /// </summary>
        public void LogItem(IMetricEntry metricEntry)
        {
            if (!MetricsUtility.EULAAccepted)
            {
                return;
            }

            List<string> fields = new List<string>
            {
                MetricsUtility.FormatDate(DateTime.Now),
                metricEntry.ApplicationID,
                metricEntry.Area,
                metricEntry.Function,
                metricEntry.Action,
                metricEntry.Result
            };
            if (metricEntry.ExtensionKeys != null)
            {
                fields.AddRange(metricEntry.ExtensionKeys);
            }
            if (metricEntry.Exception != null)
            {
                fields.Add(metricEntry.Exception.Message);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            File.AppendAllText(LogFile, string.Join("\t", fields) + Environment.NewLine);
        }

        /// <summary>
        /// Nothing is kept open between writes, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
