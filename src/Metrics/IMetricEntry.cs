/*
 * Defines a disposable metric record that holds identifying text, an optional exception, extension
 * keys and an aggregation mode. It also holds start ticks and optional end ticks, a derived
 * elapsed time, a missing-values flag and an optional value.
 */
using System;
using System.Collections.Generic;

namespace BatteryCheckPL.Metrics
{
    public interface IMetricEntry : IDisposable
    {
        string ApplicationID { get; set; }

        string Area { get; set; }

        string Function { get; set; }

        string Action { get; set; }

        string Result { get; set; }

        Exception Exception { get; set; }

        List<string> ExtensionKeys { get; set; }

        AggregationType AggregationType { get; set; }

        long StartTicks { get; set; }

        long? EndTicks { get; set; }

        long ElapsedTime { get; }

        bool ValuesMissing { get; }

        int? Value { get; set; }
    }
}
