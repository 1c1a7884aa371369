/*
 * Holds a scene's logic objects in a manager keyed by object ID and type, and answers lookups and
 * range searches over it. Entering adds an object to the manager and notifies it. Leaving notifies
 * it but only queues it for removal. The queue is turned into real deletions after each Breath, on
 * Shutdown, or whenever a caller invokes ClearGameObjsRemoved. Range searches check either the
 * listed object types or, when none are listed, every object, by distance from a point and an
 * optional predicate.
 */
using System;
using System.Collections.Generic;
using config.scene;
using Cool.Share.Define;
using Cool.CoolMath;

namespace Cool
{
    /// <summary>
    /// 1.logicGameObj的Entrn全部转发到这里调用
    /// 2.负责保存所有logicGameObj
    /// 3.管理真正的Object，resLoader，粒子特效，handlerManager，音效...
    /// 4.继承GameObj，把clientWorld中的一些例如音效，view相关的方法移动到scene中，方便分割
    /// </summary>
    public class CSceneBase : AbstractScene
    {
        public Scene m_SceneTblData;
        public override Scene SceneTblData { get { return m_SceneTblData; } }
        LogicGameObjManager m_LogicGameObjMgr = new LogicGameObjManager((int)OBJ_TYPE.OBJ_TYPE_NUM);
        public LogicGameObjManager LogicGameObjMgr { get { return m_LogicGameObjMgr; } }
        /// <summary>
        /// Holds objects that have left but are still in the manager. Leave appends here and
        /// ClearGameObjsRemoved deletes them by ObjID, so lookups keep finding a leaving object
        /// until the next flush.
        /// </summary>
        List<LogicGameObj> m_GameObjsRemoved = new List<LogicGameObj>();




        #region 基础方法

        public virtual void Init(Scene sceneTblData)
        {
            m_SceneTblData = sceneTblData;
            // Stores the table row before the parameterless Init runs, so overrides of Init can
            // already read SceneTblData.
            Init();
        }

        public virtual void StartLoad()
        {

        }

        public virtual void OnSelfFighterEnterScene()
        {

        }

        public virtual void OnReadyRun()
        {

        }

        public override void Breath(int nElapse)
        {
            // Base work runs first, and anything that called Leave during it is deleted from the
            // manager right after.
            base.Breath(nElapse);

            //真正清除已经删除的
            ClearGameObjsRemoved();
        }

        public override void Shutdown()
        {
            base.Shutdown();

            //清除
            foreach (LogicGameObj obj in LogicGameObjMgr.AllGameObjs.Values)
            {
                Leave(obj);
                obj.Shutdown();
            }
            //真正清除已经删除的
            ClearGameObjsRemoved();

            LogicGameObjMgr.Clear();
        }

        public void ClearGameObjsRemoved()
        {
            if (m_GameObjsRemoved.Count > 0)
            {
                for (int i = 0; i < m_GameObjsRemoved.Count; i++)
                {
                    m_LogicGameObjMgr.Del(m_GameObjsRemoved[i].ObjID);
                }
                m_GameObjsRemoved.Clear();
            }
        }
        #endregion

        #region 对象管理操作

        public override void Enter(LogicGameObj go)
        {
            base.Enter(go);

            m_LogicGameObjMgr.Add(go);
            go.OnEnterScene(this);
        }

        public override void Enter(LogicGameObj go, Vector3 pos, Vector3 forward)
        {
            base.Enter(go, pos, forward);

            // Position and forward are set before Enter(go), so OnEnterScene already sees the
            // final placement.
            go.Position = pos;
            go.Forward = forward;

            //结束
            Enter(go);
        }

        /// <summary>
        /// 为了logic层方便填参数Unity.vector3
        /// </summary>
        public virtual void Enter(LogicGameObj go, UnityEngine.Vector3 pos, UnityEngine.Vector3 forward)
        {
            Enter(go, pos.ToCoolMathVector3(), forward.ToCoolMathVector3());
        }

        public override void Leave(LogicGameObj go)
        {
            go.OnLeaveScene();
            m_GameObjsRemoved.Add(go);
        }

        /// <summary>
        /// 返回null or 对象
        /// </summary>
        public override LogicGameObj GetGameObj(uint uObjID)
        {
            return LogicGameObjMgr.GetLogicGameObj<LogicGameObj>(uObjID);
        }

        public override T GetGameObj<T>(uint uObjID)
        {
            return LogicGameObjMgr.GetLogicGameObj<T>(uObjID);
        }

        #endregion

        #region 搜索

        public override void Foreach<T>(OBJ_TYPE eObjType, Action<T> action)
        {
            Dictionary<uint, LogicGameObj> objs = LogicGameObjMgr.GetObjs(eObjType);
            foreach (KeyValuePair<uint, LogicGameObj> kv in objs)
            {
                // The hard cast throws InvalidCastException when an object of this type is not a
                // T.
                action((T)kv.Value);
            }
        }

        /// <summary>
        /// 会产生GC
        /// </summary>
        public override void Foreach<T>(Vector3 pos, float dist, Action<T> action, params OBJ_TYPE[] aCareObjTypes)
        {
            // An empty type list means every object in the scene is checked; a type listed twice
            // has its objects visited twice.
            if (aCareObjTypes.Length > 0)
            {
                foreach (OBJ_TYPE objType in aCareObjTypes)
                {
                    Dictionary<uint, LogicGameObj> objs = LogicGameObjMgr.GetObjs(objType);
                    foreach (KeyValuePair<uint, LogicGameObj> kv in objs)
                    {
                        if (checkGameObj(pos, dist, kv.Value, null))
                        {
                            // Because of 'as', an object that is not a T reaches the action as
                            // null; no predicate is applied in this overload.
                            action(kv.Value as T);
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<uint, LogicGameObj> kv in LogicGameObjMgr.AllGameObjs)
                {
                    if (checkGameObj(pos, dist, kv.Value, null))
                    {
                        action(kv.Value as T);
                    }
                }
            }
        }

        /// <summary>
        /// 会产生GC
        /// </summary>
        public override List<LogicGameObj> GetGameObjs(Vector3 pos, float dist, Predicate<LogicGameObj> filter, params OBJ_TYPE[] aCareObjTypes)
        {
            // A new list is made on each call and filled with the objects within dist of pos that
            // pass filter; the type-list rules match the position-based Foreach.
            List<LogicGameObj> objs = new List<LogicGameObj>();

            if (aCareObjTypes.Length > 0)
            {
                foreach (OBJ_TYPE objType in aCareObjTypes)
                {
                    Dictionary<uint, LogicGameObj> aObjs = LogicGameObjMgr.GetObjs(objType);
                    foreach (KeyValuePair<uint, LogicGameObj> kv in aObjs)
                    {
                        if (checkGameObj(pos, dist, kv.Value, filter))
                        {
                            objs.Add(kv.Value);
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<uint, LogicGameObj> kv in LogicGameObjMgr.AllGameObjs)
                {
                    if (checkGameObj(pos, dist, kv.Value, filter))
                    {
                        objs.Add(kv.Value);
                    }
                }
            }

            return objs;
        }

        public bool checkGameObj(Vector3 pos, float dist, LogicGameObj checkObj, Predicate<LogicGameObj> filter)
        {
            //距离
            if (pos.Distance(checkObj.Position) > dist)
            {
                return false;
            }

            //自定义条件
            if (filter == null || filter(checkObj))
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
