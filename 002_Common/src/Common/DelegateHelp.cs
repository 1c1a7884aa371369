/*
 * Adds and removes delegate handlers by reflection or through a wrapper, and refuses to add a
 * handler already in the invocation list. The reflection methods read a public field named
 * szDelegate on srcObj, bind method szHandler on desObj to that field's delegate type, and write
 * the combined or reduced delegate back. DelegateWrapper<D> does the same with + and - on its
 * Handlers value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Cool
{
    //用T4生成的客户端的RPC消息，都是代理方式。使用+=添加的。
    //如果添加两次同样的HandlerA,收到的时候就会执行两次HandlerA,这次避免这种情况
    //如果添加三次的HandlerA,只要去除+=三次，其实就添加一次成功,所以加个防重复注册的检查
    public class DelegateHelp
    {
        public static void AddDelegateHandler(object srcObj, string szDelegate, object desObj, string szHandler)
        {
            // GetField without binding flags finds only public fields; if szDelegate names no such
            // field, delfi is null and the next line throws.
            FieldInfo delfi = srcObj.GetType().GetField(szDelegate);
            Delegate del = delfi.GetValue(srcObj) as Delegate;
            Delegate handler = Delegate.CreateDelegate(delfi.FieldType, desObj, szHandler);
            if (FindDelegate(del, handler) != 0)
                return;
            Delegate newdel = Delegate.Combine(del, handler);
            delfi.SetValue(srcObj, newdel);
        }

        public static void RemoveDelegateHandler(object srcObj, string szDelegate, object desObj, string szHandler)
        {
            FieldInfo delfi = srcObj.GetType().GetField(szDelegate);
            Delegate del = delfi.GetValue(srcObj) as Delegate;
            Delegate handler = Delegate.CreateDelegate(delfi.FieldType, desObj, szHandler);
            // Delegate.Remove drops the last matching entry; if del is null or does not contain
            // the handler, the value is left unchanged.
            Delegate newdel = Delegate.Remove(del, handler);
            delfi.SetValue(srcObj, newdel);
        }

        /// <summary>
        /// Counts the entries in del's invocation list that equal handler, meaning the same target
        /// and method; returns 0 when del is null.
        /// </summary>
        public static int FindDelegate(Delegate del, Delegate handler )
        {
            if (del == null)
            {
                return 0;
            }
            int nFind = 0;
            foreach (Delegate d in del.GetInvocationList())
            {
                if (handler.Equals(d))
				{
                    ++nFind;
                }
            }

           return nFind;
        }
    }

    public class DelegateWrapper<D> where D : class
    {
        private D m_DelegateHandlers;
        public D Handlers { get { return m_DelegateHandlers; } set { m_DelegateHandlers = value; } }

        /// <summary>
        /// Despite the names, rhs is the wrapper on the left and lhs is the handler. The wrapper is
        /// changed and returned as the same instance, so w += h updates w in place.
        /// </summary>
        public static DelegateWrapper<D> operator +(DelegateWrapper<D> rhs, D lhs)
        {
            Delegate del = rhs.Handlers as Delegate;
            Delegate handler = lhs as Delegate;
            if (DelegateHelp.FindDelegate(del, handler) != 0)
            {
                return rhs;
            }

            rhs.Handlers = Delegate.Combine(del, handler) as D;
            return rhs;
        }



        /// <summary>
        /// Removing the only or last handler leaves Handlers null.
        /// </summary>
        public static DelegateWrapper<D> operator -(DelegateWrapper<D> rhs, D lhs)
        {
            Delegate del = rhs.Handlers as Delegate;
            Delegate handler = lhs as Delegate;

            rhs.Handlers = Delegate.Remove(del, handler) as D;
            return rhs;
        }


    }
}
