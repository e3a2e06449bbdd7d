/*
 * Each Interact call flips the object's active state: on becomes off, and off becomes on.
 */
using UnityEngine;

public class EventToggleInteractible : EventInteractibleObjectBase {
    public override void Interact() {
        if (gameObject.activeSelf) {
            gameObject.SetActive(false);
        }
        else {
            gameObject.SetActive(true);
        }
    }
}
