// Stand-in for Unity's serialization: which fields it keeps, Instantiate's clone of a GameObject with
// its children and components, and the blank placeholders for what scene and prefab data would fill.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    internal static class Serialized
    {
        /// <summary>The references that data left empty on purpose (written null): no placeholder fills them.</summary>
        internal static readonly ConditionalWeakTable<object, HashSet<string>> leftEmpty = new ConditionalWeakTable<object, HashSet<string>>();
        internal static bool LeftEmpty(object target, FieldInfo f) => leftEmpty.TryGetValue(target, out var names) && names.Contains(f.Name);

        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject),
            typeof(Transform), typeof(RectTransform), typeof(GameObject)
        };

        internal static bool IsStandIn(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>The fields that Unity serializes on a type: public or [SerializeField], not static, readonly or [NonSerialized].
        /// The stand-ins' own components keep all their fields, as the engine's native state.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out var f)) return f;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType)
                {
                    var own = new List<FieldInfo>();
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) break;
                    foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsStandIn(t)) { own.Add(fi); continue; }
                        if (fi.IsInitOnly || fi.IsNotSerialized) continue;
                        if (!fi.IsPublic && !fi.IsDefined(typeof(SerializeField), true)) continue;
                        if (!IsSerializableType(fi.FieldType)) continue;
                        own.Add(fi);
                    }
                    list.InsertRange(0, own);
                }
                return cache[type] = list.ToArray();
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (IsSystem(t) && !t.IsArray && !IsList(t)) return false;
            // Nested containers pass this check, such as an array of arrays or, below, a list of
            // lists, though Unity's serializer does not keep them.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (IsList(t)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
        }
        static bool IsSystem(Type t) => t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        internal static bool IsPlainSerializableClass(Type t)
            => t.IsClass && !t.IsAbstract && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
               && !typeof(Delegate).IsAssignableFrom(t) && !IsSystem(t) && t.IsDefined(typeof(SerializableAttribute), false);

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }

    /// <summary>Instantiate: a copy of a GameObject's hierarchy whose references into the original point at the copy.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original is null || !original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (srcGo == null)
            {
                var copy = (Object)Serialized.New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var woken = new List<Component>();
            var root = CloneTree(srcGo, map, woken);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            root.name = srcGo.name + "(Clone)";
            var tr = root.transform;
            if (parent != null)
            {
                tr.SetParentInternal(parent);
                if (worldSpace && !position.HasValue) { tr.position = srcGo.transform.position; tr.rotation = srcGo.transform.rotation; }
            }
            if (position.HasValue) tr.position = position.Value;
            if (rotation.HasValue) tr.rotation = rotation.Value;
            if (root.activeInHierarchy && !SceneManager.buildingScene)
                foreach (var c in woken) if (!c.destroyed && c.owner.activeInHierarchy) c.OnActiveChanged(true);
            if (SceneManager.buildingScene) SceneManager.pendingAwake.AddRange(woken);
            return map[original] as Object;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> woken)
        {
            var go = new GameObject(src.name, false, src.transform is RectTransform);
            go.SetActiveSilently(src.activeSelf);
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform rs && go.transform is RectTransform rd)
            {
                rd.anchorMin = rs.anchorMin; rd.anchorMax = rs.anchorMax; rd.pivot = rs.pivot; rd.sizeDelta = rs.sizeDelta;
            }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Serialized.New(c.GetType());
                copy.owner = go;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                go.components.Add(copy);
                map[c] = copy;
                woken.Add(copy);
            }
            foreach (var child in src.transform.children.ToArray())
            {
                var cc = CloneTree(child.gameObject, map, woken);
                cc.transform.SetParentInternal(go.transform);
            }
            return go;
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            foreach (var f in Serialized.Fields(src.GetType()))
                if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                // A null field in the original stays null in the clone; Unity keeps no null for a
                // [Serializable] class field and gives the clone a new instance instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 10) return v;
            // Through map, two fields that share one plain object still share its single copy in
            // the clone; Unity's serializer gives each such field its own copy.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IDictionary d)
            {
                var copy = (IDictionary)Serialized.New(t);
                map[v] = copy;
                foreach (DictionaryEntry e in d) copy[CloneValue(e.Key, map, depth + 1)] = CloneValue(e.Value, map, depth + 1);
                return copy;
            }
            if (v is IList l && Serialized.IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (var e in l) copy.Add(CloneValue(e, map, depth + 1));
                return copy;
            }
            if (Serialized.IsPlainSerializableClass(t))
            {
                var copy = Serialized.New(t);
                map[v] = copy;
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }

    /// <summary>The blank placeholders that stand for what a scene's or prefab's data would have filled.</summary>
    internal static class Placeholders
    {
        const int MaxDepth = 3;

        /// <summary>Fills the components of the given objects and of the placeholders made for them.</summary>
        internal static void FillAll(IEnumerable<GameObject> roots)
        {
            var scope = roots.ToList();
            var queue = new Queue<(Component c, int depth)>();
            foreach (var root in scope)
                foreach (var go in root.Descendants().ToList())
                    foreach (var c in go.components.ToList()) queue.Enqueue((c, 0));
            while (queue.Count > 0)
            {
                var (c, depth) = queue.Dequeue();
                if (c is Transform || Serialized.IsStandIn(c.GetType())) continue;
                Fill(c, c.gameObject, scope, depth, queue, new HashSet<object>(ReferenceEqualityComparer.Instance));
            }
        }

        static void Fill(object target, GameObject owner, List<GameObject> scope, int depth, Queue<(Component, int)> queue, HashSet<object> seen)
        {
            if (!seen.Add(target) || seen.Count > 64) return;
            foreach (var f in Serialized.Fields(target.GetType()))
            {
                var value = f.GetValue(target);
                var t = f.FieldType;
                if (value != null)
                {
                    if (Serialized.IsPlainSerializableClass(t) && !(value is IEnumerable)) Fill(value, owner, scope, depth, queue, seen);
                    continue;
                }
                // A reference hidden from the inspector is never set in the editor: the scene holds it empty.
                if (typeof(Object).IsAssignableFrom(t) && (f.IsDefined(typeof(HideInInspector), true) || Serialized.LeftEmpty(target, f))) continue;
                object made = Make(t, f.Name, owner, scope, depth, queue);
                if (made != null)
                {
                    f.SetValue(target, made);
                    if (Serialized.IsPlainSerializableClass(t)) Fill(made, owner, scope, depth, queue, seen);
                }
            }
        }

        static object Make(Type t, string fieldName, GameObject owner, List<GameObject> scope, int depth, Queue<(Component, int)> queue)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (Serialized.IsList(t)) return Activator.CreateInstance(t);
            if (Serialized.IsPlainSerializableClass(t)) return Serialized.New(t);
            if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract && t != typeof(Component) || t.ContainsGenericParameters) return null;
            if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
            {
                if (typeof(Component).IsAssignableFrom(t) && !Serialized.IsStandIn(t))
                {
                    // The project's parts that the scene or prefab holds are referenced where they stand;
                    // a manager (a class that keeps its own instance) is never made twice.
                    var existing = scope.SelectMany(r => r.GetComponentsInChildren<Component>(true)).FirstOrDefault(t.IsInstanceOfType);
                    if (existing != null) return existing;
                    if (IsSingleton(t)) return GameObject.live.Where(g => g.transform.parent == null)
                        .SelectMany(r => r.GetComponentsInChildren<Component>(true)).FirstOrDefault(t.IsInstanceOfType);
                }
                if (depth >= MaxDepth || owner == null) return null;
                var child = new GameObject(fieldName, owner.isAsset, t == typeof(RectTransform));
                child.transform.SetParentInternal(owner.transform);
                if (t == typeof(GameObject)) return child;
                if (typeof(Transform).IsAssignableFrom(t)) return child.transform;
                if (t == typeof(Component)) return child.transform;
                var c = child.AddComponent(t);
                queue.Enqueue((c, depth + 1));
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                var so = (ScriptableObject)Serialized.New(t);
                so.name = fieldName;
                if (depth < MaxDepth) FillAsset(so, depth + 1);
                return so;
            }
            return Blank(t, fieldName);
        }

        static bool IsSingleton(Type t)
            => !Serialized.IsStandIn(t) && (t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(f => f.FieldType == t)
               || t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(p => p.PropertyType == t));

        /// <summary>Blank art: a Sprite, Material, Texture or any other asset that has no data here.</summary>
        internal static Object Blank(Type t, string name)
        {
            if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        /// <summary>Fills an asset read from data/: its missing art, lists and nested records (those in its lists too).</summary>
        internal static void FillAsset(object asset, int depth = 0)
        {
            foreach (var f in Serialized.Fields(asset.GetType()))
            {
                var t = f.FieldType;
                var value = f.GetValue(asset);
                if (value != null)
                {
                    if (Serialized.IsPlainSerializableClass(t) && depth < MaxDepth) FillAsset(value, depth + 1);
                    else if (value is IList items && depth < MaxDepth)
                        foreach (var item in items)
                            if (item != null && Serialized.IsPlainSerializableClass(item.GetType())) FillAsset(item, depth + 1);
                    continue;
                }
                if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) continue;
                if (typeof(ScriptableObject).IsAssignableFrom(t)) continue;
                object made = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : Serialized.IsList(t) ? Activator.CreateInstance(t)
                    : Serialized.IsPlainSerializableClass(t) ? Serialized.New(t)
                    : typeof(Object).IsAssignableFrom(t) ? Blank(t, f.Name) : null;
                if (made == null) continue;
                f.SetValue(asset, made);
                if (Serialized.IsPlainSerializableClass(t) && depth < MaxDepth) FillAsset(made, depth + 1);
            }
        }
    }
}
