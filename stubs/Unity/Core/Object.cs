// Stand-in for Unity's UnityEngine.Object: identity, Unity's null for destroyed objects, Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed objects compare equal to null through ==, != and the bool conversion, yet their
    /// members keep working, unlike Unity, which throws on a destroyed object. Destroy and
    /// DestroyImmediate pass non-null objects to EngineLoop. Instantiate uses Cloner, which copies
    /// the tree, creates components without their required ones, and then copies fields with
    /// references remapped into the copy. Only after that does the copy enter the world.
    /// </summary>
    public enum HideFlags { HideAndDontSave = 61 }

    public class Object
    {
        static int s_NextInstanceID = 1;
        readonly int m_InstanceID;
        string m_Name;
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceID);
        }

        public virtual string name { get { return m_Name ?? ""; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_InstanceID; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
                return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsNull(obj))
                EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null)
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject root in SceneManagement.SceneManager.AllRootObjects())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    if (typeof(T) == typeof(GameObject))
                        found.Add((T)(Object)t.gameObject);
                    else
                        found.AddRange(t.GetComponents<T>());
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Unity's Instantiate: a deep copy of a GameObject hierarchy. Components are created afresh (their field
    /// initializers run) and get the original's serialized fields; references into the copied hierarchy are remapped.
    /// </summary>
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
                return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            Transform t = copy.transform;
            if (position.HasValue)
            {
                t.SetParent(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else
            {
                t.SetParent(parent, worldPositionStays);
            }
            foreach (var pair in map)
                if (pair.Value is Component)
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.EnterWorld();
            return original is GameObject ? copy : map[original];
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, src.transform.GetType());
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyLocal(src.transform);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                    continue;
                map[c] = dst.AddComponentSilently(c.GetType(), false);   // the copy has the original's components, no more
            }
            for (int i = 0; i < src.transform.childCount; ++i)
            {
                GameObject child = CopyTree(src.transform.GetChild(i).gameObject, map);
                child.transform.SetParent(dst.transform, false);
            }
            return dst;
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour)
                ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Transform) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                    continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    // the engine's own components keep all their state; the game's keep their serialized fields
                    if (engine ? f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) : !IsSerialized(f))
                        continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object uo = value as Object;
            Object mapped;
            if (!ReferenceEquals(uo, null) && map.TryGetValue(uo, out mapped))
                return mapped;
            System.Collections.IList list = value as System.Collections.IList;
            if (list == null)
                return value;
            // Arrays and lists get new containers, but elements that are not mapped Objects are
            // shared with the original. For elements of Serializable classes, Unity makes separate
            // copies.
            System.Collections.IList copy = value is Array
                ? Array.CreateInstance(value.GetType().GetElementType(), list.Count)
                : (System.Collections.IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; ++i)
            {
                if (copy is Array)
                    copy[i] = Remap(list[i], map);
                else
                    copy.Add(Remap(list[i], map));
            }
            return copy;
        }

        /// <summary>
        /// Only public fields of value types, strings, Objects, arrays and List&lt;&gt; count.
        /// Private SerializeField fields and fields of Serializable classes therefore keep the
        /// clone's initializer values. Unity copies both.
        /// </summary>
        static bool IsSerialized(System.Reflection.FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
                return false;
            if (!f.IsPublic)
                return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            Type ft = f.FieldType;
            return ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray
                || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>));
        }
    }
}
