// Stand-in for Unity's UnityEngine.SceneManagement: loaded scenes and their root objects. A scene loads empty:
// engine scenes are not part of the project.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name; } }
        public bool isLoaded { get { return m_Name != null && SceneManager.s_Scenes.Contains(m_Name); } }

        public GameObject[] GetRootGameObjects()
        {
            string n = m_Name;
            return SceneManager.s_Roots.FindAll(go => go.m_SceneName == n).ToArray();
        }

        public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Name == m_Name; }
        public override int GetHashCode() { return (m_Name ?? "").GetHashCode(); }
    }

    public static class SceneManager
    {
        internal static readonly List<string> s_Scenes = new List<string> { "Launch" };
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        static string s_Active = "Launch";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        internal static string ActiveSceneName { get { return s_Active; } }
        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        internal static GameObject[] AllRootObjects() { return s_Roots.ToArray(); }

        public static int sceneCount { get { return s_Scenes.Count; } }
        public static Scene GetActiveScene() { return new Scene(s_Active); }
        public static Scene GetSceneAt(int index) { return new Scene(s_Scenes[index]); }
        public static Scene GetSceneByName(string name) { return new Scene(s_Scenes.Contains(name) ? name : null); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                return false;
            s_Active = scene.name;
            return true;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// The scene is added and sceneLoaded is raised at once, inside the call, unlike Unity,
        /// where LoadScene completes in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_OnFinish = () => Load(sceneName, mode);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_OnFinish = () => Unload(sceneName);
            return op;
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (string old in s_Scenes.ToArray())
                    Unload(old);
                s_Active = sceneName;
            }
            if (!s_Scenes.Contains(sceneName))
                s_Scenes.Add(sceneName);
            if (sceneLoaded != null)
                sceneLoaded(new Scene(sceneName), mode);
        }

        static void Unload(string sceneName)
        {
            if (!s_Scenes.Remove(sceneName))
                return;
            foreach (GameObject root in AllRootObjects())
            {
                if (root.m_SceneName != sceneName)
                    continue;
                if (root.m_DontDestroyOnLoad)
                    root.m_SceneName = "DontDestroyOnLoad";
                else
                    EngineLoop.DestroyNow(root);
            }
            if (s_Active == sceneName)
                s_Active = s_Scenes.Count > 0 ? s_Scenes[0] : sceneName;
            if (sceneUnloaded != null)
                sceneUnloaded(new Scene(sceneName));
        }
    }
}
