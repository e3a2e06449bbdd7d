/*
 * Holds static references to every UI screen and minigame, copied once from a UIPrefabPool by INIT
 * and exposed through read-only properties. UPDATE must run each frame after INIT. It ticks the
 * blackscreen, HUD, notification manager and each active registered custom UI, then counts down
 * the one-frame open delay. Custom UIs add themselves to a pooled list; SET_ALL_ASSIGNED_UI
 * initialises that list and COMMAND looks UIs up in it by object name. A second list records which
 * controllable UIs are open: when it empties, the world is unpaused, and its size sets the depth
 * of the next UI layer.
 */
using System.Collections.Generic;
using UnityEngine;

public static class UIManager
{
    /// <summary>
    /// These fields stay null until INIT copies them from the prefab pool; the matching properties
    /// below only return them.
    /// </summary>
    static CharacterCreationUI characterCreationUI;
    static Transition transition;
    static UIBlackscreen _UIBlackscreen;
    static MainMenu mainMenu;

    static InventoryUI inventoryUI;
    static JournalUI journalUI;
    static FeatureUnlockUI featureUnlockUI;
    static VendingUI vendingUI;
    static WorldMapUI worldMapUI;
    static PotionCraftUI potionCraftUI;
    static ResearchUI researchUI;
    static ResearchExperiment experimentGame;

    static QuestReportUI questReportUI;
    static ClearObstacleUI clearObstacleUI;
    static QuestBoardUI questBoardUI;
    static NewsBoardUI newsBoardUI;
    static QuestCompleteUI questCompleteUI;
    static PlayerInteractionUI playerInteractionUI;
    static NpcInteractionUI npcInteractionUI;
    static SleepUI sleepUI;

    static ShopUI shopUI;
    static RangerShopUI rangerShopUI;
    static UpgradeUI upgradeUI;
    static BlacksmithUI blacksmithUI;
    static CarpenterUI carpenterUI;
    static TownHallUI townHallUI;
    static BathhouseUI bathhouseUI;
    static CookingUI cookingUI;
    static TailorUI tailorUI;
    static MoonBroochUI moonBroochUI;
    static DiagnoseUI diagnoseUI;
    static DiagnoseRhythmGame diagnoseRhythmGame;
    static DiagnoseMemoryGame diagnoseMemoryGame;
    static DiagnoseSequenceGame diagnoseSequenceGame;
    static DiagnoseTimingInput diagnoseTimingGame;
    static DiagnoseDodgeGame diagnoseDodgeGame;
    static MashGame mashGame;
    static SeparateGame separateGame;
    static TimingGame timingGame;
    static SequenceGame sequenceGame;
    static PartTimeConfirmation partTimeConfirmation;
    static WhackMoleManager whackAMoleGame;
    static ChemistNotificationUIManager chemistNotificationUIManager;
    static GotFishUI gotFishUI;
    static ItemActionUI inventoryActionUI;
    static SortInventoryUI sortInventoryUI;
    static DogNameUI dogNameUI;
    static HUD _HUD;
    static DogInteractionUI dogInteractionUI;
    static DogFeedingUI dogFeedingUI;
    static DogSelectNpcUI dogFindNpcUI;
    static MapEventIntro mapEventIntro;
    static TutorialUI tutorialUI;

    static SettingsUI settingsUI;
    static KeyboardBindingUI keyboardBindingUI;
    static RoomEditorUI roomEditorUI;
    static NoteUI noteUI;
    static BadgeInfoUI badgeInfoUI;
    static AlbumUI albumUI;
    static ChemistLegendLayout chemistLegend;
    static EventDialogUI eventDialogUI;
    static EventCheatUI eventCheatUI;

    static CreditsUI creditsUI;
    static CreditsRollUI creditsRollUI;

    /// <summary>
    /// Ordered by opening, because ADD_ACTIVE_UI appends. The last entry is the newest UI, which
    /// PREVIOUS_ACTIVE_UI returns, and the count drives SORT_UI_LAYER_POSITION.
    /// </summary>
    static List<IControllableUI> CURRENT_ACTIVE_UI; // <IControllableUI> 상속을 받아야만 등록 가능하다
    /// <summary>
    /// Created lazily on the first REGISTER_CHEMIST_CUSTOM_UI call, so it is null until a custom UI
    /// registers; UI_POOL_COUNT reports 0 in that case.
    /// </summary>
    static List<ChemistCustomUI> CHEMIST_CUSTOM_UI_POOL;

