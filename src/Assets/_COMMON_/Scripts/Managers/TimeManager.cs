//Core Namespaces
using System;
using System.Linq;
using UnityEngine;


public static class TimeManager {

    #region VARIABLES
    private static float DAY_ELAPSED = 0;
    private static int CURRENT_HOUR = 0;
    private static int CURRENT_MINUTE = 0;

    private static TimeEnum.DayState DAY_STATE = TimeEnum.DayState.MORNING;
    private static TimeEnum.DayID DAY = TimeEnum.DayID.MONDAY;
    private static int DAY_COUNT = 1;
    private static bool IS_LATE = false;

    private static bool _timeStop = false;
    public static bool TIME_STOP_BY_EVENT = false;

    public static EventHandler OnDayEnd;
    public static EventHandler OnDayChange;
    public static EventHandler OnDayStart;
    public static EventHandler OnMinuteElapsed;
    public static EventHandler OnHourElapsed;
    public static EventHandler OnDayStateChange;
    public static EventHandler OnSkipTime;
    public static EventHandler OnDayBeforeStart;
    private static bool dayChanged;

    private static float GAME_TIME_MODIFIER = 1;
    private static TimeManagerSetting timeManagerSetting;
    #endregion


    /// <summary>
    /// Loads the setting asset before RESET and before anything reads HOUR_PER_SEC or the wake-up
    /// and night values, since every one of those dereferences timeManagerSetting.
    /// </summary>
    public static void INIT() {
        timeManagerSetting = Resources.Load<TimeManagerSetting>("Settings/TIME_MANAGER_SETTING");
        RESET();
    }

    public static void RESET() {
        DAY = TimeEnum.DayID.MONDAY;
        DAY_COUNT = 1;
        DAY_ELAPSED = 0;
        CURRENT_HOUR = 0;
        _timeStop = false;
        TIME_STOP_BY_EVENT = false;
        IS_LATE = false;
    }

    public static void START_NORMAL_DAY() {
        // Only DAY_ELAPSED moves here, while CURRENT_HOUR stays where it was, so the next UPDATE
        // sees a different hour in CheckHourElapsed and fires the hour change for the new time.
        DAY_ELAPSED = timeManagerSetting.wakeUpNormal*HOUR_PER_SEC;
        DAY_STATE = TimeEnum.DayState.AFTERNOON;
        WeatherManager.CHANGE_AMBIENT_LIGHT(DAY_STATE, true);
    }

    public static void SET_TIME_CHEAT(float _time) {
        DAY_ELAPSED = _time * HOUR_PER_SEC;
        RefreshTime();
        OnSkipTime?.Invoke(true, EventArgs.Empty);
    }

    public static void SET_TIME(float _time) {
        DAY_ELAPSED = _time * HOUR_PER_SEC;
        RefreshTime();
    }
    
    public static void SET_DAY(TimeEnum.DayID _day, bool isFromLoad = false) {
        // Subtracts one day when StartANewDay will advance it, which happens when this is not a
        // load and the state is not MIDNIGHT. For example, asking for WEDNESDAY stores TUESDAY,
        // and SetNextDay then moves it back to WEDNESDAY.
        DAY = (TimeEnum.DayID)(((int)_day - ((isFromLoad || IS_LATE_NIGHT) ? 0 : 1)) % 7);
        // C# % keeps the sign of the dividend, so a result of -1 stays -1 and adding 7 turns it
        // into 6.
        if((int)DAY < 0) {
            DAY = DAY + 7;
        }
        StartANewDay(false, isFromLoad);
    }

    public static void SET_TIME_MODIFIER(float _timeModifier) {
        GAME_TIME_MODIFIER = _timeModifier;
        // Time.timeScale scales Time.deltaTime, so UPDATE advances the clock faster or slower by
        // the same factor.
        Time.timeScale = _timeModifier;
    }

    #region STATE

    public static void UPDATE() {
        if(_timeStop||TIME_STOP_BY_EVENT) {
            return;
        }
        // DAY_ELAPSED counts scaled seconds since the start of the day, and the hour is
        // DAY_ELAPSED / HOUR_PER_SEC.
        DAY_ELAPSED += Time.deltaTime;
        // The hour is checked before the minute because CheckMinuteElapsed subtracts CURRENT_HOUR,
        // which must already be current.
        CheckHourElapsed();
        CheckMinuteElapsed();
    }

