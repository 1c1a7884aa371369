/*
 * Holds the per-instance state of one buff attached to a LogicGameObj: its table config, an
 * elapsed-time counter that Breath advances, and a Remove flag that acts as a deferred delete.
 * Init resets the timers and flags so an object can be reused. DeInit only sets the flag, and
 * BuffComponent drops flagged buffs on its next Breath.
 */
using System.Collections.Generic;

using config.buff;
using config.property;
using Cool;

namespace Cool
{
    public class BuffBase
    {
        /// <summary>
        /// Milliseconds accumulated by Breath since Init; e.g. three calls with 33 add up to 99.
        /// </summary>
        protected float durTime;
        protected bool bAddStateSuccess;
        private bool _Remove;
        protected float intervalTime = -1;
        protected Dictionary<PropertyType, Dictionary<PropertyValueType, float>> mPropertyValueDict = new Dictionary<PropertyType, Dictionary<PropertyValueType, float>>();

        public bool Remove
        {
            get { return _Remove; }
            set { _Remove = value; }
        }

        public int BuffConfigID
        {
            get;
            protected set;
        }

        public int BuffObjID
        {
            get;
            protected set;
        }

        public LogicGameObj Owner
        {
            get;
            protected set;
        }

        public BuffConfig Config
        {
            get;
            protected set;
        }

        public bool IsValidState
        {
            get { return Config != null && Config.buffState != null; }
        }

        public virtual void Init(LogicGameObj owner, int buffID, int id)
        {
            Owner = owner;
            BuffObjID = id;
            BuffConfigID = buffID;
            // Null when the id is missing or belongs to another table, which leaves IsValidState
            // false.
            Config = config.TableConfigs.getConfById<BuffConfig>(buffID);

            Remove = false;

            durTime = 0;
            intervalTime = -1;
            bAddStateSuccess = false;
        }

        public virtual void DeInit()
        {
            Remove = true;
        }

        public virtual void Breath(int nElapseMS)
        {
            if (Remove)
            {
                return;
            }

            durTime += nElapseMS;
        }

        protected virtual void Execute()
        {
            return;
        }
    }
}
