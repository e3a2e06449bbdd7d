/*
 * Builds the quest journal list from diagnosed NPC diseases and received quests:
 * RefreshJournalLayout recreates the buttons, fills disease rows and then quest rows, passes both
 * lists to the two info panels and toggles the scroll bar. startQuestListID carries the first
 * index after the disease rows into ArrangeQuestLogButton and ClearTarget, so the disease pass
 * must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestJournalLayout : JournalLayout
{
	#region DATA
	/// <summary>
	/// Row index just after the last disease row; 0 when no diseases are listed.
	/// </summary>
	private int startQuestListID;
	#endregion

	#region METHOD
	public override void SetJournalLayout()
	{
		GetJournalInfo.Init ();
		GetJournalInfo2.Init ();
	}

	public override void RefreshJournalLayout()
	{
		startQuestListID = 0;

		List<DiseaseData> diseaseDataList = DiseaseDataManager.GET_ALL_NPC_DIAGNOSE_DATA;
		List<QuestData> questDataList = QuestDataManager.GET_RECEIVED_QUEST;

		int startQuestListTitleCount = 0;

		if (diseaseDataList.Count > 0)
		{
			startQuestListTitleCount = 1;
		}

		ClearButtons ();
		// Example: 2 diseases and 3 quests give 2 + 3 + 1 = 6 rows, with diseases at 0 and 1, the
		// quest title at 2 and quests at 3 to 5; with no diseases the title row is dropped.
		row = diseaseDataList.Count + questDataList.Count + startQuestListTitleCount;

		CreateButtons ();

		if (diseaseDataList.Count > 0)
		{	
			ArrangeDiseaseLogButton (diseaseDataList);
		}

		if (questDataList.Count > 0)
		{
			ArrangeQuestLogButton (questDataList);
		}

		QuestJournalInfo info1 = (QuestJournalInfo)GetJournalInfo;
		QuestJournalInfo info2 = (QuestJournalInfo)GetJournalInfo2;

		info1.RefreshQuestInfo (diseaseDataList, questDataList);
		info2.RefreshQuestInfo (diseaseDataList, questDataList);

		scrollBarBG.gameObject.SetActive (true);
		scrollBarPointer.gameObject.SetActive (true);

		// Both scroll parts are switched on first, so fewer than 9 rows hides them and 9 or more
		// leaves them shown.
		if(row < 9)
		{
			scrollBarBG.gameObject.SetActive (false);
			scrollBarPointer.gameObject.SetActive (false);
		}

		#region CURSOR
		this.lastHoveredButton = null;
		this.HideCursor ();
		#endregion

		base.RefreshJournalLayout ();
	}

	private void ArrangeDiseaseLogButton(List<DiseaseData> _diseaseDataList)
	{
		DiseaseData diseaseData;
		NPCDatas npcDat;
		int limit = _diseaseDataList.Count;

		for (int i = 0; i < limit; i++) 
		{
			QuestListButton button = (QuestListButton)GetButtonByPosition (0, i);

			diseaseData = _diseaseDataList [i];
			button.isNew = JournalNotificationManager.CHECK_NOTIFICATION (diseaseData);
			button.listID = i;
			button.AssignButtonListPosition ();

			npcDat = NPCManager.GET_NPC_DATA (diseaseData.npcID);
			button.buttonTxt.text = npcDat.GetNPCName;

			button.isUnable = false;
			button.isTarget = false;

			// Counting disease rows here tells ArrangeQuestLogButton where the title row goes.
			startQuestListID += 1;
		}
	}

	private void ArrangeQuestLogButton(List<QuestData> _questDataList)
	{
		QuestData questData;

		int counter = 0;
		int startQuestListTitleCount = 0;

		if (startQuestListID > 0)
		{
			// The title row, filled through SetInactiveList with the localized quest heading,
			// exists only when disease rows come before it.
			QuestListButton questTitle = (QuestListButton)GetButtonByPosition (0, startQuestListID);
			questTitle.SetInactiveList (FungsiJagat.GetLocalizeText ("UI/UI_ANIM_INTERACTION_QUEST"));
			questTitle.listID = startQuestListID;
			questTitle.AssignButtonListPosition ();

			startQuestListTitleCount = 1;
		}

		for (int i = startQuestListID + startQuestListTitleCount; i < row; i++) 
		{
			QuestListButton button = (QuestListButton)GetButtonByPosition (0, i);

			// counter indexes the quest list from 0, while i indexes rows offset by the disease
			// rows and the title.
			questData = _questDataList [counter];
			button.isNew = JournalNotificationManager.CHECK_NOTIFICATION (questData);
			button.isUnable = questData.questBlocked;
			button.isTarget = (questData == QuestDataManager.GET_TARGET_QUEST);

			button.buttonTxt.text = questData.GetQuestName;
			button.listID = i;
			button.AssignButtonListPosition ();

			counter += 1;
		}
	}

	public void ClearTarget()
	{
		// Starts at startQuestListID, which is the title row when diseases are listed, and clears
		// the target mark on every later row.
		for (int i = startQuestListID; i < row; i++) 
		{
			QuestListButton button = (QuestListButton)GetButtonByPosition (0, i);
			button.isTarget = false;
		}
	}
	#endregion
}
