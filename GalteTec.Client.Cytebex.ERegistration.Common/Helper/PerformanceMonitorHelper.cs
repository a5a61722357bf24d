using System.Diagnostics;

using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    /// <summary>
    /// Times sections of work with the high-resolution Stopwatch counter and writes the elapsed
    /// time to the tracking log.
    /// </summary>
    public static class PerformanceMonitorHelper
    {
        /// <summary>
        /// Sets value to the current Stopwatch timestamp, in Stopwatch ticks.
        /// </summary>
        public static void QueryPerformanceCounter(ref long value)
        {
            value = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Logs the elapsed Stopwatch ticks (end - start) as milliseconds against the counter.
        /// </summary>
        public static void Process(long elapsed, EnumPerformanceCounter counter)
        {
            UtilityHelper.LoggerForTracking("Performance " + counter + ": " + (elapsed * 1000.0 / Stopwatch.Frequency).ToString("0.###") + " ms");
        }
    }
}
