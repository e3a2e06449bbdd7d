/*
 * A shop row built on InventorySlot that shows the price, the name and a purchase quantity the
 * player edits with left and right arrows. The quantity lives on the row's ItemData, which
 * ShopLayout reads for totals and purchases. UpdateQty keeps the quantity within 0 to 99 and hides
 * any arrow that would leave that range. Rows tied to an NPC show an unavailable notice while that
 * NPC is sick.
 */
using AudioEnum;
using ItemEnum;
using NPCEnum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemBox : InventorySlot
{
    [SerializeField] TextMeshProUGUI priceTxt;
    [SerializeField] TextMeshProUGUI itemNameTxt;
    [SerializeField] ChemistPageButton rightArrow;
    [SerializeField] ChemistPageButton leftArrow;

    [SerializeField] GameObject unavailableInfoObject;
    [SerializeField] TextMeshProUGUI unavailableTxt;

    public void SetInventorySlot(ItemData _itemData, NpcID _npcID = NpcID.NONE)
    {
        base.SetInventorySlot(_itemData);
        priceTxt.text = FungsiJagat.GetMoneyString(itemData.buyingPrice);
        itemNameTxt.text = _itemData.GetLocalizeItemName;

        itemPuzzlePiece.Hide();

        CheckRelatedNpc(_npcID);
    }

    /// <summary>
    /// Overridden with an empty body.
    /// </summary>
    public override void ClearInventorySlot()
    {
    }
    public override void RefreshButton()
    {
        base.RefreshButton();
        // Resets the purchase quantity to zero and hides both arrows. The shop does this after
        // each purchase.
        itemData.itemQty = 0;
        itemQtyText.text = itemData.itemQty.ToString();

        rightArrow.Hide();
        leftArrow.Hide();
    }
    public override void ChemistButtonUpdate()
    {
        base.ChemistButtonUpdate();

        rightArrow.ChemistPageButtonUpdate();
        leftArrow.ChemistPageButtonUpdate();
    }
    public override void OnCursorIn(bool withSFX = true)
    {
        base.OnCursorIn(withSFX);

        leftArrow.Show();
        rightArrow.Show();
        // A zero step re-applies the arrow rules at the limits and refreshes the text without
        // changing the quantity. It also plays the select sound.
        UpdateQty(0);
    }
    public override void OnCursorLeave()
    {
        base.OnCursorLeave();

        leftArrow.Hide();
        rightArrow.Hide();
    }

    public void UpdateQty(int _x)
    {
        if (itemData == null)
        {
            return;
        }

        int targetQty = itemData.itemQty + _x;

        // Out-of-range steps are ignored. Example: at 99, +1 gives 100 and nothing changes; at 0,
        // -1 gives -1 and nothing changes.
        if (targetQty < 0 || targetQty > 99)
        {
            return;
        }

        itemData.itemQty = targetQty;

        leftArrow.Show();
        rightArrow.Show();

        // For a one-step change, the matching arrow plays its press state.
        if(_x == -1)
        {
            leftArrow.Press();
        }
        if(_x == 1)
        {
            rightArrow.Press();
        }

        // At 0 the left arrow is hidden, and at 99 the right arrow is, so the visible arrows show
        // which directions are allowed.
        if (itemData.itemQty <= 0)
        {
            leftArrow.Hide();
        }
        if(itemData.itemQty >= 99)
        {
            rightArrow.Hide();
        }

        itemQtyText.text = itemData.itemQty.ToString();

        Chemist_SFX.PLAY_SFX_UI(SFXID.SFX_UI_Button_Select);
    }

    void CheckRelatedNpc(NpcID _npcID)
    {
        bool isSick = false;
        NPCDatas npcData = null;

        // With NpcID.NONE or no NPC data, isSick stays false and the notice is hidden.
        if (_npcID != NpcID.NONE)
        {
            npcData = NPCManager.GET_NPC_DATA(_npcID);
            if (npcData != null)
            {
                isSick = npcData.GetHealthData.isSick;
            }
            if (isSick)
            {
                string unavailableTag;
                string unavailableMsg = "";

                unavailableTag = FungsiJagat.GetLocalizeText("UI/UI_UNAVAILABLE");
                unavailableMsg = FungsiJagat.GetLocalizeText("UI/UI_NPC_SICK_INFO");
                unavailableTxt.text = unavailableTag + " " + npcData.GetNPCNameWithColor + unavailableMsg;
            }
        }

        // The notice object is switched on or off on every call, so a reused row clears any
        // earlier notice.
        unavailableInfoObject.SetActive(isSick);
    }
}
