/*
 * Drives an upgrade shop screen with two layouts: the upgrade list and a not-enough-resources
 * notice. Call slides the UI in, enables the shop cameras and, after 0.4 s, fills the list for the
 * shop and wires each row to SelectUpgradeItem. Buying spends the resources, hides the UI,
 * unpauses the world and applies the upgrade; ReturnToUpgradeUI, set as the event completion
 * callback, then restores the cameras, the pause and the list. upgradeState, kept by ChangeLayout,
 * decides what the X button does.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class UpgradeUI : ChemistCustomUI
{
    /// <summary>
    /// Values match the layout indices passed to GetLayoutByID, ShowLayout and ChangeLayout.
    /// </summary>
    protected enum UpgradeLayoutID
    {
        UPGRADE = 0,
        CONFIRMATION = 1
    }

    protected ShopEnum.ShopID shopID = default;
    protected UpgradeLayoutID upgradeState = default;

    protected UpgradeLayout upgradeLayout = default;
    protected ChemistButtonLayoutData notEnoughConfirmation = default;

    [SerializeField] private CinemachineVirtualCamera shopVCam = default;
    [SerializeField] private CinemachineVirtualCamera shopUIVCam = default;
    private bool followMC = false;

    [SerializeField] protected AudioEnum.SFXID upgradeSFX = default;
    [SerializeField] protected AudioEnum.SFXID purchaseSFX = default;
    [SerializeField] protected AudioEnum.SFXID notEnougMoneySFX = default;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        upgradeLayout = (UpgradeLayout)GetLayoutByID((int)UpgradeLayoutID.UPGRADE);
        notEnoughConfirmation = (ChemistButtonLayoutData)GetLayoutByID((int)UpgradeLayoutID.CONFIRMATION);
    }

    public void Call(ShopEnum.ShopID _shopID)
    {
        base.Call(true);

        shopID = _shopID;
        HideLayout(-1);

        // set camera
        ActivateCamera();

        // wait for sliding animation (the animation on the Call function in base class) to complete then show the upgrade list
        LeanTween.value(0f, 1f, 0.4f).setOnComplete(() =>
        {
            // show upgrade list layout
            ShowLayout((int)UpgradeLayoutID.UPGRADE);
            ChangeLayout((int)UpgradeLayoutID.UPGRADE);

            // set upgrade list with shop code name
            upgradeLayout.SetUpgradeList(shopID);
            // Rows are wired only after SetUpgradeList fills the list, since RefreshUpgradeLayout
            // reads each row by position.
            ResetUpgradeLayout();
            RefreshUpgradeLayout();

            Chemist_SFX.PLAY_SFX_UI(upgradeSFX);

            EnableControl();

            // Control stays off from SHOW_UI until this point, so input cannot reach the list
            // before it is filled.
            ControllerManager.CONTROL_ACTIVE = true;
        });
    }

    protected override void SHOW_UI()
    {
        base.SHOW_UI();
        DisableControl();
        ControllerManager.CONTROL_ACTIVE = false;
    }

    protected void RefreshUpgradeLayout()
    {
        // Wires column 0 of each row; every cell there must be an UpgradeList.
        for (int i = 0; i < upgradeLayout.row; i++)
        {
            ((UpgradeList)upgradeLayout.GetButtonByPosition(0, i)).OnButtonExecuted = SelectUpgradeItem;
        }
    }

    protected virtual void ResetUpgradeLayout()
    {
        FungsiPembantu.DEBUG_LOG("override this for default reset layout");
    }

    protected virtual void SelectUpgradeItem(object s, EventArgs e)
    {
        UpgradeList upgradeList = (UpgradeList)s;

        // Rows marked not selectable ignore the press without any sound.
        if (!upgradeList.selectable)
        {
            return;
        }

        UpgradeData upgradeData = upgradeList.GetUpgradeData;

        if (!upgradeList.CheckAffordable)
        {
            Chemist_SFX.PLAY_SFX_UI(notEnougMoneySFX);

            ChangeLayout((int)UpgradeLayoutID.CONFIRMATION);
            ShowLayout((int)UpgradeLayoutID.CONFIRMATION);
        }
        else
        {
            // All three costs are spent before ApplyUpgrade starts its animation.
            PlayerData.SpendGold(upgradeList.GetGold);
            PlayerData.SpendWood(upgradeList.GetWood);
            PlayerData.SpendStone(upgradeList.GetStone);

            Chemist_SFX.PLAY_SFX_UI(purchaseSFX);

            ApplyUpgrade(upgradeData);
        }

    }

    protected virtual void ApplyUpgrade(UpgradeData _upgradeData)
    {
        HideLayout(-1);

        // wait for sliding animation to complete
        LeanTween.value(0f, 1f, 0.15f).setOnComplete(() =>
        {
            shopVCam.gameObject.SetActive(false);
            shopUIVCam.gameObject.SetActive(false);

            // apply chosen upgrade
            ChemistEventManager.OnEventComplete = ReturnToUpgradeUI;
            // The callback is set before the world is unpaused and the upgrade applied, so it is
            // in place when the upgrade event completes.
            World.PAUSE = false;

              ChemistUpgradeManager.APPLY_UPGRADE(_upgradeData.upgradeID);
        });
    }

    private void ReturnToUpgradeUI(object s, EventArgs e)
    {
        shopVCam.gameObject.SetActive(true);
        shopUIVCam.gameObject.SetActive(true);
        World.PAUSE = true;

        ShowLayout((int)UpgradeLayoutID.UPGRADE);
        ChangeLayout((int)UpgradeLayoutID.UPGRADE);

        upgradeLayout.UpdateUpgradeList(shopID);

        // Input returns to this UI only after the list is shown again.
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.UI, this);
    }

    public override void OnXButtonPress()
    {
        switch (upgradeState)
        {
            case UpgradeLayoutID.UPGRADE:
                base.OnXButtonPress();
                break;

            // Closing the notice returns to the list instead of leaving the shop.
            case UpgradeLayoutID.CONFIRMATION:
                HideLayout((int)UpgradeLayoutID.CONFIRMATION);
                ChangeLayout((int)UpgradeLayoutID.UPGRADE);
                break;
        }
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        // Every layout switch goes through here, keeping upgradeState in step with the active
        // layout for OnXButtonPress.
        upgradeState = (UpgradeLayoutID)_id;
    }

    private void ActivateCamera()
    {
        shopVCam.gameObject.SetActive(true);
        shopUIVCam.gameObject.SetActive(true);

        // The follow target is set only once; when no player exists, the cameras keep no target
        // and the next Call tries again.
        if (shopVCam.m_Follow == null)
        {
            MainCharacter mc = World.GET_PLAYER;

            if (mc != null)
            {
                shopVCam.m_Follow = mc.transform;
                shopUIVCam.m_Follow = mc.transform;
            }
        }
    }

    private void DeactivateCamera()
    {
        shopVCam.gameObject.SetActive(false);
        shopUIVCam.gameObject.SetActive(false);
    }

    protected override void Remove()
    {
        HideLayout(-1);
        DeactivateCamera();

        // slide animation complete 
        LeanTween.value(0f, 1f, 0.35f).setOnComplete(() =>
        {
            // Runs only after the 0.35 s slide-out wait.
            base.Remove();
        });
    }
}
