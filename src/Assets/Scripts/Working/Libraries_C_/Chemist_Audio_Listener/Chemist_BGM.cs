/*
 * Drives the background music through FMOD Studio, using one main track instance that is swapped
 * between regions and scenes, plus a separate battle instance and battle parameters layered on
 * top. INIT creates both instances and the currentParams list, and must run before the methods
 * that use them. Track changes go through TRANSITION_PLAY_MAIN_BGM. It lowers the old track's
 * volume parameter, waits, and stops that track. It then starts the new event at volume 0 and
 * raises it half a second later. The shared fields currentEventPath, currentBGMID and
 * currentParams describe the main track being tracked, and the stop routines clear them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Cinemachine;

public static class Chemist_BGM
{
    #region BGM PATH
    static string EventPathMainTheme = "event:/BGM/BGM_MAIN_THEME";
    static string EventPathTown = "event:/BGM/BGM_TOWN";
    static string EventPathBattle = "event:/BGM/BGM_BATTLE";
    static string EventPathMoodPanic = "event:/BGM/BGM_MOOD_PANIC";
    static string EventPathGeneralField = "event:/BGM/BGM_GENERAL_FIELD";
    static string EventPathPuzzle = "event:/BGM/BGM_PUZZLE";
    static string EventPathForestField = "event:/BGM/BGM_FOREST_FIELD";
    static string EventPathSnowField = "event:/BGM/BGM_SNOW_FIELD";
    static string EventPathDesertField = "event:/BGM/BGM_DESERT_FIELD";
    static string EventMedicalAssociation = "event:/BGM/BGM_MEDICAL_ASSOCIATION";
    static string EventEnding = "event:/BGM/BGM_ENDING";
    #endregion

    #region PARAMETER_NAME

    /// <summary>
    /// Each volume parameter is the first entry GetParams returns for its track. The transitions
    /// set it to 0 to take a track out and to 1 to bring it in.
    /// </summary>
    static string Param_Battle_Volume = "Battle_volume";
    static string Param_GeneralField_Volume = "GeneralField_Volume";
    static string Param_MainTheme_Volume = "MainTheme_volume";
    static string Param_MoodPanic_Volume = "MoodPanic_volume";
    static string Param_Puzzle_Volume = "Puzzle_volume";
    static string Param_Town_Volume = "Town_volume";
    static string Param_ForestField_Volume = "ForestField_volume";
    static string Param_SnowField_Volume = "SnowField_volume";
    static string Param_DesertField_Volume = "DesertField_volume";
    static string Param_MedicalAssociation_Volume = "Medical_Association_volume";
    static string Param_Ending_Volume = "Ending_volume";

    /// <summary>
    /// Only battle, mood panic and puzzle get a condition parameter as the second entry from
    /// GetParams. The four field conditions are instead set directly by BattleParamCondition.
    /// </summary>
    static string Param_Battle_Condition = "Battle Condition";
    static string Param_MoodPanic_Intensity = "Intensity";
    static string Param_Puzzle_Condition = "Condition";
    static string Param_GenralField_Condition = "GeneralField_condition";
    static string Param_ForestField_Condition = "ForestField_condition";
    static string Param_SnowField_Condition = "SnowField_condition";
    static string Param_DesertField_Condition = "DesertField_condition";

    #endregion
    static AudioEnum.BGMID currentBGMID = AudioEnum.BGMID.NONE;
    public static AudioEnum.BGM_BATTLE_STATE BATTLE_STATE;
    [EventRef]
    static EventInstance BGM_MAIN;
    /// <summary>
    /// Created and started at volume 0 in INIT. SET_VOLUME_BGM_BATTLE raises it, and the region
    /// overload of PLAY_MAIN_BGM stops it immediately.
    /// </summary>
    static EventInstance BGM_BATTLE;
    static GlobalEnum.MapRegion selectedRegion;
    static bool initialized = false;

    static bool isBattle = false;
    /// <summary>
    /// currentEventPath is compared with the requested path to decide whether a real track change
    /// is needed. currentParams holds the tracked track's parameter names, volume first.
    /// </summary>
    static string currentEventPath;
    static List<string> currentParams;

    // NIGHT
    static bool isMidNight = false;

    // routine
    static IEnumerator routineTransition;

    /// <summary>
    /// One-time setup guarded by initialized, so repeated calls neither recreate the instances nor
    /// subscribe OnNightStart twice. It needs Chemist_Audio_Listener.Instance to exist, because
    /// both instances are attached to that object's transform.
    /// </summary>
    public static void INIT()
    {        
        if(!initialized)
        {
            initialized = true;
            BATTLE_STATE = AudioEnum.BGM_BATTLE_STATE.NONE;

            // Main BGM
            BGM_MAIN = RuntimeManager.CreateInstance(EventPathMainTheme);
            // BGM_MAIN is created with the main theme but not started here. The first
            // TRANSITION_PLAY_MAIN_BGM replaces it with a fresh instance.
            RuntimeManager.AttachInstanceToGameObject(BGM_MAIN, Chemist_Audio_Listener.Instance.transform, Chemist_Audio_Listener.Instance.GetComponent<Rigidbody2D>());
            //// Battle BGM
            BGM_BATTLE = RuntimeManager.CreateInstance(EventPathBattle);
            RuntimeManager.AttachInstanceToGameObject(BGM_BATTLE, Chemist_Audio_Listener.Instance.transform, Chemist_Audio_Listener.Instance.GetComponent<Rigidbody2D>()); 
            // Volume and condition start at 0, so the battle event runs inaudibly from the start.
            // Later calls only move these parameters rather than creating a new instance.
            BGM_BATTLE.setParameterByName(Param_Battle_Volume, 0);
            BGM_BATTLE.setParameterByName(Param_Battle_Condition, 0);
            BGM_BATTLE.start();

            currentEventPath = "";
            currentBGMID = AudioEnum.BGMID.NONE;
            currentParams = new List<string>();

            TimeManager.OnDayStateChange += OnNightStart;
        }
    }

    /// <summary>
    /// Sets a global FMOD Studio parameter, which every event using that name reads, rather than
    /// one instance's local parameter.
    /// </summary>
    public static void GlobalParam(string param, float val)
    {
        RuntimeManager.StudioSystem.setParameterByName(param, val);
    }

    #region Play & Stop List
    /// <summary>
    /// Runs the transition on the listener's coroutine runner. It records currentBGMID and
    /// currentEventPath right away instead of when the transition ends.
    /// </summary>
    public static void PLAY_MAIN_BGM(AudioEnum.BGMID bgmID, int condition = -1, float delay = 2)
    {
        Chemist_Audio_Listener.Instance.START_COROUTINE(TRANSITION_PLAY_MAIN_BGM(bgmID, condition, delay));

        currentBGMID = bgmID;
        currentEventPath = GetEventPath(bgmID);
    }
    /// <summary>
    /// Picks the track for a region, and a region missing from the switch keeps BGM_TOWN. For
    /// example, FOREST selects BGM_FOREST, whose path is event:/BGM/BGM_FOREST_FIELD. The battle
    /// instance is stopped with no fade before the transition starts. isSameBgm forces a restart
    /// even when the region's track is already the current one.
    /// </summary>
    public static void PLAY_MAIN_BGM(GlobalEnum.MapRegion mapRegion, int condition = -1, float delay = 2, bool isSameBgm = false)
    {
        var bgmID = AudioEnum.BGMID.BGM_TOWN;
        selectedRegion = mapRegion;
        switch (selectedRegion)
        {
            case GlobalEnum.MapRegion.CITY:
                bgmID = AudioEnum.BGMID.BGM_TOWN;
                break;
            case GlobalEnum.MapRegion.PLAINS:
                bgmID = AudioEnum.BGMID.BGM_GENERAL_FIELD;
                break;
            case GlobalEnum.MapRegion.FOREST:
                bgmID = AudioEnum.BGMID.BGM_FOREST;
                break;
            case GlobalEnum.MapRegion.SNOW:
                bgmID = AudioEnum.BGMID.BGM_SNOW_FIELD;
                break;
            case GlobalEnum.MapRegion.DESERT:
                bgmID = AudioEnum.BGMID.BGM_DESERT_FIELD;
                break;
        }
        BGM_BATTLE.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        Chemist_Audio_Listener.Instance.START_COROUTINE(TRANSITION_PLAY_MAIN_BGM(bgmID, condition, delay, isSameBgm));
    }
    /// <summary>
    /// A condition of -1 means the track's condition parameter is left untouched. When the
    /// requested path matches currentEventPath and isSameBgm is false, nothing is recreated and
    /// only the condition is applied to the running instance.
    /// </summary>
    public static IEnumerator TRANSITION_PLAY_MAIN_BGM(AudioEnum.BGMID bgmID, int condition, float delay = 2, bool isSameBgm = false)
    {
        var eventPath = GetEventPath(bgmID);
        List<string> bgmParams = GetParams(bgmID);

        if (currentEventPath != eventPath || isSameBgm)
        {
            // The stop routines empty currentEventPath, so the fade-out and stop step runs only
            // while a track is recorded.
            if (currentEventPath != "")
            {
                // Waiting on the stop routine orders the swap: old volume to 0, delay seconds,
                // stop, and only then the new instance. For example, with delay 2 going from town
                // to forest, the town volume drops to 0, two seconds pass, town stops with its
                // fade-out, and then the forest event starts.
                yield return TRANSITION_STOP_MAIN_BGM(bgmID, delay);
            }

            // The new instance replaces the handle in BGM_MAIN, so later volume, condition and
            // stop calls all address this event.
            BGM_MAIN = RuntimeManager.CreateInstance(eventPath);
            // Starts at volume 0 and is raised to 1 after 0.5 seconds, giving the event a fade-in
            // driven by its own volume parameter.
            BGM_MAIN.setParameterByName(bgmParams[0], 0);

            if (condition != -1)
            {
                BGM_MAIN.setParameterByName(bgmParams[1], condition);
            }

            BGM_MAIN.start();
            // release only marks the instance for destruction once it stops. The handle stays
            // usable for parameters and stop until then.
            BGM_MAIN.release();

            currentEventPath = eventPath;
            currentBGMID = bgmID;
            currentParams = bgmParams;

            yield return new WaitForSeconds(0.5f);
            if (bgmParams.Count > 0)
            {
                BGM_MAIN.setParameterByName(bgmParams[0], 1);
            }
        }
        else if(condition != -1)
        {
            BGM_MAIN.setParameterByName(bgmParams[1], condition);
        }
        yield return null;
    }
    /// <summary>
    /// Uses a LeanTween value tween from 0 to 1 purely as a timer. The volume parameter drops now,
    /// and the stop and state reset run when the tween completes after _delay seconds. Unlike
    /// STOP_MAIN_BGM, this does not go through the listener's coroutine runner.
    /// </summary>
    public static void STOP_CURRENT_BGM(float _delay = 2)
    {
        if (currentParams.Count > 0)
        {
            BGM_MAIN.setParameterByName(currentParams[0], 0);
        }
        LeanTween.value(0, 1, _delay).setOnComplete(()=>
        {
           BGM_MAIN.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

            currentEventPath = "";
            currentBGMID = AudioEnum.BGMID.NONE;
            currentParams.Clear();
        }); 
    }
    public static void STOP_MAIN_BGM(AudioEnum.BGMID bgmID, float delay = 2)
    {
        Chemist_Audio_Listener.Instance.START_COROUTINE(TRANSITION_STOP_MAIN_BGM(bgmID, delay));
    }
    /// <summary>
    /// Only CITY and PLAINS are mapped, and any other region keeps BGM_TOWN. The id only has to be
    /// other than NONE for the volume drop to happen, and the delay is fixed at 2 seconds.
    /// </summary>
    public static void STOP_MAIN_BGM(GlobalEnum.MapRegion mapRegion)
    {
        AudioEnum.BGMID bgmID = AudioEnum.BGMID.BGM_TOWN;
        switch (mapRegion)
        {
            case GlobalEnum.MapRegion.CITY:
                bgmID = AudioEnum.BGMID.BGM_TOWN;
                break;
            case GlobalEnum.MapRegion.PLAINS:
                bgmID = AudioEnum.BGMID.BGM_GENERAL_FIELD;
                break;
        }
        Chemist_Audio_Listener.Instance.START_COROUTINE(TRANSITION_STOP_MAIN_BGM(bgmID, 2));
    }
    /// <summary>
    /// With NONE, the volume drop is skipped and the routine only waits and stops. Otherwise the
    /// parameter lowered comes from currentParams, the tracked track, not from bgmID.
    /// </summary>
    public static IEnumerator TRANSITION_STOP_MAIN_BGM(AudioEnum.BGMID bgmID = AudioEnum.BGMID.NONE, float delay = 2)
    {
        if(bgmID != AudioEnum.BGMID.NONE)
        {
            List<string> bgmParams = GetParams(bgmID);
            if (currentParams.Count > 0)
            {
                BGM_MAIN.setParameterByName(currentParams[0], 0);
            }
        }

        yield return new WaitForSeconds(delay);

        // ALLOWFADEOUT lets the event play its own release before ending, after its volume
        // parameter has already been set to 0.
        BGM_MAIN.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

        currentEventPath = "";
        currentBGMID = AudioEnum.BGMID.NONE;

        currentParams.Clear();
    }

    /// <summary>
    /// Clamped to 0..1, so 1.4 becomes 1 and -0.2 becomes 0. Does nothing while currentParams is
    /// empty.
    /// </summary>
    public static void SET_VOLUME_BGM_MAIN(float value)
    {
        if (currentParams.Count > 0)
        {
            BGM_MAIN.setParameterByName(currentParams[0], Mathf.Clamp(value, 0f, 1f));
        }
    }
    /// <summary>
    /// Handler for TimeManager.OnDayStateChange, subscribed in INIT. It sets the global time
    /// parameter to 1 for EVENING or MIDNIGHT, and other day states leave it unchanged here.
    /// </summary>
    public static void OnNightStart(object sender, EventArgs e)
    {
        var newState = TimeManager.GET_CURRENT_DAYSTATE;
        if (newState == TimeEnum.DayState.EVENING || newState == TimeEnum.DayState.MIDNIGHT)
        {
            GlobalParam("time", 1);
        }
    }
    #endregion
    #region helper function
    /// <summary>
    /// Maps a track id to its event path. An id without a case, such as NONE, gives an empty
    /// string.
    /// </summary>
    static string GetEventPath(AudioEnum.BGMID bgmID)
    {
        var eventRef = "";
        switch (bgmID)
        {
            case AudioEnum.BGMID.BGM_BATTLE:
                eventRef = EventPathBattle;
                break;
            case AudioEnum.BGMID.BGM_GENERAL_FIELD:
                eventRef = EventPathGeneralField;
                break;
            case AudioEnum.BGMID.BGM_MAIN_THEME:
                eventRef = EventPathMainTheme;
                break;
            case AudioEnum.BGMID.BGM_MOOD_PANIC:
                eventRef = EventPathMoodPanic;
                break;
            case AudioEnum.BGMID.BGM_PUZZLE:
                eventRef = EventPathPuzzle;
                break;
            case AudioEnum.BGMID.BGM_TOWN:
                eventRef = EventPathTown;
                break;
            case AudioEnum.BGMID.BGM_FOREST:
                eventRef = EventPathForestField;
                break;
            case AudioEnum.BGMID.BGM_SNOW_FIELD:
                eventRef = EventPathSnowField;
                break;
            case AudioEnum.BGMID.BGM_DESERT_FIELD:
                eventRef = EventPathDesertField;
                break;
            case AudioEnum.BGMID.BGM_MEDICAL_ASSOCIATION:
                eventRef = EventMedicalAssociation;
                break;
            case AudioEnum.BGMID.BGM_ENDING:
                eventRef = EventEnding;
                break;
        }
        return eventRef;
    }
    /// <summary>
    /// Builds a new list on each call with the volume parameter at index 0. Battle, mood panic and
    /// puzzle also add a condition parameter at index 1, which TRANSITION_PLAY_MAIN_BGM reads when
    /// a condition is passed.
    /// </summary>
    static List<string> GetParams(AudioEnum.BGMID bgmID)
    {
        List<string> paramsLib = new List<string>();
        switch (bgmID)
        {
            case AudioEnum.BGMID.BGM_BATTLE:
                paramsLib.Add(Param_Battle_Volume);
                paramsLib.Add(Param_Battle_Condition);
                break;
            case AudioEnum.BGMID.BGM_GENERAL_FIELD:
                paramsLib.Add(Param_GeneralField_Volume);
                break;
            case AudioEnum.BGMID.BGM_FOREST:
                paramsLib.Add(Param_ForestField_Volume);
                break;
            case AudioEnum.BGMID.BGM_SNOW_FIELD:
                paramsLib.Add(Param_SnowField_Volume);
                break;
            case AudioEnum.BGMID.BGM_DESERT_FIELD:
                paramsLib.Add(Param_DesertField_Volume);
                break;
            case AudioEnum.BGMID.BGM_MAIN_THEME:
                paramsLib.Add(Param_MainTheme_Volume);
                break;
            case AudioEnum.BGMID.BGM_MOOD_PANIC:
                paramsLib.Add(Param_MoodPanic_Volume);
                paramsLib.Add(Param_MoodPanic_Intensity);
                break;
            case AudioEnum.BGMID.BGM_PUZZLE:
                paramsLib.Add(Param_Puzzle_Volume);
                paramsLib.Add(Param_Puzzle_Condition);
                break;
            case AudioEnum.BGMID.BGM_TOWN:
                paramsLib.Add(Param_Town_Volume);
                break;
            case AudioEnum.BGMID.BGM_MEDICAL_ASSOCIATION:
                paramsLib.Add(Param_MedicalAssociation_Volume);
                break;
            case AudioEnum.BGMID.BGM_ENDING:
                paramsLib.Add(Param_Ending_Volume);
                break;
        }
        return paramsLib;
    }
    #endregion

    #region Battle

    /// <summary>
    /// Writes the battle volume parameter on BGM_BATTLE without clamping, unlike
    /// SET_VOLUME_BGM_MAIN.
    /// </summary>
    public static void SET_VOLUME_BGM_BATTLE(float value)
    {
        var bgmParams = GetParams(AudioEnum.BGMID.BGM_BATTLE);
        BGM_BATTLE.setParameterByName(bgmParams[0], value);
    }
    /// <summary>
    /// Cancels a pending battle-to-field routine first, so its reset of the field conditions to 0
    /// cannot land after a new battle has begun.
    /// </summary>
    public static void PLAY_BATTLE_INTRO()
    {
        if (routineTransition != null)
            Chemist_Audio_Listener.Instance.STOP_COROUTINE(routineTransition);
        routineTransition = null;
        BATTLE_STATE = AudioEnum.BGM_BATTLE_STATE.INTRO;
        Chemist_Audio_Listener.Instance.START_COROUTINE(TRANSITION_FIELD_TO_BATTLE());
    }
    /// <summary>
    /// The fighting layer is switched on through the field condition parameters on BGM_MAIN, not
    /// through BGM_BATTLE.
    /// </summary>
    public static void PLAY_BATTLE_FIGHTING()
    {
        BattleParamCondition(1);
        BATTLE_STATE = AudioEnum.BGM_BATTLE_STATE.BATTLE;
    }
    /// <summary>
    /// Sets all four field condition parameters so that whichever field track is loaded in BGM_MAIN
    /// gets the value: 1 during a fight, 0 after it.
    /// </summary>
    private static void BattleParamCondition(float value)
    {
        BGM_MAIN.setParameterByName(Param_GenralField_Condition, value);
        BGM_MAIN.setParameterByName(Param_ForestField_Condition, value);
        BGM_MAIN.setParameterByName(Param_SnowField_Condition, value);
        BGM_MAIN.setParameterByName(Param_DesertField_Condition, value);
    }

    /// <summary>
    /// Keeps the routine in routineTransition so PLAY_BATTLE_INTRO can cancel it if a new battle
    /// starts before it runs.
    /// </summary>
    public static void PLAY_BATTLE_END()
    {
        BATTLE_STATE = AudioEnum.BGM_BATTLE_STATE.END;
        routineTransition = null;
        routineTransition = TRANSITION_BATTLE_TO_FIELD();
        Chemist_Audio_Listener.Instance.START_COROUTINE(routineTransition);
    }
    /// <summary>
    /// Waits one frame, then returns the battle state to NONE and the field conditions to 0, and
    /// clears its own handle.
    /// </summary>
    static IEnumerator TRANSITION_BATTLE_TO_FIELD()
    {
        yield return null;
        BATTLE_STATE = AudioEnum.BGM_BATTLE_STATE.NONE;
        BattleParamCondition(0);
        routineTransition = null;
    }
    /// <summary>
    /// Swaps the volumes at once with no transition: main track volume to 1, battle volume to 0.
    /// </summary>
    public static void QUICK_BATTLE_TO_MAIN()
    {
        SET_VOLUME_BGM_MAIN(1);
        SET_VOLUME_BGM_BATTLE(0);
    }
    /// <summary>
    /// Yields a single frame and changes nothing else.
    /// </summary>
    static IEnumerator TRANSITION_FIELD_TO_BATTLE()
    {
        yield return null;
    }
    #endregion

    public static AudioEnum.BGMID GetCurrentBGM { get { return currentBGMID; } }
}
