/*
 * Runs a state machine whose StateBase states are registered both by runtime type and by numeric
 * ID. ChangeState moves message subscription and the Exit and Enter calls from the old state to
 * the new one. It then fires OnMsg_ChangeState through the machine's own message center. FireMsg
 * reaches subscribers on the default channel and then forwards down to the current state's SubFSM.
 * Breath reaches nested machines through the base StateBase.Breath.
 */
using System;
using System.Collections.Generic;

namespace Cool
{
    public class FSM
    {
        Dictionary<Type, StateBase> m_States = new Dictionary<Type, StateBase>();
        Dictionary<int, StateBase> m_StatesByID = new Dictionary<int, StateBase>();

        CallMsgCenter m_MsgCenter = new CallMsgCenter();

        /// <summary>
        /// The state learns its FSM here. Dictionary.Add throws on a second state of the same type
        /// or the same nStateID, so both must be unique.
        /// </summary>
        public void AddState(StateBase state)
        {
            state.FSM = this;
            m_States.Add(state.GetType(), state);
            m_StatesByID.Add(state.nStateID, state);
        }

        public void Init()
        {
            foreach (KeyValuePair<Type, StateBase> item in m_States)
            {
                item.Value.Init();
            }
        }

        public StateBase CurrState { get; set; }

        /// <summary>
        /// Uses is, so a subclass of T also matches; returns false when no state is current.
        /// </summary>
        public bool CurrIsState<T>() where T : StateBase
        {
            return CurrState is T;
        }

        public bool CurrIsState(int nStateID)
        {
            return CurrState != null && CurrState.nStateID == nStateID;
        }

        /// <summary>
        /// Changing to the current state is allowed: it is exited and entered again. CurrState is
        /// set only after Enter, so code inside Enter still sees the previous state. The new state
        /// is subscribed before the change message fires.
        /// </summary>
        public void ChangeState<T>() where T: StateBase
        {
            StateBase state;
            if (m_States.TryGetValue(typeof(T), out state))
            {
                Global.Log.Debug("State " + CurrState + " => " + state);

                StateBase prevState = CurrState;
                if (CurrState != null)
                {
                    m_MsgCenter.Unsub(CurrState);
                    CurrState.Exit();
                }

                state.Enter();

                m_MsgCenter.Sub(state);
                CurrState = state;
                FireMsg(this, "OnMsg_ChangeState", prevState, CurrState);
            }
            else
            {
                Global.Log.Error("Can not find state " + typeof(T));
            }
        }

        /// <summary>
        /// Same sequence as the generic overload, with the state looked up by nStateID.
        /// </summary>
        public void ChangeState(int nStateID)
        {
            StateBase state;
            if (m_StatesByID.TryGetValue(nStateID, out state))
            {
                Global.Log.Debug("State " + CurrState + " => " + state);

                StateBase prevState = CurrState;
                if (CurrState != null)
                {
                    m_MsgCenter.Unsub(CurrState);
                    CurrState.Exit();
                }

                state.Enter();

                m_MsgCenter.Sub(state);
                CurrState = state;
                FireMsg(this, "OnMsg_ChangeState", prevState, CurrState);
            }
            else
            {
                Global.Log.Error("Can not find state id " + nStateID);
            }
        }


        /// <summary>
        /// A message fired here also goes to the current state's SubFSM, whose own current state
        /// passes it further down in turn.
        /// </summary>
        public void FireMsg(object sender, string szMessage, params object[] args)
        {
            m_MsgCenter.FireMsg(sender, ChannelDefine.Default, szMessage, args);

            if (CurrState != null && CurrState.SubFSM != null)
            {
                CurrState.SubFSM.FireMsg(sender, szMessage, args);
            }
        }

        public void Sub(object subscriber)
        {
            m_MsgCenter.Sub(subscriber);
        }

        public void Unsub(object subscriber)
        {
            m_MsgCenter.Unsub(subscriber);
        }

        public void Breath(int nElapseMS)
        {
            if(CurrState != null)
            {
                CurrState.Breath(nElapseMS);
            }
        }

    }
}
