/*
 * Schedules timed callbacks. Each event works out its next due time in CalcNextTime, and
 * EventProcessor keeps the events sorted by that time. Add computes the time from the caller's now
 * and re-sorts. Breath runs and removes the earliest event for as long as it is due, then
 * recomputes the times of LOOP events from the current now and puts them back. The event kinds
 * differ only in how the due time is derived: a fixed interval, a weekly or daily reset time
 * through TimerUtil, or a fixed DateTime.
 */
using System;
using System.Collections.Generic;

namespace Cool
{
    public abstract class EventBase : IComparable<EventBase>
    {
       

        /// <summary>
        /// None and PLAY_ONCE are aliases of ONCE; only LOOP events are rescheduled after they run.
        /// </summary>
        public enum LoopType : int
        {
            ONCE,
            LOOP,
            None = ONCE,
            PLAY_ONCE = ONCE,
        }

        protected DateTime m_IntendTime;

        public Action ExecuteEvent;

        public abstract void CalcNextTime(DateTime now);

        /// <summary>
        /// The loop type stays at the enum's zero value, which is ONCE.
        /// </summary>
        public EventBase()
        {
        }

        public EventBase(LoopType lt)
        {
            m_eLoopType = lt;
        }


        public DateTime IntendTime
        {
            get
            {
                return m_IntendTime;
            }
        }

        LoopType m_eLoopType;
        public LoopType eLoopType
        {
            get { return m_eLoopType; }
        }


        /// <summary>
        /// Runs the assigned delegate first, then the OnExecute hook that subclasses can override.
        /// </summary>
        public void Execute()
        {
            if (ExecuteEvent != null)
            {
                ExecuteEvent();
            }

            OnExecute();        
        }

        public virtual void OnExecute()
        {
        }

        /// <summary>
        /// Orders events by due time for List.Sort, which is not stable, so events with equal times
        /// can run in either order.
        /// </summary>
        public int CompareTo(EventBase other)
        {
            return this.m_IntendTime.CompareTo(other.IntendTime);
        }
    }



    //间隔事件
    public class IntervalEvent : EventBase
    {
        double m_fInterval;
        /// <summary>
        /// interval is in seconds. A LOOP event is rescheduled that long after the Breath that ran
        /// it, not after its previous due time.
        /// </summary>
        public IntervalEvent(double interval)
        {
            m_fInterval = interval;
        }

        public IntervalEvent(double interval, LoopType lt)
            : base(lt)
        {
            m_fInterval = interval;
        }

        public override void CalcNextTime(DateTime now)
        {
            m_IntendTime = now.AddSeconds(m_fInterval);
        }
    }

    public class DayOfWeekRstEvent : EventBase
    {
        int m_nWeek;
        int m_nHourOfDay;
        int m_nMinute;

        public DayOfWeekRstEvent(int nWeek, int nHourOfDay, int nMinute, LoopType lt)
            : base(lt)
        {
            m_nWeek = nWeek;
            m_nHourOfDay = nHourOfDay;
            m_nMinute = nMinute;

        }


        /// <summary>
        /// Delegates to TimerUtil with the stored weekday, hour and minute.
        /// </summary>
        public override void CalcNextTime(DateTime now)
        {
           m_IntendTime = TimerUtil.DayOfWeekRst_CalcNextTime(m_nWeek, m_nHourOfDay,m_nMinute, now);
        }
    }

    public class DayOfTimeRstEvent : EventBase
    {
        int m_nHourOfDay;
        int m_nMinute;

        public DayOfTimeRstEvent(int nHourOfDay, int nMinute, LoopType lt)
            : base(lt)
        {
            m_nHourOfDay = nHourOfDay;
            m_nMinute = nMinute;
        }


        public override void CalcNextTime(DateTime now)
        {
            m_IntendTime = TimerUtil.HourOfDayRst_CalcNextTime(m_nHourOfDay, m_nMinute, now);
        }
    }

    public class DateTimeEvent:EventBase
    {
        /// <summary>
        /// The due time is fixed at dt, so an event given a past time runs on the next Breath.
        /// </summary>
        public DateTimeEvent(DateTime dt):base(LoopType.ONCE)
        {
            m_IntendTime = dt;
        }

        //时间到了就触发，不需要额外计算
        public override void CalcNextTime(DateTime now)
        {
        }
    }

    //事件处理器
    public class EventProcessor
    {
        /// <summary>
        /// m_Events is kept sorted by due time; m_TmpList holds looping events between running and
        /// rescheduling.
        /// </summary>
        List<EventBase> m_Events = new List<EventBase>();
        List<EventBase> m_TmpList = new List<EventBase>();

        public int EventCount
        {
            get { return m_Events.Count; }
        }

        public void Clear()
        {
            m_Events.Clear();
        }

        /// <summary>
        /// Computes the due time before inserting, so CalcNextTime sees the caller's now.
        /// </summary>
        public void Add(EventBase ev, DateTime now)
        {
            ev.CalcNextTime(now);
            m_Events.Add(ev);
            m_Events.Sort();
        }

        public void Breath(DateTime now)
        {
            // Runs every overdue event in one call, earliest first. A looping event is only
            // re-added after this loop, so it runs at most once per Breath.
            while (m_Events.Count > 0 && m_Events[0].IntendTime <= now )
            {
                EventBase ev = m_Events[0];
                ev.Execute();
                m_Events.RemoveAt(0);

                if (ev.eLoopType == EventBase.LoopType.LOOP)
                {
                    m_TmpList.Add(ev);
                }
            }


            // With LOOP and an interval of zero or less, the next time is at or before now, so the
            // event runs again on the next Breath.
            if (m_TmpList.Count != 0)
            {
                foreach (EventBase ev in m_TmpList)
                {
                    ev.CalcNextTime(now);
                    m_Events.Add(ev);
                }

                m_Events.Sort();
                m_TmpList.Clear();
            }
        }
    }


}
