/*
 * Init sets up the game's static managers in one fixed sequence. The atlas manager is initialized
 * first, with the serialized pool, followed by sound effects and the data managers, then music,
 * the gameplay managers, player data, the save system, controllers, lighting and DLC. Each INIT
 * runs once per call in the written order, so moving a call changes which managers are already set
 * up when a later one runs.
 */
using UnityEngine;

public class ManagerHelper : MonoBehaviour
{
    [SerializeField]
    private ChemistTextureAtlasPool chemistTextureAtlas;

    public void Init()
    {
        ChemistTextureAtlasManager.INIT(chemistTextureAtlas);

        Chemist_SFX.INIT();

        TimeManager.INIT();
        RegionDataManager.INIT();
        ReputationManager.INIT();
        ItemDataManager.INIT();
        ShopDataManager.INIT();
        QuestDataManager.INIT();
        PotionDataManager.INIT();
        PuzzlePieceDataManager.INIT();
        DiseaseDataManager.INIT();
        PotraitDataManager.INIT();
        ChemistUpgradeManager.INIT();
        RecipeDataManager.INIT();
        TutorialManager.INIT();
        
        Chemist_BGM.INIT();

        BattleManager.INIT(); 
        FishingManager.INIT();
        ChemistObjectManager.INIT();
        DialogManager.INIT();
        WorldMapManager.INIT();
        RoomEditorManager.INIT();
        NPCManager.INIT();
        PlayerData.INIT();
        SaveSystemManager.INIT();
        ControllerManager.INIT();
        LightManager.INIT();
        DLCManager.INIT();
    }
}