    static Camera camera;
    static EnemySpawnerUI enemySpawnerUI;

    static ThankYouUI thankYouUI;
    static Updatei2Loc updateI2Loc;

    /// <summary>
    /// Frames left in the open delay: set to 1 by ADD_ACTIVE_UI and decremented at the end of
    /// UPDATE while positive, so it never goes below 0.
    /// </summary>
    static int FRAME_DELAY;

    //---------------------------------------------------------------------------------

    public static void INIT(UIPrefabPool _UIPrefabPool)
    {
        // Must run before UPDATE, COMMAND or any active-UI call, since those use the copied fields
        // and the active list without null checks.
        camera = _UIPrefabPool.camera;

        characterCreationUI = _UIPrefabPool.characterCreationUI;
        mainMenu = _UIPrefabPool.mainMenu;
        transition = _UIPrefabPool.transition;
        _UIBlackscreen = _UIPrefabPool._UIBlackscreen;

        inventoryUI = _UIPrefabPool.inventoryUI;
        journalUI = _UIPrefabPool.journalUI;
        featureUnlockUI = _UIPrefabPool.featureUnlockUI;
        vendingUI = _UIPrefabPool.vendingUI;
        tutorialUI = _UIPrefabPool.tutorialUI;
        worldMapUI = _UIPrefabPool.worldMapUI;
        potionCraftUI = _UIPrefabPool.potionCraftingUI;
        researchUI = _UIPrefabPool.researchUI;
        experimentGame = _UIPrefabPool.experimentGame;
        questReportUI = _UIPrefabPool.questReportUI;
        clearObstacleUI = _UIPrefabPool.clearObstacleUI;
        questBoardUI = _UIPrefabPool.questBoardUI;
        newsBoardUI = _UIPrefabPool.newsBoardUI;
        questCompleteUI = _UIPrefabPool.questCompleteUI;
        playerInteractionUI = _UIPrefabPool.playerInteractionUI;
        npcInteractionUI = _UIPrefabPool.npcInteractionUI;
        shopUI = _UIPrefabPool.shopUI;
        rangerShopUI = _UIPrefabPool.rangerShopUI;
        blacksmithUI = _UIPrefabPool.blacksmithUI;
        carpenterUI = _UIPrefabPool.carpenterUI;
        townHallUI = _UIPrefabPool.townHallUI;
        bathhouseUI = _UIPrefabPool.bathhouseUI;
        cookingUI = _UIPrefabPool.cookingUI;
        tailorUI = _UIPrefabPool.tailorUI;
        moonBroochUI = _UIPrefabPool.moonBroochUI;
        diagnoseUI = _UIPrefabPool.diagnoseUI;
        diagnoseRhythmGame = _UIPrefabPool.diagnoseRhythmGame;
        diagnoseMemoryGame = _UIPrefabPool.diagnoseMemoryGame;
        diagnoseSequenceGame = _UIPrefabPool.diagnoseSequenceGame;
        diagnoseTimingGame = _UIPrefabPool.diagnoseTimingGame;
        diagnoseDodgeGame = _UIPrefabPool.diagnoseDodgeGame;
        mashGame = _UIPrefabPool.mashGame;
        separateGame = _UIPrefabPool.separateGame;
        timingGame = _UIPrefabPool.timingGame;
        sequenceGame = _UIPrefabPool.sequenceGame;
        partTimeConfirmation = _UIPrefabPool.partTimeConfirmation;
        whackAMoleGame = _UIPrefabPool.whackAMoleGame;
        sleepUI = _UIPrefabPool.sleepUI;
        dogInteractionUI = _UIPrefabPool.dogInteractionUI;
        dogFeedingUI = _UIPrefabPool.dogFeedingUI;
        dogFindNpcUI = _UIPrefabPool.dogFindNpcUI;
        gotFishUI = _UIPrefabPool.gotFishUI;

        chemistNotificationUIManager = _UIPrefabPool.chemistNotificationUIManager;

        inventoryActionUI = _UIPrefabPool.inventoryActionUI;
        sortInventoryUI = _UIPrefabPool.sortInventoryUI;
        dogNameUI = _UIPrefabPool.dogNameUI;

        _HUD = _UIPrefabPool._HUD;

        settingsUI = _UIPrefabPool.settingsUI;
        keyboardBindingUI = _UIPrefabPool.keyboardBindingUI;
        roomEditorUI = _UIPrefabPool.roomEditorUI;
        noteUI = _UIPrefabPool.noteUI;
        badgeInfoUI = _UIPrefabPool.badgeInfoUI;
        albumUI = _UIPrefabPool.albumUI;
        chemistLegend = _UIPrefabPool.chemistLegend;
        eventDialogUI = _UIPrefabPool.eventDialogUI;
        eventCheatUI = _UIPrefabPool.eventCheatUI;
        enemySpawnerUI = _UIPrefabPool.enemySpawnerUI;
        // The active list is recreated here, so a repeated INIT drops any UIs recorded as open
        // without calling back into them.
        CURRENT_ACTIVE_UI = new List<IControllableUI>();

        mapEventIntro = _UIPrefabPool.mapEventIntro;


        thankYouUI = _UIPrefabPool.thankYouUI;
        updateI2Loc = _UIPrefabPool.updateI2Loc;
        creditsRollUI = _UIPrefabPool.creditsRollUI;
        creditsUI = _UIPrefabPool.creditsUI;
    }

