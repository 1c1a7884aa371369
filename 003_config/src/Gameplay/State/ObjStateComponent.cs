/*
 * Keeps an entity's states in a dictionary keyed by state integer ID and answers queries about
 * them. Breath ticks each state that is enabled and has stacks. EnableState toggles a state, then
 * calls the OnStateEnabled or OnStateDisabled hook. DelState removes one stack; when none remain
 * it ends and drops the state and enables the highest-priority remaining state of the same type.
 * CanMove, InFightState and InChargeState are built on IsStateExist and IsSubStateExist.
 */
using System.Collections.Generic;
using Cool.Share;

namespace Cool
{
    /// <summary>
    /// 状态组件
    /// </summary>
    public class ObjStateComponent : LogicGameObjComp
    {
        protected Dictionary<int, ObjStateBase> m_States = new Dictionary<int, ObjStateBase>();
        public override void Breath(int nElapseMS)
        {
            // No entry may be added or removed while a state's Breath runs, since changing a
            // dictionary during foreach throws InvalidOperationException.
            foreach (var i in m_States)
            {
                if (i.Value.IsEnabled && i.Value.nStackCount > 0)
                {
                    i.Value.Breath(nElapseMS);
                }
            }
        }
        public override void Shutdown()
        {
            base.Shutdown();
            m_States.Clear();
        }
        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.COM_STATE;
        }
        public T GetState<T>(int stateUID) where T : ObjStateBase
        {
            ObjStateBase state = null;
            if (m_States.TryGetValue(stateUID, out state))
            {
                // Null both for an unknown ID and for a state that is not a T.
                return state as T;
            }

            return null;
        }

        public void EnableState(int stateID, bool bEnable)
        {
            ObjStateBase state = GetState<ObjStateBase>(stateID);
            if (state == null)
            {
                return;
            }

            if (bEnable)
            {
                // The hook is called even if the state was already enabled, whereas the state's
                // own OnEnable fires only on a change.
                state.IsEnabled = true;
                OnStateEnabled(state);
            }
            else
            {
                state.IsEnabled = false;
                OnStateDisabled(state);
            }
        }

        public void DelState(string stateUID)
        {
            DelState(config.Decoder.getIntUid(stateUID));
        }

        public void DelState(int stateIntUID)
        {
            ObjStateBase state = null;
            if (m_States.TryGetValue(stateIntUID, out state))
            {
                // The stack count never goes below 0; a state already at 0 goes straight to
                // removal.
                if (state.nStackCount > 0)
                {
                    state.nStackCount--;
                }

                if (state.nStackCount == 0)
                {
                    // Order is the OnStateRemove hook, then the state's End, then removal, so both
                    // still see the state registered.
                    OnStateRemove(state);
                    state.End();
                    m_States.Remove(stateIntUID);

                    // 开启一个效果
                    ObjStateBase nextEnableState = null;
                    // Starts at 0 and needs a strictly greater priority, so a state with priority
                    // 0 or less is never re-enabled here, and among equal priorities the first one
                    // enumerated wins. Example: remaining same-type states with priorities 3 and 5
                    // lead to the priority 5 state being enabled.
                    int iMaxPriority = 0;
                    foreach (var i in m_States)
                    {
                        if (i.Value.StateType == state.StateType && i.Value.Priority > iMaxPriority)
                        {
                            nextEnableState = i.Value;
                            iMaxPriority = nextEnableState.Priority;
                        }
                    }
                    if (nextEnableState != null)
                    {
                        nextEnableState.IsEnabled = true;
                        OnStateEnabled(nextEnableState);
                    }
                }
            }
        }

        public bool IsStateExist(config.buff.BuffStateType stateType, bool mustEnabled = true)
        {
            foreach (var i in m_States)
            {
                if (stateType == i.Value.StateType
                    && (!mustEnabled || i.Value.IsEnabled))
                {
                    // Decided by the first matching entry in enumeration order; its stack count
                    // alone gives the answer, and later matches are not checked.
                    return i.Value.nStackCount > 0;
                }
            }
            return false;
        }
        public bool IsSubStateExist(config.buff.BuffSubstateType subStateType, bool mustEnabled = true)
        {
            foreach (var i in m_States)
            {
                if (subStateType == i.Value.SubStateType
                    && (!mustEnabled || i.Value.IsEnabled))
                {
                    return i.Value.nStackCount > 0;
                }
            }
            return false;
        }

        public bool CanMove()
        {
            return !IsStateExist(config.buff.BuffStateType.E_BUFF_ST_NO_MOVE, true);
        }

        //是否处于战斗状态
        public bool InFightState()
        {
            return IsStateExist(config.buff.BuffStateType.E_BUFF_ST_FIGHT, true);
        }
        //是否处于引导状态
        public bool InChargeState()
        {
            // True only when a no-move state is enabled and an enabled charge substate is found
            // with stacks.
            return CanMove() == false && IsSubStateExist(config.buff.BuffSubstateType.E_BUF_SUBST_CHARGE, true);
        }
        #region CallBack
        protected virtual void OnStateCreate(ObjStateBase state)
        {
        }
        protected virtual void OnStateRemove(ObjStateBase state)
        {
        }
        protected virtual void OnStateEnabled(ObjStateBase state)
        {
        }
        protected virtual void OnStateDisabled(ObjStateBase state)
        {
        }
        #endregion
    }
}
