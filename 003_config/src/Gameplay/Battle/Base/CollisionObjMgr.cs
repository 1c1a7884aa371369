/*
 * Owns the CollisionObj instances of a component in an ObjMgr indexed by object id, and routes
 * protocol records to them by status: E_Add creates an object, E_Hit forwards to OnHit and
 * E_Remove deletes it. Breath and Shutdown fan out to each non-null stored object. Each object's
 * OnRemoveCallBack is wired to this manager on add and unwired on delete, so an object that raises
 * it with an E_Remove record gets removed.
 */
using System.Collections.Generic;

namespace Cool
{
    public class CollisionObjMgr : CompBase
    {
        public ObjMgr<CollisionObj> collisionMgr = new ObjMgr<CollisionObj>();

        protected T AddCollisionObj<T>(Cool.Share.Protocol.CollisionInfo data) where T : CollisionObj, new()
        {
            Global.Log.Assert(data != null && data.eStatus == Cool.Share.Protocol.E_CollisionInfo.E_Add, "AddCollisionObj status != E_Add");

            // data is only validated here; it is not passed to the new object, and OnCreate is not
            // called.
            T collisionObj = new T();

            collisionObj.OnRemoveCallBack += OnRemoveCollisionObj;

            collisionMgr.Add(collisionObj);
            return collisionObj;
        }

        protected void DelCollisionObj(Cool.Share.Protocol.CollisionInfo data)
        {
            Global.Log.Assert(data != null && data.eStatus == Cool.Share.Protocol.E_CollisionInfo.E_Remove, "AddCollisionObj status != E_Remove");

            CollisionObj collisionObj = collisionMgr.Get(data.uObjID);
            Global.Log.Assert(collisionObj != null);
            // If execution continues past a failed assert, an unknown id returns here instead of
            // dereferencing null.
            if (collisionObj == null)
                return;
            collisionObj.OnRemoveCallBack -= OnRemoveCollisionObj;

            collisionMgr.Remove(collisionObj);
        }

        protected void HitCollisionObj(Cool.Share.Protocol.CollisionInfo data)
        {
            Global.Log.Assert(data != null && data.eStatus == Cool.Share.Protocol.E_CollisionInfo.E_Hit, "AddCollisionObj status != E_Hit");

            CollisionObj collisionObj = collisionMgr.Get(data.uObjID);
            Global.Log.Assert(collisionObj != null);
            if (collisionObj == null)
                return;
            collisionObj.OnHit(data);
            
        }

        public override void Shutdown()
        {
            base.Shutdown();
            foreach (var it in collisionMgr.GetAll())
            {
                // Null entries returned by GetAll are skipped.
                if (it != null)
                    it.Shutdown();
            }
        }
    
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            foreach (var it in collisionMgr.GetAll())
            {
                if (it != null)
                    it.Breath(nElapseMS);
            }
        }

        public T GetCollisionObj<T>(uint objID) where T : CollisionObj
        {
            return collisionMgr.Get(objID) as T;
        }

        private void OnRemoveCollisionObj(Cool.Share.Protocol.CollisionInfo collisionInfo)
        {
            Global.Log.Assert(collisionInfo != null && collisionInfo.eStatus == Cool.Share.Protocol.E_CollisionInfo.E_Remove);
            CollisionObj collisionObj = collisionMgr.Get(collisionInfo.uObjID);
            Global.Log.Assert(collisionObj != null);
            // The lookup above only feeds the assert; DelCollisionObj repeats it and does the
            // removal.
            DelCollisionObj(collisionInfo);
        }
    }
}
