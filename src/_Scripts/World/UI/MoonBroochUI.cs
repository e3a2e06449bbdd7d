/*
 * Trades a configured number of moon cloves for one moon brooch. Call caches the clove ItemData on
 * first use and shows how many cloves the player holds against MOON_CLOVES_TRADE_AMOUNT. X
 * performs the trade only when enough cloves are held, after running the circle-button handler.
 */
using AudioEnum;
using ItemEnum;
using UnityEngine;

public class MoonBroochUI : ChemistCustomUI
{
    [SerializeField] ItemRequestInfo moonClovesInfo;
    [SerializeField] int MOON_CLOVES_TRADE_AMOUNT;

    ItemData moonClovesData;

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        if(moonClovesData == null)
        {
            moonClovesData = ItemDataManager.CREATE_ITEM_DATA(ItemID.GIFT_MOON_CLOVE, 1);
        }

        moonClovesInfo.Set(moonClovesData.itemIconName, moonClovesData.GetLocalizeItemName, PlayerData.GetTotalItem(ItemID.GIFT_MOON_CLOVE), MOON_CLOVES_TRADE_AMOUNT);
    }
    public override void OnXButtonPress()
    {
        // Example: with a trade amount of 5 and 7 cloves held, 5 are removed and one brooch is
        // added. With 4 held, nothing happens.
        if (PlayerData.GetTotalItem(ItemID.GIFT_MOON_CLOVE) < MOON_CLOVES_TRADE_AMOUNT)
        {
            return;
        }

        base.OnCircleButtonPress();

        PlayerData.RemoveItem(ItemID.GIFT_MOON_CLOVE, MOON_CLOVES_TRADE_AMOUNT);
        ItemData moonBroochData = ItemDataManager.CREATE_ITEM_DATA(ItemID.GIFT_MOON_BROOCH, 1);
        PlayerData.AddItem(moonBroochData);
    }
}
