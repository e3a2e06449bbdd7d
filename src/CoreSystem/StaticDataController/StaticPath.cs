/// <summary>
/// Folder and asset-name strings kept as const, so the compiler copies each value into every place
/// that uses it, and changing one means rebuilding everything that reads it. The PATH_ values are
/// relative paths. The Battle ones end with a slash, ready to have a name appended, while the rest
/// end without one, so code that joins a name onto them must add the separator itself. The OBJECT_
/// values are prefab names, and SaveFileName is a single file name with no folder part. Lookups use
/// the spelling inside each value, not the constant's name.
/// </summary>
public class StaticPath
{
    public const string SaveFileName = "Potion.magic";

    public const string PATH_BULLET_DATA = "Battle/LibBulletData/";
    public const string PATH_EMOTICON_DATA = "Battle/LibEmoticonData/";
    public const string PATH_ENEMY_DATA = "Battle/LibEnemyData/";
    public const string PATH_EXPLOSION_DATA = "Battle/LibExplosionData/";
    public const string PATH_FIREFLIES_DATA = "Battle/LibFireFliesData/";
    public const string PATH_LOOTDROP_DATA = "Battle/LibLootDropData/";
    public const string PATH_PARTICLELEAF_DATA = "Battle/LibParticleLeafData/";
    public const string PATH_PARTICLERUBBLE_DATA = "Battle/LibParticleRubbleData/";
    public const string PATH_PARTICLE_DATA = "Battle/LibParticleData/";
    public const string PATH_POPUPTEXT_DATA = "Battle/LibPopUpTextData/";
    public const string PATH_RESOURCES_DATA = "Battle/LibResourcesData/";
    public const string PATH_TRAP_DATA = "Battle/LibTrapData/";
    public const string PATH_MARK_DATA = "Battle/LibMarkData/";
    public const string PATH_ACHIEVEMENT_DATA = "AchievementDataSO/";
    public const string PATH_SEQUENCE_PATTERN = "SequencePatternSO";
    public const string PATH_MINIGAME_RHYTHM = "MiniGame/RhythmPatternSO";
    public const string PATH_MINIGAME_DODGE = "MiniGame/DodgePatternSO";
    public const string PATH_MAP_RESOURCES = "MapResourceSO";
    public const string PATH_SHOP_DATA = "ShopDataSO";
    public const string PATH_ROOM_OBJECT = "RoomObjectSO";
    public const string PATH_RECIPE_DATA = "RecipeDataSO";
    public const string PATH_PUZZLE_PIECE_DATA = "PuzzlePieceDataSO";
    public const string PATH_POTRAITDATA_NPC = "PotraitDataSO/NPC";
    public const string PATH_RESEARCH_DATA = "ResearchDataSO";
    public const string PATH_POTION = "PotionDataSO";
    public const string PATH_ITEM_DATA = "ItemDataSO";
    public const string PATH_FISH_LEVEL = "FishLevelSO";
    public const string PATH_SYMPTOPM_DATA = "SymptomDataSO";
    public const string PATH_DIALOG_ROOM_DATA = "DialogRoomDataSO";
    public const string PATH_UPGRADE_DATA = "UpgradeDataSO";
    public const string PATH_ATLAS = "ATLAS";
    public const string PATH_OBEJCT_BATTLE = "PrefabBattle";
    public const string PATH_QUEST_DATA = "QuestDataSO";
    public const string PATH_QUEST_BOARD_REWARD = "QuestDataSO/BOARD/COMPLETE_DATA_BANK";
    public const string PATH_QUEST_BOARD_MONSTER = "QuestDataSO/BOARD/REQUIREMENT_BANK_KILL_MONSTER";
    public const string PATH_QUEST_BOARD_ITEM = "QuestDataSO/BOARD/REQUIREMENT_BANK_ITEM";
    public const string PATH_EVENT_DATA = "EventDataSO";
    public const string PATH_VIDEO_DATA = "VIDEO";

    public const string OBJECT_ANIMAL = "AnimalPrefab";
    public const string OBJECT_BAR_UI = "BarUI-Prefab";
    public const string OBJECT_BULLET = "BulletPrefab";
    public const string OBJECT_EMOTICON = "EmoticonPrefab";
    public const string OBJECT_ENEMY = "EnemyPrefab";
    public const string OBJECT_EXPLOSION = "ExplosionPrefab";
    public const string OBJECT_FIREFLIES = "FirefliesPrefab";
    public const string OBJECT_LOOT_DROP = "LootDropPrefab";
    public const string OBJECT_MARK = "MarkPrefab";
    public const string OBJECT_PARTICLE_LEAF = "ParticleLeafPrefab";
    public const string OBJECT_PARTICLE = "ParticlePrefab";
    public const string OBJECT_PARTICLE_REMAH = "ParticleRemahPrefab";
    public const string OBJECT_POP_UP = "PopupText-Prefab";
    public const string OBJECT_RESOURCES = "ResourcesPrefab";
}
