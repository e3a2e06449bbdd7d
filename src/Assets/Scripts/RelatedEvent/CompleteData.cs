/*
 * Holds the result of a finished event or quest step and applies it to the game. CompleteDataSO is
 * the authored asset, and it keeps its enum values as strings. CompleteData.Clone copies that
 * asset into typed fields and new list entries, and a second Clone copies between runtime
 * instances. Execute blocks player control and may show a quest-complete notice. After a tween
 * delay it grants gold, items, friendship, quests, events, progression object states and player
 * stats, returns control after a further delay, and then runs the semicolon-separated commandUI
 * commands through RunCommand.
 */
using InControl;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using Unity;
using UnityEngine;

/// <summary>
/// Runtime copy of a completion record. Each of increaseFP, getItem, activeEvent, activeQuest,
/// activeObject and playerStat gates one block of Execute, and the matching list supplies that
/// block's details.
/// </summary>
[Serializable]
public class CompleteData
{
    //COMPLETE
    public string completeID = "";
    /// <summary>
    /// When set, Execute walks FriendshipPointStackings and, for each listed NPC, either adds gift
    /// points or raises the friendship level.
    /// </summary>
    public bool increaseFP = false;
    /// <summary>
    /// Gates both item delivery in Execute and the item part of GetRewardText.
    /// </summary>
    public bool getItem = false;
    /// <summary>
    /// Gates activating ActiveEventDetailList and playing chainEventDetail in Execute.
    /// </summary>
    public bool activeEvent = false;
    /// <summary>
    /// Gates assigning each AssignQuestIDStackings entry to the player.
    /// </summary>
    public bool activeQuest = false;
    /// <summary>
    /// Gates applying ProgressionObjDataList, and Execute skips that step when it is called with
    /// isLoad true.
    /// </summary>
    public bool activeObject = false;
    public bool playerStat = false; //true to enable get Player
    public bool badgeLevelUp = false;
    /// <summary>
    /// Only takes effect when playerStat is also set.
    /// </summary>
    public bool reputationLevelUp = false;
    /// <summary>
    /// getWood and getStone apply only under playerStat and only when nonzero. The value is passed
    /// on unchanged, so a negative amount goes to the same call.
    /// </summary>
    public int getWood = 0;
    public int getStone = 0;

    /// <summary>
    /// When set, Execute first removes the last entry of
    /// ChemistEventManager.ChemistEventActiveStack, before any other step.
    /// </summary>
    public bool repeatEvent = false;

    /// <summary>
    /// NONE leaves the camera alone. Any other field switches the indoor virtual camera to that
    /// field, and GENERAL_FIELD_1 also starts the general field BGM.
    /// </summary>
    public GlobalEnum.FieldID cameraFieldConfiner = GlobalEnum.FieldID.NONE;
    /// <summary>
    /// A semicolon-separated list of "PREFIX#argument" commands, e.g. "UI#X;QUEST#Y". A QUEST#
    /// segment drives the quest-complete notice in Execute, and the other segments are dispatched
    /// by RunCommand.
    /// </summary>
    public string commandUI = "";

    /// <summary>
    /// Added to the player's gold only when positive; zero or a negative value adds nothing and is
    /// left out of GetRewardText.
    /// </summary>
    public int goldReward = 0;


    //Detail
    public List<FriendshipPointStacking> FriendshipPointStackings = new List<FriendshipPointStacking>();
    /// <summary>
    /// itemQty is signed: a positive value adds the item, a negative value removes its absolute
    /// amount, and zero does nothing.
    /// </summary>
    public List<ItemIDStacking> ItemDetailList = new List<ItemIDStacking>();
    public List<QuestIDStacking> ActiveQuestIDStackings = new List<QuestIDStacking>();
    /// <summary>
    /// Both questID and npcID must parse as enums before Execute assigns the quest; otherwise the
    /// entry is logged and skipped.
    /// </summary>
    public List<QuestIDStacking> AssignQuestIDStackings = new List<QuestIDStacking>();
    /// <summary>
    /// Activated in list order. Names that failed to parse while cloning from the asset are stored
    /// here as NONE.
    /// </summary>
    public List<ChemistEventEnum.ChemistEventID> ActiveEventDetailList = new List<ChemistEventEnum.ChemistEventID>();


