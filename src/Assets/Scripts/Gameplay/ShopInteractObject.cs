/*
 * Represents a shop the player can select. ResetObject refreshes a local ShopData copy from
 * ShopDataManager by shopID, and selecting it toggles the optional extraInfo object along with
 * isActive.
 */
using UnityEngine;

public class ShopInteractObject : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] GameObject extraInfo;
    [SerializeField] InteractionEnum.InteractionID interactionID;

    ShopData shopData;

    [SerializeField] ShopEnum.ShopID shopID;
    /// <summary>
    /// ShopData is created only on the first reset and reused afterwards; each reset clones the
    /// manager's current data into it.
    /// </summary>
    public override void ResetObject()
    {
        if (shopData == null)
        {
            shopData = new ShopData();
        }


        shopData.CloneShopData(ShopDataManager.GET_SHOP_DATA_BY_ID(shopID));
    }

    public void Interact(MainCharacter chara)
    {
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            if (extraInfo != null)
                extraInfo.SetActive(true);
            isActive = true;
        }

        else
        {
            if (extraInfo != null)
                extraInfo.SetActive(false);
            isActive = false;
        }
    }

    public bool IsInteractable()
    {
        return true;
    }

    /// <summary>
    /// Returns the enum member's name as the interaction id string.
    /// </summary>
    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return this.name;
    }

}
