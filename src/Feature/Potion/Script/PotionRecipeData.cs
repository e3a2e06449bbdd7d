using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Model Potion Recipe yang di simpan ke savefile untuk keperluan encyclopedia.
/// </summary>
[Serializable]
public class PotionRecipeData
{
    private List<ItemIDStacking> potionIngredientList;

    /// <summary>
    /// Inisialisasi, Buat array dengan panjang 10;
    /// </summary>
    public void Init()
    {
        // Creates ten blank slots. Set writes from the start, so slots past the given list keep
        // earlier values, and more than ten entries go out of range.
        potionIngredientList = new List<ItemIDStacking>();
        for (int i = 0; i < 10; ++i)
        {
            ItemIDStacking insert = new ItemIDStacking();
            insert.itemID = "";
            insert.itemQty = 0;
            potionIngredientList.Add(insert);
        }
    }

    public void Set(List<ItemIDStacking> _ingredientList)
    {
        for (int i = 0; i < _ingredientList.Count; i++)
        {
            // Copies field values into the existing slots, so later changes to the caller's items
            // do not reach this recipe.
            potionIngredientList[i].itemID = _ingredientList[i].itemID;
            potionIngredientList[i].itemQty = _ingredientList[i].itemQty;
        }
    }

    public List<ItemIDStacking> recipe { get { return potionIngredientList; } }
}
