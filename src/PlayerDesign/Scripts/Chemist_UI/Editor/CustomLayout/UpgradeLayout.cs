/*
 * Fills a one-column grid with one UpgradeList button per upgrade of a shop, and can later refresh
 * those same buttons in place from a newly fetched list.
 */
using System.Collections.Generic;

public class UpgradeLayout : ChemistGridUILayout
{
    public virtual void SetUpgradeList(ShopEnum.ShopID _shopID)
    {
        ClearButtons();

        List<UpgradeData> _upgradeList = ChemistUpgradeManager.GET_UPGRADE_LIST(_shopID);

        col = 1;
        row = _upgradeList.Count;

        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            ((UpgradeList)GetButtonByPosition(0, i)).Set(_upgradeList[i]);
        }
    }

    public virtual void UpdateUpgradeList(ShopEnum.ShopID _shopID)
    {
        List<UpgradeData> _upgradeList = ChemistUpgradeManager.GET_UPGRADE_LIST(_shopID);

        // Reuses the row count from the last SetUpgradeList call, so that call must have built the
        // grid first.
        for (int i = 0; i < row; i++)
        {
            ((UpgradeList)GetButtonByPosition(0, i)).Set(_upgradeList[i]);
        }
    }
}