    //---------------------------------------------------------------------------------

    public static void UPDATE()
    {
        // The blackscreen is updated without a null check, so the pool must supply it; the HUD and
        // notification manager are skipped when left null.
        _UIBlackscreen.UIBlackscreenUpdate();

        if (_HUD != null) _HUD.HUDUpdate();
        if (chemistNotificationUIManager != null) chemistNotificationUIManager.ChemistNotificationUIManagerUpdate();

        // Only registered custom UIs with isActive set get a per-frame update; null slots are
        // skipped, not removed.
        for (int i = 0; i < UI_POOL_COUNT; i++)
        {
            if (CHEMIST_CUSTOM_UI_POOL[i] != null && CHEMIST_CUSTOM_UI_POOL[i].isActive)
                CHEMIST_CUSTOM_UI_POOL[i].ChemistCustomUIUpdate();
        }

        // Decremented last, so a delay of 1 set by ADD_ACTIVE_UI keeps ON_FRAME_DELAY true until
        // the end of the next UPDATE call.
        if (FRAME_DELAY > 0) FRAME_DELAY--;
    }

    /// <summary>
    /// Runs one-time setup of the HUD, the chemist legend and each registered custom UI. Call it
    /// after INIT and after the custom UIs have registered, because only UIs already in the pool
    /// are initialised, and the HUD and legend are not null-checked.
    /// </summary>
    public static void SET_ALL_ASSIGNED_UI()
    {
        _HUD.Init();
        chemistLegend.Init();

        for (int i = 0; i < UI_POOL_COUNT; i++)
        {
            CHEMIST_CUSTOM_UI_POOL[i].InitChemistCustomUI();
        }
    }

    //---------------------------------------------------------------------------------

    public static CharacterCreationUI CHARACTER_CREATION_UI { get { return characterCreationUI; } }
    public static MainMenu MAIN_MENU { get { return mainMenu; } }
    public static Transition TRANSITION { get { return transition; } }
    public static UIBlackscreen UI_BLACKSCREEN { get { return _UIBlackscreen; } }

