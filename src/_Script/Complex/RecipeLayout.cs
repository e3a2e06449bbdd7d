/*
 * Builds a one-column grid with one RecipeItemBox per registered recipe, and re-applies each
 * recipe's lock display on refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeLayout : ChemistGridUILayout
{
	public void SetRecipeList()
	{
		// Membuat satu button untuk tiap resep yang terdaftar.
		ClearButtons();
		List<RecipeDataSO> recipeList = RecipeDataManager.GET_RECIPE_LIST;
		// Column and row counts must be set before CreateButtons.
		col = 1;
		row = recipeList.Count;
		CreateButtons();
		for (int i = 0; i < row; i++)
		{
			// Each slot gets its own ItemData, filled by CloneItem from the manager's entry for
			// that food.
			ItemData foodData = new ItemData();
			foodData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(recipeList[i].GetFoodID));
			((RecipeItemBox)GetButtonByPosition(0, i)).SetInventorySlot(foodData);
		}
	}

	public override void RefreshLayout()
	{
		base.RefreshLayout();
		for (int i = 0; i < row; i++)
		{
			((RecipeItemBox)GetButtonByPosition(0, i)).RefreshButton();
		}
	}
}