    /// <summary>
    /// Played after the listed events are activated, and only when activeEvent is set. hasNextEvent
    /// reports whether it is anything other than NONE.
    /// </summary>
    public ChemistEventEnum.ChemistEventID chainEventDetail = ChemistEventEnum.ChemistEventID.NONE;

    public ChemistEventEnum.ChemistEventID questEventDetail = ChemistEventEnum.ChemistEventID.NONE;

    /// <summary>
    /// Each entry names a progression object and says whether it should end up active or inactive.
    /// </summary>
    public List<ProgressionObjData> ProgressionObjDataList = new List<ProgressionObjData>();


    /// <summary>
    /// Command prefixes matched against the text before the first '#' of each commandUI segment.
    /// None of them is "QUEST", so RunCommand ignores a QUEST# segment and only Execute handles it.
    /// </summary>
    private const string PLAYER = "PLAYER";
    private const string UI_MANAGER = "UI";
    private const string DISEASE_DATA_MANAGER = "DISEASE";
    private const string POTION_DATA_MANAGER = "POTION";
    private const string RECIPE_DATA_MANAGER = "RECIPE";
    private const string JOURNAL_MANAGER = "JOURNAL";
    private const string QUEST_DATA_MANAGER = "QUESTMANAGER";
    private const string NOTE_UI = "NOTE";
    private const string RESEARCH = "RESEARCH";
    private const string SLEEP = "SLEEP";
    private const string WORLD = "WORLD";
    private const string RESOURCES_CONTROLLER = "RESOURCES";
    private const string ENEMY_CONTROLLER = "ENEMY";
    private const string CREDITS = "CREDITS";
    private const string CARPENTER = "CARPENTER";
    private const string BLACKSMITH = "BLACKSMITH";

