/*
 * Abstract MonoBehaviour base whose subclasses each implement Interact.
 */
using UnityEngine;

public abstract class EventInteractibleObjectBase : MonoBehaviour {
    public abstract void Interact();
}
