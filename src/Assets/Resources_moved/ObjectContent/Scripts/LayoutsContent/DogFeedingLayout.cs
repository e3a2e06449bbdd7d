/*
 * An inventory layout whose initialisation runs the base layout setup and then its own dog-feeding
 * setup step.
 */
using UnityEngine;

public class DogFeedingLayout : InventoryLayout {
    
    public override void InitChemistCustomLayout() {
        base.InitChemistCustomLayout();
        
        SetDogFeedingLayout();
    }

    private void SetDogFeedingLayout() {
    }
}
