/*
 * Runs the clinic's disease cycle as static state: it schedules which NPCs fall sick on which day,
 * turns those schedules into active diseases with random symptoms, drains patient HP each day, and
 * records cures and failures. INIT must run first, because it loads the settings and symptom pool
 * that RESET, LoadData and disease generation all read. It then hooks
 * TimeManager.OnDayBeforeStart, so each day boundary runs GENERATE_DISEASE_WEEKLY, CHECK_DISEASE
 * and RefreshDisease in that order. activeDiseaseList holds at most one entry per NPC.
 * triggerDiseaseDict maps waiting NPCs to the day they fall sick. Listeners learn of changes
 * through OnDiseaseUpdate, whose sender is a boxed bool telling whether any disease is active.
 */
using System;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

public class DiseaseDataManager
{
    /// <summary>
    /// Filled once in INIT from AssetsManager's symptom pool; every symptom lookup and random
    /// symptom pick searches this list, so it is empty until INIT runs.
    /// </summary>
    static List<SymptomDataSO> symptomList;
    static SymptomPartDistribution symptomPartDistribution;

    static bool firstDisease = false;
    static bool newPatient = false;

    /// <summary>
    /// Loaded from Resources in INIT; RESET, scheduling and generation all dereference it, so none
    /// of them can run before INIT.
    /// </summary>
    static DiseaseSettingsDataSO settingsData;
    #region PUBLIC_STATIC_VARIABLE

    /// <summary>
    /// Weekday on which GENERATE_DISEASE_WEEKLY next schedules sick NPCs; each run moves it forward
    /// by the configured interval.
    /// </summary>
    public static TimeEnum.DayID diseaseDay;
    public static List<DiseaseData> activeDiseaseList;
    /// <summary>
    /// NPC ID mapped to the weekday it becomes a patient; CHECK_DISEASE consumes the entries whose
    /// day has arrived, and DISEASE_TARGET_LIST keeps scheduled NPCs from being picked again.
    /// </summary>
    public static SaveSerializableDictionary.TriggerDiseaseDict triggerDiseaseDict;
    public static DiseasePatternList diseasePatternList;
    public static int diseaseCounter;
    /// <summary>
    /// Absolute day count at or after which a sudden disease wave fires; compared against
    /// TimeManager.GET_DAY_COUNT in IS_SUDDEN_DISEASE.
    /// </summary>
    public static int diseaseDayCounterSudden;
    #endregion
    /// <summary>
    /// Bed capacity: CHECK_DISEASE stops admitting scheduled patients at this many active diseases,
    /// and SUDDEN_DISEASE sizes its wave to the free beds.
    /// </summary>
    const int TOTAL_BED = 6;
    /// <summary>
    /// Raised with the sender set to a boxed bool, true when at least one disease is active, so
    /// subscribers can toggle UI without reading the list.
    /// </summary>
    public static System.EventHandler OnDiseaseUpdate;

