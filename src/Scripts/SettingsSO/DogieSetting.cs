/*
 * Dog companion tuning: FP targets, favorite and disliked foods, feeding and hunger limits,
 * petting points and feeding points. GET_FP_POINT turns an item grade and a food state into the
 * points awarded. The two food lists are checked separately, and callers pick the food state.
 */
using System.Collections.Generic;
using UnityEngine;
using ItemEnum;

[CreateAssetMenu(fileName = "DOGIE_SETTING", menuName = "Chemist/Settings/DogieSetting")]
public class DogieSetting : ScriptableObject
{
    [Header("TARGET FP")]
    public int POINT_FP_1 = 100;
    public int POINT_FP_2 = 350;

    /// <summary>
    /// The lists are independent. A food placed in both makes IS_FAVORITE_FOOD and
    /// IS_UNFAVORITE_FOOD both return true.
    /// </summary>
    [Header("FOOD")]
    public List<ItemID>    favoriteFoodList;
    public List<ItemID>    unfavoriteFoodList;
    /// <summary>
    /// Linear Contains check on favoriteFoodList.
    /// </summary>
    public bool IS_FAVORITE_FOOD(ItemID food)
    {
        bool returnValue = favoriteFoodList.Contains(food);
        return returnValue;
    }

    /// <summary>
    /// Linear Contains check on unfavoriteFoodList.
    /// </summary>
    public bool IS_UNFAVORITE_FOOD(ItemID food)
    {
        bool returnValue = unfavoriteFoodList.Contains(food);
        return returnValue;
    }

    [Header("HUNGRY")]
    public int TOTAL_CAN_GIVE_FOOD =2;

    /// <summary>
    /// Bounds of a hunger time range. The units and how the value is drawn are not set here.
    /// </summary>
    public int RAND_MIN_HUNGRY_TIME = 10;
    public int RAND_MAX_HUNGRY_TIME = 15;

    [Header("POINT PET FP")]
    public int PET_FP_POINT =3;

    [Header("POINT FEED FP BY GRADE")]
    public int COMMON_FEED_FP_POINT = 1;
    public int UNCOMMON_FEED_FP_POINT = 2;
    public int RARE_FEED_FP_POINT = 3;
    public int EPIC_FEED_FP_POINT = 4;
    public int LEGEND_FEED_FP_POINT = 5;
    public int UNIQUE_FEED_FP_POINT = 6;

    [Header("POINT FEED FP BY GRADE - FAVORITE")]
    public int COMMON_FEED_FP_POINT_FAVORITE = 1;
    public int UNCOMMON_FEED_FP_POINT_FAVORITE = 2;
    public int RARE_FEED_FP_POINT_FAVORITE = 3;
    public int EPIC_FEED_FP_POINT_FAVORITE = 4;
    public int LEGEND_FEED_FP_POINT_FAVORITE = 5;
    public int UNIQUE_FEED_FP_POINT_FAVORITE = 6;

    [Header("POINT FEED FP BY GRADE - UNFAVORITE")]
    public int FEED_FP_POINT_UNFAVORITE = 1;

    /// <summary>
    /// The outer switch picks the food state and the inner switch picks the grade. With the
    /// defaults, a RARE favorite food gives 3, a NORMAL EPIC food gives 4, and any UNFAVORITE food
    /// gives 1.
    /// </summary>
    public int GET_FP_POINT(ItemGrade _grade, DOGIE_ENUM.DOGIE_FOOD_STATE foodState)
    {
        // Stays 0 for any state or grade that no case below handles.
        int returnValue = 0;
        switch (foodState)
        {
            case DOGIE_ENUM.DOGIE_FOOD_STATE.FAVORITE:
            {
                switch (_grade)
                {
                    case ItemGrade.COMMON    : returnValue = this.COMMON_FEED_FP_POINT_FAVORITE; break;
                    case ItemGrade.UNCOMMON  : returnValue = this.UNCOMMON_FEED_FP_POINT_FAVORITE; break;
                    case ItemGrade.RARE      : returnValue = this.RARE_FEED_FP_POINT_FAVORITE; break;
                    case ItemGrade.EPIC      : returnValue = this.EPIC_FEED_FP_POINT_FAVORITE; break;
                    case ItemGrade.LEGEND    : returnValue = this.LEGEND_FEED_FP_POINT_FAVORITE; break;
                    case ItemGrade.UNIQUE    : returnValue = this.UNIQUE_FEED_FP_POINT_FAVORITE; break;
                }
            }
            break;

            case DOGIE_ENUM.DOGIE_FOOD_STATE.NORMAL:
            {
                switch (_grade)
                {
                    case ItemGrade.COMMON    : returnValue = this.COMMON_FEED_FP_POINT; break;
                    case ItemGrade.UNCOMMON  : returnValue = this.UNCOMMON_FEED_FP_POINT; break;
                    case ItemGrade.RARE      : returnValue = this.RARE_FEED_FP_POINT; break;
                    case ItemGrade.EPIC      : returnValue = this.EPIC_FEED_FP_POINT; break;
                    case ItemGrade.LEGEND    : returnValue = this.LEGEND_FEED_FP_POINT; break;
                    case ItemGrade.UNIQUE    : returnValue = this.UNIQUE_FEED_FP_POINT; break;
                }
            }
            break;

            case DOGIE_ENUM.DOGIE_FOOD_STATE.UNFAVORITE:
            {
                // Grade is ignored here: every disliked food gives the same flat value.
                returnValue = FEED_FP_POINT_UNFAVORITE;
            }
            break;

            

        }

        return returnValue;
    }
}
