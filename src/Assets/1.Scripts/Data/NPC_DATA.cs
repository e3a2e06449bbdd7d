/*
 * Holds the runtime state of one NPC: dialog lines and schedules are copied from an NPCDataSO
 * asset by ClonePlan, then RefreshDailyNpcData (run by Init) advances the health counters and
 * picks the day's plan list from friendship level, weekday and weather. UpdatePlan walks that list
 * forward as the clock passes each plan's start time, while GetPlan works out the plan for any
 * hour and day without touching that index. Friendship and health values are not stored here;
 * every access fetches them from NPCManager by NPC id. ClonePlan must run before Init or any
 * getter, since the lists it builds are indexed without null checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NPCDatas
{
    #region VARIABLES

    NPCEnum.NpcID npcID;
    NPCEnum.NpcGender npcGender;
    NPCEnum.NpcMovementSpeedLevel npcMovementSpeedLevel;
    DialogEnum.TypingSpeed npcTalkingSpeed;
    AudioEnum.SFXID npcTypingSound;
    bool npcDateable = false;
    public bool receiveGift;
    public bool talkedToday;
    public bool confess;
    public bool datedToday;
    List<NPCDialogRandom> npcDialogData;
    List<NPCDialogGift> npcGiftDialogData;
    List<NPCDialogVariant> npcRejectionDialogData;

    List<NPCDialogVariant> npcAngryDialogData;

    List<NPCDialogVariant> npcGreetingDialogData;
    List<NPCDialogVariant> npcDiagnoseCompleteData;
    List<NPCSchedule> npcSchedule;

    NPCPlanDay_List sickPlanList;
    NPCPlanDay_List rainWorkPlanList;
    NPCPlanDay_List rainFreePlanList;
    NPCPlanDay_List defaultPlanList;
    NPCPlanDay_List outPlanList;

    NPCPlan sleepPlan;
    NPCPlan sickPlan;

    /// <summary>
    /// currentPlan is the plan UpdatePlan last moved to; lastPlan is set from outside through
    /// LastPlan and is what GetPlan returns between hours 0 and 3.
    /// </summary>
    NPCPlan currentPlan;
    NPCPlan lastPlan;
    List<NPCPlan> npcDayPlan;

    /// <summary>
    /// planID indexes npcDayPlan for UpdatePlan; the two level indexes point into npcSchedule and
    /// npcDialogData and are -1 when no entry matches the capped friendship level.
    /// </summary>
    int planID;
    int indexLevelPlan;
    int indexLevelDialog;

    DiseasePattern diseasePattern;

    public int _cureDelayCnt;

    #endregion VARIABLES

    #region INIT

    /// <summary>
    /// Runs the same daily refresh used at day change, so ClonePlan must already have filled
    /// npcSchedule and npcDialogData.
    /// </summary>
    public void Init()
    {
        RefreshDailyNpcData();
    }

    /// <summary>
    /// Dialog lines are deep copied through DialogData.Clone, but the schedule and special plan
    /// lists are new lists holding the same NPCPlan objects as the asset.
    /// </summary>
    public void ClonePlan(NPCDataSO _npcSO)
    {
        npcID = _npcSO.GetNpcID;
        npcGender = _npcSO.npcGender;
        npcMovementSpeedLevel = _npcSO.GetNpcMovementSpeed;
        npcTalkingSpeed = _npcSO.GetNpcTalkingSpeed;
        npcTypingSound = _npcSO.GetSfxID;
        npcDialogData = new List<NPCDialogRandom>();
        npcGiftDialogData = new List<NPCDialogGift>();
        npcRejectionDialogData = new List<NPCDialogVariant>();
        npcAngryDialogData = new List<NPCDialogVariant>();
        npcGreetingDialogData = new List<NPCDialogVariant>();
        npcDiagnoseCompleteData = new List<NPCDialogVariant>();
        npcDateable = _npcSO.isDateable;

        sleepPlan = _npcSO.sleepPlan;

        #region CLONE DIALOG

        for (int i = 0; i < _npcSO.npcDialogData.Count; i++)
        {
            // Dialog levels are numbered by source order, so the first source entry becomes
            // friendship level 1, the second level 2, and so on.
            NPCDialogRandom _random = new NPCDialogRandom(1, 3);
            _random.fpLevel = i + 1;
            _random.dialogVariant = new List<NPCDialogVariant>();
            for (int x = 0; x < _npcSO.npcDialogData[i].dialogVariant.Count; x++)
            {
                NPCDialogVariant _newVariant = new NPCDialogVariant('A');
                _newVariant.variant = _npcSO.npcDialogData[i].dialogVariant[x].variant;
                _newVariant.dialogList = new List<DialogData>();
                foreach (DialogData _temp in _npcSO.npcDialogData[i].dialogVariant[x].dialogList)
                {
                    DialogData _data = new DialogData(NPCEnum.NpcID.NONE, "");
                    _data.Clone(_temp);
                    _newVariant.dialogList.Add(_data);
                }
                _random.dialogVariant.Add(_newVariant);
            }
            npcDialogData.Add(_random);
        }

        for (int i = 0; i < _npcSO.npcGiftDialogData.Count; i++)
        {
            // Gift dialog entries are numbered the same way, and GetGiftDialogDataList later
            // reaches them by position (level minus one).
            NPCDialogGift _giftDialog = new NPCDialogGift(i + 1);
            foreach (DialogData _temp in _npcSO.npcGiftDialogData[i].dialogList)
            {
                DialogData _data = new DialogData(NPCEnum.NpcID.NONE, "");
                _data.Clone(_temp);

                _giftDialog.dialogList.Add(_data);
            }
            npcGiftDialogData.Add(_giftDialog);
        }

        for (int i = 0; i < _npcSO.npcRejectionDialogData.Count; i++)
        {
            // Each rejection entry is rebuilt as variant 'A' from the dialog lines of the first
            // source entry; the angry, greeting and diagnose loops below follow the same pattern.
            NPCDialogVariant _rejectVariant = new NPCDialogVariant('A');
            _rejectVariant.variant = 'A';
            _rejectVariant.dialogList = new List<DialogData>();
            foreach (DialogData _temp in _npcSO.npcRejectionDialogData[0].dialogList)
            {
                DialogData _data = new DialogData(NPCEnum.NpcID.NONE, "");
                _data.Clone(_temp);

                _rejectVariant.dialogList.Add(_data);
            }
            npcRejectionDialogData.Add(_rejectVariant);
        }

        for (int i = 0; i < _npcSO.npcAngryDialogData.Count; i++)
        {
            NPCDialogVariant _angryVariant = new NPCDialogVariant('A');
            _angryVariant.variant = 'A';
            _angryVariant.dialogList = new List<DialogData>();
            foreach (DialogData _temp in _npcSO.npcAngryDialogData[0].dialogList)
            {
                DialogData _data = new DialogData(NPCEnum.NpcID.NONE, "");
                _data.Clone(_temp);

                _angryVariant.dialogList.Add(_data);
            }
            npcAngryDialogData.Add(_angryVariant);
        }

        for (int i = 0; i < _npcSO.npcGreetingDialogData.Count; i++)
        {
            NPCDialogVariant _angryVariant = new NPCDialogVariant('A');
            _angryVariant.variant = 'A';
            _angryVariant.dialogList = new List<DialogData>();
            foreach (DialogData _temp in _npcSO.npcGreetingDialogData[0].dialogList)
            {
                DialogData _data = new DialogData(NPCEnum.NpcID.NONE, "");
                _data.Clone(_temp);

                _angryVariant.dialogList.Add(_data);
            }
            npcGreetingDialogData.Add(_angryVariant);
        }

        for (int i = 0; i < _npcSO.npcDiagnoseCompleteData.Count; i++)
        {
            NPCDialogVariant _angryVariant = new NPCDialogVariant('A');
            _angryVariant.variant = 'A';
            _angryVariant.dialogList = new List<DialogData>();
            foreach (DialogData _temp in _npcSO.npcDiagnoseCompleteData[0].dialogList)
            {
                DialogData _data = new DialogData(NPCEnum.NpcID.NONE, "");
                _data.Clone(_temp);

                _angryVariant.dialogList.Add(_data);
            }
            npcDiagnoseCompleteData.Add(_angryVariant);
        }
        #endregion CLONE DIALOG

        #region CLONE PLAN

        this.npcSchedule = new List<NPCSchedule>();
        foreach (NPCSchedule _level in _npcSO.npcSchedule)
        {
            NPCSchedule _newPlan1 = new NPCSchedule();
            _newPlan1.fpLevel = _level.fpLevel;

            _newPlan1.daySchedule = new List<NPCPlanDay_List>();

            foreach (NPCPlanDay_List _temp in _level.daySchedule)
            {
                // Keeps the weekday and off-day flag of the source day; the off-day flag later
                // chooses between the two rain plan lists.
                NPCPlanDay_List _newPlan2 = new NPCPlanDay_List
                {
                    day = _temp.day,
                    isOffDay = _temp.isOffDay,
                    plan = new List<NPCPlan>()
                };
                foreach (NPCPlan _temp2 in _temp.plan)
                {
                    _newPlan2.plan.Add(_temp2);
                }
                _newPlan1.daySchedule.Add(_newPlan2);
            }
            this.npcSchedule.Add(_newPlan1);
        }

        this.sickPlanList = new NPCPlanDay_List();

        this.sickPlanList.day = _npcSO.sickPlanList.day;
        this.sickPlanList.plan = new List<NPCPlan>();
        foreach (NPCPlan temp in _npcSO.sickPlanList.plan)
        {
            this.sickPlanList.plan.Add(temp);
        }

        this.rainFreePlanList = new NPCPlanDay_List();
        this.rainFreePlanList.day = _npcSO.rainFreePlanList.day;
        this.rainFreePlanList.plan = new List<NPCPlan>();
        foreach (NPCPlan _temp in _npcSO.rainFreePlanList.plan)
        {
            this.rainFreePlanList.plan.Add(_temp);
        }

        this.rainWorkPlanList = new NPCPlanDay_List();
        this.rainWorkPlanList.day = _npcSO.rainWorkPlanList.day;
        this.rainWorkPlanList.plan = new List<NPCPlan>();
        foreach (NPCPlan _temp in _npcSO.rainWorkPlanList.plan)
        {
            this.rainWorkPlanList.plan.Add(_temp);
        }

        this.defaultPlanList = new NPCPlanDay_List();
        this.defaultPlanList.day = _npcSO.defaultPlanList.day;
        this.defaultPlanList.plan = new List<NPCPlan>();
        foreach (NPCPlan _temp in _npcSO.defaultPlanList.plan)
        {
            this.defaultPlanList.plan.Add(_temp);
        }

        this.outPlanList = new NPCPlanDay_List();
        // The out plan list always holds one plan loaded from the Resources folder, and GetOutPlan
        // returns that element.
        this.outPlanList.day = TimeEnum.DayID.MONDAY;
        this.outPlanList.plan = new List<NPCPlan>();
        this.outPlanList.plan.Add(Resources.Load<NPCPlan>("NPCPlanDataSO/OUT_PLAN_DATA"));
        #endregion CLONE PLAN
    }

    #endregion INIT

    #region GETTER

    public bool IsTodayPlanStarted
    {
        // True once the current hour reaches the first plan's start; reads npcDayPlan[0], so the
        // day's list must not be empty.
        get { return TimeManager.GET_TIME_IN_HOUR_FLOAT >= npcDayPlan[0].planStartTime; }
    }

    /// <summary>
    /// Get npc plan for this day
    /// </summary>
    public List<NPCPlan> GetTodayPlan { get { return npcDayPlan; } }
    public NPCPlan GetOutPlan { get { return outPlanList.plan[0]; } }

    /// <summary>
    /// get npc current plan
    /// </summary>
    public NPCPlan GetPlan(float hour, TimeEnum.DayID day)
    {
        // Hours 0 to 3 inclusive count as the previous night and return whatever LastPlan last
        // stored, which may be null.
        if (hour >= 0f && hour <= 3f)
        {
            return lastPlan;
        }

        // Sickness or the SICK_DAY pseudo-day takes precedence over weekday, weather and time,
        // returning the first sick plan.
        if (GetHealthData.isSick || day == TimeEnum.DayID.SICK_DAY)
        {
            return sickPlanList.plan[0];
        }

        int index = npcSchedule[indexLevelPlan].daySchedule.FindIndex(x => x.day == day);

        if (indexLevelPlan == -1 || index == -1)
        {
            Debug.LogError("FP Level or Day is wrong");
            return null;
        }

        var planDay = npcSchedule[indexLevelPlan].daySchedule[index];
        // Any weather other than NORMAL replaces the weekday plans, using the rain-free list on
        // off days and the rain-work list otherwise.
        if (WeatherManager.WEATHER_STATE != TimeEnum.WeatherState.NORMAL)
        {
            if (npcSchedule[indexLevelPlan].daySchedule[index].isOffDay)
            {
                planDay = rainFreePlanList;
            }
            else
            {
                planDay = rainWorkPlanList;
            }
        }

        int planCount = planDay.plan.Count;

        List<NPCPlan> plans = planDay.plan;
        if (GetHealthData.isSick)
        {
            return plans[0];
        }
        if (planCount > 0)
        {
            float planTime = plans[0].planStartTime;
            // A result of 1 means the first plan starts after the given hour, so the NPC is still
            // on the previous day's schedule.
            switch (TimeManager.COMPARE_TIME(planTime, hour))
            {
                case 1:
                    {
                        // Finds the day whose enum value is one lower; when none exists (for
                        // example the first day), it uses the seventh schedule entry instead.
                        int dayIndex = npcSchedule[indexLevelPlan].daySchedule.FindIndex(x => (int)x.day == ((int)day - 1));
                        if (dayIndex == -1)
                            dayIndex = 6;
                        int planindex = 0;
                        // Logs the NPC name and the count before rethrowing, so a bad day index
                        // can be traced to an NPC.
                        try
                        {
                            planindex = npcSchedule[indexLevelPlan].daySchedule[dayIndex].plan.Count;
                        }
                        catch (Exception)
                        {
                            Debug.Log(GetNPCName);
                            Debug.Log(planindex);
                            throw;
                        }
                        // Returns the previous day's final plan, which is the one still running
                        // before today's first start time.
                        return npcSchedule[indexLevelPlan].daySchedule[dayIndex].plan[planindex - 1];
                    }
                default:
                    {
                        // Returns the plan before the first one that starts after the hour.
                        // Example: starts 6, 12, 18 and hour 14 stop at index 2 and return the 12
                        // o'clock plan. Index 0 never matches here because the hour is not before
                        // the first start.
                        for (int i = 0; i < planCount; i++)
                        {
                            if (TimeManager.COMPARE_TIME(hour, plans[i].planStartTime) == -1)
                            {
                                return plans[i - 1];
                            }
                        }
                        return plans[planCount - 1];
                    }
            }
        }
        // Reached only when the chosen day has no plans.
        return null;
    }

    /// <summary>
    /// Get npc current plan
    /// </summary>
    public NPCPlan GetCurrentPlan
    {
        get
        {
            // Falls back to the day's first plan when no plan has been chosen yet.
            if (currentPlan == null)
            {
                currentPlan = npcDayPlan[0];
            }
            return currentPlan;
        }
    }

    #endregion GETTER

    #region Plan

    private void SetPlanForDay()
    {
        // Friendship levels above 3 share the level 3 schedule and dialog, so level 5 picks the
        // same entries as level 3.
        int _fp = GetFPData.fpLevel;

        if (_fp >= 3)
        {
            _fp = 3;
        }

        indexLevelPlan = npcSchedule.FindIndex(x => x.fpLevel == _fp);
        indexLevelDialog = npcDialogData.FindIndex(x => x.fpLevel == _fp);
        // Resetting planID makes UpdatePlan start again from the first plan of the new list.
        planID = 0;
        npcDayPlan = new List<NPCPlan>();

        int index = npcSchedule[indexLevelPlan].daySchedule.FindIndex(x => x.day == TimeManager.GET_DAY_ID);

        // In rain, only a known off day uses the rain-free list; a working day or a weekday
        // missing from the schedule uses the rain-work list.
        if (WeatherManager.WEATHER_STATE == TimeEnum.WeatherState.RAIN)
        {
            if (index != -1 && npcSchedule[indexLevelPlan].daySchedule[index].isOffDay)
            {
                npcDayPlan = rainFreePlanList.plan;
            }
            else
            {
                npcDayPlan = rainWorkPlanList.plan;
            }
        }
        else if (index != -1 && npcSchedule[indexLevelPlan].daySchedule[index].plan.Count > 0)
        {
            // npcDayPlan is assigned the schedule's own list, not a copy, so changing it would
            // also change the stored schedule.
            npcDayPlan = npcSchedule[indexLevelPlan].daySchedule[index].plan;
        }
        else
        {
            npcDayPlan = defaultPlanList.plan;
        }

        // With an empty list currentPlan keeps its previous value.
        if (npcDayPlan.Count > 0)
        {
            currentPlan = npcDayPlan[0];
        }
    }

    /// <summary>
    /// Update NPC role based on time
    /// </summary>
    public NPCPlan UpdatePlan()
    {
        // Returns null before the first plan starts, stays on the last plan once reached, and
        // otherwise moves forward at most one plan per call.
        float _time = TimeManager.GET_TIME_IN_HOUR_FLOAT;
        //Check if time still before the roles
        if (TimeManager.COMPARE_TIME(_time, npcDayPlan[0].planStartTime) == -1)
        {
            return null;
        }

        if (planID >= npcDayPlan.Count - 1) //check last plan
        {
            currentPlan = npcDayPlan[planID];
            return npcDayPlan[planID];
        }

        // Moves on when the time equals or passes the next start. Example: starts 8 and 13 with
        // planID 0 at 13.5 move to planID 1; a time past two later starts needs two calls to catch
        // up.
        if ((TimeManager.COMPARE_TIME(_time, npcDayPlan[planID + 1].planStartTime) == 1) || (TimeManager.COMPARE_TIME(_time, npcDayPlan[planID + 1].planStartTime) == 0))
        {
            planID++;
            currentPlan = npcDayPlan[planID];
        }
        return npcDayPlan[planID];
    }

    #endregion Plan

    #region STATUS CHECK

    /// <summary>
    /// Runs the away countdown, then the cure check, then picks the day's plans and clears the
    /// per-day interaction flags.
    /// </summary>
    public void RefreshDailyNpcData()
    {
        CheckAwayDuration();
        CheckCure();
        SetPlanForDay();
        receiveGift = false;
        talkedToday = false;
        datedToday = false;
    }

    //what to do when catch a desease

    public void ApplyDisease(int totalHP)
    {
        // Sets the hit points to the given total; each later ReduceHP call removes one, so a total
        // of 3 ends the sickness on the third call.
        GetHealthData.isSick = true;
        GetHealthData.healthState = NPCEnum.NpcHealthState.SICK;
        GetHealthData.npcHP = totalHP;
    }

    public void ReduceHP()
    {
        // Does nothing unless the NPC is sick.
        if (!GetHealthData.isSick) return;
        GetHealthData.npcHP--;
        // At zero the NPC leaves for AWAY_COUNT daily refreshes, loses its sick and cure flags,
        // and is removed from the camp tent.
        if (GetHealthData.npcHP <= 0)
        {
            GetHealthData.npcHP = 0;
            GetHealthData.isAway = true;
            GetHealthData.isSick = false;
            GetHealthData.isCure = false;
            GetHealthData.awayCnt = StaticParameter.AWAY_COUNT;
            CampTentManager.Remove(GetNpcID);
        }
    }

    /// <summary>
    /// Check if npc has been cured or still unavailable
    /// </summary>
    private void CheckCure()
    {
        //has been cured
        if (GetHealthData.isCure)
        {
            // A pending cure clears sick and away together and starts the CURE_DELAY_COUNT
            // countdown.
            GetHealthData.isCure = false;
            GetHealthData.isSick = false;
            GetHealthData.isAway = false;
            GetHealthData.cureDelayCnt = StaticParameter.CURE_DELAY_COUNT;
            CampTentManager.Remove(GetNpcID);
        }
        //still unavailable
        else
        {
            // Without a cure, the delay counter drops by one per refresh and stops at zero.
            if (GetHealthData.cureDelayCnt > 0)
            {
                GetHealthData.cureDelayCnt--;
            }
        }
    }

    /// <summary>
    /// Check npc away time duration
    /// </summary>
    private void CheckAwayDuration()
    {
        //while away
        if (GetHealthData.isAway)
        {
            // Counts away days down by one per refresh; a count of 2 brings the NPC back on the
            // second refresh.
            GetHealthData.awayCnt--;
            if (GetHealthData.awayCnt <= 0)
            {
                GetHealthData.awayCnt = 0;
                GetHealthData.isAway = false;
                CampTentManager.RemoveFromMatheoClinic(npcID);
            }
        }
    }

    /// <summary>
    /// Update npc health state
    /// </summary>
    private void UpdateNPCHealth()
    {
        // Works on the healthState enum rather than the isSick, isAway and isCure flags used by
        // the methods above.
        switch (GetHealthData.healthState)
        {
            //condition norm not sick
            case NPCEnum.NpcHealthState.NORMAL:
                {
                    // Both the break and the return end the method; the only effect is the
                    // countdown.
                    if (GetHealthData.cureDelayCnt > 0)
                    {
                        GetHealthData.cureDelayCnt--;
                    }
                    else
                    {
                        break;
                    }
                }
                return;

            case NPCEnum.NpcHealthState.SICK:
                {
                    // Reaching zero moves the NPC to AWAY, starts the away counter and restores
                    // MAX_HEALTH for the next illness.
                    GetHealthData.npcHP--;
                    if (GetHealthData.npcHP <= 0)
                    {
                        GetHealthData.healthState = NPCEnum.NpcHealthState.AWAY;
                        GetHealthData.awayCnt = StaticParameter.AWAY_COUNT;
                        GetHealthData.npcHP = StaticParameter.MAX_HEALTH;
                        CampTentManager.Remove(GetNpcID);
                    }
                    else
                    {
                        break;
                    }
                }
                return;

            case NPCEnum.NpcHealthState.CURE:
                {
                    // A cure returns the NPC to NORMAL and starts the delay countdown.
                    GetHealthData.healthState = NPCEnum.NpcHealthState.NORMAL;
                    GetHealthData.cureDelayCnt = StaticParameter.CURE_DELAY_COUNT;
                    CampTentManager.Remove(GetNpcID);
                }
                return;

            case NPCEnum.NpcHealthState.AWAY:
                {
                    // Counts down and returns the NPC to NORMAL at zero.
                    GetHealthData.awayCnt--;

                    if (GetHealthData.awayCnt <= 0)
                    {
                        GetHealthData.awayCnt = 0;
                        GetHealthData.healthState = NPCEnum.NpcHealthState.NORMAL;
                        //npc back from camp
                        CampTentManager.RemoveFromMatheoClinic(npcID);
                    }
                }
                break;
        }
    }

    #endregion STATUS CHECK

    #region DIALOG GETTER

    /// <summary>
    /// Get NPC name localized
    /// </summary>
    public string GetNPCName { get { return FungsiJagat.GetLocalizeText(string.Format("NPC/{0}", npcID.ToString())); } }

    /// <summary>
    /// Get NPC name with Color
    /// </summary>
    public string GetNPCNameWithColor { get { return "<#008087>" + GetNPCName + "</color>"; } }

    /// <summary>Get NPC dialog voice</summary>
    public AudioEnum.SFXID GetDialogTypingSFXID { get { return npcTypingSound; } }

    /// <summary>
    /// Get NPC dialog random
    /// </summary>
    public List<DialogData> GetDialogDataList { get { return GetRandomDialogDataList; } }

    public List<DialogData> GetAngryDialogDataList
    {
        get
        {
            List<DialogData> _temp = null;
            if (npcAngryDialogData != null && npcAngryDialogData.Count > 0)
            {
                _temp = npcAngryDialogData[0].dialogList;
            }
            return _temp;
        }
    }

    public string GetGreetingText
    {
        get
        {
            string _currentDialog = "";
            int _random = UnityEngine.Random.Range(0, 2);
            if (npcGreetingDialogData != null && npcGreetingDialogData.Count > 0 && npcGreetingDialogData[0].dialogList.Count > 0)
            {
                // Range(0, 2) yields 0 or 1, so only the first two greeting lines can be picked;
                // with one line it is always chosen, and with none the result is an empty string.
                _currentDialog = npcGreetingDialogData[0].dialogList[_random % npcGreetingDialogData[0].dialogList.Count].GetLocalizeDialog;
            }
            return _currentDialog;
        }
    }

    /// <summary>
    /// Maps satisfaction to a keyword: up to 0.3 is COMPLAINT, up to 0.7 NORMAL, above it SUCCESS,
    /// so 0.5 gives NORMAL.
    /// </summary>
    public DialogData GetDiagnoseComplete(float _satisfyLevel)
    {
        List<DialogData> _dialogList = new List<DialogData>();
        string _temp = "NORMAL";
        if (_satisfyLevel <= .3f)
        {
            _temp = "COMPLAINT";
        }
        else if (_satisfyLevel <= .7f && _satisfyLevel > .3f)
        {
            _temp = "NORMAL";
        }
        else
        {
            _temp = "SUCCESS";
        }
        if (npcDiagnoseCompleteData != null && npcDiagnoseCompleteData.Count > 0)
        {
            int _random = npcDiagnoseCompleteData[0].dialogList.Count;
            var _thisPick = npcDiagnoseCompleteData[0].dialogList[UnityEngine.Random.Range(0, _random)];

            // Keeps only lines whose content contains the keyword; at least one line must match,
            // since the pick below indexes the filtered list.
            _dialogList = npcDiagnoseCompleteData[0].dialogList.FindAll(_data => _data.dialogContent.Contains(_temp));
        }
        return _dialogList[UnityEngine.Random.Range(0, _dialogList.Count)];
    }

    public List<DialogData> GetRandomDialogDataList
    {
        get
        {
            // Uses the level index set by SetPlanForDay, picks one variant at random, and returns
            // null when that level has none.
            if (npcDialogData[indexLevelDialog].dialogVariant.Count > 0)
            {
                int _random = UnityEngine.Random.Range(0, npcDialogData[indexLevelDialog].dialogVariant.Count);
                return npcDialogData[indexLevelDialog].dialogVariant[_random].dialogList;
            }
            return null;
        }
    }

    public List<DialogData> GetGiftDialogDataList
    {
        get
        {
            List<DialogData> _tempList = new List<DialogData>();

            // Gift dialog index is friendship level minus one, capped at 2 for dateable NPCs and 1
            // for others; a dateable level 5 uses index 2, a non-dateable level 3 uses index 1.
            int _tempInt = GetFPData.fpLevel - 1;

            if (isDateable)
            {
                if (_tempInt >= 2)
                {
                    _tempInt = 2;
                }
            }
            else
            {
                if (_tempInt >= 1)
                {
                    _tempInt = 1;
                }
            }

            // Returns a one-line list with a random line, or null when that level has no lines.
            if (npcGiftDialogData[_tempInt].dialogList.Count > 0)
            {
                int _random = npcGiftDialogData[_tempInt].dialogList.Count;
                var _thisPick = npcGiftDialogData[_tempInt].dialogList[UnityEngine.Random.Range(0, _random)];
                _tempList.Add(_thisPick);
                return _tempList;
            }
            return null;
        }
    }

    public List<DialogData> GetRejectionDialogDataList
    {
        get
        {
            List<DialogData> _temp = null;
            if (npcRejectionDialogData != null && npcRejectionDialogData.Count > 0)
            {
                _temp = npcRejectionDialogData[0].dialogList;
            }
            return _temp;
        }
    }

    public List<DialogData> GetGiftRejectionDialogDataList
    {
        get
        {
            List<DialogData> _tempList = new List<DialogData>();

            DialogData _tempData = null;
            if (npcRejectionDialogData != null && npcRejectionDialogData.Count > 0)
            {
                // The first line of the first rejection entry is the gift rejection; the date
                // rejection uses the second line, so that entry needs at least two lines.
                _tempData = npcRejectionDialogData[0].dialogList[0];
                _tempList.Add(_tempData);
            }
            return _tempList;
        }
    }

    public List<DialogData> GetDateRejectionDialogDataList
    {
        get
        {
            List<DialogData> _tempList = new List<DialogData>();

            DialogData _tempData = null;
            if (npcRejectionDialogData != null && npcRejectionDialogData.Count > 0)
            {
                _tempData = npcRejectionDialogData[0].dialogList[1];
                _tempList.Add(_tempData);
            }
            return _tempList;
        }
    }

    #endregion DIALOG GETTER

    #region OVERIDE

    /// <summary>
    /// get npc id
    /// </summary>
    public NPCEnum.NpcID GetNpcID { get { return npcID; } }

    public NPCEnum.NpcMovementSpeedLevel GetNpcMovementSpeedLevel { get { return npcMovementSpeedLevel; } }

    public DialogEnum.TypingSpeed GetNpcTalkingSpeedLevel { get { return npcTalkingSpeed; } }

    #endregion OVERIDE

    #region SET

    /// <summary>
    /// Get and set last plan for npc
    /// </summary>
    public NPCPlan LastPlan { get { return lastPlan; } set { lastPlan = value; } }

    /// <summary>
    /// get progress in fp
    /// </summary>
    public float GetFPProgress
    {
        get
        {
            // Returns points divided by the threshold for the current level; 50 points against a
            // threshold of 100 gives 0.5.
            int _fp = GetFPData.fpLevel;
            float _fpCurr = GetFPData.fpPoint;
            float _fpThreshold = 0f;
            switch (_fp)
            {
                case 1:
                    _fpThreshold = NPCManager.GET_FP1_THRESHOLD;
                    break;

                case 2:
                    _fpThreshold = NPCManager.GET_FP2_THRESHOLD;
                    break;

                case 3:
                // Levels 3 to 5 share the level 3 threshold; any other level keeps 0, and float
                // division by zero gives infinity, or NaN for zero points.
                case 4:
                case 5:
                    _fpThreshold = NPCManager.GET_FP3_THRESHOLD;
                    break;
            }
            return _fpCurr / _fpThreshold;
        }
    }

    /// <summary>
    /// check whether fp has reached its maximum level
    /// </summary>
    public bool FP_MAX
    {
        get
        {
            // The top friendship level is 5 for dateable NPCs and 3 for others.
            int _limit = 3;

            if (isDateable)
            {
                _limit = 5;
            }

            return GetFPData.fpLevel >= _limit;
        }
    }

    /// <summary>
    /// check the npc encounter with player
    /// </summary>
    public bool GetIntroState
    {
        get
        {
            // Builds an event name from the NPC id; if no such event enum member exists, the NPC
            // counts as not introduced.
            string _id = "EVENT_" + npcID.ToString() + "_INTRODUCTION";
            ChemistEventEnum.ChemistEventID _intro = ChemistEventEnum.ChemistEventID.NONE;

            bool _state = false;

            if (Enum.TryParse(_id, out _intro))
            {
                _state = (ChemistEventManager.GET_EVENT_STATE(_intro) == EventState.COMPLETED);
            }

            return _state;
        }
    }

    public bool isDateable
    {
        get { return npcDateable; }
    }

    public NPCPlan GetSleepPlan
    {
        get { return sleepPlan; }
    }

    public NPCPlan GetSickPlan
    {
        get
        {
            // Hour 10 avoids the early-night branch and SICK_DAY forces the sick branch, so this
            // returns the first sick plan.
            var data = GetPlan(10.0f, TimeEnum.DayID.SICK_DAY);
            return data;
        }
    }

    public NpcFPData GetFPData
    {
        // Looked up on every access; changes made through the returned object are made to what
        // NPCManager holds.
        get { return NPCManager.GET_NPC_FP_DATA(npcID); }
    }

    public NpcHealthData GetHealthData
    {
        get { return NPCManager.GET_NPC_HEALTH_DATA(npcID); }
    }

    #endregion SET
}
