/*
 * Confirmation dialog for clearing an obstacle. Call opens it through ChemistCustomUI, then shows
 * the player's gold, wood and stone against the upgrade costs, plus one required item. Set records
 * in canClear whether every amount and the item are on hand. The X button confirms and raises
 * OnClearObstacleConfirm only when canClear is true.
 */
using System;
using TMPro;
using UnityEngine;

public class ClearObstacleUI : ChemistCustomUI
{
    #region VAR
    [SerializeField] private ItemRequestInfo itemRequestInfo;

    [SerializeField] private TargetCounter goldTarget;
    [SerializeField] private TargetCounter woodTarget;
    [SerializeField] private TargetCounter stoneTarget;
    [SerializeField] private TextMeshProUGUI goldTxt;
    [SerializeField] private TextMeshProUGUI stoneTxt;
    [SerializeField] private TextMeshProUGUI woodTxt;
    private bool canClear;

    /// <summary>
    /// Raised with true as the sender and empty event args once the player confirms.
    /// </summary>
    public EventHandler OnClearObstacleConfirm;
    #endregion

    #region FUNC
    public void Call(UpgradeData _upgradeData, ItemEnum.ItemID _itemID)
    {
        base.Call(true);

        Set(_upgradeData, _itemID);
    }

    private void Set(UpgradeData _data, ItemEnum.ItemID _itemID)
    {
        int playerGold  = PlayerData.GetGold;
        int playerWood  = PlayerData.GetWood;
        int playerStone = PlayerData.GetStone;

        string gold, wood, stone = "";

        // Starts true and any shortfall clears it, so all three currencies and at least one of the
        // item are required.
        canClear = true;
        if (playerGold < _data.upgradeGold)
        {
            // A short amount is wrapped in a TextMeshPro colour tag. For example, 50 gold against
            // a cost of 100 shows a highlighted 50, then "/ 100".
            gold = string.Format("<color #DF4E5C>{0}</color>", FungsiJagat.GetMoneyString(playerGold));
            canClear = false;
        }
        else
        {
            gold = FungsiJagat.GetMoneyString(playerGold);
        }

        if (playerWood < _data.upgradeWood)
        {
            wood = string.Format("<color #DF4E5C>{0}</color>", FungsiJagat.GetMoneyString(playerWood));
            canClear = false;
        }
        else
        {
            wood = FungsiJagat.GetMoneyString(playerWood);
        }

        if (playerStone < _data.upgradeStone)
        {
            stone = string.Format("<color #DF4E5C>{0}</color>", FungsiJagat.GetMoneyString(playerStone));
            canClear = false;
        }
        else
        {
            stone = FungsiJagat.GetMoneyString(playerStone);
        }

        goldTxt.text  = string.Format("{0} / {1}", gold, FungsiJagat.GetMoneyString(_data.upgradeGold));
        woodTxt.text  = string.Format("{0} / {1}", wood, FungsiJagat.GetMoneyString(_data.upgradeWood));
        stoneTxt.text = string.Format("{0} / {1}", stone, FungsiJagat.GetMoneyString(_data.upgradeStone));

        // Builds a new ItemData from the item's catalogue entry. The request panel shows the
        // player's count of that item against a need of one.
        ItemData item = new ItemData();
        item.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));

        int playerItem = PlayerData.GetTotalItem(_itemID);

        itemRequestInfo.Set(item, playerItem, 1);
        
        if (playerItem < 1)
        {
            canClear = false;
        }
    }

    public override void OnXButtonPress()
    {
        if (!canClear)
            return;
        // Runs the circle-button handler first, then raises the confirm event.
        OnCircleButtonPress();

        if (OnClearObstacleConfirm != null)
            OnClearObstacleConfirm(true, EventArgs.Empty);
    }
    #endregion
}
