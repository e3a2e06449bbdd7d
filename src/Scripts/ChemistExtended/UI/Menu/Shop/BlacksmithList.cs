/*
 * Blacksmith upgrade row that adds a lock on top of the base row. After the base fills the row,
 * CheckMaxLevel uses the blacksmith level and the current tool, health or cauldron level to decide
 * whether the upgrade is out of reach, and a locked row shows an info panel and becomes
 * unselectable.
 */
using TMPro;
using UnityEngine;

public class BlacksmithList : UpgradeList
{
    [SerializeField]
    private GameObject maxLevelInfo;
    [SerializeField]
    private TextMeshProUGUI maxLevelTxt;

    public override void Set(UpgradeData _upgradeData)
    {
        base.Set(_upgradeData);

        int currentBlacksmithLevel = ChemistUpgradeManager.GET_BLACKSMITH_LEVEL;
        UpgradeEnum.UpgradeID upgradeID = _upgradeData.upgradeID;
        bool isMaxLevelUpgrade = CheckMaxLevel(upgradeID);

        maxLevelInfo.SetActive(isMaxLevelUpgrade);
        if (isMaxLevelUpgrade) {
            // Below blacksmith level 2 the lock is read as needing a blacksmith upgrade; at level
            // 2 or above it shows as the maximum level.
            if (currentBlacksmithLevel < 2)
            {
                maxLevelTxt.text = GetBlacksmithUpgradeText;
            }
            else {
                maxLevelTxt.text = GetMaxLevelText;
            }
            // Unlocked rows keep whatever selectable state the base Set left.
            selectable = false;
        }
    }

    /// <summary>
    /// Returns true when the upgrade is locked, and IDs not listed never lock. Tools lock when
    /// their level exceeds the blacksmith level: sickle level 2 with blacksmith level 1 gives true.
    /// </summary>
    private bool CheckMaxLevel(UpgradeEnum.UpgradeID _upgradeID) {
        bool result = false;
        int currentBlacksmithLevel = ChemistUpgradeManager.GET_BLACKSMITH_LEVEL;

        switch (_upgradeID) { // Blacksmith level progression
            case UpgradeEnum.UpgradeID.TOOL_SICKLE_01:
            case UpgradeEnum.UpgradeID.TOOL_SICKLE_02:
            case UpgradeEnum.UpgradeID.TOOL_SICKLE_03:
                result = ChemistUpgradeManager.GET_SICKLE_LEVEL > currentBlacksmithLevel;
                break;

            case UpgradeEnum.UpgradeID.TOOL_AXE_01:
            case UpgradeEnum.UpgradeID.TOOL_AXE_02:
            case UpgradeEnum.UpgradeID.TOOL_AXE_03:
                result = ChemistUpgradeManager.GET_AXE_LEVEL > currentBlacksmithLevel;
                break;

            case UpgradeEnum.UpgradeID.TOOL_HAMMER_01:
            case UpgradeEnum.UpgradeID.TOOL_HAMMER_02:
            case UpgradeEnum.UpgradeID.TOOL_HAMMER_03:
                result = ChemistUpgradeManager.GET_HAMMER_LEVEL > currentBlacksmithLevel;
                break;

            case UpgradeEnum.UpgradeID.CAULDRON_02:
            case UpgradeEnum.UpgradeID.CAULDRON_03:
            case UpgradeEnum.UpgradeID.HP_02:
            case UpgradeEnum.UpgradeID.HP_03:
                // Second and third cauldron and health tiers need blacksmith level 1 or higher.
                if (currentBlacksmithLevel < 1) {
                    result = true;
                }
                break;
            case UpgradeEnum.UpgradeID.HP_04:
            case UpgradeEnum.UpgradeID.HP_05:
                // Fourth and fifth health tiers need blacksmith level 2, and they also lock once
                // the health level reaches 5.
                if (currentBlacksmithLevel < 2) {
                    result = true;
                }
                else if (ChemistUpgradeManager.GET_HEALTH_LEVEL == 5) {
                    result = true;
                }
                break;

            case UpgradeEnum.UpgradeID.CAULDRON_04:
            case UpgradeEnum.UpgradeID.CAULDRON_05:
                // Fourth and fifth cauldron tiers need blacksmith level 2, and they also lock once
                // the cauldron level reaches 6.
                if (currentBlacksmithLevel < 2) {
                    result = true;
                }
                else if (ChemistUpgradeManager.GET_CAULDRON_LEVEL == 6) {
                    result = true;
                }
                break;
        }

        return result;
    }

    public string GetBlacksmithUpgradeText
    {
        get
        {
            return FungsiJagat.GetLocalizeText("UI/UI_BLACKSMITH_UPGRADE_REQUIRE");
        }
    }
}