    private static void CheckMinuteElapsed() {
        // The result counts whole ten-minute blocks within the hour. With hourPerSec 30 and
        // DAY_ELAPSED 195: hour 6, (195 - 180) / 0.5 = 30 minutes, and 30 / 10 = 3, so the event
        // fires once every ten game minutes.
        int _minute = Mathf.FloorToInt( (DAY_ELAPSED - CURRENT_HOUR * GET_HOUR_PER_SEC) / (GET_HOUR_PER_SEC / 60f)) / 10;
        if(_minute != CURRENT_MINUTE) {
            CURRENT_MINUTE = _minute;
            OnMinuteElapsed.Invoke(true, EventArgs.Empty);
        }
    }

    private static void CheckHourElapsed() {
        int _hour = (Mathf.FloorToInt(DAY_ELAPSED / HOUR_PER_SEC));
        if (_hour != CURRENT_HOUR) {
            OnHourChange(_hour);
            OnHourElapsed.Invoke(CURRENT_HOUR, EventArgs.Empty);
        }
    }

    private static void OnHourChange(int _hour) {
        CURRENT_HOUR = _hour;
        // dayChanged keeps the day from advancing more than once. SetNextDay sets the clock back
        // to 0, and the flag stays set until StartANewDay clears it.
        if (CURRENT_HOUR >= 24 && !dayChanged) {
            dayChanged = true;
            SetNextDay();
        }

        // CURRENT_HOUR is an int, so this matches only hour 2. At that point the clock stops and
        // OnDayEnd fires.
        if (CURRENT_HOUR >= 2 && CURRENT_HOUR <= 2.5f) {
            TIME_STOP = true;
            OnDayEnd?.Invoke(true, EventArgs.Empty);
        }
        
        SetDayState();
    }

    public static bool TIME_STOP {
        set {
            _timeStop = value;
        }
    }


    #endregion

    #region TIME INTERVENER

    public static void SKIP_TIME(int _hour) {
        // Jumps by whole hours with no check for day rollover. RefreshTime then sets the hour
        // straight from the new elapsed value.
        DAY_ELAPSED += _hour * HOUR_PER_SEC;
        RefreshTime();
        OnSkipTime?.Invoke(true, EventArgs.Empty);
    }

    private static void RefreshTime() {
        CURRENT_HOUR = Mathf.FloorToInt(DAY_ELAPSED / HOUR_PER_SEC);
        // -1 never matches a computed minute, which is always 0 or more, so the next
        // CheckMinuteElapsed always fires OnMinuteElapsed.
        CURRENT_MINUTE = -1;
        // The forced call sets DAY_STATE to NONE first, so the state always differs and the
        // ambient light is reapplied even when the time bracket is unchanged.
        SetDayState(true);
        OnMinuteElapsed?.Invoke(true, EventArgs.Empty);
        OnHourElapsed?.Invoke(CURRENT_HOUR, EventArgs.Empty);
    }
    #endregion

    #region DAY_CHECKER

    private static void SetDayState(bool _forceWeatherChange = false) {
        // Starts from the current state, so hours 3 to 5, which match no bracket, keep whatever
        // state was there before.
        TimeEnum.DayState _state = DAY_STATE;
        
        if(_forceWeatherChange) {
            DAY_STATE = TimeEnum.DayState.NONE;
        }

        if (CURRENT_HOUR >= 6 && CURRENT_HOUR < 8) {
            _state = TimeEnum.DayState.MORNING;
        } else if (CURRENT_HOUR >= 8 && CURRENT_HOUR < 11) {
            _state = TimeEnum.DayState.LATEMORNING;
        } else if (CURRENT_HOUR >= 11 && CURRENT_HOUR < 15) {
            _state = TimeEnum.DayState.AFTERNOON;
        } else if (CURRENT_HOUR >= 15 && CURRENT_HOUR < 16) {
            _state = TimeEnum.DayState.EVENING;
        } else if (CURRENT_HOUR >= 16 && CURRENT_HOUR < 17) {
            _state = TimeEnum.DayState.EVENING_2;
        } else if (CURRENT_HOUR >= 17 && CURRENT_HOUR < 18) {
            _state = TimeEnum.DayState.EVENING_3;
        } else if (CURRENT_HOUR >= 18 && CURRENT_HOUR < 19) {
            _state = TimeEnum.DayState.NIGHT;
        } else if (CURRENT_HOUR >= 19 && CURRENT_HOUR < 20) {
            _state = TimeEnum.DayState.NIGHT_2;
        } else if (CURRENT_HOUR >= 20) {
            _state = TimeEnum.DayState.NIGHT_3;
        } else if (CURRENT_HOUR == 24 || (CURRENT_HOUR >= 0 && CURRENT_HOUR <= 2.5f)) {
            _state = TimeEnum.DayState.MIDNIGHT;
        }

        if (_state != DAY_STATE) {
            DAY_STATE = _state;
            WeatherManager.CHANGE_AMBIENT_LIGHT(DAY_STATE, _forceWeatherChange);
            OnDayStateChange?.Invoke(DAY_STATE, EventArgs.Empty);
        }
    }

