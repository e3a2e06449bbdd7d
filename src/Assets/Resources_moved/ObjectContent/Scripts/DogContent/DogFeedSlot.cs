/*
 * An inventory slot that also shows a rating icon for its item through
 * PlayerData.CHECK_NOXE_RATING, and hides that icon when the slot is cleared.
 */
using UnityEngine;

public class DogFeedSlot : InventorySlot {
    [SerializeField] private tk2dSprite noxeRatingIcon;
    
    public override void RefreshButton() {
        base.RefreshButton();

        // An empty slot skips the rating lookup.
        if (itemData == null) {
            return;
        }
        
        PlayerData.CHECK_NOXE_RATING(itemData.itemID, ref noxeRatingIcon);
    }

    public override void ClearInventorySlot() {
        base.ClearInventorySlot();
        
        noxeRatingIcon.gameObject.SetActive(false);
    }
}
