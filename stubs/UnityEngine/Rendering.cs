// Stand-in for Unity's renderers, cameras, animators, particles, lights, video and tilemaps: they keep
// their state and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// A renderer counts as visible whenever it is enabled and its object is active, with no
        /// camera involved; Unity sets isVisible only while some camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// material and sharedMaterial are one object here, made blank on first read; Unity's
        /// material getter gives this renderer its own copy of the shared material.
        /// </summary>
        public Material material { get => materialValue ??= new Material(); set => materialValue = value; }
        public Material sharedMaterial { get => material; set => material = value; }
        Material materialValue;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// The bounds are a zero-size box at the transform's position; Unity gives the world-space
        /// box around what the renderer draws.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>The renderer of a mesh: what a 2D Toolkit sprite or text object draws with.</summary>
    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
        public override Bounds bounds
        {
            get
            {
                var s = sprite != null ? sprite.bounds.size : Vector3.zero;
                return new Bounds(transform.position, Vector3.Scale(s, transform.lossyScale));
            }
        }
    }

    public sealed class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] values) { positions = values.Take(positions.Length).Concat(positions.Skip(values.Length)).ToArray(); }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// When no enabled camera is tagged MainCamera, this falls back to any Camera at all;
        /// Unity's Camera.main gives null in that case.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled)
                                     ?? FindObjectOfType<Camera>();
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public Color backgroundColor { get; set; } = Color.black;
        public float aspect => (float)Screen.width / Screen.height;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        /// <summary>Orthographic projection onto the screen that Screen's size gives.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Camera rotation and the orthographic flag are ignored, so every camera projects as
            // an unrotated orthographic one.
            var p = position - transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            return new Vector3(p.x / w + 0.5f, p.y / h + 0.5f, p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = orthographicSize * 2f, w = h * aspect;
            return transform.position + new Vector3((position.x - 0.5f) * w, (position.y - 0.5f) * h, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
            => ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
    }

    /// <summary>An animator keeps its parameters and the state that was last played or triggered.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string currentState { get; private set; } = "";
        public float speed { get; set; } = 1f;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        /// <summary>
        /// A trigger also records its name as currentState, a property Unity's Animator lacks; no
        /// controller runs, so no transition follows.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; currentState = name; }
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void Play(string stateName) => currentState = stateName;
        /// <summary>
        /// layer and normalizedTime are ignored; only the state name is kept.
        /// </summary>
        public void Play(string stateName, int layer) => currentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
    }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MinMaxGradient
        {
            public Color color;
            public Gradient gradient;
            public MinMaxGradient(Color color) { this.color = color; gradient = null; }
            public MinMaxGradient(Gradient gradient) { color = Color.white; this.gradient = gradient; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        // The modules are views of the system: what is set on one is set on the system.
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get => system.startColorValue; set => system.startColorValue = value; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get => system.rateValue; set => system.rateValue = value; }
        }
        public struct ColorOverLifetimeModule
        {
            internal ParticleSystem system;
            public MinMaxGradient color { get => system.lifetimeColorValue; set => system.lifetimeColorValue = value; }
        }
        MinMaxGradient startColorValue = Color.white, lifetimeColorValue = Color.white;
        MinMaxCurve rateValue = 10f;
        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { system = this };

        public bool isPlaying { get; private set; }
        /// <summary>
        /// Pause makes isStopped true here, while Unity reports a paused system as neither playing
        /// nor stopped.
        /// </summary>
        public bool isStopped => !isPlaying;
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Clear() { }
        public void Emit(int count) { }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Groups renderers for sorting.</summary>
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
}

namespace UnityEngine.Rendering.Universal
{
    /// <summary>Casts 2D shadows: nothing is drawn here.</summary>
    public sealed class ShadowCaster2D : Behaviour { }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }
    /// <summary>Plays a timeline: keeps whether it plays.</summary>
    public sealed class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public void Play() => state = PlayState.Playing;
        public void Stop() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}

namespace Unity.Collections
{
    public enum Allocator { Invalid = 0, None = 1, Temp = 2, TempJob = 3, Persistent = 4 }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public enum Light2DType { Freeform = 0, Sprite = 1, Point = 3, Global = 4 }
    /// <summary>A 2D light: its colour, intensity and radii.</summary>
    public sealed class Light2D : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float pointLightOuterRadius { get; set; } = 1f;
        public float pointLightInnerRadius { get; set; }
        public Light2DType lightType { get; set; } = Light2DType.Point;
    }
}

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }
        public bool isLooping { get; set; }
        public string url { get; set; } = "";
        /// <summary>There is no video here: preparing completes at once, and playing reaches the end at once.</summary>
        public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
        public void Play()
        {
            isPlaying = true;
            PlayerLoop.AtEndOfFrame(() => { if (isPlaying && !isLooping) { isPlaying = false; loopPointReached?.Invoke(this); } });
        }
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Tilemaps
{
    public abstract class TileBase : ScriptableObject { }
    public class Tile : TileBase
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    /// <summary>A grid of tiles kept by cell.</summary>
    public sealed class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        public Vector3 cellSize { get; set; } = Vector3.one;
        public BoundsInt cellBounds
        {
            get
            {
                // The bounds are computed from the tiles set now, so removing tiles shrinks them,
                // and z is always 0 with size 1; Unity's cellBounds does not shrink until
                // CompressBounds is called.
                if (tiles.Count == 0) return new BoundsInt(0, 0, 0, 0, 0, 0);
                int x0 = tiles.Keys.Min(p => p.x), y0 = tiles.Keys.Min(p => p.y), x1 = tiles.Keys.Max(p => p.x), y1 = tiles.Keys.Max(p => p.y);
                return new BoundsInt(x0, y0, 0, x1 - x0 + 1, y1 - y0 + 1, 1);
            }
        }
        public void SetTile(Vector3Int position, TileBase tile) { if (tile == null) tiles.Remove(position); else tiles[position] = tile; }
        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);
        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out var t) ? t : null;
        public T GetTile<T>(Vector3Int position) where T : TileBase => GetTile(position) as T;
        public Sprite GetSprite(Vector3Int position) => (GetTile(position) as Tile)?.sprite;
        public TileBase[] GetTilesBlock(BoundsInt bounds) => bounds.allPositionsWithin.Select(GetTile).ToArray();
        public Vector3 CellToWorld(Vector3Int cell) => transform.TransformPoint(Vector3.Scale(cell, cellSize));
        public Vector3Int WorldToCell(Vector3 world)
        {
            var p = transform.InverseTransformPoint(world);
            return new Vector3Int(Mathf.FloorToInt(p.x / cellSize.x), Mathf.FloorToInt(p.y / cellSize.y), 0);
        }
    }
}