    private static void SetNextDay() {
        switch (DAY) {
            case TimeEnum.DayID.MONDAY:
                DAY = TimeEnum.DayID.TUESDAY;
                break;
            case TimeEnum.DayID.TUESDAY:
                DAY = TimeEnum.DayID.WEDNESDAY;
                break;
            case TimeEnum.DayID.WEDNESDAY:
                DAY = TimeEnum.DayID.THURSDAY;
                break;
            case TimeEnum.DayID.THURSDAY:
                DAY = TimeEnum.DayID.FRIDAY;
                break;
            case TimeEnum.DayID.FRIDAY:
                DAY = TimeEnum.DayID.SATURDAY;
                break;
            case TimeEnum.DayID.SATURDAY:
                DAY = TimeEnum.DayID.SUNDAY;
                break;
            case TimeEnum.DayID.SUNDAY:
                DAY = TimeEnum.DayID.MONDAY;
                break;
        }
        // Sets the clock back to midnight of the new day. StartANewDay then overwrites these with
        // the wake-up time.
        DAY_ELAPSED = 0;
        CURRENT_HOUR = 0;
    }

    private static void CheckDayChange() {
        if(CURRENT_HOUR >= 24) {
            SetNextDay();
        }
    }

    private static void CheckDayEnd() {

    }

    /// <summary>
    /// The steps run in this order: OnDayChange fires with the old day still set, then the day
    /// advances unless this is a load or the state is MIDNIGHT, because at MIDNIGHT OnHourChange
    /// already advanced it at hour 24. After that comes the wake-up time, the light and events, the
    /// count and save, and finally a short pause.
    /// </summary>
    public static void StartANewDay(bool _isLate, bool isFromLoad = false) {
        TIME_STOP = false;

        if (!isFromLoad) {
            // On load, IS_LATE keeps the value LoadData restored instead of the passed argument.
            IS_LATE = _isLate;
        }

        OnDayChange?.Invoke(isFromLoad, EventArgs.Empty);

        if (!isFromLoad && !IS_LATE_NIGHT) {
            SetNextDay();
        }

        if (IS_LATE) {
            DAY_ELAPSED = timeManagerSetting.wakeUpLate * HOUR_PER_SEC;
            // Setting CURRENT_HOUR directly means CheckHourElapsed sees no change for the jump to
            // the wake-up hour, so no hour event fires for it.
            CURRENT_HOUR = (int)timeManagerSetting.wakeUpLate;
        } else {
            DAY_ELAPSED = timeManagerSetting.wakeUpNormal * HOUR_PER_SEC;
            CURRENT_HOUR = (int)timeManagerSetting.wakeUpNormal;
        }

        Chemist_BGM.GlobalParam("time", 0);
        WeatherManager.CHANGE_AMBIENT_LIGHT(TimeEnum.DayState.MORNING, true);
        OnDayBeforeStart?.Invoke(isFromLoad, EventArgs.Empty);

        // Clears the guard so that the next pass through hour 24 can advance the day again.
        dayChanged = false;

        if (!isFromLoad) {
            DAY_COUNT += 1;
            SaveSystemManager.SAVE();
        }

        // The clock stays frozen while the state and start events run, and for the 0.5 s tween
        // after them, and then resumes.
        _timeStop = true;
        SetDayState(true);

        OnDayStart.Invoke(IS_LATE, EventArgs.Empty);

        LeanTween.value(0, 1, 0.5f).setOnComplete(() => {
            _timeStop = false;
        });
    }


