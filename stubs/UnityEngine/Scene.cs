// Plain stand-in for the Unity engine: scenes, built in code by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return name != null; } }

        public GameObject[] GetRootGameObjects()
        {
            // Unlike Unity, which returns the roots of the scene it is called on, this stub
            // ignores the Scene value and lists every loaded root object that is not kept on load.
            return Engine.objects.Where(go => go.transform.parent == null && !go.keptOnLoad && !go.assetRoot).ToArray();
        }
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        static Scene active;
        static string pending;
        static AsyncOperation pendingOperation;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { Request(sceneName, null); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(Builders.Keys.ElementAt(sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Request(sceneName, operation);
            return operation;
        }

        static void Request(string sceneName, AsyncOperation operation)
        {
            if (!Builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = sceneName;
            pendingOperation = operation;
            // Outside a frame the stub builds the scene before LoadScene returns, while Unity
            // always finishes LoadScene on the next frame.
            if (!Engine.inFrame)
                LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            string key = Builders.Keys.First(k => string.Equals(k, pending, StringComparison.OrdinalIgnoreCase));
            AsyncOperation operation = pendingOperation;
            pending = null;
            pendingOperation = null;
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList())
                Object.DestroyImmediate(go);
            active = new Scene { name = key, buildIndex = Builders.Keys.ToList().IndexOf(key) };
            Engine.building++;
            try
            {
                Builders[key]();
            }
            finally
            {
                Engine.building--;
            }
            Engine.RefreshAll();
            operation?.Finish();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default(Scene);
            pending = null;
            pendingOperation = null;
        }
    }
}
