/*
 * Keeps the lock state of every cooking recipe and answers lookups by food ID. The recipe asset
 * list comes from AssetsManager. RESET builds a fresh state in which every recipe is locked. LOAD
 * copies saved flags over that state, UNLOCK_RECIPE clears single flags, and SAVE hands the same
 * state object to the save system. INIT must run before the other methods, except for
 * GET_RECIPE_ID_LIST, which runs INIT itself when the list is still null.
 */
using ItemEnum;
using System;
using System.Collections.Generic;
using UnityEngine;
using NotificationEnum;

public class RecipeDataManager : MonoBehaviour
{
    private static List<RecipeDataSO> recipeDataList;

    private static RecipeLockState recipeLockState;

    /// <summary>
    /// Takes the recipe list from the asset pool and rebuilds the lock state, so calling it again
    /// discards every unlock.
    /// </summary>
    public static void INIT()
    {
        recipeDataList = AssetsManager.Instance.recipeDataPool;

        RESET();
    }

    public static void RESET()
    {
        recipeLockState = null;

        recipeLockState = new RecipeLockState();

        // Keys come from each recipe asset's name, and true means locked.
        for (int i = 0; i < recipeDataList.Count; i++)
        {
            string _recipeID = recipeDataList[i].name;
            bool _state = true;

            recipeLockState.Add(_recipeID, _state);
        }
    }

    /// <summary>
    /// Returns the first recipe whose food ID matches; if none matches, Find returns null and
    /// reading ingredientList throws, so callers should check IS_COOKING_RECIPE first.
    /// </summary>
    public static List<ItemIDStacking> GET_INGREDIENT_LIST(ItemID _foodID)
    {
        return recipeDataList.Find(_a => _a.GetFoodID == _foodID).ingredientList;
    }

    public static void SAVE()
    {
        // Stores a reference to the live state object rather than a copy, so unlocks made after
        // this call still show up in the save object.
        SaveSystemManager.saveObject.recipeLockState = recipeLockState;
    }

    public static void LOAD(SaveObject save)
    {
        RecipeLockState _recipeState = save.recipeLockState;
        // Calling GET_RECIPE_ID_LIST also runs INIT when the recipe list is still null, which
        // guarantees recipeLockState exists before the loop writes to it.
        List<ItemID> _recipeIDList = GET_RECIPE_ID_LIST;

        bool _lock = true;

        for (int i = 0; i < _recipeIDList.Count; i++)
        {
            string _key = _recipeIDList[i].ToString();

            // A recipe missing from the save stays locked, and saved keys that match no current
            // recipe are ignored.
            if (!_recipeState.TryGetValue(_key, out _lock)) { _lock = true; }

            recipeLockState[_key] = _lock;
        }
    }

    /// <summary>
    /// Marks the recipe unlocked and raises the recipe notification on every call, including calls
    /// for a recipe that is already unlocked.
    /// </summary>
    public static void UNLOCK_RECIPE(ItemID _itemID)
    {
        string _key = _itemID.ToString();
        recipeLockState[_key] = false;

        UIManager.NOTIFICATION_UI_MANAGER.CallEtcNotification(NotificationID.FOOD_RECIPE);
    }

    public static bool GET_RECIPE_LOCK_STATE(ItemID _itemID)
    {
        // EMPTY has no recipe entry, so it reports unlocked instead of doing a lookup.
        if (_itemID == ItemID.EMPTY)
        {
            return false;
        }

        string _key = _itemID.ToString();
        return recipeLockState[_key];
    }

    public static bool IS_COOKING_RECIPE(ItemID _itemID)
    {
        return recipeDataList.Find(_data => _data.GetFoodID == _itemID) != null;
    }

    public static string GET_INGREDIENTS_TEXT(ItemID _itemID)
    {
        // The placeholder text depends on the item's lock state in ItemDataManager, not on the
        // recipe's own lock flag.
        if (ItemDataManager.GET_ITEM_LOCK_STATE(_itemID))
        {
            return "????????????????";
        }
        else
        {
            return recipeDataList.Find(_data => _data.GetFoodID == _itemID).GetIngredientsList;
        }
    }

    public static void COMMAND(string _cmd)
    {
        // Enum.Parse is case-sensitive and throws ArgumentException for a name that ItemID does
        // not define.
        UNLOCK_RECIPE((ItemID)Enum.Parse(typeof(ItemID), _cmd));
    }

    #region GET AND SET

    public static List<RecipeDataSO> GET_RECIPE_LIST
    {
        get
        {
            return recipeDataList;
        }
    }

    /// <summary>
    /// Memanggil ID dari recipe.
    /// Jika array kosong akan melakukan proses INIT
    /// </summary>
    public static List<ItemID> GET_RECIPE_ID_LIST
    {
        get
        {
            if (recipeDataList == null) { INIT(); }

            // Builds a new list on each call, in the same order as the recipe asset list.
            List<ItemID> _idList = new List<ItemID>();
            List<RecipeDataSO> _recipeList = GET_RECIPE_LIST;

            for (int i = 0; i < _recipeList.Count; i++)
            {
                _idList.Add(_recipeList[i].GetFoodID);
            }

            return _idList;
        }
    }

    #endregion
}
