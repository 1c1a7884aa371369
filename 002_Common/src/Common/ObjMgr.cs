/*
 * Stores objects by ObjID. Add first overwrites the object's ObjID with the next ID from
 * SimpIDGen, and a key already present makes Dictionary.Add throw. Get gives null for an unknown
 * ID, Remove ignores one, and GetAll returns a new list.
 */
using System.Collections.Generic;

namespace Cool
{
    /// <summary>
    /// 按ObjID管理对象，加入时分配ID
    /// </summary>
    public class ObjMgr<T> where T : class, IFastIndexObject
    {
        private Dictionary<uint, T> m_Objs = new Dictionary<uint, T>();
        private SimpIDGen m_IDGen = new SimpIDGen();

        public void Add(T obj)
        {
            obj.ObjID = m_IDGen.NextFreeID;
            m_Objs.Add(obj.ObjID, obj);
        }

        public T Get(uint uObjID)
        {
            T obj;
            m_Objs.TryGetValue(uObjID, out obj);
            return obj;
        }

        public void Remove(T obj)
        {
            m_Objs.Remove(obj.ObjID);
        }

        public List<T> GetAll()
        {
            return new List<T>(m_Objs.Values);
        }
    }
}
