/*
 * Base scene type whose members are mostly empty or null-returning virtual methods for a concrete
 * scene to fill in. They cover object entry and exit, position notices, object lookup and range
 * queries, and message broadcast. Active sets bIsActive and then calls OnActive. IsActiveFinished
 * reports that flag unless overridden. The Broadcast overloads funnel into the four-argument form,
 * so a subclass that overrides only that form handles all of them.
 */
using System.Collections.Generic;
using System;
using Cool.Share.Define;
using Cool.Share;
using Cool.CoolMath;

namespace Cool
{
    public abstract class AbstractScene : GameObj
    {
        protected AbstractScene()
        {
        }

        public virtual uint SceneID { set; get; }
        public virtual config.scene.Scene SceneTblData { set; get; }

        public bool bIsActive { set; get; }
        public void Active()
        {
            // The flag is set before OnActive, so an override already sees the scene as active.
            bIsActive = true;
            OnActive();
        }
        public virtual void OnActive()
        {
        }
        public virtual bool IsActiveFinished { get { return bIsActive; } }

        public virtual void PositionChanged(LogicGameObj go, Vector3 pos, AOIEvent eType)
        {
        }
        public virtual void PositionChanged(LogicGameObj go, Vector3 oldPos, Vector3 newPos)
        {
        }
        public virtual void Enter(LogicGameObj go)
        {
        }
        public virtual void Enter(LogicGameObj go, Vector3 pos, Vector3 forward)
        {
        }
        public virtual void Leave(LogicGameObj go)
        {
        }

        public virtual void OnOffline(LogicGameObj go)
        {

        }
#region Object Manage       

        /// <summary>
        /// Returns null by default; a subclass supplies the lookup.
        /// </summary>
        public virtual LogicGameObj GetGameObj(uint uObjID)
        {
            return null;
        }
        public virtual T GetGameObj<T>(uint uObjID) where T : LogicGameObj
        {
            return null;
        }
        public virtual void Foreach<T>(OBJ_TYPE eObjType, Action<T> action) where T : LogicGameObj
        {
        }

        public virtual void Foreach<T>(Vector3 pos, float dist, Action<T> action, params OBJ_TYPE[] aCareObjTypes) where T : LogicGameObj
        {   
        }

        /// <summary>
        /// Returns null rather than an empty list unless overridden, so callers must handle null.
        /// </summary>
        public virtual List<LogicGameObj> GetGameObjs(Vector3 pos, float dist, 
            Predicate<LogicGameObj> filter, params OBJ_TYPE[] aCareObjTypes)
        {
            return null;
        }
#endregion

#region Message


        public virtual void Broadcast(LogicGameObj sender, object msg, bool bIncludeSelf, bool bNeedAOI)
        {
        }

        public virtual void Broadcast(object msg)
        {
            // Null sender, sender included, no AOI filtering.
            this.Broadcast(null, msg, true, false);
        }

        public virtual void Broadcast(LogicGameObj sender, List<object> msgs, bool bIncludeSelf, bool bNeedAOI)
        {
            // Sends each message in list order through the single-message overload.
            for (int i = 0; i < msgs.Count; ++i)
            {
                Broadcast(sender, msgs[i], bIncludeSelf, bNeedAOI);
            }
        }
        public virtual void Broadcast(List<object> msgs)
        {
            this.Broadcast(null, msgs, true, false);
        }
    };
    #endregion
}
