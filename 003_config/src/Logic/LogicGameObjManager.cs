/*
 * Indexes live game objects by ID in two places: a global map, and a per-type map picked by using
 * the object's OBJ_TYPE value as an array index. Add and Del keep both maps in step. Object IDs
 * must be unique across all types, because the global map rejects duplicates.
 */
using System.Collections.Generic;
using Cool.Share.Define;

namespace Cool
{
	public class LogicGameObjManager
	{
        Dictionary<uint, LogicGameObj>[] m_GameObjs;

		//整个服务器、本地所有的游戏对象。特殊用法，尽量少用
        Dictionary<uint, LogicGameObj> m_AllGameObjs = new Dictionary<uint, LogicGameObj>();
        public Dictionary<uint, LogicGameObj> AllGameObjs { get { return m_AllGameObjs; } }

		public LogicGameObjManager( int nMaxObjTypeCount)
		{
			// Every OBJ_TYPE used must cast to an int below nMaxObjTypeCount, or indexing this
			// array throws.
			m_GameObjs = new Dictionary<uint, LogicGameObj>[nMaxObjTypeCount];
			for( int i=0; i<nMaxObjTypeCount; ++i)
			{
                m_GameObjs[i] = new Dictionary<uint, LogicGameObj>();
			}
		}

		public void Add( LogicGameObj o)
		{
            Dictionary<uint, LogicGameObj> lst = m_GameObjs[(int)o.eObjType];
			// Dictionary.Add throws ArgumentException if the ID is already present.
			lst.Add( o.ObjID, o);
            this.m_AllGameObjs.Add(o.ObjID, o);
		}

		public void Del( uint uObjID)
		{
            LogicGameObj o;
            // The type is read from the stored object, so only the ID is needed; an unknown ID is
            // ignored.
            if (m_AllGameObjs.TryGetValue(uObjID, out o))
            {
                m_AllGameObjs.Remove(uObjID);
                Dictionary<uint, LogicGameObj> lst = m_GameObjs[(int)o.eObjType];
                lst.Remove(uObjID);
            }
		}

        public T GetLogicGameObj<T>(uint uObjID) where T : LogicGameObj
		{
            LogicGameObj t;
            m_AllGameObjs.TryGetValue(uObjID, out t);
            // Null when the ID is absent or the object is not a T.
            return t as T;
		}

        public T GetLogicGameObj<T>(uint uObjID, OBJ_TYPE eObjType) where T : LogicGameObj
        {
            var lst = m_GameObjs[(int)eObjType];
            LogicGameObj t;
            lst.TryGetValue(uObjID, out t);
            return t as T;
        }

        public Dictionary<uint, LogicGameObj> GetObjs(OBJ_TYPE eObjType)
		{
            // Returns the live dictionary, so later Add and Del calls are visible through it.
            return m_GameObjs[(int)eObjType];
		}

		public void Clear()
		{
            this.m_AllGameObjs.Clear();
			for( int i=0; i<m_GameObjs.Length; ++i)
			{
                m_GameObjs[i].Clear();
			}
		}
	}

    public class BornPosData
    {
        public CoolMath.Vector2[] datas;
    }

}
