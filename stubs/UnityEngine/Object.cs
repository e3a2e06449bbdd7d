// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject): objects live in memory, a destroyed object compares equal to null,
// Instantiate clones a GameObject with its children and components.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unity's HideFlags also has HideInInspector, DontSaveInEditor, NotEditable, DontSaveInBuild
    /// and DontUnloadUnusedAsset; this stub defines only these four, with the same values Unity
    /// gives them.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int nextId;
        internal readonly int instanceId = System.Threading.Interlocked.Increment(ref nextId);
        internal bool destroyed;
        internal bool destroyQueued;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => instanceId;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t > 0f) { PlayerLoop.After(t, () => Destroy(obj, 0f)); return; }
            if (obj.destroyQueued) return;
            obj.destroyQueued = true;
            PlayerLoop.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// This stub ignores allowDestroyingAssets and destroys an asset like any other object,
        /// whereas Unity refuses to destroy an asset unless the argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj is null || obj.destroyed) return;
            DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go: go.DestroyGameObject(); break;
                case Transform tr: tr.gameObject.DestroyGameObject(); break;
                case Component c: c.gameObject?.RemoveComponent(c); break;
                default: obj.destroyed = true; break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // Unity applies DontDestroyOnLoad only to a root GameObject or a component on one, and
            // only warns for anything lower; this stub instead moves the whole hierarchy of the
            // target's root into the kept scene.
            go.transform.root.gameObject.MoveToScene(SceneManager.dontDestroyScene);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => (T)Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Cloner.Clone(original, parent, true, position, rotation);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
            => Cloner.Clone(original, null, true, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
            => FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type, false).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);
        static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (var go in GameObject.live.ToArray())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        /// <summary>
        /// These list overloads append to whatever the list already holds, unlike Unity's, which
        /// overwrite the list with the results found.
        /// </summary>
        public void GetComponentsInChildren<T>(List<T> results) => results.AddRange(gameObject.GetComponentsInChildren<T>(false));
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => results.AddRange(gameObject.GetComponentsInChildren<T>(includeInactive));
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => gameObject.GetComponentsInParent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        internal virtual void OnActiveChanged(bool active) { }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (enabledSelf == value) return;
                bool wasLive = isActiveAndEnabled;
                enabledSelf = value;
                if (wasLive != isActiveAndEnabled) OnLiveChanged(!wasLive);
            }
        }
        public bool isActiveAndEnabled => enabledSelf && owner != null && owner.activeInHierarchy;
        internal virtual void OnLiveChanged(bool live) { }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>The behaviours that have coroutines running (the loop steps them in the order they were made).</summary>
        internal static readonly HashSet<MonoBehaviour> withCoroutines = new HashSet<MonoBehaviour>();
        static long made;
        internal readonly long serial = made++;
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        /// <summary>The behaviours that the loop may have something to run for: Start before it started, or a per-frame message.</summary>
        internal static readonly List<MonoBehaviour> loopers = new List<MonoBehaviour>();
        readonly (bool start, bool frame) loops;
        internal bool Loops => loops.frame || !started && loops.start;

        protected MonoBehaviour()
        {
            loops = Lifecycle.LoopsOf(GetType());
            if (Loops) loopers.Add(this);
        }

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            withCoroutines.Add(this);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Lifecycle.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            var co = StartCoroutine(routine);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines.ToArray()) if (co.Runs(routine)) co.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var co in coroutines.ToArray()) if (co.methodName == methodName) co.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (var co in coroutines.ToArray()) co.Stop();
        }

        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => PlayerLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);
        public bool IsInvoking() => PlayerLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);

        internal override void OnActiveChanged(bool active)
        {
            if (active)
            {
                if (!awoken) { awoken = true; Lifecycle.Call(this, "Awake"); }
                if (enabled && owner != null && owner.activeInHierarchy && !destroyed) { enabledCalled = true; Lifecycle.Call(this, "OnEnable"); }
            }
            else
            {
                if (enabledCalled) { enabledCalled = false; Lifecycle.Call(this, "OnDisable"); }
                StopAllCoroutines();
            }
        }
        internal override void OnLiveChanged(bool live)
        {
            if (!awoken) return;
            if (live) { enabledCalled = true; Lifecycle.Call(this, "OnEnable"); }
            else if (enabledCalled) { enabledCalled = false; Lifecycle.Call(this, "OnDisable"); }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal Scene sceneRef;
        internal bool isAsset;
        bool activeSelfValue = true;
        string tagValue = "Untagged";
        Transform transformValue;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool rect = false)
        {
            this.name = name;
            isAsset = asset || SceneManager.buildingAsset;
            transformValue = rect ? new RectTransform() : new Transform();
            transformValue.owner = this;
            components.Add(transformValue);
            if (!isAsset)
            {
                sceneRef = SceneManager.sceneForNewObjects;
                live.Add(this);
            }
        }

        public Transform transform => transformValue;
        public GameObject gameObject => this;
        public Scene scene => transform.root.gameObject.sceneRef;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored here, whereas Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value; }
        /// <summary>
        /// This stub only compares strings, so a tag that is not defined gives false silently,
        /// unlike Unity, which logs an error for it.
        /// </summary>
        public bool CompareTag(string tag) => tagValue == tag;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var before = Snapshot();
            activeSelfValue = value;
            Notify(before);
        }

        internal void SetActiveSilently(bool value) => activeSelfValue = value;

        internal List<(Component c, bool active)> Snapshot()
        {
            var list = new List<(Component, bool)>();
            foreach (var go in Descendants())
            {
                bool a = go.activeInHierarchy;
                foreach (var c in go.components.ToArray()) list.Add((c, a));
            }
            return list;
        }
        internal static void Notify(List<(Component c, bool active)> before)
        {
            if (SceneManager.buildingScene) return;
            foreach (var (c, was) in before)
            {
                if (c.destroyed || c.owner == null) continue;
                bool now = c.owner.activeInHierarchy;
                if (now != was) c.OnActiveChanged(now);
            }
        }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (var child in transformValue.children.ToArray())
                foreach (var d in child.gameObject.Descendants()) yield return d;
        }

        internal void MoveToScene(Scene s)
        {
            foreach (var go in Descendants()) go.sceneRef = s;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transformValue;
            if (componentType == typeof(RectTransform))
            {
                if (transformValue is RectTransform) return transformValue;
                var rect = new RectTransform { owner = this };
                transformValue.ReplaceWith(rect);
                transformValue.destroyed = true;
                components[components.IndexOf(transformValue)] = rect;
                transformValue = rect;
                return rect;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
            if (isAsset) return c;
            if (SceneManager.buildingScene) { SceneManager.pendingAwake.Add(c); return c; }
            if (activeInHierarchy) c.OnActiveChanged(true);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledCalled) { mb.enabledCalled = false; Lifecycle.Call(mb, "OnDisable"); }
                mb.StopAllCoroutines();
                if (mb.awoken) Lifecycle.Call(mb, "OnDestroy");
            }
            else if (activeInHierarchy) c.OnActiveChanged(false);
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyGameObject()
        {
            if (destroyed) return;
            var all = Descendants().ToList();
            foreach (var go in all)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledCalled) { mb.enabledCalled = false; Lifecycle.Call(mb, "OnDisable"); }
            foreach (var go in all)
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.awoken) Lifecycle.Call(mb, "OnDestroy"); }
                    else if (go.activeInHierarchy) c.OnActiveChanged(false);
                }
            transformValue.SetParentInternal(null);
            foreach (var go in all)
            {
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                live.Remove(go);
            }
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null && !(component is Object o && !o);
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
            => InChildren(includeInactive).FirstOrDefault(type.IsInstanceOfType);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
            => InChildren(includeInactive).Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => InChildren(includeInactive).OfType<T>().ToArray();
        // The object searched is always searched; below it, an inactive child (and all under it) is left out
        // unless includeInactive, as the game's UIs count on when they look into themselves once hidden.
        IEnumerable<Component> InChildren(bool includeInactive)
        {
            foreach (var c in components) if (!c.destroyed) yield return c;
            foreach (var child in transformValue.children.ToArray())
            {
                if (!includeInactive && !child.gameObject.activeSelf && !isAsset) continue;
                foreach (var c in child.gameObject.InChildren(includeInactive)) yield return c;
            }
        }
        /// <summary>
        /// Unity's GetComponentInParent without includeInactive skips inactive GameObjects, but
        /// this stub walks every parent whatever its active state, and GetComponentsInParent below
        /// does the same.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transformValue; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (var t = transformValue; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        /// <summary>
        /// When no component has the method, Unity's default options log an error about a missing
        /// receiver, but this stub calls nothing and reports nothing.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
            {
                var m = Lifecycle.FindMethod(c.GetType(), methodName);
                if (m != null) m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains('/'))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var go in live.ToArray())
                    if (go.activeInHierarchy && go.transform.parent == null && go.name == parts[0])
                    {
                        var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return live.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }

    /// <summary>Calls the engine's messages (Awake, Start, Update, ...) on scripts, by name, as Unity does.</summary>
    internal static class Lifecycle
    {
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> cache = new ConcurrentDictionary<(Type, string), MethodInfo>();
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> plain = new ConcurrentDictionary<(Type, string), MethodInfo>();
        static readonly ConcurrentDictionary<Type, (bool, bool)> loops = new ConcurrentDictionary<Type, (bool, bool)>();

        internal static MethodInfo FindMethod(Type type, string name) => cache.GetOrAdd((type, name), key =>
        {
            MethodInfo m = null;
            for (var t = key.Item1; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == key.Item2 && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return m;
        });

        // The method of that name that takes no argument, as the loop's messages are called.
        static MethodInfo Plain(Type type, string name)
            => plain.GetOrAdd((type, name), key => FindMethod(key.Item1, key.Item2) is MethodInfo m && m.GetParameters().Length == 0 ? m : null);

        // Whether the loop has a message to call on a script of the type: Start until it has started, then the per-frame ones.
        internal static (bool start, bool frame) LoopsOf(Type type)
            => loops.GetOrAdd(type, t => (Plain(t, "Start") != null,
                Plain(t, "FixedUpdate") != null || Plain(t, "Update") != null || Plain(t, "LateUpdate") != null));

        internal static bool Has(Object target, string name) => Plain(target.GetType(), name) != null;

        internal static void Call(Object target, string name)
        {
            var m = Plain(target.GetType(), name);
            if (m == null) return;
            try
            {
                var result = m.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.destroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }
}
