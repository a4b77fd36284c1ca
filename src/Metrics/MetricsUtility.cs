namespace BatteryCheckPL.Metrics
{
    using System;
    using System.Globalization;

    public class MetricsUtility
    {
        /// <summary>
        /// A fixed culture keeps the formatting of dates and numbers the same on every machine.
        /// </summary>
        public static CultureInfo USCulture = new CultureInfo("en-US");

        
        // You can use this flag to enable your code to only log data when
        // the user accepts the EULA of the logging data.
        // All metrics logging code should be wrapped in
        // if (MetricsUtility.EULAAccepted)
        // checks.
        public static bool EULAAccepted
        {
            // Always true, so every wrapped logging call runs.
            get { return true; }
        }

        // Utility to format dates down the stack
        public static String FormatDate(DateTime inputDate)
        {
            // Year/month/day, zero-padded. For example, 5 March 2021 gives "2021/03/05".
            return String.Format(
                USCulture,
                "{0}/{1:D2}/{2:D2}",
                inputDate.Year,
                inputDate.Month,
                inputDate.Day);
        }
    }
}
