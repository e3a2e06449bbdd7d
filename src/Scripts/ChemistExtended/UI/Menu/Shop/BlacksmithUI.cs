/// <summary>
/// Blacksmith shop screen that handles every upgrade except the cauldron ones itself. Buying such
/// an upgrade hides the list, records it, plays a sound, locks input and after a one-second delay
/// opens the feature unlock screen with ShowBlacksmithLayout as its close callback. That callback
/// applies the effect chosen from selectedUpgradeID, which ApplyUpgrade stores between the two
/// steps, then restores input and shows the refreshed list.
/// </summary>
public class BlacksmithUI : UpgradeUI
{
    private const string CAULDRON_ID = "CAULDRON_";

    private UpgradeEnum.UpgradeID selectedUpgradeID;
    [UnityEngine.SerializeField]
    private AudioEnum.SFXID blacksmithUpgradeSFX;

    protected override void ApplyUpgrade(UpgradeData _upgradeData) {
        string _upgradeName = _upgradeData.upgradeID.ToString();
        // Any upgrade whose enum name contains "CAULDRON_" goes through the base upgrade flow and
        // skips the unlock screen.
        if (_upgradeName.Contains(CAULDRON_ID))
        {
            base.ApplyUpgrade(_upgradeData);
            return;
        }
        else {
            FeatureEnum.FeatureID featureID = FeatureEnum.FeatureID.CAULDRON;
            if (_upgradeName.Contains("HP_"))
            {
                featureID = FeatureEnum.FeatureID.HEALTH_UP;
            }
            else {
                // Every other upgrade needs a FeatureID member with exactly the same name, or
                // Enum.Parse throws ArgumentException.
                featureID = (FeatureEnum.FeatureID)System.Enum.Parse(typeof(FeatureEnum.FeatureID), _upgradeName);
            }
            selectedUpgradeID = _upgradeData.upgradeID;
            HideLayout(0);

            // Tool and health names are reduced to their family's first tier, so TOOL_AXE_02
            // becomes TOOL_AXE_01 and ShowBlacksmithLayout only needs the family, not the tier.
            if (_upgradeName.Contains("SICKLE"))
            {
                selectedUpgradeID = UpgradeEnum.UpgradeID.TOOL_SICKLE_01;
            }

            if (_upgradeName.Contains("AXE"))
            {
                selectedUpgradeID = UpgradeEnum.UpgradeID.TOOL_AXE_01;
            }

            if (_upgradeName.Contains("HAMMER"))
            {
                selectedUpgradeID = UpgradeEnum.UpgradeID.TOOL_HAMMER_01;
            }

            if (_upgradeName.Contains("HP"))
            {
                selectedUpgradeID = UpgradeEnum.UpgradeID.HP_01;
            }

            Chemist_SFX.PLAY_SFX_UI(blacksmithUpgradeSFX);
            ChemistUpgradeManager.SET_UPGRADE_STATE(_upgradeData.upgradeID, true);
            DisableControl();

            // The tween is only a one-second timer before the unlock screen opens.
            LeanTween.value(0.0f, 1.0f, 1.0f).setOnComplete(() => {
                UIManager.FEATURE_UNLOCK_UI.OnRemove = ShowBlacksmithLayout;
                UIManager.FEATURE_UNLOCK_UI.Call(featureID);
            });
        }
    }

    private void ShowBlacksmithLayout(object s, System.EventArgs e)
    {
        float displayDelay = 0.0f;
        switch (selectedUpgradeID)
        {
            case UpgradeEnum.UpgradeID.HP_01:
            case UpgradeEnum.UpgradeID.HP_02:
            case UpgradeEnum.UpgradeID.HP_03:
            case UpgradeEnum.UpgradeID.HP_04:
            case UpgradeEnum.UpgradeID.HP_05:
                // Health upgrades expand the HP bar first, apply the health upgrade after 0.6 s if
                // a player exists, and wait 1 s before restoring control; tool upgrades keep a
                // delay of 0.
                displayDelay = 1.0f;
                UIManager.GAME_HUD.GetHpBarHUD.BarExpand(); // A bit unsightly w/o animation
                LeanTween.value(0.0f, 1.0f, 0.6f).setOnComplete(() => {
                    if (PlayerCharacter.Instance != null)
                    {
                        PlayerCharacter.Instance.characterStatus.UpgradeHealth();
                    }
                });
                break;
            case UpgradeEnum.UpgradeID.TOOL_SICKLE_01:
            case UpgradeEnum.UpgradeID.TOOL_SICKLE_02:
            case UpgradeEnum.UpgradeID.TOOL_SICKLE_03:
                ChemistUpgradeManager.UpgradeTools(GlobalEnum.WeaponTypeEnum.SICKLE);
                break;

            case UpgradeEnum.UpgradeID.TOOL_AXE_01:
            case UpgradeEnum.UpgradeID.TOOL_AXE_02:
            case UpgradeEnum.UpgradeID.TOOL_AXE_03:
                ChemistUpgradeManager.UpgradeTools(GlobalEnum.WeaponTypeEnum.AXE);
                break;

            case UpgradeEnum.UpgradeID.TOOL_HAMMER_01:
            case UpgradeEnum.UpgradeID.TOOL_HAMMER_02:
            case UpgradeEnum.UpgradeID.TOOL_HAMMER_03:
                ChemistUpgradeManager.UpgradeTools(GlobalEnum.WeaponTypeEnum.HAMMER);
                break;
        }

        // Refreshes the list with the shop's new upgrade states before showing layout 0 again.
        LeanTween.value(0.0f, 1.0f, displayDelay).setOnComplete(() => {
            EnableControl();
            upgradeLayout.UpdateUpgradeList(shopID);
            ShowLayout(0);
        });
    }
}
