
/*
 * Base for one status effect on a LogicGameObj: its StateConfig, owner, a weakly held caster, a
 * stack count starting at 1, a removal flag and an enabled flag. Priority, type, subtype and ID
 * come straight from the config, so Config must be set before they are read. Subclasses override
 * Start, Breath, End, OnEnable and OnDisable. ObjStateComponent ticks only enabled states with a
 * positive stack, and it calls End when the last stack goes.
 */
namespace Cool
{
    public class ObjStateBase
    {
        private bool m_bIsEnabled;
        private config.buff.StateConfig m_Config;
        private LogicGameObj m_Owner;
        /// <summary>
        /// A WeakReference, so the state does not keep the caster alive; Caster returns null once
        /// that object is collected. The setter has to run before Caster is read, because the field
        /// starts unassigned.
        /// </summary>
        private System.WeakReference m_Caster;
        private bool m_Removed;
        private int m_nStackCount = 1;

        public bool Remove { get { return m_Removed; } set { m_Removed = value; } }
        public int nStackCount { get { return m_nStackCount; } set { m_nStackCount = value; } }

        public bool IsEnabled
        {
            get { return m_bIsEnabled; }
            set
            {
                // OnEnable or OnDisable runs only when the value actually changes; setting true on
                // an enabled state does nothing.
                bool bOld = m_bIsEnabled;
                m_bIsEnabled = value;
                if (m_bIsEnabled != bOld)
                {
                    if (m_bIsEnabled)
                    {
                        OnEnable();
                    }
                    else
                    {
                        OnDisable();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flag without running OnEnable or OnDisable.
        /// </summary>
        public void RawSetEnabled(bool bIsEnabled)
        {
            m_bIsEnabled = bIsEnabled;
        }

        public config.buff.StateConfig Config
        {
            get
            {
                return m_Config;
            }

            set
            {
                m_Config = value;
            }
        }

        public LogicGameObj Owner
        {
            get
            {
                return m_Owner;
            }

            set { m_Owner = value; }
        }

        public LogicGameObj Caster
        {
            get
            {
                if (m_Caster.IsAlive)
                {
                    return m_Caster.Target as LogicGameObj;
                }
                return null;
            }

            set
            {
                m_Caster = new System.WeakReference(value);
            }
        }
        public int Priority
        {
            get
            {
                return m_Config.priority;
            }
        }
        public int StateIntUID
        {
            get
            {
                return m_Config.getIntUid();
            }
        }

        /// <summary>
        /// Null when the owner is not a T.
        /// </summary>
        public T GetOwner<T>() where T : LogicGameObj
        {
            return m_Owner as T;
        }

        public config.buff.BuffStateType StateType
        {
            get { return m_Config.buffStateType; }
        }

        public config.buff.BuffSubstateType SubStateType
        {
            get { return m_Config.buffSubstateType; }
        }

        // 用于StartBuff时的执行
        public virtual void Start()
        {
        }
        public virtual void Breath(int nElapseMS)
        {
        }
        // 用于buff结束时执行
        public virtual void End()
        {
        }

        // 用于某次激活时执行
        public virtual void OnEnable() { }
        public virtual void OnDisable() { }
    };
}
