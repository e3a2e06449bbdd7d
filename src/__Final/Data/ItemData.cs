/*
 * Carries one item's data at runtime: identity, grade, type, prices, quantity, spawn areas and
 * health and stamina values. Display text comes from FungsiJagat.GetLocalizeText with keys built
 * from the ItemID member name, and key items and furniture are recognised by prefixes in that
 * name. CloneItem fills an item either from another ItemData, copying health and stamina as they
 * are, or from an ItemDataSO, deriving them from the grade settings in
 * ItemDataManager.ITEM_DATA_SETTING.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemData
{
    #region VARIABLES
    public int index;
    public string itemIDString;
    public string itemIconName;
    /// <summary>
    /// Wraps the localized name in a rich-text color tag closed by &lt;/color&gt;.
    /// </summary>
    public string itemNameWithColor
    {
        get
        {
            return "<#a27dde>" + GetLocalizeItemName + "</color>";
        }
    }
    /// <summary>
    /// The key prefix is Furniture/ when the ItemID name contains FURNITURE_, otherwise Item/,
    /// followed by the name and _NAME; the detail getter below builds its keys the same way with
    /// _DETAIL.
    /// </summary>
    public string GetLocalizeItemName
    {
        get
        {
            string str = "Item/";
            if (itemID.ToString().Contains("FURNITURE_")) { str = "Furniture/"; }
            return FungsiJagat.GetLocalizeText(str + itemID.ToString() + "_NAME");
        }
    }
    public string GetLocalizeItemDetail
    {
        get
        {
            string str = "Item/";
            if (itemID.ToString().Contains("FURNITURE_")) { str = "Furniture/"; }
            return FungsiJagat.GetLocalizeText(str + itemID.ToString() + "_DETAIL");
        }
    }
    /// <summary>
    /// Joins the localized Location/ names of the spawn areas with ", " and no trailing separator:
    /// two areas give "first, second", and an empty list gives an empty string.
    /// </summary>
    public string GetLocalizeItemLocation
    {
        get
        {
            string txt = "";
            string s = "";
            for (int i = 0; i < spawnAreaList.Count; i++)
            {
                s = FungsiJagat.GetLocalizeText("Location/" + spawnAreaList[i].ToString());
                if (i < spawnAreaList.Count - 1)
                {
                    txt += s + ", ";
                }
                else
                {
                    txt += s;
                }
            }
            return txt;
        }
    }
    public ItemEnum.ItemID itemID;
    public ItemEnum.ItemGrade itemGrade;
    public int health;
    /// <summary>
    /// The constructor leaves this default of 100 in place, and either CloneItem overload
    /// overwrites it.
    /// </summary>
    public int stamina = 100;
    public int itemQty;
    public ItemEnum.ItemType itemType;
    public ItemEnum.ItemPuzzleShape itemPuzzleShape;
    public ItemEnum.ItemProps itemElement;
    public ItemEnum.MaterialType materialType;
    public List<GlobalEnum.FieldID> spawnAreaList;
    public int buyingPrice, sellingPrice;
    public bool isKeyItem
    {
        get
        {
            return itemID.ToString().Contains("KEY_ITEM_");
        }
    }
    #endregion

    public ItemData()
    {
        index = -1;
        itemID = ItemEnum.ItemID.EMPTY;
        itemQty = 1;
        itemIconName = "";
        itemGrade = ItemEnum.ItemGrade.COMMON;
        itemType = ItemEnum.ItemType.MATERIAL;
        itemPuzzleShape = ItemEnum.ItemPuzzleShape.SHAPE_1;
        itemElement = ItemEnum.ItemProps.FIRE;
        spawnAreaList = new List<GlobalEnum.FieldID>();
    }

    // Kloning, Untuk item sendiri HP dan Stamina pick beradasarkan grade, Harga Beli
    public void CloneItem(ItemData _data)
    {
        index = _data.index;
        itemID = _data.itemID;
        itemIDString = _data.itemIDString;
        itemQty = _data.itemQty;
        itemIconName = _data.itemIconName;
        itemGrade = _data.itemGrade;
        itemType = _data.itemType;
        itemPuzzleShape = _data.itemPuzzleShape;
        itemElement = _data.itemElement;
        materialType = _data.materialType;
        buyingPrice = _data.buyingPrice;
        sellingPrice = _data.sellingPrice;
        health = _data.health;
        stamina = _data.stamina;
        // Assigns the same list object, so both items share one spawn area list and a change
        // through either shows in the other.
        spawnAreaList = _data.spawnAreaList;
    }
    public void CloneItem(ItemDataSO _data)
    {
        // A null source returns early and leaves every field unchanged.
        if (_data == null) return;
        index = _data.index;
        itemID = _data.itemID;
        itemIDString = _data.itemIDString;
        itemQty = _data.itemQty;
        itemIconName = _data.itemIconName;
        itemGrade = _data.itemGrade;
        itemType = _data.itemType;
        itemPuzzleShape = _data.itemPuzzleShape;
        itemElement = _data.itemElement;
        materialType = _data.materialType;
        buyingPrice = _data.buyingPrice;
        sellingPrice = _data.sellingPrice;
        spawnAreaList = _data.spawnAreaList;
        health = GetDataByGrade(_data.itemGrade, true);
        stamina = GetDataByGrade(_data.itemGrade, false);
    }
    /// <summary>
    /// Scans the grade settings in order and returns the HP or STAMINA of the first entry whose
    /// GRADE matches; a grade with no entry yields 0.
    /// </summary>
    private int GetDataByGrade(ItemEnum.ItemGrade grade, bool isHP)
    {
        for (int i = 0; i < ItemDataManager.ITEM_DATA_SETTING.gradeSettings.Count; i++)
        {
            if (ItemDataManager.ITEM_DATA_SETTING.gradeSettings[i].GRADE == grade)
            { 
                if (isHP)
                {
                    return ItemDataManager.ITEM_DATA_SETTING.gradeSettings[i].HP;
                }
                return ItemDataManager.ITEM_DATA_SETTING.gradeSettings[i].STAMINA;
            }
        }
        return 0;
    }
}
