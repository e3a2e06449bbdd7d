/*
 * Shows one inventory entry as a button. SetInventorySlot and ClearInventorySlot store an ItemData
 * and then call RefreshButton, and so do EnableButton and DisableButton. RefreshButton redraws the
 * icon, the tint, the quantity label and, for materials, the puzzle piece. An EMPTY item hides the
 * icon and the piece and gives the frame the unused color. A non-empty item gets the normal tint
 * only when the button is active and its quantity is above zero.
 */
using TMPro;
using UnityEngine;

//A slot of an inventory layout, showing one item data
public class InventorySlot : ChemistCustomButton
{
    [SerializeField] protected tk2dSprite itemIcon;
    [SerializeField] protected TextMeshProUGUI itemQtyText;
    [SerializeField] protected PotionCraftPuzzlePiece itemPuzzlePiece;//shape and element of a material, optional

    protected ItemData itemData;

    protected override void InitChemistButton()
    {
        base.InitChemistButton();

        // Keeps itemData non-null so RefreshButton can read it before any SetInventorySlot call; a
        // value that is already set is kept.
        if (itemData == null)
        {
            itemData = new ItemData();
        }

        if (itemPuzzlePiece != null) itemPuzzlePiece.Init();
    }

    public void SetInventorySlot(ItemData _itemData)
    {
        itemData = _itemData;
        RefreshButton();
    }

    public virtual void ClearInventorySlot()
    {
        // A new instance is built first and then filled from the empty template when one exists;
        // with no template the slot keeps the bare new ItemData.
        itemData = new ItemData();
        if (ItemDataManager.GET_EMPTY_DATA != null)
        {
            itemData.CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }
        RefreshButton();
    }

    public override void RefreshButton()
    {
        base.RefreshButton();

        if (itemData == null)
            return;

        if (itemData.itemID == ItemEnum.ItemID.EMPTY)
        {
            //empty
            itemIcon.gameObject.SetActive(false);
            if (itemPuzzlePiece != null) itemPuzzlePiece.Hide();
            if (buttonFrame != null) buttonFrame.color = StaticParameter.UNUSED_UI_COLOR;
            itemQtyText.text = "";
            return;
        }

        itemIcon.gameObject.SetActive(true);
        itemIcon.SetSprite(itemData.itemIconName);

        // Example: an active slot holding 0 of an item still shows its icon, but greyed out and
        // with no number.
        if (_buttonActive && itemData.itemQty > 0)
        {
            itemIcon.color = StaticParameter.DEFAULT_COLOR;
            if (buttonFrame != null) buttonFrame.color = StaticParameter.DEFAULT_COLOR;
        }
        else
        {
            itemIcon.color = StaticParameter.DISABLE_UI_COLOR;
            if (buttonFrame != null) buttonFrame.color = StaticParameter.DISABLE_UI_COLOR;
        }

        // A quantity of 1 shows "1"; a quantity of 0 or less leaves the label blank.
        if (itemData.itemQty >= 1)
        {
            itemQtyText.text = itemData.itemQty.ToString();
        }
        else
        {
            itemQtyText.text = "";
        }

        if (itemPuzzlePiece != null)
        {
            if (itemData.itemType == ItemEnum.ItemType.MATERIAL)
            {
                itemPuzzlePiece.Show();
                itemPuzzlePiece.Set(itemData.itemPuzzleShape, itemData.itemElement);
            }
            else
            {
                itemPuzzlePiece.Hide();
            }
        }
    }

    public override void EnableButton()
    {
        // Redraws after the base call so the tint, which reads _buttonActive, follows the new
        // state.
        base.EnableButton();
        RefreshButton();
    }

    public override void DisableButton()
    {
        // Redraws after the base call so the tint, which reads _buttonActive, follows the new
        // state.
        base.DisableButton();
        RefreshButton();
    }

    public ItemData GetItemData { get { return itemData; } }
}
