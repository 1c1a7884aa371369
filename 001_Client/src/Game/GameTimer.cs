/*
 * Tracks a repeating deadline against Time.time: the caller sets an interval, schedules the next
 * deadline with Reset or ResetAsContinuousTimer, and polls bIsPassed. The active flag is only
 * stored and exposed; none of the timing members read it.
 */
using Cool;
using UnityEngine;

namespace Cool
{
    public class GameTimer
    {
        private float m_fInterval;
        /// <summary>
        /// Starts at -1, so bIsPassed is already true before the first reset.
        /// </summary>
        private float m_fNextTime = -1f;
        private bool m_bIsActive;

        public GameTimer() { }
        public GameTimer(float fInterval, bool bIsActive = true)
        {
            m_fInterval = fInterval;
            m_bIsActive = bIsActive;
        }
        public bool bIsActive
        {
            get
            {
                return m_bIsActive;
            }
            set
            {
                m_bIsActive = value;
            }
        }
        public void Set(float fInterval, bool bIsActive = true)
        {
            m_fInterval = fInterval;
            m_bIsActive = bIsActive;
        }

        /// <summary>
        /// 非连续 ，时间误差累计
        /// </summary>
        public void Reset()
        {
            m_fNextTime = Time.time + m_fInterval;
        }

        /// <summary>
        /// 连续 ，时间误差小，
        /// 当前触发时，下次触发时间p 一定小于 Time.time + m_interval，
        /// </summary>
        public void ResetAsContinuousTimer()
        {
            //p - Time.time < m_interval
            var p = Time.time - m_fNextTime;
            // p is how far past the deadline this call came; subtracting it keeps firings on the
            // original grid, e.g. interval 1, deadline 5, called at 5.2 gives p 0.2 and a next
            // deadline of 6.0.
            m_fNextTime = Time.time + m_fInterval - p;
        }
        public bool bIsPassed
        {
            get
            {
                return Time.time >= m_fNextTime;
            }
        }

        public float fLeftSeconds
        {
            get
            {
                // Goes negative once the deadline has passed.
                return m_fNextTime - Time.time;
            }
        }
        public float fInterval
        {
            get
            {
                return m_fInterval;
            }
        }
    }
}
