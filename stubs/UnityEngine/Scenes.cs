// Stand-in for Unity's scene management: a scene is built from what the host registered for its name
// (its root objects and their components); loading it wakes them and raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;
        internal string sceneName;
        public string name => sceneName;
        /// <summary>
        /// The index is the scene's place in the order its name was registered, or -1 for a name
        /// never registered; Unity takes it from the build settings.
        /// </summary>
        public int buildIndex => SceneManager.registered.Keys.ToList().IndexOf(sceneName);
        public bool isLoaded { get { int h = handle; return h != 0 && SceneManager.loaded.Any(s => s.handle == h); } }
        public bool IsValid() => handle != 0;
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return GameObject.live.Where(g => g.transform.parent == null && g.sceneRef.handle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> registered = new Dictionary<string, Action>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        internal static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        internal static Scene dontDestroyScene = new Scene { handle = -1, sceneName = "DontDestroyOnLoad" };
        static Scene active;
        static int nextHandle = 1;
        internal static bool buildingScene;
        internal static bool buildingAsset;
        internal static Scene sceneForNewObjects => active.handle != 0 ? active : EnsureDefault();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        static Scene EnsureDefault()
        {
            active = new Scene { handle = nextHandle++, sceneName = "" };
            loaded.Add(active);
            return active;
        }

        internal static void Reset()
        {
            loaded.Clear(); pending.Clear(); pendingAwake.Clear();
            active = default;
            buildingScene = buildingAsset = false;
        }

        /// <summary>The host names a scene and what builds its root objects.</summary>
        public static void Register(string sceneName, Action build) => registered[sceneName] = build;

        public static Scene GetActiveScene() => sceneForNewObjects;
        public static int sceneCount => loaded.Count;
        public static Scene GetSceneByName(string name) => loaded.FirstOrDefault(s => s.name == name);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add((sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add((sceneName, mode, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // The scene is unloaded and the operation completed before this returns; Unity unloads
            // over later frames.
            var op = new AsyncOperation();
            var s = GetSceneByName(sceneName);
            if (s.IsValid()) Unload(s);
            op.Complete();
            return op;
        }

        internal static void RunPendingLoads()
        {
            var now = pending.ToList();
            pending.Clear();
            foreach (var (name, mode, op) in now)
            {
                var scene = Load(name, mode);
                op?.Complete();
            }
        }

        static void Unload(Scene s)
        {
            foreach (var go in s.GetRootGameObjects()) Object.DestroyNow(go);
            loaded.Remove(s);
            sceneUnloaded?.Invoke(s);
        }

        /// <summary>Builds the registered scene now: its objects are made, filled with placeholders, woken, then sceneLoaded is raised.</summary>
        internal static Scene Load(string name, LoadSceneMode mode)
        {
            if (!registered.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return default;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var s in loaded.ToList()) Unload(s);
            var scene = new Scene { handle = nextHandle++, sceneName = name };
            loaded.Add(scene);
            var previous = active;
            active = scene;
            buildingScene = true;
            try
            {
                build();
                AssetStore.ReadScene(scene);
                Placeholders.FillAll(scene.GetRootGameObjects());
            }
            finally { buildingScene = false; }
            if (mode == LoadSceneMode.Additive && previous.handle != 0 && loaded.Contains(previous)) active = previous;
            Time.timeSinceLevelLoad = 0f;
            var wake = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var c in wake)
                if (!c.destroyed && c.owner != null && c.owner.activeInHierarchy) c.OnActiveChanged(true);
            sceneLoaded?.Invoke(scene, mode);
            return scene;
        }
    }
}
