/*
 * Carpenter shop list split into category pages. ChangeCarpenterCategory and ResetCarpenterList
 * pick a page, and SetCarpenterList rebuilds the buttons from the shop's upgrades and from the
 * furniture unlocked by the carpenter level, keeping upgrades, furniture or both depending on the
 * page. UpdateUpgradeList later refreshes only the upgrade rows in place, so the rows from the
 * last rebuild must still be current.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
public class CarpenterLayout : UpgradeLayout
{
    private enum CarpenterPageID {
        ALL,
        UPGRADE,
        TABLE,
        CHAIR,
        LIGHT,
        DECO,
        MISC
    }

    private int pageID;
    private CarpenterPageID carpenterCurrentPage;
    [SerializeField]
    private TextMeshProUGUI categoryTxt;
    [SerializeField]
    private List<CarpenterItemDataSO> carpenterItemList;

    /// <summary>
    /// Left empty so the base list build does not run; rows come from SetCarpenterList instead.
    /// </summary>
    public override void SetUpgradeList(ShopEnum.ShopID _shopID)
    {
    }

    public override void UpdateUpgradeList(ShopEnum.ShopID _shopID)
    {
       List<UpgradeData> upgradeData = ChemistUpgradeManager.GET_UPGRADE_LIST(_shopID);
        CarpenterList carpenterList;
        int upgradeID = 0;

        // Upgrade rows receive upgrade data in order and furniture rows are skipped; once the data
        // runs out, any remaining upgrade rows keep their old data.
        for (int i = 0; i < row; i++) {
            carpenterList = (CarpenterList)GetButtonByPosition(0, i);
            if (carpenterList.isUpgrade) {
                if (upgradeID < upgradeData.Count) {
                    carpenterList.Set(upgradeData[upgradeID]);
                    upgradeID++;
                }
              
            }
        }
    }

    private void SetCarpenterList() {
        CarpenterList carpenterList;
        List<UpgradeData> upgradeData = ChemistUpgradeManager.GET_UPGRADE_LIST(ShopEnum.ShopID.CARPENTER);
        List<ChemistFurnitureEnum.RoomObjectID> roomIDLists = GetFurnitureList();
        int s;
        // UPGRADE keeps only upgrades, ALL keeps both, and each furniture category keeps only
        // furniture.
        switch (carpenterCurrentPage)
        {
            case CarpenterPageID.UPGRADE:
                roomIDLists.Clear();
                break;
            case CarpenterPageID.ALL:
                break;
            default:
                upgradeData.Clear();
                break;
        }

        int upgradeDataCount = upgradeData.Count;

        int upgradeID = 0;
        int furnitureID = 0;

        ClearButtons();
        col = 1;
        // Upgrades fill the first rows and furniture the rest: ALL with 2 upgrades and 3 pieces
        // gives 5 rows, with rows 0–1 as upgrades and 2–4 as furniture.
        row = upgradeDataCount + roomIDLists.Count;
        CreateButtons();

        for (s = 0; s < row; s++) {
            carpenterList = (CarpenterList)GetButtonByPosition(0, s);
            if (s < upgradeDataCount)
            {
                carpenterList.Set(upgradeData[upgradeID]);
                upgradeID++;
            }
            else {
                carpenterList.Set(roomIDLists[furnitureID]);
                furnitureID++;
            }
        }
    }

    private List<ChemistFurnitureEnum.RoomObjectID> GetFurnitureList()
    {
        List<ChemistFurnitureEnum.RoomObjectID> itemIDList = new List<ChemistFurnitureEnum.RoomObjectID>();
        int carpenterLevel = ChemistUpgradeManager.GET_CARPENTER_LEVEL;
        string key = carpenterCurrentPage.ToString();
        // Reads the first carpenterLevel entries of carpenterItemList, so the list needs at least
        // that many; the UPGRADE page adds nothing, ALL adds every piece, and any other page adds
        // the pieces whose roomObjectID contains the page name, such as TABLE.
        for (int i = 0; i < carpenterLevel; i++)
        {
            carpenterItemList[i].roomObjectIDList.ForEach((furnitureList) =>
            {
                if (key != CarpenterPageID.UPGRADE.ToString()) {
                    if (key != CarpenterPageID.ALL.ToString()) {
                        if (furnitureList.roomObjectID.Contains(key)) {
                            itemIDList.Add(furnitureList.GetRoomObjectID);
                        }
                    }
                    else {
                        itemIDList.Add(furnitureList.GetRoomObjectID);
                    }
                }
            });
            
        }
        return itemIDList;
    }

    public void ChangeCarpenterCategory(int _value)
    {
        pageID += _value;
        // Wraps both ways over the seven pages: 6 + 1 goes to 0, and 0 - 1 goes to 6.
        if (pageID >= System.Enum.GetValues(typeof(CarpenterPageID)).Length)
        {
            pageID = 0;
        }
        if (pageID <= -1)
        {
            pageID = 6;
        }
        carpenterCurrentPage = (CarpenterPageID)pageID;

        SetCarpenterList();
        ResetLayout();

        categoryTxt.text = FungsiJagat.GetLocalizeText("UI/UI_CARPENTER_CATEGORY_" + carpenterCurrentPage.ToString());
    }

    public void ResetCarpenterList()
    {

        // Returns to the ALL page; unlike ChangeCarpenterCategory, it does not call ResetLayout.
        pageID = 0;
        carpenterCurrentPage = (CarpenterPageID)pageID;
        SetCarpenterList();
        categoryTxt.text = FungsiJagat.GetLocalizeText("UI/UI_CARPENTER_CATEGORY_" + carpenterCurrentPage.ToString());
    }
}