    #region EVENT_DISEASE_DATA
    /// <summary>
    /// Maps diagnose events to factories; each lookup-and-invoke builds a fresh DiseaseData with
    /// one fixed special symptom, so callers never share an instance.
    /// </summary>
    public static Dictionary<ChemistEventEnum.ChemistEventID, Func<DiseaseData>> EVENT_DISEASE_DATA = new Dictionary<ChemistEventEnum.ChemistEventID, Func<DiseaseData>>()
    {
        {ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_02_DIAGNOSE, GENERATE_RUE_PROLOG_DISEASE},
        {ChemistEventEnum.ChemistEventID.EVENT_REYNER_FP1_01_DIAGNOSE, GENERATE_REYNER_FP1_DISEASE},
        {ChemistEventEnum.ChemistEventID.EVENT_GARRET_FP1_01_DIAGNOSE, GENERATE_GARRET_FP1_DISEASE},
        {ChemistEventEnum.ChemistEventID.EVENT_CASSANDRA_FP2_04_DIAGNOSE, GENERATE_CASSANDRA_FP2_DISEASE},
        {ChemistEventEnum.ChemistEventID.EVENT_SOCELLIA_FP2_01_DIAGNOSE, GENERATE_SOCELLIA_FP2_DISEASE},
    };
    #endregion
    static readonly List<TimeEnum.DayID> DAY_ID_LIST = new List<TimeEnum.DayID>
    {
        TimeEnum.DayID.SUNDAY, TimeEnum.DayID.MONDAY, TimeEnum.DayID.TUESDAY, TimeEnum.DayID.WEDNESDAY,
        TimeEnum.DayID.THURSDAY, TimeEnum.DayID.FRIDAY, TimeEnum.DayID.SATURDAY
    };
    /// <summary>
    /// Must be the first call into this class: it loads settings before RESET reads the pattern
    /// list, and fills symptomList before any lookup or generation.
    /// </summary>
    public static void INIT()
    {
        settingsData = Resources.Load<DiseaseSettingsDataSO>("Settings/DISEASE_DATA_SETTING");
        // Subscribing here routes every day boundary into OnDayBeforeStart for the rest of the
        // session.
        TimeManager.OnDayBeforeStart += OnDayBeforeStart;
        symptomList = new List<SymptomDataSO>();
        symptomPartDistribution = Resources.Load<SymptomPartDistribution>("SymptomDataSO/SymptomPartDistribution");
        for (int i = 0; i < AssetsManager.Instance.symptomDataPool.Count; i++)
        {
            symptomList.Add(AssetsManager.Instance.symptomDataPool[i]);
        }
        RESET();
    }
    /// <summary>
    /// The sender is cast to bool. When it is false, a new schedule is drawn and today's triggers
    /// and HP loss are applied; refresh always runs. When it is true, the new-patient flag is
    /// recomputed from HP.
    /// </summary>
    private static void OnDayBeforeStart(object sender, EventArgs e)
    {
        // Nothing runs while the clinic upgrade level is 0, so no diseases are scheduled or
        // advance before the clinic exists.
        if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 0)
            return;
        bool isStart = (bool)sender;
        if (!isStart) {
            GENERATE_DISEASE_WEEKLY();
            CHECK_DISEASE();
        }
        RefreshDisease();
        if (isStart) {
            // newPatient is only reassigned when patients exist; with an empty list it keeps its
            // previous value.
            if (activeDiseaseList.Count > 0) {
                newPatient = false;
                for (int i = 0; i < activeDiseaseList.Count; i++) {
                    // The flag is true if any active patient has HP exactly 4.
                    if (NPCManager.GET_NPC_HEALTH_DATA(activeDiseaseList[i].npcID).npcHP == 4) {
                        newPatient = true;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Drops diseases whose NPC's health data no longer reports isSick, then notifies listeners
    /// even when nothing was removed.
    /// </summary>
    private static void RefreshDisease()
    {
        List<DiseaseData> dList = new List<DiseaseData>();
        DiseaseData dData = new DiseaseData();
        NpcHealthData healthData = new NpcHealthData(); 
        for (int i = 0; i < activeDiseaseList.Count; i++) {
            NPCEnum.NpcID npcId = activeDiseaseList[i].npcID;
            healthData = NPCManager.GET_NPC_HEALTH_DATA(npcId);
            dData = GET_DISEASE_DATA_BY_NPC_ID(npcId);
            if (activeDiseaseList.Contains(dData) && !healthData.isSick) {
                dList.Add(dData);
            }
        }
        // Removal happens in a second pass because removing inside the index loop above would
        // shift entries and skip the next one.
        for (int i =0; i< dList.Count; i++) {
            activeDiseaseList.Remove(dList[i]);
        }
        OnDiseaseUpdate?.Invoke(activeDiseaseList.Count > 0, new EventArgs());
    }
    /// <summary>
    /// Restores a fresh game state: counters zeroed, schedule day set to Monday, a new pattern list
    /// fetched for the player's disease level, and an empty trigger dictionary. firstDisease and
    /// newPatient are left as they were.
    /// </summary>
    public static void RESET() {
        diseaseCounter = 0;
        diseaseDay = TimeEnum.DayID.MONDAY;
        diseasePatternList = null;
        diseasePatternList = new DiseasePatternList();
        diseasePatternList = settingsData.GET_DISEASE_PATTERN(PlayerData.GetDiseaseLevel);
        triggerDiseaseDict = null;
        triggerDiseaseDict = new SaveSerializableDictionary.TriggerDiseaseDict();
        // The existing list instance is cleared rather than replaced, so any code holding the
        // reference from GET_ALL_ACTIVE_DISEASE_DATA sees the reset.
        if(activeDiseaseList == null) {
            activeDiseaseList = new List<DiseaseData>();
        } else {
            activeDiseaseList.Clear();
        }
        diseaseDayCounterSudden = 0;
    }
    #region SAVE_N_LOAD
    /// <summary>
    /// Stores references to the live collections in the save object rather than copies, so later
    /// changes to the lists before writing are included.
    /// </summary>
    public static void SaveData() {
        SaveSystemManager.saveObject.diseaseDay = diseaseDay;
        SaveSystemManager.saveObject.activeDiseaseList = activeDiseaseList;
        SaveSystemManager.saveObject.triggerDiseaseDict = triggerDiseaseDict;
        SaveSystemManager.saveObject.diseasePatternList = diseasePatternList;
        SaveSystemManager.saveObject.diseaseCounter = diseaseCounter;
        SaveSystemManager.saveObject.diseaseDayCounterSudden = diseaseDayCounterSudden;
        SaveSystemManager.saveObject.isFirstDisease = firstDisease;
    }

    /// <summary>
    /// Replaces the state wholesale with the saved objects, then re-derives every symptom's
    /// potionID from the current symptomList. Because of that step, INIT must have run before
    /// loading.
    /// </summary>
    public static void LoadData(SaveObject save) {
        diseaseDay = save.diseaseDay;
        activeDiseaseList = save.activeDiseaseList;
        triggerDiseaseDict = save.triggerDiseaseDict;
        diseasePatternList = save.diseasePatternList;
        diseaseCounter = save.diseaseCounter;
        diseaseDayCounterSudden = save.diseaseDayCounterSudden;
        firstDisease = save.isFirstDisease;
        for (int i = 0; i < activeDiseaseList.Count; i++) {
            for (int j = 0; j < activeDiseaseList[i].symptomDataList.Count; j++) {
                activeDiseaseList[i].symptomDataList[j].potionID = GET_POTION_ID(activeDiseaseList[i].symptomDataList[j].symptomID);
            }
        }
    }

    /// <summary>
    /// Linear search for the symptom's potion. It returns PotionID.NONE when the symptom is not in
    /// the pool, for example when called before INIT.
    /// </summary>
    static PotionEnum.PotionID GET_POTION_ID(ChemistSymptomEnum.SymptomID _id) {
        for (int i = 0; i< symptomList.Count; i++) {
            if (symptomList[i].GetSymptomID == _id) {
                return symptomList[i].GetPotionID;
            }
        }
        return PotionEnum.PotionID.NONE;
    }
    public static void RenewDiseasePatternList(DiseasePatternList dpl) {
        diseasePatternList = dpl;
    }
    /// <summary>
    /// Removes the pattern from this manager's current list so the same pattern is not reused; both
    /// generation paths call it after picking a pattern.
    /// </summary>
    public static void RemoveDiseasePattern(DiseasePattern dPattern) {
        diseasePatternList.pattern.Remove(dPattern);
        DiseasePatternList dpl = settingsData.GET_DISEASE_PATTERN(PlayerData.GetDiseaseLevel);
    }
    public static DiseasePatternList GetDiseasePatternList => diseasePatternList;
    #endregion
    public static DiseaseData GET_DISEASE_DATA_BY_NPC_ID(NPCEnum.NpcID _npcID) => activeDiseaseList.Find((DiseaseData _diseaseData) => _diseaseData.npcID == _npcID);

    /// <summary>
    /// Runs only when today is diseaseDay. It advances diseaseDay, then picks up to TOTAL_NPC_SICK
    /// candidates without replacement and gives each a distinct weekday drawn from the window that
    /// starts today. Example: with TOTAL_NPC_SICK 3 and only 2 candidates, 2 NPCs are scheduled.
    /// </summary>
    public static void GENERATE_DISEASE_WEEKLY()
    {
        if (TimeManager.GET_DAY_ID == diseaseDay) {
            // Must run before building the day window: it both advances diseaseDay and returns the
            // interval, which also sets the window length.
            int nextSickDays = NEXT_DISEASE_DAY();
            List<NPCEnum.NpcID> npcIDList = DISEASE_TARGET_LIST();
            NPCEnum.NpcID npcID = NPCEnum.NpcID.NONE;
            int random = 0;
            int diseaseCount = settingsData.TOTAL_NPC_SICK;
            List<TimeEnum.DayID> allDayIdList = GetDayList(nextSickDays);
            if (diseaseCount > npcIDList.Count)
                diseaseCount = npcIDList.Count;
            for (int i = 0; i < diseaseCount; i++) {
                random = UnityEngine.Random.Range(0, npcIDList.Count);
                npcID = npcIDList[random];
                // Removing the picked NPC and day prevents the same NPC or the same day from being
                // drawn twice in one run.
                npcIDList.RemoveAt(random);
                random = UnityEngine.Random.Range(0, allDayIdList.Count);
                TimeEnum.DayID randomDayId = allDayIdList[random];
                allDayIdList.RemoveAt(random);
                
                triggerDiseaseDict.Add(npcID, randomDayId);
            }
        }
    }

    /// <summary>
    /// Builds the candidates from NPCManager's disease-eligible list. It drops NPCs that are
    /// already sick, away, in post-cure delay, or already scheduled, so each NPC holds at most one
    /// trigger entry and one active disease. The isSudden argument is not read.
    /// </summary>
    public static List<NPCEnum.NpcID> DISEASE_TARGET_LIST(bool isSudden = false) {
        List<NPCEnum.NpcID> npcIDList = NPCManager.GET_DISEASE_NPC_LIST;
        List<NPCEnum.NpcID> sickNPCList = GET_SICK_NPC_LIST;
        List<NPCEnum.NpcID> allNPCReady = NPCManager.GET_ALL_NPC_AWAY_AND_DELAY_AFTER_CURE;
        // DEV and DAN exclude each other: if either is sick or in the away/delay list, the other
        // is taken out of the candidates.
        if (sickNPCList.Contains(NPCEnum.NpcID.DEV) || allNPCReady.Contains(NPCEnum.NpcID.DEV))
        {
            if (npcIDList.Contains(NPCEnum.NpcID.DAN))
            {
                npcIDList.Remove(NPCEnum.NpcID.DAN);
            }
        }
        if (sickNPCList.Contains(NPCEnum.NpcID.DAN) || allNPCReady.Contains(NPCEnum.NpcID.DAN))
        {
            if (npcIDList.Contains(NPCEnum.NpcID.DEV))
            {
                npcIDList.Remove(NPCEnum.NpcID.DEV);
            }
        }
        for (int i =0; i< sickNPCList.Count; i++) {
            npcIDList.Remove(sickNPCList[i]);
        }
        for (int i = 0; i < allNPCReady.Count; i++)
        {
            if (npcIDList.Contains(allNPCReady[i]))
            {
                npcIDList.Remove(allNPCReady[i]);
            }
        }
        foreach (KeyValuePair<NPCEnum.NpcID, TimeEnum.DayID> entry in triggerDiseaseDict)
        {
            if (npcIDList.Contains(entry.Key))
                npcIDList.Remove(entry.Key);
        }
        return npcIDList;
    }
    /// <summary>
    /// Lists totalDay consecutive weekdays starting today, wrapping past the last weekday. Example:
    /// today as int 5 with totalDay 4 gives 5, 6, 0, 1.
    /// </summary>
    private static List<TimeEnum.DayID> GetDayList(in int totalDay)
    {
        List<TimeEnum.DayID> allDayIdList = new List<TimeEnum.DayID>();
        TimeEnum.DayID myDay = TimeManager.GET_DAY_ID;
        int newDay = (int)myDay + totalDay;
        for (int i = (int)myDay; i < newDay; i++) {
            if (i < 7)
                allDayIdList.Add((TimeEnum.DayID)i);
            else
                allDayIdList.Add((TimeEnum.DayID)(i % 7));
        }
        return allDayIdList;
    }
    /// <summary>
    /// Adds the configured interval to diseaseDay with a single wrap. Example: day 5 plus interval
    /// 3 is 8, stored as 1. The one subtraction keeps the result in 0–6 only while the sum stays
    /// below 14.
    /// </summary>
    private static int NEXT_DISEASE_DAY()
    {
        TimeEnum.DayID dayId = diseaseDay;
        int nextDay = settingsData.GET_NEXT_START_DISEASE;
        int checkNextDay = (int)dayId + nextDay;
        if (checkNextDay > 6)
            checkNextDay = checkNextDay - 7;
        diseaseDay = (TimeEnum.DayID)checkNextDay;
        return nextDay;
    }
    /// <summary>
    /// Admits every NPC scheduled for today while beds remain, then removes all of today's triggers
    /// whether or not they were admitted. It lowers HP for other patients and fails any at 0 or
    /// below, then handles the sudden wave when it is due.
    /// </summary>
    public static void CHECK_DISEASE() {
        List<NPCEnum.NpcID> tempNpcIDList = new List<NPCEnum.NpcID>();
        NPCDatas temp = null;
        foreach (KeyValuePair<NPCEnum.NpcID, TimeEnum.DayID> entry in triggerDiseaseDict)
        {
            if (entry.Value == TimeManager.GET_DAY_ID) {
                // Each admission adds one entry, so this inequality stops admissions once the
                // count reaches six; NPCs turned away here are still removed from the schedule
                // below.
                if (TOTAL_BED != activeDiseaseList.Count) {
                    ASSIGN_DISEASE_FOR_NPC(entry.Key);
                    newPatient = true;
                    temp = NPCManager.GET_NPC_DATA(entry.Key);
                    // firstDisease makes the first admitted patient fire the intro event once; the
                    // flag is then cleared, so the event does not repeat.
                    if (firstDisease)
                    {
                        ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_PATIENT_INTRO);
                        firstDisease = false;
                    }
                }
                tempNpcIDList.Add(entry.Key);
            }
        }
        // Trigger entries are removed after the loop so the dictionary is not changed while it is
        // being enumerated.
        for (int i = 0; i < tempNpcIDList.Count; i++) {
            triggerDiseaseDict.Remove(tempNpcIDList[i]);
        }
        List<NPCEnum.NpcID> _npcIDList = GET_SICK_NPC_LIST;
        bool isFail = true;
        bool somethingSick = false;
        for (int i = 0; i < _npcIDList.Count; i++) {
            temp = NPCManager.GET_NPC_DATA(_npcIDList[i]);
            // NPCs due today are skipped, so a new patient loses no HP on the day they arrive.
            if (!tempNpcIDList.Contains(temp.GetNpcID)) {
                temp.ReduceHP();
                if (temp.GetHealthData.npcHP <= 0) {
                    // isFail is true only for the first failure of the day, so at most one
                    // sick-away event is shown even when several patients fail together.
                    DISEASE_FAIL(GET_DISEASE_DATA_BY_NPC_ID(temp.GetNpcID), isFail, IS_SUDDEN_DISEASE);
                    isFail = false;
                    somethingSick = true;
                }
            }
        }
        // If a sudden wave is due and no patient failed today, event C fires before the wave is
        // generated.
        if (!somethingSick && IS_SUDDEN_DISEASE)
        {
            ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SICK_AWAY_C);
        }
        if (IS_SUDDEN_DISEASE) {
            SUDDEN_DISEASE();
        }
    }
    /// <summary>
    /// Pushes the sudden counter forward from its own stored value, not from today. It then admits
    /// a random group whose size is clamped to free beds and to candidates. Example: a setting of 3
    /// with 5 active gives 6 − 5 = 1 new patient.
    /// </summary>
    private static void SUDDEN_DISEASE() {
        diseaseDayCounterSudden += settingsData.GET_NEXT_SUDDEN_DISEASE;
        List<NPCEnum.NpcID> npcIDList = DISEASE_TARGET_LIST(false);
        int diseaseCount = settingsData.GET_TOTAL_SICK_NPC_SUDDEN_DISEASE;
        int available = (TOTAL_BED) - activeDiseaseList.Count;
        diseaseCount = Mathf.Clamp(diseaseCount, 0, available);
        if (diseaseCount > npcIDList.Count) {
            diseaseCount = npcIDList.Count;
        }
        for (int i = 0; i < diseaseCount; i++) {
            int random = UnityEngine.Random.Range(0, npcIDList.Count);
            NPCEnum.NpcID npcID = npcIDList[random];
            npcIDList.RemoveAt(random);
            ASSIGN_DISEASE_FOR_NPC(npcID);
        }
    }

    /// <summary>
    /// Starts the cycle: the first weekly schedule happens tomorrow, with a one-step weekday wrap,
    /// and the first sudden wave is due the configured number of days after today.
    /// </summary>
    public static void START_DISEASE() {
        int checkNextDay = (int)TimeManager.GET_DAY_ID + 1;
        if (checkNextDay > 6)
            checkNextDay = checkNextDay - 7;
        diseaseDay = (TimeEnum.DayID)checkNextDay;
        diseaseDayCounterSudden = TimeManager.GET_DAY_COUNT + settingsData.GET_NEXT_SUDDEN_DISEASE;
    }

    //Update Active Disease List
    public static void ASSIGN_DISEASE_FOR_NPC(NPCEnum.NpcID _npcID) {
        DiseaseData dData = activeDiseaseList.Find((DiseaseData _diseaseData) => _diseaseData.npcID == _npcID);
        if(dData != null) {
            return;
        }
        dData = GENERATE_DISEASE_DATA(_npcID);
        dData.npcID = _npcID;
        newPatient = true;
        activeDiseaseList.Add(dData);
        OnDiseaseUpdate?.Invoke(true, new EventArgs());
    }
    /// <summary>
    /// Uses caller-supplied data but still assigns a random pattern for the current disease level,
    /// applies default HP and consumes the pattern. Unlike the other overload, it neither sets
    /// newPatient nor raises OnDiseaseUpdate. The passed object itself is modified and stored.
    /// </summary>
    public static void ASSIGN_DISEASE_FOR_NPC(NPCEnum.NpcID _npcID, DiseaseData _disease) {
        DiseaseData dData = activeDiseaseList.Find((DiseaseData _diseaseData) => _diseaseData.npcID == _npcID);
        if(dData != null) {
            return;
        }
        dData = _disease;
        dData.npcID = _npcID;
        DiseasePatternList dpl = settingsData.GET_DISEASE_PATTERN(PlayerData.GetDiseaseLevel);

        int randomDiseasePatternIndex = UnityEngine.Random.Range(0, dpl.pattern.Count);
        DiseasePattern dPattern =  dpl.pattern[randomDiseasePatternIndex];
        dData.pattern = dPattern;
        activeDiseaseList.Add(dData);
        NPCDatas nPCDatas = NPCManager.GET_NPC_DATA(_npcID);
        nPCDatas.ApplyDisease(settingsData.DEFAULT_NPC_HP);
        RemoveDiseasePattern(dPattern);
    }
    //EVENT
    public static void ASSIGN_DISEASE_FOR_EVENT(NPCEnum.NpcID _npcID, DiseaseData _disease) {
        DiseaseData dData = activeDiseaseList.Find((DiseaseData _diseaseData) => _diseaseData.npcID == _npcID);
        if(dData != null) {
            return;
        }
        dData = _disease;
        dData.npcID = _npcID;
        activeDiseaseList.Add(dData);
    }

    //EVENT
    public static void REMOVE_DISEASE_FOR_EVENT(NPCEnum.NpcID npc) {
        DiseaseData dData = activeDiseaseList.Find((DiseaseData _diseaseData) => _diseaseData.npcID == npc);
        if(dData != null) {
            activeDiseaseList.Remove(dData);
            return;
        }
    }

    // Save and Load
    private static void LoadDisease(in DiseaseData _disease) {
        NPCEnum.NpcID _npcID = _disease.npcID;
        NPCDatas key = NPCManager.GET_NPC_DATA(_npcID);
        Debug.Log(_npcID + " - " + key.GetHealthData.isSick + " - " + key.GetHealthData.npcHP);
        Debug.Log("ACTIVE FROM LOAD : " + activeDiseaseList.Count);
    }
    //Fungsi Notif
    public static void DISEASE_CURE(DiseaseData _diseaseData) {
        JournalNotificationManager.REMOVE_NOTIFICATION(_diseaseData);
        if (activeDiseaseList.Contains(_diseaseData))
        {
            activeDiseaseList.Remove(_diseaseData);
        }
        OnDiseaseUpdate?.Invoke(activeDiseaseList.Count > 0, new EventArgs());
        NPCDatas npc = NPCManager.GET_NPC_DATA(_diseaseData.npcID);

        npc.GetHealthData.isCure = true;
        CampBedObject bed = CampTentManager.GetBed(npc.GetNpcID);
        if (bed != null)
        {
            bed.ChangeCureIcon();
        }
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.CURE_PATIENT, 1);
    }

    /// <summary>
    /// Called by CHECK_DISEASE when a patient's HP reaches 0. It removes the disease and
    /// notification, applies the trust penalty and the failure achievement, and hands showEvent and
    /// isSudden on to TRIGGER_EVENT.
    /// </summary>
    public static void DISEASE_FAIL(DiseaseData _diseaseData, bool showEvent, bool isSudden)
    {
        JournalNotificationManager.REMOVE_NOTIFICATION(_diseaseData);
        if (activeDiseaseList.Contains(_diseaseData))
        {
            activeDiseaseList.Remove(_diseaseData);
        }
        OnDiseaseUpdate?.Invoke(activeDiseaseList.Count > 0, new EventArgs());
        PlayerData.TrustDown(ReputationManager.NPC_SICK_TRUST_PENALTY, true);
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FAILED_CURE_PATIENT, 1);
        TRIGGER_EVENT(showEvent, isSudden);
    }
    public static void DISEASE_DATA_UPDATE() {
        OnDiseaseUpdate?.Invoke(activeDiseaseList.Count > 0, new EventArgs());
    }
    /// <summary>
    /// diseaseCounter counts every failure, shown or not. The "first" event therefore fires only if
    /// the very first failure since RESET is one that shows an event; later shown failures pick D
    /// when sudden, else A or B.
    /// </summary>
    private static void TRIGGER_EVENT(bool showEvent, bool isSudden) {
        diseaseCounter += 1;
        if (!showEvent)
            return;
        if (diseaseCounter == 1)
        {
            ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SICK_AWAY_FIRST);
        }
        else
        {
            if (isSudden)
            {
                ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SICK_AWAY_D);
            }
            else
            {
                // Range(1, 101) yields 1–100; values 51–100 pick A, so A and B each have a 50 in
                // 100 chance.
                int eventIndex = UnityEngine.Random.Range(1, 101) > 50 ? 1 : 0;
                if (eventIndex == 1)
                {
                    ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SICK_AWAY_A);
                }
                else
                {
                    ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SICK_AWAY_B);
                }
            }
        }
    }
    public static SymptomDataSO GET_SYMPTOM_DATA_BY_ID(ChemistSymptomEnum.SymptomID _id) => symptomList.Find((SymptomDataSO _data) => _data.GetSymptomID == _id);
    /// <summary>
    /// Returns the localized name of the first symptom cured by that potion, or "-" when no symptom
    /// uses it.
    /// </summary>
    public static string GET_SYMPTOM_NAME_BY_POTION_ID(PotionEnum.PotionID _potionID)
    {
        SymptomDataSO data = symptomList.Find((SymptomDataSO _data) => _data.GetPotionID == _potionID);
        if (data != null)
        {
            return data.GetSymptomNameLocalize;
        }
        return "-";
    }
    /// <summary>
    /// Builds a random disease from a random pattern for the player's level, one symptom per
    /// difficulty slot. As side effects it sets the NPC sick with default HP and removes the chosen
    /// pattern from diseasePatternList, before any caller stores the result.
    /// </summary>
    public static DiseaseData GENERATE_DISEASE_DATA(NPCEnum.NpcID _npcID)
    {
        DiseaseData diseaseData = new DiseaseData();
        DiseasePatternList dpl = settingsData.GET_DISEASE_PATTERN(PlayerData.GetDiseaseLevel);
        
        int randomDiseasePatternIndex = UnityEngine.Random.Range(0, dpl.pattern.Count);
        DiseasePattern dPattern = dpl.pattern[randomDiseasePatternIndex];
        diseaseData.pattern = dPattern;
        List<DiseaseEnum.BodyPartID> filterBodyPart = new List<DiseaseEnum.BodyPartID>();
        diseaseData.currentSP = 0;
        List<float> chanceList = new List<float>();
        // The chance list is picked by the number of symptom slots (1, 2 or 3); entry i is the
        // percent chance that slot i starts in the sick state.
        if (dPattern.symptomDifficulty.Count == 1)
            chanceList = settingsData.chanceList_1;
        else if (dPattern.symptomDifficulty.Count == 2)
            chanceList = settingsData.chanceList_2;
        else if (dPattern.symptomDifficulty.Count == 3)
            chanceList = settingsData.chanceList_3;

        for (int i = 0; i < dPattern.symptomDifficulty.Count; i++)
        {
            List<SymptomDataSO> allSymptomByDifficulty = new List<SymptomDataSO>();
            DiseaseEnum.SymptomDifficulty currentDifficulty = dPattern.symptomDifficulty[i];
            int rand1 = 0;
            allSymptomByDifficulty = symptomList.FindAll((SymptomDataSO _data) => _data.GetSymptomDifficulty == currentDifficulty);
            DiseaseEnum.BodyPartID bodyPart = DiseaseEnum.BodyPartID.NULL;
            SymptomDataSO temp = null;
            // Retries with other symptoms of the same difficulty until the distribution yields a
            // body part not already used. Symptoms with no free part are discarded, so each
            // symptom in one disease lands on a different body part.
            do
            {
                rand1 = UnityEngine.Random.Range(0, allSymptomByDifficulty.Count);
                temp = allSymptomByDifficulty[rand1];
                bodyPart = symptomPartDistribution.GetPossibleBodyPart(temp.GetSymptomID, filterBodyPart);
                if (bodyPart == DiseaseEnum.BodyPartID.NULL)
                    allSymptomByDifficulty.Remove(temp);
            }
            while (bodyPart == DiseaseEnum.BodyPartID.NULL);
            filterBodyPart.Add(bodyPart);
            // Range(1, 101) gives 1–100, so a chance of 30 makes the symptom active for rolls
            // 1–30, that is, 30 percent.
            bool symptomState = UnityEngine.Random.Range(1, 101) <= chanceList[i];
            SymptomPointData newSymptomPointData = new SymptomPointData(
                bodyPart, temp.GetSymptomID, temp.GetPotionID, temp.miniGameID, temp.GetSymptomDifficulty, symptomState);
            diseaseData.symptomDataList.Add(newSymptomPointData);
            // targetSP is the sum of the slots' difficulty values, starting from currentSP 0.
            diseaseData.targetSP += newSymptomPointData.GetSymptomDifficulty;
        }
        NPCDatas key = NPCManager.GET_NPC_DATA(_npcID);
        key.ApplyDisease(settingsData.DEFAULT_NPC_HP);
        RemoveDiseasePattern(dPattern);
        return diseaseData;
    }
    public static string GENERATE_SYMPTOM_HEAL_TEXT=>FungsiJagat.GetLocalizeText("Complaint/HEALING");
    
    const string PREFIX_COMPLAINT = "COMPLAINT_";
    const int TOTAL_COMPLAINT_A = 6;
    const int TOTAL_COMPLAINT_B = 4;
    const int TOTAL_COMPLAINT_C = 3;
    /// <summary>
    /// Picks a complaint key, or the unknown key when _unknown is set, and publishes the body part
    /// and symptom names through ChemistLocParamManager. It then localizes the key and fills its
    /// parameters, so the parameters must be set before ApplyLocalizationParams runs. With one key
    /// in pull, the random pick always returns it.
    /// </summary>
    public static string GENERATE_SYMPTOM_COMPLAINT_TEXT(DiseaseEnum.BodyPartID _bodyPartID, ChemistSymptomEnum.SymptomID _symptomID, bool _unknown = false, DiseaseEnum.ComplaintType cType = DiseaseEnum.ComplaintType.COMPLAINT_A)
    {
        string strTemp = "";
        List<string> pull = new List<string>();
        if (!_unknown)
        {
            pull.Add(GET_COMPLAINT_TEXT(cType));
        }
        else
        {
            pull.Add("COMPLAINT_UNKNOWN_1");
        }
        ChemistLocParamManager.BODY_PART = FungsiJagat.GetLocalizeText("BodyPart/" + _bodyPartID.ToString());
        ChemistLocParamManager.SYMPTOM = FungsiJagat.GetLocalizeText("Symptom/" + _symptomID.ToString());
        strTemp = FungsiJagat.GetLocalizeText("Complaint/" + pull[UnityEngine.Random.Range(0, pull.Count)]);
        LocalizationManager.ApplyLocalizationParams(ref strTemp, true);
        strTemp = FungsiJagat.UppercaseFirst(strTemp);
        return strTemp;
    }
    /// <summary>
    /// Produces "Body part : Symptom", with both localized names capitalized.
    /// </summary>
    public static string GENERATE_SYMPTOM_INFO_TEXT(DiseaseEnum.BodyPartID _bodyPartID, ChemistSymptomEnum.SymptomID _symptomID)
    {
        string strTemp = "";
        string strBodyPart = FungsiJagat.UppercaseFirst(FungsiJagat.GetLocalizeText("BodyPart/" + _bodyPartID.ToString()));
        strTemp = FungsiJagat.GetLocalizeText("Symptom/" + _symptomID.ToString());
        strTemp = FungsiJagat.UppercaseFirst(strTemp);
        return strBodyPart + " : " + strTemp;
    }
    /// <summary>
    /// Builds a key from the type and a random number from 1 to that type's total. Example:
    /// COMPLAINT_B rolls 1–4 and gives keys like "COMPLAINT_B_03". A type outside the three cases
    /// leaves an empty part and a maximum of 0, so Range(1, 1) returns 1 and gives "COMPLAINT_1".
    /// </summary>
    private static string GET_COMPLAINT_TEXT(DiseaseEnum.ComplaintType cType)
    {
        string typeTemp = string.Empty;
        int random = 0;
        int maxStr = 0;
        switch (cType)
        {
            case DiseaseEnum.ComplaintType.COMPLAINT_A:
                typeTemp = "A_0";
                maxStr = TOTAL_COMPLAINT_A;
                break;
            case DiseaseEnum.ComplaintType.COMPLAINT_B:
                typeTemp = "B_0";
                maxStr = TOTAL_COMPLAINT_B;
                break;
            case DiseaseEnum.ComplaintType.COMPLAINT_C:
                typeTemp = "C_0";
                maxStr = TOTAL_COMPLAINT_C;
                break;
        }
        random = UnityEngine.Random.Range(1, maxStr + 1);
        return PREFIX_COMPLAINT + typeTemp + random.ToString();
    }
    /// <summary>
    /// "START" arms the first-patient intro and starts the disease schedule; any other string only
    /// logs an error.
    /// </summary>
    public static void COMMAND(string _str)
    {
        if (_str == "START")
        {
            IsFirstDisease = true;
            START_DISEASE();
            return;
        }
        Debug.LogError("WRONG COMMAND FORMAT");
    }
    #region EVENT DISEASE
    /// <summary>
    /// Fixed event disease with one special symptom; targetSP equals that symptom's difficulty, so
    /// one treatment completes it.
    /// </summary>
    public static DiseaseData GENERATE_RUE_PROLOG_DISEASE()
    {
        DiseaseData tempDiseaseData = new DiseaseData();
        tempDiseaseData.symptomDataList.Add(new SymptomPointData(
            DiseaseEnum.BodyPartID.NECK,
            ChemistSymptomEnum.SymptomID.SUNWORM,
            PotionEnum.PotionID.KEY_ITEM_MOONBRINE,
            MiniGameEnum.MiniGameID.RHYTHM,
            DiseaseEnum.SymptomDifficulty.SPECIAL,
            true
            ));
        tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty;
        return tempDiseaseData;
    }
    public static DiseaseData GENERATE_FIRST_NPC_DISEASE()
    {
        DiseaseData tempDiseaseData = new DiseaseData();
        tempDiseaseData.symptomDataList.Add(new SymptomPointData(
            DiseaseEnum.BodyPartID.R_THIGH,
            ChemistSymptomEnum.SymptomID.CLAMMYPATCHES,
            PotionEnum.PotionID.POTION_SUN_DROPS,
            MiniGameEnum.MiniGameID.SEQUENCE,
            DiseaseEnum.SymptomDifficulty.SPECIAL,
            true
            ));
        tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty;
        return tempDiseaseData;
    }
    public static DiseaseData GENERATE_REYNER_FP1_DISEASE()
    {
        DiseaseData tempDiseaseData = new DiseaseData();
        tempDiseaseData.symptomDataList.Add(new SymptomPointData(
            DiseaseEnum.BodyPartID.L_SHOULDER,
            ChemistSymptomEnum.SymptomID.REYNERSHOULDER,
            PotionEnum.PotionID.KEY_ITEM_REYNER_FP1_01,
            MiniGameEnum.MiniGameID.RHYTHM,
            DiseaseEnum.SymptomDifficulty.SPECIAL,
            true
            ));
        tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty;
        return tempDiseaseData;
    }
    /// <summary>
    /// Unlike the key-item events, the potion comes from the loaded symptom pool, so this needs
    /// INIT to have run; otherwise the potion is NONE.
    /// </summary>
    public static DiseaseData GENERATE_GARRET_FP1_DISEASE()
    {
        DiseaseData tempDiseaseData = new DiseaseData();
        tempDiseaseData.symptomDataList.Add(new SymptomPointData(
            DiseaseEnum.BodyPartID.R_KNEE,
            ChemistSymptomEnum.SymptomID.GARRETLEGS,
            GET_POTION_ID(ChemistSymptomEnum.SymptomID.GARRETLEGS),
            MiniGameEnum.MiniGameID.DODGE,
            DiseaseEnum.SymptomDifficulty.SPECIAL,
            true
            ));
        tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty;
        return tempDiseaseData;
    }
    public static DiseaseData GENERATE_CASSANDRA_FP2_DISEASE()
    {
        DiseaseData tempDiseaseData = new DiseaseData();
        tempDiseaseData.symptomDataList.Add(new SymptomPointData(
            DiseaseEnum.BodyPartID.L_PALM,
            ChemistSymptomEnum.SymptomID.CASSANDRAHAND,
            GET_POTION_ID(ChemistSymptomEnum.SymptomID.CASSANDRAHAND),
            MiniGameEnum.MiniGameID.RHYTHM,
            DiseaseEnum.SymptomDifficulty.SPECIAL,
            true
            ));
        tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty;
        return tempDiseaseData;
    }
    public static DiseaseData GENERATE_SOCELLIA_FP2_DISEASE()
    {
        DiseaseData tempDiseaseData = new DiseaseData();
        tempDiseaseData.symptomDataList.Add(new SymptomPointData(
            DiseaseEnum.BodyPartID.NECK,
            ChemistSymptomEnum.SymptomID.SOCELLIAMOUTH,
            PotionEnum.PotionID.KEY_ITEM_SOCELLIA_FP2_01,
            MiniGameEnum.MiniGameID.MEMORY,
            DiseaseEnum.SymptomDifficulty.SPECIAL,
            true
            ));
        tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty;
        return tempDiseaseData;
    }

    /// <summary>
    /// A property that builds a new five-symptom disease on every read; its targetSP sums only the
    /// first three symptoms' difficulties.
    /// </summary>
    public static DiseaseData GENERATE_DEBUG_DISEASE
    {
        get
        {
            DiseaseData tempDiseaseData = new DiseaseData();
            tempDiseaseData.symptomDataList.Add(new SymptomPointData(
                    DiseaseEnum.BodyPartID.L_EYE,
                    ChemistSymptomEnum.SymptomID.BLISTERS,
                    PotionEnum.PotionID.KEY_ITEM_SUN_ELIXIR,
                    MiniGameEnum.MiniGameID.DODGE,
                    DiseaseEnum.SymptomDifficulty.A,
                    true
                    ));
            tempDiseaseData.symptomDataList.Add(new SymptomPointData(
                    DiseaseEnum.BodyPartID.R_FOOT,
                    ChemistSymptomEnum.SymptomID.BLISTERS,
                    PotionEnum.PotionID.KEY_ITEM_SUN_ELIXIR,
                    MiniGameEnum.MiniGameID.DODGE,
                    DiseaseEnum.SymptomDifficulty.B,
                    true
                    ));
            tempDiseaseData.symptomDataList.Add(new SymptomPointData(
                    DiseaseEnum.BodyPartID.L_FOOT,
                    ChemistSymptomEnum.SymptomID.BLISTERS,
                    PotionEnum.PotionID.KEY_ITEM_SUN_ELIXIR,
                    MiniGameEnum.MiniGameID.DODGE,
                    DiseaseEnum.SymptomDifficulty.C,
                    true
                    ));
            tempDiseaseData.symptomDataList.Add(new SymptomPointData(
                    DiseaseEnum.BodyPartID.NECK,
                    ChemistSymptomEnum.SymptomID.BLISTERS,
                    PotionEnum.PotionID.KEY_ITEM_SUN_ELIXIR,
                    MiniGameEnum.MiniGameID.DODGE,
                    DiseaseEnum.SymptomDifficulty.D,
                    true
                    ));
            tempDiseaseData.symptomDataList.Add(new SymptomPointData(
                    DiseaseEnum.BodyPartID.R_EYE,
                    ChemistSymptomEnum.SymptomID.BLISTERS,
                    PotionEnum.PotionID.KEY_ITEM_SUN_ELIXIR,
                    MiniGameEnum.MiniGameID.DODGE,
                    DiseaseEnum.SymptomDifficulty.SPECIAL,
                    true
                    ));
            tempDiseaseData.targetSP = tempDiseaseData.symptomDataList[0].GetSymptomDifficulty
                + tempDiseaseData.symptomDataList[1].GetSymptomDifficulty
                + tempDiseaseData.symptomDataList[2].GetSymptomDifficulty;
            return tempDiseaseData;
        }
    }
    #endregion

    public void OnLanguageChange()
    {
        for (int i = 0; i < activeDiseaseList.Count; i++)
        {
        }
    }
    public static List<DiseaseData> GET_ALL_ACTIVE_DISEASE_DATA => activeDiseaseList;
    /// <summary>
    /// Returns a new list of active diseases whose state is MEDICINE_NEEDED.
    /// </summary>
    public static List<DiseaseData> GET_ALL_NPC_DIAGNOSE_DATA => activeDiseaseList.FindAll((DiseaseData _data) => _data.diseaseState == DiseaseEnum.DiseaseState.MEDICINE_NEEDED);
    /// <summary>
    /// True once the day count has reached the stored sudden day. Example: counter 10 is due on day
    /// 10 and on every later day until SUDDEN_DISEASE moves the counter forward.
    /// </summary>
    static bool IS_SUDDEN_DISEASE => diseaseDayCounterSudden <= TimeManager.GET_DAY_COUNT;
    
    /// <summary>
    /// Returns a new list of distinct NPC IDs in activeDiseaseList order; DISEASE_TARGET_LIST and
    /// CHECK_DISEASE use it to find current patients.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_SICK_NPC_LIST
    {
        get
        {
            List<NPCEnum.NpcID> allNPC = new List<NPCEnum.NpcID>();
            NPCEnum.NpcID target = NPCEnum.NpcID.NONE;
            for (int i = 0; i < activeDiseaseList.Count; i++)
            {
                target = activeDiseaseList[i].npcID;
                if (!allNPC.Contains(target))
                    allNPC.Add(target);
            }
            return allNPC;
        }
    }
    /// <summary>
    /// Returns a new list of the NPCs still waiting in the trigger schedule.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_WAITING_SICK_NPC_LIST
    {
        get
        {
            List<NPCEnum.NpcID> allNPC = new List<NPCEnum.NpcID>();
            foreach (KeyValuePair<NPCEnum.NpcID, TimeEnum.DayID> entry in triggerDiseaseDict)
            {
                NPCEnum.NpcID target = entry.Key;
                if (!allNPC.Contains(target))
                    allNPC.Add(target);
            }
            return allNPC;
        }
    }
    public static bool IsFirstDisease { get => firstDisease; set => firstDisease = value; }
    /// <summary>
    /// Collects the potion of every symptom that is SICK and not hidden, across all active
    /// diseases. Duplicates are kept, so two patients needing one potion list it twice.
    /// </summary>
    public static List<PotionEnum.PotionID> GET_NEEDED_POTION_LIST
    {
        get
        {
            List<PotionEnum.PotionID> list = new List<PotionEnum.PotionID>();
            List<PotionEnum.PotionID> preCheckList = new List<PotionEnum.PotionID>();
            List<DiseaseData> diseaseList = GET_ALL_ACTIVE_DISEASE_DATA;
            for (int i = 0; i < diseaseList.Count; i++)
            {
                DiseaseData disease = diseaseList[i];
                for (int j = 0; j < disease.symptomDataList.Count; j++)
                {
                    SymptomPointData symptom = disease.symptomDataList[j];
                    if (symptom.symptomState == DiseaseEnum.SymptomState.SICK && !symptom.isHidden)
                    {
                        list.Add(symptom.potionID);
                    }
                }
            }
            return list;
        }
    }
    /// <summary>
    /// Set by admissions and by the day-start HP check; external code can clear it after showing
    /// the new-patient cue.
    /// </summary>
    public static bool GOT_NEW_PATIENT { get => newPatient; set => newPatient = value; }
}
