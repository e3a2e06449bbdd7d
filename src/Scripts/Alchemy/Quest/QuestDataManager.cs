/*
 * Keeps the game's quest state in static fields and runs the quest life cycle: assigning, queueing
 * with a day delay, tracking a target quest, completing, removing, and saving and loading. Story
 * quests are copied from pooled QuestDataSO templates by ID. Quest board quests are picked at
 * random from board templates, and their delivery items and rewards are randomized. Both kinds
 * live together in activeQuestList, and the isQuestBoard flag separates them. INIT must run first:
 * it loads the pools, subscribes to the day-start and language events and calls RESET, which
 * creates the lists that every other method reads. Story chains follow an ID convention where the
 * last three characters mark the step, so several helpers compare IDs with those three characters
 * removed.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

using Sirenix.Serialization;

using I2.Loc;


[System.Serializable]
public class QuestDataManager : ISerializable
{
    private static bool debug = true;
    /// <summary>
    /// Reads the asset pools and board settings before anything that searches them. It builds the
    /// item bank from its pool, hooks the day-start and language events, and finally calls RESET.
    /// LOAD, ASSIGN and the board methods all expect the lists created by RESET, so nothing in this
    /// class works before INIT has run.
    /// </summary>
    public static void INIT()
    {
        // GET SO ASSET 
        {
            questDataList = AssetsManager.Instance.questDataPool;
            questBoardRewardList = AssetsManager.Instance.questRewardDataPool;
            questBoardSetting = Resources.Load<QuestBoardSetting>("Settings/QUEST_BOARD_SETTING");
        }

        // The monster bank is created here but not used by the shown code. The item bank is what
        // GetRandomQuestDeliveryItem draws from.
        questBoardMonsterBank = new QuestBoardMonsterBank();
        questBoardItemBank = new QuestBoardItemBank();
        questBoardItemBank.INIT(AssetsManager.Instance.questBoardItemPool);


        // INIT VARIABLE 
        QUEST_BOARD_PREFIX = "QUEST_BOARD";

        // Each day start ages the queued quests, and each language change rebuilds the requirement
        // texts of every active quest.
        TimeManager.OnDayStart += UPDATE_QUEUEING_QUEST;
        LocalizationManager.OnLocalizeEvent += OnLanguageChange;
        RESET();
    }

    /// <summary>
    /// Creates each list on the first call and clears it in place afterwards. Callers that kept the
    /// reference returned by GET_ALL_ACTIVE_QUEST therefore see the emptied list rather than a
    /// stale copy. Clearing targetQuest lets the next assignment or GET_TARGET_QUEST pick a new
    /// target.
    /// </summary>
    public static void RESET()
    {
        #region RESET VARIABLE
        if (questTypeDataList == null)
        {
            questTypeDataList = new List<QuestTypeData>();
        }
        else
        {
            questTypeDataList.Clear();
        }
        if (questFailList == null)
        {
            questFailList = new List<QuestData>();
        }
        else
        {
            questFailList.Clear();
        }

        if (activeQuestList == null)
        {
            activeQuestList = new List<QuestData>();
        }
        else
        {
            activeQuestList.Clear();
        }

        if (queueQuestList == null)
        {
            queueQuestList = new List<QuestData>();
        }
        else
        {
            queueQuestList.Clear();
        }

        if (questProgressList == null)
        {
            questProgressList = new List<QuestStateData>();
        }
        else
        {
            questProgressList.Clear();
        }

        targetQuest = null;

        #endregion
    }

    private static string QUEST_BOARD_PREFIX;
    /// <summary>
    /// Template pool that every story and board quest is copied from. The code looks quests up with
    /// Find on the quest ID, and the board templates are matched by asset name.
    /// </summary>
    private static List<QuestDataSO> questDataList;
    /// <summary>
    /// Field, board type and index triples for the current board. They are rebuilt on each
    /// generation and emptied by CLEAR_QUEST_BOARD.
    /// </summary>
    private static List<QuestTypeData> questTypeDataList;

    private static QuestBoardMonsterBank questBoardMonsterBank;
    private static QuestBoardItemBank questBoardItemBank;

    /// <summary>
    /// Board quests that were still TAKEN when the board was regenerated. They wait here until
    /// QUEST_FAIL_REPORT notifies the player and removes them.
    /// </summary>
    private static List<QuestData> questFailList;
    private static List<CompleteDataSO> questBoardRewardList;

    /// <summary>
    /// These strings serve two purposes: as name filters when picking board templates and reward
    /// assets, and as markers that RandomizeQuestBoard looks for inside a quest ID.
    /// </summary>
    const string BOARD_DELIVERY_MATERIAL = "DELIVERY_MATERIAL";
    const string BOARD_DELIVERY_FISH = "DELIVERY_FISH";
    const string BOARD_PUBLIC = "PUBLIC_SERVICE";

    #region Save & Load Quest Data
    /// <summary>
    /// Holds story quests and board quests alike, including board quests that are still AVAILABLE
    /// and have not been taken. GetQuestActive or GetQuestState tells the two groups apart.
    /// </summary>
    private static List<QuestData> activeQuestList;
    /// <summary>
    /// Quests waiting for their dayDelay to run out. UPDATE_QUEUEING_QUEST moves them into the
    /// active list.
    /// </summary>
    private static List<QuestData> queueQuestList;
    /// <summary>
    /// Per-quest state stored as enum names in strings, with one entry per non-board quest ID. LOAD
    /// uses it to restore TAKEN quests that are missing from the saved active list.
    /// </summary>
    public static List<QuestStateData> questProgressList;
    /// <summary>
    /// Quest currently tracked by the UI. It can point at a quest that has since left the active
    /// list, which is why GET_TARGET_QUEST checks it again.
    /// </summary>
    private static QuestData targetQuest;
    private static QuestBoardSetting questBoardSetting;

    /// <summary>
    /// Hands the live list references to the save object instead of copies. Only the target quest's
    /// ID is stored.
    /// </summary>
    public static void SAVE()
    {
        SaveSystemManager.saveObject.activeQuestList = activeQuestList;
        SaveSystemManager.saveObject.queueQuestList = queueQuestList;
        SaveSystemManager.saveObject.questProgressList = questProgressList;
        // A non-null target whose ID is NONE leaves the stored targetQuestID as it was. Only a
        // null target writes NONE.
        if (targetQuest != null)
        {
            if (targetQuest.GetQuestIDEnum != ChemistQuestEnum.ChemistQuestID.NONE)
            {
                SaveSystemManager.saveObject.targetQuestID = targetQuest.GetQuestIDEnum;
            }
        }
        else
        {
            SaveSystemManager.saveObject.targetQuestID = ChemistQuestEnum.ChemistQuestID.NONE;
        }
    }

    /// <summary>
    /// Rebuilds the active list from the save data. It needs RESET to have created activeQuestList
    /// first, because the list is cleared here and not replaced.
    /// </summary>
    public static void LOAD(SaveObject save)
    {
        List<QuestData> _loadList = save.activeQuestList;
        activeQuestList.Clear();
        for (int i = 0; i < _loadList.Count; i++)
        {
            QuestData _data = new QuestData();
            QuestDataSO _questData = questDataList.Find(_questData => _questData.GetQuestID == _loadList[i].GetQuestIDEnum);

            // Board quests were randomized when they were created, so they are restored from the
            // saved snapshot as it stands. Story quests are instead re-copied from their template.
            if (_loadList[i].isQuestBoard)
            {
                // CLONE SNAPSHOT SAVE
                _data.Clone(_loadList[i]);
                if (_data.GetQuestActive)
                {
                    _data.Activate(_loadList[i]);
                }
                activeQuestList.Add(_data);
            }
            else
            {
                // Story quests are rebuilt from the current template, and the saved entry is
                // passed only to Activate. Saved story quests with no matching template are
                // dropped, and repeated IDs are added once.
                if (_questData != null)
                {
                    _data.CloneQuestData(_questData, _questData.GetQuestGiver);
                    if (!activeQuestList.Exists(x => x.GetQuestID == _data.GetQuestID))
                    {
                        if (_loadList[i].GetQuestActive)
                        {
                            _data.Activate(_loadList[i]);
                        }
                        activeQuestList.Add(_data);
                    }
                }
            }
        }

        // These lists are taken from the save object by reference, so later changes here also
        // change that object.
        queueQuestList = save.queueQuestList;
        questProgressList = save.questProgressList;

        // Covers any progress entry marked TAKEN that has no active quest. The quest is recreated
        // from its template and activated fresh, so saved requirement progress is not carried
        // over.
        for (int i = 0; i < questProgressList.Count; i++)
        {
            // QUEST SAVER
            if (questProgressList[i].questState == QuestEnum.QuestState.TAKEN.ToString())
            {
                bool _execute = true;
                for (int j = 0; j < activeQuestList.Count; j++)
                {
                    if (activeQuestList[j].questID == questProgressList[i].questID)
                    {
                        _execute = false;
                    }
                }

                if (_execute)
                {
                    // The stored string must exactly match a ChemistQuestID name, or Enum.Parse
                    // throws.
                    ChemistQuestEnum.ChemistQuestID _idTemp = (ChemistQuestEnum.ChemistQuestID)Enum.Parse(typeof(ChemistQuestEnum.ChemistQuestID), questProgressList[i].questID);
                    QuestData _dataTemp = new QuestData();
                    QuestDataSO _questData = questDataList.Find(_questData => _questData.GetQuestID == _idTemp);

                    _dataTemp.CloneQuestData(_questData, _questData.GetQuestGiver);
                    if (!activeQuestList.Exists(x => x.GetQuestID == _dataTemp.GetQuestID))
                    {
                        _dataTemp.Activate();
                        activeQuestList.Add(_dataTemp);
                    }
                }
            }
        }

        // This runs after the active list is rebuilt, because GET_QUEST_BY_ID searches that list.
        // If the saved ID is no longer active, the target becomes null.
        if (save.targetQuestID != ChemistQuestEnum.ChemistQuestID.NONE)
        {
            targetQuest = GET_QUEST_BY_ID(save.targetQuestID);
        }
    }
    #endregion

    #region Event / Delegate
    /// <summary>
    /// These are raised with Invoke and without a null check in most places, so each of them except
    /// editorOnReportQuest needs a subscriber before a quest is assigned, updated, completed or
    /// targeted.
    /// </summary>
    public static EventHandler OnQuestAdded;
    public static EventHandler OnQuestUpdate;
    public static EventHandler OnQuestComplete;
    public static EventHandler OnQuestFail;
    public static EventHandler OnTargetQuestChange;
    public static EventHandler editorOnReportQuest;
    #endregion

    #region Quest Assign
    /// <summary>
    /// Assign Quest To Player
    /// </summary>
    /// <param name="targetNpcID"></param>
    /// <param name="questID"></param>

    public static void ASSIGN_QUEST_TO_PLAYER(NPCEnum.NpcID targetNpcID, ChemistQuestEnum.ChemistQuestID questID)
    {
        // Copies the template for questID. Note that targetNpcID is not used: the giver always
        // comes from the template.
        QuestData _data = new QuestData();
        QuestDataSO _questData = questDataList.Find(_questData => _questData.GetQuestID == questID);
        _data.CloneQuestData(_questData, _questData.GetQuestGiver);

        // A positive dayDelay from the template sends the quest to the queue.
        // UPDATE_QUEUEING_QUEST then assigns it after that many day starts.
        if (_data.dayDelay > 0)
        {
            QUEUE_QUEST(questID);
            return;
        }
        else
        {
            // Save Active quest id locally
            if (!activeQuestList.Exists(x => x.GetQuestID == _data.GetQuestID))
            {
                activeQuestList.Add(_data);
                // Takes the target only when none is set, so assigning a new quest never moves an
                // existing target.
                if (targetQuest == null || targetQuest.GetQuestIDEnum == ChemistQuestEnum.ChemistQuestID.NONE)
                {
                    targetQuest = _data;
                }
                _data.Activate();

                OnQuestAdded.Invoke(_data, EventArgs.Empty);

                // The pop-up notification is shown only for the first step of a chain, one whose
                // ID ends in "1". The journal notification and the sound play for every step.
                if (!CHECK_IS_UPDATE(_data))
                {
                    UIManager.NOTIFICATION_UI_MANAGER.CallQuestNotification(_data);
                }

                JournalNotificationManager.ADD_NOTIFICATION(_data);
                Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Quest_Add);
            }
        }
    }

    /// <summary>
    /// Accepts a quest that is already in the active list in the AVAILABLE state, such as a board
    /// quest placed by ADD_QUEST_BOARD. Any other input is ignored with no event.
    /// </summary>
    public static void ASSIGN_QUEST_TO_PLAYER(QuestData _data)
    {
        if (activeQuestList.Contains(_data) && _data.GetQuestState == QuestEnum.QuestState.AVAILABLE)
        {
            if (targetQuest == null || targetQuest.GetQuestIDEnum == ChemistQuestEnum.ChemistQuestID.NONE)
            {
                targetQuest = _data;
            }
            _data.Activate();

            OnQuestAdded.Invoke(_data, EventArgs.Empty);

            if (!CHECK_IS_UPDATE(_data))
            {
                UIManager.NOTIFICATION_UI_MANAGER.CallQuestNotification(_data);
            }

            JournalNotificationManager.ADD_NOTIFICATION(_data);
            Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Quest_Add);
        }
    }

    /// <summary>
    /// Forwards to OnQuestUpdate with the quest as sender. This method does not change any state
    /// itself.
    /// </summary>
    public static void ACTIVE_QUEST_UPDATE(QuestData _questData)
    {
        OnQuestUpdate.Invoke(_questData, EventArgs.Empty);
    }

    /// <summary>
    /// The editor hook fires before Complete, so test tools see the report before the quest's own
    /// completion handling runs.
    /// </summary>
    public static void REPORT_QUEST(QuestData _questData)
    {
        if (editorOnReportQuest != null)
        {
            // FOR EDITOR TEST
            editorOnReportQuest?.Invoke(null, EventArgs.Empty);
        }
        _questData.Complete();
    }

    /// <summary>
    /// Returns the first active quest with this ID, or null. Queued quests are not searched.
    /// </summary>
    public static QuestData GET_QUEST_BY_ID(ChemistQuestEnum.ChemistQuestID _questID)
    {
        QuestData _data = null;
        _data = activeQuestList.Find(_questData => _questData.GetQuestIDEnum == _questID);
        return _data;
    }

    /// <summary>
    /// Returns a union of the related NPCs from all active quests, with each NPC listed once and
    /// NONE skipped, in the order they are first found.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_NPC_LIST_WITH_QUEST
    {
        get
        {
            List<NPCEnum.NpcID> _result = new List<NPCEnum.NpcID>();
            NPCEnum.NpcID _id = NPCEnum.NpcID.NONE;
            for (int i = 0; i < activeQuestList.Count; i++)
            {
                List<NPCEnum.NpcID> _listId = activeQuestList[i].GetRelatedNpc;
                for (int j = 0; j < _listId.Count; j++)
                {
                    _id = _listId[j];
                    if (_id != NPCEnum.NpcID.NONE)
                    {
                        if (!_result.Contains(_id))
                        {
                            _result.Add(_id);
                        }
                    }
                }
            }
            return _result;
        }
    }

    /// <summary>
    /// True only for a board delivery quest that has been taken. Available board quests do not
    /// count.
    /// </summary>
    public static bool IS_HAVE_QUEST_BOARD_DELIVERY_BOX
    {
        get
        {
            for (int i = 0; i < activeQuestList.Count; i++)
            {
                if (activeQuestList[i].GetQuestRequirementType == QuestEnum.QuestRequirementType.ITEM_DELIVERY && activeQuestList[i].isQuestBoard && activeQuestList[i].GetQuestState == QuestEnum.QuestState.TAKEN)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Delivery quests that involve this NPC, whatever their state. The only exception is the
    /// delivery box, which lists only TAKEN quests.
    /// </summary>
    public static List<QuestData> GET_NPC_DELIVERY_QUEST(NPCEnum.NpcID _npcID)
    {
        // return the delivery npc involve

        List<QuestData> _list = new List<QuestData>();
        for (int i = 0; i < activeQuestList.Count; i++)
        {
            QuestData _data = activeQuestList[i];
            if (_data.GetQuestRequirementType == QuestEnum.QuestRequirementType.ITEM_DELIVERY)
            {
                // DELIVERY BOX SPECIAL COND, for quest board use
                if (_data.questDeliveryReq.IsNpcInvolve(_npcID))
                {
                    // Board quests always deliver to DELIVERY_BOX and sit in the active list
                    // before they are accepted. The TAKEN check therefore keeps untaken board
                    // offers out of the box.
                    if (_npcID != NPCEnum.NpcID.DELIVERY_BOX)
                    {
                        _list.Add(_data);
                    }
                    else
                    {
                        if (_data.GetQuestState == QuestEnum.QuestState.TAKEN)
                        {
                            _list.Add(_data);
                        }
                    }
                }
            }
        }
        return _list;
    }

    #endregion

    #region Queue quest
    /// <summary>
    /// Queue quest to be assigned next day
    /// </summary>
    /// <param name="questID"></param>
    public static void QUEUE_QUEST(ChemistQuestEnum.ChemistQuestID questID, int day = 0)
    {
        // Makes a fresh copy of the template. A non-zero day overrides the template's dayDelay;
        // zero keeps it.
        QuestDataSO _questData = new QuestDataSO();
        QuestData _data = new QuestData();
        _questData = questDataList.Find(_questData => _questData.GetQuestID == questID);
        _data.CloneQuestData(_questData, _questData.GetQuestGiver);
        if (day != 0)
        {
            _data.dayDelay = day;
        }
        // The PENDING state marks the copy as queued and not yet live.
        _data.questState = QuestEnum.QuestState.PENDING.ToString();

        if (!queueQuestList.Contains(_data))
        {
            queueQuestList.Add(_data);
        }
    }
    #endregion

    /// <summary>
    /// Runs on each day start. Each queued quest loses one day, and those at zero or below are
    /// copied fresh from their template into the active list, unless a quest with that ID is
    /// already active.
    /// </summary>
    public static void UPDATE_QUEUEING_QUEST(object s, EventArgs e)
    {
        QuestData _data;
        QuestDataSO _questData;
        for (int i = 0; i < queueQuestList.Count; i++)
        {
            // With a delay of 2, for example, the first day start leaves 1 and the second leaves
            // 0, so the quest is assigned on the second day.
            queueQuestList[i].dayDelay -= 1;
            if (queueQuestList[i].dayDelay <= 0)
            {
                _questData = questDataList.Find(_questData => _questData.GetQuestID == queueQuestList[i].GetQuestIDEnum);
                _data = new QuestData();
                _data.CloneQuestData(_questData, _questData.GetQuestGiver);
                // Save Active quest id locally
                if (!activeQuestList.Exists(x => x.GetQuestID == _data.GetQuestID))
                {
                    activeQuestList.Add(_data);
                    if (targetQuest == null || targetQuest.GetQuestIDEnum == ChemistQuestEnum.ChemistQuestID.NONE)
                    {
                        targetQuest = _data;
                    }
                    _data.Activate();
                    JournalNotificationManager.ADD_NOTIFICATION(_data);
                    OnQuestAdded.Invoke(_data, EventArgs.Empty);
                }
                ASSIGN_QUEST_TO_PLAYER(queueQuestList[i]);
                queueQuestList.Remove(queueQuestList[i]);
                // The removal shifts the next entry into index i, so i is stepped back to avoid
                // skipping it.
                i--;
            }
        }
    }

    #region Get Quest Data
    /// <summary>
    /// Return all active quest
    /// </summary>
    public static List<QuestData> GET_ALL_ACTIVE_QUEST
    {
        get
        {
            // Returns the live list itself. Changes made by a caller change the manager's state
            // directly.
            return activeQuestList;
        }
    }

    /// <summary>
    /// Collects the item IDs that taken quests ask for, from both collect and delivery
    /// requirements. An item can appear more than once. Other requirement types add nothing.
    /// </summary>
    public static List<ItemEnum.ItemID> GET_ALL_ACTIVE_QUEST_ITEM
    {
        get
        {
            List<ItemEnum.ItemID> _result = new List<ItemEnum.ItemID>();

            foreach (QuestData _data in GET_ALL_ACTIVE_QUEST)
            {
                // Only activated quests count. Untaken board offers and quests added by
                // SET_NPC_QUEST_BY_ID are left out.
                if (_data.questActive)
                {
                    QuestRequirement _req = _data.GetQuestRequirement;

                    // COLLECT ITEM QUEST TRACKER - START

                    // COLLECT
                    if (_req is QuestCollectRequirement)
                    {
                        foreach (QuestCollectItems_List _collectItem in (_req as QuestCollectRequirement).TARGET_COLLECT_ITEM)
                        {
                            _result.Add(_collectItem.GetItem);
                        }
                    }

                    // DELIVERY
                    else if (_req is QuestDeliveryRequirement)
                    {
                        foreach (QuestDeliveryList _deliveryItem in (_req as QuestDeliveryRequirement).TARGET_DELIVERY)
                        {
                            foreach (QuestDeliveryItem _deliveryItemInList in _deliveryItem.deliveryItemList)
                            {
                                _result.Add(_deliveryItemInList.GetItemID);
                            }
                        }
                    }
                    // COLLECT ITEM QUEST TRACKER - END
                }
            }
            return _result;
        }
    }

    /// <summary>
    /// Return Only TAKEN quest
    /// </summary>
    public static List<QuestData> GET_RECEIVED_QUEST
    {
        get
        {
            // Returns a new list, so a caller may reorder it without affecting activeQuestList.
            // CHANGE_QUEST_TARGET(int) cycles through this order.
            return activeQuestList.FindAll(_questData => _questData.GetQuestActive == true);
        }
    }

    /// <summary>
    /// Return Only quest from quest board
    /// </summary>
    public static List<QuestData> GET_QUEST_BOARD
    {
        get
        {
            // Returns both AVAILABLE and TAKEN board quests.
            return activeQuestList.FindAll(_questData => IS_QUEST_BOARD(_questData));
        }
    }

    /// <summary>
    /// Resolves the target in two steps. If the stored quest has left the active list, it is
    /// replaced by the next active step of its chain. If that leaves no target, the first TAKEN
    /// quest is used. The result can still be null.
    /// </summary>
    public static QuestData GET_TARGET_QUEST
    {
        get
        {
            if (targetQuest != null)
            {
                // A finished chain step is removed from the list, so this follows the chain to its
                // successor instead of keeping a stale quest.
                if (!CHECK_ACTIVE_QUEST(targetQuest))
                {
                    targetQuest = GET_QUEST_UPDATE(targetQuest);
                }
            }

            if (targetQuest == null || targetQuest.GetQuestIDEnum == ChemistQuestEnum.ChemistQuestID.NONE)
            {
                if (activeQuestList.Count > 0)
                {
                    targetQuest = activeQuestList.Find(_questData => _questData.GetQuestState == QuestEnum.QuestState.TAKEN);
                }
            }
            return targetQuest;
        }
    }

    /// <summary>
    /// Finds an activated quest whose ID contains this quest's ID with the last three characters
    /// removed, which is normally another step of the same chain. An ID such as "ABC_02" searches
    /// for "ABC". An empty ID returns null.
    /// </summary>
    public static QuestData GET_QUEST_UPDATE(QuestData _questData)
    {
        QuestData _data = null;
        string _questID = _questData.questID;
        if (_questID.Length > 0)
        {
            string _updateQuestID = _questID.Substring(0, _questID.Length - 3);
            _data = activeQuestList.Find(_q => _q.GetQuestID.Contains(_updateQuestID) && _q.GetQuestActive == true);
        }
        return _data;
    }

    /// <summary>
    /// For board quests, this returns the activated active entry with the same questID. Non-board
    /// quests get null.
    /// </summary>
    public static QuestData GET_QUEST_BOARD_UPDATE(QuestData _questData)
    {
        QuestData _data = null;
        if (_questData.isQuestBoard)
        {
            _data = activeQuestList.Find(_q => _q.questID == _questData.questID && _q.GetQuestActive == true);
        }
        return _data;
    }

    /// <summary>
    /// Tells a later chain step from the first one by the ID's last character. An ID ending in "1"
    /// returns false and any other ending returns true. Board quests always return false, so they
    /// count as new quests.
    /// </summary>
    public static bool CHECK_IS_UPDATE(QuestData _questData)
    {
        if (IS_QUEST_BOARD(_questData))
        {
            return false;
        }
        // Check QuestData is Update Or Not
        string _questID = _questData.questID;
        string _lastDigit = _questID.Substring(_questID.Length - 1, 1);
        bool _state = false;
        if (_lastDigit != "1")
        {
            _state = true;
        }
        return _state;
    }

    /// <summary>
    /// True when both quests are non-board quests from the same chain, meaning their IDs match once
    /// the last three characters are removed.
    /// </summary>
    public static bool IS_UPDATE_QUEST(QuestData _current, QuestData _update)
    {
        if (_current == null || _update == null)
            return false;

        if (IS_QUEST_BOARD(_current) || IS_QUEST_BOARD(_update))
        {
            return false;
        }
        // Check QuestData is Update Or Not
        string _idCurr = _current.questID.Substring(0, _current.questID.Length - 3);
        string _idNext = _update.questID.Substring(0, _update.questID.Length - 3);

        return _idCurr == _idNext;
    }

    /// <summary>
    /// Compares this quest's chain with the chain of the resolved target. Reading GET_TARGET_QUEST
    /// first refreshes targetQuest, which the comparison below reads directly.
    /// </summary>
    public static bool CHECK_IS_TARGET_QUEST_UPDATE(QuestData _questData)
    {
        // Check QuestData is Update Or Not
        if (IS_QUEST_BOARD(_questData))
        {
            return false;
        }

        if (GET_TARGET_QUEST == null)
        {
            return false;
        }

        string _questID = _questData.questID;
        string _questID2 = GET_TARGET_QUEST.questID;
        string _idTemp = _questID.Substring(0, _questID.Length - 3);
        string _idTemp2 = targetQuest.questID.Substring(0, _questID2.Length - 3);

        return _idTemp == _idTemp2;
    }

    /// <summary>
    /// A quest is the last in its chain when its final digit equals the number of templates sharing
    /// its base ID. With three templates containing "ABC", "ABC_03" gives "3" == "3", so it is the
    /// last. Board quests are always treated as last.
    /// </summary>
    public static bool CHECK_IS_LAST_QUEST(QuestData _questData)
    {
        // Check QuestData is Update Or Not
        if (IS_QUEST_BOARD(_questData))
        {
            return true;
        }

        string _questID = _questData.questID;
        string _updateQuestID = _questID.Substring(0, _questID.Length - 3);
        string _lastDigit = _questID.Substring(_questID.Length - 1, 1);
        List<QuestDataSO> _list = questDataList.FindAll(_q => _q.questID.Contains(_updateQuestID));

        // Only a single trailing character is compared, so for a chain this works only while the
        // template count has one digit.
        return _lastDigit == _list.Count.ToString();
    }
    #endregion


    /// <summary>
    /// GET QUEST REQUIREMENT AS INGREDIENT USING POTION LIST ENUM
    /// </summary>
    public static List<PotionEnum.PotionID> GET_QUEST_POTION_LIST
    {
        get
        {
            // Turns the active quest items whose names contain "POTION_" or "KEY_ITEM_" into
            // PotionID values of the same name. A name with no matching PotionID parses to NONE
            // and is not added.
            List<PotionEnum.PotionID> _result = new List<PotionEnum.PotionID>();

            List<ItemEnum.ItemID> _itemIDList = GET_ALL_ACTIVE_QUEST_ITEM;
            PotionEnum.PotionID _convertedPotionID = PotionEnum.PotionID.NONE;
            for (int i = 0; i < _itemIDList.Count; i++)
            {
                string _itemIDString = _itemIDList[i].ToString();

                // CONVERT ITEM ID TO ITEM
                if (_itemIDString.Contains("POTION_") || _itemIDString.Contains("KEY_ITEM_"))
                {
                    _convertedPotionID = Enum.TryParse<PotionEnum.PotionID>(_itemIDString, out _convertedPotionID) ? _convertedPotionID : PotionEnum.PotionID.NONE;
                }

                if (_convertedPotionID != PotionEnum.PotionID.NONE)
                {
                    _result.Add(_convertedPotionID);
                }
            }
            return _result;
        }
    }

    /// <summary>
    /// Get current / saved target quest for SAVE purpose
    /// </summary>
    public static QuestData GET_SAVED_TARGET_QUEST
    {
        get
        {
            // Same as targetQuest except that a target with ID NONE is reported as null. This
            // getter does not re-resolve the target the way GET_TARGET_QUEST does.
            QuestData _data = null;
            if (targetQuest != null)
            {
                if (targetQuest.GetQuestIDEnum != ChemistQuestEnum.ChemistQuestID.NONE)
                {
                    _data = targetQuest;
                }
            }
            return _data;
        }
    }

    /// <summary>
    /// Get NPC Talk Dialog
    /// </summary>
    /// <param name="npc"></param>
    /// <returns>Dialog of Active NPC Talk Quest, if null there no Active NPC Talk Quest</returns>
    public static DialogData GET_NPC_TALK_DIALOG(NPCEnum.NpcID npc)
    {
        // Returns the dialog from the first TALK_TO_NPC quest that has one for this NPC, in
        // active-list order.
        foreach (QuestData _data in activeQuestList)
        {
            if (_data.GetQuestRequirementType == QuestEnum.QuestRequirementType.TALK_TO_NPC)
            {
                DialogData _dialog = _data.questTalkReq.GetNPCTalkDialog(npc);
                if (_dialog != null)
                {
                    return _dialog;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Sets the target without raising OnTargetQuestChange. An ID that is not active leaves the
    /// target unchanged.
    /// </summary>
    public static void SET_QUEST_TARGET(ChemistQuestEnum.ChemistQuestID _questID)
    {
        foreach (QuestData _data in activeQuestList)
        {
            if (_data.GetQuestIDEnum == _questID)
            {
                targetQuest = _data;
                break;
            }
        }
    }

    /// <summary>
    /// Null is ignored, so the existing target and its listeners stay as they are.
    /// </summary>
    public static void CHANGE_QUEST_TARGET(QuestData _questData)
    {
        if (_questData != null)
        {
            targetQuest = _questData;
            OnTargetQuestChange.Invoke(_questData, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Moves the target by a step through the taken quests and wraps at either end. If the current
    /// target is not among them, counting starts from index 0.
    /// </summary>
    public static void CHANGE_QUEST_TARGET(int _index)
    {
        List<QuestData> _list = GET_RECEIVED_QUEST;

        if (_list.Count <= 0)
        {
            return;
        }

        int _currentIndex = 0;
        for (int i = 0; i < _list.Count; i++)
        {
            if (targetQuest == _list[i])
            {
                _currentIndex = i;
                break;
            }
        }
        // With three taken quests and the target at index 2, a step of +1 gives 3, which wraps to
        // 0. From index 0, a step of -1 gives -1, which wraps to 2.
        _currentIndex += _index;

        if (_currentIndex < 0)
        {
            _currentIndex = _list.Count - 1;
        }
        else if (_currentIndex > _list.Count - 1)
        {
            _currentIndex = 0;
        }

        CHANGE_QUEST_TARGET(_list[_currentIndex]);
    }

    /// <summary>
    /// Calls CheatFinishQuest on the requirement of the active quest with this ID. If the ID is not
    /// active, Find returns null and the member access throws.
    /// </summary>
    public static void CHEAT_FINISH_QUEST(ChemistQuestEnum.ChemistQuestID questID)
    {
        activeQuestList.Find(x => x.GetQuestIDEnum == questID).GetQuestRequirement.CheatFinishQuest();
    }

    /// <summary>
    /// Board quests and story quests build their requirement text by different methods. Both are
    /// re-run so the text matches the new language.
    /// </summary>
    static void OnLanguageChange()
    {
        for (int i = 0; i < activeQuestList.Count; i++)
        {
            if (activeQuestList[i] != null)
            {
                if (activeQuestList[i].isQuestBoard)
                {
                    activeQuestList[i].SetQuestBoardRequiremenetText();
                }
                else
                {
                    activeQuestList[i].SetQuestRequirementText();
                }
            }
        }
    }



    /// <summary>
    /// Add quest to active list without activating it
    /// </summary>
    /// <param name="targetNpcID"></param>
    /// <param name="questID"></param>
    public static void SET_NPC_QUEST_BY_ID(NPCEnum.NpcID targetNpcID, ChemistQuestEnum.ChemistQuestID questID)
    {
        // Adds the quest without activating it, raising any event or checking for an existing
        // entry with the same ID. The quest appears in the active list but not in
        // GET_RECEIVED_QUEST.
        QuestDataSO _questData = new QuestDataSO();
        QuestData _data = new QuestData();
        _questData = questDataList.Find(_questData => _questData.GetQuestID == questID);
        _data.CloneQuestData(_questData, _questData.GetQuestGiver);

        activeQuestList.Add(_data);
    }

    #region CHS_FP QUEST

    /// <summary>
    /// Looks for the substring "QUEST_&lt;npc&gt;_FP&lt;level&gt;" in both active and queued quest
    /// IDs. A level of 2, for example, searches for "..._FP2".
    /// </summary>
    public static bool IsFPQuestActive(NPCEnum.NpcID id, int fpLevel)
    {
        string _questID = "QUEST_" + id.ToString() + "_FP" + fpLevel.ToString();

        return activeQuestList.Exists(x => x.GetQuestID.Contains(_questID))
            || queueQuestList.Exists(x => x.GetQuestID.Contains(_questID));
    }
    #endregion

    /// <summary>
    /// Drops the journal notification and the quest, and re-resolves the target if it was this
    /// quest. OnQuestComplete is raised even when the quest was not in the list.
    /// </summary>
    public static void REMOVE_ACTIVE_QUEST(QuestData quest)
    {
        if (activeQuestList.Contains(quest))
        {
            JournalNotificationManager.REMOVE_NOTIFICATION(quest);
            activeQuestList.Remove(quest);
            if (targetQuest == quest)
            {
                targetQuest = GET_TARGET_QUEST;
            }
        }
        OnQuestComplete.Invoke(quest, EventArgs.Empty);
    }


    #region Quest Board

    /// <summary>
    /// True when any board quest is still on offer (AVAILABLE) or done and waiting (COMPLETE).
    /// </summary>
    public static bool QUEST_BOARD_UPDATE
    {
        get
        {
            bool _state = false;
            List<QuestData> _list = activeQuestList.FindAll(_data => IS_QUEST_BOARD(_data) == true && (_data.GetQuestState == QuestEnum.QuestState.AVAILABLE || _data.GetQuestState == QuestEnum.QuestState.COMPLETE));
            if (_list.Count > 0)
            {
                _state = true;
            }
            return _state;
        }
    }

    /// <summary>
    /// "START" is the only recognized command. It forces a board rebuild whatever the day.
    /// </summary>
    public static void COMMAND(string _cmd)
    {
        if (_cmd == "START")
        {
            GENERATE_QUEST_BOARD(quickGenerate: true);
        }
    }

    /// <summary>
    /// Unless forced or testDailyQuest is set, this runs only on the configured generate day. It
    /// then clears the player's board items and old board quests, and adds one random quest per
    /// type entry. The sender of the final update event is null.
    /// </summary>
    public static void GENERATE_QUEST_BOARD(bool quickGenerate = false)
    {
        if (!quickGenerate)
        {
            if (!questBoardSetting.testDailyQuest)
            {
                if (TimeManager.GET_DAY_ID != questBoardSetting.questGenerateDay)
                {
                    return;
                }
            }
        }
        PlayerData.FlushQuestBoardItem();
        CLEAR_QUEST_BOARD();

        // GENERATE QUEST BOARD QUEST, index = REQUIREMENT_CNT
        questTypeDataList = GET_QUEST_TYPE_LIST();

        // The board gets one quest per entry, so the number of board quests equals the size of the
        // type list.
        foreach (QuestTypeData _type in questTypeDataList)
        {
            ADD_QUEST_BOARD(_type.GetFieldID, _type.GetBoardType, _type.GetIndex);
        }

        OnQuestUpdate.Invoke(null, EventArgs.Empty);
    }

    /// <summary>
    /// Board quests have no giver NPC. Their delivery target is set to the delivery box later,
    /// during randomizing.
    /// </summary>
    public static void ADD_QUEST_BOARD(GlobalEnum.FieldID _fieldId, string _questType, string _index)
    {
        // CLONE DATA FROM SO
        QuestData _quest = new QuestData();
        QuestDataSO _questSO = GetQuestBoardByType(_questType, _index);
        _quest.CloneQuestData(_questSO, NPCEnum.NpcID.NONE);

        RandomizeQuestBoard(ref _quest, _fieldId);

        activeQuestList.Add(_quest);
    }

    /// <summary>
    /// The board always includes the first material field, the city public-service quest and the
    /// fishing park. At progression level 2, for example, the second material field and the snow
    /// material field are added as well. The river and snow fishing quests need their rods to be
    /// unlocked.
    /// </summary>
    private static List<QuestTypeData> GET_QUEST_TYPE_LIST()
    {
        int _progressionLevel = ChemistUpgradeManager.GET_MAP_PROGRESSION_LEVEL;

        List<QuestTypeData> _listData = new List<QuestTypeData>();
        _listData.Add(new QuestTypeData(GlobalEnum.FieldID.GENERAL_FIELD_1, BOARD_DELIVERY_MATERIAL, "01"));
        if (_progressionLevel >= 1)
        {
            _listData.Add(new QuestTypeData(GlobalEnum.FieldID.GENERAL_FIELD_2, BOARD_DELIVERY_MATERIAL, "02"));
        }
        if (_progressionLevel >= 2)
        {
            _listData.Add(new QuestTypeData(GlobalEnum.FieldID.SNOW_FIELD_1, BOARD_DELIVERY_MATERIAL, "03"));
        }
        if (_progressionLevel >= 3)
        {
            _listData.Add(new QuestTypeData(GlobalEnum.FieldID.DESERT_FIELD_1, BOARD_DELIVERY_MATERIAL, "04"));
        }
        _listData.Add(new QuestTypeData(GlobalEnum.FieldID.MAP_CITY, BOARD_PUBLIC, ""));
        _listData.Add(new QuestTypeData(GlobalEnum.FieldID.FISHING_PARK, BOARD_DELIVERY_FISH, "01"));
        if (!ItemDataManager.GET_ITEM_LOCK_STATE(ItemEnum.ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD))
        {
            _listData.Add(new QuestTypeData(GlobalEnum.FieldID.FISHING_RIVER, BOARD_DELIVERY_FISH, "02"));
        }
        if (!ItemDataManager.GET_ITEM_LOCK_STATE(ItemEnum.ItemID.KEY_ITEM_ADVANCED_FISHING_ROD))
        {
            _listData.Add(new QuestTypeData(GlobalEnum.FieldID.FISHING_SNOW, BOARD_DELIVERY_FISH, "03"));
        }

        return _listData;
    }

    /// <summary>
    /// Works from a snapshot of the board quests, so activeQuestList can be changed safely while
    /// doing so.
    /// </summary>
    private static void CLEAR_QUEST_BOARD()
    {
        List<QuestData> _oldQuestBoardList = activeQuestList.FindAll(_data => IS_QUEST_BOARD(_data));

        questFailList.Clear();
        questTypeDataList.Clear();

        // A board quest still TAKEN when the board is replaced has failed. Its progression objects
        // are deactivated in either case.
        for (int i = 0; i < _oldQuestBoardList.Count; i++)
        {
            // CHECK IF QUEST BOARD QUEST IS FAIL
            if (_oldQuestBoardList[i].GetQuestState == QuestEnum.QuestState.TAKEN)
            {
                questFailList.Add(_oldQuestBoardList[i]);
            }

            // DEACTIVATE OBJECT 
            if (_oldQuestBoardList[i].questPreCompleteData != null && _oldQuestBoardList[i].questPreCompleteData.ProgressionObjDataList != null && _oldQuestBoardList[i].questPreCompleteData.ProgressionObjDataList.Count > 0)
            {
                foreach (ProgressionObjData progressionObjData in _oldQuestBoardList[i].questPreCompleteData.ProgressionObjDataList)
                {
                    ChemistObjectManager.GetProgressionGameObject(progressionObjData.GetProgressionID).GetComponent<ProgressionObject>().Deactivate();
                }
            }
        }
        // CLEAR SPECIFIC QUEST BOARD FROM ACTIVE QUEST
        for (int i = 0; i < _oldQuestBoardList.Count; i++)
        {
            // Removes the old quests without events or journal cleanup. Failed ones get both
            // later, through QUEST_FAIL_REPORT.
            activeQuestList.Remove(_oldQuestBoardList[i]);
        }
        _oldQuestBoardList.Clear();
    }

    /// <summary>
    /// Shows a fail notification for each board quest that expired while TAKEN and removes it
    /// through REMOVE_ACTIVE_QUEST. This also raises OnQuestComplete for each one.
    /// </summary>
    public static void QUEST_FAIL_REPORT()
    {
        if (questFailList.Count > 0)
        {
            for (int i = 0; i < questFailList.Count; i++)
            {
                UIManager.NOTIFICATION_UI_MANAGER.CallQuestBoardFailNotification(questFailList[i].GetQuestName);
                JournalNotificationManager.REMOVE_NOTIFICATION(questFailList[i]);
                REMOVE_ACTIVE_QUEST(questFailList[i]);
            }

            questFailList.Clear();

            if (OnQuestFail != null)
            {
                // The sender is the boxed value true, not a quest.
                OnQuestFail.Invoke(true, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Compares by reference through List.Contains, so an equal-looking copy does not count as the
    /// same quest.
    /// </summary>
    public static bool CHECK_ACTIVE_QUEST(QuestData _quest)
    {
        return activeQuestList.Contains(_quest);
    }

    public static bool IS_QUEST_BOARD(QuestData _questData)
    {
        return _questData.isQuestBoard;
    }
    #endregion


    #region QUEST BOARD JSON

    /// <summary>
    /// Builds a filter such as "DELIVERY_MATERIAL_02", or just "PUBLIC_SERVICE" when the index is
    /// empty. It then picks one matching board template at random.
    /// </summary>
    private static QuestDataSO GetQuestBoardByType(string _type, string _index)
    {
        List<QuestDataSO> _list = null;
        _list = new List<QuestDataSO>();
        string _boardType = _type;
        if (_index.Length > 0)
        {
            _boardType += "_" + _index;
        }

        for (int i = 0; i < questDataList.Count; i++)
        {
            if (questDataList[i].isQuestBoard)
            {
                if (questDataList[i].name.Contains(_boardType))
                {
                    _list.Add(questDataList[i]);
                }
            }
        }
        // Random.Range with integers excludes the upper bound, so every match can be picked. At
        // least one template must match, because indexing an empty list throws.
        return _list[UnityEngine.Random.Range(0, _list.Count)];
    }

    /// <summary>
    /// Picks one of the first three difficulty values. For delivery quests it replaces the targets
    /// with one random item for the field. A reward is added only when the template has none, and
    /// the text is rebuilt at the end.
    /// </summary>
    private static void RandomizeQuestBoard(ref QuestData _questData, GlobalEnum.FieldID _fieldID)
    {
        int _requirementCnt = 1;
        string _questType = "";

        // Public-service quests later override this roll with MEDIUM.
        DifficultyEnum.DifficultyLevel _difficulty = (DifficultyEnum.DifficultyLevel)UnityEngine.Random.Range(0, 3);

        // GET QUEST REQUIREMENT TYPE
        QuestEnum.QuestRequirementType _questRequirementType = _questData.GetQuestRequirementType;

        if (_questRequirementType == QuestEnum.QuestRequirementType.ITEM_DELIVERY)
        {
            QuestDeliveryRequirement _quest = _questData.GetQuestRequirement as QuestDeliveryRequirement;

            string _questID = _questData.GetQuestID.ToString();
            if (_questID.Contains(BOARD_DELIVERY_MATERIAL))
            {
                _questType = BOARD_DELIVERY_MATERIAL;
            }
            else if (_questID.Contains(BOARD_DELIVERY_FISH))
            {
                _questType = BOARD_DELIVERY_FISH;
            }
            else if (_questID.Contains(BOARD_PUBLIC))
            {
                _questType = BOARD_PUBLIC;
                _difficulty = DifficultyEnum.DifficultyLevel.MEDIUM;
            }

            // Public-service quests keep the delivery targets written in their template. Only
            // material and fish quests are re-rolled.
            if (!_questID.Contains(BOARD_PUBLIC))
            {
                _quest.TARGET_DELIVERY.Clear();
                GetRandomQuestDeliveryItem(ref _quest, _fieldID, QuestEnum.QuestCollectType.MATERIAL, _difficulty, _requirementCnt);
            }
        }


        //  RANDOM REWARD
        if (_questData.questPostCompleteData == null)
        {
            // The reward asset is chosen from names that contain the board type, the field and the
            // difficulty. For a public quest in MAP_CITY, for example, the name must include
            // "PUBLIC_SERVICE", "MAP_CITY" and "MEDIUM".
            _questData.questPostCompleteData = GetQuestBoardReward(_questType, _fieldID, _difficulty);
        }

        // Update requirement text
        _questData.SetQuestRequirementText();
    }

    /// <summary>
    /// Replaces TARGET_DELIVERY with _requirementCnt entries. Each entry holds one item drawn at
    /// random from the bank data for the field, type and difficulty, together with that entry's
    /// stack quantity.
    /// </summary>
    private static void GetRandomQuestDeliveryItem(ref QuestDeliveryRequirement _quest, GlobalEnum.FieldID _fieldID, QuestEnum.QuestCollectType _collectType, DifficultyEnum.DifficultyLevel _difficulty, int _requirementCnt)
    {
        QuestBoardItemData _itemData = questBoardItemBank.GetItemData(_fieldID, _collectType, _difficulty);
        _quest.TARGET_DELIVERY = new List<QuestDeliveryList>();
        // Each pass adds one delivery list and lowers the count by one, so a count of 1 gives
        // exactly one target.
        while (_requirementCnt > 0)
        {
            QuestDeliveryList _questDeliveryList = new QuestDeliveryList();

            QuestDeliveryItem _deliveryItem = new QuestDeliveryItem();
            ItemIDStacking _itemIDStackingData = null;
            _itemIDStackingData = _itemData.itemIDList[UnityEngine.Random.Range(0, _itemData.itemIDList.Count)];
            _deliveryItem.itemID = _itemIDStackingData.itemID;
            _deliveryItem.count = _itemIDStackingData.itemQty;

            // quest board item always return to DELIVERY BOX
            _questDeliveryList.npcID = NPCEnum.NpcID.DELIVERY_BOX.ToString();;

            // ADD DELIVERY ITEM TO DELIVERY LIST
            _questDeliveryList.deliveryItemList = new List<QuestDeliveryItem>();
            _questDeliveryList.deliveryItemList.Add(_deliveryItem);

            _quest.TARGET_DELIVERY.Add(_questDeliveryList);
            _requirementCnt -= 1;
        }
    }

    /// <summary>
    /// Returns a copy of the first matching reward asset, so changes to the quest's reward do not
    /// touch the pooled asset.
    /// </summary>
    private static CompleteData GetQuestBoardReward(string _questBoardType, GlobalEnum.FieldID _fieldID, DifficultyEnum.DifficultyLevel _difficulty)
    {
        CompleteData _reward = new CompleteData();
        CompleteDataSO _rewardSO = questBoardRewardList.Find(x => x.name.Contains(_questBoardType) && x.name.Contains(_fieldID.ToString()) && x.name.Contains(_difficulty.ToString()));
        _reward.Clone(_rewardSO);
        return _reward;
    }


    // share text using ID enum convert to string, use on json file
    public static void UPDATE_QUEST_PROGRESS(QuestData _questData)
    {
        // Stores the quest's current state name under its ID, updating the entry if it exists and
        // adding one if not. LOAD reads these strings back to restore TAKEN quests.
        ChemistQuestEnum.ChemistQuestID _id = _questData.GetQuestIDEnum;
        QuestEnum.QuestState _state = _questData.GetQuestState;

        if (IS_QUEST_BOARD(_questData))
        {
            return;
        }

        // Board quests are skipped before this lookup, so the progress list only ever holds chain
        // quests.
        QuestStateData _d = questProgressList.Find(x => x.GetQuestID == _id);

        if (_d != null)
        {
            _d.questState = _state.ToString();
        }
        else
        {
            questProgressList.Add(new QuestStateData() { questID = _id.ToString(), questState = _state.ToString() });
        }
    }

    #endregion

    /// <summary>
    /// Serialization through ISerializable is refused by throwing NotSupportedException. SAVE and
    /// LOAD handle the quest state through SaveSystemManager instead.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        throw new NotSupportedException();
    }

}
