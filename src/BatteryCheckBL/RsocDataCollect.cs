using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace BatteryCheckBL
{
    /// <summary>
    /// Reads a battery's charge history from the RSOC log, which holds one element per hourly
    /// sample, newest first:
    /// &lt;RSOC&gt;&lt;RsocInternal&gt;&lt;Node Date="12/13/2026 14:00:00" Value="85" /&gt;...&lt;/RsocInternal&gt;&lt;RsocExternal /&gt;&lt;/RSOC&gt;
    /// </summary>
    public class RsocDataCollect
    {
        /// <summary>
        /// The charge values in percent, oldest first.
        /// </summary>
        public List<double> GetRSOCDataInfo(BatteryType type)
        {
            List<double> values = GetNodes(type)
                .Select(node => double.Parse((string)node.Attribute("Value"), CultureInfo.InvariantCulture))
                .ToList();
            values.Reverse();
            return values;
        }

        /// <summary>
        /// The date of the first, that is the newest, sample; empty when there is none.
        /// </summary>
        public string GetFirstNodeDate(BatteryType type)
        {
            return (string)GetNodes(type).FirstOrDefault()?.Attribute("Date") ?? string.Empty;
        }

        /// <summary>
        /// The date of the last, that is the oldest, sample; empty when there is none.
        /// </summary>
        public string GetLastNodeDate(BatteryType type)
        {
            return (string)GetNodes(type).LastOrDefault()?.Attribute("Date") ?? string.Empty;
        }

        private static List<XElement> GetNodes(BatteryType type)
        {
            XElement section = XDocument.Load(VCPathManager.RSOCLogFile).Element("RSOC")
                ?.Element(type == BatteryType.Internal ? "RsocInternal" : "RsocExternal");
            return section == null ? new List<XElement>() : section.Elements().ToList();
        }
    }
}
