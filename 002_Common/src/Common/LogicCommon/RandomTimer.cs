/*
 * Adds up milliseconds passed to Update and reports when they reach an interval, which is either
 * fixed or drawn once at construction. IsValid is only a flag for callers; Update and IsPassed do
 * not read it.
 */
namespace Cool
{
    public class RandomTimer
    {
        // 设置的随机间隔，单位毫秒
        private int m_nIntervalByMS;

        // 已经流逝的时间
        private int m_nElapseMS;

        // 用于控制这个RandomTimer是否有效
        private bool m_bIsValid;

        // 构造函数，任意范围内挑选一个流逝间隔，指定是否可用
        public RandomTimer(int minIntervalByMS, int maxIntervalByMS, bool bIsValid)
        {
            // Global.Random must already be set by InitCommonLib; with CommonRandom the max is
            // excluded.
            m_nIntervalByMS = Global.Random.RangeInt(minIntervalByMS, maxIntervalByMS);
            m_bIsValid = bIsValid;
        }

        // 指定是否可用
        public RandomTimer(int intervalByMS, bool bIsValid)
        {
            m_nIntervalByMS = intervalByMS;
            m_bIsValid = bIsValid;
        }

        public void Update(int nElapseMS)
        {
            m_nElapseMS += nElapseMS;
        }
   
        // 比较已经流逝的时间是不是 >= 设定的间隔
        public bool IsPassed
        {
            get
            {
                // Elapsed time is not cleared here, so this stays true until Reset. Example:
                // interval 500 after Update(200) three times gives 600 and reads true.
                return m_nIntervalByMS <= m_nElapseMS;
            }
        }

        // 用于控制这个RandomTimer是否有效
        public bool IsValid
        {
            set
            {
                m_bIsValid = value;
            }
            get
            {
                return m_bIsValid;
            }
        }

        // 间隔
        public int Interval
        {
            set
            {
                m_nIntervalByMS = value;
            }
            get
            {
                return m_nIntervalByMS;
            }
        }

        // 重置计时
        public void Reset()
        {
            // Only the elapsed time goes back to 0; the interval is kept.
            m_nElapseMS = 0;
        }
    }
}