    public static InventoryUI INVENTORY_UI { get { return inventoryUI; } }
    public static VendingUI VENDING_UI { get { return vendingUI; } }
    public static JournalUI JOURNAL_UI { get { return journalUI; } }
    public static FeatureUnlockUI FEATURE_UNLOCK_UI { get { return featureUnlockUI; } }
    public static TutorialUI TUTORIAL_UI { get { return tutorialUI; } }
    public static WorldMapUI WORLD_MAP_UI { get { return worldMapUI; } }
    public static PotionCraftUI POTION_CRAFT_UI { get { return potionCraftUI; } }
    public static ResearchUI RESEARCH_UI { get { return researchUI; } }
    public static ResearchExperiment EXPERIMENT_GAME { get { return experimentGame; } }
    public static QuestReportUI QUEST_REPORT_UI { get { return questReportUI; } }
    public static ClearObstacleUI CLEAR_OBSTACLE_UI { get { return clearObstacleUI; } }
    public static QuestBoardUI QUEST_BOARD_UI { get { return questBoardUI; } }
    public static NewsBoardUI NEWS_BOARD_UI { get { return newsBoardUI; } }
    public static QuestCompleteUI QUEST_COMPLETE_UI { get { return questCompleteUI; } }
    public static PlayerInteractionUI PLAYER_INTERACTION_UI { get { return playerInteractionUI; } }
    public static NpcInteractionUI NPC_INTERACTION_UI { get { return npcInteractionUI; } }
    public static SleepUI SLEEP_UI { get { return sleepUI; } }
    public static ShopUI SHOP_UI { get { return shopUI; } }
    public static RangerShopUI RANGER_SHOP_UI { get { return rangerShopUI; } }
    public static UpgradeUI UPGRADE_UI { get { return upgradeUI; } }
    public static BlacksmithUI BLACKSMITH_UI { get { return blacksmithUI; } }
    public static CarpenterUI CARPENTER_UI { get { return carpenterUI; } }
    public static UpgradeUI TOWN_HALL_UI { get { return townHallUI; } }
    public static BathhouseUI BATHHOUSE_UI { get { return bathhouseUI; } }
    public static CookingUI COOKING_UI { get { return cookingUI; } }
    public static TailorUI TAILOR_UI { get { return tailorUI; } }
    public static MoonBroochUI MOON_BROOCH_UI { get { return moonBroochUI; } }
    public static DiagnoseUI DIAGNOSE_UI { get { return diagnoseUI; } }
    public static DiagnoseRhythmGame DIAGNOSE_RHYTHM_GAME { get { return diagnoseRhythmGame; } }
    public static DiagnoseMemoryGame DIAGNOSE_MEMORY_GAME { get { return diagnoseMemoryGame; } }
    public static DiagnoseSequenceGame DIAGNOSE_SEQUENCE_GAME { get { return diagnoseSequenceGame; } }
    public static DiagnoseTimingInput DIAGNOSE_TIMING_GAME { get { return diagnoseTimingGame; } }
    public static DiagnoseDodgeGame DIAGNOSE_DODGE_GAME { get { return diagnoseDodgeGame; } }
    public static MashGame MASH_GAME { get { return mashGame; } }
    public static SeparateGame SEPARATE_GAME { get { return separateGame; } }
    public static TimingGame TIMING_GAME { get { return timingGame; } }
    public static SequenceGame SEQUENCE_GAME { get { return sequenceGame; } }
    public static PartTimeConfirmation PART_TIME_CONFIRMATION { get { return partTimeConfirmation; } }
    public static WhackMoleManager WHACK_A_MOLE_GAME { get { return whackAMoleGame; } }

    public static ItemActionUI INVENTORY_ACTION_UI { get { return inventoryActionUI; } }
    public static SortInventoryUI SORT_INVENTORY_UI { get { return sortInventoryUI; } }

    public static GotFishUI GOT_FISH_UI { get { return gotFishUI; } }
    public static ChemistNotificationUIManager NOTIFICATION_UI_MANAGER { get { return chemistNotificationUIManager; } }

    public static DogNameUI DOG_NAME_UI { get { return dogNameUI; } }

    public static HUD GAME_HUD { get { return _HUD; } }

    public static DogInteractionUI DOG_INTERACTION_UI { get { return dogInteractionUI; } }
    public static DogFeedingUI DOG_FEEDING_UI { get { return dogFeedingUI; } }
    public static DogSelectNpcUI DOG_FIND_NPC_UI { get { return dogFindNpcUI; } }
    public static MapEventIntro MAP_EVENT_INTRO { get { return mapEventIntro; } }

