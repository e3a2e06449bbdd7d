using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scriptable object untuk potion.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "New Potion Shape", menuName = "Chemist/Potion/Potion Shape")]
public class PotionSO : ScriptableObject
{
    public int index;

    public ItemEnum.ItemID GetItemID
    {
        get
        {
            ItemEnum.ItemID _itemID;
            // The item and potion IDs both come from the asset's file name, which must match a
            // member of each enum.
            if (!Enum.TryParse<ItemEnum.ItemID>(this.name, out _itemID))
            {
                return ItemEnum.ItemID.EMPTY;
            }
            return _itemID;
        }
    }

    public PotionEnum.PotionID GetPotionID
    {
        get
        {
            PotionEnum.PotionID _potionID;
            if (!Enum.TryParse<PotionEnum.PotionID>(this.name, out _potionID))
            {
                // Unlike the other lookups, an unmatched name falls back to POTION_WOUND_CLEANSER
                // rather than a NONE value.
                return PotionEnum.PotionID.POTION_WOUND_CLEANSER;
            }
            return _potionID;
        }
    }

    /// <summary>
    /// Bentuk potion. 
    /// </summary>
    public List<PotionFragment> potionShape = new List<PotionFragment>();

    /// <summary>
    /// Props that cant be placed on the potion shape.
    /// </summary>
    public List<ItemEnum.ItemProps> forbidPropsList = new List<ItemEnum.ItemProps>();

    public PotionSO()
    {
        // Builds a 7x7 grid of 49 cells, all off until the asset's saved data replaces them.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                potionShape.Add(new PotionFragment { col = i, row = j, value = false });
            }
        }
    }

    /// <summary>
    /// Get posisi di bentuk potion.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool GetValue(int x, int y)
    {
        // x is matched against row and y against col. Outside 0–6 there is no cell, and the access
        // throws.
        return potionShape.Find(a => a.row == x && a.col == y).value;
    }

    /// <summary>
    /// Set posisi di bentuk potion.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="val"></param>
    public void SetValue(int x, int y, bool val)
    {
        potionShape.Find(a => a.row == x && a.col == y).value = val;
    }

    /// <summary>
    /// Nama potion, diambil dari nama file SO.
    /// </summary>
    public string GetPotionName
    {
        get
        {
            // The key is "Item/" + asset name + "_NAME".
            return FungsiJagat.GetLocalizeText("Item/" + this.name + "_NAME");
        }
    }

    /// <summary>
    /// Uses the parsed potion ID, so an asset name that fails to parse reads as
    /// POTION_WOUND_CLEANSER and is not a key item.
    /// </summary>
    public bool isKeyItem { get { return GetPotionID.ToString().Contains("KEY_ITEM_"); } }
}
