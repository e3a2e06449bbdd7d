/*
 * Specialises the upgrade screen for a carpenter, whose layout 0 is a CarpenterLayout with
 * categories paged through ChangeUIPage. Picking an entry either opens layout 1 with an error
 * sound when CheckAffordable fails, or spends gold, wood and stone and then applies an upgrade or
 * grants one copy of the listed item.
 */
using AudioEnum;
using UnityEngine;

public class CarpenterUI : UpgradeUI
{
    CarpenterLayout carpenterLayout;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        int id = 0;

        carpenterLayout = (CarpenterLayout)GetLayoutByID(id);
    }
    
    protected override void ResetUpgradeLayout()
    {
        carpenterLayout.ResetCarpenterList();
    }
    protected override void SelectUpgradeItem(object s, System.EventArgs e)
    {
        CarpenterList _carpenterList = (CarpenterList)s;

        // All three costs are charged only after this check passes, so a failed check changes
        // nothing.
        if (!_carpenterList.CheckAffordable)
        {
            Chemist_SFX.PLAY_SFX_UI(notEnougMoneySFX);
            ChangeLayout(1);
            ShowLayout(1);
            return;
        }

        PlayerData.SpendGold(_carpenterList.GetGold);
        PlayerData.SpendWood(_carpenterList.GetWood);
        PlayerData.SpendStone(_carpenterList.GetStone);

        if (_carpenterList.isUpgrade)
        {
            ApplyUpgrade(_carpenterList.GetUpgradeData);
        }
        else
        {
            ItemData newItemData = new ItemData();
            newItemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_carpenterList.GetItemID));
            // The item is granted with quantity one, whatever quantity the catalog template holds.
            newItemData.itemQty = 1;
            PlayerData.AddItem(newItemData);
        }
    }
    void ShowCarpenterLayout(object s, System.EventArgs e)
    {
        float delay = 0f;

        // Control is re-enabled and the list is refreshed for shopID before layout 0 is shown.
        LeanTween.value(0f, 1f, delay).setOnComplete(() => {
            EnableControl();
            upgradeLayout.UpdateUpgradeList(shopID);
            ShowLayout(0);
        });
    }

    public override void ChangeUIPage(int _pageDir)
    {
        base.ChangeUIPage(_pageDir);
        carpenterLayout.ChangeCarpenterCategory(_pageDir);
        RefreshUpgradeLayout();
    }
}
