using System;
using System.Collections;
using System.Reflection;

namespace Cool
{
    /// <summary>
    /// Calls a method by name on each registered listener. A Type listener has its static method of
    /// that name invoked, and any other object has its instance method invoked, whether public or
    /// not. Listeners keep their registration order; one added twice is called twice. Lookup or
    /// invocation errors are logged as warnings, and the remaining listeners still run.
    /// </summary>
    class EventDispatcher
    {
        ArrayList m_List = new ArrayList();

        private static BindingFlags s_StaticBindingFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
        private static BindingFlags s_InstanceBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;

        public void AddEventListener(object obj)
        {
            m_List.Add(obj);
        }


        public void RemoveEventListener(object obj)
        {
            m_List.Remove(obj);
        }

        public void DispatchEvent(string funName)
        {
            // Passes a null argument array, which Invoke accepts for parameterless methods.
            DispatchEvent(funName, null);
        }

        public void DispatchEvent(string funName, params object[] parameters)
        {
            // Iterates a snapshot, so listeners can add or remove listeners during a dispatch.
            foreach (object obj in m_List.ToArray())
            {
                try
                {
                    if (obj is Type)
                    {
                        Type type = obj as Type;
                        // An overloaded funName makes GetMethod throw AmbiguousMatchException,
                        // which the catch below logs.
                        MethodInfo mi = type.GetMethod(funName, s_StaticBindingFlags);
                        if (mi != null)
                        {
                            mi.Invoke(null, parameters);
                        }
                    }
                    else if (obj != null)
                    {
                        MethodInfo mi = obj.GetType().GetMethod(funName, s_InstanceBindingFlags);
                        if (mi != null)
                        {
                            mi.Invoke(obj, parameters);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A listener's own exception arrives wrapped in TargetInvocationException.
                    Global.Log.Warning(e.ToString());
                }
            }
        }

        public void RemoveAllListener()
        {
            m_List.Clear();
        }

    }
}
