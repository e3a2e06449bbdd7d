/*
 * Rebuilds the blacksmith list as one column with a row per upgrade of the given shop, filling row
 * n with upgrade n only after CreateButtons has made the buttons.
 */
using System.Collections.Generic;
public class BlacksmithLayout : UpgradeLayout
{
    public override void SetUpgradeList(ShopEnum.ShopID _shopID)
    {
        ClearButtons();
        List<UpgradeData> upgradeDatas = ChemistUpgradeManager.GET_UPGRADE_LIST(_shopID);
        col = 1;
        row = upgradeDatas.Count;
        CreateButtons();

        for (int n = 0; n < row; n++)
        {
            ((UpgradeList)GetButtonByPosition(0, n)).Set(upgradeDatas[n]);
        }
    }
}
