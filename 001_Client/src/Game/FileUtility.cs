using System.IO;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 文件读写：可写目录（persistentDataPath）与随包目录（streamingAssetsPath）
    /// </summary>
    public static class FileUtility
    {
        public static string GetPersistentDataPath(bool bUrl)
        {
            return bUrl ? "file://" + Application.persistentDataPath : Application.persistentDataPath;
        }

        public static string GetStreamingAssetsPath(bool bUrl)
        {
            return bUrl ? "file://" + Application.streamingAssetsPath : Application.streamingAssetsPath;
        }

        public static bool GetFileExistInPersistentDataPath(string subPath)
        {
            return File.Exists(Path.Combine(GetPersistentDataPath(false), subPath));
        }

        public static bool GetFileExistInStreamingAssetsPath(string subPath)
        {
            return File.Exists(Path.Combine(GetStreamingAssetsPath(false), subPath));
        }

        public static string ReadFileTextFromPersistentDataPath(string subPath)
        {
            return File.ReadAllText(Path.Combine(GetPersistentDataPath(false), subPath));
        }

        public static void WriteFileTextToPersistentDataPath(string subPath, string text)
        {
            string path = Path.Combine(GetPersistentDataPath(false), subPath);
            // Creates any missing folders first, because File.WriteAllText does not; for the
            // sub-path cfg/a.txt the cfg folder is made.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public static string ReadTextFromStreamingAssetPath(string subPath)
        {
            return File.ReadAllText(Path.Combine(GetStreamingAssetsPath(false), subPath));
        }

        /// <summary>
        /// 资源文件：先找可写目录（更新下载的），再找随包目录
        /// </summary>
        public static string GetAssetsPath(string subPath)
        {
            // The streaming assets path is returned without an existence check, so a path comes
            // back either way.
            return GetFileExistInPersistentDataPath(subPath) ? Path.Combine(GetPersistentDataPath(false), subPath)
                : Path.Combine(GetStreamingAssetsPath(false), subPath);
        }

        public static byte[] ReadBytesFromAssetsPath(string subPath)
        {
            string path = GetAssetsPath(subPath);
            // Returns null instead of throwing when the file is in neither folder.
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static AssetBundle ReadBundleFromAssetsPath(string subPath)
        {
            return AssetBundle.LoadFromFile(GetAssetsPath(subPath));
        }
    }

    /// <summary>
    /// 调试开关
    /// </summary>
    public class DebugParams
    {
        public static DebugParams Inst = new DebugParams();

        public bool EnableDebugMove = false;
        public bool EnableProfilerSample = false;
        public bool BlackFogUsingImage = false;
        public float BlackFogDefaultValue = 0f;
        public float BlackFogTransit = 0f;
    }

    public class LogManager
    {
        public static LogManager Instance = new LogManager();

        public void LogError(string message)
        {
            // Forwards to Global.Log.Error; LogManager keeps no state of its own.
            Global.Log.Error(message);
        }
    }
}