    /// <summary>
    /// Copies an authored asset into this instance and parses its string fields into enums. Scalars
    /// are overwritten, but the four stacking lists and ActiveEventDetailList are appended to, so
    /// entries already held are kept. ProgressionObjDataList alone is replaced. A null asset leaves
    /// everything unchanged.
    /// </summary>
    public void Clone(CompleteDataSO target)
    {
        if (target == null)
            return;

        completeID = target.completeID;
        commandUI = target.commandUI;
        increaseFP = target.increaseFP;
        getItem = target.getItem;
        activeEvent = target.activeEvent;
        activeQuest = target.activeQuest;
        activeObject = target.activeObject;
        playerStat = target.playerStat;
        badgeLevelUp = target.badgeLevelUp;
        reputationLevelUp = target.reputationLevelUp;
        getWood = target.getWood;
        getStone = target.getStone;
        cameraFieldConfiner = target.GetCameraConfiner;
        repeatEvent = target.repeatEvent;
        goldReward = target.goldReward;
        chainEventDetail = target.GetChainEventID;

        // Entries are rebuilt field by field, so this instance holds its own stacking entries
        // rather than the asset's.
        foreach (var data in target.FriendshipPointStackings)
        {
            FriendshipPointStacking NewData = new FriendshipPointStacking();
            NewData.friendshipPoints = data.friendshipPoints;
            NewData.isLevelUp = data.isLevelUp;
            NewData.npcID = data.npcID;

            FriendshipPointStackings.Add(NewData);
        }

        foreach (var data in target.ItemDetailList)
        {
            ItemIDStacking NewData = new ItemIDStacking();
            NewData.itemID = data.itemID;
            NewData.itemQty = data.itemQty;

            ItemDetailList.Add(NewData);
        }

        foreach (var data in target.AssignQuestIDStackings)
        {
            QuestIDStacking NewData = new QuestIDStacking();
            NewData.npcID = data.npcID;
            NewData.questID = data.questID;

            AssignQuestIDStackings.Add(NewData);
        }

        foreach (var data in target.ActiveQuestIDStackings)
        {
            QuestIDStacking NewData = new QuestIDStacking();
            NewData.npcID = data.npcID;
            NewData.questID = data.questID;

            ActiveQuestIDStackings.Add(NewData);
        }

        foreach (var data in target.ActiveEventDetailList)
        {
            ChemistEventEnum.ChemistEventID id = ChemistEventEnum.ChemistEventID.NONE;
            // An unknown name is logged and stored as NONE, so the list keeps the asset's length
            // and order.
            if (Enum.TryParse(data, out id))
                ActiveEventDetailList.Add(id);
            else
            {
                Debug.Log("Error when parsing enum add NONE instead");
                ActiveEventDetailList.Add(ChemistEventEnum.ChemistEventID.NONE);
            }
        }

        // Replaced rather than appended to; each entry is a new ProgressionObjData filled by its
        // own Clone.
        ProgressionObjDataList = new List<ProgressionObjData>();
        foreach (var item in target.ProgressionObjDataList)
        {
            ProgressionObjData data = new ProgressionObjData();
            data.Clone(item);
            ProgressionObjDataList.Add(data);
        }
    }
    /// <summary>
    /// Same copy as the asset overload but between runtime instances, so enum fields are copied
    /// directly. The same append-versus-replace rule applies to the lists.
    /// </summary>
    public void Clone(CompleteData target)
    {
        if (target == null)
            return;

        completeID = target.completeID;
        commandUI = target.commandUI;
        increaseFP = target.increaseFP;
        getItem = target.getItem;
        activeEvent = target.activeEvent;
        activeQuest = target.activeQuest;
        activeObject = target.activeObject;
        playerStat = target.playerStat;
        badgeLevelUp = target.badgeLevelUp;
        reputationLevelUp = target.reputationLevelUp;
        getWood = target.getWood;
        getStone = target.getStone;
        cameraFieldConfiner = target.cameraFieldConfiner;
        goldReward = target.goldReward;
        chainEventDetail = target.chainEventDetail;
        repeatEvent = target.repeatEvent;

        foreach (var data in target.FriendshipPointStackings)
        {
            FriendshipPointStacking NewData = new FriendshipPointStacking();
            NewData.friendshipPoints = data.friendshipPoints;
            NewData.isLevelUp = data.isLevelUp;
            NewData.npcID = data.npcID;

            FriendshipPointStackings.Add(NewData);
        }

        foreach (var data in target.ItemDetailList)
        {
            ItemIDStacking NewData = new ItemIDStacking();
            NewData.itemID = data.itemID;
            NewData.itemQty = data.itemQty;

            ItemDetailList.Add(NewData);
        }

        foreach (var data in target.AssignQuestIDStackings)
        {
            QuestIDStacking NewData = new QuestIDStacking();
            NewData.npcID = data.npcID;
            NewData.questID = data.questID;

            AssignQuestIDStackings.Add(NewData);
        }

        foreach (var data in target.ActiveQuestIDStackings)
        {
            QuestIDStacking NewData = new QuestIDStacking();
            NewData.npcID = data.npcID;
            NewData.questID = data.questID;

            ActiveQuestIDStackings.Add(NewData);
        }

        foreach (var data in target.ActiveEventDetailList)
        {
            ChemistEventEnum.ChemistEventID NewData = new ChemistEventEnum.ChemistEventID();
            NewData = data;

            ActiveEventDetailList.Add(NewData);
        }

        ProgressionObjDataList = new List<ProgressionObjData>();
        foreach (var item in target.ProgressionObjDataList)
        {
            ProgressionObjData data = new ProgressionObjData();
            data.Clone(item);
            ProgressionObjDataList.Add(data);
        }
    }

    /// <summary>
    /// Applies the completion; isLoad true skips only the progression-object block. Control is
    /// disabled at once, the granting steps and RunCommand run when the first tween finishes, and
    /// control returns _controllerDelay seconds after that. Example: a commandUI containing QUEST#
    /// with an NPC waits 2 s before the rewards, then 8 s more, so control returns after about 10
    /// s.
    /// </summary>
    public void Execute(bool isLoad = false)
    {
        //MAKE SURE THE UI already unload
        if (repeatEvent)
        {
            // Removes the most recent entry from the active event stack, which must hold at least
            // one entry at this point.
            int lastIndex = ChemistEventManager.ChemistEventActiveStack.Count - 1;
            ChemistEventManager.ChemistEventActiveStack.RemoveAt(lastIndex);
        }

        if (cameraFieldConfiner != GlobalEnum.FieldID.NONE)
        {
            World.GET_GAME_CAMERA.SetVCamIndoor(cameraFieldConfiner);
        }

        // Checked separately from the camera switch above, so this field gets both the camera
        // change and its BGM.
        if (cameraFieldConfiner == GlobalEnum.FieldID.GENERAL_FIELD_1)
        {
            Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_GENERAL_FIELD);
        }

