/*
 * Loads the tailor settings asset from Resources at INIT and looks up shop data assets by shop ID
 * in the asset manager's pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopDataManager
{
    private static List<ItemData> upgradeDataList;
    private static List<ItemData> blacksmithUpgradeList;
    private static List<UpgradeData> carpenterUpgradeList;
    private static List<UpgradeData> townHallUpgradeList;
    private static TailorManagerSetting tailorManagerSetting;

    public static void INIT()
    {
        tailorManagerSetting = Resources.Load<TailorManagerSetting>("Settings/TAILOR_DATA_SETTING");
    }

    /// <summary>
    /// Linear scan that returns the first pool entry with a matching shop ID, or null if none
    /// matches.
    /// </summary>
    public static ShopDataSO GET_SHOP_DATA_BY_ID(ShopEnum.ShopID _id)
    {
        ShopDataSO data = null;

        int amount = AssetsManager.Instance.shopDataPool.Count;
        for (int i = 0; i < amount; i++)
        {
            if (AssetsManager.Instance.shopDataPool[i].shopID == _id)
            {
                data = AssetsManager.Instance.shopDataPool[i];
                break;
            }
        }

        return data;
    }

    public static TailorManagerSetting TAILOR_MANAGER_SETTING { get { return tailorManagerSetting; } }
}
