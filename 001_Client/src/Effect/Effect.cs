/*
 * Wraps one pooled effect GameObject and decides when it should be removed. An Init overload takes
 * an instance from the pool's Effect group and places it, then InitData marks it initialised and
 * copies the owner's visibility. The owning EffectComp calls Update each tick, which keeps the
 * effect on a followed transform and sets Remove once a fixed lifetime has passed or, without a
 * lifetime, once every non-looping particle system has stopped. Update also hides renderers in fog
 * for ownerless effects, and DeInit returns the object to the pool and flags the effect removed.
 */
using config.effect;
using UnityEngine;

namespace Cool
{
    public class Effect
    {
        public Effect()
        {
        }

        public bool Remove
        {
            get
            {
                return mRemove;
            }
        }

        public GameObject go
        {
            get
            {
                return mObject;
            }
        }

        /// <summary>
        /// Found lazily from the object's children and cached; DeInit clears the cache because the
        /// pooled object goes back.
        /// </summary>
        ParticleSystem[] ps
        {
            get
            {
                if (_ps == null && go != null)
                {
                    _ps = go.GetComponentsInChildren<ParticleSystem>();
                }

                return _ps;
            }
        }

        public int id
        {
            get
            {
                return mID;
            }
        }

        public Fighter Owner
        {
            get
            {
                return mEntity;
            }
        }

        /// <summary>
        /// Must run last in each Init because Update does nothing until mInit is set. Fog checks
        /// are enabled only when visibility sync is wanted but there is no owner; with an owner,
        /// SyncVisibleWithOwner copies its visibility now and again whenever EffectComp reports a
        /// change.
        /// </summary>
        void InitData(string resName, Fighter owner, bool bVisibleSyncWithEntity)
        {
            mDurTime = 0;
            mResName = resName;
            mEntity = owner;
            mVisibleSyncWithEntity = bVisibleSyncWithEntity;
            if (owner == null && bVisibleSyncWithEntity)
            {
                m_CheckInFogTimer.bIsActive = true;
            }
            mInit = true;
            SyncVisibleWithOwner();
        }

