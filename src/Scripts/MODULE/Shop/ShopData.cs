/*
 * Asset describing one shop: its ID, the item entries it lists, and a flag marking its items as
 * limited.
 */
using System.Collections.Generic;
using UnityEngine;
using ShopEnum;

[CreateAssetMenu(fileName = "New Shop Data", menuName = "Chemist/Shop/Shop Data SO")]
public class ShopDataSO : ScriptableObject
{
    public List<ShopListData>       shopItemList;
    public ShopEnum.ShopID          shopID;
    public bool                     isLimitedItem;
}
