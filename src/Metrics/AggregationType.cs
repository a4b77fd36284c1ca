/*
 * Lists the ways metric values can be combined (sum, maximum, minimum, average) plus a None value.
 */
using System.Windows;
using System.Management;
using System.Timers;

namespace BatteryCheckPL.Metrics
{
    public enum AggregationType : int
    {
        Sum = 0,
        Max,
        Min,
        Average,
        None = 99
    }
}
