// Part of the stand-in for the Unity engine: loads assets from <Application.dataPath>/Resources by
// extension (.prefab placeholders, text, images, sounds, animator controllers, materials) and keeps
// each loaded asset, so the same path gives the same object.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        static string Root
        {
            // Only this folder is searched; Unity draws on every folder named Resources in the
            // project.
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string file in Candidates(path))
            {
                Type type = AssetType(file);
                if (type != null && systemTypeInstance.IsAssignableFrom(type))
                {
                    return LoadFile(file);
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Every asset of type T in the folder and its subfolders, in path order.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> assets = new List<T>();
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
            {
                return assets.ToArray();
            }
            string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                Type type = AssetType(file);
                if (type != null && typeof(T).IsAssignableFrom(type))
                {
                    assets.Add((T)LoadFile(file));
                }
            }
            return assets.ToArray();
        }

        public static ResourceRequest LoadAsync(string path)
        {
            // The asset is loaded before the request is returned; Unity loads it over later
            // frames.
            return new ResourceRequest(Load(path));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(Load(path, type));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded and s_Loaded keeps every asset; Unity frees assets nothing
            // refers to.
            return new AsyncOperation();
        }

        // The files whose name without extension is the last part of the path.
        static IEnumerable<string> Candidates(string path)
        {
            string full = Path.Combine(Root, path);
            string folder = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(folder))
            {
                yield break;
            }
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(file), name, StringComparison.OrdinalIgnoreCase))
                {
                    yield return file;
                }
            }
        }

        static Type AssetType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab":
                    return typeof(GameObject);
                case "":
                case ".txt":
                case ".xml":
                case ".csv":
                case ".json":
                case ".bytes":
                case ".html":
                case ".htm":
                case ".yaml":
                    return typeof(TextAsset);
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".tga":
                    return typeof(Texture2D);
                case ".wav":
                case ".ogg":
                case ".mp3":
                case ".aif":
                    return typeof(AudioClip);
                case ".controller":
                    return typeof(RuntimeAnimatorController);
                case ".mat":
                    return typeof(Material);
                default:
                    return null;
            }
        }

        static Object LoadFile(string file)
        {
            Object asset;
            lock (s_Loaded)
            {
                if (s_Loaded.TryGetValue(file, out asset) && asset != null)
                {
                    return asset;
                }
            }
            string name = Path.GetFileNameWithoutExtension(file);
            Type type = AssetType(file);
            if (type == typeof(GameObject))
            {
                asset = PrefabLoader.Load(file);
            }
            else if (type == typeof(TextAsset))
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else if (type == typeof(Texture2D))
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(File.ReadAllBytes(file));
                asset = texture;
            }
            else if (type == typeof(AudioClip))
            {
                // The file is not read, so the clip holds no sound, unlike Unity's.
                asset = new AudioClip();
            }
            else if (type == typeof(RuntimeAnimatorController))
            {
                asset = new RuntimeAnimatorController();
            }
            else
            {
                // The .mat file is not read: the material only gets the Standard shader, not its
                // saved settings as in Unity.
                asset = new Material(Shader.Find("Standard"));
            }
            asset.name = name;
            lock (s_Loaded)
            {
                s_Loaded[file] = asset;
            }
            return asset;
        }
    }
}
