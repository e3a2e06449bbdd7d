/*
 * Keeps the NPC registry and the per-NPC FP and health records as static state, and relays
 * game-clock and quest events to every registered NPC. INIT must run first: it loads the two
 * settings assets, creates one FP record and one health record for each id in GET_ALL_NPC_LIST,
 * and subscribes to the TimeManager and QuestDataManager events. NPC components then add
 * themselves through REGISTER, and from then on UPDATE, the time handlers, the quest-hint refresh
 * and the show, hide and plan helpers loop over the registered NPCs. AddNPCFPPoint adds points and
 * can trigger a level event, while LevelUpFPLevel raises the level itself. Greeting charges refill
 * on a frame timer, are spent by canGreet and are topped up at each day start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;

public class NPCManager
{
    /// <summary>
    /// Radius for GET_NEAREST_NPC, compared against distances between localPosition values; INIT
    /// sets it to 100.
    /// </summary>
    private static float NPC_NEAREST_DISTANCE;
    /// <summary>
    /// Registered NPC components in registration order; only REGISTER adds to it, and every fan-out
    /// loop reads it.
    /// </summary>
    private static List<NPC> npcList;
    /// <summary>
    /// The same NPCs keyed by the id parsed from their GameObject name; GET_NPC and GET_NPC_DATA
    /// look up here.
    /// </summary>
    private static Dictionary<NPCEnum.NpcID, NPC> npcDict;
    /// <summary>
    /// One record per id from GET_ALL_NPC_LIST, created in INIT; LoadData and RESET change these
    /// objects in place, so references returned by GET_NPC_FP_DATA stay current.
    /// </summary>
    private static List<NpcFPData> npcFPDataList;
    private static List<NpcHealthData> npcHealthDataList;
    public static Action OnFPLevelUp;

    /// <summary>
    /// Stays zero until the first OnDayStart, because INIT does not set any of the three greeting
    /// values.
    /// </summary>
    private static float NPC_GREETING_CD; // Time from cooldown to restore one charge of greeting
    private static int NPC_GREETING_CHARGES; // How many free charge available to say 'Hello' 
    private static int NPC_GREETING_MAX_CHARGES; // Each day reset current charge to max charge

    /// <summary>
    /// Stays null until INIT loads it, and most getters below dereference it.
    /// </summary>
    private static NPCManagerSetting NPC_MANAGER_SETTING;
    public static NPCLayerSetting NPC_LAYER_SETTNG;


    public static void INIT()
    {
        // Resources.Load returns null when no asset exists at the path, which would break every
        // later settings read.
        NPC_MANAGER_SETTING = Resources.Load<NPCManagerSetting>("Settings/NPC_MANAGER_SETTING");
        NPC_LAYER_SETTNG = Resources.Load<NPCLayerSetting>("Settings/NPC_LAYER_SETTING");
        NPC_NEAREST_DISTANCE = 100.0f;

        npcList = new List<NPC>();
        
        npcDict = new Dictionary<NPCEnum.NpcID, NPC>();

        // Init NPCHealthStateList
        npcFPDataList = new List<NpcFPData>();
        npcHealthDataList = new List<NpcHealthData>();

        // Ids are stored as strings in the records, and GetNPCID parses them back, so a renamed
        // enum member stops matching a saved record.
        List<NPCEnum.NpcID> npc = GET_ALL_NPC_LIST;
        for (int i = 0; i < npc.Count; i++)
        {
            NPCEnum.NpcID id = npc[i];

            // Level 1 with 0 points is the same starting state that ResetNPCFPList restores.
            int fpLevel = 1;
            npcFPDataList.Add(new NpcFPData()
            {
                npcID = id.ToString(),
                fpLevel = fpLevel,
                fpPoint = 0
            });

            npcHealthDataList.Add(new NpcHealthData()
            {
                npcID = id.ToString(),
                isAway = false,
                isSick = false,
                isCure = false,
                awayCnt = 0,
                npcHP = StaticParameter.MAX_HEALTH
            });
        }

        // The handlers are added with +=, so a second INIT call would make each event run them
        // twice; INIT should run once.
        TimeManager.OnDayStart += OnDayStart;
        TimeManager.OnSkipTime += OnSkipTime;
        TimeManager.OnMinuteElapsed += OnMinuteElapsed;

        QuestDataManager.OnQuestAdded += OnQuestUpdate;
        QuestDataManager.OnQuestUpdate += OnQuestUpdate;
        QuestDataManager.OnQuestComplete += OnQuestUpdate;
        QuestDataManager.OnQuestFail += OnQuestUpdate;
    }
    
    /// <summary>
    /// Clears progress in place; registered NPCs and event subscriptions are kept.
    /// </summary>
    public static void RESET()
    {
        ResetNPCFPList();
        ResetNPCDiseaseList();
    }

    /// <summary>
    /// Runs once per frame. The count is taken before the loop, so an NPC registered during the
    /// loop is first updated on the next frame.
    /// </summary>
    public static void UPDATE()
    {
        // Update the character state
        for (int i = npcList.Count, j = 0; j < i; j++)
        {
            npcList[j].CharacterUpdate();
        }

        NpcGreetingsUpdate();
    }

    /// <summary>
    /// Example: with a cooldown of 5 s, a maximum of 3 and 1 charge, the timer runs down by frame
    /// time and after 5 s the charges become 2 and the timer restarts at 5. The overshoot is
    /// dropped because the timer is set back to the full value. Before the first day start both
    /// counts are 0, so the early return stops any refill.
    /// </summary>
    private static void NpcGreetingsUpdate()
    {
        if (NPC_GREETING_CHARGES >= NPC_GREETING_MAX_CHARGES)
            return;

        NPC_GREETING_CD -= Time.deltaTime;
        if (NPC_GREETING_CD <= 0)
        {
            NPC_GREETING_CD = NPC_MANAGER_SETTING.NPC_GREETING_CD;
            ++NPC_GREETING_CHARGES;
        }
    }
    
    public static void REGISTER(NPC _npc)
    {
        // Enum.Parse throws when the GameObject name is not exactly an NpcID member name, for
        // example a name with a "(Clone)" suffix.
        NPCEnum.NpcID id = (NPCEnum.NpcID)Enum.Parse(typeof(NPCEnum.NpcID), _npc.name);
        NPCDatas data = _npc.GetNpcData;

        if (!npcList.Contains(_npc))
        {
            npcList.Add(_npc);
        }

        // This checks values, not keys. A second, different NPC object with an id already in the
        // dictionary makes Add throw an ArgumentException.
        if (!npcDict.ContainsValue(_npc))
        {
            npcDict.Add(id, _npc);
        }
    }

    public static void SaveData()
    {
        // The live lists are assigned by reference, so the save object shares them rather than
        // holding snapshots.
        SaveSystemManager.saveObject.npcFPDataList = npcFPDataList;
        SaveSystemManager.saveObject.npcHealthDataList = npcHealthDataList;
    }

    public static void LoadData(SaveObject save)
    {
        List<NpcFPData> fpList = save.npcFPDataList;
        // Saved records are matched by id. Saved ids that no longer parse, or that have no record,
        // are skipped, and records missing from the save keep their current values.
        for (int i = 0; i < fpList.Count; i++)
        {
            // Base from npcID to get NPCFPData from npcFPDataList
            NpcFPData temp = GET_NPC_FP_DATA(fpList[i].GetNPCID);
            if (temp == null)
                continue;

            temp.Clone(fpList[i]);
        }

        List<NpcHealthData> healthList = save.npcHealthDataList;
        for (int i = 0; i < healthList.Count; i++)
        {
            // Base from npcID to get NPCHealthData from npcHealthDataList
            NpcHealthData temp = GET_NPC_HEALTH_DATA(healthList[i].GetNPCID);
            if (temp == null)
                continue;

            temp.Clone(healthList[i]);
        }

        // After loaded Npc FP data, refresh the milestone event if NPC fp level change
        ReputationManager.REFRESH_MILESTONES_EVENT(GET_FP_PROGRESSION);
    }

    /// <summary>
    /// Returns null for ids that have no registered NPC.
    /// </summary>
    public static NPC GET_NPC(NPCEnum.NpcID _id)
    {
        if (npcDict.ContainsKey(_id))
        {
            return npcDict[_id];
        }

        return null;
    }

    /// <summary>
    /// Returns null when the id is unregistered or its entry holds a destroyed or null NPC.
    /// </summary>
    public static NPCDatas GET_NPC_DATA(NPCEnum.NpcID _id)
    {
        NPC npc = null;
        NPCDatas data = null;
        if (npcDict.TryGetValue(_id, out npc))
        {
            if (npc != null)
            {
                data = npc.GetNpcData;
            }
        }

        return data;
    }

    /// <summary>
    /// Expects id to have an FP record, because fpData is dereferenced at once. Points are added
    /// only while below the current level's threshold, so once the threshold is reached further
    /// calls leave the points unchanged but still report a level-up. Levels outside 1–3 and unknown
    /// increase types add nothing.
    /// </summary>
    public static void AddNPCFPPoint(NPCEnum.NpcID id, NPCEnum.FPIncreaseType _fpIncreaseType) 
    {
        NpcFPData fpData = GET_NPC_FP_DATA(id);
        bool fpLevelUp = false;

        int fpLevel = fpData.fpLevel;
        int fpPoint = fpData.fpPoint;
        
        int fpValue = 0;
        switch (_fpIncreaseType)
        {
            case NPCEnum.FPIncreaseType.TALK:
                fpValue = NPC_MANAGER_SETTING.TALK_FP_VALUE;
                break;

            case NPCEnum.FPIncreaseType.GIFT:
                fpValue = NPC_MANAGER_SETTING.GIFT_FP_VALUE;
                break;
        }
        
        
        switch (fpLevel)
        {
            case 1:
                // Example: threshold 10, a TALK value of 2 and 9 points give 11 points, which is
                // at least 10, so fpLevelUp is true. The level itself is not changed here.
                fpPoint = (fpPoint < NPC_MANAGER_SETTING.FP1_THRESHOLD) ? fpPoint + fpValue : fpPoint;
                fpLevelUp = (fpPoint >= NPC_MANAGER_SETTING.FP1_THRESHOLD);
                break;

            case 2:
                fpPoint = (fpPoint < NPC_MANAGER_SETTING.FP2_THRESHOLD) ? fpPoint + fpValue : fpPoint;
                fpLevelUp = (fpPoint >= NPC_MANAGER_SETTING.FP2_THRESHOLD);
                break;

            case 3:
                fpPoint = (fpPoint < NPC_MANAGER_SETTING.FP3_THRESHOLD) ? fpPoint + fpValue : fpPoint;
                fpLevelUp = (fpPoint >= NPC_MANAGER_SETTING.FP3_THRESHOLD);
                break;
        }

        fpData.fpPoint = fpPoint;

        if (fpLevelUp)
        {
            ChemistEventEnum.ChemistEventID evtID;
            // The event name is built from the id and the current level, for example
            // EVENT_KIPPS_FP1_01. If no enum member has that name, nothing is activated.
            string evtStr = "EVENT_" + id.ToString() + "_FP" + fpLevel + "_01";
            if (Enum.TryParse(evtStr, out evtID))
            {
                var eventState = ChemistEventManager.GET_EVENT_STATE(evtID);
                // Only an event still in state NONE is activated, so repeated calls at the
                // threshold do not re-trigger it.
                if (eventState == EventState.NONE)
                {
                    ChemistEventManager.ACTIVATE_EVENT(evtID, 1);
                }
            }
        }

    }

    /// <summary>
    /// Does nothing for an NPC that is not registered. The achievement is checked for the level
    /// held before the increase, and the milestone refresh runs even when the level is already at
    /// its maximum.
    /// </summary>
    public static void LevelUpFPLevel(NPCEnum.NpcID id)
    {
        NPCDatas npcData = GET_NPC_DATA(id);
        if (npcData == null)
            return;
        NpcFPData fpData = GET_NPC_FP_DATA(id);
        int maxFPLevel = 3;
        int currFPLevel = fpData.fpLevel;
        if (currFPLevel == 1)
        {
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FP_1);
        }
        if (currFPLevel == 2)
        {
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FP_2);
        }
        if (currFPLevel == 3)
        {
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FP_3);
        }

        // Dateable NPCs can reach level 5; all others stop at 3.
        if (npcData.isDateable)
        {
            maxFPLevel = 5;
        }
        
        
        if (currFPLevel < maxFPLevel)
        {
            ++fpData.fpLevel;
            
            // Points restart from 0 each level, which matches the per-level thresholds in
            // AddNPCFPPoint.
            fpData.fpPoint = 0;

            OnFPLevelUp?.Invoke();
            
            JournalNotificationManager.ADD_NOTIFICATION(id);
        }

        ReputationManager.REFRESH_MILESTONES_EVENT(GET_FP_PROGRESSION);
    }

    /// <summary>
    /// Any speed level without a case returns 0.
    /// </summary>
    public static float GET_MOVEMENT_SPEED(NPCEnum.NpcMovementSpeedLevel _speedLevel)
    {
        float speedValue = 0;
        switch (_speedLevel)
        {
            case NPCEnum.NpcMovementSpeedLevel.SLOW:
                speedValue = NPC_MANAGER_SETTING.NPC_MOVEMENT_SPEED_SLOW;
                break;

            case NPCEnum.NpcMovementSpeedLevel.NORMAL:
                speedValue = NPC_MANAGER_SETTING.NPC_MOVEMENT_SPEED_NORMAL;
                break;

            case NPCEnum.NpcMovementSpeedLevel.FAST:
                speedValue = NPC_MANAGER_SETTING.NPC_MOVEMENT_SPEED_FAST;
                break;
        }

        return speedValue;
    }

    /// <summary>
    /// Any typing speed without a case returns 0.
    /// </summary>
    public static float GET_TYPING_SPEED(DialogEnum.TypingSpeed _speedLevel)
    {
        float speedValue = 0;
        switch (_speedLevel)
        {
            case DialogEnum.TypingSpeed.SLOW:
                speedValue = NPC_MANAGER_SETTING.NPC_TYPING_SPEED_SLOW;
                break;

            case DialogEnum.TypingSpeed.NORMAL:
                speedValue = NPC_MANAGER_SETTING.NPC_TYPING_SPEED_NORMAL;
                break;

            case DialogEnum.TypingSpeed.FAST:
                speedValue = NPC_MANAGER_SETTING.NPC_TYPING_SPEED_FAST;
                break;
        }

        return speedValue;
    }

    /// <summary>
    /// Sets the level with no range check and leaves the points as they are; throws if the id has
    /// no FP record.
    /// </summary>
    public static void SET_FP_LEVEL(NPCEnum.NpcID id, int level)
    {
        NPCManager.GET_NPC_FP_DATA(id).fpLevel = level;
    }

    /// <summary>
    /// A linear search that parses each record's string id; returns null when no record matches.
    /// </summary>
    public static NpcFPData GET_NPC_FP_DATA(NPCEnum.NpcID _id)
    {
        for (int i = 0; i < npcFPDataList.Count; i++)
        {
            if (npcFPDataList[i].GetNPCID == _id)
            {
                return npcFPDataList[i];
            }
        }

        return null;
    }

    public static NpcHealthData GET_NPC_HEALTH_DATA(NPCEnum.NpcID _id)
    {
        for (int i = 0; i < npcHealthDataList.Count; i++)
        {
            if (npcHealthDataList[i].GetNPCID == _id)
            {
                return npcHealthDataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Builds the list from active ids that have registered NPC data, reading each NPC's own health
    /// data. An NPC that is both away and on cure delay is added twice.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_ALL_NPC_AWAY_AND_DELAY_AFTER_CURE
    {
        get {
            List<NPCEnum.NpcID> list = new List<NPCEnum.NpcID>();
            foreach (NPCEnum.NpcID id in GET_ACTIVE_NPC_LIST)
            {
                NPCDatas data = GET_NPC_DATA(id);
                if (data != null)
                {
                    // Add NPC who is away
                    if (data.GetHealthData.isAway)
                    {
                        list.Add(id);
                    }

                    // Add NPC who is on cure delay
                    if (data.GetHealthData.cureDelayCnt > 0)
                    {
                        list.Add(id);
                    }
                }
            }

            return list;
        }
    }

    public static List<NPC> NPC_LIST
    {
        get { return npcList; }
    }

    /// <summary>
    /// Every NpcID value except the listed placeholder and special ids. A new list is built on each
    /// read, so callers may change it freely.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_ALL_NPC_LIST
    {
        get { 
            List<NPCEnum.NpcID> npc = System.Enum.GetValues(typeof(NPCEnum.NpcID)).Cast<NPCEnum.NpcID>().ToList(); 
            npc.Remove(NPCEnum.NpcID.CAMERA);
            npc.Remove(NPCEnum.NpcID.RANDOM); 
            npc.Remove(NPCEnum.NpcID.NONE);
            npc.Remove(NPCEnum.NpcID.CONDUCTOR);
            npc.Remove(NPCEnum.NpcID.OLLIE);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_01);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_02);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_03);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_04);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_05);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_01);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_02);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_03);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_04);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_05);
            npc.Remove(NPCEnum.NpcID.DELIVERY_BOX);

            return npc;
        }
    }

    /// <summary>
    /// Starts from all ids and also drops several named NPCs, so it is a subset of
    /// GET_ALL_NPC_LIST.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_ACTIVE_NPC_LIST
    {
        get { 
            List<NPCEnum.NpcID> npc = System.Enum.GetValues(typeof(NPCEnum.NpcID)).Cast<NPCEnum.NpcID>().ToList(); 
            npc.Remove(NPCEnum.NpcID.CAMERA);
            npc.Remove(NPCEnum.NpcID.COLLIN);
            npc.Remove(NPCEnum.NpcID.MOIRA);
            npc.Remove(NPCEnum.NpcID.POSTBIRD);
            npc.Remove(NPCEnum.NpcID.NESTOR);
            npc.Remove(NPCEnum.NpcID.VERTILINE);
            npc.Remove(NPCEnum.NpcID.RANDOM);
            npc.Remove(NPCEnum.NpcID.NONE); 
            npc.Remove(NPCEnum.NpcID.NOXE); 
            npc.Remove(NPCEnum.NpcID.CONDUCTOR); 
            npc.Remove(NPCEnum.NpcID.OLLIE);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_01);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_02);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_03);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_04);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_05);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_01);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_02);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_03);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_04);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_05);
            npc.Remove(NPCEnum.NpcID.DELIVERY_BOX);

            return npc;
        }
    }
    
    /// <summary>
    /// Starts from all ids and drops everything in the active-list exclusions plus further named
    /// NPCs. It is rebuilt on every read.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_DISEASE_NPC_LIST
    {
        get { 
            List<NPCEnum.NpcID> npc = System.Enum.GetValues(typeof(NPCEnum.NpcID)).Cast<NPCEnum.NpcID>().ToList(); 
            npc.Remove(NPCEnum.NpcID.KIPPS);
            npc.Remove(NPCEnum.NpcID.GARRET);
            npc.Remove(NPCEnum.NpcID.BUBBLE);
            npc.Remove(NPCEnum.NpcID.FORREST);
            npc.Remove(NPCEnum.NpcID.POSTBIRD);
            npc.Remove(NPCEnum.NpcID.COLLIN);
            npc.Remove(NPCEnum.NpcID.MOIRA);
            npc.Remove(NPCEnum.NpcID.NESTOR);
            npc.Remove(NPCEnum.NpcID.MATHEO);
            npc.Remove(NPCEnum.NpcID.VERTILINE);
            npc.Remove(NPCEnum.NpcID.CAMERA);
            npc.Remove(NPCEnum.NpcID.RANDOM); 
            npc.Remove(NPCEnum.NpcID.NONE); 
            npc.Remove(NPCEnum.NpcID.NOXE); 
            npc.Remove(NPCEnum.NpcID.CONDUCTOR); 
            npc.Remove(NPCEnum.NpcID.OLLIE);
            npc.Remove(NPCEnum.NpcID.DEV);
            npc.Remove(NPCEnum.NpcID.DAN);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_01);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_02);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_03);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_04);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_M_05);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_01);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_02);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_03);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_04);
            npc.Remove(NPCEnum.NpcID.RANDOM_BATH_F_05);
            npc.Remove(NPCEnum.NpcID.DELIVERY_BOX);

            int pick = UnityEngine.Random.Range(1,100);
            if (pick > 50) // 50% chance to skip either Dev or Dan
            {
                npc.Remove(NPCEnum.NpcID.DEV);
            }
            else
            {
                npc.Remove(NPCEnum.NpcID.DAN);
            }

            return npc;
        }
    }

    /// <summary>
    /// Male and female bath placeholders map to the id lists in the settings asset. Any other id
    /// gets every NpcID value, including the placeholders themselves.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_RANDOM_NPC_BATH(NPCEnum.NpcID _randomID)
    {
        List<NPCEnum.NpcID> ids = System.Enum.GetValues(typeof(NPCEnum.NpcID)).Cast<NPCEnum.NpcID>().ToList(); 

        if (_randomID == NPCEnum.NpcID.RANDOM_BATH_M_01
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_M_02
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_M_03
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_M_04
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_M_05)
        {
            return NPC_MANAGER_SETTING.RANDOM_BATH_M_ID;
        }
        else if (_randomID == NPCEnum.NpcID.RANDOM_BATH_F_01
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_F_02
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_F_03
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_F_04
        || _randomID == NPCEnum.NpcID.RANDOM_BATH_F_05)
        {
            return NPC_MANAGER_SETTING.RANDOM_BATH_F_ID;
        }

        return ids;
    }

    public static List<NPCEnum.NpcID> GET_CURRENT_SICK_NPC
    {
        get
        {
            // Read from the health records, so NPCs that are not registered are included too.
            return npcHealthDataList.Where(x => x.isSick).Select(x => x.GetNPCID).ToList();
        }
    }

    public static List<NPCEnum.NpcID> GET_CURRENT_AWAY_NPC
    {
        get
        {
            return npcHealthDataList.Where(x => x.isAway).Select(x => x.GetNPCID).ToList();
        }
    }

    /// <summary>
    /// Counts records at or above the given level. For example, levels 1, 2 and 3 with fpLevel 2
    /// give a count of 2.
    /// </summary>
    public static int GET_FP_LEVEL_COUNT(int fpLevel)
    {
        int ret = 0;

        foreach (NpcFPData data in npcFPDataList)
        {
            if (data.fpLevel >= fpLevel)
                ret++;
        }

        return ret;
    }

    /// <summary>
    /// Restores the values INIT assigns, on the same objects.
    /// </summary>
    static void ResetNPCFPList()
    {
        foreach (NpcFPData fp in npcFPDataList)
        {
            fp.fpLevel = 1;
            fp.fpPoint = 0;
        }
    }

    /// <summary>
    /// Also clears cureDelayCnt, which INIT leaves at its default of 0.
    /// </summary>
    static void ResetNPCDiseaseList()
    {
        foreach (NpcHealthData health in npcHealthDataList)
        {
            health.isAway = false;
            health.isSick = false;
            health.isCure = false;
            health.awayCnt = 0;
            health.cureDelayCnt = 0;
            health.npcHP = StaticParameter.MAX_HEALTH;
        }
    }

    #region NPC_MANAGER_SETTING GET VALUE
    public static int GET_FP1_THRESHOLD
    {
        get
        {
            return NPC_MANAGER_SETTING.FP1_THRESHOLD;
        }
    }

    public static int GET_FP2_THRESHOLD
    {
        get
        {
            return NPC_MANAGER_SETTING.FP2_THRESHOLD;
        }
    }

    public static int GET_FP3_THRESHOLD
    {
        get
        {
            return NPC_MANAGER_SETTING.FP3_THRESHOLD;
        }
    }

    public static float GET_NPC_UPSET_DELAY
    {
        get
        {
            return NPC_MANAGER_SETTING.NPC_UPSET_DELAY;
        }
    }
    #endregion

    #region NPC NON EVENT MODE
    /// <summary>
    /// A write-only form of HIDE_NON_EVENT_NPC and SHOW_NON_EVENT_NPC, applied to every registered
    /// NPC.
    /// </summary>
    public static bool SET_NON_EVENT_NPC_ACTIVE_STATE
    {
        set
        {
            foreach (NPC npc in npcList)
            {
                npc.Show(value);
            }
        }
    }

    public static void HIDE_NON_EVENT_NPC()
    {
        foreach (NPC npc in npcList)
        {
            npc.Show(false);
        }
    }

    public static void SHOW_NON_EVENT_NPC()
    {
        foreach (NPC npc in npcList)
        {
            npc.Show(true);
        }
    }

    public static void ResumeAllNPCPlan()
    {
        foreach (NPC npc in npcList)
        {
            // The flag is set before ResetCurrentPlan, so the reset runs with the NPC marked as
            // resuming.
            npc.resumingPlan = true;
            npc.ResetCurrentPlan();
        }
    }

    /// <summary>
    /// The parameter hides the static npcList field. Each id other than NONE must be registered,
    /// because GET_NPC's result is dereferenced without a check.
    /// </summary>
    public static void ResumeAllNPCPlan(List<NPCEnum.NpcID> npcList)
    {
        foreach (NPCEnum.NpcID _npcID in npcList)
        {
            if (_npcID == NPCEnum.NpcID.NONE)
            {
                continue;
            }

            NPC npc = NPCManager.GET_NPC(_npcID);
            npc.resumingPlan = true;
            npc.ResetCurrentPlan();
        }
    }

    #region NPC Quest Hint
    /// <summary>
    /// All four quest events are routed here, so any quest change recomputes every hint.
    /// </summary>
    private static void OnQuestUpdate(object s, EventArgs e)
    {
        RefreshNpcQuestHint();
    }

    public static void HideNpcQuestHint()
    {
        foreach (NPC npc in npcList)
        {
            npc.gotQuest = false;
        }
    }

    /// <summary>
    /// Every active id must have a registered NPC, because the GET_NPC result is used without a
    /// null check.
    /// </summary>
    public static void RefreshNpcQuestHint()
    {
        var npcWithQuest = QuestDataManager.GET_NPC_LIST_WITH_QUEST;
        var npcActiveList = GET_ACTIVE_NPC_LIST;
        for (var index = 0; index < npcActiveList.Count; index++)
        {
            var id = npcActiveList[index];
            var npc = NPCManager.GET_NPC(id);
            npc.gotQuest = npcWithQuest.Contains(id);
        }
    }
    #endregion

    #endregion

    #region NPC SHARE FUNCTION

    static void OnDayStart(object s, EventArgs e)
    {
        // The sender must be a boxed bool, or the cast throws.
        bool skipMultipleDays = (bool)s;

        for (int i = npcList.Count, j = 0; j < i; j++)
        {
            npcList[j].Refresh();

            if (skipMultipleDays)
            {
                npcList[j].SkipToNextPlan();
            }
        }

        // A new day refills the charges to the maximum and restarts the refill timer in full.
        NPC_GREETING_CD = NPC_MANAGER_SETTING.NPC_GREETING_CD;
        NPC_GREETING_CHARGES = NPC_MANAGER_SETTING.NPC_GREETING_MAX_CHARGES;
        NPC_GREETING_MAX_CHARGES = NPC_MANAGER_SETTING.NPC_GREETING_MAX_CHARGES;
        RefreshNpcQuestHint();
    }

    static void OnMinuteElapsed(object s, EventArgs e)
    {
        for (int i = npcList.Count, j = 0; j < i; j++)
        {
            npcList[j].CheckNextPlan();
        }
    }

    static void OnSkipTime(object s, EventArgs e)
    {
        for (int i = npcList.Count, j = 0; j < i; j++)
        {
            npcList[j].SkipToNextPlan();
        }
    }

    /// <summary>
    /// Checking the nearby NPC 
    /// </summary>
    public static List<NPC> GET_NEAREST_NPC(NPCEnum.NpcID _npcID) 
    {
        // The origin NPC must be registered. Distances use localPosition, and only NPCs closer
        // than NPC_NEAREST_DISTANCE (strictly less) are returned, excluding the origin by id.
        List<NPC> nearestNPCs = new List<NPC>();
        Vector3 origin = GET_NPC(_npcID).transform.localPosition;
        Vector3 target = new Vector3();
        for (int i = 0; i < npcList.Count; i++)
        {
            if (npcList[i].GetNpcID != _npcID)
            {
                target = npcList[i].transform.localPosition;
                if (Vector3.Distance(origin, target) < NPC_NEAREST_DISTANCE)
                {
                    nearestNPCs.Add(npcList[i]);
                }
            }
        }

        return nearestNPCs;

    }

    /// <summary>
    /// Forwards the end of an event to every registered NPC.
    /// </summary>
    public static void ON_EVENT_END()
    {
        // Check all NPC position is suitable
        for (int i = npcList.Count, j = 0; j < i; j++)
        {
            npcList[j].OnEventEnd();
        }
    }

    /// <summary>
    /// Reading this property spends a charge. For example, with 2 charges, three reads return true,
    /// true, false and leave 0 charges.
    /// </summary>
    public static bool canGreet
    {
        get
        {
            bool allowGreetings = false;
            if (NPC_GREETING_CHARGES > 0)
            {
                --NPC_GREETING_CHARGES;
                allowGreetings = true;
            }

            return allowGreetings;
        }
    }


    /// <summary>
    /// Each record adds its level minus 1, clamped to 0..2. For example, levels 1, 3 and 5 give 0 +
    /// 2 + 2 = 4.
    /// </summary>
    public static int GET_FP_PROGRESSION
    {
        get
        {
            int progress = 0;
            int fpLevel = 0;
            foreach (NpcFPData np in npcFPDataList)
            {
                fpLevel = np.fpLevel - 1;
                if (fpLevel < 0) fpLevel = 0;
                if (fpLevel > 2) fpLevel = 2;
                progress += fpLevel;
            }
            return progress;
        }
    }
    #endregion
}

/// <summary>
/// A serializable FP record whose id is kept as a string.
/// </summary>
[Serializable]
public class NpcFPData
{
    public string npcID;
    public int fpPoint;
    public int fpLevel;

    /// <summary>
    /// Returns NONE when the stored string does not parse as an NpcID.
    /// </summary>
    public NPCEnum.NpcID GetNPCID
    {
        get
        {
            if (!Enum.TryParse(npcID, out NPCEnum.NpcID id))
            {
                return NPCEnum.NpcID.NONE;
            }

            return id;
        }
    }

    /// <summary>
    /// Copies every field, including the id.
    /// </summary>
    public void Clone(NpcFPData n)
    {
        npcID = n.npcID;
        fpPoint = n.fpPoint;
        fpLevel = n.fpLevel;
    }
}

/// <summary>
/// A serializable health record whose id is kept as a string. INIT's initializer leaves healthState
/// and cureDelayCnt at their defaults.
/// </summary>
[Serializable]
public class NpcHealthData
{
    public string npcID;
    public NPCEnum.NpcHealthState healthState;
    public bool isSick; // It determine the NPC is sick or not
    public bool isAway; // while sick is true, away fill be false until NPC start leaving
    public bool isCure;
    public int npcHP;   // 0-100
    public int awayCnt; // Incireasing count that used to check the date of world when doctor visit
    public int cureDelayCnt; // When NPC is cured, it will stop moving and stay at npc clinic room for a while

    public NpcHealthData() { }

    /// <summary>
    /// healthState is always set to NORMAL, whatever the other arguments are.
    /// </summary>
    public NpcHealthData(NPCEnum.NpcID _id, bool _isSick, bool _isAway, bool _isCure, int _hp, int _awayCnt, int _cureDelayCnt) 
    {
        npcID = _id.ToString();
        healthState = NPCEnum.NpcHealthState.NORMAL;
        isSick = _isSick;
        isAway = _isAway;
        isCure = _isCure;
        npcHP = _hp;
        awayCnt = _awayCnt;
        cureDelayCnt = _cureDelayCnt;
    }

    public NPCEnum.NpcID GetNPCID
    {
        get
        {
            if (!Enum.TryParse(npcID, out NPCEnum.NpcID id))
            {
                return NPCEnum.NpcID.NONE;
            }

            return id;
        }
    }

    /// <summary>
    /// Copies saved values as they are, except awayCnt, which is capped at
    /// StaticParameter.AWAY_COUNT.
    /// </summary>
    public void Clone(NpcHealthData n)
    {
        npcID = n.npcID;
        healthState = n.healthState;
        isSick = n.isSick;
        isAway = n.isAway;
        isCure = n.isCure;
        npcHP = n.npcHP;
        awayCnt = n.awayCnt;

        if (awayCnt > StaticParameter.AWAY_COUNT)
            awayCnt = StaticParameter.AWAY_COUNT;

        cureDelayCnt = n.cureDelayCnt;
    }
}
