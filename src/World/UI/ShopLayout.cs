/*
 * Holds the rows of a shop list in a single-column grid and tracks the cart total. Either
 * UpdateShopList overload clears the buttons, sets one row per item, recreates the buttons and
 * gives each row a new ItemData instance filled from the item catalog, so quantity edits live on
 * those per-row instances. SetItemListQty and ResetShopList change row quantities and then
 * recompute totalPrice, which the shop UIs read when buying. GetSelectedItems and
 * ShoppingCartEmpty both read the quantities straight from the row buttons.
 */
using ItemEnum;
using NPCEnum;
using ShopEnum;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopLayout : InventoryLayout
{
    List<ItemData> shopItemList = new List<ItemData>();
    [SerializeField] TextMeshProUGUI totalPriceText;
    /// <summary>
    /// This is recomputed by UpdateTotalPrice as the sum of buyingPrice times itemQty over all
    /// rows.
    /// </summary>
    [HideInInspector] public int totalPrice;

    public void UpdateShopList(ShopID _shopID)
    {
        ClearButtons();
        shopItemList.Clear();

        List<ShopListData> _itemList = ShopDataManager.GET_SHOP_DATA_BY_ID(_shopID).shopItemList;
        // col and row are set before CreateButtons is called with these sizes. An empty shop list
        // gives zero rows.
        col = 1;
        row = _itemList.Count;

        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            ItemData _data = new ItemData();
            ItemID _itemId = _itemList[i].GetItemID;
            NpcID _npcId = _itemList[i].GetNpcID;

            // Each row gets its own new ItemData, filled by CloneItem from the catalog entry, so
            // the list and the buttons share the same instances.
            _data.CloneItem( ItemDataManager.GET_ITEM_DATA_BY_ID(_itemId) );
            shopItemList.Add(_data);

            ShopItemBox _shopItembox = (ShopItemBox)GetButtonByPosition(0, i);
            // The NPC id lets the slot show an unavailable notice while that NPC is sick.
            _shopItembox.SetInventorySlot(_data, _npcId);
        }

        totalPriceText.text = "0";
    }
    /// <summary>
    /// Works like the shop-id overload, but takes item ids directly and has no related NPC, so each
    /// slot's NpcID defaults to NONE.
    /// </summary>
    public void UpdateShopList(List<ItemID> _itemList)
    {
        ClearButtons();
        shopItemList.Clear();

        col = 1;
        row = _itemList.Count;

        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            ItemData _data = new ItemData();
            ItemID _itemId = _itemList[i];

            _data.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemId));
            shopItemList.Add(_data);

            ShopItemBox _shopItembox = (ShopItemBox)GetButtonByPosition(0, i);
            _shopItembox.SetInventorySlot(_data);
        }

        totalPriceText.text = "0";
    }
    public override void RefreshLayout()
    {
        SetEmptyInventory();
    }

    public void ResetShopList()
    {
        for (int i = 0; i < row; i++)
        {
            ((ShopItemBox)GetButtonByPosition(0, i)).RefreshButton();
        }

        UpdateTotalPrice();
    }

    /// <summary>
    /// Changes the quantity of the row under the cursor in column 0 by _x, and then recomputes the
    /// total. ShopItemBox keeps the quantity within 0 to 99.
    /// </summary>
    public void SetItemListQty(int _x)
    {
        ((ShopItemBox)chemistButtonAr[0, GetCurrentRow]).UpdateQty(_x);

        UpdateTotalPrice();
    }
    
    void UpdateTotalPrice()
    {
        totalPrice = 0;
        List<ItemData> _purchaseItems = GetSelectedItems;
        int playerGold = PlayerData.GetGold;

        for (int i = 0; i < _purchaseItems.Count; i++)
        {
            // Example: a row priced 30 with quantity 2 and a row priced 15 with quantity 1 give a
            // total of 75. With 70 gold, the text turns red.
            totalPrice += _purchaseItems[i].buyingPrice * _purchaseItems[i].itemQty;
        }

        totalPriceText.text = FungsiJagat.GetMoneyString(totalPrice);

        // A total equal to the player's gold still counts as affordable, which matches the strict
        // less-than check in PurchaseItems.
        if(totalPrice > playerGold)
        {
            totalPriceText.color = StaticParameter.RED_TEXT_COLOR;
        }
        else
        {
            totalPriceText.color = StaticParameter.DEFAULT_COLOR;
        }
    }

    public List<ItemData> GetSelectedItems
    {
        get
        {
            // Returns each row's item data in row order, including rows at zero.
            List<ItemData> _purchasedItems = new List<ItemData>();
            ShopItemBox _button = new ShopItemBox();

            for (int i = 0; i < row; i++)
            {
                _button = (ShopItemBox)GetButtonByPosition(0, i);
                _purchasedItems.Add(_button.GetItemData);
            }

            return _purchasedItems;
        }
    }
    public bool ShoppingCartEmpty
    {
        get
        {
            // A layout with no rows also counts as empty.
            bool isEmpty = true;
            List<ItemData> _purchasedItems = GetSelectedItems;

            for (int i = 0; i < _purchasedItems.Count; i++)
            {
                if (_purchasedItems[i].itemQty > 0)
                {
                    isEmpty = false;
                    break;
                }
            }

            return isEmpty;
        }
    }
}
