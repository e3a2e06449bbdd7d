using UnityEngine;

public class SortInventoryUI : ChemistCustomUI
{
}
