// Stand-in for the battery chart control: it holds what the page hands it and draws nothing.
using System.Collections.Generic;
using System.Windows.Controls;

namespace Batterychart
{
    public class BatteryChartControl : UserControl
    {
        /// <summary>
        /// The days that the chart spans.
        /// </summary>
        public int DisplayDay { get; set; }

        /// <summary>
        /// The charge values in percent, oldest first.
        /// </summary>
        public List<double> DisplayChart { get; set; }
    }
}
