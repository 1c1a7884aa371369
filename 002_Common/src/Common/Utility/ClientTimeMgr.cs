/*
 * Keeps one offset between the server clock and the local clock and applies it to give corrected
 * times. SetServerTime stores server time minus the current local UTC time. Now, UtcNow and
 * FixByServerTime add that offset, and the epoch helpers count from the Unix epoch. Until
 * SetServerTime is called, the offset is zero and corrected times equal the machine clock.
 */
using System;

namespace Cool
{
    //客户端时间管理
    public class ClientTimeMgr
    {
        public readonly static DateTime UTC_UNIX_TIME = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Server time minus local UTC time; zero until SetServerTime is called.
        /// </summary>
        private static TimeSpan s_ServerTime;
        //设置服务器时间
        public static void SetServerTime(long ms)
        {
            // ms is milliseconds since the Unix epoch. If it is 10000 ms ahead of the local UTC
            // clock, the offset is +10 s and every corrected time runs 10 s ahead.
            DateTime dt = UTC_UNIX_TIME.AddMilliseconds(ms);
            DateTime now = DateTime.UtcNow;
            ClientTimeMgr.s_ServerTime = dt.Subtract(now);
        }

		//用秒初始化时间
		public static DateTime CreateDateTime(int nSecond)
        {
			// Converts epoch seconds to local time without applying the server offset.
			return UTC_UNIX_TIME.AddSeconds(nSecond).ToLocalTime();
		}

      
        //获取校准过时间
        public static DateTime Now
        {
            get
            {
                // The offset is a plain duration, so it applies equally to local and UTC readings.
                DateTime now = DateTime.Now;
                now = now.Add(s_ServerTime);
                return now;
            }
        }

        //校准到已记录的服务器时间
        public static DateTime FixByServerTime(DateTime t)
        {
            return t.Add(s_ServerTime);
        }

        //获取统一的UTC时间
        public static DateTime UtcNow
        {
            get
            {
                DateTime now = DateTime.UtcNow;
                now = now.Add(s_ServerTime);
                return now;
            }
        }

        public static int GetANSITime()
        {
            return ConvertToANSITime(UtcNow);
        }

        public static long GetANSITimeMS()
        {
            // Corrected UTC time as whole milliseconds since the epoch; the cast to long truncates
            // the fractional part.
            return (long)(UtcNow - UTC_UNIX_TIME).TotalMilliseconds;
        }

		public static int ConvertToANSITime(DateTime dt)
        {
            // ToUniversalTime treats a DateTime of Unspecified kind as local time; the result is
            // truncated to whole seconds and cast to int.
            return (int)(dt.ToUniversalTime().Subtract(UTC_UNIX_TIME)).TotalSeconds;
        }


        public static string GetTimeString(int nTime)
        {
            return GetLocalTime(nTime).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string GetTimeStringWithoutHour(int nTime, string sep = "-")
        {
            DateTime dt = GetLocalTime(nTime);
            string format = string.Format("yyyy{0}MM{0}dd", sep);
            return dt.ToString(format);
        }

        public static DateTime GetLocalTime(int nTime)
        {
            DateTime dt = UTC_UNIX_TIME.AddSeconds(nTime);
            dt = dt.ToLocalTime();
            return dt;
        }

        /// <summary>
        /// This method, GetLogTimeString and GetNowTimeStringHMS read the raw machine clock, not
        /// the offset-corrected time.
        /// </summary>
        public static string GetNowTimeString()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 读取日志专用
        /// </summary>
        /// <returns></returns>
        public static string GetLogTimeString()
        {
            return DateTime.Now.ToString("[MM-dd HH:mm:ss]");
        }
        public static string GetNowTimeStringHMS()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }

        public static DateTime ZeroHourOfToday
        {
            get
            {
                DateTime now = Now;
                // Midnight of the corrected local date, with Kind left as Unspecified.
                return new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            }
        }
    }
}
