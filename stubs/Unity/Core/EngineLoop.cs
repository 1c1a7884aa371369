// Stand-in for Unity's player loop: what the engine calls on the game's MonoBehaviours each frame, in Unity's order
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines and Invoke, LateUpdate, end of frame, Destroy), and the
// message lookup. The player program (stubs/UnityPlayer) and the tests drive it with Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Runs one frame of dt seconds, with the fixed steps that fall in it.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            for (int i = 0; i < s_Operations.Count; ++i)
            {
                if (s_Operations[i].isDone)
                    s_Operations.RemoveAt(i--);
            }
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (!mb.m_Started && mb.m_EnabledState && Alive(mb))
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.StepFixed();
                foreach (MonoBehaviour mb in Snapshot())
                    if (mb.m_Started && mb.m_EnabledState && Alive(mb))
                        Call(mb, "FixedUpdate");
            }
            foreach (MonoBehaviour mb in Snapshot())
                if (mb.m_Started && mb.m_EnabledState && Alive(mb))
                    Call(mb, "Update");
            RunCoroutines(false);
            RunInvokes();
            foreach (MonoBehaviour mb in Snapshot())
                if (mb.m_Started && mb.m_EnabledState && Alive(mb))
                    Call(mb, "LateUpdate");
            // End-of-frame coroutines resume right after LateUpdate here, since nothing is
            // rendered; Unity resumes them after the frame's cameras and GUI have rendered.
            RunCoroutines(true);
            for (int i = 0; i < s_Destroys.Count; ++i)
            {
                if (s_Destroys[i].Value <= Time.time)
                {
                    Object o = s_Destroys[i].Key;
                    s_Destroys.RemoveAt(i--);
                    DestroyNow(o);
                }
            }
        }

        static bool Alive(MonoBehaviour mb) { return !mb.m_Destroyed && mb.gameObject.IsLive; }

        static MonoBehaviour[] Snapshot() { return s_Behaviours.ToArray(); }

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static void Track(AsyncOperation op) { s_Operations.Add(op); }

        /// <summary>Awake then OnEnable, for a behaviour on a live object.</summary>
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnabledState && Alive(mb))
                SetEnabledState(mb, true);
        }

        internal static void SetEnabledState(MonoBehaviour mb, bool enabled)
        {
            if (mb.m_EnabledState == enabled)
                return;
            mb.m_EnabledState = enabled;
            Call(mb, enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>After a change under root: objects that became live wake up, objects no longer live are disabled.</summary>
        internal static void ApplyActivation(GameObject root, List<GameObject> liveBefore)
        {
            List<GameObject> liveNow = root.LiveTree();
            foreach (GameObject go in liveBefore)
            {
                if (liveNow.Contains(go))
                    continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null)
                        continue;
                    SetEnabledState(mb, false);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (GameObject go in liveNow)
            {
                if (liveBefore.Contains(go))
                    continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is ParticleSystem)
                        ((ParticleSystem)c).m_StartTime = Time.time;
                    if (c is MonoBehaviour && !c.m_Destroyed && go.IsLive)
                        Activate((MonoBehaviour)c);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                go.CollectTree(tree, false);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour)
                            SetEnabledState((MonoBehaviour)c, false);
                Transform t = go.transform;
                if (t.m_Parent != null)
                    t.m_Parent.m_Children.Remove(t);
                else
                    SceneManagement.SceneManager.RemoveRoot(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                        DestroyComponent(c);
                    g.m_Destroyed = true;
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                    return;
                }
                if (comp is MonoBehaviour)
                    SetEnabledState((MonoBehaviour)comp, false);
                comp.gameObject.m_Components.Remove(comp);
                DestroyComponent(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
                if (mb.m_Awoken)
                    Call(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        /// <summary>Tells every live behaviour the application ends (OnApplicationQuit).</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Snapshot())
                if (mb.m_Awoken && !mb.m_Destroyed)
                    Call(mb, "OnApplicationQuit");
        }

        #region messages

        internal static MethodInfo FindMessage(Type type, string name, object arg)
        {
            string key = type.FullName + "." + name;
            MethodInfo mi;
            lock (s_Messages)
            {
                if (!s_Messages.TryGetValue(key, out mi))
                {
                    for (Type t = type; t != null && mi == null; t = t.BaseType)
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
                                                              BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name == name && m.GetParameters().Length <= 1)
                            {
                                mi = m;
                                if (m.GetParameters().Length == 0)
                                    break;
                            }
                        }
                    }
                    s_Messages[key] = mi;
                }
            }
            return mi;
        }

        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo mi = FindMessage(mb.GetType(), message, null);
            if (mi != null && mi.GetParameters().Length == 0)
                Invoke(mb, mi, null);
        }

        internal static object Invoke(object target, MethodInfo mi, object[] args)
        {
            try
            {
                return mi.Invoke(mi.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        #endregion

        #region coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == owner && match(co))
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || (co.m_Waiting is WaitForEndOfFrame) != endOfFrame)
                    continue;
                if (!Ready(co))
                    continue;
                Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.m_Waiting;
            if (w == null || w is WaitForEndOfFrame)
                return true;
            if (w is WaitForSeconds)
                return Time.time >= co.m_WaitUntil;
            if (w is Coroutine)
                return ((Coroutine)w).m_Done;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (w is CustomYieldInstruction)
                return !((CustomYieldInstruction)w).keepWaiting;
            return true;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
                return;
            }
            object y = co.m_Routine.Current;
            if (y is IEnumerator && !(y is CustomYieldInstruction))
                y = StartCoroutine(co.m_Owner, (IEnumerator)y);
            co.m_Waiting = y;
            if (y is WaitForSeconds)
                co.m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
        }

        #endregion

        #region invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.time > Time.time || !s_Invokes.Contains(e))
                    continue;
                if (e.repeat > 0f)
                    e.time += e.repeat;
                else
                    s_Invokes.Remove(e);
                if (!e.owner.m_Destroyed && e.owner.gameObject.IsLive)
                {
                    MethodInfo mi = FindMessage(e.owner.GetType(), e.method, null);
                    if (mi != null)
                        Invoke(e.owner, mi, null);
                }
            }
        }

        #endregion
    }
}
