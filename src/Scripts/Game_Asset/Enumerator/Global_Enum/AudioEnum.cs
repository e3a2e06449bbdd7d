/*
 * Declares identifiers for sound effects, background tracks, battle music phases and snapshot
 * types. SFXID values are explicit and grouped into numeric bands named by the inline comments, so
 * a new effect takes a free number in its band. The other enums number from 0 in declaration
 * order, each with NONE first, so a zero-initialised field reads as NONE.
 */
namespace AudioEnum{
    /// <summary>
    /// Values are explicit: moving lines changes nothing, but renumbering a member changes what any
    /// cast or Unity-serialized integer refers to.
    /// </summary>
    public enum SFXID{
        NONE = 0,

        //Footstep 1-50//
        SFX_Character_General_StepDirt = 1,
        SFX_Character_General_StepGrass = 2,
        SFX_Character_General_StepGravel = 3,
        SFX_Character_General_StepSand = 4,
        SFX_Character_General_StepSnow = 5,
        SFX_Character_General_StepWood = 6,

        //MC 51-100//
        SFX_Character_MC_AxeAttack = 51,
        SFX_Character_MC_AxeSkill = 52,
        SFX_Character_MC_HammerAttack = 53,
        SFX_Character_MC_HammerSkill = 54,
        SFX_Character_MC_SickleAttack = 55,
        SFX_Character_MC_SickleSkill = 56,
        SFX_Character_MC_Rolling = 57,
        SFX_Character_MC_Fainted = 58,
        SFX_Character_MC_Whistle = 59,
        SFX_Character_MC_Fishing_Cast = 60,
        SFX_Character_MC_Fishing_Reel = 61,
        SFX_Character_MC_Fishing_Pull = 62,
        SFX_Character_MC_Fishing_Fail = 63,

        //Animal 101-150//
        SFX_Animal_Cow_Mooing = 101,
        /// <summary>
        /// Some entries named Character also sit in this 101-150 band, next to the animal sounds.
        /// </summary>
        SFX_Animal_Sheep_Bleating = 102,
        SFX_Character_Bird_StartFly = 103,
        SFX_Character_Chicken_Clucking = 104,
        SFX_Character_Dog_Bark = 105,
        SFX_Character_Dog_Cry = 106,
        SFX_Character_Duck_Quacking = 107,

        //Splash Hit 151-200//
        SFX_Hit_Monster_CorrectB = 151,
        SFX_Hit_Plant_CorrectA = 152,
        SFX_Hit_Plant_CorrectB = 153,
        SFX_Hit_Rock_CorrectA = 154,
        SFX_Hit_Rock_CorrectB = 155,
        SFX_Hit_Tree_CorrectA = 156,
        SFX_Hit_Tree_CorrectB = 157,
        SFX_Hit_Resources_Wrong = 158,
        SFX_Splash_MonsterSmoke = 159,
        SFX_Impact_Shield_Armor_Break = 160,

        //Object 201-250//
        SFX_Object_Cauldron_Potion_Success = 201,
        SFX_Object_Cauldron_Water_Drop = 202,
        SFX_Object_Clinic_Horn = 203,
        SFX_Object_Door_Open = 204,
        SFX_Object_Door_Close = 205,
        SFX_Object_ShopDoor_Open = 206,
        SFX_Object_ShopDoor_Close = 207,
        SFX_Object_Gondola_Move = 208,
        SFX_Object_Gondola_Move_Trigger = 209,
        SFX_Object_Lift_Move = 210,
        SFX_Object_Lift_Move_Trigger = 211,
        SFX_Object_Stone_Crack = 212,
        SFX_Object_Stone_Destroyed = 213,
        SFX_Object_Tree_Destroyed = 214,
        SFX_Object_Water_SplashLight = 215,
        SFX_Object_Water_SplashHeavy = 216,

        //UI 251-450//
        SFX_UI_Button_Select = 251,
        SFX_UI_Dialogue_Medium = 252,
        SFX_UI_ItemAcquired = 253,
        SFX_UI_NotificationSlide = 254,
        SFX_UI_PopUp_Page = 255,
        SFX_UI_Quest_Add = 256,
        SFX_UI_Slide_Journal = 257,
        SFX_UI_Slide_TabJournal = 258,

        //Enemy 599-699//
        SFX_Enemy_Slime_Splitting = 599,
    }

    /// <summary>
    /// NONE is 0, BGM_MAIN_THEME is 1, and so on up to BGM_ENDING at 11.
    /// </summary>
    public enum BGMID{
        NONE,
        BGM_MAIN_THEME,
        BGM_TOWN,
        BGM_GENERAL_FIELD,
        BGM_FOREST,
        BGM_SNOW_FIELD,
        BGM_DESERT_FIELD,
        BGM_BATTLE,
        BGM_PUZZLE,
        BGM_MOOD_PANIC,
        BGM_MEDICAL_ASSOCIATION,
        BGM_ENDING
    }

    /// <summary>
    /// NONE 0, INTRO 1, BATTLE 2, END 3.
    /// </summary>
    public enum BGM_BATTLE_STATE{
        NONE,
        INTRO,
        BATTLE,
        END
    }

    /// <summary>
    /// NONE 0, INDOOR 1, PAUSE 2.
    /// </summary>
    public enum SnapshotType{
        NONE,
        INDOOR,
        PAUSE
    }
}
