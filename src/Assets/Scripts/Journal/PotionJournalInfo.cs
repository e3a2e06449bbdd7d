/*
 * Shows one potion's journal page. Init copies the potion list from PotionDataManager. Set takes
 * an index into that list and looks up the matching item data to fill the icon, name, detail,
 * price and cured symptom. While the potion is locked, Set masks these with question marks
 * instead, and in both cases it then clears the potion's notification.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PotionJournalInfo : JournalInfo
{
	private const int BLOCK_SIZE = 8;
	private List<PotionSO> potionDataList;
	private int potionCnt;
	[SerializeField]
	private tk2dSprite potionSprite;
	[SerializeField]
	private TextMeshProUGUI potionNameTxt, potionDetailTxt, potionPriceTxt, potionCureTxt;
	[SerializeField]
	private GameObject potionPieceContainer, unknownInfoSprite, potionPriceInfo;

	public override void Init ()
	{
		base.Init ();

		potionDataList = new List<PotionSO> ();
		List<PotionSO> _potionList = PotionDataManager.GET_POTION_LIST;
		for (int i = 0; i < _potionList.Count; i++) {
			potionDataList.Add (_potionList [i]);
		}
		// GetJournalInfoDataCount reports this count, which is captured here in Init.
		// ResetPotionDataList does not change it.
		potionCnt = potionDataList.Count;
	}

	public override void Set (int _id, bool _newContent = false){
		// A negative index means nothing is selected, and the page is left as it is.
		if (_id <= -1) {
			return;
		}
		PotionSO _data = potionDataList [_id];
		ItemDataSO _dataSO = ItemDataManager.GET_ITEM_DATA_BY_ID (_data.GetItemID);
		// CloneItem fills a new ItemData from the item asset. That object supplies the icon,
		// localized name, detail, price and key-item flag used below.
		ItemData _potionItemData = new ItemData ();
		PotionEnum.PotionID _potionID = PotionEnum.PotionID.NONE;
		_potionItemData.CloneItem (_dataSO);
		_potionID = PotionDataManager.GET_POTION_DATA_FROM_ITEM_ID (_potionItemData.itemID).GetPotionID;

		bool _potionLock = PotionDataManager.GET_POTION_LOCK_STATE (_data.GetPotionID);
		potionSprite.SetSprite (_potionItemData.itemIconName);

		// Key items show no price and list "-" as their cure. Price visibility is set before the
		// lock check, so it applies to locked potions too.
		potionPriceInfo.SetActive (!_potionItemData.isKeyItem);
		if (_potionLock) {
			potionSprite.color = Color.black;

			potionNameTxt.text = "????????";
			potionDetailTxt.text = "????????????????\n\n???????????\n???????";
			potionPriceTxt.text = "????";
			potionCureTxt.text = "????????";

			unknownInfoSprite.SetActive (true);
			potionPieceContainer.SetActive (false);
		} else {
			potionSprite.color = StaticParameter.DEFAULT_COLOR;

			potionNameTxt.text = _potionItemData.GetLocalizeItemName;
			potionDetailTxt.text = _potionItemData.GetLocalizeItemDetail;
			potionPriceTxt.text = _potionItemData.sellingPrice.ToString ();

			if (!_potionItemData.isKeyItem) {
				potionCureTxt.text = DiseaseDataManager.GET_SYMPTOM_NAME_BY_POTION_ID(_potionID);
			} else {
				potionCureTxt.text = "-";
			}

			unknownInfoSprite.SetActive (false);
			potionPieceContainer.SetActive (true);
		}
		JournalNotificationManager.REMOVE_NOTIFICATION (_potionID);
	}

	/// <summary>
	/// Replaces the list read by Set and GetPotionData, so later indices refer to the new list.
	/// </summary>
	public void ResetPotionDataList(List<PotionSO> _list){
		potionDataList = _list;
	}

	public PotionSO GetPotionData(int _id){
		return potionDataList [_id];
	}

	public override int GetJournalInfoDataCount{
		get{ return potionCnt; }
	}
}
