using UnityEngine;

public class VendingSlot : InventorySlot
{
}
