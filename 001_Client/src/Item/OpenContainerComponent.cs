/*
 * Every 0.3 seconds, picks the nearest item container the fighter can open. It scans containers
 * within PickDistance of the fighter and drops those hidden by the black fog or out of range. It
 * then keeps the closest one whose line from the fighter either hits no BlockEnv geometry or first
 * hits the container's own view object. The chosen object ID is stored in suitID, with 0 meaning
 * none. TryPick sends an open request with that ID and the fighter's position to the fight server.
 */
using Cool.Share;
using Cool.Share.Protocol;
using System;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 开启容器
    /// </summary>
    public class OpenContainerComponent : LogicGameObjComp
    {
        /// <summary>
        /// 可拾取距离
        /// </summary>
        public float PickDistance = 2.0f;

        private int suitID;

        private GameTimer m_FindItemContainerTimer = new GameTimer(0.3f, true);

        public OpenContainerComponent() : base() { }

        public override Share.COMPONENT_TYPE CompType()
        {
            return Share.COMPONENT_TYPE.OPEN_CONTAINER;
        }

        public override void Init()
        {
            base.Init();
            // Replaces the 2.0 default with the range from global game data.
            PickDistance = GlobalGameData.Inst.ContainerPickRange;
        }

        public override void Breath(int nElapseMS)
        {
            if (m_FindItemContainerTimer.bIsPassed == true)
            {
                m_FindItemContainerTimer.Reset();

                // Cleared before each scan, so a container that leaves range or view is dropped at
                // the next poll.
                suitID = 0;

                // Starts far above any pick range, so the first candidate that passes is accepted
                // on distance.
                float dist = 100000000;
                var vMyPos = LogicGO.Position;
                int mask = LayerMask.GetMask("BlockEnv");

                Helper.CurrScene.Foreach<ItemContainer>(vMyPos, PickDistance, (container) =>
                {
                    Cool.CoolMath.Vector3 v = container.Position - vMyPos;
                    var dV = v.ToUVector3();
                    float tmpDist = dV.magnitude;
                    var vStart = vMyPos.ToUVector3();
                    // The ray start is raised to a fixed height of 0.2, while its direction still
                    // comes from the full 3D difference to the container.
                    vStart.y = 0.2f;
                    dV.Normalize();

                    bool bVisible = Main.Inst.ClientWorld.BlackFog.CheckPositionVisible(container.Position.ToUVector3());
                    if (bVisible == false)
                    {
                        return;
                    }

                    // While suitID is 0, any container in range is tried. After one is accepted,
                    // later ones replace it only when strictly closer.
                    if (suitID == 0 || tmpDist < dist)
                    {
                        if (tmpDist > PickDistance)
                        {
                            return;
                        }

                        bool bFind = false;
                        var ray = new Ray(vStart, dV);
                        // The ray length equals the distance to the container, so walls beyond the
                        // container are ignored.
                        var bRet = Physics.Raycast(ray, out RaycastHit hit, tmpDist, mask);
                        if (bRet == false)
                        {
                            bFind = true;
                        }
                        else
                        {
                            if (container.ViewComp.gameObject != null && hit.transform == container.ViewComp.gameObject.transform)
                            {
                                bFind = true;
                            }
                        }

                        if (bFind == true)
                        {
                            suitID = (int)container.ObjID;
                            dist = tmpDist;
                        }
                    }
                }, Share.Define.OBJ_TYPE.CONTAINER);
            }
        }

        public bool bIsValid
        {
            get { return (suitID == 0) ? false : true; }
        }

        public int SuitID
        {
            get { return suitID; }
        }

        /// <summary>
        /// No validity check is made here, so with suitID 0 the request carries ID 0.
        /// </summary>
        public void TryPick()
        {
            C2F_OpenItemContainer protoData = new C2F_OpenItemContainer();
            protoData.id = suitID;
            protoData.position = LogicGO.Position.ToCoolVector3();
            Main.Inst.NetWork.SendToFightServer(protoData);
        }
    }
}