        public void Init(int id, string resName, Vector3 pos, float fLastTime, Fighter owner, bool bVisibleSyncWithEntity)
        {
            mID = id;
            mObject = PoolManager.Instance().GetResObj("Effect", resName, PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
            if (mObject == null)
            {
                Global.Log.Error("Effect Init failed :{0}", resName);
                return;
            }

            mObject.transform.position = pos;
            mLastTime = fLastTime;

            InitData(resName, owner, bVisibleSyncWithEntity);
        }

        public void Init(int id, string resName, Vector3 pos, Vector3 dir, float fLastTime, Fighter owner, bool bVisibleSyncWithEntity)
        {
            mID = id;
            mObject = PoolManager.Instance().GetResObj("Effect", resName, PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
            if (mObject == null)
            {
                Global.Log.Error("Effect Init failed :{0}", resName);
                return;
            }

            mObject.transform.position = pos;
            mObject.transform.forward = dir;
            mLastTime = fLastTime;

            InitData(resName, owner, bVisibleSyncWithEntity);
        }

        /// <summary>
        /// With bUpdateRotation false the object stays unparented and only its position follows
        /// parent in Update; with true it is parented, so it also follows rotation and scale.
        /// </summary>
        public void Init(int id, string resName, bool bUpdateRotation, Transform parent, float fLastTime, Fighter owner, bool bVisibleSyncWithEntity)
        {
            mID = id;
            mObject = PoolManager.Instance().GetResObj("Effect", resName, PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
            if (mObject == null)
            {
                Global.Log.Error("Effect Init failed :{0}", resName);
                return;
            }

            // The instance's local offset and rotation are read before moving and written back
            // after the parent choice, so when parented they become relative to parent.
            Vector3 position = mObject.transform.localPosition;
            Quaternion rotation = mObject.transform.localRotation;
            mObject.transform.position = parent.position;
            if (!bUpdateRotation)
            {
                this.parent = parent;
            }
            else
            {
                mObject.transform.parent = parent;
            }

            mObject.transform.localPosition = position;
            mObject.transform.localRotation = rotation;
            mLastTime = fLastTime;
            
            InitData(resName, owner, bVisibleSyncWithEntity);
        }

        /// <summary>
        /// fElapse is added as given, so mLastTime must use the same unit; EffectComp.Breath passes
        /// milliseconds. For example, with mLastTime 500 and steps of 16, mDurTime is 496 after 31
        /// steps and 512 after 32, so Remove is set on the 32nd step. A lifetime of zero or less
        /// instead ends the effect when its particles stop.
        /// </summary>
        public void Update(float fElapse)
        {
            if (mInit && !mRemove)
            {
                mDurTime += fElapse;

                if (parent != null)
                {
                    go.transform.position = parent.position;
                }

                if (mLastTime > 0)
                {
                    if (mDurTime > mLastTime)
                    {
                        mRemove = true;
                    }
                }
                else
                {
                    UpdateParticleTransient();
                }

                // Fog visibility is checked only when the timer passes, not on every tick, and
                // turns renderers on or off depending on whether BlackFog sees the current
                // position.
                if (!mRemove && m_CheckInFogTimer.bIsActive && mObject != null)
                {
                    if (m_CheckInFogTimer.bIsPassed)
                    {
                        m_CheckInFogTimer.Reset();
                        bool bInView = Main.Inst.ClientWorld.BlackFog.CheckPositionVisible(go.transform.position);
                        GameUtil.EnableRenderers(mObject, bInView);
                    }
                }
            }
        }

        public void DeInit()
        {
            if (mObject != null)
            {
                PoolManager.Instance().PushBack("Effect", mResName, PoolManager.eRES_TYPE.RES_EFFECT, mObject);
            }
            mObject = null;
            _ps = null;
            mRemove = true;
        }

        public void Attach(GameObject parent)
        {
            if (mObject != null)
            {
                mObject.transform.parent = parent.transform;
            }
        }

        public void Detach()
        {
            if (mObject != null)
            {
                mObject.transform.parent = null;
            }
        }

        public void SetScale(float scale)
        {
            mObject.transform.localScale = new Vector3(scale, scale, scale);
        }

        /// <summary>
        /// Leaves Remove unchanged for looping effects or when there are no particle systems;
        /// otherwise sets it only when every non-null system reports stopped.
        /// </summary>
        void UpdateParticleTransient()
        {
            if (IsLoopParticle())
            {
                //特效为循环播放
                return;
            }

            if (ps != null && ps.Length > 0)
            {
                bool b_Stopped = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i] != null)
                    {
                        if (!ps[i].isStopped)
                        {
                            b_Stopped = false;
                            break;
                        }
                    }                    
                }

                mRemove = b_Stopped;
            }
        }

        /// <summary>
        /// Counts as looping when the object or its particle list is missing, so
        /// UpdateParticleTransient never ends such effects and they rely on a lifetime or an
        /// explicit DeInit.
        /// </summary>
        bool IsLoopParticle()
        {
            if (go == null || ps == null)
            {
                return true;
            }

            int count = ps.Length;

            bool result = false;
            for (int i = 0; i < count; i++)
            {
                ParticleSystem p = ps[i];
                if (p.main.loop)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        public void SyncVisibleWithOwner()
        {
            if (mVisibleSyncWithEntity && mEntity != null)
            {
                if (mObject != null)
                {
                    GameUtil.EnableRenderers(mObject, mEntity.ViewComp.isVisible);
                }
            }
        }

        ParticleSystem[] _ps;
        float mDurTime = 0;
        GameObject mObject;
        bool mInit = false;
        /// <summary>
        /// Negative by default, which selects particle-driven removal in Update.
        /// </summary>
        float mLastTime = -1;
        bool mRemove = false;
        string mResName = "";
        /// <summary>
        /// Position-only follow target, set when Init is asked not to track rotation.
        /// </summary>
        Transform parent = null;
        int mID = -1;
        Fighter mEntity;
        bool mVisibleSyncWithEntity = false;
        private GameTimer m_CheckInFogTimer = new GameTimer(0.3f,false);
    }
}
