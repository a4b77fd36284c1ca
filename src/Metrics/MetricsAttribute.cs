/*
 * Declares metric labels that MetricsController copies into blank entry fields as it walks the
 * call stack through methods, types and their bases, assemblies and modules.
 */
using System;

namespace BatteryCheckPL.Metrics
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Constructor
        | AttributeTargets.Method | AttributeTargets.Module | AttributeTargets.Property , Inherited = true, AllowMultiple = true)]
    public class MetricsAttribute : Attribute
    {
        public string ApplicationID { get; set; }
        public string Area { get; set; }
        public string Function { get; set; }
        public string Action { get; set; }
        public string Result { get; set; }
        /// <summary>
        /// Left null, the entry's aggregation type stays as it is; any value set here overwrites
        /// it.
        /// </summary>
        public AggregationType? AggregationType { get; set; }
    } 
}
