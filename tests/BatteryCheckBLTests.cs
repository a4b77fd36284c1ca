/*
 * Tests the charge-history reader and the XML walker against a small RSOC log. Each test writes
 * the log to its own temporary file and points the shared static log path at it, and Dispose
 * deletes the file afterwards.
 */
using System;
using System.IO;
using BatteryCheckBL;
using Xunit;

namespace BatteryCheck.Tests
{
    public class BatteryCheckBLTests : IDisposable
    {
        public BatteryCheckBLTests()
        {
            // xUnit creates a new class instance for every test, so the GUID name gives each test
            // its own file.
            VCPathManager.RSOCLogFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // Nodes are written newest first, the order the log keeps them in, and one value has a
            // fraction to show it is parsed as a double.
            File.WriteAllText(VCPathManager.RSOCLogFile,
                "<RSOC><RsocInternal>" +
                "<Node Date=\"12/13/2026 14:00:00\" Value=\"80\" />" +
                "<Node Date=\"12/13/2026 13:00:00\" Value=\"85.5\" />" +
                "<Node Date=\"12/11/2026 13:00:00\" Value=\"90\" />" +
                "</RsocInternal></RSOC>");
        }

        public void Dispose()
        {
            File.Delete(VCPathManager.RSOCLogFile);
        }

        [Fact]
        public void ReadsTheChargeHistoryOldestFirst()
        {
            RsocDataCollect collect = new RsocDataCollect();

            // The stored order 80, 85.5, 90 is reversed to oldest first, while the first date
            // stays the newest sample and the last date the oldest.
            Assert.Equal(new[] { 90, 85.5, 80 }, collect.GetRSOCDataInfo(BatteryType.Internal));
            Assert.Equal("12/13/2026 14:00:00", collect.GetFirstNodeDate(BatteryType.Internal));
            Assert.Equal("12/11/2026 13:00:00", collect.GetLastNodeDate(BatteryType.Internal));
        }

        [Fact]
        public void BatteryWithoutSectionHasNoHistory()
        {
            RsocDataCollect collect = new RsocDataCollect();

            // There is no RsocExternal element, so the node list is empty and the date falls back
            // to an empty string.
            Assert.Empty(collect.GetRSOCDataInfo(BatteryType.External));
            Assert.Equal(string.Empty, collect.GetFirstNodeDate(BatteryType.External));
        }

        [Fact]
        public void XmlWrapperStepsIntoTheBatterySection()
        {
            XMLWrapper xmlWrapper = new XMLWrapper();
            Assert.True(xmlWrapper.LoadXmlFile(VCPathManager.RSOCLogFile));
            Assert.True(xmlWrapper.FindChild("RSOC"));
            // A failed FindChild leaves the wrapper at RSOC, so the next lookup of RsocInternal
            // still succeeds.
            Assert.False(xmlWrapper.FindChild("RsocExternal"));
            Assert.True(xmlWrapper.FindChild("RsocInternal"));
            Assert.Equal(3, xmlWrapper.NumChildren);

            // Truncated XML makes loading fail, which leaves an empty document in which no child
            // can be found.
            File.WriteAllText(VCPathManager.RSOCLogFile, "<RSOC><RsocInternal>");
            XMLWrapper broken = new XMLWrapper();
            Assert.False(broken.LoadXmlFile(VCPathManager.RSOCLogFile));
            Assert.False(broken.FindChild("RSOC"));
        }
    }
}