        bool isContainsQuest = commandUI.Contains("QUEST#");

        float _delay = 0.5f;
        float _controllerDelay = 0.5f;

        // Set before the delay so that input stays blocked until the inner tween clears it.
        ControllerManager.DISABLE_CONTROL_BY_EVENT = true;

        //IF QUEST ID FOUND, SHOW QUEST NOTIFICATION
        if (isContainsQuest)
        {
            // The notification NPC comes only from the first friendship entry and stays NONE when
            // there are no entries. On a failed parse, TryParse leaves the enum's default value
            // and the error is logged.
            NPCEnum.NpcID _npcID = NPCEnum.NpcID.NONE;
            if (FriendshipPointStackings.Count > 0)
            {
                if (!Enum.TryParse(FriendshipPointStackings[0].npcID, out _npcID))
                {
                    Debug.LogError($"Execute Npc {_npcID} not registered");
                }
            }

            // Example: commandUI "UI#X;QUEST#Q1;PLAYER#Y" gives _afterSubString
            // "QUEST#Q1;PLAYER#Y" and _index 5; the text after '#' up to the next ';' is "Q1".
            int _charIndex = commandUI.IndexOf("QUEST#");
            string _afterSubString = commandUI.Substring(_charIndex);

            int _index = _afterSubString.IndexOf("#");
            string _questID = _afterSubString.Substring(_index + 1).Split(';')[0];

            QuestCompleteNotification(_npcID, _questID);

            // A quest completion waits 2 s before granting rewards. Control then waits a further 3
            // s without an NPC or 8 s with one.
            _delay = 2f;

            if (_npcID == NPCEnum.NpcID.NONE)
            {
                _controllerDelay = 3f;
            }
            else
            {
                _controllerDelay = 8f;
            }
        }

        // Only an exact "SLEEP#" commandUI removes the delay; a longer string containing it keeps
        // either 0.5 s or the quest timing.
        if (commandUI == "SLEEP#")
        {
            _delay = 0f;
        }

        // LeanTween.value from 0 to 1 serves only as a timer, and its completion callback does all
        // the granting.
        LeanTween.value(0f, 1, _delay).setOnComplete(() =>
        {
            //INCREASE GOLD
            if (goldReward > 0)
            {
                PlayerData.AddGold(goldReward);
            }



            //CHECK GIVE ITEM
            if (getItem)
            {
                //Get all item parse to data List
                foreach (var data in ItemDetailList)
                {
                    ItemEnum.ItemID _itemID;
                    if (Enum.TryParse(data.itemID, out _itemID))
                    {
                        ItemData itemData = new ItemData();
                        itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));
                        itemData.itemQty = data.itemQty;

                        // A negative quantity removes that many, e.g. -3 removes 3, and zero is
                        // skipped. The ItemData is built from the database entry so that AddItem
                        // receives full item details.
                        if (itemData.itemQty != 0)
                        {
                            if (itemData.itemQty < 0)
                            {
                                PlayerData.RemoveItem(_itemID, itemData.itemQty * -1);
                            }
                            else
                            {
                                PlayerData.AddItem(itemData);

                            }
                        }
                    }
                    else
                    {
                        Debug.LogError($"Execute Get Item {data.itemID} not registered");
                    }
                }
            }

