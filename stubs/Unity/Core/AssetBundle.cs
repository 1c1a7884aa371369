// Stand-in for Unity's UnityEngine.AssetBundle and WWW. A bundle file is a zip archive of the same files that
// Resources/ holds (prefabs in the plain text format, tables, art); its assets load as Resources.Load loads them.
// WWW reads file:// addresses.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path)) : null;
        }

        static AssetBundle LoadFromMemory(byte[] binary, string name)
        {
            AssetBundle bundle = new AssetBundle { name = name };
            using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    MemoryStream ms = new MemoryStream();
                    using (Stream s = entry.Open())
                        s.CopyTo(ms);
                    bundle.m_Files[Path.GetFileName(entry.FullName)] = ms.ToArray();
                }
            }
            return bundle;
        }

        string Find(string name)
        {
            foreach (string file in m_Files.Keys)
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase) || string.Equals(file, name, StringComparison.OrdinalIgnoreCase))
                    return file;
            return null;
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.Name + ":" + name;
            Object obj;
            if (m_Loaded.TryGetValue(key, out obj) && obj != null)
                return obj;
            string file = Find(name);
            // In this stub, a missing name or a wrong type gives Resources.Placeholder, where
            // Unity's LoadAsset returns null.
            if (file == null)
                obj = Resources.Placeholder(type, name);
            else if (file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
                obj = PrefabReader.Read(System.Text.Encoding.UTF8.GetString(m_Files[file]), Path.GetFileNameWithoutExtension(file));
            else
                obj = Resources.Asset(m_Files[file], file, type);
            if (obj != null && !type.IsInstanceOfType(obj))
                obj = Resources.Placeholder(type, name);
            if (obj != null)
                m_Loaded[key] = obj;
            return obj;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Loaded.Values)
                    o.m_Destroyed = true;
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_Path;
        byte[] m_Bytes;

        public WWW(string url)
        {
            this.url = url;
            m_Path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (File.Exists(m_Path))
                m_Bytes = File.ReadAllBytes(m_Path);
            else
                error = "Couldn't open file " + m_Path;
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        /// <summary>
        /// Each read reopens the file as a new bundle instead of using the downloaded bytes as
        /// Unity does.
        /// </summary>
        public AssetBundle assetBundle { get { return AssetBundle.LoadFromFile(m_Path); } }
        public void Dispose() { m_Bytes = null; }
    }
}
