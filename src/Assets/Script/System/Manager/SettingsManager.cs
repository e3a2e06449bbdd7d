/*
 * Holds the global settings record (resolution, fullscreen mode, vsync, volumes, language, key
 * bindings, vibration) and writes it to a JSON file in the persistent data path. INIT must run
 * before any setter, because it sets the file path, builds the resolution and language lists that
 * the setters index into, and then loads or creates the record. Each setter changes one field,
 * pushes the change to the engine, audio or localization, and calls SAVE. Every change therefore
 * rewrites the file at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using InControl;
using UnityEngine;

public static class SettingsManager
{
    public static void INIT()
    {
        SET_PATH();
        resolutionList = new List<Resolution>();
        var resolutions = Screen.resolutions;
        // Candidate sizes are paired by index (1920 with 1080, 1920 with 1200, and so on). A pair
        // is kept only if the display reports that exact size. The break adds it once even though
        // the display lists the same size at several refresh rates.
        var wList = new List<int> { 1366, 1600, 1920, 1920, 2560, 2560, 2560, 3840, 4096 };
        var hList = new List<int> { 768, 900, 1080, 1200, 1080, 1440, 1600, 2160, 2160 };

        int len = wList.Count;
        for (int i = 0; i < len; i++)
        {
            Resolution r = new Resolution { width = wList[i], height = hList[i] };
            foreach(var res in resolutions)
            {
                if(res.width == r.width && res.height == r.height)
                {
                    resolutionList.Add(r);
                    break;
                }
            }
        }

        // If no candidate matches, the current screen resolution is the only choice, so the
        // resolution index can never point into an empty list.
        if (resolutionList.Count <= 0)
            resolutionList.Add(Screen.currentResolution);

        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 1;
        // The language list must exist before LOAD, which indexes it with the saved language ID.
        // The en and ja codes are taken out and are never offered by SET_LANGUAGE.
        LANGUAGE_CODE_LIST = LocalizationManager.GetAllLanguagesCode();
        LANGUAGE_CODE_LIST.Remove("en");
        LANGUAGE_CODE_LIST.Remove("ja");

        LOAD();
    }

    private static readonly string FILE_NAME_GLOBAL_SETTING = "GLOBAL.setting";

    private static List<string> LANGUAGE_CODE_LIST;
    private static List<Resolution> resolutionList = null;
    private static setData settingData = null;

    private static string PATH_GLOBAL_SETTING;
    private static SteamSaveSystemManagerState state = SteamSaveSystemManagerState.SAVE_SETTING;

    private static void SET_PATH()
    {
        PATH_GLOBAL_SETTING = Application.persistentDataPath + "/" + FILE_NAME_GLOBAL_SETTING;
    }

    /// <summary>
    /// Steps through the resolution list and wraps at both ends. With three entries, index 2 plus 1
    /// becomes 0, and index 0 minus 1 becomes 2. The fullscreen field is cast straight to Unity's
    /// FullScreenMode.
    /// </summary>
    public static void SET_RESOLUTION(int _x)
    {
        settingData.RESOLUTION_ID += _x;

        if (settingData.RESOLUTION_ID < 0)
            settingData.RESOLUTION_ID = resolutionList.Count - 1;
        else
        if (settingData.RESOLUTION_ID > resolutionList.Count - 1)
            settingData.RESOLUTION_ID = 0;

        Screen.SetResolution(resolutionList[settingData.RESOLUTION_ID].width, resolutionList[settingData.RESOLUTION_ID].height, (FullScreenMode)settingData.FULLSCREEN);
        SAVE();
    }

    /// <summary>
    /// Toggles between FullScreenMode values 1 (FullScreenWindow) and 3 (Windowed). Any other
    /// stored value becomes 1. It then reapplies the current resolution in that mode.
    /// </summary>
    public static void SET_FULLSCREEN_MODE(int _x)
    {
        if (settingData.FULLSCREEN == 1)
            settingData.FULLSCREEN = 3;
        else
            settingData.FULLSCREEN = 1;

        Screen.SetResolution(resolutionList[settingData.RESOLUTION_ID].width, resolutionList[settingData.RESOLUTION_ID].height, (FullScreenMode)settingData.FULLSCREEN);
        SAVE();
    }

    /// <summary>
    /// Flips 0 and 1. Any other stored value is left as is but still applied as the vSyncCount.
    /// </summary>
    public static void SET_VSYNC(int _x)
    {
        if (settingData.VYSNC == 1)
            settingData.VYSNC = 0; //off
        else
        if (settingData.VYSNC == 0)
            settingData.VYSNC = 1; //on

        QualitySettings.vSyncCount = settingData.VYSNC;
        SAVE();
    }

    /// <summary>
    /// Each volume is clamped to 0 through 10 after the step. For example, 9 plus 3 gives 12 and is
    /// stored as 10. All four volumes are then pushed to the audio layer, not only the one that
    /// changed.
    /// </summary>
    public static void SET_AUDIO(SettingsEnum.AudioSettingsType _type, int _x)
    {
        switch (_type)
        {
            case SettingsEnum.AudioSettingsType.MASTER:
                settingData.MASTER_VOLUME += _x;
                if (settingData.MASTER_VOLUME <= 0)
                    settingData.MASTER_VOLUME = 0;
                if (settingData.MASTER_VOLUME >= 10)
                    settingData.MASTER_VOLUME = 10;
                break;

            case SettingsEnum.AudioSettingsType.MUSIC:
                settingData.BGM_VOLUME += _x;
                if (settingData.BGM_VOLUME <= 0)
                    settingData.BGM_VOLUME = 0;
                if (settingData.BGM_VOLUME >= 10)
                    settingData.BGM_VOLUME = 10;
                break;

            case SettingsEnum.AudioSettingsType.AMBIENCE:
                settingData.AMBIENCE_VOLUME += _x;
                if (settingData.AMBIENCE_VOLUME <= 0)
                    settingData.AMBIENCE_VOLUME = 0;
                if (settingData.AMBIENCE_VOLUME >= 10)
                    settingData.AMBIENCE_VOLUME = 10;
                break;

            case SettingsEnum.AudioSettingsType.SFX:
                settingData.SFX_VOLUME += _x;
                if (settingData.SFX_VOLUME <= 0)
                    settingData.SFX_VOLUME = 0;
                if (settingData.SFX_VOLUME >= 10)
                    settingData.SFX_VOLUME = 10;
                break;
        }

        REFRESH_AUDIO();
        SAVE();
    }

    public static void REFRESH_AUDIO()
    {
        Chemist_SFX.SET_MASTER_VOLUME(settingData.MASTER_VOLUME);
        Chemist_SFX.SET_BGM_VOLUME(settingData.BGM_VOLUME);
        Chemist_SFX.SET_AMBIENCE_VOLUME(settingData.AMBIENCE_VOLUME);
        Chemist_SFX.SET_SFX_VOLUME(settingData.SFX_VOLUME);
    }

    /// <summary>
    /// An audio type outside the four cases returns 0.
    /// </summary>
    public static int GET_AUDIO_LEVEL(SettingsEnum.AudioSettingsType _type)
    {
        var res = 0;
        switch (_type)
        {
            case SettingsEnum.AudioSettingsType.MASTER:
                res = settingData.MASTER_VOLUME;
                break;

            case SettingsEnum.AudioSettingsType.MUSIC:
                res = settingData.BGM_VOLUME;
                break;

            case SettingsEnum.AudioSettingsType.AMBIENCE:
                res = settingData.AMBIENCE_VOLUME;
                break;

            case SettingsEnum.AudioSettingsType.SFX:
                res = settingData.SFX_VOLUME;
                break;
        }

        return res;
    }

    /// <summary>
    /// Wraps the language index like the resolution index. With four codes, 0 minus 1 becomes 3 and
    /// 3 plus 1 becomes 0. The chosen code becomes the active localization language at once.
    /// </summary>
    public static void SET_LANGUAGE(int _x)
    {
        settingData.LANGUAGE_ID += _x;

        if (settingData.LANGUAGE_ID < 0)
            settingData.LANGUAGE_ID = LANGUAGE_CODE_LIST.Count - 1;
        if (settingData.LANGUAGE_ID > LANGUAGE_CODE_LIST.Count - 1)
            settingData.LANGUAGE_ID = 0;

        LocalizationManager.CurrentLanguageCode = LANGUAGE_CODE_LIST[settingData.LANGUAGE_ID];

        SAVE();
    }

    public static string GET_CURRENT_LANGUAGE_CODE { get { return LocalizationManager.CurrentLanguageCode; } }

    public static void SET_KEYBOARD_BINDING(int _settingType, int _movementType, List<Key> _keys)
    {
        settingData.KEYBOARD_SETTING_TYPE = _settingType;
        settingData.KEYBOARD_MOVEMENT_TYPE = _movementType;
        settingData.KEYBOARD_KEYS = _keys;
        SAVE();
    }

    public static void SET_VIBRATION(int _x)
    {
        if (settingData.VIBRATION == 1)
            settingData.VIBRATION = 0;
        else
        if (settingData.VIBRATION == 0)
            settingData.VIBRATION = 1;
        SAVE();
    }

    public static void SAVE()
    {
        // The JSON is pretty-printed and replaces the whole file. The same text is passed on to
        // SaveToCloud.
        string json = JsonUtility.ToJson(settingData, true);

        //  local save
        File.WriteAllText(PATH_GLOBAL_SETTING, json);
        SaveToCloud(json);
    }

    private static async void SaveToCloud(string json)
    {
    }

    /// <summary>
    /// With a saved file, the record is read back and an out-of-range language ID is pulled into
    /// range: negative goes to the last code, too high goes to 0. The language is applied, and the
    /// file is rewritten so the corrected values persist. Without a file, a default record is
    /// created and saved, and the language is not set here.
    /// </summary>
    public static async void LOAD()
    {
        if (File.Exists(PATH_GLOBAL_SETTING))
        {
            settingData = JsonUtility.FromJson<setData>(File.ReadAllText(PATH_GLOBAL_SETTING));
            if (settingData.LANGUAGE_ID < 0)
                settingData.LANGUAGE_ID = LANGUAGE_CODE_LIST.Count - 1;

            if (settingData.LANGUAGE_ID > LANGUAGE_CODE_LIST.Count - 1)
                settingData.LANGUAGE_ID = 0;

            LocalizationManager.CurrentLanguageCode = LANGUAGE_CODE_LIST[settingData.LANGUAGE_ID];

            SAVE();
        }
        else
        {
            Debug.Log("CREATE NEW FILE SAVE AND SET DEFAULT");
            settingData = new setData();
            SAVE();
        }
    }

    /// <summary>
    /// Returns an empty string before INIT. An index past the end of the list is reset to 0 in the
    /// live record before it is formatted as, for example, 1920x1080.
    /// </summary>
    public static string GET_RESOLUTION_STRING {
        get
        {
            var _string = "";
            if (resolutionList == null)
                return "";

            if (resolutionList.Count>0)
            {
                if (settingData.RESOLUTION_ID >= resolutionList.Count)
                    settingData.RESOLUTION_ID = 0;

                var _res = resolutionList[settingData.RESOLUTION_ID];
                _string = _res.width.ToString() + "x" + _res.height.ToString();
            }

            return _string;
        }
    }

    /// <summary>
    /// Returns the live record, so callers that change it affect what the next SAVE writes.
    /// </summary>
    public static setData GET_SETTING_DATA { get { return settingData; } }
}
