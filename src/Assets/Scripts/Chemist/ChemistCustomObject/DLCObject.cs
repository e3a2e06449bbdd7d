/*
 * Holder for DLC items. In Awake it registers itself with DLCManager and starts with an empty
 * list, and SetItemIDList replaces that list. When the player interacts, one copy of each listed
 * item is added, then the list is cleared and the object disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLCObject : MonoBehaviour, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;
    [SerializeField] private InteractionEnum.InteractionID interactionID;
    private List<ItemEnum.ItemID> itemIDList;

    void Awake()
    {
        DLCManager.SET_DLC_OBJECT(this);

        itemIDList = new List<ItemEnum.ItemID>();
    }

    public void SetItemIDList(List<ItemEnum.ItemID> _itemIDList)
    {
        // The list is stored by reference, so the Clear in Interact also empties the caller's
        // list.
        itemIDList = _itemIDList;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return this.name;
    }

    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter)
        {
            foreach (ItemEnum.ItemID i in itemIDList)
            {
                ItemData newItem = new ItemData();
                newItem.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(i));
                PlayerData.AddItem(newItem);
            }
            itemIDList.Clear();
            gameObject.SetActive(false);
        }
    }

    public bool IsInteractable()
    {
        return true;
    }

    public void SelectInteractible(bool selected)
    {
        
    }

    #region OVERRIDE

    public void OnTriggerEnter()
    {
    }

    public void OnTriggerExit()
    {
    }

    #endregion

}
