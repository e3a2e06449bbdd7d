/*
 * Fills the material page of the journal. Init copies every material into ItemData, keeps
 * non-OTHER types in asset order and moves OTHER types to the end. It stores the size of the first
 * group as othersHeaderID, the row of the others header. Set shows one material, masks locked ones
 * with a black sprite and question marks, and clears its journal notification.
 * GetMaterialDataCount includes the header row, while GetJournalInfoDataCount and the data indexes
 * do not.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Herbs, woods and minerals first, then the header of the others, then the other materials
public class MaterialJournalInfo : JournalInfo
{
	private List<ItemData> materialDataList;
	private int othersHeaderID;
	[SerializeField]
	private tk2dSprite materialSprite;
	[SerializeField]
	private TextMeshProUGUI materialNameTxt, materialDetailTxt, materialLocationTxt;
	[SerializeField]
	private GameObject unknownInfoSprite;

	public override void Init ()
	{
		base.Init ();

		materialDataList = new List<ItemData> ();
		List<ItemDataSO> _materialList = ItemDataManager.GET_MATERIAL_ITEM;
		// OTHER items are held back here so they follow all other materials while keeping their
		// relative order.
		List<ItemData> _otherList = new List<ItemData> ();
		for (int i = 0; i < _materialList.Count; i++) {
			ItemData _item = new ItemData ();
			_item.CloneItem (_materialList [i]);

			if (_item.materialType == ItemEnum.MaterialType.OTHER) {
				_otherList.Add (_item);
			} else {
				materialDataList.Add (_item);
			}
		}
		// With 7 non-OTHER and 3 OTHER materials, this is 7. Indexes 7 to 9 then hold the OTHER
		// ones, and GetMaterialDataCount returns 11.
		othersHeaderID = materialDataList.Count;
		materialDataList.AddRange (_otherList);
	}

	public override void Set (int _id, bool _newContent = false)
	{
		// Out-of-range indexes, including -1, return without changing the display.
		if (_id <= -1 || _id >= materialDataList.Count) {
			return;
		}
		ItemData _data = materialDataList [_id];

		materialSprite.SetSprite (_data.itemIconName);
		if (ItemDataManager.GET_ITEM_LOCK_STATE (_data.itemID)) {
			materialSprite.color = Color.black;

			materialNameTxt.text = "????????";
			materialDetailTxt.text = "????????????????\n\n???????????\n???????";
			materialLocationTxt.text = "????????";

			unknownInfoSprite.SetActive (true);
		} else {
			materialSprite.color = StaticParameter.DEFAULT_COLOR;

			materialNameTxt.text = _data.GetLocalizeItemName;
			materialDetailTxt.text = _data.GetLocalizeItemDetail;
			materialLocationTxt.text = _data.GetLocalizeItemLocation;

			unknownInfoSprite.SetActive (false);
		}
		JournalNotificationManager.REMOVE_NOTIFICATION (_data.itemID);
	}

	/// <summary>
	/// Expects a valid data index, because no range check is made here.
	/// </summary>
	public ItemData GetMaterialData (int _id)
	{
		return materialDataList [_id];
	}

	public string GetMaterialName (int _id)
	{
		ItemData _data = materialDataList [_id];
		if (ItemDataManager.GET_ITEM_LOCK_STATE (_data.itemID)) {
			return "????????";
		}
		return _data.GetLocalizeItemName;
	}

	//the row of the others header in the journal list
	public int OTHERS_HEADER_ID {
		get{ return othersHeaderID; }
	}

	//the rows of the journal list : every material and the others header
	public int GetMaterialDataCount {
		get{ return materialDataList.Count + 1; }
	}

	public override int GetJournalInfoDataCount {
		get{ return materialDataList.Count; }
	}
}
