using System.Diagnostics;
using System.Threading;

namespace MileVo
{
    /// <summary>
    /// Time stamps and waits on the high-resolution performance counter.
    /// </summary>
    public static class HighPrecisionTimer
    {
        public static void Sleep(int ms)
        {
            Thread.Sleep(ms);
        }

        public static void GetCurrentTime(ref long time)
        {
            time = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// The time since a stamp of GetCurrentTime, in milliseconds, or in microseconds when
        /// isMicrosecond is true.
        /// </summary>
        public static void GetTimeCost(long start, ref int cost, bool isMicrosecond)
        {
            long ticks = Stopwatch.GetTimestamp() - start;
            cost = (int)(ticks * (isMicrosecond ? 1000000 : 1000) / Stopwatch.Frequency);
        }
    }
}
