/*
 * Fills the food page of the journal. Init copies every food item and then every cooking item into
 * one list. It stores the number of foods as cookingHeaderID, the row where the cooking header
 * appears. Set draws the item at a data index, masking locked items with a black sprite and
 * question marks, and it clears the item's journal notification either way. GetFoodDataCount
 * counts the header row, while GetJournalInfoDataCount and the indexes used by Set, GetFoodData
 * and GetFoodName count items only.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Foods first, then the header of the cooking list, then the cooking
public class FoodJournalInfo : JournalInfo
{
	private List<ItemData> foodDataList;
	private int cookingHeaderID;
	[SerializeField]
	private tk2dSprite foodSprite;
	[SerializeField]
	private TextMeshProUGUI foodNameTxt, foodDetailTxt, foodHealthTxt, foodStaminaTxt;
	[SerializeField]
	private GameObject unknownInfoSprite;

	public override void Init ()
	{
		base.Init ();

		foodDataList = new List<ItemData> ();
		List<ItemDataSO> _foodList = ItemDataManager.GET_FOOD_ITEM;
		for (int i = 0; i < _foodList.Count; i++) {
			// Each entry is a new ItemData filled by CloneItem from the asset entry.
			ItemData _item = new ItemData ();
			_item.CloneItem (_foodList [i]);
			foodDataList.Add (_item);
		}
		// With 12 foods the value is 12, which is also the data index of the first cooking item.
		cookingHeaderID = foodDataList.Count;

		List<ItemDataSO> _cookingList = ItemDataManager.GET_COOKING_ITEM;
		for (int i = 0; i < _cookingList.Count; i++) {
			ItemData _item = new ItemData ();
			_item.CloneItem (_cookingList [i]);
			foodDataList.Add (_item);
		}
	}

	public override void Set (int _id, bool _newContent = false)
	{
		// Out-of-range indexes, including -1, return without changing the display.
		if (_id <= -1 || _id >= foodDataList.Count) {
			return;
		}
		ItemData _data = foodDataList [_id];

		foodSprite.SetSprite (_data.itemIconName);
		// A locked item still shows its icon shape, blacked out.
		if (ItemDataManager.GET_ITEM_LOCK_STATE (_data.itemID)) {
			foodSprite.color = Color.black;

			foodNameTxt.text = "????????";
			foodDetailTxt.text = "????????????????\n\n???????????\n???????";
			foodHealthTxt.text = "??";
			foodStaminaTxt.text = "??";

			unknownInfoSprite.SetActive (true);
		} else {
			foodSprite.color = StaticParameter.DEFAULT_COLOR;

			foodNameTxt.text = _data.GetLocalizeItemName;
			foodDetailTxt.text = _data.GetLocalizeItemDetail;
			foodHealthTxt.text = _data.health.ToString ();
			foodStaminaTxt.text = _data.stamina.ToString ();

			unknownInfoSprite.SetActive (false);
		}
		JournalNotificationManager.REMOVE_NOTIFICATION (_data.itemID);
	}

	/// <summary>
	/// Expects a valid data index, because no range check is made here.
	/// </summary>
	public ItemData GetFoodData (int _id)
	{
		return foodDataList [_id];
	}

	public string GetFoodName (int _id)
	{
		ItemData _data = foodDataList [_id];
		if (ItemDataManager.GET_ITEM_LOCK_STATE (_data.itemID)) {
			return "????????";
		}
		return _data.GetLocalizeItemName;
	}

	//the row of the cooking header in the journal list
	public int COOKING_HEADER_ID {
		get{ return cookingHeaderID; }
	}

	//the rows of the journal list : every food and the cooking header
	public int GetFoodDataCount {
		get{ return foodDataList.Count + 1; }
	}

	public override int GetJournalInfoDataCount {
		get{ return foodDataList.Count; }
	}
}
