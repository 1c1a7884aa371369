/*
 * Keeps the client's collision objects and applies server CollisionInfo messages to them.
 * HandleCollisionInfo sends CREATE to AddCollisionObj, and sends REMOVE and HIT to the objects
 * tracked by uObjID in mServerCollisions. This class's Breath ticks the tracked objects. When one
 * is removed, its OnRemoveCallBack queues the id in mServerRemoveCache, and the next Breath drops
 * the queued ids before ticking, so the dictionary is not changed while it is being enumerated.
 */
using System.Collections.Generic;
using config.skill;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
    public class CCollisionObjMgr:CollisionObjMgr
    {
        // 记录服务器同步而来的碰撞物体
        Dictionary <uint,CCollisionObj> mServerCollisions = new Dictionary<uint, CCollisionObj>();
        /// <summary>
        /// Ids waiting to leave mServerCollisions, which is keyed by uObjID. Removal is deferred
        /// because OnRemove can run inside the foreach in Breath, and changing a Dictionary during
        /// enumeration throws.
        /// </summary>
        List<uint>  mServerRemoveCache = new List<uint>();

        public CCollisionObjMgr()
        {
        }

        //添加一个碰撞物体
        public   CCollisionObj AddCollisionObj(CollisionInfo info)
        {
            CSourceInfo src = new CSourceInfo(info.psInfo, E_ProtoSourceType.COLL, (int) info.uConfigUID);
            CCollisionObj obj = null;
            // 服务器同步过来的要管理起来方便移除
            if (info.psInfo.type == E_ProtoSourceType.SKILL && src.skillConfig.skillMainType == SkillMainType.EXORCISM)
            {
                // Exorcism skill sources take the tracked path and become gravity collisions; all
                // other sources go to the base manager.
                obj = AddServerCollisionObj(info);
            }
            else
            {
                obj = AddCollisionObj<CCollisionObj>(info);
                // SrcInfo is set before OnCreate on both paths, because OnCreate reads the caster
                // from it.
                obj.SrcInfo = src;
                obj.OnCreate(info);
            }

            return obj;
        }

        /// <summary>
        ///     将从服务器同步过来的物体加入
        /// </summary>
        public CCollisionObj AddServerCollisionObj(CollisionInfo info)
        {
            CSourceInfo src = new CSourceInfo(info.psInfo, E_ProtoSourceType.COLL, (int)info.uConfigUID);
            CCollisionObj obj = null;
            // A duplicate uObjID creates nothing and returns null, so a repeated CREATE is
            // ignored.
            if (!mServerCollisions.ContainsKey(info.uObjID))
            {
                if (info.psInfo.type == E_ProtoSourceType.SKILL && src.skillConfig.skillMainType == SkillMainType.EXORCISM)
                {
                    obj = new CGravitityCollision();
                }
                else
                {
                    obj = new CCollisionObj();
                }
                // The object is registered and given SrcInfo before OnCreate, so the gravity
                // object can tell whether the local player cast it.
                mServerCollisions.Add(info.uObjID, obj);
                obj.SrcInfo = src;
                obj.OnCreate(info);
                obj.OnRemoveCallBack += RemoveServerCollisionObjCallBack;
            }

            return obj;
        }

        //移除服务器同步过来的物体
        public void RemoveServerCollisionObj(CollisionInfo info)
        {
            // Unknown ids are ignored. Removal goes through the object's OnRemove, so the sound,
            // the effects and the callback all run.
            if (mServerCollisions.ContainsKey(info.uObjID))
            {
                CCollisionObj obj = mServerCollisions[info.uObjID];
                obj.OnRemove(info);
            }
        }
        //移除服务器同步过来的物体
        private void RemoveServerCollisionObjCallBack(CollisionInfo info)
        {
            if (mServerCollisions.ContainsKey(info.uObjID))
            {
                CCollisionObj obj = mServerCollisions[info.uObjID];
                // Unhooking first means a later OnRemove on the same object does not queue the id
                // a second time.
                obj.OnRemoveCallBack -= RemoveServerCollisionObjCallBack;
                mServerRemoveCache.Add(info.uObjID);
            }
            else
            {
                Debug.LogErrorFormat("RemoveReserverCollisonObjectCallBack {0}",info.uObjID);
            }
        }

        public void HitServerCollisionObj(CollisionInfo info)
        {
            // HIT messages only reach tracked objects; an unknown id is ignored.
            if (mServerCollisions.ContainsKey(info.uObjID))
            {
                CCollisionObj obj = mServerCollisions[info.uObjID];
                obj.OnHit(info);
            }
        }

        public void HandleCollisionInfo(CollisionInfo collisionInfo)
        {
            // Statuses other than CREATE, REMOVE and HIT are dropped.
            switch (collisionInfo.eStatus)
            {
                case E_CollisionInfo.CREATE:
                {
                    AddCollisionObj(collisionInfo);
                }
                    break;
                case E_CollisionInfo.REMOVE:
                {
                    RemoveServerCollisionObj(collisionInfo);
                }
                    break;
                case E_CollisionInfo.HIT:
                {
                    HitServerCollisionObj(collisionInfo);
                }
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// 　　 functionality: 销毁管理api下的所有东西
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            //将下面的东西一个个destroy
            foreach (KeyValuePair<uint, CCollisionObj> kv in mServerCollisions)
            {
                // Each tracked object is shut down after the base manager's own shutdown.
                if (kv.Value != null)
                {
                    kv.Value.Shutdown();
                }
            }
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            // Flushes the ids queued since the last tick before iterating, so objects removed last
            // tick are no longer ticked.
            for (int i = 0; i < mServerRemoveCache.Count; i++)
            {
                mServerCollisions.Remove(mServerRemoveCache[i]);
            }
            mServerRemoveCache.Clear();
            foreach (KeyValuePair<uint, CCollisionObj> kv in mServerCollisions)
            {
                if (kv.Value != null)
                {
                    kv.Value.Breath(nElapseMS);
                }
            }
        }
    }
}
