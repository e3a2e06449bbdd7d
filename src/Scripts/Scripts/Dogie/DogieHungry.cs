/*
 * Runs the dog's hunger countdown and its reactions to feeding. SET seeds point from a random
 * hungry time minus the current game hour and clears the flags. UPDATE drains point while game
 * time runs and no food has been given. When point reaches zero, DOGIE_HUNGRY moves the state
 * controller to HUNGRY and raises OnHungry(false). GIVE_FOOD returns the dog to NORMAL and raises
 * OnHungry(true). It then scores the food through CHECK_FOOD, which also plays an emoticon and an
 * animation, before adding loyalty points and taking one unit from the item. INIT must run before
 * SET, UPDATE or feeding, since they use stateController.
 */
using System;

using UnityEngine.Serialization;
using UnityEngine;

using GlobalEnum;

//this for check if dogie is hungry
public class DogieHungry : MonoBehaviour
{
    /// <summary>
    /// Receives false when the dog turns hungry, and true when it is fed or reset.
    /// </summary>
    public Action<bool> OnHungry;
    
    [SerializeField]
    private float point;

    /// <summary>
    /// Counts feedings since the last SET; CanGiveFood compares it with TOTAL_CAN_GIVE_FOOD.
    /// </summary>
    private int counterHasGiveFood;//counter for dogie has been give food
    /// <summary>
    /// Once set, UPDATE stops draining point until SET clears it.
    /// </summary>
    private bool hasGiveFood;//flag if dogie has been give food
    private bool isChangeState;//flag for dogie has change the state

    /// <summary>
    /// At 0.025 per second, one point of hunger lasts 40 seconds of unpaused time.
    /// </summary>
    private readonly float multiplierTime = 0.025f;//multiplier current time
    
    private DogieStateController stateController;
    private GlobalEnum.TypeAnimation anim;

    public void INIT(DogieStateController _state)
    {
        stateController = _state;
        hasGiveFood = false;
        isChangeState = false;
    }


    //call the main function
    public void UPDATE()
    {
        if (TimeManager.isStop || TimeManager.TIME_STOP_BY_EVENT) return;//check if time is not stop
        if (!hasGiveFood && point > 0f)
        {
            // The point > 0f guard stops the drain once it hits zero, so a value SET leaves at or
            // below zero never triggers DOGIE_HUNGRY from here.
            point -= Time.deltaTime * multiplierTime;

            // isChangeState keeps DOGIE_HUNGRY to one call per SET cycle.
            if (point <= 0f && !isChangeState)
            {
                this.DOGIE_HUNGRY();
            }
        }
    }

    private void DOGIE_HUNGRY()
    {
        this.isChangeState = true;
        this.stateController.CHANGE_STATE(DOGIE_ENUM.DOGIE_STATE.HUNGRY);
        
        if (OnHungry != null)
        {
            OnHungry(false);
        }
    }

    //if dogie reject the food
    public void REJECT_TO_EAT()
    {
        BattleController.Instance.emoticonPoolingController.Spawn(
            EmoticonIDEnum.NOD_DISAGREE, base.transform, DogieManager.Instance.EmotPosition, 1, false);

        DogieManager.Instance.characterAnimation.SetDirection(
            DogieManager.Instance.InteractDirection);

        // State 0 keeps the idle pose; any other state plays the reject animation.
        DogieManager.Instance.characterAnimation.PlayAnimation(
            this.stateController.STATE == 0 ? GlobalEnum.TypeAnimation.Dogie_Idle : GlobalEnum.TypeAnimation.Dogie_Reject);
    }

