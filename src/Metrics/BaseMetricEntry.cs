using BatteryCheckPL.MetricsImprovement;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BatteryCheckPL.Metrics
{
    /// <summary>
    /// The base class for implementing a class to return a representation of an event to log.
    /// </summary>
    [Serializable]
    public class BaseMetricEntry : IMetricEntry, IDisposable
    {
        // Emum specifying name of a value to retrieve.
        public enum MetricFields
        {
            /// <summary>
            /// Fields named here are the ones GetValueOrDefault may be asked to fill, so a derived
            /// class can supply a value per field.
            /// </summary>
            ApplicationID,
            Area,
            Action,
            Function,
            Result,
            AggregationType,
        }

        // Signal for disposing actions.
        private bool _isDisposing = false;

        // Backing variables for interface properties.
        private string _applicationID = "PELVOVAN Care"; // default value should not appeared in Telemetry
        private string _area = null;
        private string _function = null;
        private string _action = null;
        private string _result = null;
        private Exception _exception = null;

        private List<string> _extensionKeys = null;

        /// <summary>
        /// Start and end are kept as raw tick counts, and ElapsedTime is their plain difference.
        /// </summary>
        private long _startTicks = 0L;
        /// <summary>
        /// Null end means the entry is still open, and ElapsedTime reports 0 until it is set.
        /// </summary>
        private long? _endTicks = null;
        private AggregationType _aggregationType = AggregationType.None;

        private int? _value = null;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public BaseMetricEntry()
        {
            // The key list is created here so Dispose and callers can add keys without a null
            // check.
            this._extensionKeys = new List<string>();
            _aggregationType = AggregationType.None;
        }

        /// <summary>
        /// Only use this constructor to help migrate older versions of the API to the new implementation.
        /// </summary>
        /// <param name="metricsEntry">Value to copy.</param>
        public BaseMetricEntry(IMetricEntry metricsEntry)
        {
            this._applicationID = metricsEntry.ApplicationID;
            this._area = metricsEntry.Area;
            this._function = metricsEntry.Function;
            this._action = metricsEntry.Action;
            this._result = metricsEntry.Result;
            this._exception = metricsEntry.Exception;
            // The list reference is shared with the source entry, so keys added later show up in
            // both.
            this._extensionKeys = metricsEntry.ExtensionKeys;
            this._aggregationType = metricsEntry.AggregationType;
            this._startTicks = metricsEntry.StartTicks;
            this._endTicks = metricsEntry.EndTicks;
        }

        /// <summary>
        /// Comprehensive constructor, all properties are settable.
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="applicationID"></param>
        /// <param name="area"></param>
        /// <param name="function"></param>
        /// <param name="action"></param>
        /// <param name="result"></param>
        /// <param name="aggregationType"></param>
        /// <param name="startTicks"></param>
        /// <param name="endTicks"></param>
        /// <param name="extensionKeys"></param>
        public BaseMetricEntry(
            Exception exception = null,
            string applicationID = null,
            string area = null,
            string function = null,
            string action = null,
            string result = null,
            AggregationType? aggregationType = null,
            long? startTicks = null,
            long? endTicks = null,
            params string[] extensionKeys)
            : this()
        {
            // Unlike the other constructors, a null applicationID here replaces the field's
            // default value.
            this._applicationID = applicationID;
            this._area = area;
            this._function = function;
            this._action = action;
            this._result = result;
            this._exception = exception;
            this._aggregationType = aggregationType ?? AggregationType.None;
            // With neither tick value given, start and end are read separately, so ElapsedTime is
            // near zero but may not be exactly zero.
            this._startTicks = startTicks ?? DateTime.Now.Ticks ;
            this._endTicks = endTicks ?? DateTime.Now.Ticks;
            // A params array is never null when the method is called in normal form, so this copy
            // gets its own list.
            this._extensionKeys = new List<string>(extensionKeys);
        }

        #region IMetricEntry Members
        /// <summary>
        /// Gets all values and returns whether if any is empty.
        /// (Some wrappers may automatically populate some fields.)
        /// </summary>
        public virtual bool ValuesMissing
        {
            get 
            { 
                // AggregationType, Value, Exception and the ticks are not required, so an entry
                // can be complete without them. A whitespace-only string counts as missing.
                return string.IsNullOrWhiteSpace(this.ApplicationID)
                    || string.IsNullOrWhiteSpace(this.Area)
                    || string.IsNullOrWhiteSpace(this.Action)
                    || string.IsNullOrWhiteSpace(this.Function)
                    || string.IsNullOrWhiteSpace(this.Result); 
            }
        }

        /// <summary>
        /// Gets or sets the ApplicationID value.
        /// </summary>
        public virtual string ApplicationID
        {
            // Every required getter goes through GetValueOrDefault, so an override can fill empty
            // fields without changing the backing values.
            get { return GetValueOrDefault(_applicationID, MetricFields.ApplicationID); }
            set { this._applicationID = value; }
        }

        /// <summary>
        /// Gets or sets the Area value.
        /// </summary>
        public virtual string Area
        {
            get { return GetValueOrDefault(_area, MetricFields.Area); }
            set { this._area = value; }
        }

        /// <summary>
        /// Gets or sets the Function value.
        /// </summary>
        public virtual string Function
        {
            get { return GetValueOrDefault(_function, MetricFields.Function); }
            set { this._function = value; }
        }

        /// <summary>
        /// Gets or sets the Action value.
        /// </summary>
        public virtual string Action
        {
            get { return GetValueOrDefault(_action, MetricFields.Action); }
            set { this._action = value; }
        }

        /// <summary>
        /// Gets or sets the Result value.
        /// </summary>
        public virtual string Result
        {
            get { return GetValueOrDefault(_result, MetricFields.Result); }
            set { this._result = value; }
        }

        /// <summary>
        /// Gets or sets the Value value.
        /// </summary>
        public virtual int? Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets or sets the AggregationType value.
        /// </summary>
        public virtual AggregationType AggregationType
        {
            get { return _aggregationType; }
            set { _aggregationType = value; }
        }

        /// <summary>
        /// Gets or sets the Exception value.
        /// </summary>
        public virtual Exception Exception
        {
            get { return this._exception; }
            set { this._exception = value; }
        }

        public virtual List<string> ExtensionKeys
        {
            get { return this._extensionKeys; }
            set { this._extensionKeys = value; }
        }

        /// <summary>
        /// Gets or sets the StartTicks value.
        /// </summary>
        public virtual long StartTicks
        {
            get { return _startTicks; }
            set { _startTicks = value; }
        }

        /// <summary>
        /// Gets or sets the EndTicks value.
        /// </summary>
        public virtual long? EndTicks
        {
            get { return _endTicks; }
            set { _endTicks = value; }
        }

        /// <summary>
        /// Returns the difference between EndTicks and StartTicks.
        /// </summary>
        public virtual long ElapsedTime { get { return this.EndTicks == null ? 0 : (EndTicks ?? 0) - StartTicks; } }
        #endregion

        /// <summary>
        /// Returns the string value assigned to an IMetricEntry member.
        /// </summary>
        /// <param name="currentValue"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public virtual string GetValueOrDefault(string currentValue, MetricFields field)
        {
            // The base class returns the stored value unchanged, even when it is null.
            return currentValue;
        }

        #region IDISPOSABLE METHOD CODE
        public void Dispose()
        {
            // Only the first Dispose logs the entry. Later calls return here, so one using block
            // writes one "End" record.
            if (_isDisposing)
            {
                return;
            }
            _isDisposing = true;

            // EndTicks is set before logging, so the logged entry carries its closing time.
            this.EndTicks = DateTime.Now.Ticks;
            this.ExtensionKeys.Add("End");
            
            MetricsLog metric = new MetricsLog();
            metric.LogItem(this);
        }
        #endregion
    }
}
