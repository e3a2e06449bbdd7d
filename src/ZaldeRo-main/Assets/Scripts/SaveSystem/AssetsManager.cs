/*
 * Loads every game data collection through the addressables manager at startup and keeps each one
 * in a public list. When all loads have reported back, it hands control to the main menu. Awake
 * publishes the instance and initializes the optimization, localization and settings systems. INIT
 * then starts one asynchronous load per collection, and all of them share RESULT as their
 * callback. RESULT stores each finished list in its field by the key it was requested with and
 * counts completions against addressableManager.loadProcessCount. When that count is reached, the
 * manager helper is initialized, MainMenu is loaded, and the loading screen is destroyed once that
 * scene arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.U2D;

public class AssetsManager : MonoBehaviour
{
    #region Init Singleton
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake runs and after this object
    /// is destroyed; other code reaches the loaded pools through it.
    /// </summary>
    public static AssetsManager Instance;
    #endregion

    /// <summary>
    /// INIT calls its INIT before requesting any load, and RESULT uses its loadProcessCount as the
    /// number of completions to wait for.
    /// </summary>
    public AddressablesManager addressableManager;
    /// <summary>
    /// Receives the loaded sprite atlases as soon as the ATLAS load succeeds, not after startup
    /// completes.
    /// </summary>
    public ChemistTextureAtlasPool textureAtlasPool;

    /// <summary>
    /// Its mSource is registered with the localization manager in Awake.
    /// </summary>
    public LanguageSource LanguageSource;
    /// <summary>
    /// Each pool is replaced wholesale by the list delivered for its key in RESULT; until then it
    /// holds what INIT or the inspector gave it.
    /// </summary>
    public List<SequencePatternSO> sequencePatternPool;
    public List<RhythmPatternSO> rhythmPatternPool;
    public List<DodgePatternSO> dodgePatternPool;
    public List<MapResourceSO> mapResourcesPool;
    public List<ShopDataSO> shopDataPool;
    public List<RoomObjectSO> roomObjectPool;
    public List<RecipeDataSO> recipeDataPool;
    public List<PotionPieceSO> puzzlePiecePool;
    public List<NpcPotraitData> npcPotraitPool;
    public List<ResearchDataSO> researchDataPool;
    public List<PotionSO> potionSOPool;
    public List<FishDataSO> fishLevelPool;
    public List<SymptomDataSO> symptomDataPool;
    public List<ChemistDialogRoomSO> dialogRoomPool;
    public List<UpgradeDataSO> upgradeDataPool;
    public List<AchievementData> achievementDataPool;
    public List<ItemDataSO> itemDataPool;
    public List<QuestDataSO> questDataPool;
    public List<CompleteDataSO> questRewardDataPool;
    public List<QuestBoardItemData> questBoardItemPool;
    public List<ChemistEventSO> eventDataPool;
    //Battle
    public List<BulletData> bulletDataPool;
    public List<EmoticonData> emoticonDataPool;
    public List<EnemyData> enemyDataPool;
    public List<ExplosionData> explosionDataPool;
    public List<MarkData> markDataPool;
    public List<ParticleLeafData> particleLeafPool;
    public List<ParticleData> particleDataPool;
    public List<ParticleRubbleData> particleRubbleDataPool;
    public List<ResourcesData> resourcesDataPool;

    /// <summary>
    /// Passed to textureAtlasPool right after RESULT fills it.
    /// </summary>
    public List<SpriteAtlas> atlasPool;

    /// <summary>
    /// Searched by GameObject name in GET_OBJECT_BATTLE.
    /// </summary>
    public List<GameObject> objectBattlePool;

    /// <summary>
    /// Destroyed by RemoveLoadingScreen once the MainMenu scene has loaded.
    /// </summary>
    public GameObject loadingScreen;
    /// <summary>
    /// Its Init runs only after the completion count is reached in RESULT, so it runs after the
    /// pools have received their loaded lists.
    /// </summary>
    public ManagerHelper managerHelper;

    /// <summary>
    /// Number of successful load callbacks so far; RESULT compares it with
    /// addressableManager.loadProcessCount to decide when startup is complete.
    /// </summary>
    int loadCompleteCount;
    #region System Initialization Core
    /// <summary>
    /// Instance is assigned first so that anything reached from the calls below can already find
    /// this manager.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        OptimizationManager.INIT();
        LocalizationManager.AddSource(LanguageSource.mSource);
        SettingsManager.INIT();

        // Starts all asynchronous loads; their results arrive later through RESULT.
        INIT();

        loadCompleteCount = 0;


        // Keeps this manager and the pools it holds alive when RESULT switches to the MainMenu
        // scene.
        DontDestroyOnLoad(this);
    }
    private void OnDestroy()
    {
        // Clears the static reference so it does not point at a destroyed object.
        Instance = null;
    }
    #endregion

    private void INIT()
    {
        // Raised while the startup loads run, and set back to Normal in RESULT once they all
        // complete.
        Application.backgroundLoadingPriority = ThreadPriority.High;

        addressableManager.INIT();
        // Pools get empty lists so they are not null while their loads are pending. The
        // achievement pool and the battle data pools are not reset here and keep their existing
        // contents until their results arrive.
        sequencePatternPool = new List<SequencePatternSO>();
        rhythmPatternPool = new List<RhythmPatternSO>();
        dodgePatternPool = new List<DodgePatternSO>();
        mapResourcesPool = new List<MapResourceSO>();
        shopDataPool = new List<ShopDataSO>();
        roomObjectPool = new List<RoomObjectSO>();
        recipeDataPool = new List<RecipeDataSO>();
        puzzlePiecePool = new List<PotionPieceSO>();
        npcPotraitPool = new List<NpcPotraitData>();
        researchDataPool = new List<ResearchDataSO>();
        potionSOPool = new List<PotionSO>();
        fishLevelPool = new List<FishDataSO>();
        symptomDataPool = new List<SymptomDataSO>();
        dialogRoomPool = new List<ChemistDialogRoomSO>();
        upgradeDataPool = new List<UpgradeDataSO>();
        itemDataPool = new List<ItemDataSO>();

        atlasPool = new List<SpriteAtlas>();
        objectBattlePool = new List<GameObject>();
        questDataPool = new List<QuestDataSO>();
        questRewardDataPool = new List<CompleteDataSO>();
        questBoardItemPool = new List<QuestBoardItemData>();
        eventDataPool = new List<ChemistEventSO>();

        // RESULT's case labels repeat these key strings exactly, including trailing slashes, so
        // changing a key here means changing its label there too.
        AddressablesManager.Instance.LoadAssetsAsync<SequencePatternSO>("SequencePatternSO", typeof(SequencePatternSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<RhythmPatternSO>("MiniGame/RhythmPatternSO", typeof(RhythmPatternSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<DodgePatternSO>("MiniGame/DodgePatternSO", typeof(DodgePatternSO), RESULT);

        AddressablesManager.Instance.LoadAssetsAsync<MapResourceSO>("MapResourceSO", typeof(MapResourceSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ShopDataSO>("ShopDataSO", typeof(ShopDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<RoomObjectSO>("RoomObjectSO", typeof(RoomObjectSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<RecipeDataSO>("RecipeDataSO", typeof(RecipeDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<PotionPieceSO>("PuzzlePieceDataSO", typeof(PotionPieceSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<NpcPotraitData>("PotraitDataSO/NPC", typeof(NpcPotraitData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ResearchDataSO>("ResearchDataSO", typeof(ResearchDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<PotionSO>("PotionDataSO", typeof(PotionSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<FishDataSO>("FishLevelSO", typeof(FishDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<SymptomDataSO>("SymptomDataSO", typeof(SymptomDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<UpgradeDataSO>("UpgradeDataSO", typeof(UpgradeDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<AchievementData>("AchievementDataSO/", typeof(AchievementData), RESULT);

        AddressablesManager.Instance.LoadAssetsAsync<ChemistDialogRoomSO>("DialogRoomDataSO", typeof(ChemistDialogRoomSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ItemDataSO>("ItemDataSO", typeof(ItemDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<BulletData>("Battle/LibBulletData/", typeof(BulletData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<EmoticonData>("Battle/LibEmoticonData/", typeof(EmoticonData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<EnemyData>("Battle/LibEnemyData/", typeof(EnemyData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ExplosionData>("Battle/LibExplosionData/", typeof(ExplosionData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<MarkData>("Battle/LibMarkData/", typeof(MarkData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ParticleLeafData>("Battle/LibParticleLeafData/", typeof(ParticleLeafData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ParticleData>("Battle/LibParticleData/", typeof(ParticleData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ParticleRubbleData>("Battle/LibParticleRubbleData/", typeof(ParticleRubbleData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ResourcesData>("Battle/LibResourcesData/", typeof(ResourcesData), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<SpriteAtlas>("ATLAS", typeof(SpriteAtlas), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<GameObject>("PrefabBattle", typeof(GameObject), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<ChemistEventSO>("EventDataSO", typeof(ChemistEventSO), RESULT);
        
        AddressablesManager.Instance.LoadAssetsAsync<QuestDataSO>("QuestDataSO", typeof(QuestDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<CompleteDataSO>("QuestDataSO/BOARD/COMPLETE_DATA_BANK", typeof(CompleteDataSO), RESULT);
        AddressablesManager.Instance.LoadAssetsAsync<QuestBoardItemData>("QuestDataSO/BOARD/REQUIREMENT_BANK_ITEM", typeof(QuestBoardItemData), RESULT);

    }

    private async void INIT_ASYNC()
    {

    }

    /// <summary>
    /// Coroutine that waits three seconds and then loads MainMenu synchronously.
    /// </summary>
    IEnumerator GoToMainMenu()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("MainMenu");
    }

    private void RESULT_SINGLE(AsyncOperationStatus status, System.Object result, string objectName)
    {
    }

    /// <summary>
    /// Shared callback for every load started in INIT; path tells which collection the result
    /// belongs to.
    /// </summary>
    private void RESULT(AsyncOperationStatus status, System.Object result, string path)
    {
        // Only successful loads are stored and counted. A failed load leaves its pool as it was
        // and does not advance loadCompleteCount.
        if (status == AsyncOperationStatus.Succeeded)
        {
            switch (path)
            {
                case "SequencePatternSO":
                    // The as cast yields null if the result is not a list of the expected type,
                    // leaving the pool null rather than throwing.
                    sequencePatternPool = result as List<SequencePatternSO>;
                    break;
                case "MiniGame/RhythmPatternSO":
                    rhythmPatternPool = result as List<RhythmPatternSO>;
                    break;
                case "MiniGame/DodgePatternSO":
                    dodgePatternPool = result as List<DodgePatternSO>;
                    break;

                case "MapResourceSO":
                    mapResourcesPool = result as List<MapResourceSO>;
                    break;
                case "ShopDataSO":
                    shopDataPool = result as List<ShopDataSO>;
                    break;
                case "RoomObjectSO":
                    roomObjectPool = result as List<RoomObjectSO>;
                    break;
                case "RecipeDataSO":
                    recipeDataPool = result as List<RecipeDataSO>;
                    break;
                case "PuzzlePieceDataSO":
                    puzzlePiecePool = result as List<PotionPieceSO>;
                    break;
                case "PotraitDataSO/NPC":
                    npcPotraitPool = result as List<NpcPotraitData>;
                    break;
                case "ResearchDataSO":
                    researchDataPool = result as List<ResearchDataSO>;
                    break;
                case "PotionDataSO":
                    potionSOPool = result as List<PotionSO>;
                    break;
                case "FishLevelSO":
                    fishLevelPool = result as List<FishDataSO>;
                    break;
                case "SymptomDataSO":
                    symptomDataPool = result as List<SymptomDataSO>;
                    break;
                case "UpgradeDataSO":
                    upgradeDataPool = result as List<UpgradeDataSO>;
                    break;
                case "AchievementDataSO/":
                    achievementDataPool = result as List<AchievementData>;
                    break;
                case "ItemDataSO":
                    itemDataPool = result as List<ItemDataSO>;
                    break;
                case "DialogRoomDataSO":
                    dialogRoomPool = result as List<ChemistDialogRoomSO>;
                    break;

                case "Battle/LibBulletData/":
                    bulletDataPool = result as List<BulletData>;
                    break;
                case "Battle/LibEmoticonData/":
                    emoticonDataPool = result as List<EmoticonData>;
                    break;
                case "Battle/LibEnemyData/":
                    enemyDataPool = result as List<EnemyData>;
                    break;
                case "Battle/LibExplosionData/":
                    explosionDataPool = result as List<ExplosionData>;
                    break;
                case "Battle/LibMarkData/":
                    markDataPool = result as List<MarkData>;
                    break;
                case "Battle/LibParticleLeafData/":
                    particleLeafPool = result as List<ParticleLeafData>;
                    break;
                case "Battle/LibParticleData/":
                    particleDataPool = result as List<ParticleData>;
                    break;
                case "Battle/LibParticleRubbleData/":
                    particleRubbleDataPool = result as List<ParticleRubbleData>;
                    break;
                case "Battle/LibResourcesData/":
                    resourcesDataPool = result as List<ResourcesData>;
                    break;
                case "ATLAS":
                    atlasPool = result as List<SpriteAtlas>;
                    // The atlas pool manager gets the new list immediately, while other loads may
                    // still be pending.
                    textureAtlasPool.AtlasAddressable(atlasPool);
                    break;
                case "PrefabBattle":
                    objectBattlePool = result as List<GameObject>;
                    break;
                case "QuestDataSO":
                    questDataPool = result as List<QuestDataSO>;
                    break;
                case "QuestDataSO/BOARD/COMPLETE_DATA_BANK":
                    questRewardDataPool = result as List<CompleteDataSO>;
                    break;
                case "QuestDataSO/BOARD/REQUIREMENT_BANK_ITEM":
                    questBoardItemPool = result as List<QuestBoardItemData>;
                    break;
                case "EventDataSO":
                    eventDataPool = result as List<ChemistEventSO>;
                    break;

                // An unmatched key stores nothing but still counts towards completion below.
                default:
                    break;
            }
            loadCompleteCount++;
            // With >= rather than ==, the block also fires if more callbacks arrive than expected.
            // Every later success past the threshold enters it again.
            if (loadCompleteCount >= addressableManager.loadProcessCount)
            {
                // Restores the loading priority raised in INIT.
                Application.backgroundLoadingPriority = ThreadPriority.Normal;
                StartManagerInit();
                // The async scene load finishes on a later frame, so subscribing to sceneLoaded on
                // the next line still catches it.
                SceneManager.LoadSceneAsync("MainMenu");
                SceneManager.sceneLoaded += RemoveLoadingScreen;
            }
        }
    }

    /// <summary>
    /// Runs when a scene finishes loading after startup completes, which is MainMenu.
    /// </summary>
    private void RemoveLoadingScreen(Scene arg0, LoadSceneMode arg1)
    {
        Destroy(loadingScreen);
        // Unsubscribes so that later scene loads do not call Destroy again on the already
        // destroyed loading screen.
        SceneManager.sceneLoaded -= RemoveLoadingScreen;
    }

    void StartManagerInit()
    {
        managerHelper.Init();
    }
    /// <summary>
    /// Linear search of the battle prefabs by exact, case-sensitive GameObject name. If two prefabs
    /// share a name, the one earlier in the loaded list is returned; with no match it returns null.
    /// </summary>
    public GameObject GET_OBJECT_BATTLE(string objectName)
    {
        for(int i = 0; i < objectBattlePool.Count; i++)
        {
            if(objectBattlePool[i].name == objectName)
            {
                return objectBattlePool[i];
            }
        }
        return null;
    }
}
