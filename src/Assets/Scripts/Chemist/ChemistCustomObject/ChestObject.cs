/*
 * Chest that, when used by any character, adds each listed item to the player's inventory and then
 * disables itself. Each entry's itemID string is parsed to an item enum. A parsed entry clones the
 * registered item data and overrides its quantity, while an unparsed one is logged and skipped. An
 * empty list just disables the chest, and selection toggles the extra-info popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChestObject : MonoBehaviour, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;
    [SerializeField] private InteractionEnum.InteractionID interactionID;
    [SerializeField] private List<ItemIDStacking> content;

    #region INTERACTION

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public void Interact(MainCharacter chara)
    {
        foreach (ItemIDStacking it in content)
        {
            ItemEnum.ItemID tempItemID;
            ItemData newItemData = new ItemData();
            if (Enum.TryParse(it.itemID, out tempItemID))
            {
                newItemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(tempItemID));
                newItemData.itemQty = it.itemQty;
                PlayerData.AddItem(newItemData);

            }
            else
            {
                Debug.LogError("Execute Get Item " + it.itemID + " not registered");
            }
        }
        // The chest is disabled after a single use; IsInteractable itself always returns true.
        gameObject.SetActive(false);
    }

    public bool IsInteractable()
    {
        return true;
    }

    public string GetName()
    {
        return this.name;
    }

    public void OnTriggerEnter()
    {

    }

    public void OnTriggerExit()
    {

    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
        }
    }
    #endregion
}