    //if dogie give the food
    public bool GIVE_FOOD(ItemData itemDataFeed)
    {
        hasGiveFood = true;
        stateController.CHANGE_STATE(DOGIE_ENUM.DOGIE_STATE.NORMAL);

        if (OnHungry != null)
        {
            OnHungry(true);
        }

        counterHasGiveFood++;
        DOGIE_ENUM.DOGIE_FOOD_STATE checkFoodState = CHECK_FOOD(itemDataFeed.itemID, itemDataFeed.itemGrade);
        // Loyalty points depend on both the item grade and the favourite or unfavourite verdict.
        int fpPoint = PlayerData.DOGIE_SETTING.GET_FP_POINT(itemDataFeed.itemGrade, checkFoodState);
        //add loyalty point
        PlayerData.ADD_DOGIE_FP_POINT(fpPoint);
        PlayerData.ADD_DOGIE_FOOD(itemDataFeed.itemID);
        // Refreshes the loyalty bar after the points are added, so it shows the new percent.
        DogieManager.Instance.DogUI.fpLevelInfo.Set((float)PlayerData.GET_DOGIE_FP_POINT_PERCENT);
        //deduct food in inventory
        itemDataFeed.itemQty -= 1;

        return true;
    }

    private DOGIE_ENUM.DOGIE_FOOD_STATE CHECK_FOOD(ItemEnum.ItemID _food, ItemEnum.ItemGrade _grade)
    {
        EmoticonIDEnum emoticonIDEnum = EmoticonIDEnum.SMILE;
        DOGIE_ENUM.DOGIE_FOOD_STATE result = DOGIE_ENUM.DOGIE_FOOD_STATE.NORMAL;
        
        // A favourite food whose grade is not one of the four listed keeps this default eat
        // animation.
        anim = GlobalEnum.TypeAnimation.Dogie_Eat;

        if (PlayerData.DOGIE_SETTING.IS_FAVORITE_FOOD(_food))
        {
            emoticonIDEnum = EmoticonIDEnum.HEARTS_A;

            switch (_grade)
            {
                case ItemEnum.ItemGrade.COMMON:
                case ItemEnum.ItemGrade.UNCOMMON:
                    anim = GlobalEnum.TypeAnimation.Dogie_Happy1;
                    break;
                
                case ItemEnum.ItemGrade.RARE:
                case ItemEnum.ItemGrade.EPIC:
                    anim = GlobalEnum.TypeAnimation.Dogie_Happy2;
                    break;
            }

            result = DOGIE_ENUM.DOGIE_FOOD_STATE.FAVORITE;
        }
        else if (PlayerData.DOGIE_SETTING.IS_UNFAVORITE_FOOD(_food))
        {
            emoticonIDEnum = EmoticonIDEnum.THROW_UP;
            result = DOGIE_ENUM.DOGIE_FOOD_STATE.UNFAVORITE;
        }

        // The emoticon matches the verdict: SMILE for normal, HEARTS_A for favourite, THROW_UP for
        // unfavourite.
        BattleController.Instance.emoticonPoolingController.Spawn(emoticonIDEnum, base.transform, DogieManager.Instance.EmotPosition, 1, false);

        DogieManager.Instance.characterAnimation.SetDirection(
            DogieManager.Instance.InteractDirection);
        
        DogieManager.Instance.characterAnimation.PlayAnimation(anim);

        return result;
    }

    //reset the hungry state
    public void SET()
    {
        if (OnHungry != null)
        {
            OnHungry(true);
        }
        stateController.CHANGE_STATE(DOGIE_ENUM.DOGIE_STATE.NORMAL);
        // The upper bound is widened by 0.1. For example, min 2 and max 4 give a value from 2 to
        // 4.1, and at game hour 1.5 the next line leaves 0.5 to 2.6.
        point = UnityEngine.Random.Range((float)PlayerData.DOGIE_SETTING.RAND_MIN_HUNGRY_TIME, PlayerData.DOGIE_SETTING.RAND_MAX_HUNGRY_TIME + 0.1f);
        point -= TimeManager.GET_TIME_IN_HOUR;
        hasGiveFood = false;
        counterHasGiveFood = 0;
        isChangeState = false;
    }

    public float GET_ANIMATION_DURATION
    {
        get
        {
            return DogieManager.Instance.characterAnimation.CurrentDuration;
        }
    }

    public bool CanGiveFood
    {
        get
        {
            return this.counterHasGiveFood < PlayerData.DOGIE_SETTING.TOTAL_CAN_GIVE_FOOD;
        }
    }
}