            //CHECK INCREASE FPoint
            if (increaseFP)
            {
                foreach (var data in FriendshipPointStackings)
                {
                    NPCEnum.NpcID _npcID;
                    if (Enum.TryParse(data.npcID, out _npcID))
                    {
                        // isLevelUp selects a direct friendship level-up instead of one gift's
                        // worth of points.
                        if (data.isLevelUp == false)
                        {
                            NPCManager.AddNPCFPPoint(_npcID, NPCEnum.FPIncreaseType.GIFT);
                        }
                        else
                        {
                            NPCManager.LevelUpFPLevel(_npcID);
                        }
                    }
                    else
                    {
                        Debug.LogError($"Execute FP NPC {data.npcID} not registered");
                    }
                }
            }

            //CHECK ACTIVATE QUEST 
            if (activeQuest)
            {
                foreach (var data in AssignQuestIDStackings)
                {
                    ChemistQuestEnum.ChemistQuestID _tmpQuestID;
                    NPCEnum.NpcID _npcID;
                    if (Enum.TryParse(data.questID, out _tmpQuestID) && Enum.TryParse(data.npcID, out _npcID))
                    {
                        QuestDataManager.ASSIGN_QUEST_TO_PLAYER(_npcID, _tmpQuestID);
                    }
                    else
                    {
                        Debug.LogError($"Execute Assign Quest {data.questID} or NPC ID {data.npcID} not registered");
                    }
                }
            }

            //CHECK ACTIVATE NEXT EVNET
            if (activeEvent)
            {
                foreach (var Event in ActiveEventDetailList)
                {
                    ChemistEventManager.ACTIVATE_EVENT(Event);

                }

                // The chain event plays only after every listed event has been activated.
                if (chainEventDetail != ChemistEventEnum.ChemistEventID.NONE)
                {
                    ChemistEventManager.PLAY_EVENT(chainEventDetail);
                }
            }

