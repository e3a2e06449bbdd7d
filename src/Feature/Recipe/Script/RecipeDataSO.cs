/*
 * Food recipe asset whose item ID is parsed from the asset name, with EMPTY as the fallback. It
 * can render its ingredients as readable text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scriptable object untuk resep makanan.
/// </summary>
[CreateAssetMenu(fileName = "New Recipe Data", menuName = "Chemist/Recipe/Recipe Data SO")]
public class RecipeDataSO : ScriptableObject
{
    public List<ItemIDStacking> ingredientList;

    public ItemEnum.ItemID GetFoodID
    {
        get
        {
            ItemEnum.ItemID _foodID;
            if (!Enum.TryParse<ItemEnum.ItemID>(this.name, out _foodID))
            {
                return ItemEnum.ItemID.EMPTY;
            }
            return _foodID;
        }
    }

    /// <summary>
    /// Daftar bahan dalam bentuk text, contoh: "2x Nama, 1x Nama".
    /// </summary>
    public string GetIngredientsList
    {
        get
        {
            string result = "";
            string entry = "";
            // A single ItemData is reused, and CloneItem overwrites it for each ingredient.
            ItemData itemData = new ItemData();
            for (int i = 0; i < ingredientList.Count; i++)
            {
                itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(ingredientList[i].GetItemID));
                entry = ingredientList[i].itemQty.ToString() + "x " + itemData.GetLocalizeItemName;
                // Puts ", " only between entries. For example, [2 A, 1 B] gives "2x A, 1x B", and
                // an empty list gives "".
                if (i < ingredientList.Count - 1) result = result + entry + ", ";
                else result += entry;
            }
            return result;
        }
    }
}
