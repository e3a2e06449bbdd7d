/*
 * Fills the fish page of the journal. Init keeps only NORMAL-type fish from the asset manager's
 * pool, in pool order, so list indexes are the journal rows. Set shows one fish and hides its name
 * and stats behind a black sprite until a catch record exists. Either way it clears that fish's
 * journal notification. Init must run first, because it creates the list that Set and the counts
 * use.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class FishJournalInfo : JournalInfo
{
	private List<FishDataSO> fishDataList;
	[SerializeField]
	private tk2dSprite fishSprite;
	[SerializeField]
	private TextMeshProUGUI fishNameTxt, fishTotalTxt, fishBestTxt;
	[SerializeField]
	private GameObject unknownInfoSprite;

	public override void Init ()
	{
		base.Init ();

		fishDataList = new List<FishDataSO> ();
		List<FishDataSO> _fishList = AssetsManager.Instance.fishLevelPool;
		for (int i = 0; _fishList != null && i < _fishList.Count; i++) {
			if (_fishList [i].fishType == FishDataSO.FishFindType.NORMAL) {
				fishDataList.Add (_fishList [i]);
			}
		}
	}

	public override void Set (int _id, bool _newContent = false)
	{
		// Out-of-range rows, including -1, return without touching the display.
		if (_id <= -1 || _id >= fishDataList.Count) {
			return;
		}
		FishDataSO _data = fishDataList [_id];
		FishRecord _record = FishingManager.GetFishRecord (_data.ID);

		fishSprite.SetSprite (_data.ID.ToString ());
		if (_record == null) {
			fishSprite.color = Color.black;

			fishNameTxt.text = "????????";
			fishTotalTxt.text = "-";
			fishBestTxt.text = "-";

			unknownInfoSprite.SetActive (true);
		} else {
			fishSprite.color = StaticParameter.DEFAULT_COLOR;

			fishNameTxt.text = GetFishName (_id);
			fishTotalTxt.text = _record.TOTAL.ToString ();
			// The best weight shows two decimals, e.g. 3.5 becomes "3.50".
			fishBestTxt.text = _record.BEST_LBS.ToString ("0.00");

			unknownInfoSprite.SetActive (false);
		}
		JournalNotificationManager.REMOVE_NOTIFICATION (_data.ID);
	}

	/// <summary>
	/// Expects a valid row, because this method has no range check, unlike Set.
	/// </summary>
	public string GetFishName (int _id)
	{
		FishDataSO _data = fishDataList [_id];
		if (FishingManager.GetFishRecord (_data.ID) == null) {
			return "????????";
		}
		return FungsiJagat.GetLocalizeText ("Fish/" + _data.ID.ToString () + "_NAME");
	}

	public int GetFishCount {
		get{ return fishDataList.Count; }
	}

	public override int GetJournalInfoDataCount {
		get{ return fishDataList.Count; }
	}
}
