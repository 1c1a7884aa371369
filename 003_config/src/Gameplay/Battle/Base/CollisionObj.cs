/*
 * Wraps one CollisionInfo protocol record and moves its eStatus to E_Add on create, E_Hit on hit
 * and E_Remove on remove, keeping the last record it was given in collisionInfo. The create path
 * also resolves the CollisionConfig from uConfigUID and stamps the object's ObjID into the record.
 * Init, Shutdown and Breath are empty virtual hooks. OnRemoveCallBack is the delegate that
 * CollisionObjMgr subscribes to so it can drop the object.
 */
using Cool;

namespace Cool
{
    // 需要执行碰撞的实体
    public class CollisionObj : IFastIndexObject
    {
        public delegate void OnRemoveCollisionObj(Cool.Share.Protocol.CollisionInfo collisionInfo);
        public OnRemoveCollisionObj OnRemoveCallBack;
        
        // 碰撞寿命
        protected float mLifeTime = -1;

        // 碰撞缓存时长
        protected float mDurTime;

        // 碰撞冷却时间
        protected float mIntervalCD;

        // 碰撞方向
        protected Cool.CoolMath.Vector3 mInitDir = Cool.CoolMath.Vector3.zero;

        public AbstractScene Scene
        {
            get;
            set;
        }

        public World World
        {
            get;
            set;
        }

        protected Cool.Share.Protocol.CollisionInfo collisionInfo; 

        public config.collision.CollisionConfig Config
        {
            get;
            protected set;
        }

        protected uint mTargetID;
        
        protected uint mObjID;

        public uint ObjID
        {
            get { return mObjID;  }
            set 
            {
                mObjID = value;
            }
        }

        public virtual void Init()
        {
        }

        public virtual void Shutdown()
        {
        }

        public virtual void Breath(int nElapse)
        {
        }

        // Create collosionObj 

        public virtual void OnCreate(Cool.Share.Protocol.CollisionInfo _collisionInfo)
        {
            // A null record is logged and ignored, so no config is loaded and collisionInfo keeps
            // its previous value.
            if (_collisionInfo == null)
            {
                Global.Log.Error("OnCreate _collisionInfo is null");
                return;
            }

            _Create(_collisionInfo);
        }

        protected void _Create(Cool.Share.Protocol.CollisionInfo _collisionInfo)
        {
            // The record is expected to carry E_Add already; the status is written again below
            // either way.
            Global.Log.Assert(_collisionInfo.eStatus == Cool.Share.Protocol.E_CollisionInfo.E_Add);

            collisionInfo = _collisionInfo;
            collisionInfo.eStatus = Cool.Share.Protocol.E_CollisionInfo.E_Add;
            // ObjID has to be set before OnCreate, because CollisionObjMgr finds objects again
            // through this uObjID.
            collisionInfo.uObjID = ObjID;
            int configID = (int)collisionInfo.uConfigUID;
            Config = config.TableConfigs.getConfById<config.collision.CollisionConfig>(configID);
            Global.Log.Assert(Config != null);
        }

        // Remove collisionObj

        protected void _OnRemove(Cool.Share.Protocol.CollisionInfo _collisionInfo)
        {
            collisionInfo = _collisionInfo;
            // Unlike create and hit, remove accepts null, and collisionInfo is then left null.
            if (collisionInfo != null)
            {
                collisionInfo.eStatus = Cool.Share.Protocol.E_CollisionInfo.E_Remove;
            }
        }

        public virtual void OnRemove(Cool.Share.Protocol.CollisionInfo _collisionInfo)
        {
            _OnRemove(_collisionInfo);
        }
        
        // OnHit collisionObj

        protected void _OnHit(Cool.Share.Protocol.CollisionInfo _collisionInfo)
        {
            // There is no null check here; OnHit filters out null before calling this.
            collisionInfo = _collisionInfo;
            collisionInfo.eStatus = Cool.Share.Protocol.E_CollisionInfo.E_Hit;

        }

        public virtual void OnHit(Cool.Share.Protocol.CollisionInfo _collisionInfo)
        {
            if (_collisionInfo == null)
            {
                Global.Log.Error("OnHit _collisionInfo is null");
                return;
            }
            _OnHit(_collisionInfo);
        }

    }

}
