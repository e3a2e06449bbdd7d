/*
 * Fills the monster page of the journal. Init takes the enemy pool, drops null entries and those
 * whose monster ID is NONE, and sorts the rest by their index field, so rows follow that order
 * rather than pool order. Set shows a monster's name, detail, location and level. It has no locked
 * state and always clears the monster's journal notification.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MonsterJournalInfo : JournalInfo
{
	private List<EnemyData> monsterDataList;
	[SerializeField]
	private tk2dSprite monsterSprite;
	[SerializeField]
	private TextMeshProUGUI monsterNameTxt, monsterDetailTxt, monsterLocationTxt, monsterLevelTxt;

	public override void Init ()
	{
		base.Init ();

		monsterDataList = new List<EnemyData> ();
		List<EnemyData> _enemyList = AssetsManager.Instance.enemyDataPool;
		for (int i = 0; _enemyList != null && i < _enemyList.Count; i++) {
			if (_enemyList [i] != null && _enemyList [i].monsterID != MonsterEnum.MonsterID.NONE) {
				monsterDataList.Add (_enemyList [i]);
			}
		}
		// List.Sort is not stable, so monsters sharing an index may appear in either order.
		monsterDataList.Sort ((_m1, _m2) => _m1.index.CompareTo (_m2.index));
	}

	public override void Set (int _id, bool _newContent = false)
	{
		// Out-of-range rows, including -1, return without changing the display.
		if (_id <= -1 || _id >= monsterDataList.Count) {
			return;
		}
		EnemyData _data = monsterDataList [_id];

		monsterSprite.SetSprite (_data.monsterID.ToString ());
		monsterNameTxt.text = _data.GetMonsterName;
		monsterDetailTxt.text = _data.GetMonsterDetail;
		monsterLocationTxt.text = _data.GetMonsterLocation;
		monsterLevelTxt.text = _data.level.ToString ();

		JournalNotificationManager.REMOVE_NOTIFICATION (_data.monsterID);
	}

	public EnemyData GetMonsterData (int _id)
	{
		return monsterDataList [_id];
	}

	public string GetMonsterName (int _id)
	{
		return monsterDataList [_id].GetMonsterName;
	}

	public int GetEnemyDataCount {
		get{ return monsterDataList.Count; }
	}

	public override int GetJournalInfoDataCount {
		get{ return monsterDataList.Count; }
	}
}