            //CHECK ACTIVATE OBJECT EVNET
            if (activeObject && isLoad == false)
            {
                // A progression ID with no registered object is logged and skipped. Otherwise, an
                // object with a ProgressionObject component gets Activate or Deactivate, and a
                // plain GameObject is simply shown or hidden.
                foreach (var objprogression in ProgressionObjDataList)
                {
                    if (ChemistObjectManager.GetProgressionGameObject(objprogression.GetProgressionID) == null)
                    {
                        Debug.LogError("PROGRESSION OBJECT : FAILED TO LOAD SOME PROGRESSION SAVE DATA, OBJ NOT REGISTERED!");
                    }
                    else
                    {
                        GameObject _gameObject = ChemistObjectManager.GetProgressionGameObject(objprogression.GetProgressionID);
                        ProgressionObject progressionObject = _gameObject.GetComponent<ProgressionObject>();

                        if (objprogression.isActive)
                        {
                            if (progressionObject != null)
                            {
                                progressionObject.Activate();
                            }
                            else
                            {
                                _gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            if (progressionObject != null)
                            {
                                progressionObject.Deactivate();
                            }
                            else
                            {
                                _gameObject.SetActive(false);
                            }
                        }

                    }
                }
            }

            /////////////////////////////////////////////////////////////////////////PLAYER POST PROCESS////////////////////////////////////
            if (playerStat)
            {
                if (reputationLevelUp)
                {
                    // A fixed trust gain for a reputation level-up; the amount does not come from
                    // data.
                    int _amountTrust = 100;
                    PlayerData.TrustUp(_amountTrust);
                }

                if (getWood != 0)
                {
                    PlayerData.AddWoodCheat(getWood);
                }

                if (getStone != 0)
                {
                    PlayerData.AddStoneCheat(getStone);
                }
            }
            //enable player control
            LeanTween.value(0f, 1, _controllerDelay).setOnComplete(() =>
            {
                // Runs _controllerDelay seconds after the rewards were granted, not after Execute
                // was called.
                ControllerManager.DISABLE_CONTROL_BY_EVENT = false;
            });


            //RUN COMMAND
            RunCommand();
            /////////////////////////////////////////////////////////////////////////////////////////////////////////
        });
    }

    /// <summary>
    /// Splits commandUI on ';' and splits each segment at its first '#': the text before selects a
    /// handler from the constants above, and the text after is the argument. Example:
    /// "RECIPE#R1;WORLD#" calls RecipeDataManager.COMMAND("R1") and then World.HIDE_TRAIN(). Every
    /// segment must contain '#', unknown prefixes do nothing, and RESEARCH uses Enum.Parse, which
    /// throws on an unknown potion name.
    /// </summary>
    private void RunCommand()
    {
        if (commandUI == "")
            return;

        string[] _cuestionMark = commandUI.Split(';');

        for (int i = 0; i < _cuestionMark.Length; i++)
        {
            int _charIndex = _cuestionMark[i].IndexOf("#");
            string _command = _cuestionMark[i].Substring(0, _charIndex);
            string _execution = _cuestionMark[i].Substring(_charIndex + 1);


            if (_command == PLAYER)
            {
                //EXECUTE PLAYER COMMAND
                PlayerData.COMMAND(_execution);
            }
            else if (_command == UI_MANAGER)
            {
                //EXECUTE UI COMMAND
                UIManager.COMMAND(_execution);
            }
            else if (_command == POTION_DATA_MANAGER)
            {
                //EXECUTE POTION COMMAND
                PotionDataManager.COMMAND(_execution);
            }
            else if (_command == RECIPE_DATA_MANAGER)
            {
                //EXECUTE RECIPE COMMAND
                RecipeDataManager.COMMAND(_execution);
            }
            else if (_command == JOURNAL_MANAGER)
            {
                //EXECUTE JOURNAL COMMAND
                JournalNotificationManager.COMMAND(_execution);
            }
            else if (_command == RESOURCES_CONTROLLER)
            {
                //EXECUTE RESOURCES POOL COMMAND
                BattleController.Instance.resourcesPoolingController.COMMAND(_execution);
            }
            else if (_command == ENEMY_CONTROLLER)
            {
                //EXECUTE ENEMY POOL COMMAND
                BattleController.Instance.enemyPoolingController.COMMAND(_execution);
            }
            else if (_command == DISEASE_DATA_MANAGER)
            {
                //EXECUTE DISEASE COMMAND
                DiseaseDataManager.COMMAND(_execution);
            }
            else if (_command == NOTE_UI)
            {
                //EXECUTE NOTE COMMAND
                UIManager.NOTE_UI.COMMAND(_execution);
            }
            else if (_command == QUEST_DATA_MANAGER)
            {
                //EXECUTE QUEST COMMAND
                QuestDataManager.COMMAND(_execution);

            }
            else if (_command == SLEEP)
            {
                //EXECUTE SLEEP COMMAND
                UIManager.SLEEP_UI.CallFromEvent();
            }
            else if (_command == RESEARCH)
            {
                //EXECUTE RESEARCH COMMAND
                PotionDataManager.ADD_RESEARCH((PotionEnum.PotionID)Enum.Parse(typeof(PotionEnum.PotionID), _execution));
            }
            else if (_command == WORLD)
            {
                //EXECUTE WORLD COMMAND
                World.HIDE_TRAIN();
            }
            else if (_command == CREDITS)
            {
                // CREDITS, like WORLD and SLEEP, ignores the text after '#'.
                UIManager.CREDITS_ROLL_UI.RemoveCredits();
            }
            else if (_command == BLACKSMITH)
            {
                // The blacksmith and carpenter level-ups receive the raw argument string without
                // parsing.
                ChemistUpgradeManager.BLACKSMITH_LEVEL_UP(_execution);
            }
            else if (_command == CARPENTER)
            {
                ChemistUpgradeManager.CARPENTER_LEVEL_UP(_execution);
            }
        }
    }

    /// <summary>
    /// Passes the parsed quest text and the NPC to the quest-complete UI.
    /// </summary>
    private void QuestCompleteNotification(NPCEnum.NpcID _npcID, string _questID)
    {
        UIManager.QUEST_COMPLETE_UI.Call(_questID, _npcID);
    }

    /// <summary>
    /// Builds a display string of item rewards and gold, e.g. "3x &lt;name&gt;, 1x &lt;name&gt;,
    /// 50(g)". Items are listed only when getItem is set, with their quantities as written,
    /// including zero or negative ones. Without gold the text ends in ", ", unparseable item IDs
    /// are logged and left out, and with nothing to list it returns an empty string.
    /// </summary>
    public string GetRewardText
    {
        get
        {
            string rewardTxt = "";

            if (getItem)
            {
                foreach (var data in ItemDetailList)
                {
                    ItemEnum.ItemID _itemID;
                    if (Enum.TryParse(data.itemID, out _itemID))
                    {
                        ItemData itemData = new ItemData();
                        itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));

                        rewardTxt += data.itemQty.ToString() + "x " + itemData.GetLocalizeItemName + ", ";
                    }
                    else
                    {
                        Debug.LogError($"Execute Get Item {data.itemID} not registered");
                    }
                }
            }
            if (goldReward > 0)
            {
                rewardTxt += goldReward.ToString() + "(g)";
            }

            return rewardTxt;
        }
    }

    /// <summary>
    /// True whenever a chain event is set, whether or not activeEvent is.
    /// </summary>
    public bool hasNextEvent
    {
        get
        {
            return chainEventDetail != ChemistEventEnum.ChemistEventID.NONE;
        }
    }
}

