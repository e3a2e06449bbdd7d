/*
 * Reports achievement progress to GogGalaxyManager and unlocks achievements once their thresholds
 * are reached. CheckAchievement adds an amount to a group's progress while the user is signed in,
 * reads back the group's total, and hands it to CheckData. CheckData then unlocks every entry in
 * AssetsManager's achievementDataPool that has that group and a COUNTER at or below the total. The
 * static cheat fields feed a per-group multiplier that applies only while useCheat is true.
 * UNLOCK_ALL_ACHIEVEMENT raises OnUnlock for ACHIEVEMENTS_38, but only once PlayerData shows every
 * other entry at its threshold.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class AchievementManager
{
    #region Variables
    /// <summary>
    /// Gates CheatProgressCounterAchievement: while false, amounts pass through unchanged.
    /// </summary>
    public static bool useCheat = false;

    #region Cheat Amount Option
    /// <summary>
    /// Each field multiplies the amount for its group while useCheat is true. For example,
    /// achievementRoll = 5 and an amount of 2 give 10. With the default 0, a cheat-enabled amount
    /// for that group becomes 0.
    /// </summary>
    public static int achievementCurePatient = 0;
    public static int achievementFailedCurePatient = 0;
    public static int achievementRoll = 0;
    public static int achievementBrewPotion = 0;
    public static int achievementCook = 0;
    public static int achievementFP1 = 0;
    public static int achievementFP2 = 0;
    public static int achievementCollectFurniture = 0;
    public static int achievementCollectFishType = 0;
    public static int achievementClearQuest = 0;
    public static int achievementCollectCoin = 0;
    public static int achievementCollectWood = 0;
    public static int achievementCollectStone = 0;
    public static int achievementForagePlant = 0;
    public static int achievementForageStone = 0;
    public static int achievementForageTree = 0;
    public static int achievementDefeatEnemy = 0;
    public static int achievementBath = 0;
    public static int achievementPetDog = 0;
    public static int achievementFishing = 0;
    public static int achievementFastTravel = 0;
    public static int achievementPartTime = 0;
    #endregion
    #endregion

    #region Delegate
    /// <summary>
    /// Raised by UNLOCK_ACHIEVEMENT with the ID being unlocked.
    /// </summary>
    public static event System.Action<AchievementEnum.ACHIEVEMENT_ID> OnUnlock;
    #endregion

    /// <summary>
    /// Progress is added before it is read back, so thresholds are compared against the accumulated
    /// total rather than this call's increment. For example, stored progress 9 plus an amount of 1
    /// gives a counter of 10, which unlocks entries whose COUNTER is 10 or lower.
    /// </summary>
    public static void CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP group, int amount = 1)
    {
        //  Check dlu klo belum login
        if (!GogGalaxyManager.Instance.IsSignedIn(false))
        {
            return;
        }

        Debug.Log($"Group : {group}");

        GogGalaxyManager.Instance.SetProgressAchievement(group, amount);

        int counter = GogGalaxyManager.Instance.GetProgressAchievement(group);

        Debug.Log($"Counter : {counter}");

        CheckData(group, counter);

    }

    //  Check counter
    public static void CheckData(AchievementEnum.ACHIEVEMENT_GROUP group, int counter)
    {
            // A group can hold several tiers. With COUNTER values 10, 50 and 100, a counter of 60
            // unlocks the first two. Tiers already reached are sent to UnlockAchievement again on
            // every call.
            foreach (AchievementData achievementData in AssetsManager.Instance.achievementDataPool)
            {
                if (achievementData.GROUP == group)
                {
                    if (counter >= achievementData.COUNTER)
                    {
                        GogGalaxyManager.Instance.UnlockAchievement(achievementData.ID);
                    }
                }
            }
        
    }

    /// <summary>
    /// Returns the amount unchanged while useCheat is false. NEW_GAME always becomes 0. FP_3,
    /// FP_3_DOG, DATE_NPC and any group not listed pass through unchanged. The three part-time
    /// groups share one multiplier.
    /// </summary>
    private static int CheatProgressCounterAchievement(AchievementEnum.ACHIEVEMENT_GROUP group, int amount)
    {
        if (!useCheat)
        {
            return amount;
        }

        switch (group)
        {
            case AchievementEnum.ACHIEVEMENT_GROUP.NEW_GAME :
                return 0;

            case AchievementEnum.ACHIEVEMENT_GROUP.CURE_PATIENT :
                return amount * achievementCurePatient;

            case AchievementEnum.ACHIEVEMENT_GROUP.FAILED_CURE_PATIENT :
                return amount * achievementFailedCurePatient;

            case AchievementEnum.ACHIEVEMENT_GROUP.ROLL :
                return amount * achievementRoll;

            case AchievementEnum.ACHIEVEMENT_GROUP.BREW_POTION:
                return amount * achievementBrewPotion;

            case AchievementEnum.ACHIEVEMENT_GROUP.COOK :
                return amount * achievementCook;

            case AchievementEnum.ACHIEVEMENT_GROUP.FP_1 :

                return amount * achievementFP1;

            case AchievementEnum.ACHIEVEMENT_GROUP.FP_2 :

                return amount * achievementFP2;

            case AchievementEnum.ACHIEVEMENT_GROUP.FP_3 :

                return amount ;

            case AchievementEnum.ACHIEVEMENT_GROUP.FP_3_DOG :

                return amount;

            case AchievementEnum.ACHIEVEMENT_GROUP.DATE_NPC:

                return amount;

            case AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_FURNITURES :

                return amount * achievementCollectFurniture;

            case AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_FISH_TYPE :

                return amount * achievementCollectFishType;

            case AchievementEnum.ACHIEVEMENT_GROUP.CLEAR_QUEST :

                return amount * achievementClearQuest;

            case AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_COINS :

                return amount * achievementCollectCoin;

            case AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_WOODS :

                return amount * achievementCollectWood;

            case AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_STONES :

                return amount * achievementCollectStone;

            case AchievementEnum.ACHIEVEMENT_GROUP.FORAGE_PLANTS :

                return amount * achievementForagePlant;

            case AchievementEnum.ACHIEVEMENT_GROUP.FORAGE_TREE:

                return amount * achievementForageTree;

            case AchievementEnum.ACHIEVEMENT_GROUP.FORAGE_STONES :

                return amount * achievementForageStone;

            case AchievementEnum.ACHIEVEMENT_GROUP.DEFEAT_ENEMY :

                return amount * achievementDefeatEnemy;

            case AchievementEnum.ACHIEVEMENT_GROUP.BATH :

                return amount * achievementBath;

            case AchievementEnum.ACHIEVEMENT_GROUP.PET_DOG :

                return amount * achievementPetDog;

            case AchievementEnum.ACHIEVEMENT_GROUP.FISHING :

                return amount * achievementFishing;

            case AchievementEnum.ACHIEVEMENT_GROUP.FAST_TRAVEL :

                return amount * achievementFastTravel;

            case AchievementEnum.ACHIEVEMENT_GROUP.PART_TIME_POLICE_OFFICER :

                return amount * achievementPartTime;

            case AchievementEnum.ACHIEVEMENT_GROUP.PART_TIME_POST_OFFICE :

                return amount * achievementPartTime;

            case AchievementEnum.ACHIEVEMENT_GROUP.PART_TIME_CHURCH :

                return amount * achievementPartTime;

            default:
                return amount;
        }
    }

    public static void CheatUnlockAchievement(AchievementEnum.ACHIEVEMENT_ID id)
    {
    }

    public static void CheatResetAchievement()
    {
    }

    /// <summary>
    /// Invokes only when at least one handler is subscribed, so an empty event is skipped.
    /// </summary>
    private static void UNLOCK_ACHIEVEMENT(AchievementEnum.ACHIEVEMENT_ID id)
    {
        if (OnUnlock != null)
        {
            OnUnlock.Invoke(id);
        }
    }

    /// <summary>
    /// Returns at the first entry below its threshold, so the event fires only when every other
    /// entry is met. Progress here comes from PlayerData, not from GogGalaxyManager.
    /// </summary>
    private static void UNLOCK_ALL_ACHIEVEMENT()
    {
        foreach (AchievementData _data in AssetsManager.Instance.achievementDataPool)
        {
            // The target entry is skipped so that its own unmet threshold cannot block it.
            if (_data.ID == AchievementEnum.ACHIEVEMENT_ID.ACHIEVEMENTS_38)
            {
                //  SKIP LAST ACHIEVEMENT
                continue;
            }

            if (PlayerData.GetAchievement(_data.GROUP) < _data.COUNTER)
            {
                return;
            }
        }

        UNLOCK_ACHIEVEMENT(AchievementEnum.ACHIEVEMENT_ID.ACHIEVEMENTS_38);
    }
}
