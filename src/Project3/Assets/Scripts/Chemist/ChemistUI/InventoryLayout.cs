using UnityEngine;

public class InventoryLayout : ChemistGridUILayout
{
}
