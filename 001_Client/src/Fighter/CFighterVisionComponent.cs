/*
 * Tracks two things for a fighter on the client. For fighters other than the local one, it checks
 * every half second, while the fighter is on screen, whether the black fog lets the local player
 * see it. When that answer changes, it adds or removes the fog state on the object state
 * component. Separately, SetPlayerInPlace records which area type and instance the fighter stands
 * in and swaps the matching grass, bush or room state when the area type changes.
 */
using Cool.Share;

using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 视野组件
    /// </summary>
    public class CFighterVisionComponent : LogicGameObjComp
    {
        /// <summary>
        /// 逻辑实体所处活动区域
        /// </summary>
        Define.EnvType m_eInEnvType;
        public Define.EnvType eInEnvType { get { return m_eInEnvType; } }

        /// <summary>
        /// Stays -1 until SetPlayerInPlace is first called.
        /// </summary>
        int m_nEnvInstanceID = -1;
        public int nEnvInstanceID { get { return m_nEnvInstanceID; } }

        bool m_bIsSelf = false;

        BlackFog m_BlackFog;

        Fighter m_Fighter;

        GameTimer m_Timer = new GameTimer(0.5f, true);

        /// <summary>
        /// Starts true, so a fighter first found hidden gets the fog state added, while one first
        /// found visible causes no call.
        /// </summary>
        bool m_bVisibleToLocalFighter = true;
        public bool VisibleToLocalFighter { get { return m_bVisibleToLocalFighter; } set { m_bVisibleToLocalFighter = value; } }

        public CFighterVisionComponent() : base() { }

        public override Share.COMPONENT_TYPE CompType()
        {
            return Share.COMPONENT_TYPE.VISION;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_Fighter = GetMaster<Fighter>();

            if (m_Fighter.IsSelf == true)
            {
                m_bIsSelf = true;
            }

            m_BlackFog = Main.Inst.ClientWorld.BlackFog;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// 呼吸函数
        /// </summary>
        /// <param name="nElapseMS"></param>
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // The local fighter skips the fog check, so this component never adds the fog state to
            // it.
            if (m_bIsSelf == true)
            {
                return;
            }

            if (m_Timer.bIsPassed == true)
            {
                m_Timer.Reset();

                Vector3 vfightWorldPos = LogicGO.Position.ToUVector3();

                if (Cool.Unity.Util.IsInView(Helper.MainCamera, vfightWorldPos) == false)
                {
                    // Off-screen fighters keep their last visibility flag and fog state until they
                    // return to view.
                    return;
                }

                bool bIsVisibleToLocal = m_BlackFog.IsFighterVisibleToLocal(m_Fighter);

                if (bIsVisibleToLocal != m_bVisibleToLocalFighter)
                {
                    m_bVisibleToLocalFighter = bIsVisibleToLocal;

                    var comp = m_Fighter.GetComp<CObjStateComponent>();

                    if (bIsVisibleToLocal == true)
                    {
                        comp.DelState(GlobalGameData.Inst.FogStateConfig);
                    }
                    else
                    {
                        comp.AddState(GlobalGameData.Inst.FogStateConfig, m_Fighter.SrcInfo.next);
                    }
                }
            }
        }

        /// <summary>
        /// 设置逻辑实体所在地图区域
        /// </summary>
        /// <param name="eEnvType"></param>
        /// <param name="nEnvInstance"></param>
        public void SetPlayerInPlace(Define.EnvType eEnvType, int nEnvInstance)
        {
            Define.EnvType eOldEnvType = m_eInEnvType;
            int nOldEnvInstanceID = m_nEnvInstanceID;

            m_eInEnvType = eEnvType;
            // Both values are stored before the comparison, so a move between two instances of the
            // same area type updates only the instance ID and leaves the area state alone.
            m_nEnvInstanceID = nEnvInstance;

            // ------ execute 删除或添加状态
            if (m_eInEnvType != eOldEnvType)
            {
                // delete
                switch (eOldEnvType)
                {
                    // The old area's state is deleted by its string ID before the new one is
                    // added. An area type outside these three removes nothing.
                    case Define.EnvType.Grass:
                        this.GetComp<CObjStateComponent>().DelState("BST00001");
                        break;
                    case Define.EnvType.Bush:
                        this.GetComp<CObjStateComponent>().DelState("BST00002");
                        break;
                    case Define.EnvType.Room:
                        this.GetComp<CObjStateComponent>().DelState("BST00003");
                        break;
                }

                // add
                switch (m_eInEnvType)
                {
                    // Adding converts the same string ID to an integer UID through the config
                    // decoder. For example, a move from Grass to Room deletes the grass state and
                    // then adds the room state.
                    case Define.EnvType.Grass:
                        GetComp<CObjStateComponent>().AddState(config.Decoder.getIntUid("BST00001"), m_Fighter.SrcInfo.next);
                        break;
                    case Define.EnvType.Bush:
                        GetComp<CObjStateComponent>().AddState(config.Decoder.getIntUid("BST00002"), m_Fighter.SrcInfo.next);
                        break;
                    case Define.EnvType.Room:
                        GetComp<CObjStateComponent>().AddState(config.Decoder.getIntUid("BST00003"), m_Fighter.SrcInfo.next);
                        break;
                }
            }
        }
    }
}
