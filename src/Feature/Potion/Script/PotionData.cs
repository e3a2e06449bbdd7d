/*
 * Keeps up to three recipe slots for one potion, each a list of ingredient stacks, plus a craft
 * count. Call Init first, because the slot lists are created only there. AddRecipe groups a raw
 * ingredient list into stacks and writes them into the first empty slot found by GetVacantList.
 * RemoveRecipe empties a slot so it can be filled again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data untuk PC recipe.
/// </summary>
[Serializable]
public class PotionData
{
    public int craftCount;
    public List<ItemIDStacking> potionRecipe_1;
    public List<ItemIDStacking> potionRecipe_2;
    public List<ItemIDStacking> potionRecipe_3;
    public PotionEnum.PotionID potionID;
    public string potionIDStr;

    public void Init(PotionEnum.PotionID _potionID)
    {
        potionRecipe_1 = new List<ItemIDStacking> { };
        potionRecipe_2 = new List<ItemIDStacking> { };
        potionRecipe_3 = new List<ItemIDStacking> { };
        craftCount = 0;
        potionID = _potionID;
        potionIDStr = _potionID.ToString();
    }

    /// <summary>
    /// Menambahkan item recipe ke list.
    /// </summary>
    /// <param name="_itemList"></param>
    public void AddRecipe(List<ItemEnum.ItemID> _itemList)
    {
        // Builds the distinct ingredient IDs as strings, in order of first appearance.
        List<string> itemIDList = new List<string>();

        for (int i = 0; i < _itemList.Count; i++)
        {
            string itemID = _itemList[i].ToString();
            if (!itemIDList.Contains(itemID))
            {
                itemIDList.Add(itemID);
            }
        }

        // When all three slots are filled this is null, and the first temp.Add throws.
        // haveVacantList tells beforehand whether a slot is free.
        List<ItemIDStacking> temp = GetVacantList;
        for (int i = 0; i < itemIDList.Count; i++)
        {
            ItemEnum.ItemID ingredientID;
            ItemIDStacking item = new ItemIDStacking();
            Enum.TryParse<ItemEnum.ItemID>(itemIDList[i], out ingredientID);
            item.itemID = itemIDList[i];
            // Counts how often the ingredient occurs in the original list. For example, [A,B,A]
            // gives A×2 and B×1.
            item.itemQty = _itemList.FindAll(_id => _id == ingredientID).Count;

            temp.Add(item);
        }
    }

    /// <summary>
    /// Ambil resep di index tertentu
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public List<ItemIDStacking> GetRecipe(int _index)
    {
        // Indices other than 0–2 return the first slot.
        List<ItemIDStacking> temp = potionRecipe_1;

        if (_index == 0) temp = potionRecipe_1;
        if (_index == 1) temp = potionRecipe_2;
        if (_index == 2) temp = potionRecipe_3;

        return temp;
    }

    /// <summary>
    /// Menghapus recipe
    /// </summary>
    /// <param name="_index"></param>
    public void RemoveRecipe(int _index)
    {
        // Indices other than 0–2 do nothing.
        if (_index == 0) potionRecipe_1.Clear();
        if (_index == 1) potionRecipe_2.Clear();
        if (_index == 2) potionRecipe_3.Clear();
    }

    /// <summary>
    /// Ambil index list yang kosong.
    /// </summary>
    public List<ItemIDStacking> GetVacantList
    {
        get
        {
            List<ItemIDStacking> temp = null;

            // Checks the slots in order 1, 2, 3. A slot emptied by RemoveRecipe becomes vacant
            // again, so the next recipe may fill an earlier slot.
            if (potionRecipe_1.Count <= 0) temp = potionRecipe_1;
            else if (potionRecipe_2.Count <= 0) temp = potionRecipe_2;
            else if (potionRecipe_3.Count <= 0) temp = potionRecipe_3;

            return temp;
        }
    }

    /// <summary>
    /// Cek apakah mempunyai list yang kosong.
    /// </summary>
    public bool haveVacantList { get { return GetVacantList != null; } }
}
