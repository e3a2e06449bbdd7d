// Stand-in for Unity's Addressables and ResourceManagement: a key or label names a file or a folder under
// data/; loads complete on a later frame of the player loop, as Unity's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None = 0, Succeeded = 1, Failed = 2 }

    internal sealed class Operation<T>
    {
        internal T result;
        internal AsyncOperationStatus status;
        internal bool done;
        internal Action<AsyncOperationHandle<T>> completed;
        internal readonly TaskCompletionSource<T> task = new TaskCompletionSource<T>();

        /// <summary>Runs the work on a later frame, then completes.</summary>
        internal Operation(Func<T> work)
        {
            PlayerLoop.After(0f, () =>
            {
                try { result = work(); status = AsyncOperationStatus.Succeeded; }
                catch (Exception e) { Debug.LogException(e); status = AsyncOperationStatus.Failed; }
                done = true;
                task.TrySetResult(result);
                var c = completed; completed = null;
                c?.Invoke(new AsyncOperationHandle<T>(this));
            });
        }
    }

    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        readonly Operation<TObject> op;
        internal AsyncOperationHandle(Operation<TObject> op) { this.op = op; }
        public bool IsDone => op != null && op.done;
        /// <summary>
        /// A default handle reads as status None with a default Result here, whereas Addressables
        /// throws when an invalid handle is used.
        /// </summary>
        public AsyncOperationStatus Status => op?.status ?? AsyncOperationStatus.None;
        public TObject Result => op != null ? op.result : default;
        /// <summary>
        /// Jumps from 0 to 1 at completion, whereas Addressables reports progress in between.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;
        public Task<TObject> Task => op.task.Task;
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { if (op.done) value(this); else op.completed += value; }
            remove { op.completed -= value; }
        }
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !IsDone;
        void IEnumerator.Reset() { }
    }
}

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string PrimaryKey { get; }
        Type ResourceType { get; }
    }

    internal sealed class DataLocation : IResourceLocation
    {
        public string PrimaryKey { get; }
        public Type ResourceType { get; }
        internal DataLocation(string key, Type type) { PrimaryKey = key; ResourceType = type; }
        public override string ToString() => PrimaryKey;
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        public Scene Scene { get; internal set; }
    }
}

namespace UnityEngine.AddressableAssets
{
    /// <summary>A reference to an addressable asset by its key.</summary>
    [Serializable]
    public class AssetReference
    {
        [SerializeField] string m_AssetGUID = "";
        public AssetReference() { }
        public AssetReference(string guid) { m_AssetGUID = guid; }
        public virtual object RuntimeKey => m_AssetGUID;
        public string AssetGUID => m_AssetGUID;
        public AsyncOperationHandle<GameObject> InstantiateAsync()
        {
            var key = m_AssetGUID;
            return new AsyncOperationHandle<GameObject>(new Operation<GameObject>(() =>
            {
                // A missing prefab gives a null Result with status Succeeded here, whereas
                // Addressables fails the operation.
                var prefab = (GameObject)AssetStore.Load(typeof(GameObject), key);
                return prefab != null ? Object.Instantiate(prefab) : null;
            }));
        }
    }

    public static class Addressables
    {
        static string KeyOf(object key) => key switch
        {
            IResourceLocation l => l.PrimaryKey,
            AssetReference r => r.RuntimeKey?.ToString(),
            _ => key?.ToString(),
        };

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            string k = KeyOf(key);
            return new AsyncOperationHandle<TObject>(new Operation<TObject>(() =>
            {
                var asset = AssetStore.Load(typeof(TObject), k);
                if (asset == null) throw new InvalidKeyException(k, typeof(TObject));
                return (TObject)(object)asset;
            }));
        }

        /// <summary>The locations of a label: each asset of the type in the folder that the label names.</summary>
        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key, Type type = null)
        {
            string k = KeyOf(key);
            return new AsyncOperationHandle<IList<IResourceLocation>>(new Operation<IList<IResourceLocation>>(
                () => AssetStore.Paths(k, type).Select(p => (IResourceLocation)new DataLocation(p, type)).ToList()));
        }

        /// <summary>
        /// activateOnLoad and priority are ignored here, so a scene is never held back for
        /// ActivateAsync, as Addressables holds it back when activateOnLoad is false.
        /// </summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            string k = KeyOf(key);
            return new AsyncOperationHandle<SceneInstance>(new Operation<SceneInstance>(() => new SceneInstance { Scene = SceneManager.Load(k, loadMode) }));
        }
    }

    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key, Type type) : base("No asset for the key '" + key + "' of type " + type?.Name + ".") { }
    }
}
