// Part of the stand-in for the Unity engine: preferences kept as JSON in PlayerPrefs.json under
// Application.persistentDataPath, written on each change and read again when that folder changes.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        static readonly object s_Lock = new object();
        static Store s_Store;
        static string s_Folder;

        static string FilePath
        {
            get { return Path.Combine(s_Folder, "PlayerPrefs.json"); }
        }

        static Store Current
        {
            get
            {
                string folder = Application.persistentDataPath;
                if (s_Store == null || folder != s_Folder)
                {
                    s_Folder = folder;
                    s_Store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : null;
                    if (s_Store == null)
                    {
                        s_Store = new Store();
                    }
                }
                return s_Store;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (s_Lock)
            {
                Delete(key);
                Current.Ints[key] = value;
                // Unity keeps preference changes in memory and writes them to disk on quit or on
                // an explicit Save. This stub instead rewrites the whole JSON file on every SetInt
                // and SetFloat, so a change is already on disk before Save is ever called.
                Save();
            }
        }

        public static void SetFloat(string key, float value)
        {
            lock (s_Lock)
            {
                Delete(key);
                Current.Floats[key] = value;
                Save();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (s_Lock)
            {
                int value;
                return Current.Ints.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            lock (s_Lock)
            {
                float value;
                return Current.Floats.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            lock (s_Lock)
            {
                string value;
                return Current.Strings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Store store = Current;
                Directory.CreateDirectory(s_Folder);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
            }
        }

        static void Delete(string key)
        {
            Store store = Current;
            store.Ints.Remove(key);
            store.Floats.Remove(key);
            store.Strings.Remove(key);
        }
    }
}
