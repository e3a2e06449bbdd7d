/*
 * Holds one complete save of the game state as plain serializable fields, grouped by system:
 * character stats, inventory, quests, disease, fishing, pet, camp, room, appearance and new-item
 * markers. The constructor calls Clear, which runs after the field initializers and gives every
 * collection it handles an empty instance, so a new object is an empty save with isEmptyData set.
 * Clone then fills this object from another save. Most lists are rebuilt from per-element copies,
 * while some lists and state objects are taken over by reference and stay shared with the source.
 * Clear reuses existing collection instances rather than replacing them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;

[System.Serializable]
public class SaveObject
{ 
	/// <summary>
	/// Clear sets this to true and Clone copies the source's value, so this class never assigns
	/// false itself.
	/// </summary>
	public bool isEmptyData;
	// Character
	public string characterName;
	public string dogName;
	public int gold;
	public int wood;
	public int stone;
	public int reputation;
	public int trustPoint;
	public int trustPenalty;
	public int badgeLevel;
	public int diseaseLevel;
	public int blacksmithLevel;
	public int carpenterLevel;
	public float playTime;
	public TimeEnum.DayID dayID;
	public int dayCount;
	public bool isLate;
	public CharacterIDEnum.CharacterGender gender;
    public int hairID;

	// Player Data
	public ItemLockState itemLockState = new ItemLockState();
	public List<ItemData> playerInventoryItemData;
	/// <summary>
	/// mapResourceState and fastTravelState are created only by their initializers; Clear never
	/// resets them, and Clone replaces them with the source's instances.
	/// </summary>
	public MapResourceState mapResourceState = new MapResourceState();
	public FastTravelState fastTravelState = new FastTravelState();
	// part time job
	public int partTimePoliceStationCount;
	public int partTimePostOfficeCount;
	public int partTimeChurchCount;
	// Potion Data
	public List<PotionData> potionSaveData = new List<PotionData>();
	/// <summary>
	/// Like recipeLockState and potionSaveData, this is left alone by Clear and taken by reference
	/// from the source in Clone.
	/// </summary>
	public PotionLockState potionLockState = new PotionLockState();
	// Vending
	public List<ItemData> playerVendingData;
	// Event Raising
	public List<EventActiveState> eventStateData;

	// upgrade
	public List<string> keyItemActiveList = new List<string>();
    /// <summary>
    /// keyItemActiveList and researchList are not reset by Clear; Clone shares the source's list
    /// objects.
    /// </summary>
    public List<string> researchList = new List<string>();
    public List<UpgradeEnum.UpgradeID> statusUpgradeList;
    /// <summary>
    /// Maps a string key to a bool, as the pairs read in Clone show.
    /// </summary>
    public ChemistUpgradeState upgradeDataDict;
	/// <summary>
	/// Maps a GlobalEnum.CapsuleID to a bool.
	/// </summary>
	public CapsuleDict capsuleDict;
    public RecipeLockState recipeLockState = new RecipeLockState();

	// Quest
	public List<QuestData> activeQuestList;	
	public List<QuestData> queueQuestList;
	public List<QuestStateData> questProgressList;
	/// <summary>
	/// Clear leaves this index unchanged; only Clone sets it.
	/// </summary>
	public int storyTimelineIndex;
	public List<EnemySlainData> enemySlainDatas;
	public List<EnemyQuestData> enemyQuestDatas;
	/// <summary>
	/// Neither Clear nor Clone touches this field; only targetQuestID is reset and copied.
	/// </summary>
	public QuestData targetQuest;
	public ChemistQuestEnum.ChemistQuestID targetQuestID;


	// resources
	public ResourcesDictionary resourcesRecords;

	// Fishing
	public List<FishRecord> fishRecordList;
	/// <summary>
	/// Maps an ItemEnum.ItemID to an int; Clone rebuilds it as a new dictionary.
	/// </summary>
	public FishExpDict fishExpDict;

	// Pet
	public int petDogieFP;
	public List<ItemEnum.ItemID> dogieFoodList;

	// FriendShip
	public List<NpcFPData> npcFPDataList;

	// Disease System
	public TimeEnum.DayID diseaseDay;
	public int diseaseDayCounterSudden;
	public int diseaseCounter;
	public List<DiseaseData> activeDiseaseList;
	/// <summary>
	/// Maps an NPC ID to a day ID; Clone rebuilds it as a new dictionary.
	/// </summary>
	public SaveSerializableDictionary.TriggerDiseaseDict triggerDiseaseDict;
	public DiseasePatternList diseasePatternList;
	public bool isFirstDisease;
	public List<NpcHealthData> npcHealthDataList;
	// Progression Event
	public List<ProgressionObjData> progressionObjDataList;

	// Tutorial
	public TutorialFlagDict tutorialFlag = new TutorialFlagDict();

	// Camp
	public List<CampBedData> campBedList;
	public List<CampBedData> matheoBedList;

	// Room
    public List<StoredRoomObject> roomEditorData;

	// Achievement
	public AchievementDict achievementDict;

	// set custom sprite
	public Color skinColor;
    /// <summary>
    /// Clear resets all five colors to opaque white (1, 1, 1, 1).
    /// </summary>
    public Color hairColor;
    public Color eyesColor;
    public Color clothColor;
    public Color capeColor;
	/// <summary>
	/// Clear empties these lock lists in place, while Clone shares the source's list instances.
	/// </summary>
	public List<bool> skinLockStateList;
	public List<bool> hairLockStateList;
	public List<bool> eyesLockStateList;
	public List<bool> clothLockStateList;
	public List<bool> capeLockStateList;

	// New Marker
	public List<string> newMaterialList = new List<string>();
	public List<string> newFoodIDList = new List<string>();
	public List<string> newPotionIDList = new List<string>();
	public List<string> newFishIDList = new List<string>();
	public List<string> newNpcIDList = new List<string>();
	public List<string> newEnemyIDList = new List<string>();
	public List<string> newTutorialIDList = new List<string>();
	public List<string> newDiseaseDataList = new List<string>();
	public List<string> newQuestDataList = new List<string>();

	/// <summary>
	/// Field initializers run before this body, so Clear finds some members already allocated and
	/// allocates the remaining null ones.
	/// </summary>
	public SaveObject()
	{
		Clear();
	}

	/// <summary>
	/// Overwrites this object with the contents of save. It iterates every collection on save, so
	/// each of them must be non-null; a null list makes its foreach throw NullReferenceException
	/// partway through the copy.
	/// </summary>
	public void Clone(SaveObject save)
	{
		// Do not use for loop if it is savedata with nested data unless you clear it before
		isEmptyData = save.isEmptyData;
		characterName = save.characterName;
		dogName = save.dogName;
		gold = save.gold;
		wood = save.wood;
		stone = save.stone;
		reputation = save.reputation;
		badgeLevel = save.badgeLevel;
		diseaseLevel = save.diseaseLevel;
		blacksmithLevel = save.blacksmithLevel;
		carpenterLevel = save.carpenterLevel;
		playTime = save.playTime;
		trustPoint = save.trustPoint;
		trustPenalty =  save.trustPenalty;
		dayID = save.dayID;
		dayCount = save.dayCount;
		isLate = save.isLate;
		gender = save.gender;
		hairID = save.hairID;
		diseaseDay = save.diseaseDay;
		diseaseDayCounterSudden = save.diseaseDayCounterSudden;
		isFirstDisease = save.isFirstDisease;

		// Fishing Datas
		fishRecordList = new List<FishRecord>();
		foreach(FishRecord record in save.fishRecordList)
		{
			FishRecord _r = new FishRecord();
			_r.Clone(record);
			fishRecordList.Add(_r);
		}
		fishRecordList = save.fishRecordList;
		fishExpDict = save.fishExpDict;

		// Player Data
		playerInventoryItemData = new List<ItemData>();
		// Each entry becomes a new ItemData filled by CloneItem, so the two lists hold separate
		// item objects.
		foreach(ItemData _i in save.playerInventoryItemData)
		{
			ItemData _id = new ItemData();
			_id.CloneItem(_i);
			playerInventoryItemData.Add(_id);
		}
		// Save Part-time job
		partTimePoliceStationCount = save.partTimePoliceStationCount;
		partTimePostOfficeCount = save.partTimePostOfficeCount;
		partTimeChurchCount = save.partTimeChurchCount;

		// Copy Vending Data
		playerVendingData = new List<ItemData>();
		foreach(ItemData _i in save.playerVendingData)
		{
			ItemData _vd = new ItemData();
			_vd.CloneItem(_i);
			playerVendingData.Add(_vd);
		}
		// event
		eventStateData = new List<EventActiveState>();
		// Event states are copied one by one through EventActiveState.Clone into a fresh list.
		foreach(EventActiveState _e in save.eventStateData)
		{
			EventActiveState _state = new EventActiveState();
			_state.Clone(_e);
			eventStateData.Add(_state);
		}

		// upgrade
		keyItemActiveList = save.keyItemActiveList;
		// Both lists are now the same objects as on save, so an entry added through one save shows
		// up in the other.
		researchList = save.researchList;
		// Unlike the lists above, this dictionary is not recreated first. The pairs from save are
		// added to the current instance, which the constructor's Clear leaves empty.
		foreach(KeyValuePair<string, bool> _e in save.upgradeDataDict)
        {
            upgradeDataDict.Add(_e.Key, _e.Value);
        }

		foreach(KeyValuePair<GlobalEnum.CapsuleID, bool> _e in save.capsuleDict)
		{
			capsuleDict.Add(_e.Key, _e.Value);
		}

		// Enum values are copied into a new list, so adding or removing upgrades later does not
		// affect save.
		statusUpgradeList = new List<UpgradeEnum.UpgradeID>();
		foreach(UpgradeEnum.UpgradeID upgradeID in save.statusUpgradeList)
		{
			statusUpgradeList.Add(upgradeID);
		}


		// Cloning Quest
		activeQuestList = new List<QuestData>();
		queueQuestList = new List<QuestData>();
		questProgressList = new List<QuestStateData>();
		// The quest lists are new, but they hold the same QuestData objects as save, whereas
		// progress entries get their own copies through QuestStateData.Clone.
		foreach(QuestData _d in save.activeQuestList)
		{
			activeQuestList.Add(_d);
		}
		foreach(QuestData _d in save.queueQuestList)
		{
			queueQuestList.Add(_d);
		}
		foreach(QuestStateData _q in save.questProgressList)
		{
			QuestStateData _qs = new QuestStateData();
			_qs.Clone(_q);
			questProgressList.Add(_qs);
		}
		targetQuestID = save.targetQuestID;
		questProgressList = new List<QuestStateData>();
		foreach (QuestStateData data in save.questProgressList)
		{
			QuestStateData newData = new QuestStateData();
			newData.Clone(data);
			questProgressList.Add(newData);
		}
		// NPC
		npcFPDataList = new List<NpcFPData>();
		// Friendship data is copied per NPC, giving this save its own NpcFPData objects.
		foreach(NpcFPData data in save.npcFPDataList)
		{
			NpcFPData _data = new NpcFPData ();
			_data.Clone (data);
			npcFPDataList.Add (_data);
		}
		// disease
		diseaseCounter = save.diseaseCounter;
		npcHealthDataList = new List<NpcHealthData>();
		foreach (NpcHealthData data in save.npcHealthDataList)
		{
			NpcHealthData _healthData = new NpcHealthData();
			_healthData.Clone(data);
			npcHealthDataList.Add(_healthData);
		}
		activeDiseaseList = new List<DiseaseData>();
		foreach (DiseaseData _data in save.activeDiseaseList)
		{
			DiseaseData _d = new DiseaseData();
			_d.Clone(_data);
			activeDiseaseList.Add(_d);
		}
		// This dictionary is recreated before filling, so its old entries are dropped instead of
		// being merged.
		triggerDiseaseDict = new SaveSerializableDictionary.TriggerDiseaseDict();
		foreach(KeyValuePair<NPCEnum.NpcID, TimeEnum.DayID> _data in save.triggerDiseaseDict)
		{
			triggerDiseaseDict.Add(_data.Key, _data.Value);
		}

		diseasePatternList = new DiseasePatternList();
		// The pattern list is a new object filled by its own Clone.
		diseasePatternList.Clone(save.diseasePatternList);

		// Single time event
		progressionObjDataList = new List<ProgressionObjData>();
		foreach(ProgressionObjData _data in save.progressionObjDataList)
		{
			ProgressionObjData _d = new ProgressionObjData();
			_d.Clone(_data);
			progressionObjDataList.Add(_d);
		}

        // Room

        roomEditorData = new List<StoredRoomObject>();
        foreach(StoredRoomObject _data in save.roomEditorData)
        {
            StoredRoomObject _d = new StoredRoomObject();
            _d.Clone(_data);
            roomEditorData.Add(_d);
        }

		// Tutorial
		tutorialFlag = new TutorialFlagDict();
		foreach(KeyValuePair<string, TutorialEnum.TutorialState> _data in save.tutorialFlag)
		{
			tutorialFlag.Add(_data.Key, _data.Value);
		}

		// custom sprite
		skinColor = new Color(save.skinColor.r, save.skinColor.g, save.skinColor.b, save.skinColor.a);
		hairColor = new Color(save.hairColor.r, save.hairColor.g, save.hairColor.b, save.hairColor.a);
		eyesColor = new Color(save.eyesColor.r, save.eyesColor.g, save.eyesColor.b, save.eyesColor.a);
		clothColor = new Color(save.clothColor.r, save.clothColor.g, save.clothColor.b, save.clothColor.a);
		capeColor = new Color(save.capeColor.r, save.capeColor.g, save.capeColor.b, save.capeColor.a);

		skinLockStateList = save.skinLockStateList;
		hairLockStateList = save.hairLockStateList;
		eyesLockStateList = save.eyesLockStateList;
		clothLockStateList = save.clothLockStateList;
		capeLockStateList = save.capeLockStateList;
		// Lock states
		if(save.itemLockState.Count > 0)
        { itemLockState = save.itemLockState; }
		// The itemLockState check just before keeps this object's own lock state when save's has
		// zero entries; with one or more entries, save's instance is taken. The state objects
		// assigned here are always shared by reference.
		mapResourceState = save.mapResourceState;
		fastTravelState = save.fastTravelState;
		potionLockState = save.potionLockState;
		potionSaveData = save.potionSaveData;
		recipeLockState = save.recipeLockState;

		// New Markers
		newMaterialList = save.newMaterialList;
		newFoodIDList = save.newFoodIDList;
		newPotionIDList = save.newPotionIDList;
		newFishIDList = save.newFishIDList;
		newNpcIDList = save.newNpcIDList;
		newEnemyIDList = save.newEnemyIDList;
		newTutorialIDList = save.newTutorialIDList;
		newDiseaseDataList = save.newDiseaseDataList;
		newQuestDataList = save.newQuestDataList;

		// The timeline index is copied by value, but both enemy lists are shared with save.
		storyTimelineIndex = save.storyTimelineIndex;
		enemySlainDatas = save.enemySlainDatas;
		enemyQuestDatas = save.enemyQuestDatas;

		// resources
		resourcesRecords = save.resourcesRecords;

		// fishing
		fishRecordList = save.fishRecordList;
		// The final fishExpDict is a new dictionary holding the same key and value pairs as
		// save's.
		fishExpDict = new FishExpDict();
		foreach(KeyValuePair<ItemEnum.ItemID, int> data in save.fishExpDict)
		{
			fishExpDict.Add(data.Key, data.Value);
		}

		// pet
        petDogieFP = save.petDogieFP;
		// Pet food IDs are copied into a new list.
		dogieFoodList = new List<ItemEnum.ItemID>();
		foreach(ItemEnum.ItemID _itemID in save.dogieFoodList)
		{
			dogieFoodList.Add(_itemID);
		}

		// camp
		campBedList = new List<CampBedData>();
		// Each camp bed is copied through CampBedData.Clone, and matheoBedList is rebuilt the same
		// way.
		foreach(CampBedData bed in save.campBedList)
		{
			CampBedData bedData = new CampBedData();
			bedData.Clone(bed);
			campBedList.Add(bedData);
		}
		
		matheoBedList = new List<CampBedData>();
		foreach(CampBedData bed in save.matheoBedList)
		{
			CampBedData bedData = new CampBedData();
			bedData.Clone(bed);
			matheoBedList.Add(bedData);
		}

		// achievement
		achievementDict = save.achievementDict;
    }

	/// <summary>
	/// Resets this save to an empty state and sets isEmptyData. Each collection it covers is
	/// emptied in place if it exists and allocated if it is null, so code holding a reference keeps
	/// seeing the live, now empty, instance. It leaves itemLockState, mapResourceState,
	/// fastTravelState, the potion data and lock state, recipeLockState, keyItemActiveList,
	/// researchList, tutorialFlag, storyTimelineIndex and targetQuest unchanged.
	/// </summary>
	public void Clear()
	{
		isEmptyData = true;
		characterName = String.Empty;
		dogName = String.Empty;
		gold = 0;
		wood = 0;
		stone = 0;
		reputation = 0;
		trustPoint = 0;
		trustPenalty = 0;
		badgeLevel = 0;
		diseaseLevel = 0;
		blacksmithLevel = 0;
		carpenterLevel = 0;
		playTime = 0;
		// An empty save starts on MONDAY with a day count of 0.
		dayID = TimeEnum.DayID.MONDAY;
		dayCount = 0;
		isLate = false;
		diseaseDay =  TimeEnum.DayID.MONDAY;
		gender = CharacterIDEnum.CharacterGender.MALE;
		hairID = 0;
		isFirstDisease = false;

   		// The first call, from the constructor, finds these lists null and allocates them; later
   		// calls empty the same instances.
   		if(playerInventoryItemData == null)
		{
			playerInventoryItemData = new List<ItemData>();
		}
		else
		{
			playerInventoryItemData.Clear();
		}

		// Save part-time job
		partTimePoliceStationCount = 0;
		partTimePostOfficeCount = 0;
		partTimeChurchCount = 0;

		// clear vending
		if(playerVendingData == null)
		{
			playerVendingData = new List<ItemData>();
		}
		else
		{
			playerVendingData.Clear();
		}

		if(eventStateData == null)
		{
			eventStateData = new List<EventActiveState>();
		}
		else
		{
			eventStateData.Clear();
		}

		// quest
		if(activeQuestList == null)
		{
			activeQuestList = new List<QuestData>();
		}
		else
		{
			activeQuestList.Clear();
		}

		if(queueQuestList == null)
		{
			queueQuestList = new List<QuestData>();
		}
		else
		{
			queueQuestList.Clear();
		}

		if(questProgressList == null)
		{
			questProgressList = new List<QuestStateData>();
		}
		else
		{
			questProgressList.Clear();
		}
		// NONE marks that no quest is targeted.
		targetQuestID = ChemistQuestEnum.ChemistQuestID.NONE;

		// NPC
		if(npcFPDataList == null)
		{
			npcFPDataList = new List<NpcFPData>();
		}
		else
		{
			npcFPDataList.Clear();
		}

		// disease
		if(npcHealthDataList == null)
		{
			npcHealthDataList = new List<NpcHealthData>();
		}
		else
		{
			npcHealthDataList.Clear();
		}

		// Room
        if(roomEditorData == null)
        {
            roomEditorData = new List<StoredRoomObject>();
        }
        else
        {
            roomEditorData.Clear();
        }
        
		diseaseCounter = 0;
		diseaseDayCounterSudden = 0;
		if(activeDiseaseList == null)
		{
			activeDiseaseList = new List<DiseaseData>();
		}
		else
		{
			activeDiseaseList.Clear();
		}
		// These two are allocated when null and then cleared in every case.
		if(triggerDiseaseDict == null)
		{
			triggerDiseaseDict = new SaveSerializableDictionary.TriggerDiseaseDict();
		}
		triggerDiseaseDict.Clear();
		if(diseasePatternList == null)
		{
			diseasePatternList = new DiseasePatternList();
		}
		diseasePatternList.Clear();

		// Clear single time event
		if(progressionObjDataList == null)
		{
			progressionObjDataList = new List<ProgressionObjData>();
		}
		else
		{
			progressionObjDataList.Clear();
		}

		if(statusUpgradeList == null)
		{
			statusUpgradeList = new List<UpgradeEnum.UpgradeID>();
		}
		else
		{
			statusUpgradeList.Clear();
		}
		if(upgradeDataDict == null)
		{
			upgradeDataDict = new ChemistUpgradeState();
		}
		else
		{
			upgradeDataDict.Clear();
		}
		if(capsuleDict == null)
		{
			capsuleDict = new CapsuleDict();
		}
		else
		{
			capsuleDict.Clear();
		}

		if(enemySlainDatas == null)
		{
			enemySlainDatas = new List<EnemySlainData>();
		}
		else
		{
			enemySlainDatas.Clear();
		}
		
		if(enemyQuestDatas == null)
		{
			enemyQuestDatas = new List<EnemyQuestData>();
		}
		else
		{
			enemyQuestDatas.Clear();
		}
		if(resourcesRecords == null)
		{
			resourcesRecords = new ResourcesDictionary();
		}
		else
		{
			resourcesRecords.Clear();
		}


		if(fishRecordList == null)
		{
			fishRecordList = new List<FishRecord>();
		}
		else
		{
			fishRecordList.Clear();
		}
		if(fishExpDict == null)
		{
			fishExpDict = new FishExpDict();
		}
		else
		{
			fishExpDict.Clear();
		}
		petDogieFP = 0;
		if(dogieFoodList == null)
		{
			dogieFoodList = new List<ItemEnum.ItemID>();
		}
		else
		{
			dogieFoodList.Clear();
		}
		// Opaque white is the default for every appearance color.
		skinColor = new Color(1f, 1f, 1f, 1f);
		hairColor = new Color(1f, 1f, 1f, 1f);
		eyesColor = new Color(1f, 1f, 1f, 1f);
		clothColor = new Color(1f, 1f, 1f, 1f);
		capeColor = new Color(1f, 1f, 1f, 1f);

		if(skinLockStateList == null)
		{
			skinLockStateList = new List<bool>();
		}
		else
		{
			skinLockStateList.Clear();
		}

		if(hairLockStateList == null)
		{
			hairLockStateList = new List<bool>();
		}
		else
		{
			hairLockStateList.Clear();
		}

		if(eyesLockStateList == null)
		{
			eyesLockStateList = new List<bool>();
		}
		else
		{
			eyesLockStateList.Clear();
		}

		if(clothLockStateList == null)
		{
			clothLockStateList = new List<bool>();
		}
		else
		{
			clothLockStateList.Clear();
		}

		if(capeLockStateList == null)
		{
			capeLockStateList = new List<bool>();
		}
		else
		{
			capeLockStateList.Clear();
		}

		if(newMaterialList == null)
		{
			 newMaterialList = new List<string>();
		}
		else
		{
			 newMaterialList.Clear();
		}

		if(newFoodIDList == null)
		{
			 newFoodIDList = new List<string>();
		}
		else
		{
			 newFoodIDList.Clear();
		}

		if(newNpcIDList == null)
		{
			 newNpcIDList = new List<string>();
		}
		else
		{
			 newNpcIDList.Clear();
		}

		if(newPotionIDList == null)
		{
			newPotionIDList = new List<string>();
		}
		else
		{
			newPotionIDList.Clear();
		}

		if(newTutorialIDList == null)
		{
			newTutorialIDList = new List<string>();
		}
		else
		{
			newTutorialIDList.Clear();
		}


		// Clear texts
		newPotionIDList.Clear();
		// newFishIDList, newEnemyIDList, newDiseaseDataList and newQuestDataList are cleared
		// without a null check, so they must be non-null here; the field initializers ensure this
		// for a new object.
		newFishIDList.Clear();
		newEnemyIDList.Clear();

		newDiseaseDataList.Clear();

		newQuestDataList.Clear();

		if(campBedList == null)
		{
			campBedList = new List<CampBedData>();
		}
		else
		{
			campBedList.Clear();
		}

		if(matheoBedList == null)
		{
			matheoBedList = new List<CampBedData>();
		}
		else
		{
			matheoBedList.Clear();
		}

		// Achievements are emptied in place, or created when absent.
		if(achievementDict == null)
		{
			achievementDict = new AchievementDict();
		}
		else
		{
			achievementDict.Clear();
		}
	}
}
