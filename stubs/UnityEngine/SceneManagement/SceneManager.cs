// Stand-in for UnityEngine.SceneManagement: scenes are builders registered by name (the host
// registers them); loading destroys the current scene's objects and runs the builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => name != null;
        public bool IsValid() { return name != null; }
        public GameObject[] GetRootGameObjects() { return SceneRegistry.RootObjects().ToArray(); }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => builders.Count;

        /// <summary>Registers a scene's builder; scenes get build indexes in registration order.</summary>
        public static void RegisterScene(string name, Action build) { builders.Add(new KeyValuePair<string, Action>(name, build)); }

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Both LoadScene overloads load at once and ignore mode, so Additive also destroys the
        /// current scene's objects. Unity keeps those objects for an Additive load and finishes
        /// LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Load(IndexOf(sceneName)); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Load(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Async(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { return Async(sceneBuildIndex); }

        static int IndexOf(string name)
        {
            int i = builders.FindIndex(b => b.Key == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        static AsyncOperation Async(int index)
        {
            var op = new SceneLoadOperation(index);
            Scheduler.asyncOperations.Add(op);
            return op;
        }

        internal static void Load(int index)
        {
            foreach (GameObject root in SceneRegistry.RootObjects())
                if (!root.dontDestroyOnLoad) Object.DestroyImmediate(root);
            active = new Scene { name = builders[index].Key, buildIndex = index };
            builders[index].Value();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        /// <summary>Loads over a few frames; held at 0.9 until activation is allowed, as Unity does.</summary>
        class SceneLoadOperation : AsyncOperation
        {
            readonly int index;
            public SceneLoadOperation(int index) { this.index = index; }

            internal override void Tick()
            {
                if (progress < 0.9f) { progress = Mathf.Min(0.9f, progress + 0.3f); return; }
                if (!allowSceneActivation) return;
                Load(index);
                Complete();
            }
        }
    }
}