/// <summary>
/// Authored form of a completion record. Enum values are kept as strings and turned into enums by
/// the getters below, which CompleteData.Clone uses.
/// </summary>
[CreateAssetMenu(menuName = "Chemist/Quest/Complete Data", fileName = "New Complete Data")]
public class CompleteDataSO : ScriptableObject
{
    //COMPLETE
    public string completeID;
    public bool increaseFP = false;
    public bool getItem = false;
    public bool activeEvent = false;
    public bool activeQuest = false;
    public bool nextEvent = false;
    public bool activeObject = false;
    public bool playerStat = false; //true to enable get Player
    public bool badgeLevelUp = false;
    public bool reputationLevelUp = false;
    public bool repeatEvent = false;
    public int getWood = 0;
    public int getStone = 0;


    /// <summary>
    /// Field name stored as text; GetCameraConfiner parses it.
    /// </summary>
    public string cameraFieldConfiner;
    public string commandUI;

    public string nextStoryTrigger;
    public int goldReward = 0;

    public string chainEventDetail;
    public string questEventDetail;

    //Detail
    public List<FriendshipPointStacking> FriendshipPointStackings = new List<FriendshipPointStacking>();
    public List<ItemIDStacking> ItemDetailList = new List<ItemIDStacking>();
    public List<QuestIDStacking> ActiveQuestIDStackings = new List<QuestIDStacking>();
    public List<QuestIDStacking> AssignQuestIDStackings = new List<QuestIDStacking>();
    /// <summary>
    /// Event names stored as text and parsed one by one in CompleteData.Clone.
    /// </summary>
    public List<string> ActiveEventDetailList = new List<string>();
    public List<ProgressionObjData> ProgressionObjDataList = new List<ProgressionObjData>();


    /// <summary>
    /// Text that does not parse as a FieldID yields NONE.
    /// </summary>
    public GlobalEnum.FieldID GetCameraConfiner
    {
        get
        {
            GlobalEnum.FieldID _fieldID;
            if (Enum.TryParse(cameraFieldConfiner, out _fieldID))
            {
                return _fieldID;
            }
            else
                return GlobalEnum.FieldID.NONE;
        }
    }

    public ChemistEventEnum.ChemistEventID GetChainEventID
    {
        get
        {
            ChemistEventEnum.ChemistEventID _chainEventTypeID;
            if (Enum.TryParse(chainEventDetail, out _chainEventTypeID))
            {
                return _chainEventTypeID;
            }
            else
                return ChemistEventEnum.ChemistEventID.NONE;
        }
    }

    /// <summary>
    /// Parses questEventDetail the same way as the getters above, falling back to NONE.
    /// </summary>
    public ChemistEventEnum.ChemistEventID GetQuestEventID
    {
        get
        {
            ChemistEventEnum.ChemistEventID _questEvent = ChemistEventEnum.ChemistEventID.NONE;

            try
            {
                _questEvent = Enum.TryParse(questEventDetail, out _questEvent) ? _questEvent : ChemistEventEnum.ChemistEventID.NONE;
            }
            catch (Exception)
            {
            }

            return _questEvent;
        }
    }
}
