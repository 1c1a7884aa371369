/*
 * Runs a state machine for an owner of type T. States are cached by an ID of type TID, and an
 * optional global state runs alongside the current one. Callers register states with AddCacheState
 * and switch with ChangeState, which exits the old state, links the new one to this machine and
 * enters it. Update and SendMsg both go to the global state first and then to the current state.
 * SendMsg finds its handler by method name through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics; 

namespace Cool
{
    public class GenericFSM<T, TID>
    {
        public string Info { get; set; }

        private GenericStateBase<T, TID> m_CurrState;
        public GenericStateBase<T, TID> CurrState
        {
            get { return m_CurrState; }
        }

        /// <summary>
        /// Throws NullReferenceException before the first ChangeState, since no state is current
        /// yet.
        /// </summary>
        public TID CurrStateID
        {
            get { return m_CurrState.StateID; }
        }



        public T Master;
        private Dictionary<TID, GenericStateBase<T, TID>> StateCaches =
            new Dictionary<TID, GenericStateBase<T, TID>>();

        private GenericStateBase<T, TID> m_GlobalState;

        public GenericFSM(T master, string info)
        {
            Master = master;
            Info = info;
        }

        /// <summary>
        /// A state without a method of that name is skipped silently. GetMethod with these flags
        /// does not return private methods declared in base classes. args must match the handler's
        /// parameters, or Invoke throws.
        /// </summary>
        public void SendMsg(object sender, string szMsgID, params object[] args)
        {
            if (m_GlobalState != null)
            {
                MethodInfo msgHandler = m_GlobalState.GetType().GetMethod(szMsgID, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
                if (msgHandler != null)
                {
                    msgHandler.Invoke(m_GlobalState, args);
                }
            }

            if (m_CurrState != null)
            {
                MethodInfo msgHandler = m_CurrState.GetType().GetMethod(szMsgID,
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (msgHandler != null)
                {
                    msgHandler.Invoke(m_CurrState, args);
                }
            }
        }

        // Never Call ChangeState at construct function or enter function.
        private void ChangeState2(GenericStateBase<T, TID> nextState, string reason)
        {
            if (m_CurrState != null)
            {
                // Compared by runtime type, not by instance, so two cached states of the same
                // class count as the same state and no Exit or Enter runs.
                if (m_CurrState.GetType() == nextState.GetType())
                {
                    Global.Log.Debug(string.Empty + Master + ":" + Info +": Not Change, Change to same state " + m_CurrState + " => " + nextState);
                    return; // return directly, state have not been changed.
                }

                m_CurrState.Exit();
            }

            Global.Log.Trace(Master + ":" + Info + ": State " + m_CurrState + " => " + nextState + ", Reason: " + reason);

            m_CurrState = nextState;  // Change to next State
            // The back link is set on every change. A cached state therefore has no FSM, and so no
            // Master, until it is first entered.
            m_CurrState.FSM = this;

            m_CurrState.Enter();
        }




        /// <summary>
        /// Follows the same rules as ChangeState2: a state of the same type as the current global
        /// one is ignored, and the old one exits before the new one enters.
        /// </summary>
        public void SetGlobalState(GenericStateBase<T, TID> state)
        {
            if (m_GlobalState != null)
            {
                if (m_GlobalState.GetType() == state.GetType())
                {
                    return; // return directly, state have not been changed.
                }

                m_GlobalState.Exit();
            }

            m_GlobalState = state;
            m_GlobalState.FSM = this;

            m_GlobalState.Enter();
        }

        public void Update(double sec)
        {
            if (m_GlobalState != null)
            {
                m_GlobalState.Update(sec);
            }

            if (m_CurrState != null)
            {
                m_CurrState.Update(sec);
            }
        }


        /// <summary>
        /// The key overwrites the state's StateID; Dictionary.Add throws for a key already in use.
        /// </summary>
        public void AddCacheState(TID nStateIndex, GenericStateBase<T, TID> state)
        {
            state.StateID = nStateIndex;
            StateCaches.Add(nStateIndex, state);
        }

        /// <summary>
        /// An unknown ID is logged as an error and leaves the current state as it was.
        /// </summary>
        public void ChangeState(TID nStateIndex, string reason)
        {
            if (!StateCaches.ContainsKey(nStateIndex))
            {
                Global.Log.Error("Can not find FSM " + this + " state " + nStateIndex);
                return;
            }

            var state = StateCaches[nStateIndex];
            ChangeState2(state, reason);
        }

        public override string ToString()
        {
            return Info;
        }
    }



    // state in a FSM, Must has a default construct function
    public class GenericStateBase<T, TID>
    {
        public TID StateID { get; set; }

        public GenericFSM<T, TID> FSM;

        public T Master
        {
            get { return FSM.Master; }
        }

        public virtual void Exit()    // defined munually, but called Automatic.
        {

        }

        public virtual void Enter()
        {

        }

        public virtual void Update(double sec)
        {

        }

        public void ChangeState(TID stateID, string szReason)
        {
            FSM.ChangeState(stateID, szReason);
        }
    }    
}
