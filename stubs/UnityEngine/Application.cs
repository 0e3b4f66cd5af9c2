// Part of the stand-in for the Unity engine: the application's settings and paths, Quit and OpenURL.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Gives the game its settings and paths from fixed values, environment variables and folders
    /// found up from the working directory, hands Quit to the frame loop and passes each Debug
    /// message to logMessageReceived listeners.
    /// </summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string s_DataPath;
        static string s_PersistentDataPath;

        // Every Debug message, as in Unity (tests may listen).
        public static event LogCallback logMessageReceived;

        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Always LinuxPlayer, whatever machine runs it, unlike Unity, which reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string bundleIdentifier { get; set; } = "com.example.racegame";
        public static int targetFrameRate { get; set; } = -1;

        // The last address given to OpenURL.
        public static string LastOpenedURL { get; private set; }

        // <repo>/Assets: the nearest folder holding "Assets" up from the current directory or the app's
        // directory; UNITY_DATA_PATH overrides it.
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    s_DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                    if (string.IsNullOrEmpty(s_DataPath))
                    {
                        s_DataPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory)
                            ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
                    }
                    s_DataPath = s_DataPath.Replace('\\', '/').TrimEnd('/');
                }
                return s_DataPath;
            }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        // A writable folder: UNITY_PERSISTENT_DATA_PATH, else <temp>/RaceGamePersistent.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    s_PersistentDataPath = string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "RaceGamePersistent") : path;
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        public static void SetPersistentDataPath(string path)
        {
            s_PersistentDataPath = path;
        }

        static string FindAssets(string start)
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string assets = Path.Combine(dir.FullName, "Assets");
                if (Directory.Exists(assets))
                {
                    return assets;
                }
            }
            return null;
        }

        // The loop ends after the current frame; scripts get OnApplicationQuit.
        public static void Quit()
        {
            EngineLoop.RequestQuit();
        }

        public static void OpenURL(string url)
        {
            // Only records and logs the address; unlike Unity, nothing opens it.
            LastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logMessageReceived;
            if (callback != null)
            {
                callback(condition, stackTrace, type);
            }
        }
    }
}
