/*
 * Every half second, for a fighter that is on screen, casts a ray toward the main camera against
 * the BlockEnv layer and mirrors the result into an object state. The state is added when
 * occlusion begins and deleted when it ends. The m_bIsOcclusion flag makes those calls happen only
 * on a change, not on every poll. The state ID is read from global game data and differs between
 * the local player and other players.
 */
using Cool.Share;

using UnityEngine;

namespace Cool
{
    /// <summary>
    /// Fighter 遮挡组件
    /// </summary>
    public class CFighterOcclusionComponent : LogicGameObjComp
    {
        /// <summary>
        /// Polling interval in seconds. Breath resets the timer after each check, so the raycast
        /// runs at most once per interval.
        /// </summary>
        GameTimer m_Timer = new GameTimer(0.5f, true);

        /// <summary>
        /// 是否遮挡某个建筑
        /// </summary>
        bool m_bIsOcclusion = false;

        LayerMask m_Mask;

        CObjStateComponent m_EntityStateComp;

        public Fighter Owner { get; private set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_Mask = LayerMask.GetMask("BlockEnv");
            m_EntityStateComp = GetComp<CObjStateComponent>();

            Owner = LogicGO as Fighter;
        }

        /// <summary>
        /// comp类型
        /// </summary>
        /// <returns></returns>
        public override Cool.Share.COMPONENT_TYPE CompType()
        {
            return Share.COMPONENT_TYPE.OCCLUSION;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="nElapseMS"></param>
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            if (m_Timer.bIsPassed == true)
            {
                m_Timer.Reset();

                Vector3 vfightWorldPos = LogicGO.Position.ToUVector3();

                if (Cool.Unity.Util.IsInView(Helper.MainCamera, vfightWorldPos) == false)
                {
                    // Off-screen fighters are skipped, so the occlusion state keeps its last value
                    // until the fighter is back in view.
                    return;
                }

                Vector3 cameraPosition = Helper.MainCamera.transform.position;
                Vector3 rayDirection = cameraPosition - vfightWorldPos;

                // The ray runs from the fighter toward the camera and is capped at their distance,
                // so geometry behind the camera is not counted.
                bool bIsOcc = Physics.Raycast(vfightWorldPos, rayDirection, rayDirection.magnitude, m_Mask);

                if (bIsOcc == true)
                {
                    if (m_bIsOcclusion == false)
                    {
                        m_bIsOcclusion = true;

                        m_EntityStateComp.AddState(nOccStateUID, Owner.SrcInfo.next);
                    }
                }
                else
                {
                    if (m_bIsOcclusion == true)
                    {
                        m_bIsOcclusion = false;

                        m_EntityStateComp.DelState(nOccStateUID);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluated on each add and delete, so both calls use the same ID as long as the master's
        /// IsSelf does not change.
        /// </summary>
        int nOccStateUID
        {
            get
            {
                if (GetMaster<Fighter>().IsSelf == true)
                {
                    return GlobalGameData.Inst.LocalPlayerOcclusionState;
                }

                return GlobalGameData.Inst.OtherClientPlayerOcclusionState;
            }
        }
    }
}
