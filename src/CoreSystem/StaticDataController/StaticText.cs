/*
 * Shared name strings: paired used and unused object names, layer names, one tag and two AI action
 * prefixes. Every member is static, so the class keeps no instance state.
 */
using UnityEngine;

public class StaticText
{
    /// <summary>
    /// Public constructor with an empty body; because every member is static, an instance gives
    /// access to nothing extra.
    /// </summary>
    public StaticText()
    {
    }

    /// <summary>
    /// The enemy and animal used names end with an underscore, unlike the other used names, so an
    /// appended index such as 3 gives "Enemy_Used_3". The unused names have no trailing separator.
    /// </summary>
    public static readonly string ENEMY_NAME_USED = "Enemy_Used_";
    public static readonly string ENEMY_NAME_UNUSED = "Enemy_Unused";
    public static readonly string PARTICLE_NAME_USED = "Particle_Used";
    public static readonly string PARTICLE_NAME_UNUSED = "Particle_Unused";
    public static readonly string MARK_NAME_USED = "Mark_Used";
    public static readonly string MARK_NAME_UNUSED = "Mark_Unused";

    public static readonly string BULLET_NAME_USED = "Bullet_Used";
    public static readonly string BULLET_NAME_UNUSED = "Bullet_Unused";

    public static readonly string EXPLOSION_NAME_USED = "Exlposion_Used";
    public static readonly string EXPLOSION_NAME_UNUSED = "Exlposion_Unused";

    public static readonly string TRAP_NAME_USED = "Trap_Used";
    public static readonly string TRAP_NAME_UNUSED = "Trap_Unused";

    public static readonly string LOOTDROP_NAME_USED = "LootDrop_Used";
    public static readonly string LOOTDROP_NAME_UNUSED = "LootDrop_Unused";

    public static readonly string BARUI_NAME_USED = "BarUI_Used";
    public static readonly string BARUI_NAME_UNUSED = "BarUI_Unused";

    public static readonly string POPUPEMOT_NAME_USED = "PopupEmot_Used";
    public static readonly string POPUPEMOT_NAME_UNUSED = "PopupEmot_Unused";

    public static readonly string POPUPTEXT_NAME_USED = "PopupText_Used";
    public static readonly string POPUPTEXT_NAME_UNUSED = "PopupText_Unused";

    public static readonly string RESOURCES_NAME_USED = "Res_Used";
    public static readonly string RESOURCES_NAME_UNUSED = "Res_Unused";

    public static readonly string MANDRAGORA_NAME_USED = "Mandragora_Used";
    public static readonly string MANDRAGORA_NAME_UNUSED = "Mandragora_Unused";

    public static readonly string ANIMAL_NAME_USED = "Animal_Used_";
    public static readonly string ANIMAL_NAME_UNUSED = "Animal_Unused";

    /// <summary>
    /// Layer names are held as plain strings, so a layer renamed in the project is not caught at
    /// compile time.
    /// </summary>
    public static readonly string LAYER_DEFAULT = "Default";
    public static readonly string LAYER_MAIN_CHARACTER = "MainCharacter";
    public static readonly string LAYER_HEIGHT_MODIFIER = "HeightModifier";
    public static readonly string LAYER_RESOURCES = "Resources";
    public static readonly string LAYER_ENEMY = "Enemy";
    public static readonly string LAYER_ENEMY_ATTACK = "EnemyAttack";
    public static readonly string LAYER_OBSTACLES = "Obstacles";
    public static readonly string LAYER_AREA = "Area";
    public static readonly string LAYER_INTERACTIVE_OBJ = "InteractiveObject";
    public static readonly string LAYER_PROJECTILE = "Projectile";
    public static readonly string LAYER_EXPLOSION = "Explosion";
    public static readonly string LAYER_HELPER = "Helper";
    public static readonly string LAYER_HELPER_TARGET = "HelperTarget";
    public static readonly string LAYER_PORTAL = "Portal";
    public static readonly string LAYER_NPC = "NPC";
    public static readonly string LAYER_DOOR = "Door";
    public static readonly string LAYER_PET = "Pet";
    public static readonly string LAYER_PET_TRACKER = "PetTracker";
    public static readonly string LAYER_WATER = "Water";
    public static readonly string LAYER_CHARACTER_INTERACTABLE = "CharacterInteractable";

    public static readonly string TAG_VACUMM = "Vacumm";

    /// <summary>
    /// These two are const, so their values are copied into callers at compile time, unlike the
    /// static readonly fields above, which are read at run time. The first ends with a slash and
    /// the second with an underscore, so each is ready to have a name appended.
    /// </summary>
    public const string BATTLE_AI_ACTION = "Battle/AI Action/";
    public const string ASSET_AI_ACTION = "AI_Action_";
}
