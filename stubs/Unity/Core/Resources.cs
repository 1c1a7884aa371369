// Stand-in for Unity's UnityEngine.Resources and TextAsset. Resources.Load(path) reads <data>/Resources/<path>.*:
// a .prefab is a plain text tree (one GameObject a line, two spaces of indent a level, "Name : Component, Component",
// '#' starts a comment); a .mat file is a blank Material, any other file a TextAsset; art with no file is a blank
// placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }

        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            Object obj;
            if (s_Loaded.TryGetValue(key, out obj) && obj != null)
                return obj;
            obj = LoadFile(path, systemTypeInstance);
            if (obj != null)
                s_Loaded[key] = obj;
            return obj;
        }

        /// <summary>
        /// Nothing is freed and the load cache is kept, unlike Unity, which unloads unreferenced
        /// assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        static Object LoadFile(string path, Type type)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            string found = null;
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, file + ".*"))
                {
                    if (Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta"))
                    {
                        found = f;
                        break;
                    }
                }
            }
            // A missing art file gives a placeholder rather than null, unlike Unity, where Load
            // returns null for a path with no asset.
            if (found == null)
                return Placeholder(type, file);
            // A prefab is returned as a GameObject whatever type was asked for, so Load<T> with a
            // non-GameObject T throws on the cast, while Unity only returns an object of the asked
            // type.
            if (found.EndsWith(".prefab"))
                return PrefabReader.Read(File.ReadAllText(found), file);
            return Asset(File.ReadAllBytes(found), Path.GetFileName(found), type);
        }

        /// <summary>A file that is not a prefab: a material (.mat) is blank art of its name, any other a TextAsset;
        /// blank art of the asked type where that is art.</summary>
        internal static Object Asset(byte[] bytes, string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = file.EndsWith(".mat", StringComparison.OrdinalIgnoreCase) ? Placeholder(typeof(Material), name) : new TextAsset(bytes, name);
            return type.IsInstanceOfType(asset) ? asset : Placeholder(type, name);
        }

        /// <summary>Art that no file stands for: a blank object of the asked type, named after the path.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (!IsArt(type))
                return null;
            Object art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            return art;
        }

        static bool IsArt(Type type)
        {
            return type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Material) || type == typeof(Shader)
                || type == typeof(AudioClip) || type == typeof(Mesh) || type.Name == "AudioMixerGroup";
        }
    }

    /// <summary>Reads the plain prefab format into a GameObject tree that is not in the world (an asset).</summary>
    public static class PrefabReader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static GameObject Read(string text, string name)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            List<KeyValuePair<Component, string>> assignments = new List<KeyValuePair<Component, string>>();
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0)
                    line = line.Substring(0, hash);
                if (line.Trim().Length == 0)
                    continue;
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                string[] parts = line.Trim().Split(new[] { ':' }, 2);
                GameObject go = new GameObject(parts[0].Trim(), typeof(Transform));
                if (parts.Length > 1)
                {
                    List<Component> listed = new List<Component>();
                    foreach (System.Text.RegularExpressions.Match m in s_Component.Matches(parts[1]))
                    {
                        Type t = FindComponentType(m.Groups[1].Value);
                        if (t == null)
                            throw new Exception("prefab " + name + ": unknown component " + m.Groups[1].Value);
                        // one that an earlier one's [RequireComponent] added is that one, as in Unity
                        Component c = go.m_Components.Find(x => x.GetType() == t && !listed.Contains(x)) ?? go.AddComponentSilently(t);
                        listed.Add(c);
                        if (m.Groups[2].Success)
                            assignments.Add(new KeyValuePair<Component, string>(c, m.Groups[2].Value));
                    }
                }
                if (depth == 0)
                {
                    root = go;
                    stack.Clear();
                }
                else
                {
                    go.transform.SetParent(stack[depth - 1].transform, false);
                }
                if (stack.Count > depth)
                    stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
            }
            foreach (var a in assignments)
                foreach (string assignment in a.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    Assign(root, a.Key, assignment, name);
            return root;
        }

        static readonly System.Text.RegularExpressions.Regex s_Component = new System.Text.RegularExpressions.Regex(@"(\w+)\s*(?:\(([^)]*)\))?");

        /// <summary>
        /// A serialized field set in the prefab, "field=value": an object of the prefab by path from the root ("." is the
        /// object itself) for GameObject and component fields, an asset name for art ("a|b" for an array), else a number,
        /// bool or text.
        /// </summary>
        static void Assign(GameObject root, Component c, string assignment, string prefab)
        {
            string[] kv = assignment.Split(new[] { '=' }, 2);
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            System.Reflection.FieldInfo field = null;
            System.Reflection.PropertyInfo property = null;
            for (Type t = c.GetType(); t != null && field == null && property == null; t = t.BaseType)
            {
                field = t.GetField(kv[0], flags | System.Reflection.BindingFlags.DeclaredOnly);
                property = field == null ? t.GetProperty(kv[0], flags | System.Reflection.BindingFlags.DeclaredOnly) : null;
            }
            Type type = field != null ? field.FieldType : property != null ? property.PropertyType : null;
            if (type == null || kv.Length < 2)
                throw new Exception("prefab " + prefab + ": can't set " + assignment + " on " + c.GetType().Name);
            object value = Value(root, c.gameObject, type, kv[1]);
            if (field != null)
                field.SetValue(c, value);
            else
                property.SetValue(c, value);
        }

        static object Value(GameObject root, GameObject self, Type type, string text)
        {
            if (type.IsArray)
            {
                string[] items = text.Split('|');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; ++i)
                    array.SetValue(Value(root, self, type.GetElementType(), items[i]), i);
                return array;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Transform target = text == "." ? self.transform : root.transform.Find(text);
                if (target == null)
                    return null;
                return type == typeof(GameObject) ? (object)target.gameObject : target.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
                return Resources.Load(text, type);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static Type FindComponentType(string simpleName)
        {
            Type found;
            lock (s_Types)
            {
                if (s_Types.TryGetValue(simpleName, out found))
                    return found;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                    {
                        if (t != null && t.Name == simpleName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                        {
                            found = t;
                            break;
                        }
                    }
                    if (found != null)
                        break;
                }
                s_Types[simpleName] = found;
            }
            return found;
        }
    }
}
