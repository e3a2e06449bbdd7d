/*
 * Tracks the interactive objects whose colliders overlap this trigger and lets the player cycle
 * through them and use them. Trigger enter and exit add or drop objects, found on the collider or
 * its parents, and the player's own character is left out. Each change runs RefreshSelected, which
 * prunes destroyed entries, clamps selectedIndex, sets highlights and raises OnInteractibleChange.
 * selectedIndex refers to positions in GetActiveList, the interactable subset, not in
 * interactibleList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterInteractiblePool : MonoBehaviour
{
    public EventHandler OnInteractibleChange;
    public EventHandler OnInteractSelected;

    private PlayerCharacter player;

    private List<IInteractiveObject> interactibleList = new List<IInteractiveObject>();
    /// <summary>
    /// -1 means nothing is selected.
    /// </summary>
    private int selectedIndex = -1;
    private bool isActiveInteractible = true;

    public void OnTriggerEnter2D(Collider2D col)
    {
        IInteractiveObject obj = GetInteractiveObject(col);
        // A repeated enter, such as from a second collider of the same object, is ignored so the
        // object is listed once.
        if (obj == null || interactibleList.Contains(obj))
        {
            return;
        }

        interactibleList.Add(obj);
        obj.OnTriggerEnter();
        RefreshSelected();
    }

    public void OnTriggerExit2D(Collider2D col)
    {
        IInteractiveObject obj = GetInteractiveObject(col);
        if (obj == null || !interactibleList.Contains(obj))
        {
            return;
        }

        // The highlight is cleared before removal because RefreshSelected only updates objects
        // that are still listed.
        obj.SelectInteractible(false);
        obj.OnTriggerExit();
        interactibleList.Remove(obj);
        RefreshSelected();
    }

    public void SelectInteract()
    {
        List<IInteractiveObject> _list = GetActiveList;
        if (_list.Count == 0)
        {
            selectedIndex = -1;
            return;
        }

        // Example: with 3 active objects, index 2 moves to 0, and a starting index of -1 moves to
        // 0. This path raises no OnInteractibleChange.
        selectedIndex = (selectedIndex + 1) % _list.Count;
        for (int i = 0; i < _list.Count; i++)
        {
            _list[i].SelectInteractible(i == selectedIndex);
        }
    }

    public void Interact()
    {
        List<IInteractiveObject> _list = GetActiveList;
        if (!isActiveInteractible || _list.Count == 0)
        {
            return;
        }

        // The clamp covers an index that went stale because an object stopped being interactable
        // since the last refresh; an index of -1 maps to 0.
        IInteractiveObject obj = _list[Mathf.Clamp(selectedIndex, 0, _list.Count - 1)];
        obj.Interact(GetPlayer);

        if (OnInteractSelected != null)
        {
            OnInteractSelected(obj, EventArgs.Empty);
        }
    }

    public void SetActiveInteractible(bool _isActive)
    {
        isActiveInteractible = _isActive;
        RefreshSelected();
    }

    private void RefreshSelected()
    {
        // The second test catches destroyed Unity objects, which compare equal to null through
        // UnityEngine.Object's operator even though the reference itself is not null.
        interactibleList.RemoveAll(x => x == null || (x is UnityEngine.Object && (UnityEngine.Object)x == null));

        List<IInteractiveObject> _list = GetActiveList;
        if (_list.Count == 0)
        {
            selectedIndex = -1;
        }
        else
        {
            selectedIndex = Mathf.Clamp(selectedIndex, 0, _list.Count - 1);
        }

        for (int i = 0; i < interactibleList.Count; i++)
        {
            // Every tracked object, interactable or not, is told its highlight state, and with
            // interaction turned off all are told false.
            interactibleList[i].SelectInteractible(isActiveInteractible && _list.IndexOf(interactibleList[i]) == selectedIndex);
        }

        if (OnInteractibleChange != null)
        {
            OnInteractibleChange(this, EventArgs.Empty);
        }
    }

    private IInteractiveObject GetInteractiveObject(Collider2D col)
    {
        if (col == null)
        {
            return null;
        }

        IInteractiveObject obj = col.GetComponent<IInteractiveObject>();
        if (obj == null)
        {
            obj = col.GetComponentInParent<IInteractiveObject>();
        }

        // Keeps the player from listing itself as something to interact with.
        if (obj is MainCharacter && (MainCharacter)obj == GetPlayer)
        {
            return null;
        }

        return obj;
    }

    private MainCharacter GetPlayer
    {
        get
        {
            // The player is cached after the first lookup, and PlayerCharacter.Instance is the
            // fallback when no parent holds one.
            if (player == null)
            {
                player = GetComponentInParent<PlayerCharacter>();
            }
            if (player == null)
            {
                player = PlayerCharacter.Instance;
            }
            return player;
        }
    }

    private List<IInteractiveObject> GetActiveList
    {
        get
        {
            List<IInteractiveObject> _list = new List<IInteractiveObject>();
            // With interaction disabled the list is empty, so Interact does nothing and
            // SelectInteract clears the selection.
            if (!isActiveInteractible)
            {
                return _list;
            }

            for (int i = 0; i < interactibleList.Count; i++)
            {
                if (interactibleList[i] != null && interactibleList[i].IsInteractable())
                {
                    _list.Add(interactibleList[i]);
                }
            }
            return _list;
        }
    }

    public int GetCurrentSelectedIndex { get { return selectedIndex; } }

    /// <summary>
    /// Built in GetActiveList order, so the entry at GetCurrentSelectedIndex names the selected
    /// object.
    /// </summary>
    public List<string> GetInteractStringList
    {
        get
        {
            List<string> _result = new List<string>();
            List<IInteractiveObject> _list = GetActiveList;
            for (int i = 0; i < _list.Count; i++)
            {
                _result.Add(_list[i].GetInteractionID());
            }
            return _result;
        }
    }
}
