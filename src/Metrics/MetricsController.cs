namespace BatteryCheckPL.Metrics
{
    using BatteryCheckPL.MetricsImprovement;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides an interface to log new items.
    /// </summary>
    public class MetricsController
    {
        /// <summary>
        /// Submits a new metrics item to the engine.
        /// </summary>
        /// <param name="area">AreaName.</param>
        /// <param name="function">FunctionName.</param>
        /// <param name="action">ActionName.</param>
        /// <param name="result">ResultName.</param>
        /// <param name="extensionKeys">any first data or names for a group of params </param>
        public static void LogItem(string area = null, string function = null, string action = null, string result = null, params string[] extensionKeys)
        {
            // The caller's array is copied into a list because the entry's ExtensionKeys expects a
            // list that can grow.
            BaseMetricEntry newItem = new BaseMetricEntry()
            {
                Area = area,
                Function = function,
                Action = action,
                Result = result,
                ExtensionKeys = new List<string>(extensionKeys)
            };
            // The stack is not followed, so fields left null stay null unless a subclass supplies
            // them.
            LogItem(newItem, false);
        }

        /// <summary>
        /// Submits a new metrics item to the engine.
        /// </summary>
        /// <param name="metricEntry">The metric entry to log.</param>
        /// <param name="followStack">whether the engine should follow the call stack to populate the object metadata. 
        /// Different hierarchy objects are searched in the following order: 
        /// * 1. Function  *2. Class * 3. Assembly * 4. Module. </param>
        public static void LogItem(IMetricEntry metricEntry = null, bool followStack = false)
        {
            if (metricEntry == null)
            {
                // A null entry is still logged, as an empty base entry.
                metricEntry = new BaseMetricEntry();
            }

            // If we should follow the call stack for metadata, we do it.
            if (followStack)
            {
                // Skipping one frame leaves out this method itself, so the search starts at the
                // caller.
                StackTrace stackTrace = new StackTrace(1, false);
                StackFrame[] stackFrames = stackTrace.GetFrames();
                List<Assembly> processedAssemblies = new List<Assembly>();
                List<Module> processedModules = new List<Module>();
                List<Type> processedTypes = new List<Type>();
                if (stackFrames != null && stackFrames.Length > 0)
                {
                    // The loop stops as soon as all required fields are filled. Nearer frames
                    // therefore win over farther ones.
                    for (int i = 0; i < stackFrames.Length && metricEntry.ValuesMissing == true; i++)
                    {
                        StackFrame stackFrame = stackTrace.GetFrame(i);
                        MethodBase method = stackFrame.GetMethod();
                        // Method attributes are applied first, before the declaring type, its base
                        // types, the assembly and the module.
                        PopulateMetadata(metricEntry, method.GetCustomAttributes(typeof(MetricsAttribute), true).Cast<MetricsAttribute>());
                        Type currentType = method.DeclaringType;

                        // The walk goes up the base-type chain and stops at object, since
                        // attributes on object are never searched.
                        while (currentType != null && currentType != typeof(object) && metricEntry.ValuesMissing == true)
                        {
                            // Each type, assembly and module is read at most once, even when many
                            // frames share it.
                            if (!processedTypes.Contains(currentType))
                            {
                                PopulateMetadata(metricEntry, currentType.GetCustomAttributes(typeof(MetricsAttribute), true).Cast<MetricsAttribute>());
                                if (metricEntry.ValuesMissing == true)
                                {
                                    Assembly assembly = currentType.Assembly;
                                    if (!processedAssemblies.Contains(assembly))
                                    {
                                        PopulateMetadata(metricEntry, assembly.GetCustomAttributes(typeof(MetricsAttribute), true).Cast<MetricsAttribute>());
                                        processedAssemblies.Add(assembly);
                                    }

                                    if (metricEntry.ValuesMissing == true)
                                    {
                                        // The module comes from the frame's method, not from
                                        // currentType, so it is the module of the calling code.
                                        Module module = method.Module;
                                        if (!processedModules.Contains(module))
                                        {
                                            PopulateMetadata(metricEntry, module.GetCustomAttributes(typeof(MetricsAttribute), true).Cast<MetricsAttribute>());
                                            processedModules.Add(module);
                                        }
                                    }
                                }
                                processedTypes.Add(currentType);
                            }
                            currentType = currentType.BaseType;
                        }
                    }
                }
            }
            // We write the item to all the registered loggers.
            WriteToLoggers(metricEntry);
        }

        /// <summary>
        /// Submits an exception to the engine. You can use Exception property too.
        /// </summary>
        /// <param name="exception">Exception object.</param>
        /// <param name="area">AreaName.</param>
        /// <param name="function">FunctionName.</param>
        /// <param name="action">ActionName.</param>
        /// <param name="result">ResultName.</param>
        /// <param name="extensionKeys">any first data or names for a group of params </param>
        public static void LogException(Exception exception, string area = null, string function = null, string action = null, string result = null, params string[] extensionKeys)
        {
            BaseMetricEntry newException = new BaseMetricEntry()
            {
                Exception = exception,
                Area = area,
                Function = function,
                Action = action,
                Result = result,
                ExtensionKeys = new List<string>(extensionKeys)
            };
            LogItem(newException, false);
        }

        public static void FinalizeVI()
        {
            // This creates a fresh log just to dispose it, which shares no state with the
            // instances used by WriteToLoggers.
            new MetricsLog().Dispose();
        }


        /// <summary>
        /// Required Method that writes the current entry to all logs registered.
        /// </summary>
        /// <param name="metricEntry"></param>
        private static void WriteToLoggers(IMetricEntry metricEntry)
        {
            //we don't want the provider to live much time in memory, but to instance always a new one
            new MetricsLog().LogItem(metricEntry);
        }

        /// <summary>
        /// Helper function to populate metric entries from the attributes list.
        /// </summary>
        /// <param name="metricEntry">The metric entry to populate.</param>
        /// <param name="attribs">The Enumerable set of attributes.</param>
        private static void PopulateMetadata(IMetricEntry metricEntry, IEnumerable<MetricsAttribute> attribs)
        {
            // Only fields that are still blank are filled, so values the caller set, nearer
            // attributes and earlier ones in the list win over later ones.
            foreach (MetricsAttribute attrib in attribs)
            {
                if (string.IsNullOrWhiteSpace(metricEntry.ApplicationID) && !string.IsNullOrWhiteSpace(attrib.ApplicationID))
                {
                    metricEntry.ApplicationID = attrib.ApplicationID;
                }
                if (string.IsNullOrWhiteSpace(metricEntry.Action) && !string.IsNullOrWhiteSpace(attrib.Action))
                {
                    metricEntry.Action = attrib.Action;
                }
                if (string.IsNullOrWhiteSpace(metricEntry.Area) && !string.IsNullOrWhiteSpace(attrib.Area))
                {
                    metricEntry.Area = attrib.Area;
                }
                if (string.IsNullOrWhiteSpace(metricEntry.Function) && !string.IsNullOrWhiteSpace(attrib.Function))
                {
                    metricEntry.Function = attrib.Function;
                }
                if (string.IsNullOrWhiteSpace(metricEntry.Result) && !string.IsNullOrWhiteSpace(attrib.Result))
                {
                    metricEntry.Result = attrib.Result;

                }
                if (attrib.AggregationType != null)
                {
                    metricEntry.AggregationType = (AggregationType)attrib.AggregationType; 
                }
                // The check runs after each attribute, so any attributes left over once the entry
                // is complete are not applied.
                if (!metricEntry.ValuesMissing)
                {
                    // This attribute list populated the required fields, we return.
                    return;
                }
            }
        }
    }
}
