/*
 * Caches the master scene and the item spawn root when the scene activates, calls OnSceneActive on
 * each RockContainer object, then each tick forwards Breath to those containers that have not left
 * the scene. OnSceneActive must run before Breath, because Breath reads the scene it caches.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;
using System.Collections.Generic;
using UnityEngine;

namespace Cool
{
    public class ItemContianerMgr : CompBase
    {
        public GameObject ItemSpawnRootNode { get; set; }

        CSceneBase m_Scene = null;

        public ItemContianerMgr()
        {

        }

        public void OnSceneActive()
        {
            m_Scene = base.GetMaster<CSceneBase>();

            ItemSpawnRootNode = GameObject.Find("GameObject/ItemSpawn");

            m_Scene.Foreach<ItemContainer>(OBJ_TYPE.RockContainer, (ic) =>
             {
                 ic.OnSceneActive();
             });
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            foreach (KeyValuePair<uint, LogicGameObj> kv in m_Scene.LogicGameObjMgr.GetObjs(OBJ_TYPE.RockContainer))
            {
                if (kv.Value.HasLeaveScene)
                    continue;

                kv.Value.Breath(nElapseMS);
            }
        }
    }
}
