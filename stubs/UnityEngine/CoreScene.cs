// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes the host registers as build code).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly int m_BuildIndex;
        readonly string m_Name;

        internal Scene(int buildIndex, string name)
        {
            m_BuildIndex = buildIndex;
            m_Name = name;
        }

        public int buildIndex { get { return m_Name != null ? m_BuildIndex : -1; } }
        public string name { get { return m_Name; } }
        public bool isLoaded { get { return m_Name != null; } }
        public bool IsValid() { return m_Name != null; }
    }

    public static class SceneManager
    {
        internal class SceneEntry
        {
            public int buildIndex;
            public string name;
            public Action build;
        }

        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        internal static Scene activeScene;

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
            activeScene = default(Scene);
        }

        public static int sceneCountInBuildSettings { get { return scenes.Count; } }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        // Takes effect at the end of the current frame (at once when called between frames).
        public static void LoadScene(int sceneBuildIndex)
        {
            Load(Find(sceneBuildIndex, null), sceneBuildIndex.ToString());
        }

        public static void LoadScene(string sceneName)
        {
            Load(Find(-1, sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            LoadScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName);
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
