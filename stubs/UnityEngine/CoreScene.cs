// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes the host registers as build code).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal class SceneEntry
        {
            public int buildIndex;
            public string name;
            public Action build;
        }

        static readonly List<SceneEntry> scenes = new List<SceneEntry>();

        // The host's scene: build() creates its objects (they get Awake after build returns, as a loaded scene).
        public static void Register(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(s => s.buildIndex == buildIndex);
            scenes.Add(new SceneEntry { buildIndex = buildIndex, name = name, build = build });
        }

        internal static SceneEntry Find(int index, string name)
        {
            foreach (SceneEntry s in scenes)
                if (name != null ? s.name == name : s.buildIndex == index) return s;
            return null;
        }

        internal static void Clear()
        {
            scenes.Clear();
        }

        // Takes effect at the end of the current frame (at once when called between frames).
        public static void LoadScene(int sceneBuildIndex)
        {
            Load(Find(sceneBuildIndex, null), sceneBuildIndex.ToString());
        }

        static void Load(SceneEntry s, string what)
        {
            if (s == null)
            {
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.RequestScene(s);
        }
    }
}
