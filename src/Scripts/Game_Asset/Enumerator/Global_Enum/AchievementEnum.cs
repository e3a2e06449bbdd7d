/*
 * Achievement groups take implicit values from 0 in declaration order, so inserting or reordering
 * members shifts every later value. Achievement IDs are explicit numbers, and only 1 and 38 are
 * declared.
 */
namespace AchievementEnum{
    public enum ACHIEVEMENT_GROUP{
        NEW_GAME,
        CURE_PATIENT,
        FAILED_CURE_PATIENT,
        ROLL,
        BREW_POTION,
        COOK,
        FP_1,
        FP_2,
        FP_3,
        FP_3_DOG,
        DATE_NPC,
        COLLECT_FURNITURES,
        COLLECT_FISH_TYPE,
        CLEAR_QUEST,
        COLLECT_COINS,
        COLLECT_WOODS,
        COLLECT_STONES,
        FORAGE_PLANTS,
        FORAGE_TREE,
        FORAGE_STONES,
        DEFEAT_ENEMY,
        BATH,
        PET_DOG,
        FISHING,
        FAST_TRAVEL,
        PART_TIME_POLICE_OFFICER,
        PART_TIME_POST_OFFICE,
        PART_TIME_CHURCH,
        PASSED_OUT
    }

    public enum ACHIEVEMENT_ID{
        ACHIEVEMENTS_01 = 1,
        ACHIEVEMENTS_38 = 38
    }
}
