/*
 * Shows a diagnosed disease record, a quest record, or a no-records panel when both lists are
 * empty. RefreshQuestInfo stores both lists and must run before Set or GetQuestData, which read
 * them. One index runs over the diseases first and then the quests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ControllerEnum;

public class QuestJournalInfo : JournalInfo
{
	private List<DiseaseData> activeDiseaseDataList;
	private List<QuestData> activeQuestDataList;

	[SerializeField]
	private QuestRecord questRecord;
	[SerializeField]
	private NewDiagnoseRecord diagnoseRecord;
	[SerializeField]
	private GameObject noQuestRecord;

	#region INIT
	public override void Init(){
		diagnoseRecord.Init ();
		questRecord.gameObject.SetActive (false);
		diagnoseRecord.gameObject.SetActive (false);
		noQuestRecord.SetActive (true);
	}
	#endregion

	public void RefreshQuestInfo(List<DiseaseData> _diseaseDataList, List<QuestData> _questDataList ){
		activeDiseaseDataList = _diseaseDataList;
		activeQuestDataList = _questDataList;

		//Hide container is count is zero
		if (activeQuestDataList.Count <= 0) {
			questRecord.gameObject.SetActive (false);
		}

		if (activeDiseaseDataList.Count <= 0) {
			diagnoseRecord.gameObject.SetActive (false);
		}

		if (activeDiseaseDataList.Count <= 0 && activeQuestDataList.Count <= 0) {
			noQuestRecord.SetActive (true);
		}
	}

	public override void Set(int _id, bool _newContent = false){
		// All panels are hidden first, so only the one chosen below stays visible.
		diagnoseRecord.gameObject.SetActive (false);
		questRecord.gameObject.SetActive (false);
		noQuestRecord.SetActive (false);

		if (activeDiseaseDataList.Count == 0 && activeQuestDataList.Count == 0) {
			noQuestRecord.SetActive (true);
			return;
		}
		// Worked mapping with 2 diseases: ids 0 and 1 are diseases, id 2 maps to quest -1 and
		// shows nothing, and id 3 maps to quest 0, because one slot after the diseases is skipped.
		// With no diseases, the id is the quest index directly.
		if (_id < activeDiseaseDataList.Count) {
			diagnoseRecord.SetDiagnoseRecord (activeDiseaseDataList [_id]);
			JournalNotificationManager.REMOVE_NOTIFICATION (activeDiseaseDataList [_id]);
		} else {
			int questID = _id;
			if (activeDiseaseDataList.Count > 0) {
				questID = _id - (activeDiseaseDataList.Count + 1);
			}
			if (questID < 0) {
				return;
			}
			questRecord.SetQuestRecord (activeQuestDataList [questID]);
			JournalNotificationManager.REMOVE_NOTIFICATION (activeQuestDataList [questID]);
		}
	}

	public QuestData GetQuestData(int _id){
		if (activeDiseaseDataList.Count == 0 && activeQuestDataList.Count == 0) {
			return null;
		}
		// Uses the same mapping as Set. It returns null for disease slots and for the slot right
		// after them.
		int _qid = _id;
		if (activeDiseaseDataList.Count > 0) {
			_qid = _id - (activeDiseaseDataList.Count + 1);
		}
		if (_qid < 0) {
			return null;
		}
		return activeQuestDataList [_qid];
	}

	public QuestRecord GetQuestRecord{
		get{ return questRecord; }
	}
}
