/*
 * Holds the runtime state of one quest and moves it through the AVAILABLE, TAKEN, FULFILL and
 * COMPLETE states, which are stored as strings. A quest is built from a QuestDataSO asset by
 * CloneQuestData or copied from another instance by Clone. Both pick the one requirement object
 * named by questReqType and then build the display checkers with SetQuestRequirementText. Activate
 * subscribes CheckQuestDataState to the requirement's completion event once; that check either
 * completes the quest at once or marks it FULFILL to wait for a report. Most state changes end by
 * calling QuestDataManager.UPDATE_QUEST_PROGRESS, and the getters derive names, positions, trigger
 * labels, quest type and blocking from the stored fields plus the event, NPC and item managers.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// Marked serializable so Unity's serializer can store its public fields, including the
/// string-encoded state and requirement type.
/// </summary>
[System.Serializable]
public class QuestData
{
    /// <summary>
    /// GetQuestType looks for this text inside questID: an ID that contains it is a main quest, and
    /// any other ID is a side quest.
    /// </summary>
    private const string QUEST_MAIN = "QUEST_MAIN_";

    /// <summary>
    /// Holds the name of a QuestEnum.QuestState value. GetQuestState parses it and falls back to
    /// AVAILABLE when the text matches no value, while CheckQuestDataState and questComplete
    /// compare against the ToString form directly.
    /// </summary>
    public string questState;
    public string questID;
    public string questName;
    public string questInfoDetail;
    /// <summary>
    /// True from Activate until Complete or Reset; read through GetQuestActive.
    /// </summary>
    public bool questActive;
    /// <summary>
    /// When set, CheckQuestDataState completes a fulfilled quest at once instead of stopping at
    /// FULFILL, and Complete skips handing collected items over through PlayerData.SubmitQuestItem.
    /// </summary>
    public bool isBypassReport;

    /// <summary>
    /// When true, GetQuestPosition returns questPosition as is, and both trigger getters return
    /// empty results without looking up event triggers.
    /// </summary>
    public bool isOverridePosition = false;
    /// <summary>
    /// Chooses how checker prefixes are built. True formats them from item, monster, event or NPC
    /// data; false reads localized lines through GenerateRequirementFromI2Loc, and kill checkers
    /// then get no prefix assigned.
    /// </summary>
    public bool generateRequirement;
    public bool updateQuest;
    /// <summary>
    /// Board quests keep their full questName, show a reward line in GetQuestInfoDetail, skip the
    /// trust-level check in questBlocked and count towards the CLEAR_QUEST achievement group on
    /// completion.
    /// </summary>
    public bool isQuestBoard = false;
    public int dayDelay;
    public Vector2 questPosition = Vector2.zero;
    public string questFieldID;
    /// <summary>
    /// Name of a QuestRequirementType value. GetQuestRequirementType parses it, and
    /// GetQuestRequirement uses the result to return the matching requirement field below, or null
    /// when it names none of them.
    /// </summary>
    public string questReqType;

    /// <summary>
    /// CloneQuestData and Clone create only the field that matches the requirement type. The
    /// Generate and Update helpers test each field for null, and questBlocked and GetRelatedNpc
    /// read whichever fields are set.
    /// </summary>
    [SerializeField] public QuestKillRequirement questKillReq;
    [SerializeField] public QuestCollectRequirement questCollectReq;
    [SerializeField] public QuestTalkRequirement questTalkReq;
    [SerializeField] public QuestEventRequirement questEventReq;
    [SerializeField] public QuestProgressRequirement questProgressReq;
    [SerializeField] public QuestDeliveryRequirement questDeliveryReq;

    /// <summary>
    /// ExecuteComplete runs this with Execute(false) after Complete; it is also exposed as
    /// GetQuestRewardData and is the source of GetRewardText.
    /// </summary>
    public CompleteData questPostCompleteData;
    /// <summary>
    /// Runs on activation: Execute(false) for a fresh activation, Execute(true) when activating
    /// from saved data.
    /// </summary>
    public CompleteData questPreCompleteData;

    public List<string> questDialogList = new List<string>();
    public List<string> questRequirementText = new List<string>();

    /// <summary>
    /// Holds one checker per requirement line. SetQuestRequirementText rebuilds it, and
    /// UpdateQuestRequirement and UpdateQuestBoardRequiremenetText refresh it in place, indexing
    /// from zero in the same order as the requirement's target list.
    /// </summary>
    public List<QuestRequirementChecker> questRequirementCheckerList = new List<QuestRequirementChecker>();

    /// <summary>
    /// Set on the first activation so the requirement is initialised and OnRequirementComplete is
    /// subscribed only once per instance. Complete and Reset read it but leave it true, and Clone
    /// does not copy it.
    /// </summary>
    public bool initialize = false;

    /// <summary>
    /// Builds a fresh, inactive AVAILABLE quest from the asset, taking the ID from the asset's
    /// name. The matching requirement type gets a new object, whose lists are created before the
    /// asset's requirement copies into it, and the pre and post CompleteData are copied into new
    /// instances. It ends by building the checker list and reporting the quest to QuestDataManager.
    /// </summary>
    public void CloneQuestData(QuestDataSO _questData, NPCEnum.NpcID _npcID = NPCEnum.NpcID.NONE)
    {
        questActive = false;
        questState = QuestEnum.QuestState.AVAILABLE.ToString();
        questID = _questData.name;
        questName = _questData.questName;
        questInfoDetail = _questData.questInfoDetail;
        dayDelay = _questData.dayDelay;
        isBypassReport = _questData.isBypassReport;
        generateRequirement = _questData.generateRequirement;
        updateQuest = _questData.updateQuest;
        
        // Runs after questID and questName are set; when the manager reports this as the last
        // quest, updateQuest is turned off whatever the asset says.
        if(QuestDataManager.CHECK_IS_LAST_QUEST(this))
        {
            updateQuest = false;
        }
        
        isOverridePosition = _questData.isOverridePosition;
        questPosition = _questData.questPosition;
        questFieldID = _questData.questFieldID;
        questReqType = _questData.questReqType;
        isQuestBoard = _questData.isQuestBoard;

        // Switches on the asset's requirement type; questReqType was set just above from the same
        // asset.
        switch (_questData.GetQuestRequirementType)
        {
            case QuestEnum.QuestRequirementType.KILL_MONSTERS:
                questKillReq = new QuestKillRequirement();
                _questData.GetQuestRequirement.CloneData(questKillReq);
                break;
            case QuestEnum.QuestRequirementType.COLLECT_ITEMS:
                questCollectReq = new QuestCollectRequirement();
                // Gives the new requirement its own empty list before the asset's requirement
                // copies into it.
                questCollectReq.TARGET_COLLECT_ITEM = new List<QuestCollectItems_List>();
                _questData.GetQuestRequirement.CloneData(questCollectReq);
                break;
            case QuestEnum.QuestRequirementType.ITEM_DELIVERY:
                questDeliveryReq = new QuestDeliveryRequirement();
                _questData.GetQuestRequirement.CloneData(questDeliveryReq);
                break;
            case QuestEnum.QuestRequirementType.TALK_TO_NPC:
                questTalkReq = new QuestTalkRequirement();
                questTalkReq.TARGET_TALK_WITH_NPC = new List<QuestTalkWithNPC_List>();
                questTalkReq.DIALOG_TALK_WITH_NPC = new List<QuestTalkDialog_List>();
                _questData.GetQuestRequirement.CloneData(questTalkReq);
                break;
            case QuestEnum.QuestRequirementType.TRIGGER_EVENT:
                questEventReq = new QuestEventRequirement();
                questEventReq.TARGET_EVENT_TRIGGERED = new List<QuestEventRequirement_List>();
                _questData.GetQuestRequirement.CloneData(questEventReq);
                break;
            case QuestEnum.QuestRequirementType.PROGRESSION:
                questProgressReq = new QuestProgressRequirement();
                _questData.GetQuestRequirement.CloneData(questProgressReq);
                break;
            default:
                break;
        }

        // Each CompleteData is copied only when the asset has one; otherwise the field is left
        // untouched.
        if(_questData.questPreCompleteData != null)
        {
            questPreCompleteData = new CompleteData();
            questPreCompleteData.Clone(_questData.questPreCompleteData);
        }

        if(_questData.questPostCompleteData != null)
        {
            questPostCompleteData = new CompleteData();
            questPostCompleteData.Clone(_questData.questPostCompleteData);
        }

        // The requirement objects must exist before this call, because the text builders read
        // them.
        SetQuestRequirementText();
        QuestDataManager.UPDATE_QUEST_PROGRESS(this);
    }

    /// <summary>
    /// Copies another runtime quest into this one, including its active flag and state.
    /// Requirements are rebuilt as new objects through the source's CloneData. The CompleteData
    /// fields, though, are assigned directly instead of being recreated through CompleteData.Clone
    /// as in CloneQuestData. Unlike CloneQuestData, it does not report to QuestDataManager, and it
    /// leaves initialize as it was.
    /// </summary>
    public void Clone(QuestData _questData)
    {
        questActive = _questData.questActive;
        questState = _questData.questState;
        questID = _questData.questID;
        questName = _questData.questName;
        questInfoDetail = _questData.questInfoDetail;
        dayDelay = _questData.dayDelay;
        isBypassReport = _questData.isBypassReport;
        generateRequirement = _questData.generateRequirement;
        updateQuest = _questData.updateQuest;
        isOverridePosition = _questData.isOverridePosition;
        questPosition = _questData.questPosition;
        questFieldID = _questData.questFieldID;
        questReqType = _questData.questReqType;
        isQuestBoard = _questData.isQuestBoard;

        // Switches on the source quest's parsed questReqType, which was copied to this instance
        // just above.
        switch (_questData.GetQuestRequirementType)
        {
            case QuestEnum.QuestRequirementType.KILL_MONSTERS:
                questKillReq = new QuestKillRequirement();
                _questData.GetQuestRequirement.CloneData(questKillReq);
                break;
            case QuestEnum.QuestRequirementType.COLLECT_ITEMS:
                questCollectReq = new QuestCollectRequirement();
                questCollectReq.TARGET_COLLECT_ITEM = new List<QuestCollectItems_List>();
                _questData.GetQuestRequirement.CloneData(questCollectReq);
                break;
            case QuestEnum.QuestRequirementType.ITEM_DELIVERY:
                questDeliveryReq = new QuestDeliveryRequirement();
                _questData.GetQuestRequirement.CloneData(questDeliveryReq);
                break;
            case QuestEnum.QuestRequirementType.TALK_TO_NPC:
                questTalkReq = new QuestTalkRequirement();
                questTalkReq.TARGET_TALK_WITH_NPC = new List<QuestTalkWithNPC_List>();
                questTalkReq.DIALOG_TALK_WITH_NPC = new List<QuestTalkDialog_List>();
                _questData.GetQuestRequirement.CloneData(questTalkReq);
                break;
            case QuestEnum.QuestRequirementType.TRIGGER_EVENT:
                questEventReq = new QuestEventRequirement();
                questEventReq.TARGET_EVENT_TRIGGERED = new List<QuestEventRequirement_List>();
                _questData.GetQuestRequirement.CloneData(questEventReq);
                break;
            case QuestEnum.QuestRequirementType.PROGRESSION:
                questProgressReq = new QuestProgressRequirement();
                _questData.GetQuestRequirement.CloneData(questProgressReq);
                break;
            default:
                break;
        }
        // A new list replaces the old one before the checkers are rebuilt, so a list object handed
        // out earlier by UpdateQuestRequirement keeps its old entries.
        questRequirementCheckerList = new List<QuestRequirementChecker>();
        SetQuestRequirementText();

        questPreCompleteData = _questData.questPreCompleteData;
        questPostCompleteData = _questData.questPostCompleteData;
    }

    /// <summary>
    /// Takes the quest: marks it active and TAKEN and wires up the requirement on first use. It
    /// then runs CheckQuestDataState so a requirement that is already met is picked up straight
    /// away, runs the pre-complete data and reports progress.
    /// </summary>
    public void Activate()
    {
        questActive = true;
        questState = QuestEnum.QuestState.TAKEN.ToString();        
        if(!initialize)
        {
            initialize = true;
            // INIT receives the parsed ID, which is NONE when questID is not a ChemistQuestID
            // name.
            GetQuestRequirement.INIT(GetQuestIDEnum);
            // The handler is added only inside the initialize guard, so a second Activate does not
            // subscribe CheckQuestDataState twice.
            GetQuestRequirement.OnRequirementComplete += CheckQuestDataState;
            GetQuestRequirement.SetQuestTrackerEvent();
        }
        // With isBypassReport set and the requirement already fulfilled, this calls Complete, so
        // the quest can already be COMPLETE when the pre-complete data runs below.
        CheckQuestDataState();
        if(questPreCompleteData != null)
        {
            questPreCompleteData.Execute(false);
        }
        QuestDataManager.UPDATE_QUEST_PROGRESS(this);
    }

    /// <summary>
    /// Follows the same sequence as Activate, but passes the saved quest to the requirement's LOAD
    /// between INIT and setting the tracker events, so the state check sees the restored progress.
    /// The pre-complete data runs with true instead of false.
    /// </summary>
    public void Activate(QuestData questData)
    {
        questActive = true;
        questState = QuestEnum.QuestState.TAKEN.ToString();
        if (!initialize)
        {
            initialize = true;
            GetQuestRequirement.INIT(GetQuestIDEnum);
            GetQuestRequirement.OnRequirementComplete += CheckQuestDataState;
            GetQuestRequirement.LOAD(questData);
            GetQuestRequirement.SetQuestTrackerEvent();
        }
        CheckQuestDataState();
        if (questPreCompleteData != null)
        {
            questPreCompleteData.Execute(true);
        }
        QuestDataManager.UPDATE_QUEST_PROGRESS(this);
    }

    /// <summary>
    /// Ends the quest, first marking it inactive and COMPLETE so a re-entrant CheckQuestDataState
    /// returns at once. If the quest was initialised, it submits collected items when a report is
    /// required and removes the tracker events. Then the quest leaves the active list, board quests
    /// feed the achievement check, and the post-complete data runs.
    /// </summary>
    public void Complete()
    {
        questActive = false;
        questState = QuestEnum.QuestState.COMPLETE.ToString();
        if(initialize)
        {
            if (!isBypassReport)
            {
                // Only collect requirements hand items over; other types complete without touching
                // the inventory here.
                if (GetQuestRequirement is QuestCollectRequirement)
                {
                    PlayerData.SubmitQuestItem(questCollectReq);
                }
            }
            GetQuestRequirement.RemoveQuestTrackerEvent();
        }

        QuestDataManager.REMOVE_ACTIVE_QUEST(this);

        if(isQuestBoard)
        {
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.CLEAR_QUEST, 1);
        }

        ExecuteComplete();
    }

    /// <summary>
    /// Runs the post-complete data and then reports progress, so the manager sees the COMPLETE
    /// state after that data has executed.
    /// </summary>
    private void ExecuteComplete()
    {
        if (questPostCompleteData != null)
        {
            questPostCompleteData.Execute(false);
        }
        QuestDataManager.UPDATE_QUEST_PROGRESS(this);
    }

    /// <summary>
    /// Returns the quest to inactive and AVAILABLE and removes tracker events if it was
    /// initialised. The requirement objects, their progress and the completion subscription are
    /// left in place.
    /// </summary>
    public void Reset()
    {
        questActive = false;
        questState = QuestEnum.QuestState.AVAILABLE.ToString();
        if(initialize)
        {
            GetQuestRequirement.RemoveQuestTrackerEvent();
        }
        QuestDataManager.UPDATE_QUEST_PROGRESS(this);
    }

    /// <summary>
    /// Handles the requirement's completion event and is also called from both Activate overloads.
    /// It ignores quests that are not yet taken or already done. Otherwise it sets FULFILL or TAKEN
    /// to match the requirement, or completes the quest directly when no report is needed.
    /// </summary>
    public void CheckQuestDataState()
    {
        if (questState == QuestEnum.QuestState.AVAILABLE.ToString() ||
            questState == QuestEnum.QuestState.COMPLETE.ToString()) { return; }

        var check = GetQuestRequirement.GetIsFulfilled;
        if (GetQuestRequirement.GetIsFulfilled)
        {
            if (isBypassReport)
            {
                // Complete has already reported progress through ExecuteComplete, so on this path
                // the update below runs a second time.
                Complete();
            }
            else
            {
                questState = QuestEnum.QuestState.FULFILL.ToString();
            }
        }
        else
        {
            // A requirement that is no longer fulfilled moves a FULFILL quest back to TAKEN.
            questState = QuestEnum.QuestState.TAKEN.ToString();
        }

        QuestDataManager.UPDATE_QUEST_PROGRESS(this);
    }

    /// <summary>
    /// Forwards this quest to QuestDataManager.ACTIVE_QUEST_UPDATE.
    /// </summary>
    public void OnQuestUpdate()
    {
        QuestDataManager.ACTIVE_QUEST_UPDATE(this);
    }

    /// <summary>
    /// Copies saved progress from another quest into this quest's requirement, entry by entry, for
    /// kill, event and progression requirements only. The loops run over this quest's list lengths,
    /// and other requirement types are left unchanged.
    /// </summary>
    public void LoadQuest(QuestData _data)
    {
        switch (GetQuestRequirementType)
        {
            case QuestEnum.QuestRequirementType.KILL_MONSTERS:
                for (int i = 0; i < questKillReq.CURRENT_KILL_MONSTER.Count; i++)
                {
                    questKillReq.CURRENT_KILL_MONSTER[i] = _data.questKillReq.CURRENT_KILL_MONSTER[i];
                }
                break;
            case QuestEnum.QuestRequirementType.TRIGGER_EVENT:
                for (int i = 0; i < questEventReq.CURRENT_EVENT_TRIGGERED.Count; i++)
                {
                    questEventReq.CURRENT_EVENT_TRIGGERED[i] = _data.questEventReq.CURRENT_EVENT_TRIGGERED[i];
                }
                break;
            case QuestEnum.QuestRequirementType.PROGRESSION:
                questProgressReq.CURRENT_CAULDRON_LEVEL = _data.questProgressReq.CURRENT_CAULDRON_LEVEL;
                questProgressReq.CURRENT_FP_COUNT = _data.questProgressReq.CURRENT_FP_COUNT;
                questProgressReq.CURRENT_EVENT_TAG_COUNT = _data.questProgressReq.CURRENT_EVENT_TAG_COUNT;
                questProgressReq.CURRENT_TOWN_UPGRADE_COUNT = _data.questProgressReq.CURRENT_TOWN_UPGRADE_COUNT;
                break;
        }
    }

    /// <summary>
    /// Builds the localisation key from questName minus its last three characters, except board
    /// quests, which use the whole name. For example, a 12-character name becomes "Quest/" plus its
    /// first 9 characters. questName must be at least three characters long.
    /// </summary>
    public string GetQuestName
    {
        get
        {
            string _name = questName.Substring(0, questName.Length - 3);
            if (isQuestBoard)
            {
                _name = questName;
            }
            return FungsiJagat.GetLocalizeText("Quest/" + _name);
        }
    }

    /// <summary>
    /// Any questReqType text that is not a value name yields NONE.
    /// </summary>
    public QuestEnum.QuestRequirementType GetQuestRequirementType
    {
        get
        {
            if(!Enum.TryParse(questReqType, out QuestEnum.QuestRequirementType _result))
            {
                return QuestEnum.QuestRequirementType.NONE;
            }

            return _result;
        }
    }

    /// <summary>
    /// Returns the requirement field chosen by questReqType, or null for NONE and any other type.
    /// Activate, Complete and CheckQuestDataState use the result directly, so questReqType must
    /// name one of the listed types before they run.
    /// </summary>
    public QuestRequirement GetQuestRequirement
    {
        get
        {
            switch (GetQuestRequirementType)
            {
                case QuestEnum.QuestRequirementType.KILL_MONSTERS:
                    return questKillReq;
                case QuestEnum.QuestRequirementType.COLLECT_ITEMS:
                    return questCollectReq;
                case QuestEnum.QuestRequirementType.ITEM_DELIVERY:
                    return questDeliveryReq;
                case QuestEnum.QuestRequirementType.TALK_TO_NPC:
                    return questTalkReq;
                case QuestEnum.QuestRequirementType.TRIGGER_EVENT:
                    return questEventReq;
                case QuestEnum.QuestRequirementType.PROGRESSION:
                    return questProgressReq;
                default:
                    return null;
            }
        }
    }

    public bool GetQuestActive => questActive;

    /// <summary>
    /// Parses questState, falling back to AVAILABLE for text that is not a state name.
    /// </summary>
    public QuestEnum.QuestState GetQuestState 
    {
        get
        {
            if(!Enum.TryParse(questState, out QuestEnum.QuestState _result))
            {
                return QuestEnum.QuestState.AVAILABLE;
            }

            return _result;
        }
    }
    
    /// <summary>
    /// Returns the localised description; board quests also get the localised rewards label and
    /// GetRewardText, set between blank lines.
    /// </summary>
    public string GetQuestInfoDetail 
    {
        get
        {
            string _questText = FungsiJagat.GetLocalizeText("Quest/" + questInfoDetail);

            if (isQuestBoard)
            {
                _questText += "\n\n" + FungsiJagat.GetLocalizeText("UI/UI_REWARDS") + " :\t" + GetRewardText + "\n\n";
            }
            return _questText;
        }
    }

    /// <summary>
    /// Compares the stored string directly with COMPLETE, without parsing.
    /// </summary>
    public bool questComplete => questState == QuestEnum.QuestState.COMPLETE.ToString();

    public CompleteData GetQuestRewardData
    { 
        get
        {
            return questPostCompleteData;
        }
    }

    /// <summary>
    /// Returns the position used for the quest. The override position wins if set. Otherwise, for
    /// event requirements, it averages the positions of the area, door and portal triggers of the
    /// first listed event, returning during the first loop pass. Triggers at (2, 4) and (6, 8) give
    /// (4, 6). Other requirement types, and an event list with no entries, give Vector2.zero.
    /// </summary>
    public Vector2 GetQuestPosition
	{
		get
		{
            if (isOverridePosition) { return questPosition; }

			if (GetQuestRequirementType == QuestEnum.QuestRequirementType.TRIGGER_EVENT)
			{
                foreach (QuestEventRequirement_List _targetTriggerEvent in questEventReq.TARGET_EVENT_TRIGGERED)
                {
                    // Counts the position-bearing triggers that the summed position is divided by;
                    // triggers of other types add nothing and are not counted.
                    int _divider = 0;
                    Vector2 _pos = new Vector2();

                    var eventTriggerList = ChemistEventManager.GET_EVENT_BY_ID(_targetTriggerEvent.GetEventID).chemistEventTrigger;

                    foreach (var _item in eventTriggerList)
                    {
                        switch (_item.GetTriggerType)
                        {
                            case GlobalEnum.TriggerType.AREA:
                                _pos += ChemistEventManager.GetTriggerPos(_item.GetTriggerPos);
                                _divider++;
                                break;
                            case GlobalEnum.TriggerType.DOOR:
                                _pos += ChemistEventManager.GetTriggerPos(_item.GetTriggerDoor);
                                _divider++;
                                break;
                            case GlobalEnum.TriggerType.PORTAL:
                                _pos += ChemistEventManager.GetTriggerPos(_item.GetTriggerPortal);
                                _divider++;
                                break;
                            default:
                                break;
                        }

                    }

                    _pos.x /= _divider;
                    _pos.y /= _divider;

                    return _pos;
                }
			}
            return Vector2.zero;
        }
	}

    /// <summary>
    /// Gives a label for the first trigger of the first listed event: its area position, door ID or
    /// portal ID as text. Every switch branch returns, so only that first trigger is inspected, and
    /// a trigger of any other type gives an empty string.
    /// </summary>
    public string GetQuestTriggerString
    {
        get
        {
            if(isOverridePosition) { return ""; }

            if (GetQuestRequirementType == QuestEnum.QuestRequirementType.TRIGGER_EVENT)
            {
                foreach (QuestEventRequirement_List _targetTriggerEvent in questEventReq.TARGET_EVENT_TRIGGERED)
                {
                    var eventTriggerList = ChemistEventManager.GET_EVENT_BY_ID(_targetTriggerEvent.GetEventID).chemistEventTrigger;

                    foreach (var _item in eventTriggerList)
                    {
                        switch (_item.GetTriggerType)
                        {
                            case GlobalEnum.TriggerType.AREA:
                                TriggerPosition _pos = _item.GetTriggerPos;
                                return _pos.ToString();
                            case GlobalEnum.TriggerType.DOOR:
                                GlobalEnum.DoorID _door = _item.GetTriggerDoor;
                                return _door.ToString();
                            case GlobalEnum.TriggerType.PORTAL:
                                GlobalEnum.PortalID _portal = _item.GetTriggerPortal;
                                return _portal.ToString();
                            default:
                                return string.Empty;
                        }
                    }
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Collects labels for every area, door and portal trigger across all listed events, in list
    /// order and keeping duplicates. It returns an empty list when the position is overridden or
    /// the requirement is not an event.
    /// </summary>
    public List<string> GetQuestTriggerList
    {
        get
        {
            List<string> _t = new List<string>();
            if (isOverridePosition) { return _t; }

            if (GetQuestRequirementType == QuestEnum.QuestRequirementType.TRIGGER_EVENT)
            {
                foreach (QuestEventRequirement_List _targetTriggerEvent in questEventReq.TARGET_EVENT_TRIGGERED)
                {
                    var eventTriggerList = ChemistEventManager.GET_EVENT_BY_ID(_targetTriggerEvent.GetEventID).chemistEventTrigger;

                    foreach (var _item in eventTriggerList)
                    {
                        switch (_item.GetTriggerType)
                        {
                            case GlobalEnum.TriggerType.AREA:
                                TriggerPosition _pos = _item.GetTriggerPos;
                                _t.Add(_pos.ToString());
                                break;
                            case GlobalEnum.TriggerType.DOOR:
                                GlobalEnum.DoorID _door = _item.GetTriggerDoor;
                                _t.Add(_door.ToString());
                                break;
                            case GlobalEnum.TriggerType.PORTAL:
                                GlobalEnum.PortalID _portal = _item.GetTriggerPortal;
                                _t.Add(_portal.ToString());
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return _t;
        }
    }

    /// <summary>
    /// Starts from MAIN and switches to SIDE when questID lacks the QUEST_MAIN text. questBlocked
    /// overrides either with FORBID, so a blocked main quest reports FORBID.
    /// </summary>
    public QuestEnum.QuestType GetQuestType
    {
        get
        {
            QuestEnum.QuestType _questType = QuestEnum.QuestType.MAIN;

            if (!questID.Contains(QUEST_MAIN))
            {
                _questType = QuestEnum.QuestType.SIDE;
            }

            if(questBlocked)
            {
                _questType = QuestEnum.QuestType.FORBID;
            }
            return _questType;
        }
    }    

    /// <summary>
    /// Refreshes the completion flags and texts of the existing checkers without creating new ones,
    /// and returns the same list object. SetQuestRequirementText must have built the list first,
    /// since each update indexes it by position.
    /// </summary>
    public virtual List<QuestRequirementChecker> UpdateQuestRequirement()
	{
        UpdateCollectRequirement(questCollectReq != null);
        UpdateKillRequirement(questKillReq != null);
        UpdateEventRequirement(questEventReq != null);
        UpdateDeliveryRequirement(questDeliveryReq != null);
        UpdateProgressRequirement(questProgressReq != null);

        return questRequirementCheckerList;
    }

    /// <summary>
    /// Clears and rebuilds the checker list. Each generator returns at once unless its requirement
    /// object exists, and entries are appended in the order collect, kill, event, delivery,
    /// progress.
    /// </summary>
    public void SetQuestRequirementText()
    {
        questRequirementCheckerList.Clear();

        GenerateCollectRequirement(questCollectReq != null);
        GenerateKillRequirement(questKillReq != null);
        GenerateEventRequirement(questEventReq != null);
        GenerateDeliveryRequirement(questDeliveryReq != null);
        GenerateProggessRequirement(questProgressReq != null);
    }

    /// <summary>
    /// Creates one checker per target item, showing the quantity in the player's inventory against
    /// the target count, and writes the same text back onto the target entry. With
    /// generateRequirement set, the prefix is formatted from the item's coloured name and padded
    /// with tabs so the counts line up. The prefix wording comes from the first item's source, so
    /// the target list must not be empty.
    /// </summary>
    private void GenerateCollectRequirement(bool _collect)
    {
        if(!_collect) { return; }

        int _currentCollect = 0;
        var _itemId = ItemEnum.ItemID.EMPTY;
        ItemData _item;
        ItemData _itemBag;

        var _itemSource = ItemDataManager.GET_ITEM_SOURCE(questCollectReq.TARGET_COLLECT_ITEM[0].GetItem);
        string _prefix = GeneratePrefixText(_itemSource);
        // Works out the shared tab-stop target: the prefix length plus the longest item name,
        // minus COLOR_CODE_LENGTH + 3, divided by ten and floored. If that difference is 19, the
        // target is 1.
        int _countPrefixText = Mathf.FloorToInt((_prefix.Length + questCollectReq.GetLongestItemRequirementName - (StaticParameter.COLOR_CODE_LENGTH + 3))/10f);

        int _innerCal = 0;

        for (int i = 0; i < questCollectReq.TARGET_COLLECT_ITEM.Count; i++)
        {
            QuestRequirementChecker _checker = new QuestRequirementChecker();
            _itemId = questCollectReq.TARGET_COLLECT_ITEM[i].GetItem;
            _item = new ItemData();
            _item.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemId));
            _itemBag = PlayerData.GetItemDataFromInventory(_itemId);

            _currentCollect = 0;
            // An EMPTY item ID from the inventory lookup means the player holds none, so the count
            // stays 0.
            if (_itemBag.itemID != ItemEnum.ItemID.EMPTY)
            {
                _currentCollect = _itemBag.itemQty;
            }

            if (generateRequirement)
            {
                _checker.complete = (_currentCollect >= questCollectReq.TARGET_COLLECT_ITEM[i].count) ? true : false;
                _checker.prefixText = string.Format(_prefix, _item.itemNameWithColor);
                
                // Measures how many ten-character stops this item's prefix fills, minus
                // COLOR_CODE_LENGTH. Tabs are then added until it reaches the shared target, plus
                // one more. With a target of 1, a prefix filling 0 stops gets two tabs and one
                // filling 1 stop gets one.
                _innerCal = Mathf.FloorToInt((_checker.prefixText.Length - (StaticParameter.COLOR_CODE_LENGTH))/10f);

                while(_innerCal < _countPrefixText)
                {
                    _innerCal++;
                    _checker.prefixText += "\t";
                }

                _checker.prefixText += "\t";
            }
            else
            {
                _checker.prefixText = GenerateRequirementFromI2Loc(i);
            }

            // Appends a count such as "(3/5)" for 3 held of 5 required; the held count is not
            // capped at the target here.
            _checker.requirementText = string.Format(_checker.prefixText + "({0}/{1})", _currentCollect.ToString(), questCollectReq.TARGET_COLLECT_ITEM[i].count.ToString());

            questCollectReq.TARGET_COLLECT_ITEM[i].requirementText = _checker.requirementText;
        
            questRequirementCheckerList.Add(_checker);
        }
        
    }

    /// <summary>
    /// Re-reads the inventory quantity for each target item. An AVAILABLE quest always shows 0,
    /// while taken, fulfilled and complete quests show the amount held. Checker i is matched to
    /// target item i, so collect checkers must start at index 0 of the list.
    /// </summary>
    private void UpdateCollectRequirement(bool _collect)
    {
        if (!_collect) { return; }

        int _currentCollect = 0;
        ItemData _item;

        int _complete = 0;

        for (int i = 0; i < questCollectReq.TARGET_COLLECT_ITEM.Count; i++)
        {
            _item = PlayerData.GetItemDataFromInventory(questCollectReq.TARGET_COLLECT_ITEM[i].GetItem);
            
            _currentCollect = 0;
            
            switch (GetQuestState)
            {
                case QuestEnum.QuestState.AVAILABLE:
                    _currentCollect = 0;
                    break;
                case QuestEnum.QuestState.TAKEN:
                case QuestEnum.QuestState.FULFILL:
                case QuestEnum.QuestState.COMPLETE:
                    if (_item.itemID != ItemEnum.ItemID.EMPTY)
                    {
                        _currentCollect = _item.itemQty;
                    }
                    break;
                default:
                    break;
            }

            questRequirementCheckerList[i].complete = (_currentCollect >= questCollectReq.TARGET_COLLECT_ITEM[i].count) ? true : false;

            if(questRequirementCheckerList[i].complete) 
            { 
                _complete++; 
            }

            questRequirementCheckerList[i].requirementText = string.Format(questRequirementCheckerList[i].prefixText + "({0}/{1})", _currentCollect.ToString(), questCollectReq.TARGET_COLLECT_ITEM[i].count.ToString());

            questCollectReq.TARGET_COLLECT_ITEM[i].requirementText = questRequirementCheckerList[i].requirementText;
        }
    }

    /// <summary>
    /// Adds one checker per target monster, showing 0 of the target count. Monster names come from
    /// the battle controller's enemy pool when it exists and the monster is not NONE; otherwise the
    /// text "Battle Controller Missing " is used. Real kill counts appear only after
    /// UpdateKillRequirement runs.
    /// </summary>
    private void GenerateKillRequirement(bool _kill)
    {
        if (!_kill) { return; }

        string _prefix = GeneratePrefixText(QuestEnum.QuestRequirementType.KILL_MONSTERS);
        int _current = 0;
        int _target = 0;

        ChemistBattleAI.EnemyPoolingController _enemyPooling = null;

        if(BattleController.Instance != null)
        {
            _enemyPooling = BattleController.Instance.enemyPoolingController;
        }

        for (int i = 0; i < questKillReq.TARGET_KILL_MONSTER.Count; i++)
        {
            var _checker = new QuestRequirementChecker();
            
            _current = 0;
            _target = questKillReq.TARGET_KILL_MONSTER[i].count;

            if (generateRequirement)
            {
                string _preText = "Battle Controller Missing ";
                if(_enemyPooling != null && questKillReq.TARGET_KILL_MONSTER[i].GetMonster != MonsterEnum.MonsterID.NONE)
                {
                    _preText = _enemyPooling.GetEnemyData(questKillReq.TARGET_KILL_MONSTER[i].GetMonster).monsterNameWithColor;
                }

                _checker.prefixText = string.Format(_prefix, _preText) + "\t";
            }

            _checker.requirementText = string.Format(_checker.prefixText + "({0}/{1})", _current.ToString(), _target.ToString());

            questRequirementCheckerList.Add(_checker);
            
        }
    }

    /// <summary>
    /// Reads kill counts from CURRENT_KILL_MONSTER at the same index as TARGET_KILL_MONSTER, so the
    /// two lists must line up. A checker is complete once its count reaches the target.
    /// </summary>
    private void UpdateKillRequirement(bool _kill)
    {
        if (!_kill) { return; }

        int _current; 
        int _target;
        int _complete = 0;

        for (int i = 0; i < questKillReq.TARGET_KILL_MONSTER.Count; i++)
        {
            var _checker = questRequirementCheckerList[i];
            
            _target = questKillReq.TARGET_KILL_MONSTER[i].count;
            _current = questKillReq.CURRENT_KILL_MONSTER[i].count;

            _checker.complete = (_current >= _target) ? true : false;

            if(_checker.complete) 
            { 
                _complete++; 
            }

            // Caps the displayed count: 7 kills against a target of 5 shows (5/5), while complete
            // was already set from the uncapped value.
            if(_current >= _target) { _current = _target; }
            _checker.requirementText = string.Format(questRequirementCheckerList[i].prefixText + "({0}/{1})", _current, _target);
        }
    }

    /// <summary>
    /// Adds one checker per target event, each incomplete when created. When generating, the
    /// event's time string picks the with-time or without-time wording, and triggerOnNpc picks talk
    /// wording over event wording. The format receives the event's trigger string as {0} and the
    /// time as {1}. There is no count part, so requirementText equals the prefix.
    /// </summary>
    private void GenerateEventRequirement(bool _event)
    {
        if (!_event) { return; }

        if(questEventReq != null)
        {
            string _prefix;
            string _arg1;
            string _arg3;

            for (int i = 0; i < questEventReq.TARGET_EVENT_TRIGGERED.Count; i++)
            {
                var _checker = new QuestRequirementChecker();
                _checker.complete = false;
                var ev = ChemistEventManager.GET_EVENT_BY_ID(questEventReq.TARGET_EVENT_TRIGGERED[i].GetEventID);

                if (generateRequirement)
                {
                    _arg3 = ev.GetEventTimeString;

                    if(!ev.triggerOnNpc)
                    {
                        _prefix = GenerateEventPrefixText(QuestEnum.QuestRequirementType.TRIGGER_EVENT, _arg3 != "");
                    }
                    else
                    {
                        _prefix = GenerateEventPrefixText(QuestEnum.QuestRequirementType.TALK_TO_NPC, _arg3 != "");
                    }

                    _arg1 = ev.GetEventTriggerString;
                    string _arg2 = ev.GetEventDayString;
                    
                    _checker.prefixText = string.Format(_prefix, _arg1, _arg3);
                }
                else
                {
                    _checker.prefixText = GenerateRequirementFromI2Loc(i);
                }

                _checker.requirementText = _checker.prefixText;

                questRequirementCheckerList.Add(_checker);
            }
        }
    }

    /// <summary>
    /// Copies each target event's triggered flag onto the checker at the same index; the text does
    /// not change.
    /// </summary>
    private void UpdateEventRequirement(bool _event)
    {
        if (!_event) { return; }
        
        for (int i = 0; i < questEventReq.TARGET_EVENT_TRIGGERED.Count; i++)
        {
            var _checker = questRequirementCheckerList[i];
            
            _checker.complete = questEventReq.TARGET_EVENT_TRIGGERED[i].triggered;

            _checker.requirementText = _checker.prefixText;
        }
    }

    /// <summary>
    /// Adds one checker per delivery target, formatted with the required delivery as {0} and the
    /// recipient as {1}. The recipient is the localised delivery-box label for DELIVERY_BOX and the
    /// NPC's coloured name from NPCManager otherwise.
    /// </summary>
    private void GenerateDeliveryRequirement(bool _delivery)
    {
        if (!_delivery) { return; }

        string _prefix = GeneratePrefixText(QuestEnum.QuestRequirementType.ITEM_DELIVERY);

        for (int i = 0; i < questDeliveryReq.TARGET_DELIVERY.Count; i++)
        {
            QuestRequirementChecker _checker = new QuestRequirementChecker();
            _checker.complete = false;

            if (generateRequirement)
            {
                var listdeliver = questDeliveryReq.TARGET_DELIVERY[i];

                NPCEnum.NpcID _npcID = listdeliver.GetNpcID;
                _checker.prefixText = string.Format(_prefix, listdeliver.GetDeliveryReq, (_npcID == NPCEnum.NpcID.DELIVERY_BOX) ? GetPrefixDeliveryBox : NPCManager.GET_NPC_DATA(_npcID).GetNPCNameWithColor);
            }
            else
            {
                _checker.prefixText = GenerateRequirementFromI2Loc(i);
            }
            
            _checker.requirementText = _checker.prefixText;
            questRequirementCheckerList.Add(_checker);
        }
    }

    /// <summary>
    /// Wraps the localised delivery-box label in a rich-text colour tag, with a leading space
    /// inside the tag.
    /// </summary>
    public string GetPrefixDeliveryBox => "<#008087> " + FungsiJagat.GetLocalizeText("UI/UI_DELIVERY_BOX") + "</color>";

    /// <summary>
    /// Marks a target done when its npcID text, parsed to an NpcID, appears in CURRENT_DELIVERY.
    /// Completion is tracked per recipient, so two targets for the same NPC complete together.
    /// </summary>
    private void UpdateDeliveryRequirement(bool _delivery)
    {
        if (!_delivery) { return; }

        NPCEnum.NpcID _checkNpcId = NPCEnum.NpcID.NONE;

        for (int i = 0; i < questDeliveryReq.TARGET_DELIVERY.Count; i++)
        {
            var _checker = questRequirementCheckerList[i];
            Enum.TryParse(questDeliveryReq.TARGET_DELIVERY[i].npcID, out _checkNpcId);
            _checker.complete = questDeliveryReq.CURRENT_DELIVERY.Contains(_checkNpcId);
            _checker.requirementText = _checker.prefixText;
        }
    }

    /// <summary>
    /// Adds a single checker for progression quests, using the first localised requirement line as
    /// its text. The prefix gets a trailing tab so UpdateProgressRequirement can append a count.
    /// </summary>
    private void GenerateProggessRequirement(bool _progress)
    {
        if (!_progress) { return; }

        QuestRequirementChecker _checker = new QuestRequirementChecker();

        _checker.complete = false;

        int _target = questProgressReq.TARGET_EVENT_TAG_COUNT;
        int _current = questProgressReq.CURRENT_EVENT_TAG_COUNT;

        _checker.prefixText = GenerateRequirementFromI2Loc(0) + "\t";
        _checker.requirementText = GenerateRequirementFromI2Loc(0);

        questRequirementCheckerList.Add(_checker);
    }

    /// <summary>
    /// Updates the single progression checker at index 0. It shows event-tag progress when an
    /// event-tag target is set, for example a target of 4 with 1 done gives the prefix plus
    /// "(1/4)", and otherwise FP progress when an FP target is set. With neither set, the text
    /// stays as generated, and this method never marks the checker complete.
    /// </summary>
    private void UpdateProgressRequirement(bool _progress)
    {
        if (!_progress) { return; }

        var _checker = questRequirementCheckerList[0];
        _checker.complete = false;

        int _target = 0;
        int _current = 0;

        if(questProgressReq.TARGET_EVENT_TAG_COUNT > 0)
        {
            _target = questProgressReq.TARGET_EVENT_TAG_COUNT;
            _current = questProgressReq.CURRENT_EVENT_TAG_COUNT;
            _checker.requirementText = string.Format(_checker.prefixText + "({0}/{1})", _current, _target);
        }
        else if (questProgressReq.TARGET_FP_COUNT > 0)
        {
            _target = questProgressReq.TARGET_FP_COUNT;
            _current = questProgressReq.CURRENT_FP_COUNT;
            _checker.requirementText = string.Format(_checker.prefixText + "({0}/{1})", _current, _target);
        }
    }

    /// <summary>
    /// Builds the key from questID, "_REQ_0" and the one-based index under the "Quest/" group.
    /// Index 0 gives questID + "_REQ_01", and index 9 gives questID + "_REQ_010".
    /// </summary>
    private string GenerateRequirementFromI2Loc(int _idx)
    {
        string _key = questID + "_REQ_0" + (_idx + 1).ToString();
        return FungsiJagat.GetLocalizeText("Quest/" + _key);
    }

    /// <summary>
    /// Rebuilds the checker list the same way as for any other quest.
    /// </summary>
    public void SetQuestBoardRequiremenetText()
    {
        SetQuestRequirementText();
    }

    /// <summary>
    /// Shows collect and kill checkers as incomplete with zero progress, such as "(0/5)", whatever
    /// the inventory or kill counts are. It indexes the checker list from zero, like the other
    /// update methods.
    /// </summary>
    public void UpdateQuestBoardRequiremenetText()
    {
        if(questCollectReq != null)
        {
            ItemData _item;

            for (int i = 0; i < questCollectReq.TARGET_COLLECT_ITEM.Count; i++)
            {
                _item = PlayerData.GetItemDataFromInventory(questCollectReq.TARGET_COLLECT_ITEM[i].GetItem);

                if (_item.itemID != ItemEnum.ItemID.EMPTY)
                {
                    var item1 = _item.itemQty;
                }

                questRequirementCheckerList[i].complete = false;

                questRequirementCheckerList[i].requirementText = string.Format(questRequirementCheckerList[i].prefixText + "({0}/{1})", 0, questCollectReq.TARGET_COLLECT_ITEM[i].count.ToString());

            }
        }

        if(questKillReq != null)
        {
            int _target;

            for (int i = 0; i < questKillReq.TARGET_KILL_MONSTER.Count; i++)
            {
                var _checker = questRequirementCheckerList[i];

                _target = questKillReq.TARGET_KILL_MONSTER[i].count;

                _checker.complete = false;

                _checker.requirementText = string.Format(questRequirementCheckerList[i].prefixText + "({0}/{1})", 0, _target);
            }
        }
    }

    /// <summary>
    /// Returns the reward text from the post-complete data, or an empty string when there is none.
    /// </summary>
    public string GetRewardText
    {
        get
        {
            string text = "";
            if (questPostCompleteData!= null)
            {
                text = questPostCompleteData.GetRewardText;
            }

            return text;
        }
    }

    /// <summary>
    /// Maps an item source to a localisation key: foraged items get the COLLECT wording and crafted
    /// items the CRAFT wording.
    /// </summary>
    private string GeneratePrefixText(ItemEnum.ItemSource _itemSource)
    {
        string _result = "";

        switch (_itemSource)
        {
            case ItemEnum.ItemSource.FORAGING:
                _result = "COLLECT";
                break;
            case ItemEnum.ItemSource.CRAFT:
                _result = "CRAFT";
                break;
            default:
                break;
        }

        return FungsiJagat.GetLocalizeText("Quest/" + _result);
    }

    /// <summary>
    /// Maps each requirement type to its localisation key; progression has no entry here.
    /// </summary>
    private string GeneratePrefixText(QuestEnum.QuestRequirementType _type)
    {
        string _result = "";

        switch (_type)
        {
            case QuestEnum.QuestRequirementType.COLLECT_ITEMS:
                _result = "COLLECT";
                break;
            case QuestEnum.QuestRequirementType.KILL_MONSTERS:
                _result = "KILL";
                break;
            case QuestEnum.QuestRequirementType.TRIGGER_EVENT:
                _result = "EVENT_WITH_TIME";
                break;
            case QuestEnum.QuestRequirementType.ITEM_DELIVERY:
                _result = "DELIVERY_NEW";
                break;
            case QuestEnum.QuestRequirementType.TALK_TO_NPC:
                _result = "TALK";
                break;
            default:
                break;
        }

        return FungsiJagat.GetLocalizeText("Quest/" + _result);
    }

    /// <summary>
    /// Picks between with-time and without-time wording for talk and event requirements.
    /// </summary>
    private string GenerateEventPrefixText(QuestEnum.QuestRequirementType _type, bool _time)
    {
        string _result = "";

        switch (_type)
        {
            case QuestEnum.QuestRequirementType.TALK_TO_NPC:
                if (_time)
                {
                    _result = "TALK_WITH_TIME";
                }
                else
                {
                    _result = "TALK_WITHOUT_TIME";
                }
                break;
            case QuestEnum.QuestRequirementType.TRIGGER_EVENT:
                if (_time)
                {
                    _result = "EVENT_WITH_TIME";
                }
                else
                {
                    _result = "EVENT_WITHOUT_TIME";
                }
                break;
            default:
                break;
        }

        return FungsiJagat.GetLocalizeText("Quest/" + _result);
    }

    public string GetQuestID => questID;
    /// <summary>
    /// Parses questID into a ChemistQuestID, with NONE when the ID is not a value name; this is the
    /// value the requirement receives in INIT.
    /// </summary>
    public ChemistQuestEnum.ChemistQuestID GetQuestIDEnum
    {
        get
        {
            if(!Enum.TryParse(questID, out ChemistQuestEnum.ChemistQuestID _result))
            {
                return ChemistQuestEnum.ChemistQuestID.NONE;
            }

            return _result;
        }
    }

    /// <summary>
    /// Collect and kill quests are never blocked. Delivery and event quests are blocked outright
    /// when the player lacks the trust level on a non-board quest, and otherwise when any related
    /// NPC is sick or away. Events that ignore reputation make the getter return false before
    /// either event check, even if the delivery part already found a blocked NPC.
    /// </summary>
    public bool questBlocked
    {
        get
        {
            bool blocked = false;

            if (questCollectReq != null)
            {
                return false;
            }

            if (questKillReq != null)
            {
                return false;
            }

            if (questDeliveryReq != null)
            {
                if (!PlayerData.GetTrustLevel && !isQuestBoard)
                {
                    return true;
                }

                // Scans every related NPC, including those from events, so an event NPC who is
                // away also blocks through the delivery check.
                var _listNpcs = GetRelatedNpc;
                for (int i = 0; i < _listNpcs.Count; i++)
                {
                    NPCDatas _npc = NPCManager.GET_NPC_DATA(_listNpcs[i]);
                    if (_npc != null)
                    {
                        if (_npc.GetHealthData.isSick || _npc.GetHealthData.isAway)
                        {
                            blocked = true;
                        }
                    }
                }
            }

            if (questEventReq != null)
            {
                if (isEventIgnoreReputation)
                {
                    return false;
                }

                if(!PlayerData.GetTrustLevel && !isQuestBoard)
                {
                    return true;
                }

                var _listNpcs = GetRelatedNpc;
                for (int i = 0; i < _listNpcs.Count; i++)
                {
                    NPCDatas _npc = NPCManager.GET_NPC_DATA(_listNpcs[i]);
                    if (_npc.GetHealthData.isSick || _npc.GetHealthData.isAway)
                    {
                        blocked = true;
                    }
                }
            }

            return blocked;
        }
    }

    /// <summary>
    /// Gathers NPCs from every target event through the event manager, then from every delivery
    /// target, skipping NONE and any NPC already listed. Each NPC appears once, in first-seen
    /// order.
    /// </summary>
    public List<NPCEnum.NpcID> GetRelatedNpc
    {
        get
        {
            List<NPCEnum.NpcID> _returnList = new List<NPCEnum.NpcID>();
            List<NPCEnum.NpcID> _npcList = new List<NPCEnum.NpcID>();
            
            if(questEventReq != null)
            {
                var events = questEventReq.TARGET_EVENT_TRIGGERED;
                for (int i = 0; i < events.Count; i++)
                {
                    var _relatedNpcs = ChemistEventManager.GET_RELATED_NPC(events[i].GetEventID);
                    for (int j = 0; j < _relatedNpcs.Count; j++)
                    {
                        NPCEnum.NpcID _npc = _relatedNpcs[j];
                        if (!_returnList.Contains(_npc) && _npc != NPCEnum.NpcID.NONE)
                        {
                            _returnList.Add(_npc);
                        }
                    }
                }
            }

            if(questDeliveryReq != null)
            {
                var targets = questDeliveryReq.TARGET_DELIVERY;
                for (int i = 0; i < targets.Count; i++)
                {
                    NPCEnum.NpcID _npc = targets[i].GetNpcID;
                    if(!_returnList.Contains(_npc) && _npc != NPCEnum.NpcID.NONE)
                    {
                        _returnList.Add(_npc);
                    }
                }
            }

            return _returnList;
        }
    }
    /// <summary>
    /// Asks the event manager about each target event in turn, and each answer replaces the
    /// previous one, so the result is the answer for the last listed event. It is false when there
    /// is no event requirement or no events.
    /// </summary>
    public bool isEventIgnoreReputation
    {
        get
        {
            bool _ignore = false;
            if(questEventReq != null)
            {
                var events = questEventReq.TARGET_EVENT_TRIGGERED;
                for (int i = 0; i < events.Count; i++)
                {
                    _ignore = ChemistEventManager.IS_IGNORE_REPUTATION(events[i].GetEventID);
                }
            }

            return _ignore;
        }
    }

    /// <summary>
    /// Returns the localised report prompt, preceded by a line break.
    /// </summary>
    public string GetQuestBoardReportText => "\n" + FungsiJagat.GetLocalizeText("Quest/QUEST_BOARD_REPORT");
}
