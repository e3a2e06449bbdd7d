/*
 * Gold reward percentage ranges, one per clinic level 0–3. The properties choose a range by
 * reading ChemistUpgradeManager.GET_CLINIC_LEVEL on every access, so their results follow the
 * current clinic level.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DIAGNOSE_REWARD_SETTING", menuName = "Chemist/Settings/Diagnose Reward")]
public class DiagnoseRewardSetting : ScriptableObject
{
    /// <summary>
    /// In each Vector2, x is the minimum percent and y is the maximum percent, e.g. 70–120 at level
    /// 0.
    /// </summary>
    [Header("In Percent")]
    public Vector2 GOLD_MULTIPLIER_00 = new Vector2(70,120);
    public Vector2 GOLD_MULTIPLIER_01 = new Vector2(75,130);
    public Vector2 GOLD_MULTIPLIER_02 = new Vector2(80,140);
    public Vector2 GOLD_MULTIPLIER_03 = new Vector2(85,150);

    /// <summary>
    /// Any clinic level outside 0–3 falls back to the level 0 minimum.
    /// </summary>
    public float MIN_REWARD
    {
        get
        {
            if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 0) { return GOLD_MULTIPLIER_00.x; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 1) { return GOLD_MULTIPLIER_01.x; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 2) { return GOLD_MULTIPLIER_02.x; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 3) { return GOLD_MULTIPLIER_03.x; }
            return GOLD_MULTIPLIER_00.x;
        }
    }

    /// <summary>
    /// Any clinic level outside 0–3 falls back to the level 0 maximum.
    /// </summary>
    public float MAX_REWARD
    {
        get
        {
            if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 0) { return GOLD_MULTIPLIER_00.y; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 1) { return GOLD_MULTIPLIER_01.y; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 2) { return GOLD_MULTIPLIER_02.y; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 3) { return GOLD_MULTIPLIER_03.y; }
            return GOLD_MULTIPLIER_00.y;
        }
    }

    /// <summary>
    /// Width of the current range, y minus x. For example, level 2 gives 140 − 80 = 60, and level 0
    /// gives 50.
    /// </summary>
    public float GetRewardDiff
    {
        get
        {
            if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 0) { return GOLD_MULTIPLIER_00.y - GOLD_MULTIPLIER_00.x; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 1) { return GOLD_MULTIPLIER_01.y - GOLD_MULTIPLIER_01.x; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 2) { return GOLD_MULTIPLIER_02.y - GOLD_MULTIPLIER_02.x; }
            else if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 3) { return GOLD_MULTIPLIER_03.y - GOLD_MULTIPLIER_03.x; }
            return GOLD_MULTIPLIER_00.y - GOLD_MULTIPLIER_00.x;
        }
    }
}
