/*
 * Routes named method calls to subscribers grouped by integer channel and holds each subscriber
 * only through a WeakReference, so subscribing does not keep an object alive. FireMsg finds the
 * named method on each live subscriber other than the sender and invokes it with args; it logs any
 * exception and moves on. FireMsgRet does the same but returns the result of the first subscriber
 * that has the method. Unsub removes one matching subscriber and drops the dead references it
 * passes on the way; IsMemoryLeak reports whether any dead reference remains.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cool
{
    //消息接收组件和消息发射组件
    public class CallMsgCenter
    {
        /// <summary>
        /// Maps each channel id to its subscribers in subscription order, which Unsub's
        /// swap-removal can reorder.
        /// </summary>
        private Dictionary<int, List<WeakReference>> m_Subscribers = new Dictionary<int, List<WeakReference>>();

        //消息接受组件
        public void Sub(object subscriber, int nChannel = ChannelDefine.Default)
        {
            List<WeakReference> subscribers;
            //如果没有找到指定的通道就创建一个后放入
            if (!m_Subscribers.TryGetValue(nChannel, out subscribers))
            {
                subscribers = new List<WeakReference>();
                m_Subscribers.Add(nChannel, subscribers);
            }

            //如果数组里已经有相同的就返回，避免添加重复的到列表头部
            WeakReference ret = subscribers.Find((wr) => wr.Target == subscriber);
            if (ret != null)
            {
                Global.Log.Debug("Duplicate sub object {1} to the same channel {0}", nChannel, subscriber);
                return;
            }

            subscribers.Add(new WeakReference(subscriber));
        }

        //去掉接受组件
        public void Unsub(object subscriber, int nChannel = ChannelDefine.Default)
        {
            List<WeakReference> subscribers;
            if (m_Subscribers.TryGetValue(nChannel, out subscribers))
            {
                // Removal moves the last element into slot i, so order is not kept; i-- rechecks
                // the element that was moved in.
                for (int i = 0; i < subscribers.Count; i++)
                {
                    WeakReference wr = subscribers[i];
                    // A dead entry means the subscriber was collected without calling Unsub; it is
                    // removed here.
                    if(!wr.IsAlive)
                    {
                        Global.Log.Warning("Memory leak in CallMsgCenter");
                        subscribers[i] = subscribers[subscribers.Count - 1];
                        subscribers.RemoveAt(subscribers.Count - 1);
                        i--;

                    }
                    else if ( wr.IsAlive && wr.Target == subscriber)
                    {
                        subscribers[i] = subscribers[subscribers.Count - 1];
                        subscribers.RemoveAt(subscribers.Count - 1);
                        return;
                    }
                }

            }
        }



        //消息触发组件
        public void FireMsg(object sender, int nChannel, string szMessage, params object[] args)
        {
            List<WeakReference> subscribers;
            if (m_Subscribers.TryGetValue(nChannel, out subscribers))
            {
                //复制一份传递过来的列表对象
                subscribers = new List<WeakReference>(subscribers);
                // Iterating the copy lets handlers Sub or Unsub on this channel without breaking
                // the loop.
                foreach (WeakReference wh in subscribers)
                {
                    object target = wh.Target;
                    //如果源等于目标或目标已经呗释放掉了，那就不订阅响应
                    if (target == sender || target == null)
                        continue;

                    //从指定类型获取到指定的函数
                    MethodInfo mi = target.GetType().GetMethod(szMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                    if (mi == null)
                        continue;

                    // A handler's exception arrives wrapped in TargetInvocationException; it is
                    // logged, and the loop continues with the next subscriber.
                    try
                    {
                        //调用函数
                        mi.Invoke(target, args);
                    }
                    catch (Exception ex )
                    {
                        Global.Log.Exception(ex);
                    }


                }
            }
            else
            {
                Global.Log.Debug("Can not find channel {0}" , nChannel);
            }
        }

		//消息触发组件
		public  object FireMsgRet(object sender, int nChannel, string szMessage, params object[] args)
        {
            List<WeakReference> subscribers;
            if (m_Subscribers.TryGetValue(nChannel, out subscribers))
            {
                //复制一份传递过来的列表对象
                subscribers = new List<WeakReference>(subscribers);
                foreach (WeakReference wh in subscribers)
                {
					object target = wh.Target;
					//如果源等于目标或目标已经呗释放掉了，那就不订阅响应
					if (target == sender || target == null)
						continue;

					//从指定类型获取到指定的函数
					MethodInfo mi = target.GetType().GetMethod(szMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                    if (mi == null)
                        continue;

					object result = null;
					try
                    {
                        //调用函数
                        result = mi.Invoke(target, args);
                    }
                    catch (Exception ex)
                    {
                        Global.Log.Exception(ex);
                    }

                    // Returns after the first subscriber that has the method, with null if that
                    // call threw; later subscribers are not called.
                    return result;
                }
            }
            else
            {
                Global.Log.Debug("Can not find channel {0}", nChannel);
            }

            // Also null when no subscriber has the method, which callers cannot tell apart from a
            // null result.
            return null;
        }

        //调试用，检测是否有内存泄漏
        public bool IsMemoryLeak()
        {
            // Returns true at the first dead reference in any channel. FireMsg and FireMsgRet skip
            // dead entries without removing them, so only Unsub clears them.
            foreach ( KeyValuePair <int, List<WeakReference>> item in  m_Subscribers)
            {
                foreach ( WeakReference wr in item.Value)
                {
                    if (!wr.IsAlive)
                        return true;
                }
            }

            return false;
        }

    }
}
