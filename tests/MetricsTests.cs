/*
 * Tests the tab-separated lines that metric logging appends: date, application id, area, function,
 * action and result, then any keys or an exception message. Each test gets a log file in its own
 * new temporary folder, and Dispose deletes that folder with its contents. The log is only written
 * while MetricsUtility.EULAAccepted is true.
 */
using System;
using System.IO;
using BatteryCheckPL.Metrics;
using BatteryCheckPL.MetricsImprovement;
using Xunit;

namespace BatteryCheck.Tests
{
    /// <summary>
    /// This class attribute supplies the values that the stack-following test expects for fields
    /// that both the entry and the method attribute leave blank.
    /// </summary>
    [Metrics(ApplicationID = "ClassApp", Area = "ClassArea", Function = "ClassFunction", Action = "ClassAction", Result = "ClassResult")]
    public class MetricsTests : IDisposable
    {
        public MetricsTests()
        {
            // Only the path is set here; LogItem creates the folder before it first appends.
            MetricsLog.LogFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Metrics.log");
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(MetricsLog.LogFile), true);
        }

        private static string[] Lines()
        {
            return File.ReadAllLines(MetricsLog.LogFile);
        }

        [Fact]
        public void LogItemWritesTheFieldsAndKeys()
        {
            MetricsController.LogItem("Battery info", "Change setting", "Click", "Done", "key1", "key2");

            string line = Assert.Single(Lines());
            // The application id is not among the arguments, and the two keys follow the result.
            Assert.Equal(MetricsUtility.FormatDate(DateTime.Now) + "\tPELVOVAN Care\tBattery info\tChange setting\tClick\tDone\tkey1\tkey2", line);
        }

        [Fact]
        [Metrics(Area = "MethodArea")]
        public void FollowStackFillsBlanksFromTheMethodBeforeItsClass()
        {
            MetricsController.LogItem(new BaseMetricEntry { ApplicationID = null, Result = "Explicit" }, true);

            string[] fields = Assert.Single(Lines()).Split('\t');
            // The range 1..6 skips the date and covers application id through result: the area
            // comes from the method attribute, the null id comes from the class attribute, and the
            // explicit result is kept.
            Assert.Equal(new[] { "ClassApp", "MethodArea", "ClassFunction", "ClassAction", "Explicit" }, fields[1..6]);
        }

        [Fact]
        public void DisposingTwiceWritesOneEndLine()
        {
            BaseMetricEntry entry = new BaseMetricEntry { Area = "Battery info", Function = "Load", StartTicks = DateTime.Now.Ticks };
            entry.Dispose();
            entry.Dispose();

            // The elapsed time must lie between zero and one minute in ticks.
            Assert.InRange(entry.ElapsedTime, 0, TimeSpan.TicksPerMinute);

            string line = Assert.Single(Lines());
            // Only one line is written despite two disposals, with blank action and result
            // followed by End as an extra field.
            Assert.EndsWith("\tBattery info\tLoad\t\t\tEnd", line);
        }

        [Fact]
        public void LogExceptionWritesTheMessage()
        {
            MetricsController.LogException(new InvalidOperationException("no battery"), "Diagnostics", "Battery");

            // The exception message follows the blank action and result.
            Assert.EndsWith("\tDiagnostics\tBattery\t\t\tno battery", Assert.Single(Lines()));
        }
    }
}
