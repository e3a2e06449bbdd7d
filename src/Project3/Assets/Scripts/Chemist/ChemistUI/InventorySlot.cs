using UnityEngine;

public class InventorySlot : ChemistCustomButton
{
}
