/*
 * Draws a furniture slot in one of four states. Empty hides the icon and uses the unused frame.
 * Locked shows a black icon with a disabled frame. Available shows the quantity. An owned count
 * below 1 greys the slot and shows no count.
 */
using UnityEngine;
using UnityEngine.UI;

public class FurnitureSlot : InventorySlot
{
	[SerializeField] private SpriteRenderer furnitureSprite;
	
	#region Implement Abstract Methods
	
	public override void RefreshButton()
	{
		if (itemData == null)
			return;
        
        //hide puzzle piece holder
		itemPuzzlePiece.Hide();

		ItemEnum.ItemID _itemID = itemData.itemID;

		// An empty slot also overwrites its data with a clone of the shared empty item, so later
		// reads see the standard empty fields.
		if (_itemID == ItemEnum.ItemID.EMPTY) {
			//empty
			itemData.CloneItem(ItemDataManager.GET_EMPTY_DATA);
			itemIcon.gameObject.SetActive(false);
			buttonFrame.color = StaticParameter.UNUSED_UI_COLOR;
			itemQtyText.text = "";
			return;
		}
		else {
			itemIcon.gameObject.SetActive(true);
			itemIcon.SetSprite(itemData.itemIconName);
			if (ItemDataManager.GET_ITEM_LOCK_STATE(_itemID)) {
				//locked item
				itemIcon.color = StaticParameter.BLACK_COLOR;
				buttonFrame.color = StaticParameter.DISABLE_UI_COLOR;
				itemQtyText.text = "";
			}
			else {
				itemIcon.color = StaticParameter.DEFAULT_COLOR;
				buttonFrame.color = StaticParameter.DEFAULT_COLOR;

				if (itemData.itemQty >= 1) {
					itemQtyText.text = itemData.itemQty.ToString();
				}
				else if (itemData.itemQty <= 0) {
					itemIcon.color = StaticParameter.DISABLE_UI_COLOR;
					buttonFrame.color = StaticParameter.DISABLE_UI_COLOR;
					itemQtyText.text = "";
				}
			}
		}
	}

	#endregion
}
