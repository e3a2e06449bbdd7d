/*
 * Pickup that grants one configured item. InitChemistCustomObject, run from the base Awake, calls
 * ResetObject to fill collectibleItemData from the registered data for collectibleItemID. When the
 * player interacts, that item is added and the object is disabled. Selection toggles the
 * extra-info popup and isActive.
 */
using UnityEngine;

public class CollectibleObject : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;
    [SerializeField] private InteractionEnum.InteractionID interactionID;
    ItemData collectibleItemData;
    [SerializeField] ItemEnum.ItemID collectibleItemID;

    #region INITIALIZATION
    protected override void InitChemistCustomObject()
    {
        base.InitChemistCustomObject();
        ResetObject();
    }

    public override void ResetObject()
    {
        // The ItemData is created once and re-cloned on every reset, so the reference never
        // changes.
        if (collectibleItemData == null)
        {
            collectibleItemData = new ItemData();
        }



        collectibleItemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(collectibleItemID));
    }
    #endregion

    #region  INTERACTION

    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter)
        {
            // Non-player characters get nothing and the object stays active.
            PlayerData.AddItem(collectibleItemData, true);
            this.gameObject.SetActive(false);
        }
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }

            this.isActive = true;
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
            this.isActive = false;
        }
    }
    #endregion

    public bool IsInteractable()
    {
        return true;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return this.name;
    }
}
