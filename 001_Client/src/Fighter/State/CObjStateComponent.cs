/*
 * Builds and tracks a fighter's client-side states from server messages. The protocol handler
 * looks up the fighter by player ID and routes add, enable, disable and delete requests to its
 * state component. AddState gets new states from CreateState, which picks a subclass from the
 * StateConfig table. It then resolves conflicts with other states of the same StateType by
 * priority, starts the state and sets whether it is enabled.
 */
using Cool.Share.Protocol;
using Cool.Share.Define;
using System.Collections.Generic;
using config.buff;
using config;

namespace Cool
{ /// <summary>
  /// 角色buff状态，组件
  /// </summary>
    public class CObjStateComponent : ObjStateComponent
    {
        #region client state create

        /// <summary>
        /// Logs and returns null when the config ID is unknown. Show-attr and environment states
        /// get a plain CObjState. Other types are chosen by sub-type, and unlisted sub-types also
        /// fall back to CObjState.
        /// </summary>
        CObjState CreateState(int stateIntUID, Fighter o)
        {
            StateConfig cfg = TableConfigs.getConfById<StateConfig>(stateIntUID);
            if (cfg == null)
            {
                Global.Log.Error("Can not find state config uid " + stateIntUID);
                return null;
            }

            CObjState state = null;

            switch (cfg.buffStateType)
            {
                case BuffStateType.kBuffStateShowAttr:
                case BuffStateType.kBuffStateEnvironment:
                    state = new CObjState();
                    break;
                default:
                    {
                        switch (cfg.buffSubstateType)
                        {
                            case BuffSubstateType.kBuffSubstateGrass:
                                state = new CFighterInGrassState();
                                break;
                            case BuffSubstateType.kBuffSubstateBush:
                                state = new CFighterInBushState();
                                break;
                            case BuffSubstateType.kBuffSubstateFOG:
                                state = new CFighterInFogState();
                                break;
                            case BuffSubstateType.kBuffSubstateOCC:
                                state = new CFighterOccState();//遮挡效果
                                break;
                            case BuffSubstateType.kBuffSubstateSmoke:
                                state = new CFighterInSmokeState();//烟雾弹效果
                                break;
                            case BuffSubstateType.kBuffSubstateMeat:
                                state = new CFighterChargeState();//吃到鸡腿效果
                                break;
                            case BuffSubstateType.kBuffSubstateRimate:
                            case BuffSubstateType.kBuffSubstateHide:
                            case BuffSubstateType.kBuffSubstateBushRim:
                            default:
                                state = new CObjState();
                                break;
                        }
                    }
                    break;
            }

            state.Config = cfg;
            state.Owner = o;
            return state;
        }

        #endregion

        public CObjStateComponent()
        {
        }

        /// <summary>
        /// 添加state配置表Id state
        /// </summary>
        /// <param name="stateIntUID">对应state config uid</param>
        /// <param name="psInfo">资源 角色信息</param>
        public void AddState(int stateIntUID, ProtoSourceInfo psInfo)
        {
            ObjStateBase state = null;
            // A repeated add either revives a state marked for removal or just bumps its stack
            // count, so each config ID maps to one state object.
            if (m_States.TryGetValue(stateIntUID, out state))
            {
                // 如果存在，刷新生效时间
                if (state.Remove)
                {
                    // A state flagged for removal is ended, unflagged and set disabled through
                    // RawSetEnabled. It then goes through the conflict check and Start again, like
                    // a new state.
                    state.End();
                    state.Remove = false;
                    state.RawSetEnabled(false);
                }
                else
                {
                    state.nStackCount++;
                    return;
                }
            }
            else
            {
                // The new state's owner is this component's LogicGO cast to Fighter.
                state = CreateState(stateIntUID, LogicGO as Fighter);
                (state as CObjState).SrcInfo = new CSourceInfo(psInfo, E_ProtoSourceType.None, 0);
                m_States.Add(stateIntUID, state);
            }

            bool bNewInactive = false;
            // 判断是否和其他state产生优先级冲突，并根据配置确定是否覆盖旧state
            foreach (var item in m_States)
            {
                if (item.Value == state) continue;
                // Only states of the same StateType compete. Example: an existing priority 5
                // against a new priority 3 leaves the new state inactive. Against a new priority
                // 7, the old state is disabled. Equal priorities only log an error and leave the
                // old state untouched. Lower-priority states are disabled even when a higher one
                // keeps the new state inactive.
                if (item.Value.StateType == state.StateType)
                {
                    // 和其他同名state生效时间交叉，但是优先级小于已存在state
                    if (item.Value.Priority > state.Priority)
                    {
                        bNewInactive = true; //新state不激活
                    }
                    // 和其他同名state生效时间交叉，但是优先级大于已存在state
                    else if (item.Value.Priority < state.Priority)
                    {
                        // stateInfo生效时间缩减为到重叠时间点结束
                        item.Value.IsEnabled = false;
                    }
                    else
                    {
                        Global.Log.Error("different state must has different state type or priority, " + item.Key + ", " + stateIntUID);
                    }
                }
            }
            // Start comes first because the subclasses cache, in Start, the components their
            // OnEnable and OnDisable use.
            state.Start();
            state.IsEnabled = !bNewInactive;
        }

        /// <summary>
        /// These four overrides only forward to the base class.
        /// </summary>
        protected override void OnStateCreate(ObjStateBase state)
        {
            base.OnStateCreate(state);
        }

        protected override void OnStateDisabled(ObjStateBase state)
        {
            base.OnStateDisabled(state);
        }

        protected override void OnStateEnabled(ObjStateBase state)
        {
            base.OnStateEnabled(state);
        }

        protected override void OnStateRemove(ObjStateBase state)
        {
            base.OnStateRemove(state);
        }
    }

}

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_State
    {
        /// <summary>
        /// 推送角色状态改变消息
        /// </summary>
        [ProtocolHandler(ProtoID.F2C_ChangeState)]
        static void Handle_ChangeState(INetSession session, object _msg)
        {
            var msg = (F2C_ChangeState)_msg;
            // Messages are dropped for unknown player IDs, for objects that are not fighters, and
            // for fighters without a state component. Unlisted change types do nothing.
            Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            if (fighter != null && fighter.StateComp != null)
            {
                switch (msg.eChangeStateType)
                {
                    case E_ChangeState.E_CHANGE_STATE_ADD:
                        fighter.StateComp.AddState(msg.stateConfigID, msg.psInfo);
                        break;
                    case E_ChangeState.E_CHANGE_STATE_DISABLE:
                        fighter.StateComp.EnableState(msg.stateConfigID, false);
                        break;
                    case E_ChangeState.E_CHANGE_STATE_ENABLE:
                        fighter.StateComp.EnableState(msg.stateConfigID, true);
                        break;
                    case E_ChangeState.E_CHANGE_STATE_DEL:
                        fighter.StateComp.DelState(msg.stateConfigID);
                        break;
                }
            }
        }

    }
}
