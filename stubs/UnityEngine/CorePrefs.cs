// Stand-in for the Unity engine: PlayerPrefs, real key-value storage in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Every access takes this lock, so PlayerPrefs can be called from any thread here, while
        /// Unity allows PlayerPrefs calls only on the main thread.
        /// </summary>
        static readonly object gate = new object();
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                string path = FilePath;
                if (!File.Exists(path)) return values;
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                    {
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        {
                            JsonElement v = p.Value.GetProperty("v");
                            switch (p.Value.GetProperty("t").GetString())
                            {
                                case "i": values[p.Name] = v.GetInt32(); break;
                                case "f": values[p.Name] = v.GetSingle(); break;
                                default: values[p.Name] = v.GetString(); break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message);
                }
                return values;
            }
        }

        internal static void Reload()
        {
            lock (gate) values = null;
        }

        public static void SetInt(string key, int value) { lock (gate) Values[key] = value; }
        public static void SetString(string key, string value) { lock (gate) Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            lock (gate) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (gate) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }

        public static void Save()
        {
            lock (gate)
            {
                Dictionary<string, object> file = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    file[kv.Key] = new Dictionary<string, object> { { "t", t }, { "v", kv.Value } };
                }
                string path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(file));
            }
        }
    }
}
