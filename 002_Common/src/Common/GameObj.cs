/*
 * Holds a list of components that share this object as Master and share one message center.
 * AddComp sets Master and appends the component to the list walked by Init, AfterInit and
 * Shutdown, and optionally to the list walked by Breath. It also subscribes the component, so
 * FireMsg on the Default channel can reach it. All these calls visit components in the order they
 * were added.
 */
using System.Collections.Generic;

namespace Cool
{
    /// <summary>
    /// 游戏对象基类：持有组件，组件间通过消息中心按方法名通信
    /// </summary>
    public class GameObj
    {
        private List<CompBase> m_Comps = new List<CompBase>();
        private List<CompBase> m_BreathComps = new List<CompBase>();
        private CallMsgCenter m_MsgCenter = new CallMsgCenter();

        public World World { get; set; }

        public T GetWorld<T>() where T : World
        {
            return World as T;
        }

        public T AddComp<T>(T comp, bool needBreath = true) where T : CompBase
        {
            comp.Master = this;
            m_Comps.Add(comp);
            // With needBreath false, the component skips Breath but still gets Init, AfterInit and
            // Shutdown.
            if (needBreath)
                m_BreathComps.Add(comp);
            Sub(comp);
            return comp;
        }

        public T GetComp<T>() where T : class
        {
            // Returns the first match in add order, or null; when two components are assignable to
            // T, the earlier one wins.
            for (int i = 0; i < m_Comps.Count; ++i)
            {
                T comp = m_Comps[i] as T;
                if (comp != null)
                    return comp;
            }
            return null;
        }

        public virtual void Init()
        {
            for (int i = 0; i < m_Comps.Count; ++i)
                m_Comps[i].Init();
        }

        public virtual void AfterInit()
        {
            for (int i = 0; i < m_Comps.Count; ++i)
                m_Comps[i].AfterInit();
        }

        public virtual void Breath(int nElapseMS)
        {
            for (int i = 0; i < m_BreathComps.Count; ++i)
                m_BreathComps[i].Breath(nElapseMS);
        }

        public virtual void Shutdown()
        {
            for (int i = 0; i < m_Comps.Count; ++i)
                m_Comps[i].Shutdown();
        }

        public void Sub(object subscriber)
        {
            m_MsgCenter.Sub(subscriber);
        }

        public void Unsub(object subscriber)
        {
            m_MsgCenter.Unsub(subscriber);
        }

        public void FireMsg(object sender, string szMessage, params object[] args)
        {
            m_MsgCenter.FireMsg(sender, ChannelDefine.Default, szMessage, args);
        }
    }
}
