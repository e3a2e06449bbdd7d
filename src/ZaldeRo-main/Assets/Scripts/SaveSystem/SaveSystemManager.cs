/*
 * Stores and restores game state in one of ten slot files under the persistent data path, with a
 * PlayerPrefs key holding the current slot. INIT subscribes each game manager's save and load
 * handlers to two static events and makes sure every slot file exists. SAVE raises OnSavingData,
 * serializes the shared saveObject to JSON, passes it through Rot39 and writes it to the current
 * slot. LOAD reads a slot back through the same Rot39 call. PlayFromLoadData then copies the
 * result into saveObject and raises OnLoadData.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

public static class SaveSystemManager
{
    /// <summary>
    /// PlayerPrefs key under which the active slot number is stored.
    /// </summary>
    public static readonly string SLOT = "SLOT";

    public delegate void SavePartData();
    public delegate void LoadPartData(SaveObject save);

    /// <summary>
    /// Serialized by SaveData after the save handlers run, and replaced by a fresh object cloned
    /// from the loaded one in PlayFromLoadData.
    /// </summary>
    public static SaveObject saveObject;
    /// <summary>
    /// Slots are numbered 1 through TOTAL_SLOT.
    /// </summary>
    private static readonly int TOTAL_SLOT = 10;

    private static SteamSaveSystemManagerState state = SteamSaveSystemManagerState.SAVE_GAME;

    public static event SavePartData OnSavingData;
    public static event LoadPartData OnLoadData;

    /// <summary>
    /// Meant to run once: each call adds every handler again, and a handler added twice runs twice
    /// per save or load.
    /// </summary>
    public static void INIT()
    {
        //Subscribe to Save and Load event
        OnSavingData += ChemistEventManager.SaveData;
        OnSavingData += TimeManager.SaveData;
        OnSavingData += ChemistObjectManager.SaveData;
        OnSavingData += DiseaseDataManager.SaveData;
        OnSavingData += BattleManager.SaveData;
        OnSavingData += FishingManager.SaveData;
        OnSavingData += NPCManager.SaveData;
        OnSavingData += CampTentManager.SaveData;

        OnLoadData += ChemistEventManager.LoadData;
        OnLoadData += TimeManager.LoadData;
        OnLoadData += NPCManager.LoadData;
        OnLoadData += DiseaseDataManager.LoadData;
        OnLoadData += BattleManager.LoadData;
        OnLoadData += FishingManager.LoadData;
        OnLoadData += CampTentManager.LoadData;

        OnSavingData += PlayerData.SAVE;
        OnLoadData += PlayerData.LOAD;
        OnSavingData += ItemDataManager.SAVE;
        OnLoadData += ItemDataManager.LOAD;
        OnSavingData += QuestDataManager.SAVE;
        OnLoadData += QuestDataManager.LOAD;
        OnSavingData += ChemistUpgradeManager.SAVE;
        OnLoadData += ChemistUpgradeManager.LOAD;
        OnSavingData += PotionDataManager.SAVE;
        OnLoadData += PotionDataManager.LOAD;
        OnSavingData += WorldMapManager.SAVE;
        OnLoadData += WorldMapManager.LOAD;
        OnSavingData += RecipeDataManager.SAVE;
        OnLoadData += RecipeDataManager.LOAD;
        OnSavingData += TutorialManager.SAVE;
        OnLoadData += TutorialManager.LOAD;
        OnSavingData += JournalNotificationManager.SAVE;
        OnLoadData += JournalNotificationManager.LOAD;

        // Added after the other load handlers, so it runs after them when OnLoadData is raised;
        // only RoomEditorManager.LoadData, added below, runs later.
        OnLoadData += ChemistObjectManager.LoadData;

        OnSavingData += RoomEditorManager.SaveData;
        OnLoadData += RoomEditorManager.LoadData;

        // Runs after the subscriptions and fills in any slot that has no file yet.
        InitPool();
    }
    static void Flush()
    {
        string[] files;

        files = Directory.GetFiles(Application.persistentDataPath, "*.*",
                                    SearchOption.AllDirectories);

        foreach (string s in files)
        {
            FileInfo fileinfo = new FileInfo(s);
            if (fileinfo.CreationTime.Year <= 2022)
            {
                if(fileinfo.CreationTime.Month <= 2)
                {
                    if(fileinfo.CreationTime.Day < 14)
                    {
                        File.Delete(s);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks slots 1 to 10 and writes an empty SaveObject file for each one without a .rjson file;
    /// existing saves are left untouched.
    /// </summary>
    private async static void InitPool()
    {
        for (int i = 1; i <= TOTAL_SLOT; i++)
        {
            if (!File.Exists(GetJsonPath(i)))
            {
                CreatePoolSaveData(i);
            }
        }
    }

    public static FileInfo[] GetFilesFromDirectory()
    {
        if (Directory.Exists(Application.persistentDataPath))
        {
            var directory = new DirectoryInfo(Application.persistentDataPath);
            return directory.GetFiles("*.rjson");
        }
        return null;
    }
    /// <summary>
    /// Returns the last write time of slot index in Unix seconds, or 0 when the array is null or
    /// nothing matches. The name test includes the extension, so index 1 matches GameSave1.rjson
    /// but not GameSave10.rjson.
    /// </summary>
    public static long GetLocalTimeStamp(FileInfo[] file, int index)
    {
        if(file != null)
        {
            for (int i = 0; i < file.Length; i++)
            {
                if (file[i].Name.Contains(string.Format("GameSave{0}.rjson", index)))
                {
                    return new DateTimeOffset(file[i].LastWriteTimeUtc).ToUnixTimeSeconds();
                }
            }
        }
        
        return 0;
    }


    private static string GetBinaryPath(int index)
    {
        return Application.persistentDataPath + "/GameSave" + index + ".pp";
    }
    private static string GetJsonPath(int index)
    {
        return Application.persistentDataPath + "/GameSave" + index + ".rjson";
    }

    public static async Task SET_SLOT(int index)
    {
        PlayerPrefs.SetInt(SLOT, index);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Creates saveObject on first use, then writes to the slot stored under SLOT. If no slot was
    /// ever stored, PlayerPrefs.GetInt returns 0, which lies outside slots 1 to 10.
    /// </summary>
    public static void SAVE()
    {
        if (saveObject == null)
        {
            NewSaveData();
        }

        SaveData(PlayerPrefs.GetInt(SLOT));
    }
    private static void NewSaveData()
    {
        saveObject = new SaveObject();
    }
    private static void SaveData(int index)
    {
        // Handlers run before serialization, so whatever they change on saveObject is written to
        // the file.
        OnSavingData?.Invoke();

        // Set to false on every real save, before serialization.
        saveObject.isEmptyData = false;
        string json = JsonUtility.ToJson(saveObject, true);

        File.WriteAllText(GetJsonPath(index), Rot39(json));
    }
    private static void SaveBinary(SaveObject so, string path)
    {
        Debug.Log(path);

        FileStream fs = new FileStream(path, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fs);
        string json = JsonUtility.ToJson(so, true);
        writer.Write(Rot39(json));
        writer.Flush();
        fs.Close();
    }

    /// <summary>
    /// Replaces each character found in SOURCE_CHARS with the one 39 positions further on, wrapping
    /// at 78; other characters pass through unchanged, and null input gives an empty string. The
    /// shift is half the modulus, so a second pass moves a character back to where it started,
    /// which is why the same call encodes in SaveData and decodes in LOAD.
    /// </summary>
    public static string Rot39(string input)
    {
        const string SOURCE_CHARS = @"QDXkW<_(V?cqK.lJ>-*y&zv9prf8biYCFeMxBm6ZnG3H4OuS1UaI5TwtoA#Rs!,7d2@L^gNhj)EP$0";

        // Unroll input into individual characters and then process each individually
        char[] chrArry = input?.ToCharArray() ?? new char[] { };

        for (var i = 0; i < chrArry.Length; i++)
        {
            var test = SOURCE_CHARS.IndexOf(chrArry[i]);
            // Example: a character at index 50 maps to index (50 + 39) % 78 = 11, and the one at
            // index 11 maps back to (11 + 39) % 78 = 50.
            chrArry[i] = test < 0 ? chrArry[i] : SOURCE_CHARS[(test + 39) % (78)];
        }
        return new string(chrArry);
    }



    /// <summary>
    /// If the slot file is missing, an empty file is written for that slot and a new, empty
    /// SaveObject is returned instead of failing.
    /// </summary>
    public static async Task<SaveObject> LOAD(int index)
    {
        SaveObject save = new SaveObject();
        string path = GetJsonPath(index);

        if (File.Exists(path))
        {
            save = JsonUtility.FromJson<SaveObject>(Rot39(File.ReadAllText(path)));

            return save;
        }

        CreatePoolSaveData(index);
        Debug.Log("Failed to Load from SAVE SLOT " + index);

        return save;
    }
    private static SaveObject LoadBinary(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open);
        BinaryReader reader = new BinaryReader(fs);
        string json = reader.ReadString();
        fs.Close();
        return JsonUtility.FromJson<SaveObject>(Rot39(json));
    }
    /// <summary>
    /// saveObject becomes a fresh object filled by Clone from save, and that object, not save
    /// itself, is passed to the load handlers.
    /// </summary>
    public static void PlayFromLoadData(SaveObject save)
    {
        saveObject = new SaveObject();
        saveObject.Clone(save);
        OnLoadData?.Invoke(saveObject);
    }
    /// <summary>
    /// Resets the slot to an empty SaveObject file rather than removing it; a slot with no file is
    /// left as it is.
    /// </summary>
    public async static void DeleteSlot(int index)
    {
        string path = GetJsonPath(index);
        Debug.Log(path);

        if (File.Exists(path))
        {
            CreatePoolSaveData(index);
        }
    }
    public async static void CreatePoolSaveData(int index)
    {
        Debug.Log("SAVE SYSTEM : CREATE POOL SAVE DATA");
        string json = JsonUtility.ToJson(new SaveObject(), true);
        File.WriteAllText(GetJsonPath(index), Rot39(json));
    }
    /// <summary>
    /// Writes caller-supplied JSON to the given path, encoded with Rot39 like every slot file.
    /// </summary>
    public async static void CreatePoolSaveData(string path, string json)
    {
        File.WriteAllText(path, Rot39(json));
    }
    /// <summary>
    /// Points the active slot back at slot 1.
    /// </summary>
    public async static void ResetSlot()
    {
        await SET_SLOT(1);

        PlayerPrefs.Save();
    }
}
