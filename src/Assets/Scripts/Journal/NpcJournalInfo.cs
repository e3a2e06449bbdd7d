/*
 * Shows one NPC's page in the journal: name, portrait, background story, friendship (FP) level and
 * a sickness note. Init builds the list of NPC data for the active NPCs and the story key
 * suffixes. Set takes an index into that list and fills the widgets, and ChangeCharacterStoryPage
 * swaps the story text as the page counter moves. Update advances the counter every frame. An NPC
 * that has not been introduced shows a masked name, a black portrait and lock text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NpcJournalInfo : JournalInfo
{
	/// <summary>
	/// Built in Init. The indices passed to Set, GetNpcData and GetNpcName all index this list, so
	/// they must lie between 0 and Count-1.
	/// </summary>
	private List<NPCDatas> npcDataList;
	private NPCDatas currentNpcData;
	public int cityNpcCount, healthAssoNpcCount, rangerNpcCount;
	/// <summary>
	/// Suffixes appended to the NPC ID to form story localization keys. Page 1 uses index 0, so
	/// page 2 of an NPC reads the ID followed by /BG_STORY_FP_1.
	/// </summary>
	private List<string> npcStoryIDList;

	[SerializeField]
	private TextMeshProUGUI npcNameTxt, npcInfoTxt, sickInfoTxt;
	[SerializeField]
	private Image npcSprite;
	[SerializeField]
	private JournalFPLevelInfo fpLevelInfo;
	[SerializeField]
	private PageCounter npcInfoCounter;
	[SerializeField]
	private GameObject fpInfoContainer, sickInfo, dateInfoContainer;

	#region INIT
	public override void Init(){
		npcDataList = new List<NPCDatas>();

		List<NPCEnum.NpcID> npcIDList = NPCManager.GET_ACTIVE_NPC_LIST;
		npcStoryIDList = new List<string>();
		npcStoryIDList.Add ("/BG_STORY");
		npcStoryIDList.Add ("/BG_STORY_FP_1");
		npcStoryIDList.Add ("/BG_STORY_FP_2");
		npcStoryIDList.Add ("/BG_STORY_FP_3");
		npcStoryIDList.Add ("/BG_STORY_FP_4");

		int npcCnt = npcIDList.Count;
		for(int i = 0; i < npcCnt; i++){
			NPCDatas _data = NPCManager.GET_NPC_DATA (npcIDList [i]);
			// NPCs with no data are skipped, so indices in this list need not match positions in
			// the active NPC list.
			if (_data != null) {
				npcDataList.Add (_data);
			}
		}
	}
	#endregion

	private void Update(){
		npcInfoCounter.PageCounterUpdate ();
	}

	public override void Set(int _id, bool _newContent = false){
		currentNpcData = npcDataList [_id];
		if (currentNpcData == null) {
			return;
		}

		//Sprite
		PotraitDataManager.SET_POTRAIT (npcSprite, currentNpcData.GetNpcID, 2f);

		//Set Info
		bool introState = currentNpcData.GetIntroState;

		int npcFP = currentNpcData.GetFPData.fpLevel;
		// A non-dateable NPC gets three story pages, and its FP bar shows full from FP level 3. A
		// dateable NPC gets a fourth page, and its bar shows full from level 5.
		int fpStoryPageLimit = 3;
		float npcFPProgress = currentNpcData.GetFPProgress;
		bool npcDateable = currentNpcData.isDateable;
		int totalInfoPage = 3;

		#region FP INFO
		//FP Level
		if (npcDateable) {
			fpStoryPageLimit = 5;
			totalInfoPage = 4;
		}
		if (introState) {
			npcNameTxt.text = currentNpcData.GetNPCName;
			npcSprite.color = StaticParameter.DEFAULT_COLOR;

			npcInfoCounter.gameObject.SetActive (true);
			npcInfoCounter.Init (totalInfoPage, 1);
			npcInfoCounter.Refresh ();
			// Called after the counter is reset so that the story text matches the counter's page.
			ChangeCharacterStoryPage (npcInfoCounter.GetCurrent - 1);

			fpInfoContainer.SetActive (true);
			// At or past the page limit the bar is forced to 100. For example, a non-dateable NPC
			// at FP level 3 shows a full bar whatever its stored progress.
			if(npcFP >= fpStoryPageLimit){
				npcFPProgress = 100f;
			}
			fpLevelInfo.Set (npcFPProgress, npcFP);

			dateInfoContainer.SetActive (npcDateable);
		} else {
			npcNameTxt.text = "????????";
			npcSprite.color = StaticParameter.BLACK_COLOR;
			npcInfoTxt.text = GetNpcLockInfo;

			fpInfoContainer.SetActive (false);
			npcInfoCounter.gameObject.SetActive (false);
			dateInfoContainer.SetActive (false);
			fpLevelInfo.Set (0, 0);
		}
		#endregion

		#region HEALTH INFO
		//Sick Info
		sickInfo.SetActive (currentNpcData.GetHealthData.isSick);
		if (currentNpcData.GetHealthData.isSick) {
			sickInfoTxt.text = string.Format (FungsiJagat.GetLocalizeText ("UI/UI_NPC_SICK_INFO"), currentNpcData.GetNPCNameWithColor);
		}
		#endregion
		// Viewing the page clears this NPC's journal notification, whether the NPC is locked or
		// not.
		JournalNotificationManager.REMOVE_NOTIFICATION (currentNpcData.GetNpcID);
	}

	public NPCDatas GetNpcData(int _id){
		return npcDataList [_id];
	}

	public int GetJournalInfoCount{
		get{return npcDataList.Count;}
	}

	public void ChangeCharacterStoryPage(int _x){
		if (currentNpcData == null) {
			return;
		}
		if (!currentNpcData.GetIntroState) {
			return;
		}

		npcInfoCounter.Change (_x);

		// Story pages unlock one per FP level. At level 2, pages 1 and 2 (indices 0 and 1) show
		// story text, and page 3 (index 2 > 1) shows the lock text.
		int npcFP = currentNpcData.GetFPData.fpLevel-1;
		if (npcInfoCounter.GetCurrent - 1 <= npcFP) {
			npcInfoTxt.text = GetNpcStory;
		} else {
			npcInfoTxt.text = GetNpcStoryLockInfo;
		}
	}

	public string GetNpcName (int _id){
		string _npcName = "????????";
		if (npcDataList [_id].GetIntroState) {
			_npcName = npcDataList [_id].GetNPCName;
		}
		return _npcName;
	}

	private string GetNpcStory{
		get{ 
			return FungsiJagat.GetLocalizeText (currentNpcData.GetNpcID.ToString()+npcStoryIDList [npcInfoCounter.GetCurrent - 1]); }
	}

	private string GetNpcLockInfo{
		get { return FungsiJagat.GetLocalizeText ("UI/UI_JOURNAL_NPC_LOCK"); }
	}

	private string GetNpcStoryLockInfo{
		get { return FungsiJagat.GetLocalizeText ("UI/UI_JOURNAL_NPC_STORY_LOCK"); }
	}
}
