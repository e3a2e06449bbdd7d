/*
 * Scene holder for the UI camera, every UI screen, the mini-games and the debug panels, all set in
 * the Inspector. On Start it passes itself to UIManager.INIT and hands its own UIController to
 * ControllerManager. It then lets UIManager set up every assigned UI and calls the main menu. Only
 * after that does it switch on the per-frame UIManager.UPDATE and hide the main menu cover object.
 */
using UnityEngine;

public class UIPrefabPool : MonoBehaviour
{
    [Header("UI CAMERA")]
    public Camera camera;

    /// <summary>
    /// Deactivated as the last step of AssignUIController, after the main menu has been called.
    /// </summary>
    [Header("TUTUP BUAT MAIN MENU")]
    [SerializeField]
    public GameObject tutupMainMenu;

    [Header("Legend")]
    public ChemistLegendLayout chemistLegend;

    [Header("Main Menu")]
    public MainMenu mainMenu;

    [Header("Character Creation")]
    public CharacterCreationUI characterCreationUI;
    public DogNameUI dogNameUI;
    
    [Header("Transition Screen")]
    public Transition transition;
    public UIBlackscreen _UIBlackscreen;

    [Header("Journal UI")]
    public InventoryUI inventoryUI;
    public JournalUI journalUI;
    public FeatureUnlockUI featureUnlockUI;

    public VendingUI vendingUI;

    [Header("Tutorial UI")]
    public TutorialUI tutorialUI;

    [Header("World Map UI")]
    public WorldMapUI worldMapUI;

    [Header("Potion Crafting UI")]
    public PotionCraftUI potionCraftingUI;
    public ResearchUI researchUI;

    public ResearchExperiment experimentGame;

    [Header("Inventory Action UI")]
    public ItemActionUI inventoryActionUI;
    public SortInventoryUI sortInventoryUI;

    [Header("Shop UI")]
    public ShopUI shopUI;

    public RangerShopUI rangerShopUI;
    public BlacksmithUI blacksmithUI;
    public CarpenterUI carpenterUI;
    public TownHallUI townHallUI;
    public BathhouseUI bathhouseUI;
    public CookingUI cookingUI;
    public TailorUI tailorUI;
    public MoonBroochUI moonBroochUI;

    [Header("Quest UI")]
    public QuestReportUI questReportUI;
    public ClearObstacleUI clearObstacleUI;
    public QuestBoardUI questBoardUI;
    public QuestCompleteUI questCompleteUI;
    public NewsBoardUI newsBoardUI;

    [Header("Interaction UI")]
    public PlayerInteractionUI playerInteractionUI;
    public NpcInteractionUI npcInteractionUI;

    [Header("Notification UI")]
    public ChemistNotificationUIManager chemistNotificationUIManager;

    [Header("Fishing UI")]
    public GotFishUI gotFishUI;

    [Header("Sleep UI")]
    public SleepUI sleepUI;

    [Header("Tutorial UI")]
    public TutorialInfoUI tutorialInfoUI;

    [Header("HUD")]
    public HUD _HUD;

    [Header("Mini Game")]
    public DiagnoseUI diagnoseUI;

    //  Diagnose Game
    public DiagnoseRhythmGame diagnoseRhythmGame;
    public DiagnoseMemoryGame diagnoseMemoryGame;
    public DiagnoseSequenceGame diagnoseSequenceGame;
    public DiagnoseTimingInput diagnoseTimingGame;
    public DiagnoseDodgeGame diagnoseDodgeGame;

    public MashGame mashGame;
    public SeparateGame separateGame;
    public TimingGame timingGame;
    public SequenceGame sequenceGame;
    public WhackMoleManager whackAMoleGame;

    public PartTimeConfirmation partTimeConfirmation;

    [Header("Dog UI")]
    public DogInteractionUI dogInteractionUI;
    public DogFeedingUI dogFeedingUI;
    public DogSelectNpcUI dogFindNpcUI;

    [Header("Map Event Intro")]
    public MapEventIntro mapEventIntro;

    [Header("Settings")]
    public SettingsUI settingsUI;
    public KeyboardBindingUI keyboardBindingUI;

    [Header("Room Editor")]
    public RoomEditorUI roomEditorUI;

    [Header("Extra Info")]
    public BadgeInfoUI badgeInfoUI;
    public NoteUI noteUI;
    public AlbumUI albumUI;

    [Header("Credits")]
    public CreditsUI creditsUI;
    public CreditsRollUI creditsRollUI;

    [Header("Cheat / Debug")]
    public CheatUI cheatUI;
    public EnemySpawnerUI enemySpawnerUI;
    public EventDialogUI eventDialogUI;
    public EventCheatUI eventCheatUI;

    [Header("Alpha")]
    public ThankYouUI thankYouUI;

    public Updatei2Loc updateI2Loc;

    /// <summary>
    /// Keeps Update from calling UIManager.UPDATE until setup is done. If AssignUIController throws
    /// before its end, this stays false and UPDATE never runs.
    /// </summary>
    private bool doUpdate;

    private void Start()
    {
        doUpdate = false;

        AssignUIController();
    }

    #region MANAGE PULL UI CODE

    /// <summary>
    /// UIManager.INIT must come first so that UIManager holds these references before
    /// SET_ALL_ASSIGNED_UI and MAIN_MENU use them. The controller comes from this same GameObject.
    /// </summary>
    private void AssignUIController()
    {
        UIManager.INIT(this);
        ControllerManager.ASSIGN_CONTROLLER(GetComponent<UIController>());

        UIManager.SET_ALL_ASSIGNED_UI();
        UIManager.MAIN_MENU.Call(false);

        // Set only after the menu call, so the first UPDATE sees every UI already assigned.
        doUpdate = true;

        tutupMainMenu.SetActive(false);
    }

    /// <summary>
    /// Runs UIManager's per-frame work once setup has finished.
    /// </summary>
    private void Update()
    {
        if (!doUpdate)
        {
            return;
        }

        UIManager.UPDATE();
    }

    #endregion
}
