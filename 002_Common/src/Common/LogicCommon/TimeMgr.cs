/*
 * Keeps a snapshot of the current time in several forms, refreshed only when Breath is called, so
 * every reader between two calls sees the same instant. The static constructor takes the first
 * snapshot, and the cached getters read it under one lock. The Real getters read the clock
 * directly instead. Helpers convert between UTC Unix seconds and local DateTime.
 */
using System;
using System.Collections.Concurrent;

namespace Cool
{
    public static class TimeMgr
    {
        private static object s_NowLock;
        private static DateTime s_dtLocalNow;
        private static DateTime s_dtUtcNow;
        private static long s_nNowMS;
        private static long s_nNowS;
        
        private static int s_nUnixTimeUTC;
        private static long s_nUnixTimeUTCMS;
        private static DateTime s_UTC19700101;

        static TimeMgr()
        {
            s_NowLock = new object();
            s_UTC19700101 = new DateTime((1970), 1, 1, 0, 0, 0, DateTimeKind.Utc);

            Breath();
        }

        // local now
        public static DateTime NowLocal
        {
            get
            {
                lock (s_NowLock)
                {
                    return s_dtLocalNow;
                }
            }
        }
        public static long NowMS
        {
            get
            {
                lock (s_NowLock)
                {
                    return s_nNowMS;
                }
            }
        }
        public static long NowSec
        {
            get
            {
                lock (s_NowLock)
                {
                    return s_nNowS;
                }
            }
        }
        public static DateTime NowReal
        {
            get
            {
                return DateTime.Now;
            }
        }

        public static long NowRealMS
        {
            get
            {
                // Same scale as NowMS, but read from the clock on each call.
                return DateTime.Now.Ticks / 10000;
            }
        }

        public static long NowRealSec
        {
            get
            {
                return DateTime.Now.Ticks / 10000000;
            }
        }

        public static int UnixTimeUTC
        {
            get
            {
                lock (s_NowLock)
                {
                    return s_nUnixTimeUTC;
                }
            }
        }
        public static long UnixTimeUTCMS
        {
            get
            {
                lock (s_NowLock)
                {
                    return s_nUnixTimeUTCMS;
                }
            }
        }

        public static void Breath()
        {
            lock (s_NowLock)
            {
                updateTime();
            }
        }

        private static void updateTime()
        {
            s_dtLocalNow = DateTime.Now;
            s_dtUtcNow = DateTime.UtcNow;

            // Milliseconds and seconds counted from the start of DateTime's range on the local
            // clock, not Unix time. One tick is 100 nanoseconds, so dividing by 10000 gives
            // milliseconds.
            s_nNowMS = s_dtLocalNow.Ticks / 10000;
            s_nNowS = s_nNowMS / 1000;

            // The cast drops fractions of a second. The local and UTC values come from two
            // separate clock reads.
            s_nUnixTimeUTC = (int)(s_dtUtcNow - s_UTC19700101).TotalSeconds;
            s_nUnixTimeUTCMS = (long)(s_dtUtcNow - s_UTC19700101).TotalMilliseconds;

        }

        /// <summary>
        /// Reverse of LocalConvertToUnixTimeUTC, to the second.
        /// </summary>
        public static DateTime ConvertToLocal(int nUnixTimeUTC)
        {
            return s_UTC19700101.AddSeconds(nUnixTimeUTC).ToLocalTime();
        }

        /// <summary>
        /// ToUniversalTime treats a DateTime of Unspecified kind as local and leaves a Utc one
        /// unchanged; fractions of a second are dropped.
        /// </summary>
        public static int LocalConvertToUnixTimeUTC(DateTime localDateTime)
        {
            return (int)(localDateTime.ToUniversalTime() - s_UTC19700101).TotalSeconds;
        }

    }
}
