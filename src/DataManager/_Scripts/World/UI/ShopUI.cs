/*
 * Runs an NPC shop screen with two layouts: a single-column item list, and a confirmation panel
 * shown when the player can't afford the cart. Call switches on two follow cameras, waits
 * CAMERA_SWITCH_DELAY, then fills the ShopLayout for the given shop id and hooks each row's hover
 * event to the detail panel. The input handlers branch on shopLayoutID, which ChangeLayout keeps
 * equal to the active layout index: horizontal navigation edits the highlighted row's quantity,
 * and X either buys or dismisses the panel. PurchaseItems reads the total that ShopLayout
 * recomputes after each quantity change, and Remove undoes the camera switch before the base close
 * runs.
 */
using AudioEnum;
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

public class ShopUI : ChemistCustomUI
{
    /// <summary>
    /// These values are cast to and from layout indices for GetLayoutByID, ShowLayout and
    /// ChangeLayout, so their order must match the order of the configured layouts.
    /// </summary>
    enum ShopLayoutID { SHOP, CONFIRMATION }
    ShopLayoutID shopLayoutID;

    ChemistButtonLayoutData confirmationLayout;
    ShopLayout shopLayout;

    [SerializeField] ShopData shopData;
    [SerializeField] ChemistItemDetailInfo itemDetailinfo;

    [SerializeField] CinemachineVirtualCamera shopVCam;
    [SerializeField] CinemachineVirtualCamera shopUIVCam;

    bool followMC;

    [SerializeField] SFXID shopSFX;
    [SerializeField] SFXID purchaseSFX;
    [SerializeField] SFXID notEnoughMoneySFX;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        
        SetShopLayout();
        ChangeLayout((int)ShopLayoutID.SHOP);

        confirmationLayout = GetLayoutByID((int)ShopLayoutID.CONFIRMATION);
    }
    public void Call(ShopEnum.ShopID _shopID)
    {
        base.Call();
        HideLayout(-1);
        ActivateCamera();

        // The shop layout is shown only in this callback, after CAMERA_SWITCH_DELAY, so the list
        // appears once the camera has switched.
        LeanTween.value(0f, 1f, StaticParameter.CAMERA_SWITCH_DELAY).setOnComplete(() => {
            ShowLayout((int)ShopLayoutID.SHOP);
            ChangeLayout((int)ShopLayoutID.SHOP);
            // The rows are rebuilt for this shop id before RefreshShopLayout resets each one and
            // attaches the hover handler.
            shopLayout.UpdateShopList(_shopID);
            RefreshShopLayout();
            Chemist_SFX.PLAY_SFX_UI(shopSFX);
        });
    }
    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();
    }
    public override void Navigate(int _x, int _y)
    {
        ShopLayoutID _layoutId = shopLayoutID;

        // In the confirmation layout, navigation is ignored.
        switch (_layoutId)
        {
            case ShopLayoutID.SHOP:
                base.Navigate(_x, _y);

                // Only horizontal input changes the quantity: _x is added to the highlighted row's
                // quantity and the total is recomputed. Vertical movement is left to the base
                // navigation.
                if (_x != 0)
                {
                    shopLayout.SetItemListQty(_x);
                }
                break;
        }
    }
    public override void OnXButtonPress()
    {
        ShopLayoutID _layoutId = shopLayoutID;

        switch (_layoutId)
        {
            case ShopLayoutID.SHOP:
                // Buying is skipped when every row has quantity zero, so X on an empty cart does
                // nothing.
                if (!shopLayout.ShoppingCartEmpty)
                {
                    PurchaseItems();
                }
                break;
            // X dismisses the not-enough-gold panel and returns input to the shop list.
            case ShopLayoutID.CONFIRMATION:
                HideLayout((int)ShopLayoutID.CONFIRMATION);
                ChangeLayout((int)ShopLayoutID.SHOP);
                break;
        }
    }
    public override void OnCircleButtonPress()
    {
        ShopLayoutID _layoutId = shopLayoutID;

        // Circle is forwarded to the base only from the list. It does nothing while the
        // confirmation panel is up, so X is the only way out of that panel.
        switch (_layoutId)
        {
            case ShopLayoutID.SHOP:
                base.OnCircleButtonPress();
                break;
        }
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        // Every layout switch goes through here, so shopLayoutID, which all the input handlers
        // branch on, stays matched to the layout index.
        shopLayoutID = (ShopLayoutID)_id;
    }
    protected override void Remove()
    {
        HideLayout(-1);
        itemDetailinfo.Hide();
        DeactivateCamera();

        // base.Remove is deferred by the same CAMERA_SWITCH_DELAY used when opening.
        LeanTween.value(0f, 1f, StaticParameter.CAMERA_SWITCH_DELAY).setOnComplete(() =>
        {
            base.Remove();
        });
    }


    void SetShopLayout()
    {
        shopLayout = (ShopLayout)GetLayoutByID((int)ShopLayoutID.SHOP);
    }
    void RefreshShopLayout()
    {
        for (int i = 0; i < currentActiveLayout.row; i++)
        {
            ShopItemBox _button = (ShopItemBox)currentActiveLayout.GetButtonByPosition(0, i);
            _button.RefreshButton();
            // Assigning the handler, rather than adding it, means repeated refreshes leave a
            // single hover handler on each row.
            _button.OnButtonHovered = ShowItemInfo;
        }
    }
    void ShowItemInfo(object s, System.EventArgs e)
    {
        ItemData _data = ((ShopItemBox)s).GetItemData;

        // Null item data hides the detail panel instead of leaving earlier info on screen.
        if(_data != null)
        {
            itemDetailinfo.Set(_data);
        }
        else
        {
            itemDetailinfo.Hide();
        }
    }
    void PurchaseItems()
    {
        // totalPrice is whatever ShopLayout computed at the last quantity change or reset.
        // Example: with 100 gold and a 120 total, the error sound plays and the confirmation panel
        // opens; nothing is added or spent.
        if (PlayerData.GetGold < shopLayout.totalPrice)
        {
            Chemist_SFX.PLAY_SFX_UI(notEnoughMoneySFX);
            ChangeLayout((int)ShopLayoutID.CONFIRMATION);
            ShowLayout((int)ShopLayoutID.CONFIRMATION);
            return;
        }

        List<ItemData> _purchaseItems = shopLayout.GetSelectedItems;

        for (int i = 0; i < _purchaseItems.Count; i++)
        {
            // GetSelectedItems returns every row, including rows left at zero, so those rows are
            // filtered out here.
            if (_purchaseItems[i].itemQty > 0)
            {
                PlayerData.AddItem(_purchaseItems[i]);
            }
        }
        Chemist_SFX.PLAY_SFX_UI(purchaseSFX);
        PlayerData.SpendGold(shopLayout.totalPrice);
        // Every row's quantity goes back to zero and the total is recomputed, so it becomes zero.
        shopLayout.ResetShopList();
    }


    void ActivateCamera()
    {
        shopVCam.gameObject.SetActive(true);
        shopUIVCam.gameObject.SetActive(true);

        // The follow target is set once, on the first open where the player exists; later opens
        // keep it.
        if (shopVCam.m_Follow == null)
        {
            MainCharacter _mc = World.GET_PLAYER;

            if (_mc != null)
            {
                shopVCam.m_Follow = _mc.transform;
                shopUIVCam.m_Follow = _mc.transform;
            }
        }
    }
    void DeactivateCamera()
    {
        shopVCam.gameObject.SetActive(false);
        shopUIVCam.gameObject.SetActive(false);
    }
}
