// Stand-in for Unity's UnityEngine.GameObject and Component: the object tree, components, activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Builds GameObjects whose component list keeps the Transform at index 0, replaced in place
    /// when a Transform subtype is added. Lifecycle work goes to EngineLoop: each MonoBehaviour
    /// added is registered, and it is activated at once only when its object is live. SetActive and
    /// EnterWorld pass EngineLoop the subtree's live objects from before the change.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cube = 3 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InWorld;
        internal bool m_DontDestroyOnLoad;
        internal string m_SceneName;

        public GameObject(string name) : this(name, typeof(Transform), true) { }

        public GameObject(string name, params Type[] components) : this(name, typeof(Transform), true)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, Type transformType) : this(name, transformType, false) { }

        GameObject(string name, Type transformType, bool inWorld)
        {
            this.name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inWorld)
            {
                m_InWorld = true;
                m_SceneName = SceneManagement.SceneManager.ActiveSceneName;
                SceneManagement.SceneManager.AddRoot(this);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag set is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); }
        }

        /// <summary>Active in the running world: only such objects get Awake, OnEnable, Update and the rest.</summary>
        internal bool IsLive { get { return m_InWorld && !m_Destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            List<GameObject> before = LiveTree();
            m_ActiveSelf = value;
            EngineLoop.ApplyActivation(this, before);
        }

        /// <summary>The objects of this subtree that are live now, to compare after a change.</summary>
        internal List<GameObject> LiveTree()
        {
            List<GameObject> live = new List<GameObject>();
            CollectTree(live, true);
            return live;
        }

        internal void CollectTree(List<GameObject> into, bool liveOnly)
        {
            if (liveOnly && !IsLive)
                return;
            into.Add(this);
            for (int i = 0; i < m_Transform.m_Children.Count; ++i)
                m_Transform.m_Children[i].m_GameObject.CollectTree(into, liveOnly);
        }

        /// <summary>A built copy or loaded object joins the running world (clones after their fields are set).</summary>
        internal void EnterWorld()
        {
            Transform parent = m_Transform.m_Parent;
            if (parent != null && !parent.m_GameObject.m_InWorld)
                return;
            List<GameObject> tree = new List<GameObject>();
            CollectTree(tree, false);
            string sceneName = parent != null ? parent.m_GameObject.m_SceneName : SceneManagement.SceneManager.ActiveSceneName;
            foreach (GameObject go in tree)
            {
                go.m_InWorld = true;
                go.m_SceneName = sceneName;
            }
            if (parent == null)
                SceneManagement.SceneManager.AddRoot(this);
            EngineLoop.ApplyActivation(this, new List<GameObject>());
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentSilently(componentType);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && IsLive)
                EngineLoop.Activate(mb);
            return c;
        }

        internal Component AddComponentSilently(Type componentType, bool withRequired = true)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (withRequired && t != null && GetComponent(t) == null)
                        AddComponentSilently(t);
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(m_Transform))
                    return m_Transform;
                Transform t = (Transform)Activator.CreateInstance(componentType, true);
                t.m_GameObject = this;
                t.ReplaceTransform(m_Transform);
                m_Components[0] = t;
                m_Transform = t;
                return t;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour)
                EngineLoop.Register((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed)
                    return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectComponents(list, includeInactive);
            return list.ToArray();
        }

        void CollectComponents<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            list.AddRange(GetComponents<T>());
            for (int i = 0; i < m_Transform.m_Children.Count; ++i)
                m_Transform.m_Children[i].m_GameObject.CollectComponents(list, includeInactive);
        }

        /// <summary>
        /// This walk checks no activity, so it returns components on inactive objects and parents
        /// too. Unity by default searches only active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                T c = t.m_GameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed)
                    continue;
                MethodInfo mi = EngineLoop.FindMessage(c.GetType(), methodName, value);
                if (mi == null)
                    continue;
                received = true;
                EngineLoop.Invoke(c, mi, mi.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in SceneManagement.SceneManager.AllRootObjects())
            {
                if (!root.activeInHierarchy)
                    continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if (root.name == (slash < 0 ? path : path.Substring(0, slash)))
                    {
                        Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                    continue;
                }
                List<GameObject> tree = new List<GameObject>();
                root.CollectTree(tree, true);
                foreach (GameObject go in tree)
                    if (go.name == name)
                        return go;
            }
            return null;
        }

        /// <summary>
        /// The MeshFilter gets no mesh, so its mesh reads back as a new empty one, unlike Unity,
        /// which gives each primitive its built-in shape. This enum also lacks Unity's Cylinder,
        /// Plane and Quad.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
                default: go.AddComponent<BoxCollider>(); break;
            }
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
    }
}
