/*
 * Runs the ranger's material shop in three stages: a category list of field areas, the item list
 * for the chosen area, and a not-enough-gold panel. Call refreshes the category labels, switches
 * on the follow cameras and shows the category list after CAMERA_SWITCH_DELAY. Choosing an
 * unlocked category builds the item list from that area's default IDs plus those lockable IDs
 * whose lock state is false, and then hands input to the list. shopLayoutID, kept in step by
 * ChangeLayout, decides what navigation and the X and circle buttons do. Remove closes the screen
 * after the cameras switch back.
 */
using AudioEnum;
using Cinemachine;
using ItemEnum;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RangerShopUI : ChemistCustomUI
{
    /// <summary>
    /// These values double as layout indices for GetLayoutByID, ShowLayout and ChangeLayout, so
    /// their order must match the configured layouts.
    /// </summary>
    enum ShopLayoutID { SELECT_CATEGORY, SHOP, CONFIRMATION }
    ShopLayoutID shopLayoutID;

    ChemistButtonLayoutData confirmationLayout;
    RangerShopCategoryLayout categoryLayout;
    ShopLayout shopLayout;

    [SerializeField] TextMeshProUGUI categoryTxt;
    [SerializeField] ChemistItemDetailInfo itemDetailinfo;

    /// <summary>
    /// For each area, the default list is always offered, and the locked list is offered item by
    /// item as items unlock. Index 0 is plain, 1 is snow and 2 is desert.
    /// </summary>
    [SerializeField] List<ItemID> defaultPlainMaterialIDList;
    [SerializeField] List<ItemID> defaultSnowMaterialIDList;
    [SerializeField] List<ItemID> defaultDesertMaterialIDList;
    [SerializeField] List<ItemID> lockedPlainMaterialIDList;
    [SerializeField] List<ItemID> lockedSnowMaterialIDList;
    [SerializeField] List<ItemID> lockedDesertMaterialIDList;

    [SerializeField] CinemachineVirtualCamera shopVCam;
    [SerializeField] CinemachineVirtualCamera shopUIVCam;

    bool followMC;

    [SerializeField] SFXID shopSFX;
    [SerializeField] SFXID purchaseSFX;
    [SerializeField] SFXID notEnoughMoneySFX;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        SetCategoryLayout();
        SetShopLayout();

        confirmationLayout = GetLayoutByID((int)ShopLayoutID.CONFIRMATION);
    }
    public override void Call(bool _pause = true)
    {
        base.Call();

        itemDetailinfo.Hide();
        HideLayout(-1);
        RefreshCategoryLayout();
        ActivateCamera();

        LeanTween.value(0f, 1f, StaticParameter.CAMERA_SWITCH_DELAY).setOnComplete(() =>
        {
            ShowLayout((int)ShopLayoutID.SELECT_CATEGORY);
            ChangeLayout((int)ShopLayoutID.SELECT_CATEGORY);
            Chemist_SFX.PLAY_SFX_UI(shopSFX);
        });
    }
    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();
    }
    public override void Navigate(int _x, int _y)
    {
        // The base navigation runs in every layout, the confirmation panel included, before the
        // quantity handling below.
        base.Navigate(_x, _y);

        ShopLayoutID _layoutId = shopLayoutID;

        switch (_layoutId)
        {
            case ShopLayoutID.SELECT_CATEGORY:
                break;
            case ShopLayoutID.SHOP:
                // Horizontal input adds _x to the highlighted row's quantity and recomputes the
                // total.
                if (_x != 0)
                {
                    shopLayout.SetItemListQty(_x);
                }
                break;
        }
    }
    public override void OnXButtonPress()
    {
        Debug.Log(shopLayoutID);
        ShopLayoutID _layoutId = shopLayoutID;

        switch (_layoutId)
        {
            case ShopLayoutID.SELECT_CATEGORY:
                // In the category list, X is left to the base handler. The category buttons have
                // SelectCategory as their execute callback.
                base.OnXButtonPress();
                break;
            case ShopLayoutID.SHOP:
                // X on an empty cart does nothing.
                if (!shopLayout.ShoppingCartEmpty)
                {
                    PurchaseItems();
                }
                break;
            case ShopLayoutID.CONFIRMATION:
                HideLayout((int)ShopLayoutID.CONFIRMATION);
                ChangeLayout((int)ShopLayoutID.SHOP);
                break;
        }

    }
    public override void OnCircleButtonPress()
    {
        ShopLayoutID _layoutId = shopLayoutID;

        // From the category list, circle is forwarded to the base. From the item list, it steps
        // back to the categories. In the confirmation panel, it does nothing.
        switch (_layoutId)
        {
            case ShopLayoutID.SELECT_CATEGORY:
                base.OnCircleButtonPress();
                break;
            case ShopLayoutID.SHOP:
                // The detail panel is hidden first so that it does not stay on screen over the
                // category list.
                itemDetailinfo.Hide();
                HideLayout((int)ShopLayoutID.SHOP);
                ShowLayout((int)ShopLayoutID.SELECT_CATEGORY);
                ChangeLayout((int)ShopLayoutID.SELECT_CATEGORY);
                break;
        }

    }
    public List<ItemID> GetRangerShopListByArea(int _fieldIndex)
    {
        // This starts as the locked plain list, so an index other than 0 to 2 yields only the
        // unlocked plain items, with no default items.
        List<ItemID> _defaultItemList = lockedPlainMaterialIDList;
        List<ItemID> _itemIDList = new List<ItemID>();

        string categoryString = "";

        switch (_fieldIndex)
        {
            case 0:
                for (int i = 0; i < defaultPlainMaterialIDList.Count; i++)
                {
                    _itemIDList.Add(defaultPlainMaterialIDList[i]);
                    
                }

                _defaultItemList = lockedPlainMaterialIDList;
                categoryString = "Location/GENERAL_FIELD_1";
                break;
            case 1:
                for (int i = 0; i < defaultSnowMaterialIDList.Count; i++)
                {
                    _itemIDList.Add(defaultSnowMaterialIDList[i]);
                }

                _defaultItemList = lockedSnowMaterialIDList;
                categoryString = "Location/SNOW_FIELD_1";
                break;
            case 2:
                for (int i = 0; i < defaultDesertMaterialIDList.Count; i++)
                {
                    _itemIDList.Add(defaultDesertMaterialIDList[i]);
                }

                _defaultItemList = lockedDesertMaterialIDList;
                categoryString = "Location/DESERT_FIELD_1";
                break;
            default:
                break;
        }

        // Lockable items are appended after the defaults, in list order, when GET_ITEM_LOCK_STATE
        // returns false. Example: index 1 gives every default snow ID, followed by each locked
        // snow ID whose state is false.
        for (int i = 0; i < _defaultItemList.Count; i++)
        {
            if (!ItemDataManager.GET_ITEM_LOCK_STATE(_defaultItemList[i]))
            {
                _itemIDList.Add(_defaultItemList[i]);
            }
        }

        // Besides returning the list, this sets the heading to the chosen area's name.
        categoryTxt.text = FungsiJagat.GetLocalizeText(categoryString);

        return _itemIDList;
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        shopLayoutID = (ShopLayoutID)_id;
    }
    protected override void Remove()
    {
        HideLayout(-1);
        itemDetailinfo.Hide();
        DeactivateCamera();

        // base.Remove waits the same CAMERA_SWITCH_DELAY used when opening.
        LeanTween.value(0f, 1f, StaticParameter.CAMERA_SWITCH_DELAY).setOnComplete(() =>
        {
            base.Remove();
        });
    }

    void SetCategoryLayout()
    {
        categoryLayout = (RangerShopCategoryLayout)GetLayoutByID((int)ShopLayoutID.SELECT_CATEGORY);

        // Each button's id is its row, which SelectCategory later reads as the area index.
        for (int i = 0; i < categoryLayout.row; i++)
        {
            JournalListButton _button = (JournalListButton)categoryLayout.GetButtonByPosition(0, i);
            _button.SetButtonID(i);
            _button.AssignButtonListPosition();
            _button.OnButtonExecuted = SelectCategory;
        }

        RefreshCategoryLayout();
    }
    void RefreshCategoryLayout()
    {
        List<string> _buttonTextList = new List<string>();

        int areaProgressionLevel = ChemistUpgradeManager.GET_MAP_PROGRESSION_LEVEL;

        _buttonTextList.Add( FungsiJagat.GetLocalizeText("Location/GENERAL_FIELD_1"));

        // Areas are revealed by progression level: snow needs level 2 or more, and desert needs
        // level 3 or more. Locked areas get a placeholder label.
        if(areaProgressionLevel >= 2)
        {
            _buttonTextList.Add(FungsiJagat.GetLocalizeText("Location/SNOW_FIELD_1"));
        }
        else
        {
            _buttonTextList.Add("????????");
        }

        if (areaProgressionLevel >= 3)
        {
            _buttonTextList.Add(FungsiJagat.GetLocalizeText("Location/DESERT_FIELD_1"));
        }
        else
        {
            _buttonTextList.Add("????????");
        }

        // The label list always holds three entries, so the category layout must not have more
        // than three rows.
        for (int i = 0; i < categoryLayout.row; i++)
        {
            JournalListButton _button = (JournalListButton)categoryLayout.GetButtonByPosition(0, i);
            _button.buttonTxt.text = _buttonTextList[i];
        }
    }
    void SelectCategory(object s, System.EventArgs e)
    {
        int buttonID = ((JournalListButton)s).id;
        int areaProgressionLevel = ChemistUpgradeManager.GET_MAP_PROGRESSION_LEVEL;

        // These are the same thresholds used by RefreshCategoryLayout, so pressing a placeholder
        // does nothing.
        if(buttonID == 1 && areaProgressionLevel < 2)
        {
            return;
        }
        else if(buttonID == 2 && areaProgressionLevel < 3)
        {
            return;
        }

        HideLayout(0);
        ShowLayout(1);
        ChangeLayout(1);

        // The cursor position is reset to the first row before the rows are rebuilt, so each area
        // opens at its top entry.
        shopLayout.SetLayoutColumnAndRow(0,0);
        shopLayout.UpdateShopList(GetRangerShopListByArea(buttonID));
        ShopItemBox _activeButton = (ShopItemBox)shopLayout.GetCurrentActiveButton;

        // If there is an active button, the cursor is placed on it and its hover state is applied
        // without a sound. Otherwise the cursor is hidden.
        if (_activeButton != null)
        {
            shopLayout.buttonCursor.SetCursorTarget(_activeButton);
            _activeButton.OnCursorIn(false);
        }
        else
        {
            shopLayout.HideCursor();
        }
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
            _button.OnButtonHovered = ShowItemInfo;
        }
    }
    void ShowItemInfo(object s, System.EventArgs e)
    {
        ItemData _data = ((ShopItemBox)s).GetItemData;

        if (_data != null)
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
        // Gold below totalPrice plays the error sound and opens the confirmation panel, without
        // spending or adding anything.
        if(PlayerData.GetGold < shopLayout.totalPrice)
        {
            Chemist_SFX.PLAY_SFX_UI(notEnoughMoneySFX);
            ChangeLayout((int)ShopLayoutID.CONFIRMATION);
            ShowLayout((int)ShopLayoutID.CONFIRMATION);
            return;
        }

        List<ItemData> _purchaseItems = shopLayout.GetSelectedItems;

        for (int i = 0; i < _purchaseItems.Count; i++)
        {
            // Rows left at zero are skipped.
            if (_purchaseItems[i].itemQty > 0)
            {
                PlayerData.AddItem(_purchaseItems[i]);
            }
        }
        Chemist_SFX.PLAY_SFX_UI(purchaseSFX);
        PlayerData.SpendGold(shopLayout.totalPrice);
        // All rows return to zero and the total is recomputed.
        shopLayout.ResetShopList();
    }


    void ActivateCamera()
    {
        shopVCam.gameObject.SetActive(true);
        shopUIVCam.gameObject.SetActive(true);

        // The follow target is assigned only on the first open where the player exists.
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
