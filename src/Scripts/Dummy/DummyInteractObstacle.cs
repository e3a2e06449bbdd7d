/*
 * Minimal IInteractiveObject: it always reports itself interactable, returns the fixed ID "EMPTY"
 * and the GameObject's name, and does nothing on interaction, selection or trigger events.
 */
using System.Collections.Generic;
using UnityEngine;

public class DummyInteractObstacle : MonoBehaviour, IInteractiveObject
{
    public List<Collider2D> colliders;

    public void Interact(MainCharacter chara)
    {
    }

    public void SelectInteractible(bool selected)
    {
    }

    public void OnTriggerEnter()
    {
    }

    public void OnTriggerExit()
    {
    }

    public bool IsInteractable()
    {
        return true;
        
    }

    public string GetInteractionID()
    {
        return "EMPTY";
    }

    public string GetName()
    {
        return name;
    }
}
