// Stand-in for Unity's assets: Resources reads the game data under data/ (one JSON file an asset, fields
// named as in the class); art and prefabs that have no file are blank placeholders. A scene's own data, where
// the game needs it, is under data/Scenes/<scene>/<root object>/<component>.json. Host is what the host
// program sets and reads: the data and save folders, and the screen's texts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>What the host program (start/) and the tests set and read of the stand-in.</summary>
    public static class Host
    {
        static string dataFolder = "data";
        public static string DataFolder { get => dataFolder; set { dataFolder = value; AssetStore.Clear(); } }
        public static string SaveFolder { get; set; } = Path.Combine(Path.GetTempPath(), "chemist-save");
        public static bool QuitRequested { get; set; }

        /// <summary>Ends every object, scene, timer and pending load: a clean engine for the next run. The game's
        /// scripts start the next run with their static fields as a fresh player has them.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.live.Where(g => g.transform.parent == null).ToArray()) Object.DestroyNow(go);
            SceneManagement.SceneManager.Reset();
            PlayerLoop.Reset();
            PlayerPrefs.Reload();
            Time.timeScale = 1f;
            QuitRequested = false;
            Resetting?.Invoke();
            ResetScriptStatics();
        }

        /// <summary>Raised by Reset, for the package stand-ins that keep what the game gave them until the next run.</summary>
        internal static event Action Resetting;

        /// <summary>Unity starts each play with the scripts' static fields fresh (a domain reload): in the assemblies that
        /// hold scripts, every static field goes back to its initial value (the type's static initializer runs again).</summary>
        static void ResetScriptStatics()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm == typeof(Object).Assembly || asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                if (!types.Any(t => t.IsSubclassOf(typeof(MonoBehaviour)) || t.IsSubclassOf(typeof(ScriptableObject)))) continue;
                foreach (var t in types.Where(t => !t.ContainsGenericParameters))
                {
                    // The runtime's own first run of the initializer comes first, so that it doesn't run again later.
                    if (t.TypeInitializer != null) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsPointer && !f.FieldType.IsByRefLike)
                            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    if (t.TypeInitializer == null) continue;
                    if (!initializers.TryGetValue(t, out var rerun))
                    {
                        var dm = new System.Reflection.Emit.DynamicMethod("Reinitialize", null, Type.EmptyTypes, t.Module, true);
                        var il = dm.GetILGenerator();
                        il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
                        il.Emit(System.Reflection.Emit.OpCodes.Ret);
                        initializers[t] = rerun = (Action)dm.CreateDelegate(typeof(Action));
                    }
                    try { rerun(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
        static readonly Dictionary<Type, Action> initializers = new Dictionary<Type, Action>();

        /// <summary>The screen as text: what the active text objects show (a fully transparent one shows nothing), one a line, in hierarchy order.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in GameObject.live.Where(g => g.transform.parent == null).ToArray())
                foreach (var go in root.Descendants())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (var c in go.components)
                        if (c is IScreenText t && !(c is Behaviour b && !b.enabled) && !(c is UI.Graphic g && g.color.a <= 0f)
                            && !string.IsNullOrWhiteSpace(t.ScreenText))
                            sb.AppendLine("[" + go.name + "] " + t.ScreenText.Trim());
                }
            return sb.ToString();
        }
    }

    /// <summary>A component that shows text on the screen.</summary>
    internal interface IScreenText { string ScreenText { get; } }

    /// <summary>The assets under data/: each file is read once, and the same path gives the same object.</summary>
    internal static class AssetStore
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Clear() { lock (cache) cache.Clear(); }
        static string Normalize(string path) => path.Replace('\\', '/').Trim('/');
        static string FileFor(string path)
        {
            var f = Path.Combine(Host.DataFolder, Normalize(path) + ".json");
            return File.Exists(f) ? f : null;
        }

        internal static Object ById(int id)
            => cache.Values.FirstOrDefault(o => o && o.GetInstanceID() == id)
               ?? GameObject.live.SelectMany(g => g.components.Cast<Object>().Prepend(g)).FirstOrDefault(o => o.GetInstanceID() == id);

        /// <summary>The asset at a path, of a type: read from its file, else a blank placeholder for art and prefabs.</summary>
        internal static Object Load(Type type, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = Normalize(path);
            lock (cache)
                if (cache.TryGetValue(key, out var hit) && hit && (type.IsInstanceOfType(hit) || hit is GameObject))
                    return Cast(hit, type);
            var file = FileFor(key);
            Object asset = file != null ? Read(file, type, key) : Placeholder(type, key);
            if (asset != null) lock (cache) cache[key] = asset;
            return Cast(asset, type);
        }

        static Object Cast(Object asset, Type type)
        {
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>A scene's data: what data/Scenes/&lt;scene&gt;/&lt;root object&gt;/&lt;component&gt;.json sets on the components of its root objects.</summary>
        internal static void ReadScene(SceneManagement.Scene scene)
        {
            foreach (var root in scene.GetRootGameObjects())
                foreach (var c in root.components.ToList())
                {
                    var file = FileFor("Scenes/" + scene.name + "/" + root.name + "/" + c.GetType().Name);
                    if (file != null) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), c);
                }
        }

        /// <summary>Every asset in a folder under data/ (and its subfolders) that is of the type.</summary>
        internal static List<string> Paths(string folder, Type type)
        {
            var dir = Path.Combine(Host.DataFolder, Normalize(folder));
            if (!Directory.Exists(dir)) return FileFor(folder) != null ? new List<string> { Normalize(folder) } : new List<string>();
            return Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.GetRelativePath(Host.DataFolder, f).Replace('\\', '/'))
                .Select(f => f.Substring(0, f.Length - 5))
                .Where(p => type == null || Load(type, p) != null).ToList();
        }

        static Object Read(string file, Type type, string key)
        {
            string json = File.ReadAllText(file);
            var t = TypeOf(json) ?? type;
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                var prefab = new GameObject(Path.GetFileName(key), true);
                bool outer = SceneManagement.SceneManager.buildingAsset;
                SceneManagement.SceneManager.buildingAsset = true;
                try
                {
                    if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform))
                    {
                        var c = prefab.AddComponent(t);
                        JsonUtility.FromJsonOverwrite(json, c);
                    }
                    Placeholders.FillAll(new[] { prefab });
                }
                finally { SceneManagement.SceneManager.buildingAsset = outer; }
                return prefab;
            }
            if (!type.IsAssignableFrom(t) || t.IsAbstract) return null;
            var asset = (Object)Serialized.New(t);
            lock (cache) cache[key] = asset; // assets may refer to each other in a circle
            JsonUtility.FromJsonOverwrite(json, asset);
            asset.name = Path.GetFileName(key);
            Placeholders.FillAsset(asset);
            if (asset is ScriptableObject) { Lifecycle.Call(asset, "Awake"); Lifecycle.Call(asset, "OnEnable"); }
            return asset;
        }

        /// <summary>The class named by a file's "$type", when it names one.</summary>
        internal static Type TypeOf(string json)
        {
            using var doc = System.Text.Json.JsonDocument.Parse(json, new System.Text.Json.JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = System.Text.Json.JsonCommentHandling.Skip });
            var root = doc.RootElement;
            return root.ValueKind == System.Text.Json.JsonValueKind.Object && root.TryGetProperty("$type", out var n) ? TypeNamed(n.GetString()) : null;
        }

        internal static Type TypeNamed(string name)
            => AppDomain.CurrentDomain.GetAssemblies().Select(asm => asm.GetType(name)).FirstOrDefault(x => x != null);

        static Object Placeholder(Type type, string key)
        {
            string name = Path.GetFileName(key);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = new GameObject(name, true);
                if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)) prefab.AddComponent(type);
                Placeholders.FillAll(new[] { prefab });
                return prefab;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object)) return null;
            return Placeholders.Blank(type, name);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => AssetStore.Load(typeof(Object), path);
        public static T Load<T>(string path) where T : Object => (T)AssetStore.Load(typeof(T), path);
        public static Object Load(string path, Type systemTypeInstance) => AssetStore.Load(systemTypeInstance, path);
        public static T[] LoadAll<T>(string path) where T : Object
            => AssetStore.Paths(path, typeof(T)).Select(p => (T)AssetStore.Load(typeof(T), p)).ToArray();
        public static Object[] LoadAll(string path, Type systemTypeInstance)
            => AssetStore.Paths(path, systemTypeInstance).Select(p => AssetStore.Load(systemTypeInstance, p)).ToArray();
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    /// <summary>A texture whose pixels are kept in memory.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            this.width = Math.Max(1, width); this.height = Math.Max(1, height);
            pixels = Enumerable.Repeat(Color.white, this.width * this.height).ToArray();
        }
        internal Texture2D() : this(1, 1) { }
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) { if (colors.Length == pixels.Length) pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(1, 1);
        public Rect rect { get; private set; } = new Rect(0, 0, 1, 1);
        public Vector2 pivot { get; private set; } = new Vector2(0.5f, 0.5f);
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// <summary>A material keeps the values set on it by name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { if (source != null) { values = new Dictionary<string, object>(source.values); shader = source.shader; name = source.name; } }
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => values[name] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public Vector4 GetVector(string name) => values.TryGetValue(name, out var v) && v is Vector4 c ? c : Vector4.zero;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? v as Texture : null;
        public bool HasProperty(string name) => values.ContainsKey(name);
    }
}

namespace UnityEngine.U2D
{
    /// <summary>A sprite atlas: the sprites that its data file names.</summary>
    public class SpriteAtlas : Object
    {
        [SerializeField] List<Sprite> sprites = new List<Sprite>();
        public int spriteCount => sprites.Count;
        public int GetSprites(Sprite[] result)
        {
            int n = Math.Min(result.Length, sprites.Count);
            for (int i = 0; i < n; i++) { result[i] = Object.Instantiate(sprites[i]); result[i].name = sprites[i].name + "(Clone)"; }
            return n;
        }
        public Sprite GetSprite(string name)
        {
            var s = sprites.FirstOrDefault(x => x != null && x.name == name);
            if (s == null) return null;
            var copy = Object.Instantiate(s);
            copy.name = s.name + "(Clone)";
            return copy;
        }
    }
}