    public static SettingsUI SETTINGS_UI { get { return settingsUI; } }
    public static KeyboardBindingUI KEYBOARD_BINDING_UI { get { return keyboardBindingUI; } }

    public static RoomEditorUI ROOM_EDITOR_UI { get { return roomEditorUI; } }
    public static NoteUI NOTE_UI { get { return noteUI; } }
    public static BadgeInfoUI BADGE_INFO_UI { get { return badgeInfoUI; } }
    public static AlbumUI ALBUM_UI { get { return albumUI; } }
    public static ChemistLegendLayout CHEMIST_LEGEND { get { return chemistLegend; } }

    public static CreditsRollUI CREDITS_ROLL_UI { get { return creditsRollUI; } }

    public static EventDialogUI EVENT_DIALOG_UI { get { return eventDialogUI; } }
    public static EventCheatUI EVENT_CHEAT_UI { get { return eventCheatUI; } }

    public static Camera CAMERA { get { return camera; } }
    public static EnemySpawnerUI ENEMY_SPAWNER_UI { get { return enemySpawnerUI; } }

    public static ThankYouUI THANK_YOU_UI { get { return thankYouUI; } }
    public static Updatei2Loc UPDATE_I2_LOC { get { return updateI2Loc; } }

    public static int UI_POOL_COUNT
    {
        get
        {
            if (CHEMIST_CUSTOM_UI_POOL == null) return 0;
            else return CHEMIST_CUSTOM_UI_POOL.Count;
        }
    }

    /// <summary>
    /// A second registration of the same instance is ignored, so each UI is updated and initialised
    /// at most once per pass.
    /// </summary>
    public static void REGISTER_CHEMIST_CUSTOM_UI(ChemistCustomUI _ui)
    {
        if (CHEMIST_CUSTOM_UI_POOL == null)
            CHEMIST_CUSTOM_UI_POOL = new List<ChemistCustomUI>();

        if (CHEMIST_CUSTOM_UI_POOL.Contains(_ui) == false)
            CHEMIST_CUSTOM_UI_POOL.Add(_ui);
    }

    //---------------------------------------------------------------------------------

    public static void ADD_ACTIVE_UI(IControllableUI _UI)
    {
        // Appending makes this UI the newest entry. This call does not pause the world, but
        // removing the last entry through REMOVE_ACTIVE_UI unpauses it.
        CURRENT_ACTIVE_UI.Add(_UI);
        FRAME_DELAY = 1; // 1프레임 OPEN 딜레이
    }

    public static void REMOVE_ACTIVE_UI(IControllableUI _UI)
    {
        // Removing a UI that is not listed changes nothing, but the empty check below still runs,
        // so the world is unpaused whenever the list ends up empty.
        CURRENT_ACTIVE_UI.Remove(_UI);

        if (CURRENT_ACTIVE_UI.Count <= 0)
            World.PAUSE = false;
    }

    /// <summary>
    /// Closes every open UI by invoking its circle-button handler, then empties the list, unpauses
    /// the world and hands control back to the GAME control type.
    /// </summary>
    public static void REMOVE_ALL_ACTIVE_UI()
    {
        // The count is taken before the loop, and handlers run in opening order, oldest first.
        int count = CURRENT_ACTIVE_UI.Count;

        for (int i = 0; i < count; i++)
        {
            CURRENT_ACTIVE_UI[i].OnCircleButtonPress();
        }

        CURRENT_ACTIVE_UI.Clear();

        if (CURRENT_ACTIVE_UI.Count <= 0)
            World.PAUSE = false;

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
    }

    public static bool CHECK_UI_FROM_ACTIVE_POOL(IControllableUI _UI)
    {
        return CURRENT_ACTIVE_UI.Contains(_UI);
    }

    public static int ACTIVE_UI_COUNT { get { return CURRENT_ACTIVE_UI.Count; } }

    /// <summary>
    /// Returns the most recently added UI; with no active UI the index is -1, and the list indexer
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static IControllableUI PREVIOUS_ACTIVE_UI { get { return CURRENT_ACTIVE_UI[ACTIVE_UI_COUNT - 1]; } }

