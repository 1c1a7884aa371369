/*
 * Fighter-side buff container. Init hooks the owner's death event, AddBuff builds a CBuff from a
 * config id and registers it, and on death every live buff whose config sets bDieClean is removed.
 */
using config;
using Cool.Share.Define;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
    public class CBuffComponent : BuffComponent
    {
        Fighter Owner;

        public CBuffComponent()
        {
        }

        public override void Init()
        {
            base.Init();

            Owner = LogicGO as Fighter;

            Owner.LifeComp.DeadEvent += OnDeadClean;
        }

        /// <summary>
        /// SrcInfo is assigned before Init, so it is already set while Init runs; the config uid
        /// goes in as Init's buffID and the server buff id as its id.
        /// </summary>
        public CBuff AddBuff(int configUID, int buffID, ProtoSourceInfo psInfo)
        {
            config.buff.BuffConfig config = TableConfigs.getConfById<config.buff.BuffConfig>(configUID);
            CBuff buff = AddBuff<CBuff>(config);
            buff.SrcInfo = new CSourceInfo(psInfo, E_ProtoSourceType.PST_FBUFF, config.getIntUid());
            buff.Init(LogicGO, configUID, buffID);

            mBuffList.Add(buff);

            OnBuffCreate(buff);

            return buff;
        }

        private void OnDeadClean(LogicGameObj obj, ProtoSourceInfo sourceInfo)
        {
            // Iterates from the end so entries are not skipped if RemoveBuff shrinks mBuffList;
            // buffs already flagged Remove are left alone.
            for (int i = mBuffList.Count - 1; i >= 0; i--)
            {
                var buff = mBuffList[i];
                if (buff.Remove == false && buff.Config != null && buff.Config.buffCleanCondition != null && buff.Config.buffCleanCondition.bDieClean == true)
                {
                    RemoveBuff(buff.BuffObjID);
                }
            }
        }
    }
}
