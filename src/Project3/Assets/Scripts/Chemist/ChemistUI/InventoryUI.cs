using UnityEngine;

public class InventoryUI : ChemistCustomUI
{
}
