/*
 * Abstract base for the battle object pools. It holds the serialized root transform, prefab, pool
 * size and pause flag, and declares the pool build, initialise and reset operations each subclass
 * implements.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    public abstract class PoolingController : MonoBehaviour
    {
        [SerializeField] protected Transform objectsRoot;
        [SerializeField] protected GameObject objectPrefab;
        [SerializeField] protected int totalPooling;
        [SerializeField] protected bool isPauseUpdate;

        public abstract void CreateObjectsPooling();
        protected abstract void Init();

        public abstract void ResetUnusedObject(object targetObject);
        public abstract void ResetAll();
    }
}
