/*
 * Implements a cashier, declared as Cashier, that opens the UI for its configured shop when the
 * player interacts. shopID chooses which UIManager screen is called. Several shops share the
 * generic SHOP_UI, and an id with no case here does nothing.
 */
using UnityEngine;

public class Cashier : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;
    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    [SerializeField] ShopEnum.ShopID shopID;
    #region Interactive Functional
    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter)
        {
            // Carpenter, blacksmith and the generic shop get shopID passed through. Tailor,
            // bathhouse, moon brooch and ranger post take no argument. Town hall passes TOWN_HALL,
            // which equals shopID in that case.
            switch(shopID)
            {
                case ShopEnum.ShopID.CARPENTER:
                    UIManager.CARPENTER_UI.Call(shopID);
                    break;
                case ShopEnum.ShopID.BLACKSMITH:
                    UIManager.BLACKSMITH_UI.Call(shopID);
                    break;
                // These four ids share one screen, which is told which shop to show through
                // shopID.
                case ShopEnum.ShopID.FARMHOUSE:
                case ShopEnum.ShopID.TAVERN:
                case ShopEnum.ShopID.FISH_SHOP:
                case ShopEnum.ShopID.OTTMAR_CAFE:
                    UIManager.SHOP_UI.Call(shopID);
                    break;
                case ShopEnum.ShopID.TAILOR:
                    UIManager.TAILOR_UI.Call();
                    break;
                case ShopEnum.ShopID.BATHHOUSE:
                    UIManager.BATHHOUSE_UI.Call();
                    break;
                case ShopEnum.ShopID.MOON_BROOCH:
                    UIManager.MOON_BROOCH_UI.Call();
                    break;
                case ShopEnum.ShopID.TOWN_HALL:
                    UIManager.TOWN_HALL_UI.Call(ShopEnum.ShopID.TOWN_HALL);
                    break;
                case ShopEnum.ShopID.RANGER_POST:
                    UIManager.RANGER_SHOP_UI.Call();
                    break;
            }
        }
    }

    /// <summary>
    /// extraInfo must be assigned, since every selection change uses it without a null check.
    /// </summary>
    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            extraInfo.SetActive(true);
            isActive = true;
        }
        else
        {
            extraInfo.SetActive(false);
            isActive = false;
        }
    }
    #endregion
    #region Interface Implementations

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
        return name;
    }

    #endregion
}