    public static Vector3 SORT_UI_LAYER_POSITION
    {
        get
        {
            Vector3 pos = StaticParameter.VECTOR_ZERO;
            // Each open UI moves the layer 10 units down on z: with 0 open z is 100, with 3 open
            // it is 70, and from 11 open onward z is negative.
            pos.z = 100 - (ACTIVE_UI_COUNT * 10);
            return pos;
        }
    }

    /// <summary>
    /// A command is an object name, optionally followed by '$' and parameters. The name before the
    /// first '$' is checked against the tutorial, feature-unlock and obstacle UIs, then against
    /// registered custom UIs. An unmatched name does nothing.
    /// </summary>
    public static void COMMAND(string _cmd)
    {
        int dollerIndex = 0;

        string uiObj = "";

        // Without a '$', dollerIndex stays 0, so a branch that reads parameters gets the command
        // minus its first character; for example, 'Abc' yields 'bc'.
        if (_cmd.Contains("$"))
        {
            dollerIndex = _cmd.IndexOf("$");
            uiObj = _cmd.Substring(0, dollerIndex);
        }
        else
        {
            uiObj = _cmd;
        }

        // 튜토리얼
        if (uiObj == tutorialUI.name)
        {
            string param = _cmd.Substring(dollerIndex + 1);
            // Enum.Parse throws ArgumentException when the text after '$' is neither a TutorialID
            // member name nor a number.
            TutorialEnum.TutorialID tutorialID = (TutorialEnum.TutorialID)System.Enum.Parse(typeof(TutorialEnum.TutorialID), param);

            tutorialUI.Call(tutorialID);
            return;
        }

        if (uiObj == featureUnlockUI.name)
        {
            string param = _cmd.Substring(dollerIndex + 1);
            // Parsed the same way as the tutorial branch, so an unknown FeatureID name throws.
            FeatureEnum.FeatureID featureUnlockID = (FeatureEnum.FeatureID)System.Enum.Parse(typeof(FeatureEnum.FeatureID), param);

            featureUnlockUI.Call(featureUnlockID);
            return;
        }

        if (uiObj == clearObstacleUI.name)
        {
            // Everything after the first '$' is split again, so 'Name$U$I' gives param[0] 'U' as
            // the upgrade ID and param[1] 'I' as the item ID; with fewer than two parts, reading
            // param[1] throws.
            string[] param = _cmd.Substring(dollerIndex + 1).Split('$');
            UpgradeData upgradeData = ChemistUpgradeManager.GET_UPGRADE_DATA_BY_ID((UpgradeEnum.UpgradeID)System.Enum.Parse(typeof(UpgradeEnum.UpgradeID), param[0]));
            ItemEnum.ItemID itemID = (ItemEnum.ItemID)System.Enum.Parse(typeof(ItemEnum.ItemID), param[1]);

            // Each command replaces the confirm callback, which captures this command's upgrade
            // data and item. Confirming spends the upgrade's gold, wood and stone, removes the
            // item and marks the upgrade complete.
            clearObstacleUI.OnClearObstacleConfirm = (s, e) =>
            {
                PlayerData.SpendGold(upgradeData.upgradeGold);
                PlayerData.SpendWood(upgradeData.upgradeWood);
                PlayerData.SpendStone(upgradeData.upgradeStone);
                PlayerData.RemoveItem(itemID);
                ChemistUpgradeManager.UPGRADE_COMPLETE(upgradeData.upgradeID);
            };
            clearObstacleUI.Call(upgradeData, itemID);
            return;
        }

        // Custom UIs are checked in registration order, and the first with a matching name is
        // opened with Call(true); later UIs with the same name are never reached.
        for (int i = 0; i < CHEMIST_CUSTOM_UI_POOL.Count; i++)
        {
            if (uiObj == CHEMIST_CUSTOM_UI_POOL[i].name)
            {
                CHEMIST_CUSTOM_UI_POOL[i].Call(true);
                return;
            }
        }
    }

    public static bool ON_FRAME_DELAY { get { return FRAME_DELAY > 0; } }
}