    /// <summary>
    /// Moves each value so that 6:00 becomes 0 and 5:59 becomes about 23.98, which lets ranges
    /// cross midnight. For example, min 22 and max 2 become 16 and 20, so 1:00 becomes 19 and falls
    /// inside. The max bound is exclusive.
    /// </summary>
    public static bool IsTimeInRange(float minTime, float maxTime) {
        float realTime = GET_TIME_IN_HOUR_FLOAT;

        if(realTime < 6) {
            realTime += 18;
        } else {
            realTime -= 6;
        }

        if(minTime < 6) {
            minTime += 18;
        } else {
            minTime -= 6;
        }

        if (maxTime < 6) {
            maxTime += 18;
        } else {
            maxTime -= 6;
        }

        return realTime >= minTime && realTime < maxTime;
    }

    public static int COMPARE_TIME(float lhs, float rhs) {
        float _lhs = lhs;
        float _rhs = rhs;

        if(_lhs > _rhs) {
            return 1;
        } else if(_lhs == _rhs) {
            return 0;
        } else {
            return -1;
        }
    }
    #endregion



    #region STRING
    private static string GetTimeString(float _time) {
        // The hour is the whole number of HOUR_PER_SEC spans, and 24 or more shows as "00".
        int _hour = (int)(_time / GET_HOUR_PER_SEC);
        int _rest = Mathf.RoundToInt(_time % GET_HOUR_PER_SEC);
        // The division by 10 is an integer division, so only the tens digit of the minutes is
        // kept, and the literal "0" after it fills the ones digit, giving "06:30 " for six thirty.
        float _minute = Mathf.FloorToInt((_time - _hour * GET_HOUR_PER_SEC) / (GET_HOUR_PER_SEC / 60f)) / 10;

        string _hourString;
        if (_hour < 10) {
            _hourString = "0" + _hour.ToString();
        } else if (_hour >= 24) {
            _hourString = "00";
        } else {
            _hourString = _hour.ToString();
        }
        return _hourString + ":" + _minute.ToString() + "0 ";
    }

    public static string GET_HOUR_STRING(float _hour) {
        string _returnString = "";

        if(_hour < 10) {
            _returnString = "0" + _hour.ToString() + ":00";
        } else {
            _returnString = _hour.ToString() + ":00";
        }

        // Wraps the text in a rich-text color tag for display.
        return "<#54ba6a>"+ _returnString + "</color>";
    }
    #endregion



    #region PROPERTIES

    private static float HOUR_PER_SEC {
        get {
            return timeManagerSetting.hourPerSec;
        }
    }

    public static TimeEnum.DayState GET_CURRENT_DAYSTATE {
        get {
            return DAY_STATE;
        }
    }

    public static string GET_TIME_STRING {
        get {
            return GetTimeString(DAY_ELAPSED);
        }
    }

    public static string GET_NORMAL_WAKE_UP_TIME_STRING {
        get {
            return GetTimeString(timeManagerSetting.wakeUpNormal * HOUR_PER_SEC);
        }
    }

    public static string GET_LATE_WAKE_UP_TIME_STRING {
        get {
            return GetTimeString(timeManagerSetting.wakeUpLate * HOUR_PER_SEC);
        }
    }

    public static int GET_TIME_IN_HOUR {
        get {
            return CURRENT_HOUR;
        }
    }

    public static float GET_TIME_IN_HOUR_FLOAT {
        get {
            return DAY_ELAPSED/HOUR_PER_SEC;
        }
    }

    public static float GET_TIME_IN_HOUR_SCHEDULE {
        get {
            float _returnValue = DAY_ELAPSED / HOUR_PER_SEC;
            // Times before 6:00 count as part of the previous schedule day, so 1:30 returns 25.5
            // and sorts after evening hours.
            if (_returnValue < 6) {
                _returnValue += 24;
            }
            return _returnValue;
        }
    }

    public static float GET_HOUR_PER_SEC {
        get {
            return HOUR_PER_SEC;
        }
    }

    public static TimeEnum.DayID GET_DAY_ID {
        get {
            return DAY;
        }
    }

    public static int GET_DAY_COUNT {
        get {
            return DAY_COUNT;
        }
    }

