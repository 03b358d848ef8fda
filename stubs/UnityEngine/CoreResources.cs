// Stand-in for the Unity engine: Resources (what the host registered; blank art; text files under Resources/) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_Text = "";

        public TextAsset() { }
        public TextAsset(string text) { m_Text = text ?? ""; }

        public string text { get { return m_Text; } }

        public override string ToString() { return m_Text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string root;

        // The host's prefabs and assets; a GameObject registered here becomes an asset (not live).
        public static void Register(string path, Object asset)
        {
            registry[path] = asset;
            if (asset is GameObject go) Engine.MakeAsset(go);
        }

        internal static void Clear()
        {
            registry.Clear();
            root = null;
        }

        public static Object Load(string path)
        {
            Object o;
            if (registry.TryGetValue(path, out o)) return o;
            // An unregistered path is tried only as a text file, so this untyped overload never
            // makes the blank sprite, texture or material that the typed overload makes.
            return LoadText(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (registry.TryGetValue(path, out o))
            {
                if (systemTypeInstance.IsInstanceOfType(o)) return o;
                if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
                return null;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset t = LoadText(path);
                if (t != null || systemTypeInstance == typeof(TextAsset)) return t;
            }
            // Any path asked for as a sprite, texture or material gives a new blank object named
            // after the last path part, cached under that path, even with no such file, whereas
            // Unity returns null for a path with no asset.
            if (typeof(Sprite).IsAssignableFrom(systemTypeInstance) || typeof(Texture).IsAssignableFrom(systemTypeInstance) || typeof(Material).IsAssignableFrom(systemTypeInstance))
            {
                o = Engine.MakeBlank(systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance, Path.GetFileName(path));
                registry[path] = o;
                return o;
            }
            return null;
        }

        // Text files under <repo>/Resources (the first folder holding Resources/ above the program or the working directory), or env GAME_RESOURCES_PATH.
        static TextAsset LoadText(string path)
        {
            string dir = ResourcesRoot();
            if (dir == null) return null;
            foreach (string ext in new[] { ".txt", ".json", ".xml", ".bytes", ".csv" })
            {
                string file = Path.Combine(dir, path + ext);
                if (File.Exists(file))
                {
                    TextAsset t = new TextAsset(File.ReadAllText(file));
                    t.name = Path.GetFileName(path);
                    return t;
                }
            }
            return null;
        }

        static string ResourcesRoot()
        {
            if (root != null) return root;
            string env = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
            if (!string.IsNullOrEmpty(env)) return root = env;
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "Resources");
                    if (Directory.Exists(candidate)) return root = candidate;
                }
            }
            return null;
        }
    }
}
