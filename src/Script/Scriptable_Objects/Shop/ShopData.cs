/*
 * Holds a shop's item list. The ShopDataSO overload assigns the asset's list reference instead of
 * copying it, so both refer to the same list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopData
{
    public List<ShopListData> shopItemList;

    public ShopData()
    {
        this.shopItemList = new List<ShopListData>();
    }

    public void CloneShopData(ShopData _data)
    {

    }

    public void CloneShopData(ShopDataSO _data)
    {
        shopItemList = _data.shopItemList;
    }
}
