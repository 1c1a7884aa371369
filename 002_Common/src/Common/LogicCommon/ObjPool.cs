/*
 * Keeps a queue of reusable T instances, filled up front with nInitCapacity new objects. Pop
 * creates a fresh object when the queue is empty. Push takes an object back without resetting it.
 */
using System.Collections.Generic;

namespace Cool
{
    public class ObjPool<T> where T: new()
    {
        private Queue<T> m_Objs = new Queue<T>();

        public ObjPool(int nInitCapacity)
        {
            for (int i = 0; i < nInitCapacity; ++i)
            {
                m_Objs.Enqueue(new T());
            }
        }

        public T Pop()
        {
            if (m_Objs.Count == 0)
            {
                return new T();
            }
            else
            {
                return m_Objs.Dequeue();
            }
        }

        public void Push(T o)
        {
            m_Objs.Enqueue(o);
        }
    }
}
