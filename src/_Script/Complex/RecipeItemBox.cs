/*
 * Recipe list entry: unlocked recipes show the food icon, name and description. Locked ones show a
 * black icon and question-mark text.
 */
using UnityEngine;
using TMPro;

public class RecipeItemBox : InventorySlot
{
	[SerializeField] private TextMeshProUGUI itemNameTxt;
	[SerializeField] private TextMeshProUGUI itemDescTxt;

	/// <summary>
	/// Declared with new, not override, so this version runs only when it is called through a
	/// RecipeItemBox reference.
	/// </summary>
	public new void SetInventorySlot(ItemData _itemData)
	{
		// Set tampilan resep, resep yang masih terkunci ditampilkan tersembunyi.
		base.SetInventorySlot(_itemData);
		if (!RecipeDataManager.GET_RECIPE_LOCK_STATE(_itemData.itemID))
		{
			itemIcon.color = StaticParameter.DEFAULT_COLOR;
			itemNameTxt.text = _itemData.GetLocalizeItemName;
			itemDescTxt.text = _itemData.GetLocalizeItemDetail;
			return;
		}
		itemIcon.color = StaticParameter.BLACK_COLOR;
		itemNameTxt.text = "????????";
		itemDescTxt.text = "????????????????\n????????????????";
	}

	/// <summary>
	/// Empty body: clearing does not reset the recipe display.
	/// </summary>
	public override void ClearInventorySlot()
	{
	}

	public override void RefreshButton()
	{
		// Refresh tampilan resep sesuai status kunci resep.
		base.RefreshButton();
		if (!RecipeDataManager.GET_RECIPE_LOCK_STATE(itemData.itemID))
		{
			itemIcon.color = StaticParameter.DEFAULT_COLOR;
			itemNameTxt.text = itemData.GetLocalizeItemName;
			itemDescTxt.text = itemData.GetLocalizeItemDetail;
		}
		else
		{
			itemIcon.color = StaticParameter.BLACK_COLOR;
			itemNameTxt.text = "????????";
			itemDescTxt.text = "????????????????\n????????????????";
		}
		// After each refresh, the quantity in the data and the quantity label are both forced to
		// 0.
		itemData.itemQty = 0;
		itemQtyText.text = "0";
	}
}
