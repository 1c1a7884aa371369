/*
 * Computes the next reset moment for periodic refreshes: a fixed cycle of seconds counted from
 * midnight, a daily time, a weekly day and time, or a monthly day and hour. For in-range arguments
 * each result is strictly later than the given time.
 */
using System;

namespace Cool
{
    public static class TimerUtil
    {
        // Rst = reset
        // C = CalcNextTime
        // 每隔nRstCycle秒刷新一次，比如日常任务，没天的nRstCycle必为86400秒，1天 = 24*60*60秒
        // 整个算法：计算 离当前时间 点最近的 nRstCycle 的倍数时间点，与当前时间差值便是每日时间需要等待的时间
        public static DateTime SecdRst_CalcNextTime(int nRstCycle, DateTime now)
        {
            // Offset into the current cycle, counted from midnight. Example: cycle 3600 at
            // 10:20:30 gives 37230 % 3600 = 1230, so the result is now + 3600 - 1230 = 11:00:30
            // minus 00:00:30 = 11:00:00. On an exact boundary the offset is 0, so the next
            // boundary is returned, not now.
            TimeSpan curHour = new TimeSpan(0, 0, (now.Hour * 3600 + now.Minute * 60 + now.Second) % nRstCycle);

            return now.AddSeconds(nRstCycle) - curHour;
        }

        // 每天nHourOfDay点[1,24]且nMinute点[1,60]刷新
        public static DateTime HourOfDayRst_CalcNextTime(int nHourOfDay, int nMinute, DateTime CurrTime)
        {
            // Time of day of CurrTime; subtracting it leaves midnight, plus any milliseconds
            // CurrTime had.
            TimeSpan curDayStartTime = new TimeSpan(CurrTime.Hour, CurrTime.Minute, CurrTime.Second);
            DateTime curDayStartDateTime = CurrTime - curDayStartTime;
            // Example: at 10:20 with a target of 05:00 the target has already passed, so the
            // result is 05:00 the next day.
            TimeSpan runTime = new TimeSpan(nHourOfDay, nMinute, 0);
            TimeSpan destTime = runTime;
            if (runTime <= curDayStartTime) //小于等于当前时间则加一天
            {
                destTime = destTime.Add(new TimeSpan(24, 0, 0));
            }

            return curDayStartDateTime + destTime;
        }

        // 当nDayOfWeek某一天的nHourOfDay点刷新
        public static DateTime DayOfWeekRst_CalcNextTime(int nDayOfWeek, int nHourOfDay, int nMinute, DateTime CurrTime)
        {
            // Seconds are dropped so the result lands on a whole minute. DayOfWeek counts Sunday
            // as 0, so nDayOfWeek uses that numbering.
            DateTime nowMin = CurrTime - new TimeSpan(0, 0, CurrTime.Second);
            int nCurWeekMinutes = nHourOfDay * 60 + nMinute - nowMin.Hour * 60 - nowMin.Minute;
            int nDayDiff = nDayOfWeek - (int)nowMin.DayOfWeek;

            int nDestMinutes = 0;
            // Example: now Wednesday (3) 10:00, target Monday (1) 08:00. Minutes are 480 - 600 =
            // -120 and dayDiff is -2, so the result is -120 + 5 * 1440 = 7080 minutes later, which
            // is Monday 08:00.
            if (nDayDiff < 0 || (nDayDiff == 0 && nCurWeekMinutes <= 0))
                nDestMinutes =  nCurWeekMinutes + (7 + nDayDiff) * 24 * 60;
            else
                nDestMinutes = nCurWeekMinutes + nDayDiff * 24 * 60;

            return nowMin.AddMinutes(nDestMinutes);
        }

        // 当nDayOfMonth某一天的nHourOfDay点刷新
        public static DateTime DayOfMonthRst_CalcNextTime(int nDayOfMonth, int nHourOfDay, DateTime CurrTime)
        {
            // The day is limited to 28 so that it exists in every month.
            Global.Log.Assert(nDayOfMonth >= 1 && nDayOfMonth <= 28, "nDayOfMonth no in [1,28]");
            // Truncates to the whole hour.
            DateTime nowMin = CurrTime - new TimeSpan(0, CurrTime.Minute, CurrTime.Second);
            int nDaysPerMonth = DateTime.DaysInMonth(nowMin.Year, nowMin.Month);

            int nCurMonHours = nHourOfDay - nowMin.Hour;
            int nDayDiff = nDayOfMonth - nowMin.Day;
            int nDestHours = 0;
            // Wraps by the current month's length. Example: the 20th at 15:00 in a 30-day month,
            // target day 5 hour 6. Hours are -9 and dayDiff is -15, so the result is -9 + 15 * 24
            // = 351 hours later, which is 06:00 on the 5th of next month.
            if (nDayDiff < 0 || (nDayDiff == 0 && nCurMonHours <= 0))
                nDestHours = nCurMonHours + (nDaysPerMonth + nDayDiff) * 24;
            else
                nDestHours = nCurMonHours + nDayDiff * 24;

            return nowMin.AddHours(nDestHours);
        }

        // 1970年1月1日 0点
        public static DateTime UnixTime = new DateTime(1970, 1, 1, 0, 0, 0);
    }
}
