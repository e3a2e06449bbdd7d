// Stand-in for Unity's JsonUtility: reads and writes the fields that Unity serializes (public and
// [SerializeField]), with ISerializationCallbackReceiver. In data/ files an enum may be written by name,
// a reference to an asset by its path under data/, and a part of a scene or prefab in place: an object
// for a component's field is a child object with that component ("$type" picks a subclass, "$name" names
// it, "$prefab" makes it an instance of a prefab under data/, "$active": false leaves it inactive), and
// "$children" lists the child objects that no field names (a text under a button), "$components" the
// object's other components, "$position" its local position, "$layer" its layer by name, "$field" the field of
// the object being read that a part written further down fills (a text inside a container); {"$self": true} is
// the object's own component of the field's type; null leaves a reference empty (no placeholder). The engine's
// own components are written with their properties' names ("isTrigger", "size", "radius", ...). A reference
// that a save holds is its instance id: it reads back as the object while that lives and is of the field's type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>The object whose component is being read: the parts written in place become its children.</summary>
        [ThreadStatic] static GameObject owner;
        /// <summary>The object whose fields are being read: a part written inside one of its fields' parts may fill another ("$field").</summary>
        [ThreadStatic] static object reading;

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = Serialized.New(type);
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            return ReadInto(doc.RootElement, obj, 0);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            ReadInto(doc.RootElement, objectToOverwrite, 0);
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            if (obj is ISerializationCallbackReceiver r) r.OnBeforeSerialize();
            w.WriteStartObject();
            if (depth <= 10)
                foreach (var f in Serialized.Fields(obj.GetType()))
                {
                    if (!Writable(f.FieldType)) continue;
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth);
                }
            w.WriteEndObject();
        }

        static bool Writable(Type t) => Serialized.IsSerializableType(t);

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            switch (v)
            {
                case bool b: w.WriteBooleanValue(b); return;
                case float f: w.WriteNumberValue(float.IsFinite(f) ? f : 0f); return;
                case double d: w.WriteNumberValue(double.IsFinite(d) ? d : 0d); return;
                case int or long or short or byte or sbyte or uint or ushort or ulong or decimal:
                    w.WriteNumberValue(Convert.ToDecimal(v, CultureInfo.InvariantCulture)); return;
                case char c: w.WriteNumberValue(c); return;
                case string s: w.WriteStringValue(s); return;
            }
            if (t == typeof(string)) { w.WriteStringValue(""); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (t.IsArray || Serialized.IsList(t))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v is IEnumerable list) foreach (var e in list) WriteValue(w, e ?? Default(et), et, depth + 1);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, v ?? Serialized.New(t), depth + 1);
        }

        static object Default(Type t) => t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : typeof(Object).IsAssignableFrom(t) ? null : Serialized.New(t);

        static object ReadInto(JsonElement e, object target, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object) return target;
            var outer = owner;
            var outerReading = reading;
            if (target is Component c) owner = c.gameObject;
            reading = target;
            try
            {
                foreach (var f in Serialized.Fields(target.GetType()))
                {
                    if (!e.TryGetProperty(f.Name, out var v) && !(f.Name.EndsWith(">k__BackingField") && e.TryGetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1), out v))) continue;
                    if (v.ValueKind == JsonValueKind.Null && typeof(Object).IsAssignableFrom(f.FieldType))
                        Serialized.leftEmpty.GetOrCreateValue(target).Add(f.Name);
                    try { f.SetValue(target, ReadValue(v, f.FieldType, f.GetValue(target), depth, f.Name)); }
                    catch (Exception x) when (x is FormatException || x is InvalidOperationException || x is OverflowException)
                    {
                        Debug.LogWarning("JsonUtility: field " + target.GetType().Name + "." + f.Name + ": " + x.Message);
                    }
                }
            }
            finally { owner = outer; reading = outerReading; }
            if (target is Behaviour b && e.TryGetProperty("enabled", out var on)) b.enabled = on.ValueKind != JsonValueKind.False;
            if (target is Component part) Children(e, part.gameObject);
            if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
            return target;
        }

        static void Children(JsonElement e, GameObject go)
        {
            if (e.TryGetProperty("$position", out var pos) && pos.ValueKind == JsonValueKind.Object)
                go.transform.localPosition = (Vector3)ReadValue(pos, typeof(Vector3), null, 0, null);
            if (e.TryGetProperty("$layer", out var layer) && layer.ValueKind == JsonValueKind.String)
                go.layer = LayerMask.NameToLayer(layer.GetString());
            if (e.TryGetProperty("$components", out var more) && more.ValueKind == JsonValueKind.Array)
                foreach (var item in more.EnumerateArray())
                {
                    var type = item.TryGetProperty("$type", out var tn) ? AssetStore.TypeNamed(tn.GetString()) : null;
                    if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) continue;
                    ReadInto(item, go.GetComponent(type) ?? go.AddComponent(type), 0);
                }
            if (!e.TryGetProperty("$children", out var list) || list.ValueKind != JsonValueKind.Array) return;
            var outer = owner;
            owner = go;
            try { foreach (var item in list.EnumerateArray()) Part(item, typeof(Object), null); }
            finally { owner = outer; }
        }

        /// <summary>A part of a scene or prefab written in place: a child of the object being read.</summary>
        static Object Part(JsonElement v, Type t, string name)
        {
            var type = (v.TryGetProperty("$type", out var tn) ? AssetStore.TypeNamed(tn.GetString()) : null) ?? t;
            var field = v.TryGetProperty("$field", out var fn) && reading != null ? Array.Find(Serialized.Fields(reading.GetType()), f => f.Name == fn.GetString()) : null;
            name ??= field?.Name ?? (type == typeof(Object) ? "GameObject" : type.Name);
            GameObject go;
            if (v.TryGetProperty("$prefab", out var p))
            {
                var prefab = (GameObject)AssetStore.Load(typeof(GameObject), p.GetString());
                if (prefab == null) return null;
                go = (GameObject)Cloner.Clone(prefab, owner.transform, false, null, null);
                name = prefab.name; // a prefab's instance in a scene keeps the prefab's name
            }
            else
            {
                go = new GameObject(name, owner.isAsset, t == typeof(RectTransform));
                go.transform.SetParentInternal(owner.transform);
            }
            go.name = v.TryGetProperty("$name", out var n) ? n.GetString() : name;
            if (v.TryGetProperty("$active", out var a) && a.ValueKind == JsonValueKind.False) go.SetActiveSilently(false);
            if (field != null) field.SetValue(reading, field.FieldType == typeof(GameObject) ? go : go.GetComponent(field.FieldType) ?? go.AddComponent(field.FieldType));
            if (type == typeof(GameObject) || type == typeof(Object)) { Children(v, go); return go; }
            if (typeof(Transform).IsAssignableFrom(type)) { Children(v, go); return go.transform; }
            if (!t.IsAssignableFrom(type) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            var c = go.GetComponent(type) ?? go.AddComponent(type);
            ReadInto(v, c, 0);
            return c;
        }

        static object ReadValue(JsonElement v, Type t, object existing, int depth, string name)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? "" : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (t == typeof(char)) return (char)v.GetInt32();
                double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
                return Convert.ChangeType(t == typeof(float) || t == typeof(double) ? d : Math.Round(d), t, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (v.ValueKind == JsonValueKind.String) return AssetStore.Load(t, v.GetString());
                if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("instanceID", out var id))
                    return AssetStore.ById(id.GetInt32()) is Object known && t.IsInstanceOfType(known) ? known : null;
                if (v.ValueKind == JsonValueKind.Object && owner != null && v.TryGetProperty("$self", out _))
                    return t == typeof(GameObject) ? owner : typeof(Component).IsAssignableFrom(t) && !t.IsAbstract ? owner.GetComponent(t) ?? owner.AddComponent(t) : null;
                if (v.ValueKind == JsonValueKind.Object && owner != null && (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)))
                    return Part(v, t, name);
                return null;
            }
            if (t.IsArray || Serialized.IsList(t))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (var item in v.EnumerateArray()) list.Add(ReadValue(item, et, null, depth + 1, name));
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (v.ValueKind != JsonValueKind.Object) return existing ?? Default(t);
            var obj = existing ?? Serialized.New(t);
            return ReadInto(v, obj, depth + 1);
        }
    }
}