    public static string GET_DAY_STRING {
        get {
            return FungsiJagat.GetLocalizeText("UI/UI_" + DAY.ToString());
        }
    }

    public static string GET_NEXT_DAY_STRING {
        get {
            string _nextDay = DAY.ToString();
            switch (DAY) {
                case TimeEnum.DayID.MONDAY:
                    _nextDay = "TUESDAY";
                    break;
                case TimeEnum.DayID.TUESDAY:
                    _nextDay = "WEDNESDAY";
                    break;
                case TimeEnum.DayID.WEDNESDAY:
                    _nextDay = "THURSDAY";
                    break;
                case TimeEnum.DayID.THURSDAY:
                    _nextDay = "FRIDAY";
                    break;
                case TimeEnum.DayID.FRIDAY:
                    _nextDay = "SATURDAY";
                    break;
                case TimeEnum.DayID.SATURDAY:
                    _nextDay = "SUNDAY";
                    break;
                case TimeEnum.DayID.SUNDAY:
                    _nextDay = "MONDAY";
                    break;
            }
            return FungsiJagat.GetLocalizeText("UI/UI_" + _nextDay);
        }
    }

    public static int GET_QUEST_BOARD_DAY_LEFT {
        get {
            int _daysLeft = 0;
            // Counts the days left in the week, today included, so MONDAY gives 7 and SUNDAY gives
            // 1. Any value outside the seven days gives 0.
            switch (GET_DAY_ID) {
                case TimeEnum.DayID.MONDAY:
                    _daysLeft = 7;
                    break;
                case TimeEnum.DayID.TUESDAY:
                    _daysLeft = 6;
                    break;
                case TimeEnum.DayID.WEDNESDAY:
                    _daysLeft = 5;
                    break;
                case TimeEnum.DayID.THURSDAY:
                    _daysLeft = 4;
                    break;
                case TimeEnum.DayID.FRIDAY:
                    _daysLeft = 3;
                    break;
                case TimeEnum.DayID.SATURDAY:
                    _daysLeft = 2;
                    break;
                case TimeEnum.DayID.SUNDAY:
                    _daysLeft = 1;
                    break;
                default:
                    break;
            }
            return _daysLeft;
        }
    }

    public static bool isStop {
        get {
            return _timeStop;
        }
    }

    public static bool IS_NIGHT {
        get {
            return DAY_STATE == TimeEnum.DayState.NIGHT || DAY_STATE == TimeEnum.DayState.NIGHT_2 || DAY_STATE == TimeEnum.DayState.NIGHT_3 || DAY_STATE == TimeEnum.DayState.MIDNIGHT;
        }
    }

    public static bool IS_LATE_NIGHT {
        get {
            // MIDNIGHT is set only for hours 0 to 2, that is after the day has already rolled over
            // at hour 24.
            return DAY_STATE == TimeEnum.DayState.MIDNIGHT;
        }
    }

    public static bool PASSED_OUT {
        get {
            // Compares with the integer hour, so this is true for the whole of that hour.
            return CURRENT_HOUR == timeManagerSetting.passedOutTime;
        }
    }
    /// <summary>
    /// use NIGHT config from TimeManagerSetting
    /// </summary>
    public static bool IS_NIGHT_FROM_SETTING {
        // Compares the raw hour, so hours 0 to 2 after rollover are below any nightTime above
        // them.
        get {
            return CURRENT_HOUR >= timeManagerSetting.nightTime;
        }
    }
    #endregion

    #region SAVE SYSTEM
    /// <summary>
    /// Stores only the day, the count and the late flag, and not the time of day.
    /// </summary>
    public static void SaveData() {
        SaveSystemManager.saveObject.dayID = GET_DAY_ID;
        SaveSystemManager.saveObject.dayCount = GET_DAY_COUNT;
        SaveSystemManager.saveObject.isLate = IS_LATE;
    }

    public static void LoadData(SaveObject save) {
        // The clock goes back to 0 here, and the wake-up time is applied when StartANewDay runs
        // with isFromLoad.
        DAY_ELAPSED = 0;
        CURRENT_HOUR = 0;
        DAY = save.dayID;
        DAY_COUNT = save.dayCount;
        IS_LATE = save.isLate;
    }
    #endregion
}
