/*
 * Inventory slot for the potion-craft screen that also shows each item's puzzle piece.
 * RefreshButton picks one of three looks from the item data: empty, locked or available. For
 * available items it also recomputes the hover position from the piece's size. The cursor handlers
 * then move and enlarge the piece on hover and return it to the corner on leave. Fields such as
 * itemData, itemIcon and itemPuzzlePiece come from InventorySlot.
 */
using UnityEngine;

public class PotionCraftInventorySlot : InventorySlot
{
    private readonly Vector3 SHAPE_TOP_RIGHT_POSITION = new Vector3(-14f, 14f, -3f);
    private readonly Vector3 SHAPE_MID_POSITION = new Vector3(-8f, 8f, -5f);
    private readonly Vector3 SHAPE_SCALE_1 = new Vector3(0.2f, 0.2f, 0.2f);
    private readonly Vector3 SHAPE_SCALE_2 = new Vector3(0.3f, 0.3f, 0.3f);

    /// <summary>
    /// Hover offset rebuilt by SetPuzzleHover. Because it is a field, it keeps its last axis value
    /// when a size falls outside the handled cases.
    /// </summary>
    private Vector3 SHAPE_HOVER_POSITION = StaticParameter.VECTOR_ZERO;

    private readonly Color QTY_FRAME_COLOR = new Color(255f, 255f, 255f, 100f / 255f);

    public override void RefreshButton()
    {
        // With no data there is nothing to draw, and the slot keeps its previous look.
        if (itemData == null)
            return;

        ItemEnum.ItemID id = itemData.itemID;
        
        if (id == ItemEnum.ItemID.EMPTY)
        {
            // An empty slot is reset to the shared empty item data and drawn with no icon, piece
            // or count.
            itemData.CloneItem(ItemDataManager.GET_EMPTY_DATA);
            itemIcon.gameObject.SetActive(false);
            itemPuzzlePiece.Hide();
            buttonFrame.color = StaticParameter.UNUSED_UI_COLOR;
            itemQtyText.text = "";
            return;
        }

        itemIcon.gameObject.SetActive(true);
        itemIcon.SetSprite(itemData.itemIconName);

        // Locked items keep their icon but tinted black, shown as a silhouette with no piece or
        // count.
        if (ItemDataManager.GET_ITEM_LOCK_STATE(id))
        {
            itemPuzzlePiece.Hide();
            itemIcon.color = StaticParameter.BLACK_COLOR;
            buttonFrame.color = StaticParameter.DISABLE_UI_COLOR;
            itemQtyText.text = "";
        }
        else
        {
            itemPuzzlePiece.Show();
            itemPuzzlePiece.Set(itemData.itemPuzzleShape, itemData.itemElement);
            SetPuzzleHover();
            itemIcon.color = StaticParameter.DEFAULT_COLOR;
            buttonFrame.color = StaticParameter.DEFAULT_COLOR;

            // The two checks cover every quantity. A quantity of 1 or more is printed; 0 or less
            // dims the icon and frame and clears the text.
            if (itemData.itemQty >= 1)
            {
                itemQtyText.text = itemData.itemQty.ToString();
            }

            if (itemData.itemQty <= 0)
            {
                itemIcon.color = StaticParameter.DISABLE_UI_COLOR;
                buttonFrame.color = StaticParameter.DISABLE_UI_COLOR;
                itemQtyText.text = "";
            }
        }
    }

    /// <summary>
    /// Shifts the piece 3 units left and 3 up per unit of size, up to five units. Width 2 and
    /// height 0 give x = 3 and y = 1, so the offset is (-9, 3, -5). Sizes beyond the cases leave
    /// that axis unchanged.
    /// </summary>
    private void SetPuzzleHover()
    {
        if (itemPuzzlePiece == null)
        {
            return;
        }

        int x = itemPuzzlePiece.PuzzleWidth + 1;
        int y = itemPuzzlePiece.PuzzleHeight + 1;

        switch (x)
        {
            case 1: SHAPE_HOVER_POSITION.x = -3f; break;
            case 2: SHAPE_HOVER_POSITION.x = -6f; break;
            case 3: SHAPE_HOVER_POSITION.x = -9f; break;
            case 4: SHAPE_HOVER_POSITION.x = -12f; break;
            case 5: SHAPE_HOVER_POSITION.x = -15f; break;
            default: break;
        }
        switch (y)
        {
            case 1: SHAPE_HOVER_POSITION.y = 3f; break;
            case 2: SHAPE_HOVER_POSITION.y = 6f; break;
            case 3: SHAPE_HOVER_POSITION.y = 9f; break;
            case 4: SHAPE_HOVER_POSITION.y = 12f; break;
            case 5: SHAPE_HOVER_POSITION.y = 15f; break;
            default: break;
        }

        SHAPE_HOVER_POSITION.z = -5f;
    }

    public override void OnCursorIn(bool withSFX = true)
    {
        base.OnCursorIn(withSFX);

        // Uses the offset computed on the last refresh and enlarges the piece from 0.2 to 0.3.
        itemPuzzlePiece.transform.localPosition = SHAPE_HOVER_POSITION;
        itemPuzzlePiece.transform.localScale = SHAPE_SCALE_2;
    }

    public override void OnCursorLeave()
    {
        base.OnCursorLeave();

        // Restores the resting corner position and the small scale.
        itemPuzzlePiece.transform.localPosition = SHAPE_TOP_RIGHT_POSITION;
        itemPuzzlePiece.transform.localScale = SHAPE_SCALE_1;
    }

    /// <summary>
    /// Draws the slot as locked without touching itemData, so the next RefreshButton redraws it
    /// from the data.
    /// </summary>
    public void LockInventorySlot()
    {
        itemIcon.color = Color.black;
        itemQtyText.text = "";
        buttonFrame.color = StaticParameter.DISABLE_UI_COLOR;
        itemIcon.gameObject.SetActive(true);
    }
}
