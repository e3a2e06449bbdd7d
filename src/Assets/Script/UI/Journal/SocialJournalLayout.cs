/*
 * Builds the social journal list with one button per NPC from the first info panel, initializing
 * each panel only on first use, and marks NPCs who are sick or away. ChangeNpcStoryPage forwards
 * nonzero page steps to the first panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SocialJournalLayout : JournalLayout
{
	#region DATA
	private NpcJournalInfo npcInfo_1;
	private NpcJournalInfo npcInfo_2;

	private int cityNpcCount;
	private int healhtAssoNpcCount;
	private int rangerNpcCount;

	#endregion

	#region METHOD
	public override void SetJournalLayout()
	{
		if (npcInfo_1 == null) 
		{
			npcInfo_1 = (NpcJournalInfo)GetJournalInfo;
			npcInfo_1.Init ();
		}

		if (npcInfo_2 == null) 
		{
			npcInfo_2 = (NpcJournalInfo)GetJournalInfo2;
			npcInfo_2.Init ();
		}

		NPCDatas npcDat;
		int i = 0;

		List<int> npcLimitList = new List<int> ();
		npcLimitList.Add (npcInfo_1.cityNpcCount);

		//Clear all buttons
		ClearButtons();

		row = npcInfo_1.GetJournalInfoCount;

		//Create the buttons
		CreateButtons ();

		for (int j = 0; j < row; j++) 
		{
			SocialListButton button = (SocialListButton)GetButtonByPosition (0, j);

			npcDat = npcInfo_1.GetNpcData (j);

			button.buttonTxt.text = npcInfo_1.GetNpcName (j);
			// i rises with j, so each button's listID equals its row.
			button.listID = i;
			button.isNew = JournalNotificationManager.CHECK_NOTIFICATION (npcDat.GetNpcID);
			button.AssignButtonListPosition ();

			button.sickInfo.SetActive (npcDat.GetHealthData.isSick || npcDat.GetHealthData.isAway);

			i += 1;
		}
	}
	public void ChangeNpcStoryPage(int _x)
	{
		// A step of zero means no page change, so nothing is forwarded.
		if (_x != 0) 
		{
			npcInfo_1.ChangeCharacterStoryPage (_x);
		}
	}
	#endregion
}
